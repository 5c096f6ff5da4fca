/*
 * A memberless interface that SystemInfo implements and the loggers take in their constructors.
 */
namespace ToolFrameworkPackage
{
    public interface ICeementSystem
    {
    }
}
