/*
 * Declares an interface that has no members for implementers to provide.
 */
namespace ToolFrameworkPackage
{
    public interface ITraceData
    {
    }
}
