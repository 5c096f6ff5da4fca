namespace ToolFrameworkPackage
{
    /// <summary>
    /// Execution state of a tool. NotStarted is the state of a tool that a session has not run yet.
    /// </summary>
    public enum State
    {
        NotStarted,
        Running,
        ExecutionPassed,
        ExecutionFailed,
        Cancelling,
        Cancelled,
        Aborting,
        Aborted
    }
}
