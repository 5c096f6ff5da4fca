// SKELETON: to be written (issue 6)
using System;
using System.Collections.Generic;
using ToolFrameworkPackage;
namespace HP.OCF.StateData
{
    public class StateDataHandler
    {
        public StateDataHandler(string sessionId, bool enableStateData, bool verboseMode, string source, string countryCode, string languageCode, string version, string context) { }
        public bool ShowAgreementDialog(string applicationName) { throw new NotImplementedException(); }
        public void AddAction(int actionIndex, string name, StateData_ActionType type, object data) { }
        public void PostInitialStateData() { }
        public void PostUpdateActionStatus(int actionIndex, StateData_ActionStatus status, object data, int actionPercent, int overallPercent) { }
        public void PostVerboseActionResults(int actionIndex, int overallPercent) { }
        public void PostCondensedActionResults(int actionIndex, StateData_StatusResult result, string message, int overallPercent) { }
        public void PostOverallStatusResult(StateData_StatusResult result, string message, int percent) { }
        public void AddActionResult(int actionIndex, string resultCode, string text, StateData_ResultId resultId, object data) { }
    }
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
    public enum StateData_StatusResult { Success, Fail, CancelledByUser, CompletedWithErrors }
    public enum StateData_ResultId { NotRun, NoIssuesFound, Detected, NotDetected }
    public enum StateData_ActionType { Default }
    public enum StateData_ActionStatus { Running, Completed }
    public class StateDataResultHdd { public string DeviceId { get; set; } public string DriveLetter { get; set; } public string VolumeLabel { get; set; } public string Model { get; set; } }
    public class DSTData { public string TestName { get; set; } public int DeviceCount { get; set; } public List<StateDataResultHdd> AvailableHdds { get; set; } }
    public class WinDSTMetaDataModel { public string TestName { get; set; } public List<Hdd> AvailableHdds { get; set; } }
    public class Hdd { public string DeviceId { get; set; } public string DriveLetter { get; set; } public string VolumeLabel { get; set; } public string Model { get; set; } }
    public class BatteryMetaDataModel { public string TestName { get; set; } public int DeviceCount { get; set; } public int DevicesSupported { get; set; } public bool IsTestPassed { get; set; } public string Primary_TestresultString { get; set; } public string Primary_Status { get; set; } public string Second_TestresultString { get; set; } public string Second_Status { get; set; } public string Third_TestresultString { get; set; } public string Third_Status { get; set; } }
    public class BatteryData { public string TestName { get; set; } public int DeviceCount { get; set; } public int DevicesSupported { get; set; } public bool IsTestPassed { get; set; } public string Primary_TestresultString { get; set; } public string Primary_Status { get; set; } public string Second_TestresultString { get; set; } public string Second_Status { get; set; } public string Third_TestresultString { get; set; } public string Third_Status { get; set; } }
    public class CpuStressResultMetaDataModel { public string TestName { get; set; } public bool IsCancelled { get; set; } public uint ToolError { get; set; } }
    public class CPUData { public string TestName { get; set; } public bool IsCancelled { get; set; } public uint ToolError { get; set; } }
    public class CdmNetDiagMetadataModel { public string TestName { get; set; } public bool IsCancelled { get; set; } public uint ToolError { get; set; } }
    public class NetData { public string TestName { get; set; } public bool IsCancelled { get; set; } public uint ToolError { get; set; } }
    public class DiskReadMetaDataModel { public string TestName { get; set; } public bool IsCancelled { get; set; } public uint ToolError { get; set; } public int DriveIndex { get; set; } }
    public class DiskReadData { public string TestName { get; set; } public bool IsCancelled { get; set; } public uint ToolError { get; set; } public int DriveIndex { get; set; } }
    public class CdmVideoDiagMetadataModel { public string TestName { get; set; } public bool IsCancelled { get; set; } public uint ToolError { get; set; } }
    public class CdmVideoDiagData { public string TestName { get; set; } public bool IsCancelled { get; set; } public uint ToolError { get; set; } }
    public class ACPowerResultMetadataModel { public string ACAdapterStatus { get; set; } public ACPowerEventArgsModel ACPowerState { get; set; } }
    public class AcAdapterData { public string ACAdapterStatus { get; set; } public ACPowerEventArgsModel ACPowerState { get; set; } }
    public class ACPowerEventArgsModel { public bool IsCancelled { get; set; } public bool IsConnected { get; set; } public int TriedAttempts { get; set; } public int MaximumAttempts { get; set; } }
}
