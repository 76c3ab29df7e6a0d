/*
 * Tells how a modeling hierarchy is defined: manually, generated, imported or synchronized, with
 * Unknown as zero.
 */
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public enum EModelingHierarchyDefinitionType
    {
        Unknown = 0,
        Manual = 1,
        Generated = 2,
        Imported = 3,
        Synchronized = 4,
    }
}

#pragma warning restore 1591
