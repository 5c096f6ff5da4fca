/*
 * Tests PipeServerSessions and PipeServerFramework over a ToolFramework that has IRQTest and a
 * ShortDSTWrapper loaded, with two fake drives. A RecordingHistory stands in for the framework's
 * history and keeps each logged reading and the start time it was asked for. Sessions are posted
 * and then polled with WaitUntilDone until they stop executing. The last test round-trips a
 * HistoryRecord2 through the JSON that clients read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using HPI.Wrappers.IRQTest;
using HPI.Wrappers.ShortDSTWrapper;
using Interfaces;
using SureCheck.Models;
using SureCheckServer.Packets;
using ToolFrameworkPackage;
using Xunit;

namespace SureCheck.Tests
{
    public class SessionTests
    {
        private readonly RecordingHistory history = new RecordingHistory();
        private readonly ToolFramework framework;
        private readonly ITool irq = new IRQTest();
        /// <summary>
        /// The second drive reports "Pred Fail", which is what makes the disk tool fail and name
        /// "Disk B" in its instances.
        /// </summary>
        private readonly ITool dst = new ShortDSTWrapper(new List<DiskDrive>
        {
            new DiskDrive { DeviceId = "0", DriveLetter = "C:", Model = "Disk A", Status = "OK" },
            new DiskDrive { DeviceId = "1", DriveLetter = "D:", Model = "Disk B", Status = "Pred Fail" }
        });

        public SessionTests()
        {
            framework = new ToolFramework(new Platform(Path.GetTempPath()), null, SystemInfo.Instance) { History = history };
            // Loading is awaited here so the tools are ready before any test posts a session.
            framework.ToolLoader.Load(new[] { irq, dst }).Wait();
        }

        [Fact]
        public void APostedSessionRunsEachToolAndLogsTheResultsWithItsContext()
        {
            var sessions = new PipeServerSessions(framework);
            var unknown = Guid.NewGuid();

            // The third id matches no loaded tool, and its given name is reported with an Aborted
            // state. With no caller session id, the session's Url becomes the id written to the
            // history.
            var posted = sessions.Post(new[] { new ToolStatus { Id = irq.Id }, new ToolStatus { Id = dst.Id }, new ToolStatus { Id = unknown, Name = "Unknown" } }, null, 1);
            // Polling through a new PipeServerSessions, and the Contains check below on the first
            // one, show that a session can be seen from any instance built on this framework.
            var session = WaitUntilDone(new PipeServerSessions(framework), posted.Url);

            Assert.Equal(100, session.Status.PercentComplete);
            Assert.Equal(new[] { irq.ToolName, dst.ToolName, "Unknown" }, session.Status.Statuses.Select(s => s.Name));
            Assert.Equal(new[] { State.ExecutionPassed, State.ExecutionFailed, State.Aborted }, session.Status.Statuses.Select(s => s.State).ToArray());
            Assert.Contains(session.Status.Statuses[1].Instances, i => i.Contains("Disk B"));
            Assert.Contains(session, sessions.Get());

            // One LogReading call per session, with all three results, the aborted one included.
            var logged = history.Logged.Single();
            Assert.Equal(3, logged.Item1.Count);
            Assert.Equal(posted.Url, logged.Item2.SessionId);
            Assert.Equal(1, logged.Item2.LaunchPoint);
        }

        [Fact]
        public void TheCallersSessionIdGoesToTheHistory()
        {
            var sessions = new PipeServerSessions(framework);

            // A session id from the caller replaces the Url in the history.
            var posted = sessions.Post(new[] { new ToolStatus { Id = irq.Id } }, "7d2f9a40-3c51-4b0e-8d7a-1e6b2c4f9a10", 0);
            WaitUntilDone(sessions, posted.Url);

            Assert.Equal("7d2f9a40-3c51-4b0e-8d7a-1e6b2c4f9a10", history.Logged.Single().Item2.SessionId);
            Assert.Null(sessions.Get("no such session"));
        }

        [Fact]
        public void TheFrameworkServiceListsTheLoadedToolsAndReadsHistoryFromAUtcTime()
        {
            var service = new PipeServerFramework(framework, null, null, SystemInfo.Instance, SystemInfo.Instance);

            // The comparison sorts both lists, so the order in which tools are listed does not
            // matter.
            Assert.Equal(new[] { irq.Id, dst.Id }.Select(id => id.ToString()).OrderBy(s => s), service.GetSupportedTests().OrderBy(s => s));

            service.GetHistory("2017-10-24T13:55:36.234Z");
            // The "Z" time is read as UTC and handed to the history in local time, milliseconds
            // included (234).
            Assert.Equal(new DateTime(2017, 10, 24, 13, 55, 36, 234, DateTimeKind.Utc).ToLocalTime(), history.RequestedStart);
        }

        [Fact]
        public void HistoryRecordsSurviveTheJsonThatTheFrameworkClientReads()
        {
            var record = new HistoryRecord2
            {
                Id = irq.Id,
                Result = State.ExecutionFailed,
                MetaData = Newtonsoft.Json.Linq.JObject.FromObject(new WelroLia.CdmNetDiagMetadata { ToolError = 3 }),
                MetaDataType = typeof(WelroLia.CdmNetDiagMetadata),
                SessionData = new SureCheck.WcfService.ContextData.SessionContext { SessionId = "s", LaunchPoint = 1 }
            };

            // The list is typed HistoryRecord, but Json.NET writes each object's runtime members,
            // so the HistoryRecord2 fields reach the JSON that is read back as HistoryRecord2.
            var read = Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<HistoryRecord2>>(Newtonsoft.Json.JsonConvert.SerializeObject(new List<HistoryRecord> { record })).Single();

            Assert.Equal(State.ExecutionFailed, read.Result);
            Assert.Equal(typeof(WelroLia.CdmNetDiagMetadata), read.MetaDataType);
            Assert.Equal(3u, read.MetaData["ToolError"].ToObject<uint>());
            Assert.Equal("s", read.SessionData.SessionId);
            Assert.Equal(1, read.SessionData.LaunchPoint);
        }

        /// <summary>
        /// Polls every 20 ms for up to 20 seconds. It returns the session even if it is still
        /// executing, so a stuck run fails an assertion instead of hanging the test.
        /// </summary>
        private static SessionModel WaitUntilDone(PipeServerSessions sessions, string id)
        {
            var watch = Stopwatch.StartNew();
            while (sessions.Get(id).Status.Executing && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Task.Delay(20).Wait();
            }
            return sessions.Get(id);
        }
    }
}
