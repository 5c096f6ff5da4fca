using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Interfaces;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// Writes records as one self-contained HTML page: a table of tool, start, result, failure id
    /// and pass id, every value HTML-encoded.
    /// </summary>
    public class HTMLLogger : ILogWriter
    {
        private readonly IPlatform platform;
        private readonly IEnumerable<ITool> tools;
        private readonly string cso;
        private readonly string title;

        /// <summary>
        /// The tools are read at each write, so tools loaded later are seen. A null title gives
        /// "Test history".
        /// </summary>
        public HTMLLogger(IPlatform platform, ISystemInfo systemInfo, ICeementSystem ceementSystem, IEnumerable<ITool> tools, string cso = null, string title = null)
        {
            this.platform = platform;
            this.tools = tools;
            this.cso = cso;
            this.title = title ?? "Test history";
        }

        /// <summary>
        /// Writes the page of these records to the cso's ".html" log through the platform.
        /// </summary>
        public void WriteLog(IEnumerable<HistoryRecord> records)
        {
            platform.WriteLogFile(GetLogAsStandalone(records), cso, ".html");
        }

        /// <summary>
        /// The page of these records, in the order given. A record's tool name is the loaded
        /// tool's current name when a tool has its id, else the name stored in the record.
        /// </summary>
        public string GetLogAsStandalone(IEnumerable<HistoryRecord> records)
        {
            var html = new StringBuilder();
            html.Append("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>").Append(Encode(title)).Append("</title>\n");
            html.Append("<style>table{border-collapse:collapse}th,td{border:1px solid #888;padding:2px 6px}</style></head>\n");
            html.Append("<body><h1>").Append(Encode(title)).Append("</h1>\n<table>\n");
            html.Append("<tr><th>Tool</th><th>Start</th><th>Result</th><th>Failure ID</th><th>Pass ID</th></tr>\n");
            foreach (var record in records)
            {
                string toolName = tools.Where(t => t.Id == record.Id).Select(t => t.ToolName).FirstOrDefault() ?? record.ToolName;
                html.Append("<tr>");
                foreach (string value in new[] { toolName, record.FormattedStartTime, record.Result.ToString(), record.FailureId, (record as HistoryRecord2)?.PassID })
                {
                    html.Append("<td>").Append(Encode(value)).Append("</td>");
                }
                html.Append("</tr>\n");
            }
            html.Append("</table></body></html>\n");
            return html.ToString();
        }

        private static string Encode(string value) => WebUtility.HtmlEncode(value ?? string.Empty);
    }
}
