// SKELETON: to be written (issue 7)
using System.Windows;
using Interfaces;
using ToolFrameworkPackage;
namespace WelroLia
{
    public class MainWindow : Window, IMainWindow, IWindowProperty
    {
        public void RegisterFramework(ToolFramework framework, UserInterface userInterface, Director director, Settings settings) { }
        public void ShowUI() { }
        public void HideUI() { }
        public void ShutdownApplication() { }
    }
}
