namespace SureCheck.WcfService
{
    #region

    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;

    using Newtonsoft.Json;

    using SureCheck.Models;

    using ToolFrameworkPackage;

    #endregion

    /// <summary>
    /// Definition of Framework Service interface contract for WCF
    /// </summary>
    [ServiceContract]
    public interface IFrameworkService
    {
        /// <summary>
        /// Gets string enumerable sequence containing supported test names.
        /// </summary>
        /// <returns>
        /// Enumerable sequence of the supported tests.
        /// </returns>
        [OperationContract]
        IEnumerable<string> GetSupportedTests();

        /// <summary>
        /// Gets string representing the history of framework activity after and including the startTime.
        /// </summary>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <returns>
        /// The json history as string.
        /// </returns>
        [OperationContract]
        string GetHistory(string startTime);
    }

    /// <summary>
    /// Definition of Sessions Service interface contract for WCF
    /// </summary>
    [ServiceContract]
    public interface ISessionsService
    {
        /// <summary>
        /// Gets a collection of all sessions within the framework service.
        /// </summary>
        /// <returns>
        /// Enumerable sequence of the sessions.
        /// </returns>
        [OperationContract]
        IEnumerable<SessionModel> GetSessions();

        /// <summary>
        /// Gets a session by session id.
        /// </summary>
        /// <param name="id">
        ///     The id for the requested session.
        /// </param>
        /// <returns>
        /// The <see cref="SessionModel"/>.
        /// </returns>
        [OperationContract]
        SessionModel Get(string id);

        /// <summary>
        /// Posts tests to be executed by the framework in a new session.
        /// </summary>
        /// <param name="tests">
        /// Enumerable sequence of tests to be executed.
        /// </param>
        /// <param name="sessionId">
        /// The session id.
        /// </param>
        /// <param name="launchPoint">
        /// The LaunchPoint of the calling application
        /// <code>
        ///     "customer" = 0,
        ///     "ce" = 1
        /// </code>
        /// </param>
        /// <returns>
        /// The <see cref="SessionModel"/>.
        /// </returns>
        [OperationContract]
        SessionModel Post(
            IEnumerable<ToolStatus> tests,
            string sessionId = null,
            int launchPoint = (int)SureCheck_LaunchPoint.Customer);
    }

    /// <summary>
    /// UI Service Interface -- Contains methods for manipulating the UI of Framework.
    /// </summary>
    [ServiceContract]
    public interface IUIService
    {
        /// <summary>
        /// Shows the UI
        /// </summary>
        [OperationContract]
        void ShowUI();

        /// <summary>
        /// Hides the UI
        /// </summary>
        [OperationContract]
        void HideUI();

        /// <summary>
        /// Kills the UI
        /// </summary>
        [OperationContract]
        void Kill();
    }
}
