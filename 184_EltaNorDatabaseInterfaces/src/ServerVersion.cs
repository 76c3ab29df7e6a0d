namespace EltaNor.DatabaseInterfaces {
	/// <summary>
	/// Versions are grouped by product in numeric ranges; the gaps keep room for each product's own
	/// values.
	/// </summary>
	public enum ServerVersion : int {
		Unknown = -1,
		AS2000 = 0,
		AS2005,
		AS2008,
		BIS11 = 10,
		BIS12,
		Alea10 = 21,
		Alea103,
		Alea1031,
		MPC10 = 30,
		MPC102,

		// Names the database object model (185) and the drivers give these values.
		BIS83,
		BIS84,
		Uninitialized,
		Version4,
		Cataia,
		UnSet,
		SAPBW35,
		SAPBW4HANA,
		SAPBW4HANAOld,
		Geisha,
		GeishaOld,
		Invalid,
		Mosel22,
		MSAS2000 = AS2000,
		MASA2005 = AS2005,
		MASA2008 = AS2008,

		// The version after AS2008 that the list executor (155) tells apart.
		Version_2008R2 = 3,
		// The names the list designers (154) use.
		SQLServer2005 = 50,
	}
}
