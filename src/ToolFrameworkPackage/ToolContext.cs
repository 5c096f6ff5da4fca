using Interfaces;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// A tool as the framework has loaded it.
    /// </summary>
    public class ToolContext
    {
        public ITool Tool { get; }

        public ToolContext(ITool tool)
        {
            Tool = tool;
        }
    }
}
