using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// Appends records to the cso's text log (the platform's ".log" file), one tab-separated line
    /// per record: start, stop, tool id, tool name, tool version, result, failure id, error code.
    /// </summary>
    public class CEEmentLogger : ILogWriter
    {
        private readonly IPlatform platform;
        private readonly string cso;

        public CEEmentLogger(IPlatform platform, ISystemInfo systemInfo, ICeementSystem ceementSystem, string cso)
        {
            this.platform = platform;
            this.cso = cso;
        }

        /// <summary>
        /// Appends one line per record, creating the log's folder when missing.
        /// </summary>
        public void WriteLog(IEnumerable<HistoryRecord> records)
        {
            string path = platform.GetFullLogPath(cso, ".log");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllLines(path, records.Select(r => string.Join("\t",
                r.StartTime.ToString("o"), r.StopTime.ToString("o"), r.Id, r.ToolName, r.ToolVersion, r.Result, r.FailureId, r.ErrorCode)));
        }
    }
}
