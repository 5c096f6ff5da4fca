namespace ToolFrameworkPackage
{
    /// <summary>
    /// A disk drive found by the hardware scan. DriveLetter and VolumeLabel are those of its first
    /// volume; Status is what Windows reports ("OK" for a healthy drive).
    /// </summary>
    public class DiskDrive
    {
        public string DeviceId { get; set; }
        public string Model { get; set; }
        public string DriveLetter { get; set; }
        public string VolumeLabel { get; set; }
        public string Status { get; set; }
    }
}
