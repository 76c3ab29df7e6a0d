namespace EltaNor.DatabaseInterfaces
{
	/// <summary>
	/// This enumeration defines identifiers of different specific supported providers
	/// </summary>
	public enum ProviderType : int
	{
		/// <summary>
		/// AS is 0 and the following values count up from there; MDXBuilder only handles AS and
		/// Alea.
		/// </summary>
		Unknown = -1,
		AS = 0,
		Alea,
		Sap,
		TM1,
		MPC,
		Relational,
		DataLink,
		BIS
	}
}
