// SKELETON: to be written (issue 6)
using System.Collections.Generic;
namespace WelroLia
{
    public static class OcfCommandLine
    {
        public static bool TestsToRun, Valid, FastSystemTests, BatteryTest, ShortDst, VideoMemoryFastCheckTest, VideoExtendedMemoryCheckTest, CpuStressComponentTest,
            CpuStressComponentFastTest, IrqWiredTest, RomWiredTest, IrqWifiTest, RomWifiTest, AcAdapterTest, DiskReadVerifyTest, SilentMode, VerboseMode, EnableStateData;
        public static string LanguageCode, CountryCode, SessionID, Source, Context;
        public static int LaunchPoint;
        public static IEnumerable<string> GetUsageData() { throw new System.NotImplementedException(); }
    }
}
