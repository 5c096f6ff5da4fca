/*
 * Shows a small modal-style message window with a localized title, a caller-supplied message and
 * an OK button, all bound through an anonymous DataContext built when the window loads. A static
 * flow direction and a static reference to the last window created let SetFlowDirection affect
 * both the open window and any later ones. Whenever the main grid resizes, the window's width,
 * height and ScaleValue are set from a factor of 1 to 4 chosen from the primary screen width.
 * ScaleValue is a dependency property whose coercion keeps it at 0.1 or above and maps NaN to 1.0.
 */
using Interfaces;
using ToolFrameworkPackage;
using System;
using System.Windows;
using System.Windows.Interop;

using static ToolFrameworkPackage.Globals;

namespace WelroLia
{
	public partial class ExceptionWindow : Window
	{
        #region Back of Window Window
        /// <summary>
        /// These base sizes are in device-independent units and are multiplied by the scale factor.
        /// For example, factor 2 gives a 700 by 360 window.
        /// </summary>
        private const double BASE_WINDOW_WIDTH = 350;
        private const double BASE_WINDOW_HEIGHT = 180;
        /// <summary>
        /// Set in the constructor and never reset in this class, so it keeps pointing at the most
        /// recently created window.
        /// </summary>
        private static Window window;

        #region SetFlowDirection APIs
        /// <summary>
        /// Static so that a direction chosen before any window exists is applied when the
        /// constructor runs.
        /// </summary>
        private static FlowDirection TextFlowDirection { get; set; } = FlowDirection.LeftToRight;

        /// <summary>
        /// Stores the direction for future windows and also pushes it onto the current window, if
        /// one has been created.
        /// </summary>
        public static void SetFlowDirection(FlowDirection direction)
        {
            TextFlowDirection = direction;
            if (window != null) window.FlowDirection = TextFlowDirection;
        }
        #endregion
        #endregion

        public ExceptionWindow(ILocalizer localizer, string message)
		{
            // The localized strings are fetched when the window loads, not when it is constructed,
            // so they reflect the localizer's language at load time. The anonymous object's
            // property names, Title, Description and ButtonText, are the names any bindings must
            // use.
            Loaded += (sender, e) =>
            {
                DataContext = new { Title = localizer.GetLocalizedString("ExceptionWindowTitle"), Description = message, ButtonText = localizer.GetLocalizedString("Ok") };
            };

            InitializeComponent();
            window = this;
            FlowDirection = TextFlowDirection;

			// Dispatcher.Invoke runs Close synchronously on the UI thread; a Click handler is
			// already on that thread, so the call returns only after Close has run.
			CloseButton.Click += (s, e) => Application.Current.Dispatcher.Invoke(() => Close());
		}

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }       

        #region ScaleValue

        /// <summary>
        /// WPF calls this static coerce callback with an untyped sender. It forwards to the virtual
        /// overload only for an ExceptionWindow and returns the value unchanged for any other
        /// object.
        /// </summary>
        private static object OnCoerceScaleValue(DependencyObject o, object value)
        {
            ExceptionWindow exceptionWindow = o as ExceptionWindow;
            if (exceptionWindow != null)
                return exceptionWindow.OnCoerceScaleValue((double)value);
            else return value;
        }

        private static void OnScaleValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ExceptionWindow exceptionWindow = o as ExceptionWindow;
            if (exceptionWindow != null)
                exceptionWindow.OnScaleValueChanged((double)e.OldValue, (double)e.NewValue);
        }

        /// <summary>
        /// For example, NaN gives 1.0, 0 or -3 give 0.1, and 2 stays 2.
        /// </summary>
        protected virtual double OnCoerceScaleValue(double value)
        {
            if (double.IsNaN(value)) return 1.0;

            return Math.Max(0.1, value);
        }

        /// <summary>
        /// Intentionally empty here. Derived windows can override it to react to scale changes.
        /// </summary>
        protected virtual void OnScaleValueChanged(double oldValue, double newValue)
        {
        }

        public double ScaleValue
        {
            get { return (double)GetValue(ScaleValueProperty); }
            set { SetValue(ScaleValueProperty, value); }
        }

        /// <summary>
        /// The default is 1.0. On each SetValue, WPF runs the coerce callback first and then raises
        /// the change callback with the coerced value.
        /// </summary>
        public static readonly DependencyProperty ScaleValueProperty =
                            DependencyProperty.Register("ScaleValue", typeof(double), typeof(ExceptionWindow),
            new UIPropertyMetadata(1.0, OnScaleValueChanged, OnCoerceScaleValue));

        #endregion

        private void MainGrid_SizeChanged(object sender, EventArgs e)
        {
            // The result depends only on the primary screen width, so repeated size changes keep
            // setting the same size and scale.
            CalculateScale();
        }

        private void CalculateScale()
        {
            // PrimaryScreenWidth is in device-independent pixels. Widths below 2560 keep factor 1,
            // 2560 to 3439 give 2, 3440 to 4095 give 3, and 4096 or more give 4. For example, 3840
            // gives factor 3 and a 1050 by 540 window.
            double screenWidth = SystemParameters.PrimaryScreenWidth;
            double factor = 1;

            if (screenWidth >= 2560 && screenWidth < 3440)
            {
                factor = 2;
            }
            else if (screenWidth >= 3440 && screenWidth < 4096)
            {
                factor = 3;
            }
            else if (screenWidth >= 4096)
            {
                factor = 4;
            }

            this.Height = BASE_WINDOW_HEIGHT * factor;
            this.Width = BASE_WINDOW_WIDTH * factor;
            // Factor is at least 1, so the explicit coercion returns it unchanged. SetValue would
            // coerce it again anyway, and the cast unboxes the object that the static callback
            // returns.
            ScaleValue = (double)OnCoerceScaleValue(this, factor);
        }
    }
}
