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

        /// <summary>
        /// A faulted channel fails every later call, so it is aborted and a new one takes its place.
        /// </summary>
        private static IUIService PipeProxy
        {
            get
            {
                if (((ICommunicationObject)pipeProxy).State == CommunicationState.Faulted)
                {
                    ((ICommunicationObject)pipeProxy).Abort();
                    pipeProxy = pipeFactory.CreateChannel();
                }
                return pipeProxy;
            }
        }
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
