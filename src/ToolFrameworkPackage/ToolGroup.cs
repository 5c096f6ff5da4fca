using System.Collections.Generic;
using Interfaces;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// A named group of tools. A view group lists tools that belong to other groups.
    /// </summary>
    public class ToolGroup : IToolGroup2
    {
        public string InvariantName { get; set; }
        public bool IsView { get; set; }
        public ToolGroupCategory Category { get; set; }
        public IEnumerable<ITool> Tools { get; set; }
    }
}
