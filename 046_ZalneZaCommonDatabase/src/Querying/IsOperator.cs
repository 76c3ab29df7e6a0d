namespace ZalneZa.Common.Database.Querying
{
    /// <summary>
    /// Null test, which needs no value. It is used because comparing with '=' to NULL does not
    /// match in SQL.
    /// </summary>
    public enum IsOperator
    {
        /// <summary>
        /// SQL operator IS NULL
        /// </summary>
        IsNull,
        /// <summary>
        /// SQL operator IS NOT NULL
        /// </summary>
        IsNotNull
    }
}
