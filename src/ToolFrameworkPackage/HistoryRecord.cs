using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// One finished run of a tool on one instance, as the history and its log writers keep it.
    /// </summary>
    public class HistoryRecord
    {
        public Guid Id { get; set; }
        public string ToolName { get; set; }
        public string ToolVersion { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime StopTime { get; set; }
        public State Result { get; set; }
        public string FormattedResult { get; set; }
        public string ResultCode { get; set; }
        public string ResultType { get; set; }
        public string ErrorCode { get; set; }
        public string FailureId { get; set; }
        public JObject MetaData { get; set; }
        public Type MetaDataType { get; set; }

        /// <summary>
        /// Start time as "yyyy-MM-dd HH:mm:ss", for names and displays.
        /// </summary>
        [JsonIgnore]
        public string FormattedStartTime => StartTime.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
