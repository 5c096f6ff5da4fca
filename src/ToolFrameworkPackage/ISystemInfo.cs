/*
 * Gives the process start time and version, and the BIOS serial number that names the log folders.
 */
using System;

namespace ToolFrameworkPackage
{
    public interface ISystemInfo
    {
        DateTime ApplicationStartTime { get; }
        Version ApplicationVersion { get; }
        string SerialNumber { get; }
    }
}
