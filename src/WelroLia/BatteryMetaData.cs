namespace WelroLia
{
    /// <summary>
    /// The metadata of a battery test result. The Primary, Second and Third members describe the
    /// first three batteries the test was given (null for a slot without a battery): the
    /// TestresultString is "OK" for a battery whose status is OK, and Status is the status the scan
    /// found. IsTestPassed and ToolError (the failure code, or 0) are those of the run.
    /// </summary>
    public class BatteryMetaData
    {
        public string TestName { get; set; }
        public int DeviceCount { get; set; }
        public int DevicesSupported { get; set; }
        public bool IsTestPassed { get; set; }
        public string Primary_TestresultString { get; set; }
        public string Primary_Status { get; set; }
        public string Second_TestresultString { get; set; }
        public string Second_Status { get; set; }
        public string Third_TestresultString { get; set; }
        public string Third_Status { get; set; }
        public uint ToolError { get; set; }
    }
}
