/*
 * Declares an empty static class that holds no members or state.
 */
namespace ToolFrameworkPackage
{
    public static class Globals
    {
    }
}
