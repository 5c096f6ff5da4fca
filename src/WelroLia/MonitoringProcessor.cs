using System;
using System.Diagnostics;
using System.Reflection;
using ToolFrameworkPackage;

namespace WelroLia
{
    /// <summary>
    /// Turns a failed monitoring run into the matching notification, shown by a new instance of
    /// this program.
    /// </summary>
    public static class MonitoringProcessor
    {
        private static readonly Guid StorageHealthMonitorId = new Guid("94b6e0d7-9193-4478-95ee-63c68953e262");
        private static readonly Guid BatteryHealthMonitorId = new Guid("b088469f-b159-4d7e-b4f9-0f1ed77a95aa");

        /// <summary>
        /// Starts this program with the notification option for the record, if it has one.
        /// </summary>
        public static void ProcessRecord(HistoryRecord record)
        {
            string option = NotificationOption(record);

            if (option != null)
                Process.Start(Assembly.GetExecutingAssembly().Location, option);
        }

        /// <summary>
        /// /SmartCheckError for a failed storage health run, /BatteryStatusError for a failed
        /// battery health run, otherwise null.
        /// </summary>
        internal static string NotificationOption(HistoryRecord record)
        {
            if (record.Result != State.ExecutionFailed)
                return null;

            if (record.Id == StorageHealthMonitorId)
                return "/SmartCheckError";

            if (record.Id == BatteryHealthMonitorId)
                return "/BatteryStatusError";

            return null;
        }
    }
}
