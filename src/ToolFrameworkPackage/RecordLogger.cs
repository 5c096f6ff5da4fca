/*
 * Stores history records as JSON events in the OS record log, from source Record with event id
 * 406, and reads those events back into records. The constructor sets the log's size and overflow
 * policy. A record whose JSON reaches 32000 characters is saved whole to a file under the records
 * folder and logged without its metadata. Problems are reported as events from the Notification
 * source: 407 when an event cannot be read back, 408 when metadata is removed or storing fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;
using System.Diagnostics.Eventing.Reader;
using Microsoft.Win32;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// Log all test results to OS log.
    /// </summary>
    public class RecordLogger : ILogWriter
    {
        private IPlatform platform;
        private ISystemInfo systemInfo;
        private ICeementSystem ceementSystem;
        private string cso;

        /// <summary>
        /// Record events are written and queried through the source name and event id 406;
        /// notifications use a separate source so that queries for records skip them.
        /// </summary>
        private static string recordLogname = "HP Diagnostics";
        private static string recordSource = "Record";
        private static string recordNotificationSource = "Notification";

        /// <summary>
        /// Sets the log's maximum size to 4 * 1024 * 1024 = 4194304 bytes and makes it overwrite
        /// entries as needed when it is full; both steps do nothing if the log does not yet exist.
        /// </summary>
        public RecordLogger(IPlatform platform, ISystemInfo systemInfo, ICeementSystem ceementSystem, string cso)
        {
            this.platform = platform;
            this.systemInfo = systemInfo;
            this.ceementSystem = ceementSystem;
            this.cso = cso;

            // Set Custom Log Size to 4MB
            SetCustomLogMaxSize(recordLogname, 4 * 1024 * 1024);

            // Overwrite records as needed
            SetOverflowAction(recordLogname, OverflowAction.OverwriteAsNeeded, 100);
        }

        /// <summary>
        /// Log's the records to the Log.
        /// </summary>
        public void WriteLog(IEnumerable<HistoryRecord> records)
        {
            // Raises one event per record, in the order given, each with the logger's platform and
            // name.
            foreach (HistoryRecord r in records)
            {
                RaiseEvent(this.platform, r, this.cso);
            }
        }


        public static IEnumerable<HistoryRecord2> GetRecordLogEvents()
        {
            var events = new List<HistoryRecord2>();

            // The XPath filter picks events whose provider is the record source and whose id is
            // 406.
            string query = "*[System/Provider[@Name='" + recordSource + "']]"; // Only messages from the record source
            query += "[System/EventID=" + 406.ToString() + "]"; // Only messages with the record event ID

            foreach (var record in GetEventRecords(query))
            {
                // Events that cannot be turned into a record give null and are skipped.
                HistoryRecord2 hr = GetHistoryRecord(record);
                if (hr != null)
                {
                    events.Add(hr);
                }
            }

            // Events are read newest first, so reversing puts them oldest first: events from
            // 09:00, 10:00 and 11:00 come back in that order.
            events.Reverse();
            return events;
        }

        public static void RaiseEvent(IPlatform platform, HistoryRecord record, string cso)
        {
            try
            {
                // The whole record is serialized, metadata included, before its size is checked.
                var rawMessage = AsJson(record);
                EventLogger log = new EventLogger(recordLogname);
                // The check counts characters of the JSON string; a 32000-character message
                // already takes the large-record path.
                if (rawMessage.Length >= 32000)
                {
                    // The full JSON, metadata included, is saved to a file first, so the metadata
                    // is kept even though the event will drop it.
                    SaveHistoryRecord(platform, record, rawMessage, cso);
                    //Events are limited in size.
                    //Here we will remove the meta data if we exceed size limits.
                    var metaData = record.MetaData;
                    record.MetaData = null;
                    rawMessage = AsJson(record);
                    // The metadata is put back after serializing, so callers still see the record
                    // unchanged.
                    record.MetaData = metaData;
                    log.Information(recordNotificationSource, 408, "Removed metadata for event " + record.Id.ToString() + " while storing history record");
                }

                log.Information(recordSource, 406, rawMessage);
            }
            catch (Exception e)
            {
                EventLogger log = new EventLogger(recordLogname);
                // Any failure is logged as 408 and not rethrown, so a caller looping over records
                // carries on.
                log.Error(recordNotificationSource, 408, "Failed to store history record. Exception: " + e.Message);
            }
        }

        private static void SaveHistoryRecord(IPlatform platform, HistoryRecord record, string msg, string cso)
        {
            var fullRecordPath = GetRecordsPath(platform, cso);

            if (!Directory.Exists(fullRecordPath))
            {
                Directory.CreateDirectory(fullRecordPath);
            }

            // Colons in the start time are replaced by dashes, so a time written as 10:15:00
            // becomes 10-15-00 in the file name; a second record with the same time and id
            // overwrites the first.
            var fullRecordName = Path.Combine(fullRecordPath, record.FormattedStartTime.Replace(":", "-") + "." + record.Id + ".json");
            File.WriteAllText(fullRecordName, msg);
        }

        public static string GetRecordsPath(IPlatform platform, string cso)
        {
            // The path is AppDataPath, then the serial number folder, then the BIOS version, then
            // Records.
            var location = Path.Combine(platform.AppDataPath, GetSerialNumberFolder(cso));
            var fullRecordPath = Path.Combine(location, SystemInfo.Instance.BiosVersion);
            return Path.Combine(fullRecordPath, "Records");
        }

        private static string GetSerialNumberFolder(string csoNumber)
        {
            // A null or empty name gives the serial number alone; a name C gives the serial number
            // followed by _C.
            string cso = string.IsNullOrEmpty(csoNumber) ? "" : "_" + csoNumber;
            return SystemInfo.Instance.SerialNumber + cso;
        }

        private RecordLogger()
        {

        }

        /// <summary>
        /// Read the matching record log events, newest first
        /// </summary> 
        private static IEnumerable<EventRecord> GetEventRecords(string query)
        {
            // ReverseDirection makes the reader return the newest events first.
            var events = new EventLogQuery(recordLogname, PathType.LogName, query)
            {
                ReverseDirection = true
            };

            // The iterator is lazy: the reader is opened on the first MoveNext and disposed when
            // enumeration ends.
            using (var logReader = new EventLogReader(events))
            {
                var record = logReader.ReadEvent();
                while (record != null)
                {
                    yield return record;
                    record = logReader.ReadEvent();
                }
            }
        }

        /// <summary>
        /// Convert an event record into a history record
        /// </summary> 
        private static HistoryRecord2 GetHistoryRecord(EventRecord eventRecord)
        {
            if (eventRecord == null)
            {
                return null;
            }

            try
            {
                // An event without properties carries no message and gives no record.
                if (eventRecord.Properties.Count < 1)
                {
                    return null;
                }

                // The first property holds the message text, which RaiseEvent wrote as the
                // record's JSON.
                var json = eventRecord.Properties[0].Value as string;
                return FromJson<HistoryRecord2>(json);
            }
            catch (Exception e)
            {
                EventLogger log = new EventLogger(recordLogname);
                // A message that fails to parse is logged as 407 and gives null, so the caller
                // skips it.
                log.Error(recordNotificationSource, 407, e.Message);
                return null;
            }
        }

        /// <summary>
        /// Set OS Event Log size
        /// </summary>
        /// <param name="logName">Name of the standard Windows Event log</param>
        /// <param name="maxSize">New max bytes value for event log</param>
        private static void SetCustomLogMaxSize(string logName, int maxSize)
        {
            if (!EventLog.Exists(logName))
            {
                return;
            }

            // Opens the log's service key under HKLM for writing; if the key is missing, root is
            // null and nothing is written.
            using (RegistryKey root = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Eventlog\" + logName, true))
            {
                if (root != null)
                {
                    // MaxSize is written as a registry integer in bytes.
                    root.SetValue("MaxSize", maxSize);
                    Registry.LocalMachine.Close();
                }
            }
        }

        /// <summary>
        /// Sets Over flow method and retention
        /// </summary>
        /// <param name="logName">Name of the standard Windows Event log</param>
        /// <param name="flowAction">OS Event overflow method (overwrite, throw away when full, etc.)</param>
        /// <param name="retentionDays">Number of days records are to be retained</param>
        private static void SetOverflowAction(string logName, OverflowAction flowAction, int retentionDays)
        {
            if (!EventLog.Exists(logName))
            {
                return;
            }
            using (EventLog log = new EventLog(logName))
            {
                //Existing action different
                if (flowAction != log.OverflowAction)
                {
                    // The policy is only changed when it differs from the current one, so the
                    // retention days are set only in that case.
                    log.ModifyOverflowPolicy(flowAction, retentionDays);
                }
            }
        }
        /// <summary>
        /// Both helpers use Newtonsoft with default settings, so RaiseEvent's output is what
        /// GetHistoryRecord reads back.
        /// </summary>
        static string AsJson(object o) => JsonConvert.SerializeObject(o);
        private static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }
}
