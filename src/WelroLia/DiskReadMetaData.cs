namespace WelroLia
{
    /// <summary>
    /// The metadata of a disk read test result: the index of the run's drive in the list the test
    /// was given, whether the run was cancelled, and ToolError, the test's failure code for a failed
    /// run and 0 for any other run.
    /// </summary>
    public class DiskReadMetaData
    {
        public string TestName { get; set; }
        public bool IsCancelled { get; set; }
        public uint ToolError { get; set; }
        public int DriveIndex { get; set; }
    }
}
