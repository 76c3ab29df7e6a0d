/*
 * Names the data types used in modeling metadata, such as text, numeric, date and selection, with
 * Unknown as zero.
 */
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public enum EModelingDataType
    {
        Unknown = 0,
        String = 1,
        InternationalizedText = 2,
        Numeric = 3,
        Boolean = 4,
        Indicator = 5,
        Date = 6,
        Selection = 7,
    }
}

#pragma warning restore 1591
