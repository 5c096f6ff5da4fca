using System;
using System.Collections.Generic;
using System.Linq;

namespace WelroLia
{
    /// <summary>
    /// The command line of an OCF caller, read once from the process's arguments, with the same
    /// syntax as CommandLine (CommandLineOptions) and the property names below as option names.
    /// The caller always names itself with /Source:&lt;caller&gt;, which only this parser knows.
    /// </summary>
    public static class OcfCommandLine
    {
        // Test options: each selects one group of tests in OcfTestRunner.
        public static bool FastSystemTests { get; private set; }
        public static bool BatteryTest { get; private set; }
        public static bool ShortDst { get; private set; }
        public static bool VideoMemoryFastCheckTest { get; private set; }
        public static bool VideoExtendedMemoryCheckTest { get; private set; }
        public static bool CpuStressComponentTest { get; private set; }
        public static bool CpuStressComponentFastTest { get; private set; }
        public static bool IrqWiredTest { get; private set; }
        public static bool RomWiredTest { get; private set; }
        public static bool IrqWifiTest { get; private set; }
        public static bool RomWifiTest { get; private set; }
        public static bool AcAdapterTest { get; private set; }
        public static bool DiskReadVerifyTest { get; private set; }

        /// <summary>
        /// The caller runs silently, so this program asks the user's consent itself before the
        /// tests run; without it the caller has asked.
        /// </summary>
        public static bool SilentMode { get; private set; }

        /// <summary>
        /// Each action's detailed results are posted instead of a condensed result.
        /// </summary>
        public static bool VerboseMode { get; private set; }

        /// <summary>
        /// The state data is written to a file named after the session, where the caller reads it.
        /// </summary>
        public static bool EnableStateData { get; private set; }

        /// <summary>
        /// Two-letter codes that replace the ones taken from the UI culture.
        /// </summary>
        public static string LanguageCode { get; private set; }
        public static string CountryCode { get; private set; }

        public static string SessionID { get; private set; }
        public static string Source { get; private set; }
        public static string Context { get; private set; }
        public static int LaunchPoint { get; private set; }

        private static bool valid;

        static OcfCommandLine()
        {
            Parse(Environment.GetCommandLineArgs().Skip(1).ToArray());
        }

        /// <summary>
        /// True when /Source is given and every argument is one of the options above.
        /// </summary>
        public static bool Valid => valid && Source != null;

        /// <summary>
        /// True when the line is Valid and gives a test option.
        /// </summary>
        public static bool TestsToRun => Valid && (FastSystemTests || BatteryTest || ShortDst || VideoMemoryFastCheckTest || VideoExtendedMemoryCheckTest || CpuStressComponentTest
            || CpuStressComponentFastTest || IrqWiredTest || RomWiredTest || IrqWifiTest || RomWifiTest || AcAdapterTest || DiskReadVerifyTest);

        /// <summary>
        /// Sets every member from this line, as the static constructor does with the process's
        /// arguments (without the program's path).
        /// </summary>
        public static void Parse(string[] args)
        {
            valid = CommandLineOptions.Parse(typeof(OcfCommandLine), args);
        }

        /// <summary>
        /// The options, one line each, for the event logged on a bad command line.
        /// </summary>
        public static IEnumerable<string> GetUsageData()
        {
            return CommandLineOptions.GetUsageData(typeof(OcfCommandLine));
        }
    }
}
