/*
 * Internal enum of revocation-check options; None is zero and WholeChain is one.
 */
namespace WelroLia.Security
{
    internal enum RevocationCheckFlags
    {
        None = 0x00000000,
        WholeChain = 0x00000001,
    }
}
