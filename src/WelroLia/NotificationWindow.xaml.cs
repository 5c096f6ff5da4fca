/*
 * Shows a topmost, screen-centered notification window whose three message lines and button
 * captions are localized once the window loads. Clicking OK writes an informational event-log
 * entry, then hides and closes the window.
 */
using System.Windows;
using System.ComponentModel;
using System.Globalization;
using ToolFrameworkPackage;
using Interfaces;

namespace WelroLia
{
    /// <summary>
    /// Interaction logic for Notification.xaml
    /// </summary>
    public partial class NotificationWindow : Window
    {
        public NotificationWindow(ILocalizer localizer, string textKey1, string textKey2, string textKey3, string textKey4)
        {
            // The Loaded handler is attached before InitializeComponent and sets an anonymous
            // object as DataContext, so XAML bindings see the localized strings only after load;
            // the three displayed lines come from the second, third and fourth keys.
            Loaded += (sender, e) =>
            {
                DataContext = new
                {
                    Text1 = localizer.GetLocalizedString(textKey2),
                    Text2 = localizer.GetLocalizedString(textKey3),
                    Text3 = localizer.GetLocalizedString(textKey4),
                    YesText = localizer.GetLocalizedString("Yes"),
                    OkText = localizer.GetLocalizedString("Ok")
                };
            };
            InitializeComponent();
            FlowDirection = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft == true ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Topmost = true;
        }

        void OkClick(object sender, RoutedEventArgs e)
        {
            ShowUI();
            Hide();
            Close();
        }


        private void Window_Closing(object sender, CancelEventArgs e)
        {
            Hide();
        }

        private static void ShowUI()
        {
            // Logs event id 422 when the UI reports running and 421 otherwise.
            if (MonitorsService.UIisRunning())
            {
                var logInstance = new EventLogger("HP Diagnostics");
                logInstance.Information("Notification", 422L, "Show UI");
            }
            else
            {
                var logInstance = new EventLogger("HP Diagnostics");
                logInstance.Information("Notification", 421L, "Launch UI");
            }
        }
    }
}
