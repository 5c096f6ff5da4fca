/*
 * Static client for a framework service on a local named pipe. One ChannelFactory and one channel
 * are shared by all calls, and each call goes through PipeProxy, which hands them to
 * WcfService.Renewed first. GetHistory sends its start time as UTC text and turns the JSON reply
 * into records with Newtonsoft.Json.
 */
using ToolFrameworkPackage;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ServiceModel;


namespace SureCheck.WcfService
{
    public class FrameworkClient
    {
        static ChannelFactory<IFrameworkService> pipeFactory =
       new ChannelFactory<IFrameworkService>(
       new NetNamedPipeBinding(),
       new EndpointAddress(
       "net.pipe://localhost/PipeFramework"));

        static IFrameworkService pipeProxy = pipeFactory.CreateChannel();
        /// <summary>
        /// pipeProxy is passed by ref, so the stored channel is whatever Renewed leaves in it.
        /// </summary>
        static IFrameworkService PipeProxy => WcfService.Renewed(ref pipeProxy, pipeFactory);

        /// <summary>Get supported tests</summary>
        /// <returns>test names</returns>
        public static IEnumerable<string> GetSupportedTests()
        {
            // There is no catch here, so pipe failures reach the caller.
            return PipeProxy.GetSupportedTests();
        }

        /// <summary>Get history</summary>
        /// <param name="startTime">Time that query return records from. Offset is from GMT.</param>
        /// <returns>Records</returns>
        public static IEnumerable<HistoryRecord2> GetHistory(DateTime startTime)
        {
            try
            {
                // Pass a UTC DateTime string as an argument, keep milliseconds

                // Example: 2017-10-24T13:55:36.234Z

                string startTimeString = startTime.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
                // For example, a local 15:55:36.234 at UTC+2 is sent as 13:55:36.234Z on the same
                // date.
                string recordsJson = PipeProxy.GetHistory(startTimeString);
                return FromJson<IEnumerable<HistoryRecord2>>(recordsJson);
            }
            catch
            {  }

            // Any pipe or JSON failure ends here, so callers must handle null.
            return null;
        }

        private static T FromJson<T>(string json) 
        { 
            return JsonConvert.DeserializeObject<T>(json); 
        }
    }
}
