using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Interfaces;
using SureCheck.Models;
using SureCheckServer.Packets;
using ToolFrameworkPackage;

namespace WelroLia
{
    /// <summary>
    /// The main window: the director's tool groups, the chosen group's tools with each one's
    /// state and failure id, and a Run button that runs the group through the same sessions as
    /// the pipe API. ShowUI, HideUI and ShutdownApplication may be called from any thread.
    /// </summary>
    public partial class MainWindow : Window, IMainWindow, IWindowProperty
    {
        private static readonly Guid AcPowerCheckId = new Guid("CE813C65-BFBE-4A52-9007-D8D9BE06C35D");

        private readonly DispatcherTimer pollTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private ToolFramework framework;
        private UserInterface userInterface;
        private Director director;
        private SessionModel session;
        private bool shuttingDown;

        public MainWindow()
        {
            InitializeComponent();
            pollTimer.Tick += PollSession;
        }

        /// <summary>
        /// Keeps the framework, the user interface and the director, and lists the groups once the
        /// tools are loaded. It is called from a pool thread, so the view is filled through the
        /// Dispatcher.
        /// </summary>
        public void RegisterFramework(ToolFramework framework, UserInterface userInterface, Director director, Settings settings)
        {
            this.framework = framework;
            this.userInterface = userInterface;
            this.director = director;
            userInterface.LoadToolsTask.ContinueWith(task => Dispatcher.Invoke(() => ShowGroups()));
        }

        public void ShowUI()
        {
            Dispatcher.Invoke(() =>
            {
                Show();
                Activate();
            });
        }

        public void HideUI()
        {
            Dispatcher.Invoke(() => Hide());
        }

        /// <summary>
        /// Disposes the user interface, stops the pipe services, ignoring a failure to stop them,
        /// and shuts the application down. It is queued on the Dispatcher rather than waited for,
        /// because a Kill through the pipe would otherwise wait for the very service being stopped.
        /// </summary>
        public void ShutdownApplication()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                shuttingDown = true;
                userInterface?.Dispose();
                try
                {
                    SureCheck.WcfService.WcfService.Stop();
                }
                catch { }
                Application.Current.Shutdown();
            }));
        }

        /// <summary>
        /// Each group is named by the director's text for its invariant name. A view group can
        /// hold null where no tool of a type exists; those entries are left out. Until discovery
        /// has finished the director has no groups, and the list stays empty.
        /// </summary>
        private void ShowGroups()
        {
            Purpose.Text = director.GetLocalizedString("ApplicationPurpose");
            FailureIdColumn.Header = director.GetLocalizedString("FailureId");
            GroupList.ItemsSource = (director.ToolGroups() ?? Enumerable.Empty<IToolGroup2>())
                .Select(group => new KeyValuePair<string, List<ITool>>(director.GetLocalizedString(group.InvariantName), group.Tools.Where(tool => tool != null).ToList()))
                .ToList();
        }

        private List<ITool> SelectedTools()
        {
            return GroupList.SelectedItem is KeyValuePair<string, List<ITool>> group ? group.Value : new List<ITool>();
        }

        private void GroupList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            List<ITool> tools = SelectedTools();
            ToolList.ItemsSource = tools.Select(tool => new { Name = tool.ToolName, State = string.Empty, FailureId = string.Empty }).ToList();
            RunButton.IsEnabled = tools.Count > 0;
        }

        /// <summary>
        /// The AC power check needs the adapter connected, so the battery warning comes before a
        /// group that holds it. The group then runs as a customer session, and the list and the
        /// Run button stay disabled until the session ends.
        /// </summary>
        private void RunButton_Click(object sender, RoutedEventArgs e)
        {
            List<ITool> tools = SelectedTools();
            if (tools.Any(tool => tool.Id == AcPowerCheckId))
            {
                userInterface.BatteryCheck();
            }

            GroupList.IsEnabled = false;
            RunButton.IsEnabled = false;
            session = new PipeServerSessions(framework).Post(tools.Select(tool => new ToolStatus { Id = tool.Id, Name = tool.ToolName }), null, (int)SureCheck_LaunchPoint.Customer);
            pollTimer.Start();
        }

        /// <summary>
        /// Shows each tool's state in the session, once a second. When the session has ended, a
        /// failed tool shows the failure id of its newest failed record, which this run has just
        /// written to the history.
        /// </summary>
        private void PollSession(object sender, EventArgs e)
        {
            session = new PipeServerSessions(framework).Get(session.Url);
            bool finished = !session.Status.Executing;
            ToolList.ItemsSource = session.Status.Statuses.Select(status => new
            {
                status.Name,
                State = status.State.ToString(),
                FailureId = finished && status.State == State.ExecutionFailed ? ReadFailureId(status.Id) : string.Empty
            }).ToList();

            if (finished)
            {
                pollTimer.Stop();
                GroupList.IsEnabled = true;
                RunButton.IsEnabled = true;
            }
        }

        private string ReadFailureId(Guid id)
        {
            return framework.History.Records.FirstOrDefault(record => record.Id == id && record.Result == State.ExecutionFailed)?.FailureId;
        }

        /// <summary>
        /// Asks before closing: Yes shuts the application down, No keeps the window. The close
        /// that the shutdown itself makes is not asked about.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (shuttingDown)
            {
                return;
            }

            var dialog = new Shuttingdown(director, this);
            dialog.ShowDialog();
            if (dialog.ShutdownApplication)
            {
                ShutdownApplication();
            }
            else
            {
                e.Cancel = true;
            }
        }
    }
}
