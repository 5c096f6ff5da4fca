/*
 * Asks the user to confirm shutdown in a topmost window placed over another window described by
 * IWindowProperty. Closing is cancelled and turned into a hide, so the instance survives and can
 * be shown again. ShutdownApplication starts false and becomes true only through the Yes handler.
 */
using Interfaces;
using System;
using System.ComponentModel;
using System.Windows;

namespace WelroLia
{
    public partial class Shuttingdown : Window
    {
        public bool ShutdownApplication { get; private set; } = false;
        private ILocalizer localizer;

        public Shuttingdown(ILocalizer localizer, IWindowProperty windowProperty)
        {
            this.localizer = localizer;

            this.Loaded += (sender, e) =>
            {
                this.DataContext = new { Description = localizer.GetLocalizedString("ShuttingdownDesc"), Yes = localizer.GetLocalizedString("Yes"), No = localizer.GetLocalizedString("No") };
            };

            Activated += (sender, e) =>
            {
                // Recenters on each activation using floored half sizes: an owner at Top 100 with
                // height 600 and this window 200 tall gives 100 + (300 - 100) = 400.
                Top = windowProperty.Top + (Math.Floor(windowProperty.ActualHeight / 2d) - Math.Floor(this.ActualHeight / 2d));
                Left = windowProperty.Left + (Math.Floor(windowProperty.ActualWidth / 2d) - Math.Floor(this.ActualWidth / 2d));
            };

            InitializeComponent();
            this.FlowDirection = windowProperty.FlowDirection;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Topmost = true;
        }

        public void YesShutdownApplication(object sender, RoutedEventArgs e)
        {
            this.ShutdownApplication = true;
            Hide();
        }

        private void CancelShutdownApplication(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            //close event being fired after hiding
            e.Cancel = true;
            // Because the close was cancelled, the window is only hidden, and ShutdownApplication
            // keeps whatever value it already has.
            Hide();
        }
    }
}
