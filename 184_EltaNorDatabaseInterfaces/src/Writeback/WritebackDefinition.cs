#pragma warning disable 1591
namespace EltaNor.DatabaseInterfaces.Writeback
{
    /// <summary>
    /// Zero is Allocate, so a default value means allocation.
    /// </summary>
    public enum WritebackType
    {
        Allocate = 0,

        Alter,

        Copy,

        // The names the parser, the command rules and the spreading code give the same two kinds.
        Write = Allocate,
        WriteBack = Allocate,
        Overwrite = Allocate,
        Absolute = Allocate,
        Value = Allocate,
        Add = Alter,
        JustIn = Alter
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

        Clear,

        // Names the database object model (185) and the drivers give these values.
        Proportional,
        EqualTuples,
        WeightedIncrement,
        EqualIncrement,
        BottomUp,
        MergDim_Bottomup_DistributeAtLeafLevel,
        NoSpread,
        WeightedLeafCellValues,
        WeightedTupleOwnValues,
        WeightedPerTuple,
        AssistedEven,
        Copying,
        DistributePercentagesCurrentlyStoredValues,
        DistributePercentagesNotAllowedNull,
        DistributePercentagesMatchingStructure,
        Custom,
        EvenlyUnderSourceTuple,
        EvenlyUnderSourceTupleNotAllowedNull,
        MatchingSourceStructure,
        SingleValueKeepCellValues,
        DeleteDataUnderTargetCell,
        JustIncrease,
        EqualLike,
        Delta,
        Autoadjust,
        Template,
        UpdateIndex,
        SpreadByExistingValues,
        EqualSpreading,
        SpreadByPercentages,
        SpreadBySourceValues,
        Empty,

        // The name the writeback command parser gives BaseValues.
        Prior = BaseValues
    }

    /// <summary>
    /// Zero is NoValue, so a default value carries no value type.
    /// </summary>
    public enum WritebackValueType
    {
        NoValue = 0,

        Numeric,

        Percentage,

        String,

        // Names the database object model (185) and the drivers give these values.
        S,
        RelativePercent,
        Value,
        Formula,
        Text = String,
        Nothing = NoValue,

        // The names the writeback command parser gives the numeric kinds.
        Absolute = Numeric,
        Percent = Percentage
    }
}
#pragma warning restore 1591
