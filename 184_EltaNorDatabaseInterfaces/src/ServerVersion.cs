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
		MPC102
	}
}
