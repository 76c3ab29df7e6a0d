namespace QuaneRa.Executor.ListToMdx
{
	/// <summary>
	/// Types of suppported extended filters
	/// </summary>
	public enum FilterFunctionSupport
	{
        /// <summary>
        /// Level of filter support reported by a transformer; NotSupported comes first.
        /// </summary>
        NotSupported,
		SimpleFilter,
		FilterOnCrossjoin,
		ExtendedFilter,
		NoFilter = NotSupported,
	}
}
