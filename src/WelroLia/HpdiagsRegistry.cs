// SKELETON: to be written (issue 8)
namespace WelroLia
{
    public static class HpdiagsRegistry
    {
        public static string GetWindowsReleaseId() { return null; }
        public static void SetVersion(string version) { }
        public static void SetCurrentUserSoftwareMicrosoftNarratorInteractionMouse(int value) { }
        public static void SetCurrentUserSoftwareMicrosoftNarratorCoupleNarratorCursorMouse(int value) { }
        public static string GetDesktop() { return null; }
        public static void CancelDesktop() { }
        public static void SetBrowserFeatureControl(string processFileName, uint emulationMode) { }
        public static int GetBrowserVersion() { return 11; }
        public static void CleanUpBrowserFeatureControlKey(string processFileName) { }
        public static void SetDesktop(string value) { }
    }
}
