using System;
using System.Collections.Generic;
using System.Linq;

namespace WelroLia
{
    /// <summary>
    /// The program's own command line, read once from the process's arguments. Every option is
    /// written /Name or /Name:value, case-insensitive, with the property names below as names
    /// (CommandLineOptions). It does not know /Source, the option every OCF caller gives, so a
    /// line for OcfCommandLine is never Valid here and never starts both runners.
    /// </summary>
    public static class CommandLine
    {
        // Notifications and battery prompts that a monitoring task starts.
        public static bool SmartCheckError { get; private set; }
        public static bool BatteryStatusError { get; private set; }
        public static bool BHM1 { get; private set; }
        public static bool BHM2 { get; private set; }
        public static bool ABO { get; private set; }
        public static bool BCF { get; private set; }

        // The URL protocol and the running instance.
        public static bool Register { get; private set; }
        public static bool Unregister { get; private set; }
        public static bool LaunchUI { get; private set; }
        public static bool Hide { get; private set; }
        public static bool Kill { get; private set; }

        // Test options: each selects a fixed set of tests in TestRunner.
        public static bool FastSystemTests { get; private set; }
        public static bool BatteryTest { get; private set; }
        public static bool ShortDst { get; private set; }
        public static bool FST { get; private set; }
        public static bool XST { get; private set; }
        public static bool MonitorTests { get; private set; }
        public static bool BatteryStatusTest { get; private set; }
        public static bool SmartCheckTest { get; private set; }

        /// <summary>
        /// Comma-separated test ids, run before the test options' sets.
        /// </summary>
        public static string RunTests { get; private set; }

        public static string SessionID { get; private set; }

        /// <summary>
        /// Who started the run (SureCheck_LaunchPoint: 0 Customer, 1 CE); 0 when not given.
        /// </summary>
        public static int LaunchPoint { get; private set; }

        private static bool valid;

        static CommandLine()
        {
            Parse(Environment.GetCommandLineArgs().Skip(1).ToArray());
        }

        /// <summary>
        /// True when every argument is one of the options above; an empty line is Valid.
        /// </summary>
        public static bool Valid => valid;

        /// <summary>
        /// True when the line is Valid and gives a test option or RunTests.
        /// </summary>
        public static bool TestsToRun => valid && (FastSystemTests || BatteryTest || ShortDst || FST || XST || MonitorTests || BatteryStatusTest || SmartCheckTest || RunTests != null);

        /// <summary>
        /// Sets every member from this line, as the static constructor does with the process's
        /// arguments (without the program's path).
        /// </summary>
        public static void Parse(string[] args)
        {
            valid = CommandLineOptions.Parse(typeof(CommandLine), args);
        }

        /// <summary>
        /// The options, one line each, for the event logged on a bad command line.
        /// </summary>
        public static IEnumerable<string> GetUsageData()
        {
            return CommandLineOptions.GetUsageData(typeof(CommandLine));
        }
    }
}
