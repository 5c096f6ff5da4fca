namespace ToolFrameworkPackage
{
    /// <summary>
    /// A battery found by the hardware scan; Status is what Windows reports ("OK" for a healthy
    /// battery).
    /// </summary>
    public class BatteryDevice
    {
        public string DeviceId { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
    }
}
