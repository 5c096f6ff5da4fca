// SKELETON: to be written (issue 8)
namespace HP.ClientManagement
{
    public static class BatteryHealthUpdater
    {
        public enum Options { LetHPManageMyBatteryCharging, MaximizeMyBatteryHealth, EnableAdaptiveBatteryOptimizer, SetBatteryCareFunctionTo80 }
        public static void SetOption(Options option) { }
    }
}
