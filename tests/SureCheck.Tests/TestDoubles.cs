using System;
using System.Collections.Generic;
using System.Threading;
using Interfaces;
using ToolFrameworkPackage;

namespace SureCheck.Tests
{
    /// <summary>
    /// History2 needs Windows' event-log reader, so the tests hand the framework this history,
    /// which keeps what it is given.
    /// </summary>
    public class RecordingHistory : IHistory
    {
        public List<Tuple<List<ITestResult>, ISessionContext>> Logged { get; } = new List<Tuple<List<ITestResult>, ISessionContext>>();
        public DateTime RequestedStart { get; private set; }

        public IEnumerable<HistoryRecord> Records => new List<HistoryRecord>();

        public IEnumerable<HistoryRecord> GetRecords(DateTime start, DateTime end)
        {
            RequestedStart = start;
            return new List<HistoryRecord>();
        }

        public void LogReading(IEnumerable<ITestResult> results, ISessionContext session = null)
        {
            Logged.Add(Tuple.Create(new List<ITestResult>(results), session));
        }
    }

    /// <summary>
    /// A tool class that an assembly in a repair search path brings.
    /// </summary>
    public class RecordingTool : ITool
    {
        public static readonly Guid ToolId = new Guid("0f7c1b7e-5b1a-4d3e-9a55-2f1b0d6c9e01");

        public Guid Id => ToolId;
        public string ToolName => "Extra";
        public bool StageRecommended { get; set; }
        public Roles Roles { get; } = new Roles();

        public IEnumerable<ITestResult> Run(CancellationToken cancellationToken)
        {
            return new List<ITestResult>();
        }
    }
}
