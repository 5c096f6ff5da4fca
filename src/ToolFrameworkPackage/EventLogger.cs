// SKELETON: to be written (issue 5)
namespace ToolFrameworkPackage
{
    public class EventLogger
    {
        public EventLogger(string logName) { }
        public void Information(string source, long eventId, params string[] messages) { }
        public void Warning(string source, long eventId, params string[] messages) { }
        public void Error(string source, long eventId, params string[] messages) { }
    }
}
