namespace EltaNor.DatabaseInterfaces
{
	/// <summary>
	/// Driver kinds, with explicit numeric values that may be stored.
	/// </summary>
	public enum DatabaseDriverType {
		None = 0,
		ODBO = 1,
		XMLA = 2,
		OLEDB = 3,
		ADONET = 4,
		NativeAlea = 5,
		DataLink = 6,
		MPC = 7,
		BIS = 8,

		// Names the database object model (185) and the drivers give these values.
		Relational,
		MsSqlConnection,
		Unspecified,
		Olap,
		Xmla = XMLA,
		Alea = NativeAlea,
		Mpc = MPC
	}
}
