/*
 * Serves session requests by passing each call unchanged to a PipeServerSessions built over
 * UserInterface.ToolFramework.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using Interfaces;
using SureCheck.Models;
using SureCheck.WcfService;
using ToolFrameworkPackage;
using WelroLia;
using SureCheck.WcfService.ContextData;

namespace SureCheckServer.Packets
{
    public class SessionsService : ISessionsService
    {
        private PipeServerSessions service;

        public SessionsService()
        {
            service = new PipeServerSessions(UserInterface.ToolFramework);
        }

        public IEnumerable<SessionModel> GetSessions() => service.Get();
        public SessionModel Get(string id) => service.Get(id);
        /// <summary>
        /// When the caller leaves them out, a null session id and launch point 0 are passed on as
        /// they are.
        /// </summary>
        public SessionModel Post(IEnumerable<ToolStatus> tests, string sessionId = null, int launchPoint = 0) => service.Post(tests, sessionId, launchPoint);
    }
}
