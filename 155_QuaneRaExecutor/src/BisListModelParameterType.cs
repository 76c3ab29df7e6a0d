using System;


namespace QuaneRa.Executor
{
	/// <summary>
	/// Type of parameter
	/// </summary>
	public enum BisListModelParameterType
	{
		/// <summary>
		/// Single parameter (one simple value)
		/// </summary>
		Single,
		/// <summary>
		/// Range parameter (from - to)
		/// </summary>
		Range,
		/// <summary>
		/// List parameter (in sample simple parameters combined by and)
		/// </summary>
		List,
        /// <summary>
        /// List of hierarchies with included and excluded nodes
        /// </summary>
        HierarchyNodes
	}
}
