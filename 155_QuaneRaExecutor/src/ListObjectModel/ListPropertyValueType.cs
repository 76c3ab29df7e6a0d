/*
 * Classifies the role a list property's value plays; it is the argument of ListProperty attributes
 * and is carried by ITypedProperty and ListScannerCanAdd. Every member has an explicit value from
 * 0 to 49, none repeated, so a new member needs a number not yet taken.
 */
using System.Xml.Serialization;


namespace QuaneRa.Executor.ListObjectModel
{
    public enum ListPropertyValueType
    {
        /// <summary>
        /// Zero, hence the default; Filter and FilterBase put it on their Xml-prefixed shadow
        /// properties, while Filter.Value1 and Value2 carry Generic.
        /// </summary>
        Ignore = 0,
        Generic = 1,
        Alias = 2,
        Cube = 3,
        Dimension = 4,
        Hierarchy = 5,
        Level = 6,
        Member = 7,
        DataspaceDimension = 8,
        DataspaceHierarchy = 9,
        DataspaceMember = 10,
        List = 11,
        MemberProperty = 12,
        DataFilterDimension = 13,
        DataFilterMember = 14,
        DataFilterCube = 15,
        Number = 16,
        DescendantsLevel = 17,
        DescendantsMember = 18,
        PeriodsToDateLevel = 19,
        PeriodsToDateMember = 20,
        ExportService = 21,
        DatabaseProviderType = 22,
        // The list properties whose captions 192 keeps as strings.
        FType = 23, FSType = 24, FBType = 25, Filters = 26, Pages = 27, Computes = 28,
        // The kinds 168's ListAnalyzer reads, from another version of this enum.
        None = 29, Unknown = 30, String = 31, CubeAlias = 32, DimensionAlias = 33, MemberAlias = 34, DimensionName = 35,
        HierarchyName = 36, ReferenceMember = 37, LevelName = 38, LevelOrMember = 39, MaxMember = 40, MinMember = 41,
        // The names the list designers (154) use.
        ListPropertyValueTypePropertyUniqueName = 42, ListPropertyValueTypeSuffixUniqueName = 43, ListPropertyValueTypePrefixUniqueName = 44,
        ListPropertyValueTypeShortUniqueName = 45, ListPropertyValueTypeSortDemensionUniqueName = 46, ListPropertyValueTypeCriteriaUniqueName = 47,
        ListPropertyValueTypeDaysUniqueName = 48, ListPropertyValueTypeParentForSum = 49,
    }
}
