using System.Reflection;
using Microsoft.Win32;

namespace WelroLia
{
    /// <summary>
    /// The surecheck: URL scheme of the current user. Opening such a URL starts this exe with
    /// /LaunchUI.
    /// </summary>
    public class CustomProtocol
    {
        private const string Scheme = "surecheck";
        private const string SchemeKey = @"Software\Classes\" + Scheme;

        /// <summary>
        /// Writes the scheme under HKEY_CURRENT_USER\Software\Classes, replacing an older
        /// registration.
        /// </summary>
        public void RegisterUrlProtocol()
        {
            string exe = Assembly.GetExecutingAssembly().Location;

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SchemeKey))
            {
                key.SetValue("", "URL:" + Scheme);
                key.SetValue("URL Protocol", "");

                using (RegistryKey icon = key.CreateSubKey("DefaultIcon"))
                {
                    icon.SetValue("", "\"" + exe + "\",0");
                }

                using (RegistryKey command = key.CreateSubKey(@"shell\open\command"))
                {
                    command.SetValue("", "\"" + exe + "\" /LaunchUI");
                }
            }
        }

        /// <summary>
        /// Removes the scheme's key and everything under it; nothing happens when it is missing.
        /// </summary>
        public void UnregisterUrlProtocol()
        {
            Registry.CurrentUser.DeleteSubKeyTree(SchemeKey, false);
        }
    }
}
