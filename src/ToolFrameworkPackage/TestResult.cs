using System;
using Interfaces;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// The result of one run of a tool on one instance.
    /// </summary>
    public class TestResult : ITestResult
    {
        public string ToolName { get; set; }
        public Guid Id { get; set; }
        public string ToolVersion { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public State ExecutionState { get; set; }
        public string LogData { get; set; }
        public string Instance { get; set; }
        public dynamic MetaData { get; set; }
    }
}
