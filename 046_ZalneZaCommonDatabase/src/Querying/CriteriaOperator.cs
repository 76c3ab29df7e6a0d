namespace ZalneZa.Common.Database.Querying
{  
    /// <summary>
    /// Comparison used in a query criterion between a column and a value.
    /// </summary>
    public enum CriteriaOperator
    {
        /// <summary>
        /// SQL operator '='
        /// </summary>
        Equal,
        /// <summary>
        /// SQL operator '!='
        /// </summary>
        NotEqual,
        /// <summary>
        /// SQL operator '&lt;'
        /// </summary>
        LesserThan,
        /// <summary>
        /// SQL operator '&lt;='
        /// </summary>
        LesserThanOrEqual,
        /// <summary>
        /// SQL operator '&gt;'
        /// </summary>
        BiggerThan,
        /// <summary>
        /// SQL operator '&gt;='
        /// </summary>
        BiggerThanOrEqual,
        /// <summary>
        /// Pattern match, SQL LIKE. The pattern's wildcard characters follow the provider's LIKE
        /// rules.
        /// </summary>
        Like,
        NotLike
    }
}
