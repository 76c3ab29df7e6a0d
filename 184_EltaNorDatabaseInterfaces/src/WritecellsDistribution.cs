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
		ExternalWeightedBasic
	}
}
