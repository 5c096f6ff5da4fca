// SKELETON: to be written (issue 3)
namespace StorageDiscovery
{
    public class StorageDiscovery : HPI.Wrappers.DriverTest.DriverTest, Interfaces.ILoadableTool
    {
        public string ItemType => "Storage";
    }
}
