namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// All different database types.
	/// </summary>
	public enum DatabaseAliasType
	{
		/// <summary>
		/// Unknown is -1, so AS2K is 0, and an unset value reads as AS2K, not Unknown.
		/// </summary>
		Unknown = -1,
		AS2K,
		Alea,
		Sap,
		TM1,
		Yukon,
		MPC,
		Relational,
		DataLink,
		YukonRS
	}
}
