using System;
using Microsoft.Win32;

namespace WelroLia
{
    /// <summary>
    /// The registry values the program reads and writes at start and at shutdown, one value per
    /// member.
    /// </summary>
    public static class HpdiagsRegistry
    {
        private const string CurrentVersionKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        private const string ProgramKey = @"Software\SureCheck";
        private const string NarratorKey = @"Software\Microsoft\Narrator\NoRoam";
        private const string DesktopKey = @"Control Panel\Desktop";
        private const string ScreenSaveActive = "ScreenSaveActive";
        private const string BrowserKey = @"SOFTWARE\Microsoft\Internet Explorer";
        private const string BrowserEmulationKey = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

        /// <summary>
        /// The ReleaseId of HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion; throws when it is
        /// missing.
        /// </summary>
        public static string GetWindowsReleaseId()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CurrentVersionKey))
            {
                string releaseId = key?.GetValue("ReleaseId") as string;

                if (releaseId == null)
                    throw new InvalidOperationException("The Windows release id is missing.");

                return releaseId;
            }
        }

        /// <summary>
        /// Writes the version as the Version value of HKCU\Software\SureCheck.
        /// </summary>
        public static void SetVersion(string version)
        {
            SetCurrentUserValue(ProgramKey, "Version", version, RegistryValueKind.String);
        }

        public static void SetCurrentUserSoftwareMicrosoftNarratorInteractionMouse(int value)
        {
            SetCurrentUserValue(NarratorKey, "InteractionMouse", value, RegistryValueKind.DWord);
        }

        public static void SetCurrentUserSoftwareMicrosoftNarratorCoupleNarratorCursorMouse(int value)
        {
            SetCurrentUserValue(NarratorKey, "CoupleNarratorCursorMouse", value, RegistryValueKind.DWord);
        }

        /// <summary>
        /// The user's ScreenSaveActive value under HKCU\Control Panel\Desktop, or null when it is
        /// missing.
        /// </summary>
        public static string GetDesktop()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(DesktopKey))
            {
                return key?.GetValue(ScreenSaveActive) as string;
            }
        }

        /// <summary>
        /// Switches the screen saver off while the program runs.
        /// </summary>
        public static void CancelDesktop()
        {
            SetCurrentUserValue(DesktopKey, ScreenSaveActive, "0", RegistryValueKind.String);
        }

        /// <summary>
        /// Writes back a value read by GetDesktop; null removes the value, as it was missing.
        /// </summary>
        public static void SetDesktop(string value)
        {
            if (value != null)
            {
                SetCurrentUserValue(DesktopKey, ScreenSaveActive, value, RegistryValueKind.String);
                return;
            }

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(DesktopKey, true))
            {
                key?.DeleteValue(ScreenSaveActive, false);
            }
        }

        /// <summary>
        /// Writes the browser emulation mode as a DWORD named after the process file name.
        /// </summary>
        public static void SetBrowserFeatureControl(string processFileName, uint emulationMode)
        {
            SetCurrentUserValue(BrowserEmulationKey, processFileName, unchecked((int)emulationMode), RegistryValueKind.DWord);
        }

        /// <summary>
        /// The browser's major version from HKLM\SOFTWARE\Microsoft\Internet Explorer, or 0 when it
        /// is missing.
        /// </summary>
        public static int GetBrowserVersion()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(BrowserKey))
            {
                return GetBrowserVersion(key);
            }
        }

        /// <summary>
        /// The part before the first dot of svcVersion, else of Version; 0 when the key is null or
        /// neither gives a number.
        /// </summary>
        internal static int GetBrowserVersion(RegistryKey key)
        {
            string version = (key?.GetValue("svcVersion") ?? key?.GetValue("Version")) as string;
            int major;

            return int.TryParse(version?.Split('.')[0], out major) ? major : 0;
        }

        /// <summary>
        /// Removes the emulation value named after the process file name.
        /// </summary>
        public static void CleanUpBrowserFeatureControlKey(string processFileName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(BrowserEmulationKey, true))
            {
                key?.DeleteValue(processFileName, false);
            }
        }

        private static void SetCurrentUserValue(string keyPath, string name, object value, RegistryValueKind kind)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                key.SetValue(name, value, kind);
            }
        }
    }
}
