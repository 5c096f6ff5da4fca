using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WelroLia
{
    /// <summary>
    /// The pass id of a passed test: a digest of the test id, the application type and the
    /// application version, so the same three always give the same id.
    /// </summary>
    public static class PassID
    {
        public enum AppType
        {
            OfficialWindows
        }

        /// <summary>
        /// The first eight bytes of the SHA-256 of "id|appType|version", as 16 upper-case hex digits.
        /// </summary>
        public static string CalculatePassID(Guid testId, AppType appType, string version)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(testId.ToString("D") + "|" + appType + "|" + version));
                return string.Concat(hash.Take(8).Select(b => b.ToString("X2")));
            }
        }
    }
}
