/*
 * Holds string constants naming startup checks; because they are consts, their values are copied
 * into callers at compile time.
 */
using System.Security.Policy;
using Microsoft.Win32;

namespace WelroLia
{
    public static class StartupEnvironment
    {
        public const string SystemSupportCheck = "systemSupportCheck";

        public const string IeCheck = "ieCheck";

        public const string AdminCheck = "adminCheck";

        public const string LibUvTampered = "libUvTampered";
    }

}
