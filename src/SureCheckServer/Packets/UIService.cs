/*
 * Serves requests to show, hide or end the user interface by passing them to a PipeServerUI built
 * from the application's window and user interface.
 */
using Interfaces;
using System.ServiceModel;
using SureCheck.WcfService;
using System.Windows;
using WelroLia;

namespace SureCheckServer.Packets
{
    public class UIService : IUIService
    {
        private PipeServerUI service;

        public UIService()
        {
            service = new PipeServerUI(SureCheck.App.window, SureCheck.App.userInterface);
        }

        public void ShowUI()
        {
            service.ShowUI();
        }

        public void HideUI()
        {
            service.HideUI();
        }

        public void Kill()
        {
            service.Kill();
        }
    }
}
