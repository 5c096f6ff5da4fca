/*
 * Each property returns one UI string by indexing the shared content table first with the current
 * Localize.Language and then with a fixed key string. No value is cached, so each read does a
 * fresh lookup, and reading a property after the language changes returns the text for the new
 * language. Bindings or code that read these properties always go through that same two-step
 * lookup. The content table and the Localize.Language value are not set here and must both be
 * ready before any property is read.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.TextFormatting;
using Interfaces;
using ToolFrameworkPackage;
using SureCheckServer;
using System.IO.Compression;
using Microsoft.Win32;
using static ToolFrameworkPackage.ToolModel;

namespace WelroLia
{
    public partial class Director : BaseDirector, ISureCheckDirector
    {
        #region Generic UI view.

        public partial class LocalizedContent
        {
            /// <summary>
            /// The key is a string literal that happens to equal the property name. Renaming the
            /// property leaves the lookup unchanged, but changing the literal changes which entry
            /// is read, and the new key must exist in every language's table.
            /// </summary>
            public string AcAdapterIsConnected { get => content[Localize.Language]["AcAdapterIsConnected"]; }

            public string AcAdapterIsNotConnected { get => content[Localize.Language]["AcAdapterIsNotConnected"]; }

            public string ACPowerCheckDesc1 { get => content[Localize.Language]["ACPowerCheckDesc1"]; }

            public string ACPowerCheckDesc2 { get => content[Localize.Language]["ACPowerCheckDesc2"]; }

            public string ACPowerCheckTitle { get => content[Localize.Language]["ACPowerCheckTitle"]; }

            public string AdminCheckDesc { get => content[Localize.Language]["AdminCheckDesc"]; }

            public string AdminCheckTitle { get => content[Localize.Language]["AdminCheckTitle"]; }

            public string ApplicationPurpose { get => content[Localize.Language]["ApplicationPurpose"]; }

            public string Audio { get => content[Localize.Language]["Audio"]; }

            public string BattDescription { get => content[Localize.Language]["BattDescription"]; }

            public string CannotExecuteDiagnostics { get => content[Localize.Language]["CannotExecuteDiagnostics"]; }

            public string Debug { get => content[Localize.Language]["Debug"]; }

            public string DiagnosticsNotRun { get => content[Localize.Language]["DiagnosticsNotRun"]; }

            public string ErrorMsg { get => content[Localize.Language]["ErrorMsg"]; }

            /// <summary>
            /// ExceptionWindow asks its ILocalizer for this same key, "ExceptionWindowTitle", by
            /// string. Changing the key here therefore does not change what that window shows.
            /// </summary>
            public string ExceptionWindowTitle { get => content[Localize.Language]["ExceptionWindowTitle"]; }

            public string Exit { get => content[Localize.Language]["Exit"]; }

            public string ExtendedSystemTests { get => content[Localize.Language]["ExtendedSystemTests"]; }

            public string FailedToExecuteDiagnostics { get => content[Localize.Language]["FailedToExecuteDiagnostics"]; }

            public string FailureId { get => content[Localize.Language]["FailureId"]; }

            public string FastSystemTests { get => content[Localize.Language]["FastSystemTests"]; }

            public string Generic { get => content[Localize.Language]["Generic"]; }

            public string HardDriveSSD { get => content[Localize.Language]["HardDriveSSD"]; }

            public string IEVerCheckDesc { get => content[Localize.Language]["IEVerCheckDesc"]; }

            public string InputDevices { get => content[Localize.Language]["InputDevices"]; }

            /// <summary>
            /// This key keeps its upper-case, underscored form. The lookup is by exact string, so
            /// the casing must match the stored key.
            /// </summary>
            public string LIMITED_USER_1 { get => content[Localize.Language]["LIMITED_USER_1"]; }

            public string MoreInfo { get => content[Localize.Language]["MoreInfo"]; }

            public string Networking { get => content[Localize.Language]["Networking"]; }

            public string Next { get => content[Localize.Language]["Next"]; }

            public string No { get => content[Localize.Language]["No"]; }

            /// <summary>
            /// ExceptionWindow also requests "Ok" by name for its button text.
            /// </summary>
            public string Ok { get => content[Localize.Language]["Ok"]; }

            public string PowerSource { get => content[Localize.Language]["PowerSource"]; }

            public string PrimaryBatteryIsDefective { get => content[Localize.Language]["PrimaryBatteryIsDefective"]; }

            public string PrimaryBatteryIsOK { get => content[Localize.Language]["PrimaryBatteryIsOK"]; }

            public string ProcessorMotherBoard { get => content[Localize.Language]["ProcessorMotherBoard"]; }

            public string SecondBatteryIsDefective { get => content[Localize.Language]["SecondBatteryIsDefective"]; }

            public string SecondBatteryIsOK { get => content[Localize.Language]["SecondBatteryIsOK"]; }

            public string ShutDownInProgress { get => content[Localize.Language]["ShutDownInProgress"]; }

            public string ShuttingdownDesc { get => content[Localize.Language]["ShuttingdownDesc"]; }

            public string Stressors { get => content[Localize.Language]["Stressors"]; }

            public string Submit { get => content[Localize.Language]["Submit"]; }

            public string SubmitToHPSupport { get => content[Localize.Language]["SubmitToHPSupport"]; }

            public string SubmitWarrantyCode { get => content[Localize.Language]["SubmitWarrantyCode"]; }

            public string SystemSupportCheckDesc { get => content[Localize.Language]["SystemSupportCheckDesc"]; }

            public string SystemSupportCheckTitle { get => content[Localize.Language]["SystemSupportCheckTitle"]; }

            public string ThirdBatteryIsDefective { get => content[Localize.Language]["ThirdBatteryIsDefective"]; }

            public string ThirdBatteryIsOK { get => content[Localize.Language]["ThirdBatteryIsOK"]; }

            public string UnknownDiagnostics { get => content[Localize.Language]["UnknownDiagnostics"]; }

            public string VideoDisplay { get => content[Localize.Language]["VideoDisplay"]; }

            public string WebServerTimeout { get => content[Localize.Language]["WebServerTimeout"]; }

            public string WiredNetworking { get => content[Localize.Language]["WiredNetworking"]; }

            public string WirelessNetworking { get => content[Localize.Language]["WirelessNetworking"]; }

            public string Yes { get => content[Localize.Language]["Yes"]; }

            public string ChooseFolderToSaveLogs { get => content[Localize.Language]["ChooseFolderToSaveLogs"]; }

            public string NoLogsToSave { get => content[Localize.Language]["NoLogsToSave"]; }

            public string RunComponentTestsFirst { get => content[Localize.Language]["RunComponentTestsFirst"]; }

            public string Multimedia { get => content[Localize.Language]["Multimedia"]; }

            /// <summary>
            /// The numbered variants (1 to 4) are separate keys read one by one. Text split across
            /// them is joined or laid out by whatever reads these properties, not here.
            /// </summary>
            public string NotificationBatteryStatusError1 { get => content[Localize.Language]["NotificationBatteryStatusError1"]; }

            public string NotificationSmartCheckError1 { get => content[Localize.Language]["NotificationSmartCheckError1"]; }

            public string Disable { get => content[Localize.Language]["Disable"]; }

            public string Enable { get => content[Localize.Language]["Enable"]; }

            /// <summary>
            /// As with the notification strings, the enabled and disabled messages each come in
            /// numbered parts 1 to 3, one key per part.
            /// </summary>
            public string ShutdownMonitoringTaskIsDisabled1 { get => content[Localize.Language]["ShutdownMonitoringTaskIsDisabled1"]; }

            public string ShutdownMonitoringTaskIsEnabled1 { get => content[Localize.Language]["ShutdownMonitoringTaskIsEnabled1"]; }

            public string NotificationBatteryStatusError2 { get => content[Localize.Language]["NotificationBatteryStatusError2"]; }

            public string NotificationBatteryStatusError3 { get => content[Localize.Language]["NotificationBatteryStatusError3"]; }

            public string NotificationBatteryStatusError4 { get => content[Localize.Language]["NotificationBatteryStatusError4"]; }

            public string NotificationSmartCheckError2 { get => content[Localize.Language]["NotificationSmartCheckError2"]; }

            public string NotificationSmartCheckError3 { get => content[Localize.Language]["NotificationSmartCheckError3"]; }

            public string NotificationSmartCheckError4 { get => content[Localize.Language]["NotificationSmartCheckError4"]; }

            public string ShutdownMonitoringTaskIsDisabled2 { get => content[Localize.Language]["ShutdownMonitoringTaskIsDisabled2"]; }

            public string ShutdownMonitoringTaskIsDisabled3 { get => content[Localize.Language]["ShutdownMonitoringTaskIsDisabled3"]; }

            public string ShutdownMonitoringTaskIsEnabled2 { get => content[Localize.Language]["ShutdownMonitoringTaskIsEnabled2"]; }

            public string ShutdownMonitoringTaskIsEnabled3 { get => content[Localize.Language]["ShutdownMonitoringTaskIsEnabled3"]; }
            public string Memory { get => content[Localize.Language]["Memory"]; }
            /// <summary>
            /// These coded keys are looked up exactly as written. The numbering is not consecutive
            /// (00–04, then 11 and 12), so callers must name the exact key and cannot build it from
            /// a counter.
            /// </summary>
            public string BHM00 { get => content[Localize.Language]["BHM00"]; }

            public string BHM01 { get => content[Localize.Language]["BHM01"]; }

            public string BHM02 { get => content[Localize.Language]["BHM02"]; }

            public string BHM03 { get => content[Localize.Language]["BHM03"]; }

            public string BHM04 { get => content[Localize.Language]["BHM04"]; }

            public string BHM11 { get => content[Localize.Language]["BHM11"]; }

            /// <summary>
            /// This group's codes run 20 to 24 and use the same direct lookup, with no fallback
            /// between them.
            /// </summary>
            public string ABO20 { get => content[Localize.Language]["ABO20"]; }

            public string ABO21 { get => content[Localize.Language]["ABO21"]; }

            public string ABO22 { get => content[Localize.Language]["ABO22"]; }

            public string ABO23 { get => content[Localize.Language]["ABO23"]; }

            public string ABO24 { get => content[Localize.Language]["ABO24"]; }

            /// <summary>
            /// This group covers codes 30 to 32 only.
            /// </summary>
            public string BCF30 { get => content[Localize.Language]["BCF30"]; }

            public string BCF31 { get => content[Localize.Language]["BCF31"]; }

            public string BCF32 { get => content[Localize.Language]["BCF32"]; }

            public string BHM12 { get => content[Localize.Language]["BHM12"]; }

            /// <summary>
            /// The Btn keys and the Text keys are separate entries, even where a button and its
            /// text share a topic.
            /// </summary>
            public string EnableAdaptiveBatteryOptimizerBtn { get => content[Localize.Language]["EnableAdaptiveBatteryOptimizerBtn"]; }

            public string EnableBatteryCareFunctionBtn { get => content[Localize.Language]["EnableBatteryCareFunctionBtn"]; }

            public string EnableBatteryCareFunctionText { get => content[Localize.Language]["EnableBatteryCareFunctionText"]; }

            public string LetHpManageBatteryChargingBtn { get => content[Localize.Language]["LetHpManageBatteryChargingBtn"]; }

            public string MaximizeMyBatteryHealthBtn { get => content[Localize.Language]["MaximizeMyBatteryHealthBtn"]; }

            public string RemindMeLaterBtn { get => content[Localize.Language]["RemindMeLaterBtn"]; }

            public string RemindMeLaterText { get => content[Localize.Language]["RemindMeLaterText"]; }

            public string UpdateAndRebootImpact { get => content[Localize.Language]["UpdateAndRebootImpact"]; }

            public string UseQRCodeToLearnAboutABOSetting { get => content[Localize.Language]["UseQRCodeToLearnAboutABOSetting"]; }

            public string UseQRCodeToLearnAboutBHMSetting { get => content[Localize.Language]["UseQRCodeToLearnAboutBHMSetting"]; }

            public string DoNotShowAgainText { get => content[Localize.Language]["DoNotShowAgainText"]; }

            public string DoNotShowAgainButton { get => content[Localize.Language]["DoNotShowAgainButton"]; }

            public string EnableAdaptiveBatteryText { get => content[Localize.Language]["EnableAdaptiveBatteryText"]; }

            public string EnableBatteryCareFunctionOptionText { get => content[Localize.Language]["EnableBatteryCareFunctionOptionText"]; }

            public string ManageBatteryChargeText { get => content[Localize.Language]["ManageBatteryChargeText"]; }

            public string MaximizeBatteryHealthText { get => content[Localize.Language]["MaximizeBatteryHealthText"]; }
        }

        #endregion
    }
}
