/*
 * Starts diagnostic runs from command-line options and blocks until each run finishes. The public
 * RunTests reads the options in a fixed order, turning a comma-separated id list and each set flag
 * into a group of ToolStatus entries, and passes each group to the private RunTests. That overload
 * checks that the sessions server answers, filters the group down to ids the framework reports as
 * supported, posts a session and polls its URL once a second until it stops executing. Failures
 * and skipped tests go to the event log through three helpers that share one log name and source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SureCheck.WcfService;
using ToolFrameworkPackage;

namespace WelroLia
{
	public class TestRunner
	{
		static string eventLoggerSource = "TestRunner";

		/// <summary>
		/// Predefined groups selected by command-line flags. The groups overlap, so setting several
		/// flags runs a shared id once per group, each time in a separate session. The Name values
		/// appear in the log message when an id is not supported.
		/// </summary>
		static IEnumerable<ToolStatus> fastSystemTests = new ToolStatus[]
		{
			new ToolStatus() { Name = "Short Drive Self-Test", Id = new Guid("53a826d5-9440-4b66-8cab-bf8a44956a7e") },
			new ToolStatus() { Name = "IRQ Test", Id = new Guid("4e9e1ce2-4e01-4cf0-bb65-5ccd4b82edc3") },
			new ToolStatus() { Name = "ROM Test", Id = new Guid("3006e6d6-5ab9-414c-a53b-86e19e9ff4fd") },
			new ToolStatus() { Name = "Fast CPU Stress Test", Id = new Guid("bc48b07e-3dff-4256-9fbc-8a4e74bd503c") },
		};
		static IEnumerable<ToolStatus> fst = new ToolStatus[]
		{
			new ToolStatus() { Name = "Short Drive Self-Test", Id = new Guid("53a826d5-9440-4b66-8cab-bf8a44956a7e") },
			new ToolStatus() { Name = "Disk Read Verify", Id = new Guid("9f8e8ee1-02f7-414f-87e0-24fc8798e6b7") },
			new ToolStatus() { Name = "Video Memory Fast Check", Id = new Guid("0699814c-9c5f-46ad-8c9d-a1c61a163f2b") },
			new ToolStatus() { Name = "Fast CPU Stress Test", Id = new Guid("bc48b07e-3dff-4256-9fbc-8a4e74bd503c") },
		};
		static IEnumerable<ToolStatus> xst = new ToolStatus[] {
			new ToolStatus() { Name = "Long Drive Self-Test", Id = new Guid("50d4829e-e790-45af-a721-c944b7126928") },
			new ToolStatus() { Name = "Disk Read Verify", Id = new Guid("9f8e8ee1-02f7-414f-87e0-24fc8798e6b7") },
			new ToolStatus() { Name = "Video Extended Memory Check", Id = new Guid("1b7b1766-3013-4c99-90c5-6ad8234988c8") },
			new ToolStatus() { Name = "CPU Stress Test", Id = new Guid("855caf66-b69f-46e8-b9d1-4c1582494d19") },
		};
		static IEnumerable<ToolStatus> batteryTests = new ToolStatus[]
		{
			new ToolStatus() { Name = "Battery Check", Id = new Guid("a088469f-b159-4d7e-b4f9-0f1ed77a95af") },
		};
		static IEnumerable<ToolStatus> dstTests = new ToolStatus[]
		{
			new ToolStatus() { Name = "Short Drive Self-Test", Id = new Guid("53a826d5-9440-4b66-8cab-bf8a44956a7e") },
		};
		static IEnumerable<ToolStatus> monitorTests = new ToolStatus[]
		{
			new ToolStatus() { Name = "Storage Health Monitor", Id = new Guid("94b6e0d7-9193-4478-95ee-63c68953e262") },
			new ToolStatus() { Name = "Battery Health Monitor", Id = new Guid("b088469f-b159-4d7e-b4f9-0f1ed77a95aa") },
		};
		static IEnumerable<ToolStatus> smartCheckTests = new ToolStatus[]
		{
			new ToolStatus() { Name = "Storage Health Monitor", Id = new Guid("94b6e0d7-9193-4478-95ee-63c68953e262") },
		};
		static IEnumerable<ToolStatus> batteryStatusTests = new ToolStatus[]
		{
			new ToolStatus() { Name = "Battery Health Monitor", Id = new Guid("b088469f-b159-4d7e-b4f9-0f1ed77a95aa") },
		};

		/// <summary>
		/// Each option is checked on its own, so any combination can be given. Groups run one after
		/// another in the order below, and each private RunTests call returns only after its
		/// session stops executing.
		/// </summary>
		public static void RunTests()
		{
			// switching to check command line args piecemeal so that someone doesn't have to specify
			// every single flag for rarely used types of scans

			var testsToExecute = ParseTestIds(CommandLine.RunTests);

			if (testsToExecute.Any())
			{
				RunTests(testsToExecute);
			}

			if (CommandLine.FastSystemTests)
			{
				RunTests(fastSystemTests);
			}
			if (CommandLine.BatteryTest)
            {
				RunTests(batteryTests);
			}

			if (CommandLine.ShortDst)
			{
				RunTests(dstTests);
			}

			if (CommandLine.FST)
			{
				RunTests(fst);
			}

			if (CommandLine.XST)
			{
				RunTests(xst);
			}

			if (CommandLine.MonitorTests)
			{
				RunTests(monitorTests);
			}

			if (CommandLine.BatteryStatusTest)
            {
				RunTests(batteryStatusTests);
			}

			if (CommandLine.SmartCheckTest)
            {
				RunTests(smartCheckTests);
			}
		}

        static void RunTests(IEnumerable<ToolStatus> tests)
		{
			// Makes a single request. A null reply ends only this group with a WebServerTimeout
			// error; later groups still try on their own.
			if (!WaitForWebServerToBeReady())
			{
				LogEventError(EventLoggerInstanceId.WebServerTimeout, "Web server timeout");
				return;
			}

			// ToList runs the lazy filter once, so each unsupported test is logged a single time
			// and the count below does not enumerate it again.
			var testsToExecute = GetApplicableTests(tests).ToList();

			if (testsToExecute.Count() == 0)
			{
				LogEventInformation(EventLoggerInstanceId.UnknownTest, "No applicable diagnostics to run");
				return;
			}

			var session = SessionsClient.Post(testsToExecute, CommandLine.SessionID, CommandLine.LaunchPoint);

			// A null session means the post failed; it is logged as CannotExecuteTest and no
			// polling happens.
			if (session == null)
			{
				LogEventError(EventLoggerInstanceId.CannotExecuteTest, "Failed to execute diagnostics");
				return;
			}

			// Blocks the calling thread, checking every 1000 ms. A missing reply or status counts
			// as still executing, so the loop ends only when the server reports Executing as
			// false.
			while (TestsAreExecuting(session.Url))
			{
				Task.Delay(1000).Wait();
			}
		}

		/// <summary>
		/// Each helper creates a new EventLogger for the same log, tags the entry with the
		/// TestRunner source and the instance id cast to long, and appends the full command line as
		/// extra data.
		/// </summary>
		static void LogEventError(EventLoggerInstanceId instanceId, string message)
		{
			var eventLogger = new EventLogger("IXVEVO Diagnostics");
			eventLogger.Error(eventLoggerSource, (long)instanceId, message, string.Join(" ", System.Environment.GetCommandLineArgs()));
		}
		static void LogEventWarning(EventLoggerInstanceId instanceId, string message)
		{
			var eventLogger = new EventLogger("IXVEVO Diagnostics");
			eventLogger.Warning(eventLoggerSource, (long)instanceId, message, string.Join(" ", System.Environment.GetCommandLineArgs()));
		}

		static void LogEventInformation(EventLoggerInstanceId instanceId, string message)
		{
			var eventLogger = new EventLogger("IXVEVO Diagnostics");
			eventLogger.Information(eventLoggerSource, (long)instanceId, message, string.Join(" ", System.Environment.GetCommandLineArgs()));
		}

		/// <summary>
		/// One Get with no retry; any non-null reply counts as ready.
		/// </summary>
		static bool WaitForWebServerToBeReady()
		{
			return SessionsClient.Get() != null;
		}

		static bool TestsAreExecuting(string url)
		{
			// The null-conditional chain falls back to true, so an unreachable session keeps the
			// caller polling.
			return SessionsClient.Get(url)?.Status?.Executing ?? true;
		}

		/// <summary>
		/// Null or empty input yields no tests. Otherwise each comma-separated piece becomes a
		/// ToolStatus with only Id set. A trailing comma produces an empty piece, and new Guid
		/// throws FormatException for it when that piece is enumerated.
		/// </summary>
		static IEnumerable<ToolStatus> ParseTestIds(string commaSeparatedIds)
		{
			if (string.IsNullOrEmpty(commaSeparatedIds))
				return Enumerable.Empty<ToolStatus>();

			var ids = commaSeparatedIds.Split(',');

			return ids.Select(t => new ToolStatus { Id = new Guid(t) });
		}

		static IEnumerable<ToolStatus> GetApplicableTests(IEnumerable<ToolStatus> testsToExecute)
		{
			// Fetched once per call, so the framework is queried once per group rather than once
			// per test.
			var supportedTestIds = GetSupportedTestIds();
			foreach (var test in testsToExecute)
			{
				// Both sides are lowercased, so case differences between the server's id strings
				// and Guid.ToString() do not matter. FirstOrDefault returns null when nothing
				// matches.
				var supported = supportedTestIds.FirstOrDefault(tid => tid.ToLower() == test.Id.ToString().ToLower());
				if (supported != null)
				{
					// this is a test that is both supported by SureCheckServer and specified in our commandline options
					yield return test;
				}
				else
				{
					// Ids parsed from the command line have no Name, so the message falls back to
					// the id string, e.g. "Cannot execute non-applicable diagnostics
					// 9f8e8ee1-02f7-414f-87e0-24fc8798e6b7".
					var testName = string.IsNullOrEmpty(test.Name) ? test.Id.ToString() : test.Name;

					LogEventInformation(EventLoggerInstanceId.UnknownTest, $"Cannot execute non-applicable diagnostics {testName}");
				}
			}
		}

		static IEnumerable<string> GetSupportedTestIds()
		{
			return FrameworkClient.GetSupportedTests();
		}
	}
}
