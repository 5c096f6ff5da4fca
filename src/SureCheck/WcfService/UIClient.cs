using System.ServiceModel;
using System.Runtime;
using System.IO.Pipes;

namespace SureCheck.WcfService
{
    public class UIClient
    {

        #region Instance
        /// <summary>
        /// Resolves to the PipeUI endpoint that WcfService opens; both sides use a default
        /// NetNamedPipeBinding.
        /// </summary>
        private static ChannelFactory<IUIService> pipeFactory = new ChannelFactory<IUIService>(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/PipeUI"));
        private static IUIService pipeProxy = pipeFactory.CreateChannel();
        #endregion

        #region Public Methods
        public static void ShowUI()
        {
            pipeProxy.ShowUI();
        }

        public static void HideUI()
        {
            pipeProxy.HideUI();
        }

        public static void Kill()
        {
            pipeProxy.Kill();
        }
        #endregion
    }
}
