using Interfaces;

namespace SureCheckServer.Packets
{
    /// <summary>
    /// The UI pipe's requests, carried out by the main window.
    /// </summary>
    public class PipeServerUI
    {
        private readonly IMainWindow window;

        public PipeServerUI(IMainWindow window, IUserInterface userInterface)
        {
            this.window = window;
        }

        public void ShowUI()
        {
            window.ShowUI();
        }

        public void HideUI()
        {
            window.HideUI();
        }

        /// <summary>
        /// Ends the application that hosts the window.
        /// </summary>
        public void Kill()
        {
            window.ShutdownApplication();
        }
    }
}
