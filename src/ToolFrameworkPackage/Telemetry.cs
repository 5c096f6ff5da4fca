using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// Telemetry events: each goes to the program's telemetry event log under the "Telemetry" source, its
    /// data as one JSON string.
    /// </summary>
    public static class Telemetry
    {
        private static readonly EventLogger log = new EventLogger("SureCheck Telemetry");
        private const string source = "Telemetry";

        /// <summary>
        /// Creates the telemetry source in the log when it is missing.
        /// </summary>
        public static void Initialize()
        {
            log.CreateSource(source);
        }

        /// <summary>
        /// Writes the data as one event of this entry type and id.
        /// </summary>
        public static void TelemetryLogsWriteEvent(Dictionary<string, string> data, EventLogEntryType type, WelroLia.EventLoggerInstanceId id)
        {
            log.Write(source, (long)id, type, JsonConvert.SerializeObject(data));
        }
    }
}
