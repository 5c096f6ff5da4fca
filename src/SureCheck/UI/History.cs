using System.Collections.Generic;
using ToolFrameworkPackage;

namespace SureCheck.UI
{
    /// <summary>
    /// The legacy JSON history file: the records it holds.
    /// </summary>
    public class History
    {
        public List<HistoryRecord> Records { get; set; }
    }
}
