using Interfaces;
using Newtonsoft.Json.Converters;

namespace SureCheck.WcfService.ContextData
{
    /// <summary>
    /// The session a result was run in, as PipeServerSessions hands it to the history.
    /// </summary>
    public class SessionContext : ISessionContext
    {
        public string SessionId { get; set; }
        public int LaunchPoint { get; set; }

        /// <summary>
        /// Reads a stored ISessionContext back as a SessionContext.
        /// </summary>
        public class Converter : CustomCreationConverter<ISessionContext>
        {
            public override ISessionContext Create(System.Type objectType) => new SessionContext();
        }
    }
}
