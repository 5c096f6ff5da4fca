/*
 * Internal enum of two UI contexts: Execute is 0 and Install is 1.
 */
namespace WelroLia.Security
{
    internal enum UIContext
    {
        Execute = 0,

        Install,
    }
}
