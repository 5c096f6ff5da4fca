/*
 * Two tag values, where None is 0 and so is the default of an unset TestTag.
 */
namespace ToolFrameworkPackage
{
    public enum TestTag
    {
        None,
        Stage
    }
}
