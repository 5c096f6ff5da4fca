/*
 * Tests for the history writers: RecordLogger.RaiseEvent, TelemetryLogger, HTMLLogger and
 * CEEmentLogger, plus the PassID and WarrantyGenerator values they write. xUnit makes a new class
 * instance for each test, so each test gets its own temporary folder. The constructor builds the
 * Platform under dir/AppData and points the event log at dir/EventLog, and Dispose removes both.
 * NewRecord builds a fixed ShortDst record for each test. Entries reads back what a writer logged,
 * filtered by instance id and source.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ToolFrameworkPackage;
using WarrantyGeneratorPackage;
using WelroLia;
using Xunit;

namespace SureCheck.Tests
{
    /// <summary>
    /// The history's writers. Mono reads MONO_EVENTLOG_TYPE at each EventLog use, so each test
    /// points it at its own folder and reads the entries back from there. Any other test class
    /// that sets it must join the "EventLog" collection.
    /// </summary>
    [Collection("EventLog")]
    public class HistoryLoggingTests : IDisposable
    {
        private static readonly Guid ShortDst = new Guid("53a826d5-9440-4b66-8cab-bf8a44956a7e");
        /// <summary>
        /// A new Guid per instance keeps tests from seeing each other's files or event-log entries.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly Platform platform;

        public HistoryLoggingTests()
        {
            platform = new Platform(Path.Combine(dir, "AppData"));
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(dir, "EventLog"));
        }

        public void Dispose()
        {
            // Passing null removes the variable from the process, so it does not outlive this
            // test's folder.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            if (Directory.Exists(dir))
            {
                // The recursive delete also removes the AppData and EventLog trees the test
                // created.
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The two sizes lie on either side of RaiseEvent's limit, as the expectations show: 100
        /// characters stay in the logged entry with no file, while 32000 go to a file and the
        /// entry's MetaData is null.
        /// </summary>
        [Theory]
        [InlineData(100, false)]
        [InlineData(32000, true)]
        public void RaiseEventKeepsABigRecordInAFileAndLogsItWithoutMetaData(int size, bool big)
        {
            var record = NewRecord(State.ExecutionFailed);
            record.MetaData = new JObject { ["Text"] = new string('x', size) };

            RecordLogger.RaiseEvent(platform, record, null);

            // Expected file name: the record's formatted start time with colons swapped for
            // dashes, since Windows file names cannot hold colons, then the record id, under
            // AppData/serial/BIOS version/Records.
            string file = Path.Combine(platform.AppDataPath, SystemInfo.Instance.SerialNumber, SystemInfo.Instance.BiosVersion, "Records",
                record.FormattedStartTime.Replace(":", "-") + "." + record.Id + ".json");
            Assert.Equal(big, File.Exists(file));
            if (big)
            {
                // The file keeps the whole metadata, checked by the length of the text.
                Assert.Equal(size, ((string)JObject.Parse(File.ReadAllText(file))["MetaData"]["Text"]).Length);
            }
            // Single also checks that exactly one entry from source "Record" has this instance id.
            var logged = JObject.Parse(Entries(406, "Record").Single());
            Assert.Equal(record.Id, (Guid)logged["Id"]);
            Assert.Equal(big, logged["MetaData"].Type == JTokenType.Null);
            // RaiseEvent must leave the caller's record with its metadata even when the logged
            // copy drops it.
            Assert.NotNull(record.MetaData);
        }

        /// <summary>
        /// NewRecord gives a pass id only to a passed record and string.Empty to any other, so
        /// PassId is non-empty only in the first row.
        /// </summary>
        [Theory]
        [InlineData(State.ExecutionPassed, true)]
        [InlineData(State.ExecutionFailed, false)]
        public void TelemetryLoggerWritesOneEventPerRecord(State result, bool passId)
        {
            var record = NewRecord(result);

            new TelemetryLogger(platform, SystemInfo.Instance, SystemInfo.Instance, null).WriteLog(new[] { record });

            var data = JsonConvert.DeserializeObject<Dictionary<string, string>>(Entries((long)EventLoggerInstanceId.TestResult, "Telemetry").Single());
            // The expected name is "ShortDST", not the record's "Short DST", so TestName is not
            // copied from ToolName.
            Assert.Equal("ShortDST", data["TestName"]);
            Assert.Equal(result.ToString(), data["Result"]);
            // For the passed record both sides are null, because NewRecord sets no failure id.
            Assert.Equal(record.FailureId, data["FailureId"]);
            Assert.Equal(passId, data["PassId"] != string.Empty);
        }

        [Fact]
        public void HtmlLogWritesTheRecordsEncoded()
        {
            var renamed = NewRecord(State.ExecutionPassed);
            // This record's id is that of the NamedTool given to the logger. The page shows
            // "Current name" and not "Short DST", so the loaded tool's name wins over the stored
            // one.
            renamed.Id = NamedTool.ToolId;
            var encoded = NewRecord(State.ExecutionFailed);
            // A name with HTML-special characters, which must appear only in escaped form.
            encoded.ToolName = "<Disk & Co>";

            new HTMLLogger(platform, SystemInfo.Instance, SystemInfo.Instance, new ITool[] { new NamedTool() }).WriteLog(new[] { renamed, encoded });

            string page = File.ReadAllText(platform.GetFullLogPath(null, ".html"));
            Assert.Contains("<td>Current name</td>", page);
            Assert.Contains("<td>&lt;Disk &amp; Co&gt;</td>", page);
            // No raw "<Disk" may appear anywhere on the page, not only in the cell checked above.
            Assert.DoesNotContain("<Disk", page);
            Assert.Contains("<td>" + renamed.PassID + "</td>", page);
            Assert.Contains("<td>ab12-cd34-ef56-7890</td>", page);
        }

        [Fact]
        public void CeLogAppendsOneLinePerRecord()
        {
            // The same logger writes twice, so the second call must append to the file and not
            // replace it.
            var logger = new CEEmentLogger(platform, SystemInfo.Instance, SystemInfo.Instance, null);

            logger.WriteLog(new[] { NewRecord(State.ExecutionPassed) });
            logger.WriteLog(new[] { NewRecord(State.ExecutionFailed) });

            var lines = File.ReadAllLines(platform.GetFullLogPath(null, ".log"));
            Assert.Equal(2, lines.Length);
            Assert.Contains("\tExecutionPassed\t", lines[0]);
            // Fields are tab-separated, with the result followed by the failure id on a failed
            // record.
            Assert.Contains("\tExecutionFailed\tab12-cd34-ef56-7890\t", lines[1]);
        }

        [Fact]
        public void PassIdDependsOnTheTestAndTheVersion()
        {
            // The same inputs always give the same id, while another tool id or another version
            // gives a different one.
            string passId = PassID.CalculatePassID(ShortDst, PassID.AppType.OfficialWindows, "1.0.0.0");

            Assert.Equal(passId, PassID.CalculatePassID(ShortDst, PassID.AppType.OfficialWindows, "1.0.0.0"));
            Assert.NotEqual(passId, PassID.CalculatePassID(NamedTool.ToolId, PassID.AppType.OfficialWindows, "1.0.0.0"));
            Assert.NotEqual(passId, PassID.CalculatePassID(ShortDst, PassID.AppType.OfficialWindows, "1.0.0.1"));
        }

        [Fact]
        public void FailureIdDependsOnItsInputsAndPassesTheWarrantyCheck()
        {
            var start = new DateTime(2024, 5, 6, 7, 8, 9);
            var generator = new WarrantyGenerator(ShortDst, 31, "SN1", null, start);
            string failureId = generator.ToString();

            Assert.True(generator.IsValid);
            // The error code is the number 31 written as eight hexadecimal digits: 31 = 0x1F, so
            // "0000001F".
            Assert.Equal("0000001F", generator.ErrorCode);
            // Equal inputs give equal ids, and a change to the tool, error code, serial number or
            // start time, even by one second, gives a different id.
            Assert.Equal(failureId, new WarrantyGenerator(ShortDst, 31, "SN1", null, start).ToString());
            Assert.NotEqual(failureId, new WarrantyGenerator(NamedTool.ToolId, 31, "SN1", null, start).ToString());
            Assert.NotEqual(failureId, new WarrantyGenerator(ShortDst, 32, "SN1", null, start).ToString());
            Assert.NotEqual(failureId, new WarrantyGenerator(ShortDst, 31, "SN2", null, start).ToString());
            Assert.NotEqual(failureId, new WarrantyGenerator(ShortDst, 31, "SN1", null, start.AddSeconds(1)).ToString());
            // An error code of 0 makes the generator invalid.
            Assert.False(new WarrantyGenerator(ShortDst, 0, "SN1", null, start).IsValid);
            Assert.NotEqual("Error: Invalid Failure ID", new WarrantyCode().GetWarrantyCodeParams(failureId));
        }

        /// <summary>
        /// Both times are fixed, with the stop time 51 seconds after the start. The pass id is
        /// computed with version "1.0" only when the record passed.
        /// </summary>
        private static HistoryRecord2 NewRecord(State result)
        {
            return new HistoryRecord2
            {
                Id = ShortDst,
                ToolName = "Short DST",
                ToolVersion = "2.0",
                StartTime = new DateTime(2024, 5, 6, 7, 8, 9),
                StopTime = new DateTime(2024, 5, 6, 7, 9, 0),
                Result = result,
                FailureId = result == State.ExecutionFailed ? "ab12-cd34-ef56-7890" : null,
                PassID = result == State.ExecutionPassed ? PassID.CalculatePassID(ShortDst, PassID.AppType.OfficialWindows, "1.0") : string.Empty
            };
        }

        private static IEnumerable<string> Entries(long id, string source)
        {
            // "." names the local machine. Both instance id and source are matched, and the first
            // replacement string holds the logged text. The query runs only when enumerated, which
            // here happens at Single.
            return new EventLog(EventLog.LogNameFromSourceName(source, ".")).Entries.Cast<EventLogEntry>()
                .Where(e => e.InstanceId == id && e.Source == source)
                .Select(e => e.ReplacementStrings[0]);
        }

        /// <summary>
        /// A loaded tool with a fixed id and a name other than the record's, so the HTML logger can
        /// be seen taking the current name. Run yields no results.
        /// </summary>
        private class NamedTool : ITool
        {
            public static readonly Guid ToolId = new Guid("6d1e0a52-3f4b-4c8e-9b7a-1c2d3e4f5a6b");

            public Guid Id => ToolId;
            public string ToolName => "Current name";
            public bool StageRecommended { get; set; }
            public Roles Roles { get; } = new Roles();

            public IEnumerable<ITestResult> Run(CancellationToken cancellationToken)
            {
                return new List<ITestResult>();
            }
        }
    }
}
