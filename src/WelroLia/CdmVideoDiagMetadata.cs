namespace WelroLia
{
    /// <summary>
    /// The metadata of a video memory test result: whether the run was cancelled, and ToolError,
    /// the test's failure code for a failed run and 0 for any other run.
    /// </summary>
    public class CdmVideoDiagMetadata
    {
        public string TestName { get; set; }
        public bool IsCancelled { get; set; }
        public uint ToolError { get; set; }
    }
}
