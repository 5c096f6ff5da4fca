/*
 * Serves framework requests by forwarding them to a PipeServerFramework built from the
 * application's shared static objects. GetSupportedTests blocks until every tool has loaded, and
 * GetHistory returns the history as a JSON string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using Interfaces;
using SureCheck.WcfService;
using ToolFrameworkPackage;
using WelroLia;
using SureCheck.Models;
using Newtonsoft.Json;

namespace SureCheckServer.Packets
{
    public class FrameworkService : IFrameworkService
    {
        private PipeServerFramework service;

        public FrameworkService()
        {
            // ToolFrameworkPackage.SystemInfo.Instance fills both of the last two parameters.
            service = new PipeServerFramework(UserInterface.ToolFramework, Director.Instance, UserInterface.Settings, ToolFrameworkPackage.SystemInfo.Instance, ToolFrameworkPackage.SystemInfo.Instance);
        }

        /// <summary>
        /// Answers once every tool is loaded, so a caller that asks during startup gets them all.
        /// </summary>
        public IEnumerable<string> GetSupportedTests()
        {
            // Wait blocks the calling thread; a request that arrives early is held until loading
            // finishes.
            UserInterface.WaitForAllToolsToBeLoaded().Wait();
            return service.GetSupportedTests();
        }

        public string GetHistory(string startTime)
        {
            return AsJson(service.GetHistory(startTime));
        }

        /// <summary>
        /// Newtonsoft serializes the history object with default settings.
        /// </summary>
        static string AsJson(object o) => JsonConvert.SerializeObject(o);
    }
}
