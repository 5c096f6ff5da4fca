/*
 * Three prompt windows each offer one battery-charging setting. Each constructor fills the title,
 * body blocks and three buttons from Director.Instance.Localized, and each window holds an Options
 * value naming the setting it offers. The accept button passes that value to
 * BatteryHealthUpdater.SetOption. The "do not show again" button sends a disabled TaskData through
 * a new MonitorsService, and "remind me later" only closes the window. Link handlers start a
 * process for the clicked URI and mark the navigation handled. BatteryCareFunction differs in two
 * ways: its link handler hides without closing, and it has a Closing handler that hides the
 * window.
 */
using System.Windows;
using SureCheck;

namespace WelroLia.BatteryHealthMonitor
{
    /// <summary>
    /// All BatteryHealthMonitors corresponds to the Battery Health Manager feature of the BatteryHealthUpdate.exe image
    /// </summary>

    public partial class AdaptiveBatteryOptimizer : Window
    {
        /// <summary>
        /// Setting written by UpdateAndRebootClick; it is fixed per window class, so this window
        /// can only ever apply this one option.
        /// </summary>
        HP.ClientManagement.BatteryHealthUpdater.Options option = HP.ClientManagement.BatteryHealthUpdater.Options.EnableAdaptiveBatteryOptimizer;
        public AdaptiveBatteryOptimizer()
        {
            // Must run first, because the named elements assigned below are created from the XAML
            // by InitializeComponent and are null before it.
            this.InitializeComponent();
            BlockTitle.Text = Director.Instance.Localized.ABO20;                                //Adaptive Battery Optimizer
            Block1.Text = Director.Instance.Localized.ABO21;
            Block2.Text = Director.Instance.Localized.ABO22;
            Block3.Text = Director.Instance.Localized.UseQRCodeToLearnAboutABOSetting;          //Scan the QR code to learn about this Setting
            Block4.Text = Director.Instance.Localized.ABO24;
            Button1.Content = Director.Instance.Localized.RemindMeLaterBtn;                     //Remind me later
            Button2.Content = Director.Instance.Localized.EnableAdaptiveBatteryOptimizerBtn;    //Enable Adaptive Battery Optimizer
            Button3.Content = Director.Instance.Localized.DoNotShowAgainButton;                //Do not show me this anymore
        }

        /// <summary>
        /// Leaves both the setting and the notification task unchanged and only closes the window.
        /// </summary>
        private void RemindMeLaterClick(object sender, RoutedEventArgs e)
        {
            this.Hide();
            this.Close();
        }

        /// <summary>
        /// Writes this window's option through SetOption and then closes; nothing in this handler
        /// itself starts a restart.
        /// </summary>
        private void UpdateAndRebootClick(object sender, RoutedEventArgs e)
        {
            HP.ClientManagement.BatteryHealthUpdater.SetOption(option);
            this.Hide();
            this.Close();
        }

        /// <summary>
        /// Turns the prompt off by passing a TaskData with Enabled false to
        /// SetTaskBatteryStatusTest; a fresh MonitorsService is made on each click and is not kept.
        /// </summary>
        private void DisableNotificationClick(object sender, RoutedEventArgs e)
        {
            MonitorsService monitorsService = new MonitorsService();
            monitorsService.SetTaskBatteryStatusTest(new SureCheck.Models.TaskData { Enabled = false });
            this.Hide();
            this.Close();
        }
        /// <summary>
        /// Starts a process for the link's absolute URI; setting Handled marks the RequestNavigate
        /// event as dealt with here before the window closes.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
            this.Hide();
            this.Close();
        }
    }

    public partial class BatteryCareFunction : Window
    {
        /// <summary>
        /// Same role as in the other windows, but this window applies the option that sets the
        /// battery care function to 80.
        /// </summary>
        HP.ClientManagement.BatteryHealthUpdater.Options option = HP.ClientManagement.BatteryHealthUpdater.Options.SetBatteryCareFunctionTo80;
        public BatteryCareFunction()
        {
            this.InitializeComponent();
            // This window has only two body blocks and no QR-code text, unlike the other two.
            BlockTitle.Text = Director.Instance.Localized.BCF30;                                //Battery Care Function
            Block1.Text = Director.Instance.Localized.BCF31;
            Block2.Text = Director.Instance.Localized.BCF32;
            Button1.Content = Director.Instance.Localized.RemindMeLaterBtn;                     //Remind me later
            Button2.Content = Director.Instance.Localized.EnableBatteryCareFunctionBtn;         //Enable Battery Care Function
            Button3.Content = Director.Instance.Localized.DoNotShowAgainButton;                 //Do not show me this anymore
        }

        private void RemindMeLaterClick(object sender, RoutedEventArgs e)
        {
            this.Hide();
            this.Close();
        }
        private void UpdateAndRebootClick(object sender, RoutedEventArgs e)
        {
            HP.ClientManagement.BatteryHealthUpdater.SetOption(option);
            this.Hide();
            this.Close();
        }

        private void DisableNotificationClick(object sender, RoutedEventArgs e)
        {
            MonitorsService monitorsService = new MonitorsService();
            monitorsService.SetTaskBatteryStatusTest(new SureCheck.Models.TaskData { Enabled = false });
            this.Hide();
            this.Close();
        }
        /// <summary>
        /// Unlike the other windows, this handler hides but does not close, so the window instance
        /// stays alive while hidden.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
            this.Hide();
        }
        /// <summary>
        /// Hides the window as soon as a close starts; e.Cancel is left unset, so the close still
        /// goes ahead.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Hide();
        }
    }

    public partial class ManageMyBatteryCharging : Window
    {
        /// <summary>
        /// Option applied by this window's accept button: letting the updater manage battery
        /// charging.
        /// </summary>
        HP.ClientManagement.BatteryHealthUpdater.Options option = HP.ClientManagement.BatteryHealthUpdater.Options.LetHPManageMyBatteryCharging;
        public ManageMyBatteryCharging()
        {
            this.InitializeComponent();
            BlockTitle.Text = Director.Instance.Localized.BHM00;                                //Manage My Battery Charging
            Block1.Text = Director.Instance.Localized.BHM01;
            Block2.Text = Director.Instance.Localized.BHM02;
            Block3.Text = Director.Instance.Localized.UseQRCodeToLearnAboutBHMSetting;          //Scan the QR code to learn about this Setting
            Block4.Text = Director.Instance.Localized.BHM04;
            Button1.Content = Director.Instance.Localized.RemindMeLaterBtn;                     //Remind me later
            Button2.Content = Director.Instance.Localized.LetHpManageBatteryChargingBtn;
            Button3.Content = Director.Instance.Localized.DoNotShowAgainButton;                 //Do not show me this anymore
        }

        private void RemindMeLaterClick(object sender, RoutedEventArgs e)
        {
            this.Hide();
            this.Close();
        }
        private void UpdateAndRebootClick(object sender, RoutedEventArgs e)
        {
            HP.ClientManagement.BatteryHealthUpdater.SetOption(option);
            this.Hide();
            this.Close();
        }

        private void DisableNotificationClick(object sender, RoutedEventArgs e)
        {
            MonitorsService monitorsService = new MonitorsService();
            monitorsService.SetTaskBatteryStatusTest(new SureCheck.Models.TaskData { Enabled = false });
            this.Hide();
            this.Close();
        }
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
            this.Hide();
            this.Close();
        }
    }
}
