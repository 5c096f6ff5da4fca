// SKELETON: to be written (issue 4)
using System.Collections.Generic;
namespace WelroLia
{
    public static class CommandLine
    {
        public static bool SmartCheckError, BatteryStatusError, BHM1, BHM2, ABO, BCF, Register, Unregister, TestsToRun, LaunchUI, Hide, Kill, Valid,
            FastSystemTests, BatteryTest, ShortDst, FST, XST, MonitorTests, BatteryStatusTest, SmartCheckTest;
        public static string RunTests, SessionID;
        public static int LaunchPoint;
        public static IEnumerable<string> GetUsageData() { throw new System.NotImplementedException(); }
    }
}
