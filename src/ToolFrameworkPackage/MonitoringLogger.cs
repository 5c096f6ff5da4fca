/*
 * Forwards each written history record to WelroLia.MonitoringProcessor, one record at a time in
 * the given order.
 */
using System.Collections.Generic;

namespace ToolFrameworkPackage
{
    public class MonitoringLogger : ILogWriter
    {
        public MonitoringLogger()
        {
        }

        public void WriteLog(IEnumerable<HistoryRecord> records)
        {
            foreach (var r in records)
            {
                WelroLia.MonitoringProcessor.ProcessRecord(r);
            }
        }
    }
}
