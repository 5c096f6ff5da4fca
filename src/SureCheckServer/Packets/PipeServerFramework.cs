using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Interfaces;
using ToolFrameworkPackage;

namespace SureCheckServer.Packets
{
    /// <summary>
    /// The framework pipe's requests: the loaded tools and the history.
    /// </summary>
    public class PipeServerFramework
    {
        private readonly ToolFramework framework;

        public PipeServerFramework(ToolFramework framework, IDirector director, Settings settings, ISystemInfo systemInfo, ICeementSystem ceementSystem)
        {
            this.framework = framework;
        }

        /// <summary>
        /// The ids of the loaded tools.
        /// </summary>
        public IEnumerable<string> GetSupportedTests()
        {
            lock (framework.ToolLoader.ToolContextDictionary)
            {
                return framework.ToolLoader.ToolContextDictionary.Keys.Select(id => id.ToString()).ToList();
            }
        }

        /// <summary>
        /// The history records that started at or after startTime, a UTC time such as
        /// "2017-10-24T13:55:36.234Z".
        /// </summary>
        public IEnumerable<HistoryRecord> GetHistory(string startTime)
        {
            DateTime start = DateTime.Parse(startTime, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToLocalTime();
            return framework.History.GetRecords(start, DateTime.MaxValue).ToList();
        }
    }
}
