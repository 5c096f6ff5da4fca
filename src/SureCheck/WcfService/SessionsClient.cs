/*
 * Gives the rest of the program static calls for listing, fetching and posting sessions, each
 * forwarded over a named pipe to the PipeSessions endpoint through one shared proxy that is
 * replaced once it has faulted.
 */
using SureCheck.Models;
using ToolFrameworkPackage;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime;
using System.IO.Pipes;

namespace SureCheck.WcfService
{
    public class SessionsClient
    {

        #region Instance
        private static ChannelFactory<ISessionsService> pipeFactory = new ChannelFactory<ISessionsService>(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/PipeSessions"));
        /// <summary>
        /// One proxy, created at type initialization, serves every call until it faults.
        /// </summary>
        private static ISessionsService pipeProxy = pipeFactory.CreateChannel();
        /// <summary>
        /// Every call reads this property, so a faulted channel is aborted and recreated just
        /// before use instead of failing the call.
        /// </summary>
        private static ISessionsService PipeProxy => WcfService.Renewed(ref pipeProxy, pipeFactory);
        #endregion

        #region Public Methods
        public static IEnumerable<SessionModel> Get()
        {
            return PipeProxy.GetSessions(); 
        }

        public static SessionModel Get(string id)
        {
            return PipeProxy.Get(id);
        }

        public static SessionModel Post(IEnumerable<ToolStatus> tests, string sessionId = null, int launchPoint = 0)
        {
            return PipeProxy.Post(tests, sessionId, launchPoint);
        }
        #endregion
    }
}
