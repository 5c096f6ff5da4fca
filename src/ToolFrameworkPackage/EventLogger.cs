using System.Diagnostics;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// Writes entries to one Windows event log. Each entry goes under the source it is given, which
    /// is created in this log when missing; its messages become the entry's strings, so a reader
    /// finds the first message as the event's first property.
    /// </summary>
    public class EventLogger
    {
        private readonly string logName;

        public EventLogger(string logName)
        {
            this.logName = logName;
        }

        public void Information(string source, long eventId, params string[] messages)
        {
            Write(source, eventId, EventLogEntryType.Information, messages);
        }

        public void Warning(string source, long eventId, params string[] messages)
        {
            Write(source, eventId, EventLogEntryType.Warning, messages);
        }

        public void Error(string source, long eventId, params string[] messages)
        {
            Write(source, eventId, EventLogEntryType.Error, messages);
        }

        /// <summary>
        /// Writes one entry of this type and id under the source.
        /// </summary>
        public void Write(string source, long eventId, EventLogEntryType type, params string[] messages)
        {
            CreateSource(source);
            EventLog.WriteEvent(source, new EventInstance(eventId, 0, type), messages);
        }

        /// <summary>
        /// Registers the source in this log unless it already exists.
        /// </summary>
        public void CreateSource(string source)
        {
            if (!EventLog.SourceExists(source))
            {
                EventLog.CreateEventSource(source, logName);
            }
        }
    }
}
