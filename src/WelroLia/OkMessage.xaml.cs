/*
 * Shows a topmost window with two localized text lines and an OK button, centered on the optional
 * owner. Text is resolved through the localizer only once the window has loaded. Both the OK
 * button and the closing path hide the window before it goes away.
 */
using Interfaces;
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace WelroLia
{
    /// <summary>
    /// Interaction logic for OkMessageWindow.xaml
    /// </summary>
    public partial class OkMessageWindow : Window
    {
        public OkMessageWindow(ILocalizer localizer, string textKey1, string textKey2, Window owner = null)
        {
            if (owner != null)
            {
                Owner = owner;
            }

            // The XAML binds to this anonymous object, so the property names Description1,
            // Description2 and Ok must match its bindings.
            this.Loaded += (sender, e) => {
                this.DataContext = new { Description1 = localizer.GetLocalizedString(textKey1), Description2 = localizer.GetLocalizedString(textKey2), Ok = localizer.GetLocalizedString("Ok") };
            };

            InitializeComponent();
            // Mirrors the layout when the current UI culture reads right to left.
            this.FlowDirection = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Topmost = true;
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            Hide();
            Close();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            //close event being fired after hiding
            Hide();
        }
    }
}
