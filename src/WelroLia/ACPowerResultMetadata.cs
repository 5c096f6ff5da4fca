namespace WelroLia
{
    /// <summary>
    /// The metadata of an AC adapter test result: the adapter's status text, the power state the
    /// test saw, and ToolError, the test's failure code for a failed run and 0 for any other run.
    /// </summary>
    public class ACPowerResultMetadata
    {
        public string ACAdapterStatus { get; set; }
        public ACPowerEventArgs ACPowerState { get; set; }
        public uint ToolError { get; set; }
    }
}
