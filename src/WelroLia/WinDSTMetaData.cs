using System.Collections.Generic;
using ToolFrameworkPackage;

namespace WelroLia
{
    /// <summary>
    /// The metadata of a drive self-test result: the drives the test was given and ToolError, the
    /// test's failure code for a failed run and 0 for any other run.
    /// </summary>
    public class WinDSTMetaData
    {
        public string TestName { get; set; }
        public List<DiskDrive> AvailableHdds { get; set; }
        public uint ToolError { get; set; }
    }
}
