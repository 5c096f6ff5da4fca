/*
 * Modal window offering a battery health setting, with all of its text filled from
 * Director.Instance.Localized. Each of its four handlers hides and closes the window after its
 * action. The update button writes the MaximizeMyBatteryHealth option through
 * BatteryHealthUpdater, the do-not-show button disables the battery status task through
 * MonitorsService, and the link opens its URI through Process.Start.
 */
using SureCheck.Models;
   using System.Windows;
   using HP.ClientManagement;
   using System.Diagnostics;
   using System.Windows.Navigation;
   using WelroLia;

   namespace WelroLia.BatteryHealthMonitor
   {
       /// <summary>
       /// Interaction logic for MaximizeMyBatteryCharging.xaml
       /// </summary>
       public partial class MaximizeMyBatteryCharging : Window
       {
           /// <summary>
           /// Fixed for this window; only UpdateAndRebootClick uses it.
           /// </summary>
           private readonly BatteryHealthUpdater.Options option = BatteryHealthUpdater.Options.MaximizeMyBatteryHealth;

           public MaximizeMyBatteryCharging()
           {
               InitializeComponent();

               BlockTitle.Text = Director.Instance.Localized.BHM00;
               Block1.Text = Director.Instance.Localized.BHM11;
               Block2.Text = Director.Instance.Localized.BHM12;
               Block3.Text = Director.Instance.Localized.UseQRCodeToLearnAboutBHMSetting;
               Block4.Text = Director.Instance.Localized.BHM04;
               Button1.Content = Director.Instance.Localized.RemindMeLaterBtn;
               Button2.Content = Director.Instance.Localized.MaximizeMyBatteryHealthBtn;
               Button3.Content = Director.Instance.Localized.DoNotShowAgainButton;
           }

           private void RemindMeLaterClick(object sender, RoutedEventArgs e)
           {
               // Changes no setting; once the window closes, ShowDialog returns and App's BHM2
               // branch exits the process.
               Hide();
               Close();
           }

           private void UpdateAndRebootClick(object sender, RoutedEventArgs e)
           {
               // Update BIOS Setting: Battery Health Manager
               BatteryHealthUpdater.SetOption(option);
               Hide();
               Close();
           }

           private void DisableNotificationClick(object sender, RoutedEventArgs e)
           {
               var monitorsService = new MonitorsService();
               // Only Enabled is set on the TaskData, and it is set to false.
               monitorsService.SetTaskBatteryStatusTest(new TaskData() { Enabled = false });
               Hide();
               Close();
           }
           private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
           {
               Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
               // Marking the event handled keeps WPF from also navigating the hyperlink itself.
               e.Handled = true;
               Hide();
               Close();
           }
       }
   }
