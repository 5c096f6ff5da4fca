/*
 * Names the kinds of tool group; ToolGroup.Category holds one of them.
 */
namespace ToolFrameworkPackage
{
    public enum ToolGroupCategory
    {
        /// <summary>
        /// Diagnostics is 0, so it is the value of a ToolGroup whose Category was never set.
        /// </summary>
        Diagnostics,
        Repair
    }
}
