/*
 * Internal enum of five union choices, numbered 1 (File) through 5 (Cert).
 */
namespace WelroLia.Security
{
    internal enum UnionChoice
    {
        File = 1,

        Catalog,

        Blob,

        Signer,

        Cert,
    }
}
