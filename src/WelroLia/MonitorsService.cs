// SKELETON: to be written (issue 8)
namespace WelroLia
{
    public class MonitorsService
    {
        public void CreateTasks() { }
        public void SetTaskBatteryStatusTest(SureCheck.Models.TaskData data) { }
        public static void WaitWhileTestsAreRunning() { }
        public static bool UIisRunning() { return false; }
    }
}
