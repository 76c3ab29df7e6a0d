namespace ZalneZa.Repository.Common.Metadata.Selection
{
    /// <summary>
    /// Represents enumeration of all logics for data comparison.
    /// </summary>
    public enum CompareLogic
    {
        /// <summary>Item is less than value.</summary>
        Less = 0,

        /// <summary>Item is less then or equal to value.</summary>
        LessOrEqual = 1,

        /// <summary>Item is equal to value.</summary>
        Equal = 2,

        /// <summary>Item is greater then or equal to value.</summary>
        GreaterOrEqual = 3,

        /// <summary>Item is greater than value.</summary>
        Greater = 4,

        /// <summary>Item is not equal to value.</summary>
        NotEqual = 5,

        /// <summary>Items feels the same like value.</summary>
        Like = 6,

        /// <summary>Items not feels the same like value.</summary>
        NotLike = 7
    }
}
