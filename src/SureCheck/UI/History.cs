// SKELETON: to be written (issue 5)
using System.Collections.Generic;
using ToolFrameworkPackage;
namespace SureCheck.UI
{
    public class History
    {
        public List<HistoryRecord> Records { get; set; }
    }
}
