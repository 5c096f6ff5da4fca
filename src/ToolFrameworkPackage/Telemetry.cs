// SKELETON: to be written (issue 5)
using System.Collections.Generic;
using System.Diagnostics;
namespace ToolFrameworkPackage
{
    public static class Telemetry
    {
        public static void Initialize() { }
        public static void TelemetryLogsWriteEvent(Dictionary<string, string> data, EventLogEntryType type, WelroLia.EventLoggerInstanceId id) { }
    }
}
