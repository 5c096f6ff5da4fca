/*
 * Sends show, hide and kill requests to the PipeUI endpoint over a named pipe, using one static
 * proxy that each call checks and recreates if it has faulted.
 */
using System.ServiceModel;
using System.Runtime;
using System.IO.Pipes;

namespace SureCheck.WcfService
{
    public class UIClient
    {

        #region Instance
        /// <summary>
        /// Built once at type initialization and shared by every call to this class.
        /// </summary>
        private static ChannelFactory<IUIService> pipeFactory = new ChannelFactory<IUIService>(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/PipeUI"));
        private static IUIService pipeProxy = pipeFactory.CreateChannel();
        private static IUIService PipeProxy => WcfService.Renewed(ref pipeProxy, pipeFactory);
        #endregion

        #region Public Methods
        public static void ShowUI()
        {
            PipeProxy.ShowUI();
        }

        public static void HideUI()
        {
            PipeProxy.HideUI();
        }

        public static void Kill()
        {
            PipeProxy.Kill();
        }
        #endregion
    }
}
