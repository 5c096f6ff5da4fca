// Stands in for the outside client-management package's BIOS battery setting (a device): the
// chosen option is kept in the current user's registry, where it can be read back.
using Microsoft.Win32;

namespace HP.ClientManagement
{
    public static class BatteryHealthUpdater
    {
        public enum Options
        {
            LetHPManageMyBatteryCharging,
            MaximizeMyBatteryHealth,
            EnableAdaptiveBatteryOptimizer,
            SetBatteryCareFunctionTo80
        }

        /// <summary>
        /// Writes the option's name as the Option value of
        /// HKEY_CURRENT_USER\Software\SureCheck\BatteryHealthManager.
        /// </summary>
        public static void SetOption(Options option)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\SureCheck\BatteryHealthManager"))
            {
                key.SetValue("Option", option.ToString());
            }
        }
    }
}
