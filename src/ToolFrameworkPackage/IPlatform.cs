namespace ToolFrameworkPackage
{
    /// <summary>
    /// Where the program keeps its files on this machine.
    /// </summary>
    public interface IPlatform
    {
        string AppDataPath { get; }
        string GetFullLogPath(string cso, string suffix);
        string WriteLogFile(string content, string cso, string extension);
    }
}
