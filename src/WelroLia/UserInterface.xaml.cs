using System;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows;
using Interfaces;
using System.Collections.Generic;
using System.Linq;
using ToolFrameworkPackage;
using SureCheck;

namespace WelroLia
{
    /// <summary>
    /// Startup and shutdown host for the tool framework. The framework, settings and load flag are
    /// static, so a second instance replaces the framework and skips loading when tools are already
    /// in.
    /// </summary>
    public class UserInterface : IUserInterface, IDisposable
    {
        const string PROJECT_START_DATE = "02/18/2017";              //<-- set the project start date!
        const int PROJECT_SPRINT_DURATION_IN_DAYS = 14;             //<-- set up the sprint duration in days!

        public readonly Task LoadToolsTask;
        private string desktopValue;
        private readonly string currentProcessFileName;
        public static bool ToolsAreLoaded;

        static Task DiscoveryTask { get; set; }
        public static ToolFramework ToolFramework { get; private set; }
        public static Settings Settings { get; private set; }

        public UserInterface()
        {
            currentProcessFileName = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
            //since most of our usage is of HTML/Javascript/AngularJS etc.
            //if we want IE 11's features, we are |should use the "x-ua-compatible" rule using the meta http-equiv tag.
            //we should consider putting this here we have some applications that run on IE 9 compatibility mode(since by default the webcontrol runs IE 7 mode)
            //this compatibility mode IE 9 runs a different interpreter that allows us to do some cool stuff(like matrix transforms for 3D) 
            //setting the processes to this mode...
            HttpSecurity.ChangeUserAgent();

            // These registry writes are not undone in Dispose; only the browser feature key and
            // the desktop value are restored there.
            HpdiagsRegistry.SetVersion(SystemInfo.Instance.ApplicationVersion.ToString());
            HpdiagsRegistry.SetCurrentUserSoftwareMicrosoftNarratorInteractionMouse(1);
            HpdiagsRegistry.SetCurrentUserSoftwareMicrosoftNarratorCoupleNarratorCursorMouse(1);
            SystemInfo.Instance.SetProjectInfo(PROJECT_START_DATE, PROJECT_SPRINT_DURATION_IN_DAYS);

            // The framework has to exist first, because discovery, the loggers, history and
            // settings all take it or its members.
            ToolFramework = new ToolFramework(
                SystemInfo.Instance.Platform,
                Director.Instance,
                SystemInfo.Instance);

            DiscoveryTask = Director.Instance.InitializeDiscovery(ToolFramework);

            // The HTML logger gets a deferred LINQ query over the tool dictionary, so it sees
            // tools loaded later rather than a snapshot taken here.
            var loggers = new List<ILogWriter>
            {
                new HTMLLogger(ToolFramework.Platform, SystemInfo.Instance, SystemInfo.Instance, ToolFramework.ToolLoader.ToolContextDictionary.Values.Select(s => s.Tool)),
                new CEEmentLogger(ToolFramework.Platform, SystemInfo.Instance, SystemInfo.Instance, ToolFramework.CSOSession),
                new TelemetryLogger(ToolFramework.Platform, SystemInfo.Instance, SystemInfo.Instance, ToolFramework.CSOSession),
                new MonitoringLogger(),
                new RecordLogger(ToolFramework.Platform, SystemInfo.Instance, SystemInfo.Instance, ToolFramework.CSOSession)
            };

            ToolFramework.History = new History2(ToolFramework.Platform, SystemInfo.Instance, ToolFramework, ToolFramework.CSOSession, loggers);
            Settings = Settings.Create(ToolFramework.Platform, ToolFramework.CSOSession);
            SetBrowserFeatureControl();

            // Raises the priority of the whole process, not of a single thread.
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.High;

            ToolFramework.ExceptionRaised.Subscribe(ToolFramework_ExceptionRaised);

            // The current desktop value is read before it is cancelled so Dispose can write it
            // back.
            desktopValue = HpdiagsRegistry.GetDesktop();
            HpdiagsRegistry.CancelDesktop();

            // Stored state is restored before the tools are loaded below.
            if (ToolFramework.NonVolatileStorageExists)
                ToolFramework.RestoreNonVolatileStorage();

            TelemetryLogger.RaiseEvent();

            // LoadTools reads DiscoveryTask and Settings, so it has to start after both are
            // assigned. Telemetry initialization runs on the thread pool and is not awaited.
            LoadToolsTask = LoadTools();
            Task.Run(() => Telemetry.Initialize());

            SureCheck.WcfService.WcfService.Start();
        }
        /// <summary>
        /// Completes only after LoadTools has set the flag. It polls once per second, so a caller
        /// can wait up to a second past the end of loading.
        /// </summary>
        public static async Task WaitForAllToolsToBeLoaded()
        {
            while (!ToolsAreLoaded)
            {
                await Task.Delay(1000);
            }
        }
        public async Task LoadTools()
        {
            // The flag is static, so once any instance has loaded the tools, later calls return at
            // once.
            if (ToolsAreLoaded)
                return;

            try
            {
                // Waits for the discovery started in the constructor before Director.Tools is read.
                await DiscoveryTask;

                //Load all the tools on the toolframework
                await ToolFramework.ToolLoader.Load(ToolFramework.Director.Tools);

                if (Settings.RepairMode)
                {
                    // Repair: load extra tools
                    await ToolFramework.ToolLoader.Load(Settings.SearchPaths);
                }
            }
            finally
            {
                // Set once the regular load and, in repair mode, the extra search paths have both
                // finished, or one of them has thrown, so WaitForAllToolsToBeLoaded always ends.
                ToolsAreLoaded = true;
            }
        }
        public static bool SystemIsNotSupported()
        {
            return false;
        }
        /// <summary>
        /// With browser version 9 the mode is 9000 and this returns true. Version 11, or any
        /// version outside 7 to 10, gives 11000 and returns false.
        /// </summary>
        public static bool VersionIsNotSupported()
        {
            return GetBrowserEmulationMode() <= 10000;
        }

        public static bool UserIsAdministrator()
        {
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();

                if (identity == null)
                    return false;

                WindowsPrincipal principal = new WindowsPrincipal(identity);
                SecurityIdentifier account = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);

                // Under UAC a non-elevated token reports false here even when the account is an
                // administrator.
                return principal.IsInRole(account);
            }
            catch (Exception)
            {
                // Any failure while reading the identity counts as not an administrator.
                return false;
            }
        }

        /// <summary>
        /// Relies on the static framework set by the constructor; before that, ToolFramework is
        /// null.
        /// </summary>
        public static void Cancel(string msg = null)
        {
            ToolFramework.Cancel(msg);
        }

        void ToolFramework_ExceptionRaised(ExceptionEventArgs e)
        {
        }

        void SetBrowserFeatureControl()
        {
            //
            // When we are in the designer, we skip this step to prevent changing the registry
            // of any computer running the design environment.
            //
            if (string.Compare(currentProcessFileName, "devenv.exe", true) == 0 ||
                string.Compare(currentProcessFileName, "XDesProc.exe", true) == 0)
            {
                return;
            }

            // The key is written under this process's file name, and Dispose removes the same
            // name.
            HpdiagsRegistry.SetBrowserFeatureControl(
                currentProcessFileName,
                GetBrowserEmulationMode());
        }

        /// <summary>
        /// This function gets the correct browser compability value/mode -
        /// to be set in the windows registry for the control to run in.
        /// </summary>
        /// <returns></returns>
        static uint GetBrowserEmulationMode()
        {
            var version = HpdiagsRegistry.GetBrowserVersion();
            uint mode = 11000; // Internet Explorer 11. Webpages containing standards-based !DOCTYPE directives are displayed in IE11 Standards mode.

            // Any version other than 7 to 10, including an unknown or newer one, keeps the default
            // 11000.
            switch (version)
            {
                case 7:
                    // Webpages are displayed in IE7 Standards mode, regardless of 
                    // the !DOCTYPE directive.
                    mode = 7000;
                    break;

                case 8:
                    // Webpages are displayed in IE8 mode, regardless of the !DOCTYPE directive.
                    mode = 8000;
                    break;

                case 9:
                    // Webpages containing standards-based !DOCTYPE directives are displayed in IE9 mode.
                    mode = 9000;
                    break;

                case 10:
                    // Webpages containing standards-based !DOCTYPE directives are displayed in IE10 mode.
                    mode = 10000;
                    break;
            }

            return mode;
        }

        #region "Public functions"

        public void BatteryCheck()
        {
            // Only a confirmed offline power line shows the warning; an unknown status does not.
            // ShowDialog blocks until the warning closes.
            if (SystemParameters.PowerLineStatus == PowerLineStatus.Offline)
            {
                BatteryWarn window = new BatteryWarn(Director.Instance);
                window.ShowDialog();
            }
        }

        public static event EventHandler<FlowDirection> WindowFlowDirection;

        public void SetTextFlowDirection(TextFlowDirection textFlow)
        {
            try
            {
                FlowDirection flow;
                // Any other enum value throws and is reported through FireExceptionRaised, leaving
                // every window unchanged.
                if (textFlow == TextFlowDirection.LeftToRight)
                    flow = FlowDirection.LeftToRight;
                else if (textFlow == TextFlowDirection.RightToLeft)
                    flow = FlowDirection.RightToLeft;
                else
                    throw new Exception("Failed to set the text flow direction value.");

                // Subscribers are notified first. The static setters below cover windows that do
                // not listen to this event.
                WindowFlowDirection?.Invoke(this, flow);

                //Some Id's does not inherit the WindowFlowDirection...
                CheckStartupEnvironment.SetFlowDirection(flow);
                BatteryWarn.SetFlowDirection(flow);
                ExceptionWindow.SetFlowDirection(flow);
            }
            catch (Exception e)
            {
                ToolFramework.FireExceptionRaised("UserInterface", e.Message, null);
            }
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            // Restores the two registry changes made in the constructor; the desktop value read
            // there is written back unchanged.
            HpdiagsRegistry.CleanUpBrowserFeatureControlKey(currentProcessFileName);
            HpdiagsRegistry.SetDesktop(desktopValue);
        }

        #endregion
    }
}
