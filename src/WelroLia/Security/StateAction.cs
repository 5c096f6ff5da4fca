/*
 * Internal enum of five state actions, valued zero through four, starting at Ignore.
 */
namespace WelroLia.Security
{
    internal enum StateAction
    {
        Ignore = 0x00000000,

        Verify = 0x00000001,

        Close = 0x00000002,

        AutoCache = 0x00000003,

        AutoCacheFlush = 0x00000004,
    }
}
