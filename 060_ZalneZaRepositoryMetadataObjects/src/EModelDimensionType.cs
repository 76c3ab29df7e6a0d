/*
 * Defines the dimension types for model metadata, with only the zero-valued Unknown member.
 */
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public enum EModelDimensionType
    {
        Unknown = 0,
    }
}

#pragma warning restore 1591
