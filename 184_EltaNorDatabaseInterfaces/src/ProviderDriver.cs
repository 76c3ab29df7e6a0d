namespace EltaNor.DatabaseInterfaces
{
	/// <summary>
	/// This enumeration defines constants that specify different OLE DB providers for an
	/// OLAP database.
	/// </summary>
	public enum ProviderDriver : int			// Removed flags, we are only using it for one flag at a time.
	{
		/// <summary>
		/// Unknown is -1; the other values are grouped in ranges (0–1, 10–13, 20), so the numbers
		/// are not consecutive.
		/// </summary>
		Unknown = -1,
		ODBO = 0,//Connection to MSAS servers/others XMLA compliant servers
		/// <summary>
		/// Marked by its own comment as not working.
		/// </summary>
		XMLA = 1, //It won't function
		ODBC = 10, //XMLA Compliant servers
		OLEDB = 11, //Driver for native OLAP providers (e.g. Alea)
		ADONET = 12, //In addition to odbo
		Custom = 13, //In addition to odbo.
		Native = 20, //MPC

		// Names the database object model (185) and the drivers give these values.
		Oracle,
		Access2003dll,
		Access2007dll,
		SqlServer,
		Alea10NativeDB,
		Alea10NativeServer,
		msolap,
		Alea,
		PalX,
		Adomd,
		AdoLayer,
		DatasourceConnector,
		// The name the client's application context (182) checks.
		Mondrian_MySql,
		// Drivers 192's aliases name.
		Kernel, OdbcDsn, LinkTable, Bfc, BIS,
		// Drivers the object properties (191) test for: Alea over ODBC, Mondrian over SQL Server 2005.
		AleaOdbc = 39, MondrianSql2005 = 45,
		Xmla = XMLA,
		OleDB = OLEDB,
		// The names the client forms (186) use.
		MSOLAP = msolap,
		Relational_ODBC = ODBC,
		Relational_OLEDB = OLEDB,
		Relational_Custom = Custom,
		NetProvider = ADONET,
		Relational = 40,
		MSOLAP90 = 41,
		MPC = 42,
		MultiSourcing = 43,
		FusionMds = 44,
		// The drivers the client's panes (193) name.
		ODBCBridge = ODBC, SsasOleDb = ODBO,
		SybaseIQ = 46, ALETRAAdvantageForSAPBW = 47, Aleph6 = 48, DatamartDatabase = 49, IntelliSight = 50
	}
}
