// Stand-in for the maker's outside OCF state-data package: it keeps the state of an OCF run and
// writes it where the OCF caller reads it, asks the user's consent, and holds the result models
// that the run fills from each tool's history metadata.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ToolFrameworkPackage;

namespace HP.OCF.StateData
{
    /// <summary>
    /// Keeps the state of one OCF run: the caller's session, source, context, country and
    /// language, the program's version, each action with its status, percent, result and result
    /// lines, and the overall result. Actions are known by index; registering an index again
    /// replaces that action, and a post for an index never registered adds it. When state data is
    /// enabled, every Post… rewrites the whole state as JSON to "&lt;session id&gt;.json" under the
    /// platform's AppDataPath; otherwise nothing is written.
    /// </summary>
    public class StateDataHandler
    {
        private readonly bool enableStateData;
        private readonly string path;
        private readonly RunState state;

        public StateDataHandler(string sessionId, bool enableStateData, bool verboseMode, string source, string countryCode, string languageCode, string version, string context)
        {
            this.enableStateData = enableStateData;
            path = Path.Combine(SystemInfo.Instance.Platform.AppDataPath, sessionId + ".json");
            state = new RunState
            {
                SessionId = sessionId,
                Source = source,
                Context = context,
                CountryCode = countryCode,
                LanguageCode = languageCode,
                Version = version,
                VerboseMode = verboseMode
            };
        }

        /// <summary>
        /// Asks Yes or No in a message box titled with the application's name; true for Yes.
        /// </summary>
        public bool ShowAgreementDialog(string applicationName)
        {
            string text = applicationName + " is about to run diagnostics on this computer. Do you want to continue?";
            return MessageBox.Show(text, applicationName, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        public void AddAction(int actionIndex, string name, StateData_ActionType type, object data)
        {
            state.Actions[actionIndex] = new ActionState { Index = actionIndex, Name = name, Type = type, Data = data };
        }

        public void AddActionResult(int actionIndex, string resultCode, string text, StateData_ResultId resultId, object data)
        {
            GetAction(actionIndex).Results.Add(new ActionResult { ResultCode = resultCode, Text = text, ResultId = resultId, Data = data });
        }

        /// <summary>
        /// Writes the registered actions before any of them has run.
        /// </summary>
        public void PostInitialStateData()
        {
            Write();
        }

        public void PostUpdateActionStatus(int actionIndex, StateData_ActionStatus status, object data, int actionPercent, int overallPercent)
        {
            ActionState action = GetAction(actionIndex);
            action.Status = status;
            action.StatusData = data;
            action.Percent = actionPercent;
            state.Percent = overallPercent;
            Write();
        }

        /// <summary>
        /// Posts the action with the result lines added to it.
        /// </summary>
        public void PostVerboseActionResults(int actionIndex, int overallPercent)
        {
            GetAction(actionIndex);
            state.Percent = overallPercent;
            Write();
        }

        /// <summary>
        /// Posts one result, with an optional message, for the action.
        /// </summary>
        public void PostCondensedActionResults(int actionIndex, StateData_StatusResult result, string message, int overallPercent)
        {
            ActionState action = GetAction(actionIndex);
            action.Result = result;
            action.Message = message;
            state.Percent = overallPercent;
            Write();
        }

        public void PostOverallStatusResult(StateData_StatusResult result, string message, int percent)
        {
            state.Result = result;
            state.Message = message;
            state.Percent = percent;
            Write();
        }

        private ActionState GetAction(int actionIndex)
        {
            if (!state.Actions.ContainsKey(actionIndex))
            {
                AddAction(actionIndex, null, StateData_ActionType.Default, null);
            }
            return state.Actions[actionIndex];
        }

        private void Write()
        {
            if (!enableStateData)
            {
                return;
            }

            var settings = new JsonSerializerSettings { Formatting = Formatting.Indented, NullValueHandling = NullValueHandling.Ignore };
            settings.Converters.Add(new StringEnumConverter());
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(state, settings));
        }

        /// <summary>
        /// The whole state as written; Actions is ordered by index.
        /// </summary>
        private class RunState
        {
            public string SessionId { get; set; }
            public string Source { get; set; }
            public string Context { get; set; }
            public string CountryCode { get; set; }
            public string LanguageCode { get; set; }
            public string Version { get; set; }
            public bool VerboseMode { get; set; }
            [JsonIgnore]
            public SortedDictionary<int, ActionState> Actions { get; } = new SortedDictionary<int, ActionState>();
            [JsonProperty("Actions")]
            public IEnumerable<ActionState> ActionList => Actions.Values;
            public int Percent { get; set; }
            public StateData_StatusResult? Result { get; set; }
            public string Message { get; set; }
        }

        private class ActionState
        {
            public int Index { get; set; }
            public string Name { get; set; }
            public StateData_ActionType Type { get; set; }
            public object Data { get; set; }
            public StateData_ActionStatus? Status { get; set; }
            public object StatusData { get; set; }
            public int Percent { get; set; }
            public StateData_StatusResult? Result { get; set; }
            public string Message { get; set; }
            public List<ActionResult> Results { get; } = new List<ActionResult>();
        }

        private class ActionResult
        {
            public string ResultCode { get; set; }
            public string Text { get; set; }
            public StateData_ResultId ResultId { get; set; }
            public object Data { get; set; }
        }
    }

    /// <summary>
    /// One tool's result as the OCF run reads it from the session and the history: the record's
    /// fields and at most one typed block parsed from its metadata, or the raw metadata text.
    /// </summary>
    public class StateDataResult
    {
        public DSTData DSTData { get; set; }
        public BatteryData BatteryData { get; set; }
        public CPUData CPUData { get; set; }
        public NetData NetData { get; set; }
        public DiskReadData DiskReadData { get; set; }
        public CdmVideoDiagData CdmVideoDiagData { get; set; }
        public AcAdapterData AcAdapterData { get; set; }
        public string ToolName { get; set; }
        public List<string> Instances { get; set; }
        public Guid Id { get; set; }
        public string ToolVersion { get; set; }
        public State Result { get; set; }
        public string FormattedResult { get; set; }
        public string ResultCode { get; set; }
        public string ResultType { get; set; }
        public string ErrorCode { get; set; }
        public string FailureId { get; set; }
        public string MetaData { get; set; }
    }

    public enum StateData_StatusResult
    {
        Success,
        Fail,
        CancelledByUser,
        CompletedWithErrors
    }

    public enum StateData_ResultId
    {
        NotRun,
        NoIssuesFound,
        Detected,
        NotDetected
    }

    public enum StateData_ActionType
    {
        Default
    }

    public enum StateData_ActionStatus
    {
        Running,
        Completed
    }

    public class StateDataResultHdd
    {
        public string DeviceId { get; set; }
        public string DriveLetter { get; set; }
        public string VolumeLabel { get; set; }
        public string Model { get; set; }
    }

    public class DSTData
    {
        public string TestName { get; set; }
        public int DeviceCount { get; set; }
        public List<StateDataResultHdd> AvailableHdds { get; set; }
    }

    /// <summary>
    /// Read from the metadata of a WelroLia.WinDSTMetaData.
    /// </summary>
    public class WinDSTMetaDataModel
    {
        public string TestName { get; set; }
        public List<Hdd> AvailableHdds { get; set; }
    }

    public class Hdd
    {
        public string DeviceId { get; set; }
        public string DriveLetter { get; set; }
        public string VolumeLabel { get; set; }
        public string Model { get; set; }
    }

    /// <summary>
    /// Read from the metadata of a WelroLia.BatteryMetaData.
    /// </summary>
    public class BatteryMetaDataModel
    {
        public string TestName { get; set; }
        public int DeviceCount { get; set; }
        public int DevicesSupported { get; set; }
        public bool IsTestPassed { get; set; }
        public string Primary_TestresultString { get; set; }
        public string Primary_Status { get; set; }
        public string Second_TestresultString { get; set; }
        public string Second_Status { get; set; }
        public string Third_TestresultString { get; set; }
        public string Third_Status { get; set; }
    }

    public class BatteryData : BatteryMetaDataModel
    {
    }

    /// <summary>
    /// Read from the metadata of a WelroLia.CpuStressResultMetaData.
    /// </summary>
    public class CpuStressResultMetaDataModel
    {
        public string TestName { get; set; }
        public bool IsCancelled { get; set; }
        public uint ToolError { get; set; }
    }

    public class CPUData : CpuStressResultMetaDataModel
    {
    }

    /// <summary>
    /// Read from the metadata of a WelroLia.CdmNetDiagMetadata.
    /// </summary>
    public class CdmNetDiagMetadataModel
    {
        public string TestName { get; set; }
        public bool IsCancelled { get; set; }
        public uint ToolError { get; set; }
    }

    public class NetData : CdmNetDiagMetadataModel
    {
    }

    /// <summary>
    /// Read from the metadata of a WelroLia.DiskReadMetaData.
    /// </summary>
    public class DiskReadMetaDataModel
    {
        public string TestName { get; set; }
        public bool IsCancelled { get; set; }
        public uint ToolError { get; set; }
        public int DriveIndex { get; set; }
    }

    public class DiskReadData : DiskReadMetaDataModel
    {
    }

    /// <summary>
    /// Read from the metadata of a WelroLia.CdmVideoDiagMetadata.
    /// </summary>
    public class CdmVideoDiagMetadataModel
    {
        public string TestName { get; set; }
        public bool IsCancelled { get; set; }
        public uint ToolError { get; set; }
    }

    public class CdmVideoDiagData : CdmVideoDiagMetadataModel
    {
    }

    /// <summary>
    /// Read from the metadata of a WelroLia.ACPowerResultMetadata.
    /// </summary>
    public class ACPowerResultMetadataModel
    {
        public string ACAdapterStatus { get; set; }
        public ACPowerEventArgsModel ACPowerState { get; set; }
    }

    public class AcAdapterData : ACPowerResultMetadataModel
    {
    }

    public class ACPowerEventArgsModel
    {
        public bool IsCancelled { get; set; }
        public bool IsConnected { get; set; }
        public int TriedAttempts { get; set; }
        public int MaximumAttempts { get; set; }
    }
}
