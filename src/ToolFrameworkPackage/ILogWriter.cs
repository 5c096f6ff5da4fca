/*
 * Implemented by CEEmentLogger, which appends text lines, and HTMLLogger, which rewrites one HTML
 * page.
 */
using System.Collections.Generic;

namespace ToolFrameworkPackage
{
    public interface ILogWriter
    {
        void WriteLog(IEnumerable<HistoryRecord> records);
    }
}
