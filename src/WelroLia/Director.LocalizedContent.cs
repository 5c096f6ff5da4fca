/*
 * Holds the program's user-facing texts for one language at a time. An instance is built around an
 * ILocalizeContext, and the static content table maps a language description to a table of texts
 * by key. The table has a single language, "English (US)", so a context holding any other
 * description has no texts. Both levels use the default string comparer, which is ordinal and
 * case-sensitive: "Ok" is a key but "OK" is not, and "english (us)" matches no language. The table
 * is built once, when the type initializes, and every instance shares it.
 */
using System.Collections.Generic;
using Interfaces;

namespace WelroLia
{
    public partial class Director
    {
        public partial class LocalizedContent
        {
            /// <summary>
            /// Gives the language whose texts the properties read; it holds a description from
            /// SupportedLanguages, such as "English (US)".
            /// </summary>
            private readonly ILocalizeContext Localize;

            /// <summary>
            /// Stores the context as given without reading anything through it, so a language with
            /// no entry does not fail here; it fails only when a text is read. The content table is
            /// filled by collection initializers that call Add during type initialization. A key
            /// entered twice in one language, or a language entered twice, therefore throws
            /// ArgumentException there, and the caller sees it as a TypeInitializationException.
            /// Give each new key a name that is not yet used in that language.
            /// </summary>
            public LocalizedContent(ILocalizeContext localize)
            {
                // Localize is readonly, so this constructor is the only place it is set, and an
                // instance keeps this one context object for its whole life. To use a different
                // context, build a new instance. A new language also needs its own inner table in
                // content with the same keys, since a key missing from one language fails only for
                // that language.
                Localize = localize;
            }

            /// <summary>
            /// The texts by language description, then by key; each key is the name of the
            /// property that reads it. A language or key with no entry throws
            /// KeyNotFoundException.
            /// </summary>
            private static readonly Dictionary<string, Dictionary<string, string>> content = new Dictionary<string, Dictionary<string, string>>
            {
                {
                    "English (US)", new Dictionary<string, string>
                    {
                        { "AcAdapterIsConnected", "AC adapter is connected." },
                        { "AcAdapterIsNotConnected", "AC adapter is not connected." },
                        { "ACPowerCheckDesc1", "The computer is running on battery power. Some tests need the AC adapter to be connected." },
                        { "ACPowerCheckDesc2", "Connect the AC adapter, then select Next to continue." },
                        { "ACPowerCheckTitle", "AC Power Check" },
                        { "AdminCheckDesc", "This application cannot run without administrator privileges. Please right click on this application and select Run As Administrator." },
                        { "AdminCheckTitle", "Administrator Privileges Required" },
                        { "ApplicationPurpose", "Tests the hardware of this computer and reports any failure found." },
                        { "Audio", "Audio" },
                        { "BattDescription", "Checks the condition and the charge of the battery." },
                        { "CannotExecuteDiagnostics", "Cannot execute unknown or non-applicable diagnostics." },
                        { "Debug", "Debug" },
                        { "DiagnosticsNotRun", "Not run" },
                        { "ErrorMsg", "Error message" },
                        { "ExceptionWindowTitle", "Unexpected Error" },
                        { "Exit", "Exit" },
                        { "ExtendedSystemTests", "Extended System Tests" },
                        { "FailedToExecuteDiagnostics", "Failed to execute diagnostics." },
                        { "FailureId", "Failure ID" },
                        { "FastSystemTests", "Fast System Tests" },
                        { "Generic", "Generic" },
                        { "HardDriveSSD", "Hard Drive / SSD" },
                        { "IEVerCheckDesc", "This application requires web browser version 11 or above. Please install the latest version of the web browser and try again." },
                        { "InputDevices", "Input Devices" },
                        { "LIMITED_USER_1", "This application cannot run under a Standard User account. Please log in as an administrator to perform diagnostics." },
                        { "MoreInfo", "More Info" },
                        { "Networking", "Networking" },
                        { "Next", "Next" },
                        { "No", "No" },
                        { "Ok", "OK" },
                        { "PowerSource", "Power Source" },
                        { "PrimaryBatteryIsDefective", "Primary battery is defective." },
                        { "PrimaryBatteryIsOK", "Primary battery is OK." },
                        { "ProcessorMotherBoard", "Processor / Motherboard" },
                        { "SecondBatteryIsDefective", "Second battery is defective." },
                        { "SecondBatteryIsOK", "Second battery is OK." },
                        { "ShutDownInProgress", "Shutting down..." },
                        { "ShuttingdownDesc", "Any running test will stop. Do you want to exit this application?" },
                        { "Stressors", "Stressors" },
                        { "Submit", "Submit" },
                        { "SubmitToHPSupport", "Submit to Support" },
                        { "SubmitWarrantyCode", "Submit Warranty Code" },
                        { "SystemSupportCheckDesc", "Sorry for the inconvenience. This application does not currently support this system. Please check again later." },
                        { "SystemSupportCheckTitle", "System not supported" },
                        { "ThirdBatteryIsDefective", "Third battery is defective." },
                        { "ThirdBatteryIsOK", "Third battery is OK." },
                        { "UnknownDiagnostics", "Unknown or non-applicable diagnostics." },
                        { "VideoDisplay", "Video / Display" },
                        { "WebServerTimeout", "Server timeout." },
                        { "WiredNetworking", "Wired Networking" },
                        { "WirelessNetworking", "Wireless Networking" },
                        { "Yes", "Yes" },
                        { "ChooseFolderToSaveLogs", "Choose a folder to save the logs." },
                        { "NoLogsToSave", "There are no logs to save." },
                        { "RunComponentTestsFirst", "Run the component tests first." },
                        { "Multimedia", "Multimedia" },
                        { "NotificationBatteryStatusError1", "Battery Status" },
                        { "NotificationSmartCheckError1", "Storage Health" },
                        { "Disable", "Disable" },
                        { "Enable", "Enable" },
                        { "ShutdownMonitoringTaskIsDisabled1", "Background monitoring is disabled." },
                        { "ShutdownMonitoringTaskIsEnabled1", "Background monitoring is enabled." },
                        { "NotificationBatteryStatusError2", "A background check found a problem with the battery." },
                        { "NotificationBatteryStatusError3", "Run the power source tests to learn more." },
                        { "NotificationBatteryStatusError4", "Do you want to open this application now?" },
                        { "NotificationSmartCheckError2", "A background check found a problem with a storage drive." },
                        { "NotificationSmartCheckError3", "Back up your data, then run the hard drive tests to learn more." },
                        { "NotificationSmartCheckError4", "Do you want to open this application now?" },
                        { "ShutdownMonitoringTaskIsDisabled2", "The battery and the storage drives are no longer checked in the background." },
                        { "ShutdownMonitoringTaskIsDisabled3", "Select Enable to turn the checks back on." },
                        { "ShutdownMonitoringTaskIsEnabled2", "The battery and the storage drives are checked in the background." },
                        { "ShutdownMonitoringTaskIsEnabled3", "Select Disable to turn the checks off." },
                        { "Memory", "Memory" },
                        { "BHM00", "Manage My Battery Charging" },
                        { "BHM01", "Your battery stays fully charged for long periods, which shortens its life." },
                        { "BHM02", "Letting the system manage battery charging lowers the charge level while the AC adapter stays connected." },
                        { "BHM03", "The computer restarts to apply the new setting." },
                        { "BHM04", "Or visit:" },
                        { "BHM11", "Your battery stays fully charged for long periods, which wears it out faster." },
                        { "BHM12", "Maximizing battery health keeps the charge level lower, so the battery lasts longer." },
                        { "ABO20", "Adaptive Battery Optimizer" },
                        { "ABO21", "The adaptive battery optimizer learns how you use the computer and adjusts charging to extend the battery's life." },
                        { "ABO22", "Enabling it changes a firmware setting and restarts the computer." },
                        { "ABO23", "The computer restarts to apply the new setting." },
                        { "ABO24", "Or visit:" },
                        { "BCF30", "Battery Care Function" },
                        { "BCF31", "The battery care function stops charging at 80 percent to extend the battery's life." },
                        { "BCF32", "Enabling it changes a firmware setting and restarts the computer." },
                        { "EnableAdaptiveBatteryOptimizerBtn", "Enable Adaptive Battery Optimizer" },
                        { "EnableBatteryCareFunctionBtn", "Enable Battery Care Function" },
                        { "EnableBatteryCareFunctionText", "Enable the battery care function to extend the battery's life." },
                        { "LetHpManageBatteryChargingBtn", "Let the system manage battery charging" },
                        { "MaximizeMyBatteryHealthBtn", "Maximize my battery health" },
                        { "RemindMeLaterBtn", "Remind me later" },
                        { "RemindMeLaterText", "You will be reminded the next time the battery is checked." },
                        { "UpdateAndRebootImpact", "The computer restarts to apply this setting. Save your work first." },
                        { "UseQRCodeToLearnAboutABOSetting", "Scan the QR code to learn about this setting" },
                        { "UseQRCodeToLearnAboutBHMSetting", "Scan the QR code to learn about this setting" },
                        { "DoNotShowAgainText", "This message will not be shown again." },
                        { "DoNotShowAgainButton", "Do not show me this anymore" },
                        { "EnableAdaptiveBatteryText", "Enable the adaptive battery optimizer to extend the battery's life." },
                        { "EnableBatteryCareFunctionOptionText", "Stop charging the battery at 80 percent." },
                        { "ManageBatteryChargeText", "Let the system manage how the battery is charged." },
                        { "MaximizeBatteryHealthText", "Keep the battery charge lower to maximize its health." }
                    }
                }
            };
        }
    }
}
