namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Kind of value a report parameter takes; the numbers are part of the contract, so add new
    /// kinds at the end.
    /// </summary>
    public enum ReportParameterType
    {
        None = 0,
        Text = 1,
        Numeric = 2,
        Boolean = 3,
        Alias = 4,
        Cube = 5,
        Dimension = 6,
        MeasureDimension = 7,
        Hierarchy = 8,
        Level = 9,
        Set = 10,
        Member = 11,
        Operator = 12,
        ExportService = 13,
        // The kinds the application studio (167) maps, from another version of this enum: element, user group and user lookups.
        Unknown = None, Integer = Numeric, ElementElementIdBased = 14, ElementElementNameBased = 15, ElementViewIdBased = 16, ElementViewNameBased = 17,
        UserGroupUserGroupIdBased = 18, UserGroupUserGroupPathBased = 19, UserUserIdBased = 20, UserUserNamesBased = 21, UserUserFullNameBased = 22,
    }
}
