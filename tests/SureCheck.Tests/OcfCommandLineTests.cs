/*
 * Tests OcfCommandLine's static parsing, its split of work with CommandLine, and OcfTestRunner's
 * state-data output. Both parsers keep their results in static state, and each test re-parses
 * before it reads that state. The class joins the "CommandLine" collection so that xUnit does not
 * run it in parallel with other classes in that collection. Command lines are turned into
 * arguments by CommandLineTests.Args.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using ToolFrameworkPackage;
using WelroLia;
using Xunit;

namespace SureCheck.Tests
{
    [Collection("CommandLine")]
    public class OcfCommandLineTests
    {
        /// <summary>
        /// Rows: Source with a test option is valid and selects tests. Source with only
        /// /EnableStateData is valid but selects none. A missing or empty Source, /Hide, or a
        /// non-numeric LaunchPoint makes the line invalid, and then no tests are selected even when
        /// one is named.
        /// </summary>
        [Theory]
        [InlineData("/Source:caller /DiskReadVerifyTest", true, true)]
        [InlineData("/source:caller /EnableStateData", true, false)]
        [InlineData("/DiskReadVerifyTest", false, false)]
        [InlineData("", false, false)]
        [InlineData("/Source: /DiskReadVerifyTest", false, false)]
        [InlineData("/Source:caller /DiskReadVerifyTest /Hide", false, false)]
        [InlineData("/Source:caller /DiskReadVerifyTest /LaunchPoint:x", false, false)]
        public void OnlyALineWithSourceAndKnownOptionsIsValid(string line, bool valid, bool testsToRun)
        {
            OcfCommandLine.Parse(CommandLineTests.Args(line));

            Assert.Equal(valid, OcfCommandLine.Valid);
            Assert.Equal(testsToRun, OcfCommandLine.TestsToRun);
        }

        /// <summary>
        /// A line with /Source goes to the OCF runner and one without it to the standard runner,
        /// never to both.
        /// </summary>
        [Theory]
        [InlineData("/Source:caller /FastSystemTests", false, true)]
        [InlineData("/FastSystemTests", true, false)]
        public void OneLineNeverStartsBothRunners(string line, bool standard, bool ocf)
        {
            CommandLine.Parse(CommandLineTests.Args(line));
            OcfCommandLine.Parse(CommandLineTests.Args(line));

            Assert.Equal(standard, CommandLine.TestsToRun);
            Assert.Equal(ocf, OcfCommandLine.TestsToRun);
        }

        [Fact]
        public void ValuesAndCodesAreReadAsGiven()
        {
            // Option names match in any case while values keep their case. The Context value keeps
            // everything after its first colon ("a:b"), LaunchPoint is read as an integer, and
            // options not given stay false.
            OcfCommandLine.Parse(CommandLineTests.Args("/SOURCE:Caller /languagecode:pt /CountryCode:BR /SessionID:s-1 /Context:a:b /LaunchPoint:1 /VerboseMode /RomWifiTest"));

            Assert.True(OcfCommandLine.TestsToRun);
            Assert.Equal("Caller", OcfCommandLine.Source);
            Assert.Equal("pt", OcfCommandLine.LanguageCode);
            Assert.Equal("BR", OcfCommandLine.CountryCode);
            Assert.Equal("s-1", OcfCommandLine.SessionID);
            Assert.Equal("a:b", OcfCommandLine.Context);
            Assert.Equal(1, OcfCommandLine.LaunchPoint);
            Assert.True(OcfCommandLine.VerboseMode);
            Assert.True(OcfCommandLine.RomWifiTest);
            Assert.False(OcfCommandLine.EnableStateData);
            Assert.False(OcfCommandLine.SilentMode);
        }

        /// <summary>
        /// OcfTestRunner reads the command line and the UI language once, when it is first used,
        /// so this is the only test that uses it, and it is reached through a lambda that runs
        /// after the line is parsed.
        /// </summary>
        [Fact]
        public void EachSelectedGroupRegistersItsOwnActionsNamedInTheUserInterfaceLanguage()
        {
            // A fresh session id gives a state-data file name that no other run uses.
            string sessionId = Guid.NewGuid().ToString();
            // The runner is expected to write the state data to AppData, named after the session
            // id.
            string stateData = Path.Combine(SystemInfo.Instance.Platform.AppDataPath, sessionId + ".json");
            // The UI culture is saved here and restored in finally so later tests run in the
            // original language.
            CultureInfo culture = CultureInfo.CurrentUICulture;
            OcfCommandLine.Parse(CommandLineTests.Args("/Source:caller /BatteryTest /AcAdapterTest /EnableStateData /SessionID:" + sessionId));
            // The language is switched after parsing and before the runner's first use, which is
            // when it reads it.
            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            try
            {
                Func<bool> agrees = () => OcfTestRunner.OCFUserAgreesToRunThisApplication("SureCheck");
                Assert.True(agrees());

                var actions = JObject.Parse(File.ReadAllText(stateData))["Actions"];
                // Actions follow the order of the options on the line, indexed from 0, with names
                // in the zh-CN wording.
                Assert.Equal(new[] { "0:电池检查", "1:交流电源适配器测试" }, actions.Select(a => a["Index"] + ":" + a["Name"]));
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
                // The state-data file is removed even when an assertion fails.
                File.Delete(stateData);
            }
        }
    }
}
