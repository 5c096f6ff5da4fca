using System;
using Interfaces;
using Newtonsoft.Json;
using SureCheck.WcfService.ContextData;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// A history record with the run's context: the instance, the application that ran it and the
    /// session it belonged to.
    /// </summary>
    public class HistoryRecord2 : HistoryRecord
    {
        public string LogData { get; set; }
        public string Instance { get; set; }
        public DateTime ApplicationStartTime { get; set; }
        public string ExecutableVersion { get; set; }
        [JsonConverter(typeof(SessionContext.Converter))]
        public ISessionContext SessionData { get; set; }
        public string PassID { get; set; }

        public HistoryRecord2()
        {
        }

        /// <summary>
        /// Copies a record of the legacy history file.
        /// </summary>
        public HistoryRecord2(HistoryRecord record)
        {
            Id = record.Id;
            ToolName = record.ToolName;
            ToolVersion = record.ToolVersion;
            StartTime = record.StartTime;
            StopTime = record.StopTime;
            Result = record.Result;
            FormattedResult = record.FormattedResult;
            ResultCode = record.ResultCode;
            ResultType = record.ResultType;
            ErrorCode = record.ErrorCode;
            FailureId = record.FailureId;
            MetaData = record.MetaData;
            MetaDataType = record.MetaDataType;
        }
    }
}
