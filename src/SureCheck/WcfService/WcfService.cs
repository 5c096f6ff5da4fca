using Newtonsoft.Json;
using SureCheck.Models;
using System;
using System.Threading.Tasks;
using ToolFrameworkPackage;
using SureCheckServer.Packets;
using Interfaces;
using System.ServiceModel;
using System.ServiceModel.Web;
using SureCheckServer;

namespace SureCheck.WcfService
{
    public class WcfService
    {
        /// <summary>
        /// Extra attempts after the first: with 1, each service is opened at most twice before its
        /// loop gives up.
        /// </summary>
        private const int numberOfRetries = 1;
        private static ServiceHost frameworkHost;
        private static ServiceHost sessionsHost;
        private static ServiceHost uiHost;

        #region Public Methods
        /// <summary>
        /// The hosts open in this order, and each loop ends, by success or by giving up, before the
        /// next begins.
        /// </summary>
        public static void Start()
        {
            TryStartFrameworkService();
            TryStartSessionsService();
            TryStartUIService();
        }

        /// <summary>
        /// Expects Start to have run first; the host fields are null until then. A faulted host
        /// throws on Close, so it is aborted instead and the hosts after it still close.
        /// </summary>
        public static void Stop()
        {
            if (frameworkHost.State == CommunicationState.Faulted)
                frameworkHost.Abort();
            else
                frameworkHost.Close();
            if (sessionsHost.State == CommunicationState.Faulted)
                sessionsHost.Abort();
            else
                sessionsHost.Close();
            if (uiHost.State == CommunicationState.Faulted)
                uiHost.Abort();
            else
                uiHost.Close();
        }

        /// <summary>
        /// A client's channel that has faulted fails every later call, so it is aborted and a new
        /// one from the client's factory takes its place.
        /// </summary>
        internal static T Renewed<T>(ref T proxy, ChannelFactory<T> factory)
        {
            // The contract type T says nothing about channel state, but channels made by
            // ChannelFactory also implement ICommunicationObject, which this cast relies on.
            if (((ICommunicationObject)proxy).State == CommunicationState.Faulted)
            {
                ((ICommunicationObject)proxy).Abort();
                // Assigning through ref stores the new channel in the caller's static field, so
                // later calls reuse it rather than renewing again.
                proxy = factory.CreateChannel();
            }
            return proxy;
        }
        #endregion

        #region Private Methods
        private static void TryStartFrameworkService()
        {
            // With numberOfRetries at 1, a first failure leaves numberOfTries at 1, and 1 <= 1
            // loops again; a second failure makes it 2, so the loop breaks with the service
            // unopened.
            int numberOfTries = 0;
            while (true)
            {
                try
                {
                    numberOfTries++;
                    StartFrameworkService(); 
                    break;
                }
                catch
                {
                    // A host whose Open threw is aborted, so no faulted host is left behind.
                    frameworkHost?.Abort();
                    // The wait runs after every failure, including the last, so a service that
                    // fails both attempts delays Start by about four seconds.
                    Task.Delay(2000).Wait();
                    if (numberOfTries <= numberOfRetries)
                        continue;
                    else
                        break;
                }
            }
        }

        private static void TryStartUIService()
        {
            int numberOfTries = 0;
            while (true)
            {
                try
                {
                    numberOfTries++;
                    StartUIService(); 
                    break;
                }
                catch
                {
                    // Same two-attempt loop as the framework service, aborting the UI host left by
                    // the failed attempt before waiting.
                    uiHost?.Abort();
                    Task.Delay(2000).Wait();
                    if (numberOfTries <= numberOfRetries)
                        continue;
                    else
                        break;
                }
            }
        }

        private static void TryStartSessionsService()
        {
            int numberOfTries = 0;
            while (true)
            {
                try
                {
                    numberOfTries++;
                    StartSessionsService();
                    break;
                }
                catch
                {
                    sessionsHost?.Abort();
                    Task.Delay(2000).Wait();
                    if (numberOfTries <= numberOfRetries)
                        continue;
                    else
                        break;
                }
            }
        }

        private static void StartFrameworkService()
        {
            frameworkHost = new ServiceHost(typeof(FrameworkService), new Uri("net.pipe://localhost"));
            frameworkHost.AddServiceEndpoint(typeof(IFrameworkService),
                                        new NetNamedPipeBinding(),
                                        "PipeFramework");
            frameworkHost.Open();
        }

        private static void StartSessionsService()
        {
            sessionsHost = new ServiceHost(typeof(SessionsService), new Uri("net.pipe://localhost"));
            sessionsHost.AddServiceEndpoint(typeof(ISessionsService),
                                        new NetNamedPipeBinding(),
                                        "PipeSessions");
            sessionsHost.Open();
        }
        private static void SetDebug(ServiceHost host)
        {
            // An existing debug behavior on the host is reused; otherwise a new one is added.
            // Either way, exception details end up included in faults.
            var debug = host.Description.Behaviors.Find<System.ServiceModel.Description.ServiceDebugBehavior>();
            if (debug == null)
            {
                host.Description.Behaviors.Add(
                    new System.ServiceModel.Description.ServiceDebugBehavior {
                        IncludeExceptionDetailInFaults = true
                    });
            }
            else
            {
                if (debug.IncludeExceptionDetailInFaults == false)
                {
                    debug.IncludeExceptionDetailInFaults = true;
                }
            }
        }
        private static void StartUIService()
        {
            uiHost = new ServiceHost(typeof(UIService), new Uri("net.pipe://localhost"));
            uiHost.AddServiceEndpoint(typeof(IUIService),
                                        new NetNamedPipeBinding(),
                                        "PipeUI");
            uiHost.Open();
        }
        #endregion
    }
}
