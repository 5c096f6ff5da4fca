using System.Collections.Generic;
using ToolFrameworkPackage;

namespace SureCheck.Models
{
    /// <summary>
    /// Progress of a session: whether it still runs, how much of it is done, and each tool's state.
    /// </summary>
    public class Status
    {
        public bool Executing { get; set; }
        public int PercentComplete { get; set; }
        public List<ToolStatus> Statuses { get; set; }
    }
}
