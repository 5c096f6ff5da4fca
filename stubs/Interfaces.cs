// Stand-in for the maker's outside "Interfaces" package: the contracts between the program, its
// tool framework and its tools, with only the members that the program calls.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ToolFrameworkPackage;

namespace Interfaces
{
    public interface IUserInterface
    {
    }

    public interface ILocalizer
    {
        string GetLocalizedString(string key);
    }

    public interface IWindowProperty
    {
        double Top { get; }
        double Left { get; }
        double ActualHeight { get; }
        double ActualWidth { get; }
        System.Windows.FlowDirection FlowDirection { get; }
    }

    public interface IMainWindow
    {
        void ShowUI();
        void HideUI();
        void ShutdownApplication();
    }

    public interface IToolFramework
    {
        IPlatform Platform { get; }
        ToolLoader ToolLoader { get; }
        IHistory History { get; }
    }

    public interface ITool
    {
        Guid Id { get; }
        string ToolName { get; }
        bool StageRecommended { get; set; }
        Roles Roles { get; }

        /// <summary>Runs the tool once per instance it was given, one result each.</summary>
        IEnumerable<ITestResult> Run(CancellationToken cancellationToken);
    }

    public interface IToolGroup2
    {
        string InvariantName { get; }
        bool IsView { get; }
        IEnumerable<ITool> Tools { get; }
    }

    public interface IDirector
    {
        IEnumerable<ITool> Tools { get; }
    }

    public interface ISureCheckDirector
    {
    }

    public interface ILocalizeContext
    {
        string Language { get; }
    }

    public interface ITestResult
    {
        string ToolName { get; }
        Guid Id { get; }
        string ToolVersion { get; }
        DateTime StartTime { get; }
        DateTime EndTime { get; }
        State ExecutionState { get; }
        string LogData { get; }
        string Instance { get; }
        dynamic MetaData { get; }
    }

    public interface ISessionContext
    {
        string SessionId { get; }
        int LaunchPoint { get; }
    }

    public interface IHistory
    {
        IEnumerable<HistoryRecord> Records { get; }
        IEnumerable<HistoryRecord> GetRecords(DateTime start, DateTime end);
        void LogReading(IEnumerable<ITestResult> results, ISessionContext session = null);
    }

    public interface ILoadableToolManager
    {
        Task RegisterDiscoveryTool(string itemType, ILoadableTool tool);
    }

    public interface ILoadableTool
    {
        string ItemType { get; }
    }

    public enum TextFlowDirection
    {
        LeftToRight,
        RightToLeft
    }
}
