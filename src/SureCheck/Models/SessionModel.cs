using System;

namespace SureCheck.Models
{
    /// <summary>
    /// A test session of the sessions service; Url is its id.
    /// </summary>
    public class SessionModel
    {
        public string Url { get; set; }
        public DateTime StartTime { get; set; }
        public Status Status { get; set; }
    }
}
