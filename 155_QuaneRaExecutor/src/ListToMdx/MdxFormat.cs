namespace QuaneRa.Executor.ListToMdx
{
	/// <summary>
	/// Output shapes for GetMDXStatement; Complete returns a full SELECT.
	/// </summary>
	public enum MdxFormat
	{
		Complete,
		SetsOnly,
		Set,
        /// <summary>
        /// set of dimension properties
        /// </summary>
        DimensionProperties,
        /// <summary>
        /// cube name of the set
        /// </summary>
        CubeName,
        AllInOneSet,
        /// <summary>
        /// The statement as the server gets it: the complete SELECT.
        /// </summary>
        Native = Complete
	}
}
