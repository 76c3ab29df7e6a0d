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
        SELF_BEFORE_AFTER = 6,
        // The names the expression evaluator and the data-source connectors use.
        Self = SELF,
        SelfAndAfter = SELF_AND_AFTER,
        SelfAndBefore = SELF_AND_BEFORE,
        Leaves = LEAVES,
        After = AFTER,
        Before = BEFORE,
        SelfBeforeAfter = SELF_BEFORE_AFTER,
        // Combined with one of the flags above: calculated members are included too.
        INCLUDECALCULATED = 0x100
    }

    public enum SelectionType
    {
        All = 0,
        First = 1,
        Last = 2,
        // The names and selections the expression evaluator uses.
        ALL = All,
        FIRST = First,
        LAST = Last,
        FixedList = 3,
        Index = 4,
        Lag = 5,
        Leaves = 6,
        Periods = 7
    }

}
