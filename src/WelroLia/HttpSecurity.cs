// SKELETON: to be written (issue 8)
namespace WelroLia
{
    public static class HttpSecurity
    {
        public static void SetUserAgent() { }
        public static void ChangeUserAgent() { }
    }
}
