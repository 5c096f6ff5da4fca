using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using ToolFrameworkPackage;


namespace WelroLia
{
	/// <summary>
	/// Interaction logic for TraceWindow.xaml
	/// </summary>
	public partial class TraceWindow : Window
	{
        /// 
        /// The window. Save a copy because sometimes get statics give a null reference
        /// 
        private static Window window;

        /// <summary>
        /// Can be set before any window exists; the constructor applies the stored direction.
        /// </summary>
        static FlowDirection TextFlowDirection { get; set; }
        public static void SetFlowDirection(FlowDirection direction)
        {
            TextFlowDirection = direction;

            if (window != null)
                window.FlowDirection = TextFlowDirection;
        }

        public IPlatform Platform { get; set; }

        public TraceWindow()
		{
			InitializeComponent();

            // Only the most recently constructed window receives later SetFlowDirection calls.
            window = this;

            this.FlowDirection = TextFlowDirection;
        }
		public void AppendMessage(ITraceData message)
		{
		}
	}
}
