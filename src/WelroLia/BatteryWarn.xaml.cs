/*
 * Shows a localized warning that asks for AC power, and keeps showing it while the machine is on
 * battery. A static field keeps the last window built, so the text direction can be changed before
 * or after it exists.
 */
using Interfaces;
using System.Windows;

namespace WelroLia
{
    /// <summary>
    /// Interaction logic for BatteryWarn.xaml
    /// </summary>
    public partial class BatteryWarn : Window
    {
        /// <summary>
        /// Holds the most recently constructed instance; SetFlowDirection applies a new direction
        /// to it at once.
        /// </summary>
        static Window window;
        static FlowDirection TextFlowDirection { get; set; }

        public static void SetFlowDirection(FlowDirection direction)
        {
            TextFlowDirection = direction;
            if (window != null) window.FlowDirection = TextFlowDirection;
        }

        public BatteryWarn(ILocalizer localizer)
        {
            Loaded += (sender, e) =>
            {
                // Bindings read the localized texts from this anonymous object, which is set once
                // the window has loaded.
                DataContext = new
                {
                    Title = localizer.GetLocalizedString("ACPowerCheckTitle"),
                    Text1 = localizer.GetLocalizedString("ACPowerCheckDesc1"),
                    Text2 = localizer.GetLocalizedString("ACPowerCheckDesc2"),
                    Button1 = localizer.GetLocalizedString("Next"),
                };
            };
            InitializeComponent();
            window = this;
            FlowDirection = TextFlowDirection;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Hides the window, then opens it again as a modal dialog while the power line is
            // still offline, so it returns until power is connected.
            Hide();
            if (SystemParameters.PowerLineStatus == PowerLineStatus.Offline)
                ShowDialog();
        }
    }
}
