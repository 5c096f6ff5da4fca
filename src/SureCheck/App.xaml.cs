/*
 * Runs the application's startup. Application_Startup first calls CheckRun, which exits the
 * process unless the executable is signed, sits under an expected folder, has a valid command line
 * and passes the environment, system, version and privilege checks. A command-line flag then picks
 * one path. Some flags show a single notification or battery dialog and exit, two register or
 * unregister a URL protocol and exit, and otherwise the normal run starts. In a normal run the
 * first process with this name, or one given LaunchUI, builds MainWindow and loads tools on a
 * background task; a later process runs tests or forwards show, hide or kill to the first one
 * through the WCF client, brings its window forward and exits.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.IO;

using WelroLia;

namespace SureCheck
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
      /// <summary>
      /// Static initializers run in declaration order, so GetAppTitle runs before the other fields
      /// here are set; the title is used in the OCF consent prompt and its log entries.
      /// </summary>
      private static string applicationName = GetAppTitle();

      private static System.Threading.Semaphore singleInstanceWatcher;
      private static bool createdNew;
      /// <summary>
      /// Shown only when the UI will be visible, and closed with a two-second fade once tools have
      /// loaded.
      /// </summary>
      private static SplashScreen splashScreen = new SplashScreen("Resources\\SplashImg.png");
      /// <summary>
      /// Supplies the semaphore name, the executable path that CheckRun tests, and the Id used to
      /// tell this process apart from other instances.
      /// </summary>
      private static Process current = Process.GetCurrentProcess();

      /// <summary>
      /// Event log name passed to every EventLogger created below; logSource is the source for all
      /// errors and the startup entry.
      /// </summary>
      internal static string logName = "HP Diagnostics";
      private static string logSource = "Start";

      /// <summary>
      /// Assigned on the startup background task, so userInterface returns null until that task has
      /// run.
      /// </summary>
      private static WelroLia.UserInterface _userInterface;

      public static Interfaces.IUserInterface userInterface { get { return _userInterface; } }

      /// <summary>
      /// Created only in the process that hosts the UI; in a forwarding process it stays null.
      /// </summary>
      public static WelroLia.MainWindow window;

      static App()
      {
        // A named semaphore keyed on the process name. createdNew is true only for the first
        // process with that name, and it decides whether this process hosts the UI or forwards
        // requests to the running one. Nothing waits on or releases the semaphore.
        singleInstanceWatcher = new Semaphore(0, 1, current.ProcessName, out createdNew);
      }

      private void Application_Startup(object sender, StartupEventArgs e)
      {
        // Must come first: CheckRun may end the process with Environment.Exit before any flag
        // below is read.
        CheckRun();

        // Flags are tested in this order and the first true one wins; each dialog branch waits for
        // running monitor tests, shows a modal window and exits with code 0, so nothing after it
        // runs.
        if (CommandLine.SmartCheckError)
        {
          MonitorsService.WaitWhileTestsAreRunning();
          // The four strings are localization keys for the window's texts, resolved through
          // Director.Instance.
          NotificationWindow notificationWindow = new NotificationWindow(Director.Instance, "NotificationSmartCheckError1", "NotificationSmartCheckError2", "NotificationSmartCheckError3", "NotificationSmartCheckError4");
          notificationWindow.ShowDialog();
          Environment.Exit(0);
        }
        else if (CommandLine.BatteryStatusError)
        {
          MonitorsService.WaitWhileTestsAreRunning();
          NotificationWindow notificationWindow = new NotificationWindow(Director.Instance, "NotificationBatteryStatusError1", "NotificationBatteryStatusError2", "NotificationBatteryStatusError3", "NotificationBatteryStatusError4");
          notificationWindow.ShowDialog();
          Environment.Exit(0);
        }

        else if (CommandLine.BHM1)
        {
          MonitorsService.WaitWhileTestsAreRunning();
          WelroLia.BatteryHealthMonitor.ManageMyBatteryCharging manageMyBatteryCharging = new WelroLia.BatteryHealthMonitor.ManageMyBatteryCharging();
          manageMyBatteryCharging.ShowDialog();
          Environment.Exit(0);
        }
        else if (CommandLine.BHM2)
        {
          MonitorsService.WaitWhileTestsAreRunning();
          WelroLia.BatteryHealthMonitor.MaximizeMyBatteryCharging maximizeMyBatteryCharging = new WelroLia.BatteryHealthMonitor.MaximizeMyBatteryCharging();
          maximizeMyBatteryCharging.ShowDialog();
          Environment.Exit(0);
        }
        else if (CommandLine.ABO)
        {
          MonitorsService.WaitWhileTestsAreRunning();
          WelroLia.BatteryHealthMonitor.AdaptiveBatteryOptimizer adaptiveBatteryOptimizer = new WelroLia.BatteryHealthMonitor.AdaptiveBatteryOptimizer();
          adaptiveBatteryOptimizer.ShowDialog();
          Environment.Exit(0);
        }
        else if (CommandLine.BCF)
        {
          MonitorsService.WaitWhileTestsAreRunning();
          WelroLia.BatteryHealthMonitor.BatteryCareFunction batteryCareFunction = new WelroLia.BatteryHealthMonitor.BatteryCareFunction();
          batteryCareFunction.ShowDialog();
          Environment.Exit(0);
        }


        else if (CommandLine.Register)
        {
          // Register and Unregister skip the single-instance logic and the UI entirely.
          CustomProtocol protocol = new CustomProtocol();
          protocol.RegisterUrlProtocol();
          Environment.Exit(0);
        }
        else if (CommandLine.Unregister)
        {
          CustomProtocol protocol = new CustomProtocol();
          protocol.UnregisterUrlProtocol();
          Environment.Exit(0);
        }
        else
        {
          // Started without being awaited on every normal run, whether this process hosts the UI
          // or only forwards to another one.
          Task.Factory.StartNew(() => this.StartMonitoringTasks());

          // Tests are requested if either of the two command-line parsers asked for them.
          bool commandlineRuntests = CommandLine.TestsToRun || OcfCommandLine.TestsToRun;

          // add event listener to plugin when system enters sleep mode

          SystemEvents.PowerModeChanged += OnPowerModeChanged;

          // if first instance, continue running
          if (createdNew || CommandLine.LaunchUI)
          {
            // Runs only in the hosting process, before the window is built and tools are loaded.
            HttpSecurity.SetUserAgent();
            // For example, passing Hide, requesting tests or passing Kill each keeps both the
            // splash screen and the main window hidden.
            bool showUserInterface = !CommandLine.Hide && !commandlineRuntests && !CommandLine.Kill;

            // When app runs, will show main window, and run tasks needed (create a window obj is creating WPF UI)
            window = new MainWindow();

            if (showUserInterface)
            {
              splashScreen.Show(false);
            }

            // StartNew with an async lambda yields a Task<Task> whose outer task completes at the
            // lambda's first await; nothing waits on onStartup, so Application_Startup returns and
            // the WPF dispatcher keeps running while tools load.
            Task onStartup = Task.Factory.StartNew<Task>(async () =>
            {
              _userInterface = new UserInterface();
              window.RegisterFramework(UserInterface.ToolFramework, _userInterface, Director.Instance, UserInterface.Settings);

              // Both showing the UI and running tests wait here, so tools are loaded before either
              // happens.
              await _userInterface.LoadToolsTask;

              if (showUserInterface)
              {
                splashScreen.Close(TimeSpan.FromSeconds(2));
                window.ShowUI();
              }
              else if (commandlineRuntests || CommandLine.Kill)
              {
                // With Kill and no tests requested, RunTests does nothing and the application
                // simply shuts down.
                RunTests();
                window.ShutdownApplication();
              }
            });
          }
          else
          {
            // A later process runs the requested tests itself; with Kill it then asks the first
            // instance to end through UIClient.
            if (commandlineRuntests || CommandLine.Kill)
            {
              RunTests();

              if (CommandLine.Kill)
              {
                WcfService.UIClient.Kill();
              }

              // Exit0 ends the process, so the show or hide forwarding below happens only when
              // neither tests nor Kill were requested.
              Exit0(1);
            }

            if (CommandLine.Hide)
            {
              WcfService.UIClient.HideUI();
            }
            else
            {
              WcfService.UIClient.ShowUI();
            }

            // Looks for another process with the same name but a different Id; FirstOrDefault
            // yields null when none is running.
            Process p = Process.GetProcessesByName(current.ProcessName).Where(x => x.Id != current.Id).FirstOrDefault();

            if (p != null)
            {
              BringToForeground(p);
            }

            Exit0(3);
          }
        }
      }

      /// <summary>
      /// Any exception from stopping the WCF service is swallowed, so the process still exits with
      /// code 0.
      /// </summary>
      private static void Exit0(int id)
      {
        try
        {
          WcfService.WcfService.Stop();
        }
        catch { }
        Environment.Exit(0);
      }

      /// <summary>
      /// OCF tests run before the regular ones, and both run when both were requested; with neither
      /// flag this does nothing.
      /// </summary>
      private static void RunTests()
      {
        if (OcfCommandLine.TestsToRun)
        {
          OcfTestRunner.RunTests();
        }

        if (CommandLine.TestsToRun)
        {
          TestRunner.RunTests();
        }
      }

      /// <summary>
      /// Only Suspend cancels work, through UserInterface.Cancel with a message naming the mode;
      /// Resume and StatusChange events are ignored.
      /// </summary>
      private static void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
      {
        string message = "OnPowerModeChanged event received: " + e.Mode.ToString();

        if (e.Mode == PowerModes.Suspend)
        {
          UserInterface.Cancel(message);
        }
      }

      /// <summary>
      /// Works on the other process's main window handle: SetForegroundWindow activates it, then
      /// ShowWindow with Restore brings it back from a minimized state.
      /// </summary>
      private static void BringToForeground(Process process)
      {
        NativeMethods.SetForegroundWindow(process.MainWindowHandle);
        NativeMethods.ShowWindow(process.MainWindowHandle, WindowShowStyle.Restore);
      }

      /// <summary>
      /// Values follow the Win32 ShowWindow nCmdShow constants; ShowMaximized and Maximize share 3.
      /// </summary>
      private enum WindowShowStyle : uint
      {
        Hide = 0,
        ShowNormal = 1,
        ShowMinimized = 2,
        ShowMaximized = 3,
        Maximize = 3,
        ShowNormalNoActivate = 4,
        Show = 5,
        Minimize = 6,
        ShowMinNoActivate = 7,
        ShowNoActivate = 8,
        Restore = 9,
        ShowDefault = 10,
        ForceMinimized = 11
      }

      private static class NativeMethods
      {
        [DllImport("user32.dll")]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern bool ShowWindow(IntPtr hWnd, WindowShowStyle nCmdShow);
      }

      // Get the Localized String based on key (defaults if caller areas not initialized)
      private static string GetLocalizedString(string key, string defaultValue)
      {
        // CheckRun runs before UserInterface is created, so Director may not be ready; a null
        // instance or any exception from the lookup returns defaultValue.
        try
        {
          var director = Director.Instance;
          if (director == null)
          {
            return defaultValue;
          }

          return director.GetLocalizedString(key);
        }
        catch
        {
          return defaultValue;
        }
      }

      #region Security

      private static bool IsSigned(string executablePath)
      {
        // When this returns false, CheckRun logs a security error and exits with code -1.
        return WelroLia.Security.WinTrust.IsTrusted(executablePath);
      }

      private static bool IsLaunchedFromInstallationFolder(string executablePath)
      {
        // A prefix test against two roots. For example, C:\Program Files (x86)\HP\CymeTor\x.exe
        // passes. StartsWith here is case-sensitive.
        if (executablePath.StartsWith(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "HP\\CymeTor"))) return true;
        if (executablePath.StartsWith(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "WindowsApps"))) return true;

        return false;
      }

      /// <summary>
      /// Streams the file through MD5 and formats the 16-byte hash as 32 hex digits, two per byte,
      /// then uppercases them; for example byte 0xAB becomes "ab" and then "AB". A missing file
      /// makes the FileStream constructor throw.
      /// </summary>
      private static string CalculateChecksum(string filePath)
      {
        MD5 md5 = new MD5CryptoServiceProvider();

        using (FileStream f = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        {
          md5.ComputeHash(f);
        }

        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < md5.Hash.Length; i++)
          sb.Append(md5.Hash[i].ToString("x2"));

        return sb.ToString().ToUpperInvariant();
      }

      private static bool IsSameExecutable(string firstPath, string secondPath)
      {
        // The two paths must be equal strings under an ordinal, case-sensitive comparison; when
        // they differ no file is read.
        if (firstPath != secondPath)
          return false;

        string firstChecksum = CalculateChecksum(firstPath);
        string secondChecksum = CalculateChecksum(secondPath);

        if (!firstChecksum.Equals(secondChecksum))
          return false;

        return true;
      }
      #endregion

      private static void CheckRun()
      {
        // The checks run in a fixed order: signature, install folder, command line, OCF consent,
        // environment readiness, system support, version support and administrator rights. Each
        // failure logs and exits, with code -1 except for a refused OCF consent, which exits with
        // code 0.
        if (!IsSigned(current.MainModule.FileName))
        {
          LogEventError(EventLoggerInstanceId.Security, "Not Signed");

          Environment.Exit(-1);
        }

        if (!IsLaunchedFromInstallationFolder(current.MainModule.FileName))
        {
          LogEventError(EventLoggerInstanceId.Security, "Running outside installation folder");

          Environment.Exit(-1);
        }

        if (CommandLine.Valid || OcfCommandLine.Valid)
        {
          LogEventInformation(logSource, EventLoggerInstanceId.Started, string.Join(" ", Environment.GetCommandLineArgs()));
        }
        else
        {
          // The logged entry holds the rejected arguments followed by the usage lines of both
          // command-line parsers.
          LogEventError(EventLoggerInstanceId.BadCommandLine, new[] { "Bad command line", string.Join(" ", Environment.GetCommandLineArgs()), "Usage:" }.Concat(CommandLine.GetUsageData()).Concat(OcfCommandLine.GetUsageData()).ToArray());

          Environment.Exit(-1);
          return;
        }

        if (OcfCommandLine.TestsToRun)
        {
          // Consent is asked only when OCF tests were requested.
          if (OcfTestRunner.OCFUserAgreesToRunThisApplication(applicationName))
          {
            LogEventInformation("OCF", EventLoggerInstanceId.OcfUserAgreed, "OCF user agreed to execute " + applicationName, string.Join(" ", Environment.GetCommandLineArgs()));
          }
          else
          {
            LogEventWarning("OCF", EventLoggerInstanceId.OcfUserDisagreed, "OCF user disagreed to execute " + applicationName, string.Join(" ", Environment.GetCommandLineArgs()));
            Environment.Exit(0);
            return;
          }
        }

        // A failed readiness probe is reported as a missing-administrator error, shown under its
        // own localization key LIMITED_USER_1.
        if (!WindowsEnvironmentIsReadyToRunApplication())
        {
          string message = "CymeTor cannot run under a Standard User account. Please login as an administrator to perform diagnostics.";

          LogEventError(EventLoggerInstanceId.AdministratorPrivilegesRequired, "Administrator Privileges Required", message, string.Join(" ", Environment.GetCommandLineArgs()));

          if (!CommandLine.Hide)
          {
            // Message boxes are skipped when Hide is given, but the process still exits.
            MessageBox.Show(GetLocalizedString("LIMITED_USER_1", message), GetLocalizedString("AdminCheckTitle", "Administrator Privileges Required"));
          }

          Environment.Exit(-1);
        }

        // Runs only after the readiness probe passed, so the registry and WMI were reachable
        // before this check.
        if (UserInterface.SystemIsNotSupported())
        {
          string message = "Sorry for the inconvenience. This application does not currently support this system. Please check again later.";

          LogEventError(EventLoggerInstanceId.SystemNotSupported, "System not supported", message, string.Join(" ", Environment.GetCommandLineArgs()));

          if (!CommandLine.Hide)
          {
            MessageBox.Show(GetLocalizedString("SystemSupportCheckDesc", message), GetLocalizedString("SystemSupportCheckTitle", "System not supported"));
          }

          Environment.Exit(-1);
        }

        if (UserInterface.VersionIsNotSupported())
        {
          string message = "This application requires Internet Explorer 11 or above. Please install the latest version of internet explorer web browser and try again.";

          LogEventError(EventLoggerInstanceId.IE11Required, "Error message", message, string.Join(" ", Environment.GetCommandLineArgs()));

          if (!CommandLine.Hide)
          {
            MessageBox.Show(GetLocalizedString("IEVerCheckDesc", message), GetLocalizedString("ErrorMsg", "Error message"));
          }

          Environment.Exit(-1);
        }

        // The administrator check comes last; when it fails, the LogEventError call below skips
        // writing, since every log helper returns early for non-administrators.
        if (!UserInterface.UserIsAdministrator())
        {
          string message = "CymeTor cannot run without administrator privileges. Please right click on CymeTor and select Run As Administrator.";

          LogEventError(EventLoggerInstanceId.AdministratorPrivilegesRequired, "Administrator Privileges Required", message, string.Join(" ", Environment.GetCommandLineArgs()));

          if (!CommandLine.Hide)
          {
            MessageBox.Show(GetLocalizedString("AdminCheckDesc", message), GetLocalizedString("AdminCheckTitle", "Administrator Privileges Required"));
          }

          Environment.Exit(-1);
        }
      }

      private static bool WindowsEnvironmentIsReadyToRunApplication()
      {
        // The results of both probes are discarded; only whether either throws matters, and any
        // exception makes the method return false.
        try
        {
          var release = HpdiagsRegistry.GetWindowsReleaseId();
        }
        catch
        {
          return false;
        }

        try
        {
          string scope = @"\ROOT\WMI";
          string query = "SELECT * from MSSmBios_RawSMBiosTables";

          // Queries the raw SMBIOS tables class in the ROOT\WMI namespace.
          using (var searcher = new ManagementObjectSearcher(scope, query))
          {
            var collection = searcher.Get();
          }
        }
        catch
        {
          // We cannot create a connection with WMI
          return false;
        }

        return true;
      }

      private static void LogEventInformation(string source, EventLoggerInstanceId instanceId, params string[] messages)
      {
        // Nothing is written for a non-administrator user; each call that does log creates a new
        // EventLogger for logName.
        if (!WelroLia.UserInterface.UserIsAdministrator())
        {
          return;
        }

        new ToolFrameworkPackage.EventLogger(logName).Information(source, (long)instanceId, messages);
      }

      private static void LogEventWarning(string source, EventLoggerInstanceId instanceId, params string[] messages)
      {
        if (!WelroLia.UserInterface.UserIsAdministrator())
        {
          return;
        }

        new ToolFrameworkPackage.EventLogger(logName).Warning(source, (long)instanceId, messages);
      }

      private static void LogEventError(EventLoggerInstanceId instanceId, params string[] messages)
      {
        if (!WelroLia.UserInterface.UserIsAdministrator())
        {
          return;
        }

        // Unlike the Information and Warning helpers, errors always use logSource as their source.
        new ToolFrameworkPackage.EventLogger(logName).Error(logSource, (long)instanceId, messages);
      }

      private static string GetAppTitle()
      {
        const string DefaultTitle = "HP PC Hardware Diagnostics Windows";
        // Reads the title from the executing assembly's AssemblyTitleAttribute; if the attribute
        // is absent, DefaultTitle is returned.
        AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute), false);

        return titleAttribute != null ? titleAttribute.Title : DefaultTitle;
      }

      private void StartMonitoringTasks()
      {
        // Runs on the thread-pool task started in Application_Startup; the MonitorsService
        // instance is not kept after CreateTasks returns.
        MonitorsService monitorsService = new MonitorsService();
        monitorsService.CreateTasks();
      }
    }
}
