// SKELETON: to be written (issue 5)
using System.Collections.Generic;
using Interfaces;
namespace ToolFrameworkPackage
{
    public class HTMLLogger : ILogWriter
    {
        public HTMLLogger(IPlatform platform, ISystemInfo systemInfo, ICeementSystem ceementSystem, IEnumerable<ITool> tools, object a = null, object b = null) { }
        public string GetLogAsStandalone(IEnumerable<HistoryRecord> records) { throw new System.NotImplementedException(); }
        public void WriteLog(IEnumerable<HistoryRecord> records) { }
    }
}
