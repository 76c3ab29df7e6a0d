using System;


namespace QuaneRa.Executor.ListObjectModel
{
    /// <summary>
    /// Ways of selecting members; None comes first and is the default.
    /// </summary>
    public enum SelectionType
    {
        None,
        Member,
        Level,
        Set,
        Children,
        Parent,
        Siblings,
        Range,
        Descendants,
        PeriodsToDate,
        LastPeriods,
        RangeOnLevel,
        RangeOverLevels,
        // Selections 192's SelectionCalculator names.
        Function, Parameter,
        // The names the client forms (186) use.
        Element = Member,
        MemberSelection = Member,
        LevelSelection = Level,
        ChildrenOf = Children,
        DescendantsOf = Descendants,
        MemberRange = Range,
        LevelRange = RangeOnLevel,
        CaptionRange = 15,
        ColorRange = 16,
        // The names the list designers (154) use.
        Pickels = 17, IndexedElement = 18, UserInputElement = 19,
        // The kinds the client forms (160) also name.
        AllMembers = 20, Visible = 21, Mark = 22,
    }
}
