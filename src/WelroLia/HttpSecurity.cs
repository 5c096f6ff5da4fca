using System.Reflection;
using System.Runtime.InteropServices;

namespace WelroLia
{
    /// <summary>
    /// The user agent that the web controls of this process send, set through urlmon.
    /// </summary>
    public static class HttpSecurity
    {
        private const int URLMON_OPTION_USERAGENT = 0x10000001;

        /// <summary>
        /// The user agent of the browser's newest document mode, so pages choose that mode.
        /// </summary>
        private const string NewerBrowserUserAgent = "Mozilla/5.0 (Windows NT 10.0; Trident/7.0; rv:11.0) like Gecko";

        [DllImport("urlmon.dll", CharSet = CharSet.Ansi)]
        private static extern int UrlMkSetSessionOption(int dwOption, string pBuffer, int dwBufferLength, int dwReserved);

        /// <summary>
        /// Sets the program's own user agent, its name and version.
        /// </summary>
        public static void SetUserAgent()
        {
            SetSessionUserAgent("SureCheck/" + Assembly.GetExecutingAssembly().GetName().Version);
        }

        /// <summary>
        /// Sets a user agent that asks for the newer browser mode.
        /// </summary>
        public static void ChangeUserAgent()
        {
            SetSessionUserAgent(NewerBrowserUserAgent);
        }

        private static void SetSessionUserAgent(string userAgent)
        {
            UrlMkSetSessionOption(URLMON_OPTION_USERAGENT, userAgent, userAgent.Length, 0);
        }
    }
}
