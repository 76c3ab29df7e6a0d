namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Kinds of metadata objects used when looking up names and captions.
    /// </summary>
    public enum OlapObjectType
    {
        Cube,
        Dimension,
        Hierarchy,
        Set,
        Level,
        Member,
        MemberProperty,
        KPI,
        SapVariable
    };


    public enum LevelType
    {
        //There is no information about bit masks and meanings of HierarchyLevelOptions 
        //in MSDN but every value other than ALL or Calculated is a Regular level
        Regular = 0,
        //Specifies an All level
        All,
        //Specifies a Calculated level
        Calculated,
        //Value indicating it is Time period
        Time,
        //Value indicating it is Time period
        TimeYears,
        //Value indicating it is Time period
        TimeHalfYear,
        /// <summary>
        /// Value indicating it is Time period
        /// </summary>
        TimeQuarters,
        //Value indicating it is Time period
        TimeMonths,
        //Value indicating it is Time period
        TimeWeeks,
        //Value indicating it is Time period
        TimeDays,
        //Value indicating it is Time period
        TimeHours,
        //Value indicating it is Time period
        TimeMinutes,
        //Value indicating it is Time period
        TimeSeconds,
        //Value indicating it is Time period
        TimeUndefined,
        //Specifies an unknown level type.
        Unknown
    };


    /// <summary>
    /// Whether a member property is intrinsic, context sensitive or not, or user defined.
    /// </summary>
    public enum MemberPropertyType
    {
        IntrinsicContextSensitive,
        IntrinsicNonContextSensitive,
        UserDefined,

        // The kinds the list model (155) gives its member properties besides these.
        BuiltIn,
        Dimension,
        Calculate,
        // The name the client's panes (193) use.
        Property = UserDefined,
        // The names the list designers (154) use.
        Level = 6, Caption = 7, Extra = 8, Certain = 9, String = 10,
    }

    /// <summary>
    /// Kinds, entry rules and value shapes of SAP variables.
    /// </summary>
    public enum SapVariableType
    {
        Member, 
        Hierarchy, 
        Numeric
    }
    public enum SapVariableEntryType
    {
        Optional, 
        Mandatory, 
        MandatoryNotInitial
    }
    public enum SapVariableValueType
    {
        Value, 
        Interval, 
        Complex
    }
}
