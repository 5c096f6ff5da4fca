using System.Windows;

namespace WelroLia
{
    /// <summary>
    /// Interaction logic for OfficeStyleWindow.xaml
    /// </summary>
    public partial class OfficeStyleWindow : ResourceDictionary
    {
        /// <summary>
        /// InitializeComponent is not called; the dictionary's XAML declares no resources.
        /// </summary>
        public OfficeStyleWindow()
        {
        }
    }
}
