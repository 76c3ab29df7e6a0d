/*
 * States which hierarchy elements a requirement covers: none, all, only base elements, or only
 * elements with children.
 */
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public enum EModelingHierarchyRequireModeType
    {
        Unknown = 0,
        NotRequired = 1,
        RequiredForAllElements = 2,
        RequiredForBaseElements = 3,
        RequiredForElementsWithChildren = 4
    }
}

#pragma warning restore 1591
