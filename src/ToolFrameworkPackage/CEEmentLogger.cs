// SKELETON: to be written (issue 5)
using System.Collections.Generic;
namespace ToolFrameworkPackage
{
    public class CEEmentLogger : ILogWriter
    {
        public CEEmentLogger(IPlatform platform, ISystemInfo systemInfo, ICeementSystem ceementSystem, string cso) { }
        public void WriteLog(IEnumerable<HistoryRecord> records) { }
    }
}
