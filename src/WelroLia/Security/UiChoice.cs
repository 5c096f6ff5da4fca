/*
 * Internal enum of four UI choices valued 1 to 4, so the default zero names no member.
 */
namespace WelroLia.Security
{
    internal enum UiChoice
    {
        All = 1,

        NoUI = 2,

        NoBad = 3,

        NoGood = 4,
    }
}
