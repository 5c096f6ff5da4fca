/*
 * An empty static class: it declares no members and cannot be instantiated.
 */
namespace ToolFrameworkPackage
{
    public static class ToolModel
    {
    }
}
