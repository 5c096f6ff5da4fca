// SKELETON: to be written (issue 5)
using System;
namespace WelroLia
{
    public static class PassID
    {
        public enum AppType { OfficialWindows }
        public static string CalculatePassID(Guid testId, AppType appType, string version) { throw new NotImplementedException(); }
    }
}
