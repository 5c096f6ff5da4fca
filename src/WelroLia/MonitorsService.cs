using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using SureCheck.WcfService;

namespace WelroLia
{
    /// <summary>
    /// The program's tasks in the Windows task scheduler: the two monitoring tasks, which run this
    /// program hidden once a day, and the two that a notification's OK triggers through its event,
    /// which open or show the main window. Also the checks the prompt modes make on other running
    /// instances.
    /// </summary>
    public class MonitorsService
    {
        private const string SmartCheckTaskName = @"SureCheck\SmartCheckTest";
        private const string BatteryStatusTaskName = @"SureCheck\BatteryStatusTest";
        private const string LaunchUITaskName = @"SureCheck\LaunchUI";
        private const string ShowUITaskName = @"SureCheck\ShowUI";
        private const string Daily = "/SC DAILY /ST 12:00";

        /// <summary>
        /// Creates each task that the scheduler does not have yet. A task that exists is left as it
        /// is, so one that was switched off stays off.
        /// </summary>
        public void CreateTasks()
        {
            CreateTask(SmartCheckTaskName, " /hide /SmartCheckTest", Daily);
            CreateTask(BatteryStatusTaskName, " /hide /BatteryStatusTest", Daily);
            CreateTask(LaunchUITaskName, " /LaunchUI", OnNotification(421));
            CreateTask(ShowUITaskName, "", OnNotification(422));
        }

        /// <summary>
        /// Switches the battery status task on or off. The scheduler keeps that state, and
        /// CreateTasks does not touch an existing task.
        /// </summary>
        public void SetTaskBatteryStatusTest(SureCheck.Models.TaskData data)
        {
            Schtasks("/Change /TN \"" + BatteryStatusTaskName + "\" " + (data.Enabled ? "/ENABLE" : "/DISABLE"));
        }

        /// <summary>
        /// Blocks while a session of another instance is executing, asking once a second. No
        /// answer from the sessions service means no tests are running.
        /// </summary>
        public static void WaitWhileTestsAreRunning()
        {
            while (TestsAreRunning())
            {
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// True when another process with this process's name shows a main window.
        /// </summary>
        public static bool UIisRunning()
        {
            Process current = Process.GetCurrentProcess();

            return Process.GetProcessesByName(current.ProcessName)
                .Any(p => p.Id != current.Id && p.MainWindowHandle != IntPtr.Zero);
        }

        private static bool TestsAreRunning()
        {
            try
            {
                return SessionsClient.Get()?.Any(s => s.Status != null && s.Status.Executing) ?? false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The schedule of a task that starts when the notification window writes this event id
        /// to the program's event log (421 "Launch UI", 422 "Show UI").
        /// </summary>
        private static string OnNotification(long eventId)
        {
            return "/SC ONEVENT /EC \"" + SureCheck.App.logName + "\" /MO \"*[System[Provider[@Name='Notification'] and EventID=" + eventId + "]]\"";
        }

        /// <summary>
        /// The task runs this exe with the options on its schedule, with the highest rights of the
        /// user that creates it, since the program needs administrator rights.
        /// </summary>
        private static void CreateTask(string name, string options, string schedule)
        {
            if (Schtasks("/Query /TN \"" + name + "\"") == 0)
                return;

            string exe = Assembly.GetExecutingAssembly().Location;
            Schtasks("/Create /TN \"" + name + "\" /TR \"\\\"" + exe + "\\\"" + options + "\" " + schedule + " /RL HIGHEST /F");
        }

        /// <summary>
        /// Runs schtasks.exe without a window and returns its exit code (0 on success).
        /// </summary>
        private static int Schtasks(string arguments)
        {
            var startInfo = new ProcessStartInfo("schtasks.exe", arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
