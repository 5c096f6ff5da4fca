/*
 * Internal two-member enum; by default numbering, HGlobal is 0 and CoTaskMem is 1.
 */
namespace WelroLia.Security
{
    internal enum AllocMethod
    {
        HGlobal,

        CoTaskMem,
    };
}
