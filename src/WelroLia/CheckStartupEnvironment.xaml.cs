/*
 * A WPF window that tells the user a startup check failed, showing a title, a description and an
 * exit button. Its text is picked from the check type or from given localization keys and bound as
 * an anonymous DataContext once the window loads. A static field remembers the most recently built
 * window, so SetFlowDirection can restyle it and later windows pick up the stored direction when
 * they are constructed. The window size and the ScaleValue property follow the primary screen
 * width each time the main grid changes size.
 */
using System;
using System.Windows;
using Interfaces;
using System.ComponentModel;


namespace WelroLia
{
    /// <summary>
    /// Interaction logic for CheckStartupEnvironment.xaml
    /// </summary>
    public partial class CheckStartupEnvironment : Window
    {
        public CheckStartupEnvironment(ILocalizer localizer, string typeOfCheck)
        {
            // The text is set in the Loaded handler, so the localizer is called when the window
            // loads rather than in the constructor; the handler is attached before
            // InitializeComponent.
            Loaded += (sender, e) =>
            {
                string exitButtonContent = localizer.GetLocalizedString("Exit");
                switch (typeOfCheck)
                {
                    case StartupEnvironment.SystemSupportCheck:
                        this.DataContext = new
                        {
                            Title = localizer.GetLocalizedString("SystemSupportCheckTitle"),
                            Description = localizer.GetLocalizedString("SystemSupportCheckDesc"),
                            ButtonContent = exitButtonContent
                        };
                        break;
                    case StartupEnvironment.IeCheck:
                        this.DataContext = new
                        {
                            Title = localizer.GetLocalizedString("ErrorMsg"),
                            Description = localizer.GetLocalizedString("IEVerCheckDesc"),
                            ButtonContent = exitButtonContent
                        };
                        break;
                    // This case uses fixed English text instead of localizer keys, so it reads the
                    // same in every language.
                    case StartupEnvironment.LibUvTampered:
                        this.DataContext = new
                        {
                            Title = "PC Harwdare Diagnostics Windows",
                            Description = "This application cannot run.",
                            ButtonContent = exitButtonContent
                        };
                        break;
                    // Any other typeOfCheck value, including null, falls through to the
                    // administrator check text.
                    default:
                        this.DataContext = new
                        {
                            Title = localizer.GetLocalizedString("AdminCheckTitle"),
                            Description = localizer.GetLocalizedString("AdminCheckDesc"),
                            ButtonContent = exitButtonContent
                        };
                        break;
                }
            };

            InitializeComponent();
            // Only the most recently constructed instance is kept here, so SetFlowDirection
            // updates that one window alone.
            window = this;
            FlowDirection = TextFlowDirection;
        }

        /// <summary>
        /// Here title and description are localization keys, not display text; they are looked up
        /// when the window loads.
        /// </summary>
        public CheckStartupEnvironment(ILocalizer localizer, string title, string description)
        {
            Loaded += (sender, e) =>
            {
                string exitButtonContent = localizer.GetLocalizedString("Exit");

                        this.DataContext = new
                        {
                            Title = localizer.GetLocalizedString(title),
                            Description = localizer.GetLocalizedString(description),
                            ButtonContent = exitButtonContent
                        };


            };

            InitializeComponent();
            window = this;
            FlowDirection = TextFlowDirection;
        }

        /// <summary>
        /// The window is hidden rather than closed, so the instance stays alive.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        private static Window window;

        /// <summary>
        /// Defaults to left-to-right; a direction set before construction is applied to each new
        /// window.
        /// </summary>
        private static FlowDirection TextFlowDirection { get; set; } = FlowDirection.LeftToRight;

        public static void SetFlowDirection(FlowDirection direction)
        {
            TextFlowDirection = direction;
            if (window != null)
                window.FlowDirection = TextFlowDirection;
        }

        private void checkstartupenvironment_Closing(object sender, CancelEventArgs e)
        {
            Hide();
        }


        #region ScaleValue Dependency Property
        public static readonly DependencyProperty ScaleValueProperty
            = DependencyProperty.Register("ScaleValue", typeof(double), typeof(CheckStartupEnvironment),
                new UIPropertyMetadata(1.0, new PropertyChangedCallback(OnScaleValueChanged),
                    new CoerceValueCallback(OnCoerceScaleValue)));

        /// <summary>
        /// Forwards coercion to the virtual instance method so subclasses can override it; objects
        /// of other types get the value back unchanged.
        /// </summary>
        private static object OnCoerceScaleValue(DependencyObject o, object value)
        {
            CheckStartupEnvironment checkStartupEnvironment = o as CheckStartupEnvironment;
            if (checkStartupEnvironment != null)
                return checkStartupEnvironment.OnCoerceScaleValue((double)value);
            else return value;
        }
        
        private static void OnScaleValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CheckStartupEnvironment checkStartupEnvironment = o as CheckStartupEnvironment;
            if (checkStartupEnvironment != null)
                checkStartupEnvironment.OnScaleValueChanged((double)e.OldValue, (double)e.NewValue);
        }

        /// <summary>
        /// NaN becomes 1.0, and anything below 0.1 is raised to 0.1: 0.05 gives 0.1, while 3 stays
        /// 3.
        /// </summary>
        protected virtual double OnCoerceScaleValue(double value)
        {
            if (double.IsNaN(value))
                return 1.0f;

            return Math.Max(0.1, value);
        }

        /// <summary>
        /// Left empty as a hook that subclasses can override to react to scale changes.
        /// </summary>
        protected virtual void OnScaleValueChanged(double oldValue, double newValue)
        {

        }

        public double ScaleValue
        {
            get
            {
                return (double)GetValue(ScaleValueProperty);
            }
            set
            {
                SetValue(ScaleValueProperty, value);
            }
        }
        #endregion

        private const double BASE_WINDOW_WIDTH = 350;
        private const double BASE_WINDOW_HEIGHT = 180;

        private void MainGrid_SizeChanged(object sender, EventArgs e)
        {

            CalculateScale();
        }

        /// <summary>
        /// The scale steps by screen width: 1920 gives 1 (350x180), 2560 gives 2 (700x360), 3840
        /// gives 3 and 5120 gives 4.
        /// </summary>
        private void CalculateScale()
        {
            double screenWidth = SystemParameters.PrimaryScreenWidth;
            double scaleValue = 1;

            if (screenWidth >= 2560 && screenWidth < 3440)
            {
                scaleValue = 2;
            }
            else if (screenWidth >= 3440 && screenWidth < 4096)
            {
                scaleValue = 3;
            }
            else if (screenWidth >= 4096)
            {
                scaleValue = 4;
            }
            
            this.Height = BASE_WINDOW_HEIGHT * scaleValue;
            this.Width = BASE_WINDOW_WIDTH * scaleValue;
            // The value is coerced here explicitly, and SetValue runs the registered coercion
            // callback as well.
            ScaleValue = (double)OnCoerceScaleValue(this, scaleValue);

        }
    }


    /// <summary>
    /// An abstract ILocalizer that leaves the key lookup to subclasses.
    /// </summary>
    public abstract class BaseDirector : ILocalizer
    {
        public abstract string GetLocalizedString(string key);
    }
}
