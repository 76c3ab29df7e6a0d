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
		BIS,

		// Names the database object model (185) and the drivers give these values.
		Torvodex_DataLink,
		Outlook,
		PrismaPlatform,
		OleDb,
		XmlA,
		Odbo2,
		msolap,
		mondrian,
		orientdb,
		Olap,
		Summary,
		Torvodex_XMLA,
		Torvodex_ODBO,
		Torvodex3,
		SQLServer2000AS,
		SQLServer2005SSAS,
		SAPBW,
		PaloDataProvider,
		Text,
		Palo,
		Ral,
		ADOLayer,
		GeishaAdomd,
		Adomd,
		Mosel,
		DorverenXml,
		alea = Alea,
		sap = Sap,
		Mondrian = mondrian,
		msOLAP = msolap,
		MSOLAP = msolap,
		AnalysisServices = AS,

		// Names the drivers (158, 189, ...) give these values.
		Essbase = 34,
		MSDASQL,
		XmlaOneWayProvider,
		TorvodexXMLA = Torvodex_XMLA,
		GenericXMLA = XmlA,
		SapBw = SAPBW,
		MSAS = AS,

		// Providers the list executor (155) tells apart besides these.
		Ssas2008 = 37,
		PowerOlap,
		AnalysisManager,
		Analysis,
		Msxml,
		MicrosoftOlap,
		Excel,
		Xml,
		SQLServer,
		ProviderTypeATScube,
		// The Oracle OLAP provider the client's member browser (182) rewrites its queries for.
		Oracle
	}
}
