using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Threading.Tasks;
using Interfaces;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// What the program knows of this machine and of itself. The hardware members are empty until
    /// InitiateHardwareScan has run.
    /// </summary>
    public class SystemInfo : ISystemInfo, ICeementSystem, ILocalizeContext
    {
        public static SystemInfo Instance { get; } = new SystemInfo();

        private string projectStartDate;
        private int sprintDurationDays;

        public IPlatform Platform { get; } = new Platform(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SureCheck"));
        public DateTime ApplicationStartTime { get; } = Process.GetCurrentProcess().StartTime;
        public Version ApplicationVersion { get; } = Assembly.GetExecutingAssembly().GetName().Version;
        public string Language => "English (US)";

        private readonly Lazy<string> serialNumber = new Lazy<string>(() => ReadBios("SerialNumber"));
        private readonly Lazy<string> biosVersion = new Lazy<string>(() => ReadBios("SMBIOSBIOSVersion"));

        /// <summary>
        /// Read on first use rather than by the scan, because the log folders are named after it
        /// and some are used before the scan has run. Empty when it cannot be read.
        /// </summary>
        public string SerialNumber => serialNumber.Value;
        public string BiosVersion => biosVersion.Value;
        public List<DiskDrive> HardDrive { get; private set; } = new List<DiskDrive>();
        public IEnumerable<BatteryDevice> Battery { get; private set; } = new List<BatteryDevice>();
        public ProductInformation SystemInformation { get; private set; } = new ProductInformation();

        private SystemInfo()
        {
        }

        public void SetProjectInfo(string startDate, int sprintDurationDays)
        {
            projectStartDate = startDate;
            this.sprintDurationDays = sprintDurationDays;
        }

        /// <summary>
        /// Reads the drives, batteries and product family through WMI. A query that fails leaves its
        /// part empty, as on a machine without that part.
        /// </summary>
        public Task InitiateHardwareScan()
        {
            return Task.Run(() =>
            {
                HardDrive = Read(() => Instances("Win32_DiskDrive").Select(ToDiskDrive).ToList(), new List<DiskDrive>());
                Battery = Read(() => Instances("Win32_Battery").Select(b => new BatteryDevice
                {
                    DeviceId = b["DeviceID"] as string,
                    Name = b["Name"] as string,
                    Status = b["Status"] as string
                }).ToList(), new List<BatteryDevice>());
                SystemInformation = new ProductInformation
                {
                    HpProductFamily = Read(() => Instances("Win32_ComputerSystem").Select(c => c["SystemFamily"] as string).FirstOrDefault(), null)
                };
            });
        }

        private static string ReadBios(string property)
        {
            return Read(() => Instances("Win32_BIOS").Select(b => b[property] as string).FirstOrDefault(), null) ?? string.Empty;
        }

        private static IEnumerable<ManagementObject> Instances(string className)
        {
            using (var searcher = new ManagementObjectSearcher(new SelectQuery(className)))
            {
                return searcher.Get().Cast<ManagementObject>().ToList();
            }
        }

        /// <summary>
        /// A drive with the letter and label of the first volume on its partitions.
        /// </summary>
        private static DiskDrive ToDiskDrive(ManagementObject drive)
        {
            var volume = drive.GetRelated("Win32_DiskPartition").Cast<ManagementObject>()
                .SelectMany(partition => partition.GetRelated("Win32_LogicalDisk").Cast<ManagementObject>())
                .FirstOrDefault();

            return new DiskDrive
            {
                DeviceId = drive["DeviceID"] as string,
                Model = drive["Model"] as string,
                Status = drive["Status"] as string,
                DriveLetter = volume?["DeviceID"] as string,
                VolumeLabel = volume?["VolumeName"] as string
            };
        }

        private static T Read<T>(Func<T> query, T empty)
        {
            try
            {
                return query();
            }
            catch (Exception)
            {
                return empty;
            }
        }
    }
}
