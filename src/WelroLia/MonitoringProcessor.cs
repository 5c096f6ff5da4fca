// SKELETON: to be written (issue 8)
using ToolFrameworkPackage;
namespace WelroLia
{
    public static class MonitoringProcessor
    {
        public static void ProcessRecord(HistoryRecord record) { }
    }
}
