namespace ZalneZa.Common.Database
{
	/// <summary>
	/// Represents the join-type of a query
	/// </summary>
	public enum JoinType
	{
		/// <summary>
		/// LEFT JOIN
		/// </summary>
		Left,

		/// <summary>
		/// RIGHT JOIN
		/// </summary>
		Right,

		/// <summary>
		/// INNER JOIN
		/// </summary>
		Inner,

		/// <summary>
		/// NATURAL JOIN
		/// </summary>
		Natural,

		/// <summary>
		/// CROSS JOIN
		/// </summary>
		Cross,

		/// <summary>
		/// LEFT OUTER JOIN
		/// </summary>
		LeftOuter,

		/// <summary>
		/// RIGHT OUTER JOIN
		/// </summary>
		RightOuter,

		/// <summary>
		/// FULL OUTER JOIN
		/// </summary>
		FullOuter
	}

	/// <summary>
	/// Represents the operator of a query's condition
	/// </summary>
	public enum QueryOperator
	{
		/// <summary>
		/// AND
		/// </summary>
		And,

		/// <summary>
		/// OR
		/// </summary>
		Or
	}

	/// <summary>
	/// Represents the hints used by the query.
	/// </summary>
	public enum TableHints
	{
		/// <summary>
		/// TABLOCK
		/// </summary>
		TableLock,

		/// <summary>
		/// HOLDLOCK
		/// </summary>
		HoldLock,

		/// <summary>
		/// NOLOCK
		/// </summary>
		NoLock
	}

	/// <summary>
	/// Represents the "IS NULL | IS NOT NULL" operator.
	/// </summary>
	public enum IsOperator
	{
		/// <summary>
		/// IS NULL
		/// </summary>
		IsNull,

		/// <summary>
		/// IS NOT NULL
		/// </summary>
		IsNotNull
	}

    /// <summary>
    /// Represents the provider types
    /// </summary>
	[System.Runtime.Serialization.DataContract]
	public enum ProviderType
    {
        /// <summary>
        /// Represents the Microsoft SQL Server Provider
        /// </summary>
		[System.Runtime.Serialization.EnumMember]
		SqlServer,

        /// <summary>
        /// Represents the Oracle Provider
        /// </summary>
		[System.Runtime.Serialization.EnumMember]
		Oracle
    }
}
