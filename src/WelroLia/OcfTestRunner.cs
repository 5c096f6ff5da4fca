/*
 * Runs groups of diagnostic tools chosen by command-line flags and reports their progress and
 * results as state data. OCFUserAgreesToRunThisApplication registers one state-data action per
 * test of each enabled group and posts the initial state. RunTests then walks the same groups in
 * the same order. For each group it checks the web server, keeps only the tests the framework
 * supports, posts them as a session and polls that session once a second. Poll results become
 * action status updates, and at the end history records are parsed into per-tool result rows and
 * an overall result. The shared progressList links each test Id to its action index, so updates
 * are posted only for tests registered beforehand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using HP.OCF.StateData;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SureCheck.Models;
using SureCheck.WcfService;
using ToolFrameworkPackage;

namespace WelroLia
{
    /// <summary>
    /// All state here is static, so action numbering and progress carry over from one group to the
    /// next for the life of the process.
    /// </summary>
    public static class OcfTestRunner
    {
        #region Members

        /// <summary>
        /// Source name passed with every event log entry written by the LogEvent methods below.
        /// </summary>
        private const string eventLoggerSource = "OCF";
        /// <summary>
        /// Localization source read by GetLocalizedString, which returns the supplied English
        /// default when this is null or when the lookup throws.
        /// </summary>
        private static Director localizer = Director.Instance;
        /// <summary>
        /// Static fields initialize in declaration order, so this field must stay above the two
        /// fields that slice it. UILanguageFromThread always returns a five-character tag of the
        /// form xx-YY, which keeps both Substring calls in range.
        /// </summary>
        private static string uiLanguageFromThread = OcfTestRunner.UILanguageFromThread();
        /// <summary>
        /// A command-line value wins when set; otherwise the first two letters of the mapped tag
        /// are used, e.g. pt-BR gives pt.
        /// </summary>
        private static string languageCode = string.IsNullOrEmpty(OcfCommandLine.LanguageCode) ? OcfTestRunner.uiLanguageFromThread.Substring(0, 2) : OcfCommandLine.LanguageCode;
        /// <summary>
        /// Otherwise characters 3 and 4 of the mapped tag are used, e.g. pt-BR gives BR.
        /// </summary>
        private static string countryCode = string.IsNullOrEmpty(OcfCommandLine.CountryCode) ? OcfTestRunner.uiLanguageFromThread.Substring(3, 2) : OcfCommandLine.CountryCode;
        /// <summary>
        /// Built from the two codes above, so those fields must be declared before it. It carries
        /// the session, state-data switch, verbosity, source and context settings, plus the
        /// executing assembly version as a string, into every state-data post.
        /// </summary>
        private static StateDataHandler stateDataHandler = new StateDataHandler(OcfCommandLine.SessionID, OcfCommandLine.EnableStateData, OcfCommandLine.VerboseMode, OcfCommandLine.Source, OcfTestRunner.countryCode, OcfTestRunner.languageCode, Assembly.GetExecutingAssembly().GetName().Version.ToString(), OcfCommandLine.Context);
        /// <summary>
        /// One entry per registered action, filled by InitializeTests and looked up by test Id in
        /// RunTests, ShowProgress and LogStateDataError. Lookups use FirstOrDefault, so when two
        /// enabled groups share an Id, such as the short drive self-test in the fast system group
        /// and in the DST group, every lookup reaches the action registered first.
        /// </summary>
        private static List<ActionProgress> progressList = new List<ActionProgress>();

        /// <summary>
        /// Each group pairs a display Name, the Id sent to the framework and checked against its
        /// supported list, and a per-language name dictionary read by GetToolName. This group
        /// bundles four tests that also appear below as single-test groups with the same Ids.
        /// </summary>
        private static IEnumerable<TestToRun> fastSystemTests = new TestToRun[]
        {
            new TestToRun
            {
                Name = "Short Drive Self-Test",
                Id = Guid.Parse("53a826d5-9440-4b66-8cab-bf8a44956a7e"),
                dictionary = OcfTestDictionaries.shortDstToolName
            },
            new TestToRun
            {
                Name = "IRQ Test",
                Id = Guid.Parse("4e9e1ce2-4e01-4cf0-bb65-5ccd4b82edc3"),
                dictionary = OcfTestDictionaries.irqTestDictionary
            },
            new TestToRun
            {
                Name = "ROM Test",
                Id = Guid.Parse("3006e6d6-5ab9-414c-a53b-86e19e9ff4fd"),
                dictionary = OcfTestDictionaries.romTestDictionary
            },
            new TestToRun
            {
                Name = "Fast CPU Stress Test",
                Id = Guid.Parse("bc48b07e-3dff-4256-9fbc-8a4e74bd503c"),
                dictionary = OcfTestDictionaries.cpuStressComponentTestFastDictionary
            }
        };

        /// <summary>
        /// Single-test group; if its test is not supported, RunTests takes the unknown-diagnostics
        /// error path for the whole group.
        /// </summary>
        private static IEnumerable<TestToRun> batteryTests = new TestToRun[]
        {
            new TestToRun
            {
                Name = "Battery Check",
                Id = Guid.Parse("a088469f-b159-4d7e-b4f9-0f1ed77a95af"),
                dictionary = OcfTestDictionaries.batteryToolName
            }
        };
        
        /// <summary>
        /// Same Id as the first fast system test, so enabling both flags registers two actions with
        /// one Id.
        /// </summary>
        private static IEnumerable<TestToRun> dstTests = new TestToRun[]
        {
            new TestToRun
            {
                Name = "Short Drive Self-Test",
                Id = Guid.Parse("53a826d5-9440-4b66-8cab-bf8a44956a7e"),
                dictionary = OcfTestDictionaries.shortDstToolName
            }
        };

        private static IEnumerable<TestToRun> videoMemoryFastCheckTests = new TestToRun[]
        {
            new TestToRun
            {
                Name = "Video Memory Fast Check",
                Id = Guid.Parse("0699814c-9c5f-46ad-8c9d-a1c61a163f2b"),
                dictionary = OcfTestDictionaries.videoMemoryFastCheckDictionary
            }
        };

        private static IEnumerable<TestToRun> videoExtendedMemoryCheckTests = new TestToRun[]
        {
            new TestToRun
            {
                Name = "Video Extended Memory Check",
                Id = Guid.Parse("1b7b1766-3013-4c99-90c5-6ad8234988c8"),
                dictionary = OcfTestDictionaries.videoExtendedMemoryCheckDictionary
            }
        };

        /// <summary>
        /// Full and fast CPU stress tests are separate groups with different Ids and dictionaries,
        /// each switched on by its own flag.
        /// </summary>
        private static IEnumerable<TestToRun> cpuStressComponentTests = new TestToRun[]
        {
            new TestToRun
            {
                Name = "CPU Stress Test",
                Id = Guid.Parse("855caf66-b69f-46e8-b9d1-4c1582494d19"),
                dictionary = OcfTestDictionaries.cpuStressComponentTestDictionary
            }
        };

        private static IEnumerable<TestToRun> cpuStressComponentFastTests = new TestToRun[]
        {
            new TestToRun
            {
                Name = "Fast CPU Stress Test",
                Id = Guid.Parse("bc48b07e-3dff-4256-9fbc-8a4e74bd503c"),
                dictionary = OcfTestDictionaries.cpuStressComponentTestFastDictionary
            }
        };


        /// <summary>
        /// The wired and Wi-Fi IRQ groups share a name and a dictionary but use distinct Ids, so
        /// the framework checks and tracks each one separately.
        /// </summary>
        private static IEnumerable<TestToRun> irqWiredTests = new TestToRun[]
        {
            new TestToRun
            {
                Name = "IRQ Test",
                Id = Guid.Parse("4e9e1ce2-4e01-4cf0-bb65-5ccd4b82edc3"),
                dictionary = OcfTestDictionaries.irqTestDictionary
            }
        };

        /// <summary>
        /// The wired and Wi-Fi ROM groups likewise share a name and a dictionary but differ in Id.
        /// </summary>
        private static IEnumerable<TestToRun> romWiredTests = new TestToRun[]
        {
            new TestToRun
            {
                Name = "ROM Test",
                Id = Guid.Parse("3006e6d6-5ab9-414c-a53b-86e19e9ff4fd"),
                dictionary = OcfTestDictionaries.romTestDictionary
            }
        };


        private static IEnumerable<TestToRun> irqWifiTests = new TestToRun[]
        {
            new TestToRun
            {
                Name = "IRQ Test",
                Id = Guid.Parse("4e9e1ce2-4e01-4cf0-bb65-5ccd4b82edc4"),
                dictionary = OcfTestDictionaries.irqTestDictionary
            }
        };

        private static IEnumerable<TestToRun> romWifiTests = new TestToRun[]
        {
            new TestToRun
            {
                Name = "ROM Test",
                Id = Guid.Parse("3006e6d6-5ab9-414c-a53b-86e19e9ff4fe"),
                dictionary = OcfTestDictionaries.romTestDictionary
            }
        };

        /// <summary>
        /// AC adapter results are written by AddActionResultACPowerResult when its metadata parses.
        /// </summary>
        private static IEnumerable<TestToRun> acAdapterTests = new TestToRun[] {
            new TestToRun
            {
                Name = "AC Adapter Test",
                Id = Guid.Parse("CE813C65-BFBE-4A52-9007-D8D9BE06C35D"),
                dictionary = OcfTestDictionaries.acAdapterTestDictionary
            }
        };

        /// <summary>
        /// Disk read verify results are written as a single row by AddActionResultDiskRead.
        /// </summary>
        private static IEnumerable<TestToRun> diskReadVerifyTests = new TestToRun[] {
            new TestToRun
            {
                Name = "Disk Read Verify",
                Id = Guid.Parse("9f8e8ee1-02f7-414f-87e0-24fc8798e6b7"),
                dictionary = OcfTestDictionaries.diskReadVerifyDictionary
            }
        };

        #endregion

        #region Public Methods


        /// <summary>
        /// Start OCF tests based on OCF Command Line arguments
        /// </summary>
        public static void RunTests()
        {
            // Groups run one after another in this fixed order. Each call blocks until its session
            // finishes or fails, so a later group starts only after the earlier one returns.
            if (OcfCommandLine.FastSystemTests)
            {
                OcfTestRunner.RunTests(fastSystemTests);
            }

            if (OcfCommandLine.BatteryTest)
            {
                OcfTestRunner.RunTests(batteryTests);
            }

            if (OcfCommandLine.ShortDst)
            {
                OcfTestRunner.RunTests(dstTests);
            }

            if (OcfCommandLine.VideoMemoryFastCheckTest)
            {
                OcfTestRunner.RunTests(videoMemoryFastCheckTests);
            }

            if (OcfCommandLine.VideoExtendedMemoryCheckTest)
            {
                OcfTestRunner.RunTests(videoExtendedMemoryCheckTests);
            }

            if (OcfCommandLine.CpuStressComponentTest)
            {
                OcfTestRunner.RunTests(cpuStressComponentTests);
            }

            if (OcfCommandLine.CpuStressComponentFastTest)
            {
                OcfTestRunner.RunTests(cpuStressComponentFastTests);
            }

            if (OcfCommandLine.IrqWiredTest)
            {
                OcfTestRunner.RunTests(irqWiredTests);
            }

            if (OcfCommandLine.RomWiredTest)
            {
                OcfTestRunner.RunTests(romWiredTests);
            }

            if (OcfCommandLine.IrqWifiTest)
            {
                OcfTestRunner.RunTests(irqWifiTests);
            }

            if (OcfCommandLine.RomWifiTest)
            {
                OcfTestRunner.RunTests(romWifiTests);
            }

            if (OcfCommandLine.AcAdapterTest)
            {
                OcfTestRunner.RunTests(acAdapterTests);
            }

            if (OcfCommandLine.DiskReadVerifyTest)
            {
                // Disk read verify is the last group run.
                OcfTestRunner.RunTests(diskReadVerifyTests);
            }

        }

        /// <summary>
        /// Check to see if the user may continue with Stress or Core tests
        /// </summary>
        /// <param name="applicationName"></param>
        /// <returns>User decision on whether to continue</returns>
        public static bool OCFUserAgreesToRunThisApplication(string applicationName)
        {
            // When SilentMode is false, the tests are registered and true is returned without a
            // dialog; only when SilentMode is true does the agreement dialog decide.
            if (!OcfCommandLine.SilentMode)
            {
                OcfTestRunner.InitializeTests();
                return true;
            }

            // A refusal returns false and registers nothing, so progressList stays empty and later
            // Id lookups find no action to post to.
            var returnValue = OcfTestRunner.stateDataHandler.ShowAgreementDialog(applicationName);

            if (returnValue)
            {
                OcfTestRunner.InitializeTests();
            }

            return returnValue;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initialize each individual test with State Data
        /// </summary>
        private static void InitializeTests()
        {
            // Groups are registered in the same order RunTests runs them, so action indices rise
            // in running order.
            if (OcfCommandLine.FastSystemTests)
            {
                OcfTestRunner.InitializeTests(fastSystemTests);
            }

            if (OcfCommandLine.BatteryTest)
            {
                OcfTestRunner.InitializeTests(batteryTests);
            }

            if (OcfCommandLine.ShortDst)
            {
                OcfTestRunner.InitializeTests(dstTests);
            }

            if (OcfCommandLine.VideoMemoryFastCheckTest)
            {
                OcfTestRunner.InitializeTests(videoMemoryFastCheckTests);
            }

            if (OcfCommandLine.VideoExtendedMemoryCheckTest)
            {
                OcfTestRunner.InitializeTests(videoExtendedMemoryCheckTests);
            }

            if (OcfCommandLine.CpuStressComponentTest)
            {
                OcfTestRunner.InitializeTests(cpuStressComponentTests);
            }

            if (OcfCommandLine.CpuStressComponentFastTest)
            {
                OcfTestRunner.InitializeTests(cpuStressComponentFastTests);
            }

            if (OcfCommandLine.IrqWiredTest)
            {
                OcfTestRunner.InitializeTests(irqWiredTests);
            }

            if (OcfCommandLine.RomWiredTest)
            {
                OcfTestRunner.InitializeTests(romWiredTests);
            }

            if (OcfCommandLine.IrqWifiTest)
            {
                OcfTestRunner.InitializeTests(irqWifiTests);
            }

            if (OcfCommandLine.RomWifiTest)
            {
                OcfTestRunner.InitializeTests(romWifiTests);
            }
            
            if (OcfCommandLine.AcAdapterTest)
            {
                OcfTestRunner.InitializeTests(acAdapterTests);
            }

            if (OcfCommandLine.DiskReadVerifyTest)
            {
                OcfTestRunner.InitializeTests(diskReadVerifyTests);
            }

            // Posted only after every enabled group has added its actions, so the initial state
            // lists all of them.
            stateDataHandler.PostInitialStateData();
        }

        /// <summary>
        /// Registers one action per test. Each group's indices follow those of the groups before
        /// it, so every action has its own index; LogStateDataError walks a group from its first
        /// one.
        /// </summary>
        private static void InitializeTests(IEnumerable<TestToRun> tests)
        {
            // Numbering resumes at the current count. E.g. the four fast system tests take 0 to 3,
            // and a battery group registered after them takes 4.
            int actionIdIndex = progressList.Count;

            foreach(TestToRun test in tests)
            {
                // Looked up with the mapped UI tag, e.g. fr-FR, falling back to the test's English
                // Name.
                string testName = OcfTestRunner.GetToolName(OcfTestRunner.uiLanguageFromThread, test);

                // Registered with the default action type and no extra data; the index passed here
                // is the one every later post for this test uses.
                OcfTestRunner.stateDataHandler.AddAction(actionIdIndex, testName, StateData_ActionType.Default, null);
                // Both percents start at 0; ShowProgress compares against these values to decide
                // whether an update is worth posting.
                progressList.Add(new ActionProgress { ActionIdIndex = actionIdIndex, Id = test.Id, ActionPercent = 0, PercentComplete = 0 });
                actionIdIndex++;
            }
        }

        /// <summary>
        /// Run Test and send State Data depending on command line agruments
        /// </summary>
        /// <param name="tests"></param>
        private static void RunTests(IEnumerable<TestToRun> tests)
        {
            // Verify that web server is running before we attempt to execute the tests
            if( !OcfTestRunner.WaitForWebServerToBeReady() )
            {
                // The message is localized, with an English fallback, and is used both for state
                // data and for the event log.
                string message = OcfTestRunner.GetLocalizedString("WebServerTimeout", "Server timeout.");

                // Passing null for applicableTests makes LogStateDataError label every test in the
                // group as not run.
                OcfTestRunner.LogStateDataError(tests, message, null);
                OcfTestRunner.LogEventError(EventLoggerInstanceId.WebServerTimeout, message);
                return;
            }

            // One-second pause between the readiness check and the supported-test query.
            Task.Delay(1 * 1000).Wait();

            // Check to see if any test we are trying to execute is a valid test
            List<TestToRun> applicableTests = OcfTestRunner.GetApplicableTests(tests).ToList();

            // applicableTests was built with ToList, so the lazy GetApplicableTests filter has
            // already run its supported-test query and its logging once. An empty list means no
            // test in the group is supported.
            if (applicableTests.Count() == 0)
            {
                string message = OcfTestRunner.GetLocalizedString("CannotExecuteDiagnostics", "Cannot execute unknown or non-applicable diagnostics.");

                // Here the list is empty, so LogStateDataError finds no test in it and labels
                // every test as unknown or non-applicable.
                OcfTestRunner.LogStateDataError(tests, message, applicableTests);
                OcfTestRunner.LogEventError(EventLoggerInstanceId.UnknownTest, message);
                return;
            }

            // Send applicable test(s) to web server
            IEnumerable<ToolStatus> toolStatuses = applicableTests.Select(item => new ToolStatus {Name = item.Name, Id = item.Id});            
            // Only the supported tests are posted, as name and Id pairs, under the command-line
            // session ID and launch point; a null result means the post failed.
            SessionModel session = SessionsClient.Post(toolStatuses, OcfCommandLine.SessionID, OcfCommandLine.LaunchPoint );

            if(session == null)
            {
                string message = OcfTestRunner.GetLocalizedString("FailedToExecuteDiagnostics", "Failed to execute diagnostics.");

                // As with the timeout, a null list marks every test in the group as not run.
                OcfTestRunner.LogStateDataError(tests, message, null);
                OcfTestRunner.LogEventError(EventLoggerInstanceId.CannotExecuteTest, message);
                return;
            }


            // Modify text for state data progress bar
            String sessionUrl = session.Url;

            // Polls the session URL once a second; a null session, status or status list just
            // waits for the next pass.
            while (true)
            {
                Task.Delay(1 * 1000).Wait();

                session = SessionsClient.Get(sessionUrl);

                // The null-conditional operator keeps a null session from throwing; the check
                // below then simply fails.
                var status = session?.Status;

                // Waits until the session holds at least one status per posted test and every
                // status has a name. Each known tool is then marked Running at 1 percent once, and
                // tracking moves to the loop below.
                if (status != null && status.Statuses != null && status.Statuses.Count >= applicableTests.Count && 
                    !status.Statuses.Any(s => string.IsNullOrEmpty(s.Name)) )
                {
                    // As soon as a tool is running, send state data
                    foreach(ToolStatus s in status.Statuses)
                    {
                        // Statuses whose Id was never registered in progressList are skipped.
                        var p = progressList.FirstOrDefault(x => x.Id == s.Id);
                        if( p == null )
                        {
                            continue;
                        }

                        // Action percent 1 and overall percent 1 show the action as started before
                        // any real progress arrives. The break below then ends this phase after a
                        // single pass over the statuses.
                        OcfTestRunner.stateDataHandler.PostUpdateActionStatus(p.ActionIdIndex, StateData_ActionStatus.Running, null, 1, 1);
                    }

                    break;
                }
            }

            // Second phase: polls once a second until the session ends. A missing status or status
            // list is treated as not yet known and retried, not as the end of the session.
            while (true) {
                Task.Delay(1 * 1000).Wait();

                session = SessionsClient.Get(sessionUrl);

                var status = session?.Status;

                if (status == null ||  status.Statuses == null )
                {
                    continue;
                }

                // The session counts as finished only when it reports that it is no longer
                // executing and no tool is still Running; either condition alone keeps the loop
                // going.
                if (!status.Executing && !status.Statuses.Any(s => s.State == State.Running))
                {
                    // History is fetched once, for records since the session start, and shared by
                    // every tool's result below.
                    IEnumerable<HistoryRecord2> records = OcfTestRunner.GetHistoryRecords(session);

                    // Each tool's final status is turned into a completed action, its result rows
                    // and then a verbose or condensed result post.
                    foreach (ToolStatus s in status.Statuses)
                    {

                        var p = progressList.FirstOrDefault(x => x.Id == s.Id);
                        if (p == null)
                        {
                            continue;
                        }

                        // The action goes to 100 while overall progress is held at 99; only the
                        // overall result posted after the loop sends 100.
                        OcfTestRunner.stateDataHandler.PostUpdateActionStatus(p.ActionIdIndex, StateData_ActionStatus.Completed, null, 100, 99);
                        // Adds this tool's result rows, chosen by the kind of metadata its history
                        // record carried, before the results are posted.
                        AddActionResult(records, s, p.ActionIdIndex);

                        // Verbose mode posts full action results with no status argument;
                        // condensed mode reduces each tool to one status from its own state.
                        if (OcfCommandLine.VerboseMode)
                        {
                            OcfTestRunner.stateDataHandler.PostVerboseActionResults(p.ActionIdIndex, 99);
                        }
                        else
                        {
                            OcfTestRunner.stateDataHandler.PostCondensedActionResults(p.ActionIdIndex, OcfTestRunner.GetStateData_StatusResult(s), null, 99);
                        }
                    }

                    Task.Delay(1 * 1000).Wait();
                    // The overall result comes from every status in the final session. E.g. one
                    // failed tool with the rest passed gives Fail.
                    OcfTestRunner.stateDataHandler.PostOverallStatusResult(GetStateData_StatusResult(session), null, 100);

                    // Two-second pause after the final post before returning to the caller and the
                    // next group.
                    Task.Delay(2 * 1000).Wait();
                    break;
                }
                else
                {
                    // While the session is still running, only actions whose percents have changed
                    // are posted.
                    OcfTestRunner.ShowProgress(progressList, status);
                }
            }
        }

        /// <summary>
        /// Picks one result writer from the data block that GetStateDataResult filled.
        /// ParseRecordMetadata sets at most one block, so exactly one branch applies.
        /// </summary>
        private static void AddActionResult( IEnumerable<HistoryRecord> historyRecords, ToolStatus toolStatus, int actionId )
        {
            StateDataResult result = GetStateDataResult(toolStatus, historyRecords );

            // DST data holds the drive list; its presence means the record's metadata carried the
            // DST marker and parsed.
            if(result.DSTData != null)
            {
                AddActionResultShortDST(toolStatus, actionId, result);
            }
            else if(result.BatteryData != null )
            {
                AddActionResultBattery(toolStatus, actionId, result);
            }
            else if(result.CPUData != null )
            {
                AddActionResultCPU(toolStatus, actionId, result);
            }
            else if( result.NetData != null )
            {
                AddActionResultNet(toolStatus, actionId, result);
            }
            else if (result.DiskReadData != null)
            {
                AddActionResultDiskRead(toolStatus, actionId, result);
            }
            else if( result.CdmVideoDiagData != null )
            {
                AddActionResultCdmVideoDiag(toolStatus, actionId, result);
            }
            else if( result.AcAdapterData != null)
            {
                AddActionResultACPowerResult(toolStatus, actionId, result);
            }
            else 
            {
                // Reached when no history record matched, the metadata was null, carried no known
                // marker or failed to parse. A warning is logged, then one generic row is added
                // with the failure id or a dash.
                OcfTestRunner.LogEventWarning(EventLoggerInstanceId.MissingHistoryRecord, $"History record not found for tool {toolStatus.Id}");

                // Not found - send a generic:
                OcfTestRunner.stateDataHandler.AddActionResult( actionId, OcfTestRunner.GetActionResultCode(result), "-", OcfTestRunner.GetStateData_ResultId(toolStatus), null);
            }
        }

        /// <summary>
        /// Adds one row per drive listed in the DST metadata. E.g. drive letter C: and model M give
        /// the label "C:   ( M )".
        /// </summary>
        private static void AddActionResultShortDST(ToolStatus toolStatus, int actionId, StateDataResult stateDataResult)
        {
            String actionResultCode = OcfTestRunner.GetActionResultCode(stateDataResult);
            StateData_ResultId resultID = OcfTestRunner.GetStateData_ResultId(toolStatus);

            foreach( StateDataResultHdd h in stateDataResult.DSTData.AvailableHdds)
            {
                String hardDriveName = h.DriveLetter + "   ( " + h.Model + " )";

                // A drive gets the tool's result only when some instance string reported by the
                // tool contains its model.
                if (stateDataResult.Instances.FirstOrDefault(i => i.Contains(h.Model)) != null)
                {
                    OcfTestRunner.stateDataHandler.AddActionResult(actionId, actionResultCode, hardDriveName, resultID, null);
                }
                else
                {
                    // Drives not named in any instance get a dash and NotRun, so every listed
                    // drive still appears.
                    OcfTestRunner.stateDataHandler.AddActionResult(actionId, "-", hardDriveName, StateData_ResultId.NotRun, null);
                }
            }
        }
        /// <summary>
        /// Each of up to three battery slots adds a row only when its result string is present, so
        /// a one-battery system yields one row.
        /// </summary>
        private static void AddActionResultBattery(ToolStatus toolStatus, int actionId, StateDataResult stateDataResult)
        {
            StateData_ResultId resultID = OcfTestRunner.GetStateData_ResultId(toolStatus);

            // Primary battery
            if( stateDataResult.BatteryData.Primary_TestresultString != null )
            {
                // Only an exact "OK" counts as passing; any other value, including an empty
                // string, is labeled defective.
                if (stateDataResult.BatteryData.Primary_TestresultString == "OK")
                {
                    string battery = OcfTestRunner.GetLocalizedString("PrimaryBatteryIsOK", "Primary battery is OK.");
                    OcfTestRunner.stateDataHandler.AddActionResult(actionId, "-", battery, StateData_ResultId.NoIssuesFound, null);
                }
                else
                {
                    string battery = OcfTestRunner.GetLocalizedString("PrimaryBatteryIsDefective", "Primary battery is defective.");
                    String actionResultCode = OcfTestRunner.GetActionResultCode(stateDataResult);

                    // Defective rows carry the failure id, or a dash, and the tool's result id.
                    OcfTestRunner.stateDataHandler.AddActionResult(actionId, actionResultCode, battery, resultID, null);
                }
            }

            // Second battery
            if( stateDataResult.BatteryData.Second_TestresultString != null )
            {
                // The second slot follows the same rule: exact "OK" passes, anything else non-null
                // is defective.
                if (stateDataResult.BatteryData.Second_TestresultString == "OK")
                {
                    string battery = OcfTestRunner.GetLocalizedString("SecondBatteryIsOK", "Second battery is OK.");
                    
                    OcfTestRunner.stateDataHandler.AddActionResult(actionId, "-", battery, StateData_ResultId.NoIssuesFound, null);
                }
                else
                {
                    string battery = OcfTestRunner.GetLocalizedString("SecondBatteryIsDefective", "Second battery is defective.");
                    String actionResultCode = OcfTestRunner.GetActionResultCode(stateDataResult);

                    OcfTestRunner.stateDataHandler.AddActionResult(actionId, actionResultCode, battery, OcfTestRunner.GetStateData_ResultId(toolStatus), null);
                }
            }

            // Third battery
            if( stateDataResult.BatteryData.Third_TestresultString != null )
            {
                // The third slot follows the same rule as the first two.
                if (stateDataResult.BatteryData.Third_TestresultString == "OK")
                {
                    string battery = OcfTestRunner.GetLocalizedString("ThirdBatteryIsOK", "Third battery is OK.");
                    
                    OcfTestRunner.stateDataHandler.AddActionResult(actionId, "-", battery, StateData_ResultId.NoIssuesFound, null);
                }
                else
                {
                    string battery = OcfTestRunner.GetLocalizedString("ThirdBatteryIsDefective", "Third battery is defective.");
                    String actionResultCode = OcfTestRunner.GetActionResultCode(stateDataResult);

                    OcfTestRunner.stateDataHandler.AddActionResult(actionId, actionResultCode, battery, OcfTestRunner.GetStateData_ResultId(toolStatus), null);
                }
            }
        }

        /// <summary>
        /// CPU, network, disk read and video results each add one row with a dash as detail text,
        /// the failure id or a dash as code, and the tool's result id.
        /// </summary>
        private static void AddActionResultCPU(ToolStatus toolStatus, int actionId, StateDataResult stateDataResult)
        {
            String actionResultCode = OcfTestRunner.GetActionResultCode(stateDataResult);
            StateData_ResultId resultID = OcfTestRunner.GetStateData_ResultId(toolStatus);
            OcfTestRunner.stateDataHandler.AddActionResult(actionId, actionResultCode, "-", resultID, null);
        }

        private static void AddActionResultNet(ToolStatus toolStatus, int actionId, StateDataResult stateDataResult)
        {
            String actionResultCode = OcfTestRunner.GetActionResultCode(stateDataResult);
            StateData_ResultId resultID = OcfTestRunner.GetStateData_ResultId(toolStatus);
            OcfTestRunner.stateDataHandler.AddActionResult(actionId, actionResultCode, "-", resultID, null);
        }

        private static void AddActionResultDiskRead(ToolStatus toolStatus, int actionId, StateDataResult stateDataResult)
        {
            String actionResultCode = OcfTestRunner.GetActionResultCode(stateDataResult);
            StateData_ResultId resultID = OcfTestRunner.GetStateData_ResultId(toolStatus);
            OcfTestRunner.stateDataHandler.AddActionResult(actionId, actionResultCode, "-", resultID, null);
        }

        private static void AddActionResultCdmVideoDiag(ToolStatus toolStatus, int actionId, StateDataResult stateDataResult)
        {
            String actionResultCode = OcfTestRunner.GetActionResultCode(stateDataResult);
            StateData_ResultId resultID = OcfTestRunner.GetStateData_ResultId(toolStatus);
            OcfTestRunner.stateDataHandler.AddActionResult(actionId, actionResultCode, "-", resultID, null);
        }

        /// <summary>
        /// The detail text says connected or not connected only when power-state data is present;
        /// otherwise it stays a dash.
        /// </summary>
        private static void AddActionResultACPowerResult(ToolStatus toolStatus, int actionId, StateDataResult stateDataResult)
        {
            String actionResultCode = OcfTestRunner.GetActionResultCode(stateDataResult);
            StateData_ResultId resultID = OcfTestRunner.GetStateData_ResultId(toolStatus);
            String acAdapterResult = "-";

            if (stateDataResult.AcAdapterData != null)
            {
                if (stateDataResult.AcAdapterData.ACPowerState != null)
                {
                    // Comparing with true means any value other than true is reported as not
                    // connected.
                    if (stateDataResult.AcAdapterData.ACPowerState.IsConnected == true)
                    {
                        acAdapterResult = OcfTestRunner.GetLocalizedString("AcAdapterIsConnected", "AC adapter is connected.");
                    }
                    else
                    {
                        acAdapterResult = OcfTestRunner.GetLocalizedString("AcAdapterIsNotConnected", "AC adapter is not connected.");
                    }
                }
            }

            OcfTestRunner.stateDataHandler.AddActionResult(actionId, actionResultCode, acAdapterResult, resultID, null);
        }

        /// <summary>
        /// A tool no longer Running counts as Completed at 100; a Running tool gets the averaged
        /// percent from GetFakeActionPercent. A post is skipped when both the action percent and
        /// the session's overall percent equal what was last sent, e.g. two polls at 40 overall
        /// with unchanged states post once.
        /// </summary>
        private static void ShowProgress(List<ActionProgress> progressList, Status status)
        {
            foreach(ToolStatus s in status.Statuses )
            {
                var p = progressList.FirstOrDefault(x => x.Id == s.Id);
                if( p == null )
                {
                    continue;
                }

                // Any state other than Running, including failed or cancelled, is shown as
                // Completed here; the final loop in RunTests posts the real results.
                StateData_ActionStatus actionStatus = StateData_ActionStatus.Completed;
                int percent = 100;

                if ( s.State == State.Running )
                {
                    actionStatus = StateData_ActionStatus.Running;
                    percent = GetFakeActionPercent(status);
                }

                if( p.ActionPercent == percent && p.PercentComplete == status.PercentComplete )
                {
                    continue;
                }

                // Stored before posting, so the next poll compares against what was just sent.
                p.ActionPercent = percent;
                p.PercentComplete = status.PercentComplete;

                OcfTestRunner.stateDataHandler.PostUpdateActionStatus(p.ActionIdIndex, actionStatus, null, percent, status.PercentComplete);
            }
        }

        /// <summary>
        /// Averages per-tool percents, where each non-running tool counts 100 and each running tool
        /// counts the session's overall percent. E.g. three tools, one running at 40 overall: (40 +
        /// 100 + 100) / 3 = 80. Integer division drops any fraction, and a missing or empty list
        /// gives 0.
        /// </summary>
        private static int GetFakeActionPercent(Status status)
        {
            if( status?.Statuses == null || status.Statuses.Count == 0 )
            {
                return 0;
            }

            int percent = 0;

            for(int i=0; i<status.Statuses.Count; i++)
            {
                ToolStatus ts = status.Statuses[i];

                if( ts.State == State.Running )
                {
                    percent += status.PercentComplete;
                }
                else
                {
                    percent += 100;
                }
            }

            return percent/status.Statuses.Count;
        }

        /// <summary>
        /// A null or empty failure id becomes a dash, the placeholder used for result codes
        /// throughout.
        /// </summary>
        private static String GetActionResultCode(StateDataResult stateDataResult)
        {
            return string.IsNullOrEmpty(stateDataResult.FailureId) ? "-" : stateDataResult.FailureId;
        }

        /// <summary>
        /// Starts from the live tool status, its name and a copy of its instances, so a result
        /// exists even without history. When a history record with the same Id is found, its name,
        /// version, result fields and failure id replace these, and its metadata is parsed into one
        /// typed data block.
        /// </summary>
        private static StateDataResult GetStateDataResult(ToolStatus toolStatus, IEnumerable<HistoryRecord> historyRecords )
        {
            StateDataResult stateDataResult = new StateDataResult
            {
                ToolName = toolStatus.Name,
                Instances = new List<String>()
            };

            // Instances are copied into a fresh list, so a null list on the status leaves an empty
            // list rather than null for AddActionResultShortDST to search.
            if( toolStatus.Instances != null )
            {
                foreach (String instance in toolStatus.Instances)
                {
                    stateDataResult.Instances.Add(instance);
                }
            }

            // Without history only the name and instances are set, so AddActionResult falls
            // through to its generic row.
            if (historyRecords == null)
            {
                return stateDataResult;
            }
                 
            // The first record with a matching Id is used.
            HistoryRecord r = historyRecords.FirstOrDefault(record => record.Id == toolStatus.Id);
            if (r == null)
            {
                return stateDataResult;
            }

            stateDataResult.ToolName = r.ToolName;
            stateDataResult.Id = r.Id;
            stateDataResult.ToolVersion = r.ToolVersion;
            stateDataResult.Result = r.Result;
            stateDataResult.FormattedResult = r.FormattedResult;
            stateDataResult.ResultCode = r.ResultCode;
            stateDataResult.ResultType = r.ResultType;
            stateDataResult.ErrorCode = r.ErrorCode;
            stateDataResult.FailureId = r.FailureId;

            // Parsing writes into the same result, filling one data block or the MetaData text.
            ParseRecordMetadata(stateDataResult, r.MetaData);

            return stateDataResult;
        }

        
        /// <summary>
        /// Asks the framework for history records since the session's start time.
        /// </summary>
        private static IEnumerable<HistoryRecord2> GetHistoryRecords(SessionModel session)
        {
            return FrameworkClient.GetHistory(session.StartTime);
            
        }

        /// <summary>
        /// Serializes the JObject compactly and chooses a parser by searching that text for a type
        /// marker. Markers are tried in order and only the first match is parsed; each branch
        /// deserializes into its model and copies fields into a result data block. A null model,
        /// any exception or text with no known marker instead stores the raw JSON, shortened by
        /// GetDefaultMetadata, in MetaData.
        /// </summary>
        private static void ParseRecordMetadata(StateDataResult stateDataResult, JObject metadata )
        {
            if( metadata == null )            {
                return;
            }

            // If the parse on the metadata string fails, there was a problem, so store a default string of the metadata string
            string metadataString = metadata.ToString(Formatting.None);
            if (metadataString == null)
            {
                stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                return;
            }

            // DST Data
            if (metadataString.Contains("WelroLia.WinDSTMetaData"))
            {
                // Any exception in this block, from deserialization or from copying the drive
                // list, is caught below and the raw JSON is kept instead.
                try
                {
                    WinDSTMetaDataModel winDSTmetaDataResult = OcfTestRunner.FromJson<WinDSTMetaDataModel>(metadataString);
                    if (winDSTmetaDataResult == null)
                    {
                        stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                        return;
                    }


                    // DeviceCount is the number of drives in the model's list; a null list throws
                    // here and lands in the catch.
                    DSTData dstData = new DSTData()
                    {
                        TestName = winDSTmetaDataResult.TestName,
                        DeviceCount = winDSTmetaDataResult.AvailableHdds.Count,
                        AvailableHdds = new List<StateDataResultHdd>()
                    };

                    // Each drive is copied with its device id, letter, label and model;
                    // AddActionResultShortDST later matches the model against the tool's
                    // instances.
                    foreach (Hdd h in winDSTmetaDataResult.AvailableHdds)
                    {
                        dstData.AvailableHdds.Add(new StateDataResultHdd()
                        {
                            DeviceId = h.DeviceId,
                            DriveLetter = h.DriveLetter,
                            VolumeLabel = h.VolumeLabel,
                            Model = h.Model
                        });
                    }

                    stateDataResult.DSTData = dstData;
                }
                catch
                {
                    stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                }
            }

            // Battery Data
            else if (metadataString.Contains("WelroLia.BatteryMetaData"))
            {
                try
                {
                    BatteryMetaDataModel batteryMetaDataResult = OcfTestRunner.FromJson<BatteryMetaDataModel>(metadataString);
                    if (batteryMetaDataResult == null)
                    {
                        stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                        return;
                    }
                    // All three slots' strings and statuses are copied; AddActionResultBattery
                    // later adds rows only for the non-null strings.
                    stateDataResult.BatteryData = new BatteryData
                    {
                        TestName = batteryMetaDataResult.TestName,
                        DeviceCount = batteryMetaDataResult.DeviceCount,
                        DevicesSupported = batteryMetaDataResult.DevicesSupported,
                        IsTestPassed = batteryMetaDataResult.IsTestPassed,
                        Primary_TestresultString = batteryMetaDataResult.Primary_TestresultString,
                        Primary_Status = batteryMetaDataResult.Primary_Status,
                        Second_TestresultString = batteryMetaDataResult.Second_TestresultString,
                        Second_Status = batteryMetaDataResult.Second_Status,
                        Third_TestresultString = batteryMetaDataResult.Third_TestresultString,
                        Third_Status = batteryMetaDataResult.Third_Status
                    };
                }
                catch
                {
                    stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                }
            }

            // CPU Stress Data
            else if (metadataString.Contains("WelroLia.CpuStressResultMetaData"))
            {
                try
                {
                    CpuStressResultMetaDataModel cpuStressResultMetaDataModel = OcfTestRunner.FromJson<CpuStressResultMetaDataModel>(metadataString);
                    if (cpuStressResultMetaDataModel == null)
                    {
                        stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                        return;
                    }

                    // Only the test name, cancel flag and tool error are kept; the failure id and
                    // result come from the record itself.
                    stateDataResult.CPUData = new CPUData
                    {
                        TestName = cpuStressResultMetaDataModel.TestName,
                        IsCancelled = cpuStressResultMetaDataModel.IsCancelled,
                        ToolError = cpuStressResultMetaDataModel.ToolError,
                    };
                }
                catch
                {
                    stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                }
            }

            else if (metadataString.Contains("WelroLia.CdmNetDiagMetadata"))
            {
                try
                {
                    CdmNetDiagMetadataModel cdmNetDiagMetaDataModel = OcfTestRunner.FromJson<CdmNetDiagMetadataModel>(metadataString);
                    if (cdmNetDiagMetaDataModel == null)
                    {
                        stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                        return;
                    }

                    // Network results keep the same three fields as CPU results.
                    stateDataResult.NetData = new NetData
                    {
                        TestName = cdmNetDiagMetaDataModel.TestName,
                        IsCancelled = cdmNetDiagMetaDataModel.IsCancelled,
                        ToolError = cdmNetDiagMetaDataModel.ToolError,
                    };
                }
                catch
                {
                    stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                }
            }

            else if (metadataString.Contains("WelroLia.DiskReadMetaData"))
            {
                try
                {
                    DiskReadMetaDataModel diskReadMetaDataModel = OcfTestRunner.FromJson<DiskReadMetaDataModel>(metadataString);
                    if (diskReadMetaDataModel == null)
                    {
                        stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                        return;
                    }

                    // Disk read results also keep the drive index.
                    stateDataResult.DiskReadData = new DiskReadData
                    {
                        TestName = diskReadMetaDataModel.TestName,
                        IsCancelled = diskReadMetaDataModel.IsCancelled,
                        ToolError = diskReadMetaDataModel.ToolError,
                        DriveIndex = diskReadMetaDataModel.DriveIndex
                    };
                }
                catch
                {
                    stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                }
            }

            else if (metadataString.Contains("WelroLia.CdmVideoDiagMetadata"))
            {
                try
                {
                    CdmVideoDiagMetadataModel cdmVideoDiagMetaDataModel = OcfTestRunner.FromJson<CdmVideoDiagMetadataModel>(metadataString);

                    if (cdmVideoDiagMetaDataModel == null)
                    {
                        stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                        return;
                    }

                    // Video results keep the same three fields as CPU results.
                    stateDataResult.CdmVideoDiagData = new CdmVideoDiagData{
                        TestName = cdmVideoDiagMetaDataModel.TestName,
                        IsCancelled = cdmVideoDiagMetaDataModel.IsCancelled,
                        ToolError = cdmVideoDiagMetaDataModel.ToolError
                    };
                }
                catch
                {
                    stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                }
            }

            else if (metadataString.Contains("WelroLia.ACPowerResultMetadata"))
            {
                try
                {
                    ACPowerResultMetadataModel acPowerMetaDataModel = OcfTestRunner.FromJson<ACPowerResultMetadataModel>(metadataString);

                    if (acPowerMetaDataModel == null)
                    {
                        stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                        return;
                    }

                    // The adapter status is always copied; the nested power state is copied only
                    // when present.
                    stateDataResult.AcAdapterData = new AcAdapterData
                    {
                        ACAdapterStatus = acPowerMetaDataModel.ACAdapterStatus
                    };

                    // When the power state is missing, ACPowerState stays null and
                    // AddActionResultACPowerResult writes a dash as detail.
                    if (acPowerMetaDataModel.ACPowerState != null)
                    {
                        stateDataResult.AcAdapterData.ACPowerState = new ACPowerEventArgsModel
                        {
                            IsCancelled = acPowerMetaDataModel.ACPowerState.IsCancelled,
                            IsConnected = acPowerMetaDataModel.ACPowerState.IsConnected,
                            TriedAttempts = acPowerMetaDataModel.ACPowerState.TriedAttempts,
                            MaximumAttempts = acPowerMetaDataModel.ACPowerState.MaximumAttempts
                        };
                    }
                }
                catch
                {
                    stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
                }
            }

            else  // we do not have a parse for this metadata, record it as is
            {
                // Records with an unrecognized marker keep their raw JSON, so AddActionResult
                // writes its generic row for them.
                stateDataResult.MetaData = OcfTestRunner.GetDefaultMetadata(metadataString);
            }
        }

        /// <summary>
        /// Caps stored text at 4000 characters plus an ellipsis. E.g. a 5000-character string
        /// becomes 4003 characters, and shorter text is returned unchanged.
        /// </summary>
        private static String GetDefaultMetadata(String json)
        {
            // Only state data the first 4000 characters
            return json.Length <= 4000 ? json : json.Substring(0, 4000) + "...";
        }

        /// <summary>
        /// Both loops walk tests in the same order from the action of the group's first test, as
        /// RunTests finds it by Id (index 0 when none was registered), so each placeholder added in
        /// the first pass is the action the second pass posts for. A null applicableTests, from a
        /// timeout or a failed post, marks every test "Not run"; a list marks tests missing from it
        /// as unknown. Ids are compared as lowercase strings. The overall result is always Fail,
        /// with the given message, at 100.
        /// </summary>
        private static void LogStateDataError(IEnumerable<TestToRun> tests, string message, IEnumerable<TestToRun> applicableTests)
        {
            // Requires a non-empty group, since First throws on an empty one; every group defined
            // above has at least one test.
            int firstActionIdIndex = progressList.FirstOrDefault(x => x.Id == tests.First().Id)?.ActionIdIndex ?? 0;
            int actionIdIndex = firstActionIdIndex;

            foreach (TestToRun test in tests)
            {
                string testName = OcfTestRunner.GetToolName(OcfTestRunner.uiLanguageFromThread, test);
                // Make sure there's a least one action to report the error with
                OcfTestRunner.stateDataHandler.AddActionResult(actionIdIndex++, State.Cancelled.ToString(), testName, StateData_ResultId.NotRun, null);
            }

            // Reset so the second pass posts to the same actions, in the same order, that the
            // first pass filled.
            actionIdIndex = firstActionIdIndex;

            foreach (TestToRun test in tests)
            {
                // Verbose mode posts full results with no per-test message.
                if(OcfCommandLine.VerboseMode)
                {
                    OcfTestRunner.stateDataHandler.PostVerboseActionResults(actionIdIndex, 99);
                } else
                {
                    if(applicableTests != null && applicableTests.FirstOrDefault(applicableTest => applicableTest.Id.ToString().ToLower() == test.Id.ToString().ToLower()) == null )
                    {
                        OcfTestRunner.stateDataHandler.PostCondensedActionResults(actionIdIndex, StateData_StatusResult.Fail, GetLocalizedString("UnknownDiagnostics", "Unknown or non-applicable diagnostics."), 99);
                    }
                    else
                    {
                        // Tests present in applicableTests, or every test when it is null, are
                        // labeled not run.
                        OcfTestRunner.stateDataHandler.PostCondensedActionResults(actionIdIndex, StateData_StatusResult.Fail, GetLocalizedString("DiagnosticsNotRun", "Not run"), 99);
                    }
                }

                ++actionIdIndex;
            }
            // Posted last, after every per-test result, with the caller's message.
            OcfTestRunner.stateDataHandler.PostOverallStatusResult(StateData_StatusResult.Fail, message, 100);
        }



        /// <summary>
        /// Each call opens a new logger for the diagnostics log and attaches the full command line,
        /// joined by spaces, as extra data; the instance id is passed as a long.
        /// </summary>
        private static void LogEventInformation(EventLoggerInstanceId instanceId, string message)
        {
            EventLogger eventLogger = new EventLogger("HP Diagnostics");
            eventLogger.Information(OcfTestRunner.eventLoggerSource, (long)instanceId, message, string.Join(" ", Environment.GetCommandLineArgs()));           
        }

        /// <summary>
        /// Same as LogEventInformation, written at warning level.
        /// </summary>
        private static void LogEventWarning(EventLoggerInstanceId instanceId, string message) 
        {
            EventLogger eventLogger = new EventLogger("HP Diagnostics");
            eventLogger.Warning(OcfTestRunner.eventLoggerSource, (long)instanceId, message, string.Join(" ", Environment.GetCommandLineArgs()));
        }

        /// <summary>
        /// Same as LogEventInformation, written at error level.
        /// </summary>
        private static void LogEventError(EventLoggerInstanceId instanceId, string message)
        {
            EventLogger eventLogger = new EventLogger("HP Diagnostics");
            eventLogger.Error(OcfTestRunner.eventLoggerSource, (long)instanceId, message, string.Join(" ", Environment.GetCommandLineArgs()));
        }

        /// <summary>
        /// Checked in priority order: all passed, then any cancel or abort, then any failure, else
        /// completed with errors. E.g. one cancelled and one failed tool gives CancelledByUser. An
        /// empty list passes the All check and gives Success; a missing list gives
        /// CompletedWithErrors.
        /// </summary>
        private static StateData_StatusResult GetStateData_StatusResult(SessionModel session)
        {
            var statuses = session?.Status?.Statuses;
            if( statuses == null)
            {
                return StateData_StatusResult.CompletedWithErrors;
            }

            if( statuses.All(s => s.State == State.ExecutionPassed) )
            {
                return StateData_StatusResult.Success;
            }

            if( statuses.Any(s => s.State == State.Cancelled || s.State == State.Cancelling || s.State == State.Aborted || s.State == State.Aborting))
            {
                return StateData_StatusResult.CancelledByUser;
            }

            if( statuses.Any(s => s.State == State.ExecutionFailed))
            {
                return StateData_StatusResult.Fail;
            }

            return StateData_StatusResult.CompletedWithErrors;
        }

        /// <summary>
        /// Per-tool form of the same mapping; a null status or any state other than passed,
        /// cancelled, cancelling, aborted, aborting or failed gives CompletedWithErrors.
        /// </summary>
        private static StateData_StatusResult GetStateData_StatusResult(ToolStatus s)
        {
            if (s == null)
            {
                return StateData_StatusResult.CompletedWithErrors;
            }

            if (s.State == State.ExecutionPassed)
            {
                return StateData_StatusResult.Success;
            }

            if (s.State == State.Cancelled || s.State == State.Cancelling || s.State == State.Aborted || s.State == State.Aborting)
            {
                return StateData_StatusResult.CancelledByUser;
            }

            if (s.State == State.ExecutionFailed)
            {
                return StateData_StatusResult.Fail;
            }

            return StateData_StatusResult.CompletedWithErrors;
        }

        /// <summary>
        /// Maps a tool state to a result id: passed to NoIssuesFound, failed to Detected, cancel or
        /// abort states and null to NotRun, and anything else, such as Running, to NotDetected.
        /// </summary>
        private static StateData_ResultId GetStateData_ResultId(ToolStatus s)
        {
            if (s == null)
            {
                return StateData_ResultId.NotRun;
            }

            if (s.State == State.ExecutionPassed)
            {
                return StateData_ResultId.NoIssuesFound;
            }

            if (s.State == State.Cancelled || s.State == State.Cancelling || s.State == State.Aborted || s.State == State.Aborting)
            {
                return StateData_ResultId.NotRun;
            }

            if (s.State == State.ExecutionFailed)
            {
                return StateData_ResultId.Detected;
            }

            return StateData_ResultId.NotDetected;
        }

        /// <summary>
        /// To conform to ACT 2.x standards, we need to wait for UI request/response before
        /// starting the OCF test for state data execution.
        /// </summary>
        /// <returns>Returns true if the web server is ready</returns>
        private static bool WaitForWebServerToBeReady()
        {
            // A single request with no retry in this method; any non-null response counts as
            // ready.
            return SessionsClient.Get() != null;
        }

        /// <summary>
        /// Constructs the font by name and compares the resulting family name without regard to
        /// case. System.Drawing substitutes a default family when the name is not installed, so a
        /// mismatch means the font is absent.
        /// </summary>
        private static bool FontIsInstalled(string fontName)
        {
            using (Font testFont = new Font(fontName, 8))
            {
                return 0 == string.Compare(
                                fontName,
                                testFont.Name,
                                StringComparison
                                    .InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Lazy iterator: the supported-id query runs on first enumeration, and each test is
        /// checked as it is reached. Ids are compared as lowercase text, and each unsupported test
        /// is logged as information under its Name, or under its Id when the name is empty.
        /// </summary>
        private static IEnumerable<TestToRun> GetApplicableTests(IEnumerable<TestToRun> testsToExecute)
        {

			// Requested once per enumeration and reused for every test in the group.
			IEnumerable<String> validTestIds = OcfTestRunner.GetSupportedTestIds();
            foreach (var testToExecute in testsToExecute)
            {
                if (validTestIds.FirstOrDefault(validTestId => validTestId.ToLower() == testToExecute.Id.ToString().ToLower()) != null)
                {
                    yield return testToExecute;
                }
                else
                {
                    string invalidId = String.IsNullOrEmpty(testToExecute.Name) ? testToExecute.Id.ToString() : testToExecute.Name;
                    LogEventInformation(EventLoggerInstanceId.UnknownTest,  "Cannot execute non-applicable diagnostics " + invalidId);
                }                
            }
        }

        private static IEnumerable<String> GetSupportedTestIds() 
        {
            return FrameworkClient.GetSupportedTests();
        }

        /// <summary>
        /// Maps the current UI culture to a fixed set of xx-YY tags by its first two letters,
        /// lowercased. Catalan, Galician and Basque map to es-ES, and the Norwegian variants to
        /// nb-NO. Portuguese and Chinese keep a regional split: pt-br gives pt-BR and any other pt
        /// gives pt-PT; zh-tw gives zh-TW and any other zh gives zh-CN. An empty name or an
        /// unlisted language gives en-US.
        /// </summary>
        private static string UILanguageFromThread()
        {
            string cultureName = CultureInfo.CurrentUICulture.Name.ToLower();
            if (String.IsNullOrEmpty(cultureName))
            {
                // Reached for the invariant culture, whose name is empty.
                return "en-US"; // Default
            }
            switch(cultureName.Substring(0, 2))
            {
                case "ar":
                    return "ar-SA";
                case "bg":
                    return "bg-BG";
                case "ca":
                    return "es-ES";
                case "gl":
                    return "es-ES";
                case "eu":
                    return "es-ES";
                case "pt":
                    // Only an exact match counts, so any name other than pt-br falls to pt-PT.
                    if (cultureName == "pt-br")
                    {
                        return "pt-BR";
                    }
                    else
                    {
                        return "pt-PT";
                    }
                case "cs":
                    return "cs-CZ";
                case "da":
                    return "da-DK";
                case "et":
                    return "et-EE";
                case "nl":
                    return "nl-NL";
                case "en":
                    return "en-US";
                case "fi":
                    return "fi-FI";
                case "fr":
                    return "fr-FR";
                case "de":
                    return "de-DE";
                case "el":
                    return "el-GR";
                case "he":
                    return "he-IL";                
                case "hr":
                    return "hr-HR";
                case "hu":
                    return "hu-HU";
                case "it":
                    return "it-IT";
                case "ja":
                    return "ja-JP";
                case "ko":
                    return "ko-KR";                
                case "lt":
                    return "lt-LT";
                case "lv":
                    return "lv-LV";
                case "nb":
                case "no":
                case "nn":
                    return "nb-NO";
                case "pl":
                    return "pl-PL";
                case "ro":
                    return "ro-RO";
                case "ru":
                    return "ru-RU";
                case "sk":
                    return "sk-SK";
                case "sl":
                    return "sl-SI";
                case "sr":
                    return "sr-BA";                
                case "zh":
                    if (cultureName == "zh-tw")
                    {
                        return "zh-TW";
                    }
                    else
                    {
                        return "zh-CN";
                    }
                case "es":
                    return "es-ES";
                case "sv":
                    return "sv-SE";
                case "th":
                    return "th-TH";
                case "tr":
                    return "tr-TR";
                case "uk":
                    return "uk-UA";
                // Any language not listed above maps to en-US.
                default:
                    return "en-US";
            }
        }

        /// <summary>
        /// Get an UI translated string 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private static string GetLocalizedString(string key, string defaultValue)
        {
            // Any failure in the lookup, like a null localizer, returns the English default.
            try
            {
                if (localizer == null)
                {
                    return defaultValue;
                }

                return localizer.GetLocalizedString(key);          
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Get a UI translated string from Test To Run object
        /// </summary>
        /// <param name="key"></param>
        /// <param name="test"></param>
        /// <returns></returns>
        private static string GetToolName(string key, TestToRun test)
        {
            // The dictionary is keyed by the mapped UI tag, e.g. de-DE; a missing dictionary or
            // key returns the English Name.
            if (test.dictionary == null )
            {
                return test.Name; // default
            }

            if (test.dictionary.ContainsKey(key))
            {
                return test.dictionary[key]; // value
            }

            return test.Name; // default
        }

        /// <summary>
        /// Newtonsoft deserialization: malformed JSON throws, which ParseRecordMetadata catches,
        /// and the JSON text null yields a null result.
        /// </summary>
        private static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);

        #endregion
    }
}
