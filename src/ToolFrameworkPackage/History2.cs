/*
 * Keeps the in-memory list of test history records. On construction it loads the records stored as
 * events in the OS record log, then imports any legacy JSON history, raises those records as
 * events too, and deletes the legacy JSON, CSV and internal log files. LogReading turns test
 * results into records, appends them under a lock on the list, hands them to each log writer and
 * then starts Flush, which writes an HTML log file in the background. Readers filter the list by
 * session, time window or tool id, and reading Records also refreshes tool names from the loaded
 * tools.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SureCheck.UI;
using WarrantyGeneratorPackage;

namespace ToolFrameworkPackage
{
    public class History2 : IHistory
    {
        private IPlatform Platform;
        private ISystemInfo systemInfo;
        private IToolFramework Framework;
        /// <summary>
        /// Names the log files that Platform.GetFullLogPath builds for Flush and for the legacy
        /// history files.
        /// </summary>
        private string Cso;
        private List<ILogWriter> Writers;

        /// <summary>
        /// Both names are used only to report errors: 410 for flush and writer failures, 411 for
        /// legacy history reads and 412 for tool name lookups.
        /// </summary>
        private static string recordLogname = "HP Diagnostics";
        private static string recordNotificationSource = "Notification";

        [JsonIgnore]
        public IEnumerable<HistoryRecord> Records
        {
            // Every read rewrites ToolName on the stored records themselves, then copies them
            // newest first, under the lock that LogReading takes to add records.
            get
            {
                lock (records)
                {
                    TranslateToolNames(records);
                    // ToList makes a copy, so callers can enumerate it after the lock is released.
                    return this.records.OrderByDescending(r => r.StartTime).ToList();
                }
            }
        }

        /// <summary>
        /// The private list is serialized through JsonProperty and is also the lock object for
        /// adding and reading records.
        /// </summary>
        [JsonProperty]
        private List<HistoryRecord2> records = new List<HistoryRecord2>();

        /// <summary>
        /// Load history from Record Log and from old JSON file
        /// </summary>
        public History2(IPlatform platform, ISystemInfo systemInfo, IToolFramework framework, string cso, List<ILogWriter> writers = null)
        {
            Cso = cso;
            Platform = platform;
            this.systemInfo = systemInfo;
            Framework = framework;
            
            // A null writer list becomes an empty one, so LogReading passes records to no writers.
            if (writers == null)
            {
                Writers = new List<ILogWriter>();
            }
            else
            {
                Writers = writers;
            }

            // Records from the event log come first; legacy records are then appended after them.
            records.AddRange(RecordLogger.GetRecordLogEvents());

            var oldHistory = GetOldHistory();
            if (oldHistory != null)
            {
                records.AddRange(oldHistory.Records.Select(o => new HistoryRecord2(o)));
                // The legacy files are deleted inside GetOldHistory, so raising these records as
                // events lets the next start find them in the event log.
                RaiseRecordEvents(oldHistory.Records);
            }
        }

        private History2()
        {
        }

        public static History2 Create(IPlatform platform, ISystemInfo systemInfo, IToolFramework framework, List<ILogWriter> writers = null)
        {
            // An empty string is passed as the name, so the log paths are built without one.
            return new History2(platform, systemInfo, framework, string.Empty, writers);
        }

        public Task Flush()
        {
            // Runs on a thread pool task; callers such as LogReading do not wait for it to finish.
            return Task.Run(() =>
            {
                try
                {
                    HTMLLogger htmlLogger = new HTMLLogger(Framework.Platform, SystemInfo.Instance, SystemInfo.Instance, Framework.ToolLoader.ToolContextDictionary.Values.Select(s => s.Tool), null, null);
                    // Renders the records held by Framework.History, not this object's own list,
                    // into a standalone HTML file named with Cso and ending in .html.
                    Platform.WriteLogFile(htmlLogger.GetLogAsStandalone(Framework.History.Records), Cso, ".html");
                }
                catch (Exception e)
                {
                    // Errors go to the event log as 410 instead of escaping the task.
                    EventLogger log = new EventLogger(recordLogname);
                    log.Error(recordNotificationSource, 410, e.Message);
                }
            });
        }


        public IEnumerable<HistoryRecord> GetRecords(ISessionContext sessionContext)
        {
            // A null session, or a session id that is not a GUID, gives an empty list. A record
            // whose session id is not a GUID is skipped.
            List<HistoryRecord> sessionRecords = new List<HistoryRecord>();
            try
            {
                if (sessionContext == null)
                {
                    return sessionRecords;
                }

                // A session id that is not a GUID throws here; the empty catch below then returns
                // the still-empty list.
                Guid sessionId = new Guid(sessionContext.SessionId);
                foreach (var record in records)
                {
                    if(record.SessionData == null)
                    {
                        continue;
                    }

                    // A record matches only when both the parsed GUID and the LaunchPoint equal
                    // the session's, so the same session with launch point 1 skips records stored
                    // with launch point 0.
                    if(Guid.TryParse(record.SessionData.SessionId, out Guid recordSessionId) && recordSessionId == sessionId && record.SessionData.LaunchPoint == sessionContext.LaunchPoint)
                    {
                        sessionRecords.Add(record);
                    }
                }
            }
            catch (Exception)
            {

            }
            return sessionRecords;
        }

        public IEnumerable<HistoryRecord> GetRecords(DateTime start, DateTime end)
        {
            // Keeps only records that lie wholly inside the window: for 10:00 to 11:00, a record
            // from 10:30 to 11:05 is left out. The filter is lazy and runs when the result is
            // enumerated.
            return records.Where(r => r.StartTime >= start && r.StopTime <= end);
        }

        public void LogReading(IEnumerable<ITestResult> results, ISessionContext session = null)
        {
            // The new records are added to the list before any writer sees them.
            var newRecords = CreateNewRecords(results, session);

            // Each writer gets its own try, so one that throws is logged as 410 and the rest still
            // run.
            foreach (ILogWriter writer in Writers)
            {
                try
                {
                    writer.WriteLog(newRecords);
                }
                catch (Exception e)
                {
                    EventLogger log = new EventLogger(recordLogname);
                    log.Error(recordNotificationSource, 410, e.Message);
                }
            }

            // The returned task is not awaited, so LogReading returns before the HTML file is
            // written.
            Flush();
        }

        public bool? GetLastResult(Guid id)
        {
            // Takes the newest record with this tool id by StartTime.
            var record = records.Where(r => r.Id == id).OrderByDescending(r => r.StartTime).FirstOrDefault();
            // The comparison yields a plain bool: false only when the newest record failed to
            // execute; with no record, null differs from ExecutionFailed, so the answer is true.
            return record?.Result != State.ExecutionFailed;
        }

        private History GetOldHistory()
        {
            History result = null;
            string jsonFile;

            try
            {
                // The .json.bk backup is read when .json is missing or reading it throws.
                jsonFile = Platform.GetFullLogPath(Cso, ".json");
                if (!File.Exists(jsonFile))
                {
                    jsonFile = Platform.GetFullLogPath(Cso, ".json.bk");
                }
                if (File.Exists(jsonFile))
                {
                    result = FromJson<History>(File.ReadAllText(jsonFile));
                }
            }
            catch (Exception e)
            {
                // If reading the .json file throws, the backup is tried once; a second failure is
                // also logged as 411 and leaves the result null.
                EventLogger log = new EventLogger(recordLogname);
                log.Error(recordNotificationSource, 411, e.Message);
                try
                {
                    jsonFile = Platform.GetFullLogPath(Cso, ".json.bk");
                    if (File.Exists(jsonFile))
                    {
                        result = FromJson<History>(File.ReadAllText(jsonFile));
                    }
                }
                catch (Exception e1)
                {
                    log.Error(recordNotificationSource, 411, e1.Message);
                }
            }

            // Cleanup old JSON files
            jsonFile = Platform.GetFullLogPath(Cso, ".json");
            if (File.Exists(jsonFile))
            {
                File.Delete(jsonFile);
            }

            jsonFile = Platform.GetFullLogPath(Cso, ".json.bk");
            if (File.Exists(jsonFile))
            {
                File.Delete(jsonFile);
            }


            // Cleanup old CSV files
            var csvFile = Platform.GetFullLogPath(Cso, ".csv");
            if (File.Exists(csvFile))
            {
                File.Delete(csvFile);
            }

            csvFile = Platform.GetFullLogPath(Cso, ".csv.md5");
            if (File.Exists(csvFile))
            {
                File.Delete(csvFile);
            }

            // Cleanup old internal logs files
            var internalLogFile = Platform.GetFullLogPath(Cso, "CeeHistory.log");
            if (File.Exists(internalLogFile))
            {
                File.Delete(internalLogFile);
            }

            internalLogFile = Platform.GetFullLogPath(Cso, "CeeHistory.log.md5");
            if (File.Exists(internalLogFile))
            {
                File.Delete(internalLogFile);
            }

            return result;
        }

        private void TranslateToolNames(IEnumerable<HistoryRecord> historyRecords)
        {
            if (historyRecords == null)
            {
                return;
            }

            // With no framework, loader or dictionary, the null-conditional chain gives null and
            // the names stay as stored.
            var toolContexts = Framework?.ToolLoader?.ToolContextDictionary?.Values;

            if (toolContexts == null)
            {
                return;
            }

            foreach (var record in historyRecords)
            {
                try
                {
                    // Matches the loaded tool by Id; when no tool has that id, the name already on
                    // the record is kept.
                    var tool = toolContexts.Select(s => s.Tool).Where(t => t.Id == record.Id).FirstOrDefault();
                    record.ToolName = tool?.ToolName ?? record.ToolName;
                }
                catch (Exception e)
                {
                    // A failure on one record is logged as warning 412 and the loop moves on to
                    // the next record.
                    EventLogger log = new EventLogger(recordLogname);
                    log.Warning(recordNotificationSource, 412, e.Message);
                }
            }
        }

        /// <summary>
        /// Sends all records to the OS record log
        /// </summary> 
        private void RaiseRecordEvents(IEnumerable<HistoryRecord> historyRecords)
        {
            if (historyRecords == null)
            {
                return;
            }

            foreach (var record in historyRecords)
            {
                // Each record is raised through RecordLogger, which writes it as a record event,
                // or as a file plus a smaller event when its JSON is large.
                RecordLogger.RaiseEvent(this.Platform, record, Cso);
            }
        }

        private IEnumerable<HistoryRecord2> CreateNewRecords(IEnumerable<ITestResult> results, ISessionContext session = null)
        {
            var newRecords = results.Select(res => CreateNewRecord(res, session));
            // Takes the same lock as the Records getter, so a read never sees the list half
            // updated.
            lock (records)
            {
                records.AddRange(newRecords);
            }
            return newRecords;
        }

        /// <summary>
        /// Copies the test result into a record and adds the application start time, the
        /// application version and the session.
        /// </summary>
        private HistoryRecord2 CreateNewRecord(ITestResult result, ISessionContext session = null)
        {
            var record = new HistoryRecord2
            {
                ToolName = result.ToolName,
                Id = result.Id,
                ToolVersion = result.ToolVersion,
                StartTime = result.StartTime,
                StopTime = result.EndTime,
                Result = result.ExecutionState,
                LogData = result.LogData,
                Instance = result.Instance,
                ApplicationStartTime = this.systemInfo.ApplicationStartTime,
                ExecutableVersion = this.systemInfo.ApplicationVersion.ToString(),
                SessionData = session,
                PassID = result.ExecutionState == State.ExecutionPassed ? WelroLia.PassID.CalculatePassID(result.Id, WelroLia.PassID.AppType.OfficialWindows, systemInfo.ApplicationVersion.ToString()) : string.Empty
        };
            // Metadata is added last, after the record's main fields are set.
            AddMetaDataToHistoryRecord(record, result);
            return record;
        }

        private void AddMetaDataToHistoryRecord(HistoryRecord record, ITestResult result)
        {
            if (result.MetaData == null)
            {
                return;
            }

            // Any exception in the metadata steps is swallowed, so the record keeps whatever
            // fields were set before the error.
            try
            {
                // TypeNameHandling.Objects writes type names into the JSON, with simple assembly
                // names, and MetaDataType keeps the runtime type beside it.
                record.MetaData = JObject.FromObject(result.MetaData,
                new JsonSerializer { TypeNameHandling = TypeNameHandling.Objects, TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple });
                record.MetaDataType = result.MetaData.GetType();

                //// add fail-code record.
                if (result.ExecutionState == State.ExecutionFailed)
                {
                    // Only failed results reach this branch; the tool error code is converted to
                    // an unsigned 32-bit value for the generator.
                    uint toolError = Convert.ToUInt32(result.MetaData.ToolError);
                    WarrantyGenerator generator = new WarrantyGenerator(result.Id, toolError, systemInfo.SerialNumber, null, result.StartTime);
                    // FailureId and ErrorCode stay unset when the generator reports it is not
                    // valid.
                    if (generator.IsValid)
                    {
                        record.FailureId = generator.ToString();
                        record.ErrorCode = generator.ErrorCode;
                    }

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Uses Newtonsoft with default settings to read the legacy History JSON.
        /// </summary>
        private static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }
}
