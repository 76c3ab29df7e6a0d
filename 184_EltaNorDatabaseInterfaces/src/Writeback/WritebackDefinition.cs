#pragma warning disable 1591
namespace EltaNor.DatabaseInterfaces.Writeback
{
    /// <summary>
    /// Zero is Allocate, so a default value means allocation.
    /// </summary>
    public enum WritebackType
    {
        Allocate = 0,

        Alter
    }

    /// <summary>
    /// Zero is Default, the distribution used when none is chosen.
    /// </summary>
    public enum WritebackDistribution
    {
        Default = 0,

        Weighted,

        Equal,

        BaseValues,

        Copy,

        CopyFull,

        Like,

        DataMember,

        Delete,

        Clear
    }

    /// <summary>
    /// Zero is NoValue, so a default value carries no value type.
    /// </summary>
    public enum WritebackValueType
    {
        NoValue = 0,

        Numeric,

        Percentage,

        String
    }
}
#pragma warning restore 1591
