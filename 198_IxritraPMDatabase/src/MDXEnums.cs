namespace Ixritra.PM.Database
{
    /// <summary>
    /// -1 is kept for names whose object kind could not be determined.
    /// </summary>
    public enum UniqueNameObjectType
    {
        Unknown = -1,
        Dimension = 0,
        Hierarchy = 1,
        Level = 2,
        Member = 3
    }
    /// <summary>
    /// Names follow the flags of the MDX Descendants function.
    /// </summary>
    public enum DescendantsFlags
    {
        SELF = 0,
        SELF_AND_AFTER = 1,
        SELF_AND_BEFORE = 2,
        LEAVES = 3,
        AFTER = 4,
        BEFORE = 5,
        SELF_BEFORE_AFTER = 6
    }

    public enum SelectionType
    {
        All = 0,
        First = 1,
        Last = 2
    }

}
