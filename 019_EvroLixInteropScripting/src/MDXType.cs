/*
 * Named integer codes whose values are set explicitly, with 3 and 4 unassigned.
 */
namespace EvroLix.InteropScripting
{
    public enum MDXType
    {
        mdxAllInOneSet = 5,
        mdxAllSets = 1,
        mdxComplete = 0,
        mdxFirstSet = 2
    }
}
