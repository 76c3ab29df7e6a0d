namespace EltaNor.DatabaseInterfaces
{
	/// <summary>
	/// Distribution modes numbered from 0 upward.
	/// </summary>
	public enum WritecellsDistribution : int
	{
		NoDistribution,
		Equal,
		Weighted,
		Absolute,
		ExternalWeighted,
		ExternalWeightedBasic,

		// Names the database object model (185) and the drivers give these values.
		Assign,
		RelativeMixedHierarchies,
		RelativeInPlace,
		RelativeNoSpread,
		PercentAllLeaf,
		PercentAllLeafNonrecursive
	}
}
