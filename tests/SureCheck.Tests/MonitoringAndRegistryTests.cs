/*
 * Tests real writes under the current user's registry by CustomProtocol and HpdiagsRegistry, and
 * MonitoringProcessor's choice of notification. Each registry test wraps its changes in a
 * SavedValue. SavedValue records the value, or the first missing key on its path, before anything
 * is written, and restores it on Dispose, so the hive ends as it began even when an assertion
 * fails.
 */
using System;
using Microsoft.Win32;
using ToolFrameworkPackage;
using WelroLia;
using Xunit;

namespace SureCheck.Tests
{
    public class MonitoringAndRegistryTests
    {
        private const string EmulationKey = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

        [Fact]
        public void TheUrlProtocolOpensThisExeWithLaunchUIAndIsRemoved()
        {
            const string schemeKey = @"Software\Classes\surecheck";
            // The scheme's command must name the assembly that holds CustomProtocol, in quotes.
            string exe = typeof(CustomProtocol).Assembly.Location;

            // When the scheme key did not exist beforehand, Dispose deletes it, together with
            // anything registered beneath it.
            using (new SavedValue(schemeKey, "URL Protocol"))
            {
                new CustomProtocol().RegisterUrlProtocol();

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(schemeKey))
                using (RegistryKey command = Registry.CurrentUser.OpenSubKey(schemeKey + @"\shell\open\command"))
                {
                    // An empty "URL Protocol" value is what marks a key as a URL scheme handler in
                    // Windows.
                    Assert.Equal("", key.GetValue("URL Protocol"));
                    // The command key's default value, named "", holds the quoted exe path
                    // followed by /LaunchUI.
                    Assert.Equal("\"" + exe + "\" /LaunchUI", command.GetValue(""));
                }

                new CustomProtocol().UnregisterUrlProtocol();
                // Unregistering removes the whole scheme key, not just its values.
                Assert.Null(Registry.CurrentUser.OpenSubKey(schemeKey));

                // Unregistering what is not registered changes nothing.
                new CustomProtocol().UnregisterUrlProtocol();
            }
        }

        [Fact]
        public void TheBrowserEmulationValueIsNamedAfterTheProcessAndCleanedUp()
        {
            // A unique name keeps the test from touching any real program's emulation setting.
            string processFileName = "test-" + Guid.NewGuid() + ".exe";

            using (new SavedValue(EmulationKey, processFileName))
            {
                HpdiagsRegistry.SetBrowserFeatureControl(processFileName, 11000);

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(EmulationKey))
                {
                    // The value must be stored as a DWORD and not as a string.
                    Assert.Equal(RegistryValueKind.DWord, key.GetValueKind(processFileName));
                    Assert.Equal(11000, key.GetValue(processFileName));
                }

                // Cleanup removes only this process's value and leaves the shared key in place.
                HpdiagsRegistry.CleanUpBrowserFeatureControlKey(processFileName);

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(EmulationKey))
                {
                    Assert.Null(key.GetValue(processFileName));
                }
            }
        }

        /// <summary>
        /// The constructor reads and cancels the value, Dispose writes back what it read; a value
        /// that was missing is missing again.
        /// </summary>
        [Theory]
        [InlineData("1")]
        [InlineData(null)]
        public void TheDesktopValueIsCancelledAndWrittenBack(string before)
        {
            const string desktopKey = @"Control Panel\Desktop";

            using (new SavedValue(desktopKey, "ScreenSaveActive"))
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(desktopKey))
                {
                    // DeleteValue with false does not throw when the value is already absent,
                    // which sets up the "missing before" row.
                    if (before == null)
                        key.DeleteValue("ScreenSaveActive", false);
                    else
                        key.SetValue("ScreenSaveActive", before);
                }

                // The order matters: read the original, cancel, read again, then write the
                // original back.
                string read = HpdiagsRegistry.GetDesktop();
                HpdiagsRegistry.CancelDesktop();
                string cancelled = HpdiagsRegistry.GetDesktop();
                HpdiagsRegistry.SetDesktop(read);

                Assert.Equal(before, read);
                // Cancelling stores the string "0", whatever the value was before.
                Assert.Equal("0", cancelled);
                Assert.Equal(before, HpdiagsRegistry.GetDesktop());
            }
        }

        /// <summary>
        /// Rows: svcVersion "11.1790…" gives 11 even when Version is also set; with only Version
        /// "9.11…" the result is 9; with neither the result is 0.
        /// </summary>
        [Theory]
        [InlineData("11.1790.17763.0", "9.11.17763.0", 11)]
        [InlineData(null, "9.11.17763.0", 9)]
        [InlineData(null, null, 0)]
        public void TheBrowserVersionIsTheMajorPartOfSvcVersionElseVersion(string svcVersion, string version, int expected)
        {
            // A fresh Guid subkey is surely missing, so SavedValue records a missing key and
            // Dispose deletes that tree.
            string path = @"Software\SureCheck.Tests\" + Guid.NewGuid();

            using (new SavedValue(path, "Version"))
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
            {
                if (svcVersion != null)
                    key.SetValue("svcVersion", svcVersion);
                if (version != null)
                    key.SetValue("Version", version);

                // The method reads from the open key it is handed, not from a fixed browser path.
                Assert.Equal(expected, HpdiagsRegistry.GetBrowserVersion(key));
            }
        }

        /// <summary>
        /// Only a failed run of one of the two listed tool ids gives that tool's option. A passed
        /// run, or a failed run of another id, gives null.
        /// </summary>
        [Theory]
        [InlineData("94b6e0d7-9193-4478-95ee-63c68953e262", State.ExecutionFailed, "/SmartCheckError")]
        [InlineData("b088469f-b159-4d7e-b4f9-0f1ed77a95aa", State.ExecutionFailed, "/BatteryStatusError")]
        [InlineData("94b6e0d7-9193-4478-95ee-63c68953e262", State.ExecutionPassed, null)]
        [InlineData("a088469f-b159-4d7e-b4f9-0f1ed77a95af", State.ExecutionFailed, null)]
        public void OnlyAFailedMonitoringRunLeadsToANotification(string toolId, State result, string expected)
        {
            var record = new HistoryRecord { Id = new Guid(toolId), Result = result };

            Assert.Equal(expected, MonitoringProcessor.NotificationOption(record));
        }

        /// <summary>
        /// Keeps one current-user value and puts it back when disposed. When the key did not exist,
        /// the first key that was missing on its path is removed instead.
        /// </summary>
        private sealed class SavedValue : IDisposable
        {
            /// <summary>
            /// Path under the current user's hive, split at backslashes when the snapshot is taken.
            /// </summary>
            private readonly string path;
            private readonly string name;
            /// <summary>
            /// The shortest prefix of path that did not exist at construction, or null when the
            /// whole path existed.
            /// </summary>
            private readonly string missingKey;
            private readonly object value;
            /// <summary>
            /// Set only when value is not null, and used so the value is written back with its
            /// original kind.
            /// </summary>
            private readonly RegistryValueKind kind;

            public SavedValue(string path, string name)
            {
                this.path = path;
                this.name = name;

                // Prefixes are tried from the shortest. For "Control Panel\Desktop" it tries
                // "Control Panel", then the full path, and stops at the first one that is missing.
                string[] parts = path.Split('\\');
                for (int i = 1; i <= parts.Length && missingKey == null; i++)
                {
                    string part = string.Join("\\", parts, 0, i);
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(part))
                    {
                        if (key == null)
                            missingKey = part;
                        else if (i == parts.Length && (value = key.GetValue(name)) != null)
                            kind = key.GetValueKind(name);
                    }
                }
            }

            public void Dispose()
            {
                // When part of the path was missing, deleting from that prefix removes everything
                // the test created under it. There is no value to restore.
                if (missingKey != null)
                {
                    // With false, a tree already removed by the test, as after
                    // UnregisterUrlProtocol, raises no error.
                    Registry.CurrentUser.DeleteSubKeyTree(missingKey, false);
                    return;
                }

                // Opened writable. Since no key was missing at construction, the value is either
                // put back with its kind or deleted when it had been absent.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path, true))
                {
                    if (value == null)
                        key.DeleteValue(name, false);
                    else
                        key.SetValue(name, value, kind);
                }
            }
        }
    }
}
