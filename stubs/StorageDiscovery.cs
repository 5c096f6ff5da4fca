// Stands in for the maker's storage-discovery package: the discovery tool that the program
// registers for the storage items.
using System;
using System.Collections.Generic;
using System.Linq;
using ToolFrameworkPackage;

namespace StorageDiscovery
{
    /// <summary>
    /// Discovers the storage: one passed run per drive that the hardware scan found when it runs.
    /// </summary>
    public class StorageDiscovery : HPI.Wrappers.DriverTest.DriverTest, Interfaces.ILoadableTool
    {
        public StorageDiscovery()
            : base("64819556-07A0-42C4-A925-BBA17AF6DB61", "StorageDiscovery")
        {
        }

        public string ItemType => "Storage";

        protected override IEnumerable<Tuple<string, bool>> Devices()
        {
            return SystemInfo.Instance.HardDrive.Select(d => Tuple.Create(DriveInstance(d), true));
        }
    }
}
