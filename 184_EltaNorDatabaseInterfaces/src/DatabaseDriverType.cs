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
		BIS = 8
	}
}
