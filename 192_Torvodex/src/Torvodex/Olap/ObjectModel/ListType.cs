namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
	/// Low bits give the source kind and high bits give the scope; combine one of each. Client is
	/// 1024*16*1024 = 16,777,216 = 2^24, well clear of the kinds.
	/// </summary>
	[System.Flags]
	public enum ListType
	{
		Unknown			= 0,
		Olap			= 1,
		Relational		= 2,
        String = 4,
		DataLink		= 8,
		BIS				= 16,
		Client			= 1024*16*1024,
		Server			= 1024*32*1024,
		Local			= 1024*256*1024,
		Global			= 1024*512*1024,

		// The kinds the client's application context (182) checks, from another version of this enum.
		OleDb			= 32,
		SqlServerOnVision	= 64,
		OnVision		= 128,
		Text			= 256,
		SqlServer		= 512,
		// The kinds the client's member browser (182) reads its columns from the list's reader for.
		Synthetic		= 1024,
		TableNative		= 2048,
		// The names the object properties (191) test: a list of a content package is global; a generational list is a BIS list.
		ContentPackage	= Global,
		Generational	= BIS,
		// The names the client forms (186) use.
		Default = Unknown,
		SetOfLimitationDice = 4096,
		// The names the client's panes (193) use, then their own kinds.
		None = Unknown, OlapList = Olap, RelationalList = Relational, FromSQL = Relational, SqlText = Relational,
		StringList = String, GlobalString = String | Global, DataLinkList = DataLink, DatalinkList = DataLink,
		BisList = BIS, BISList = BIS, Bis = BIS, ClientHierarchySet = Client, IsClientList = Client,
		ServerList = Server, IsServerList = Server, DatabaseHierarchySet = Server, GlobalList = Global,
		IsGlobalList = Global, TabularList = TableNative,
		Actual = 4096, Group = 8192, User = 16384, Variable = 32768, Volatile = 65536,
		// The names the list designers (154) use.
		IsWorkingList = 131072, Parameter = 262144, TargetForm = 524288,
		// The names the spreadsheet dialogs (172) use.
		Remote = Global, List = 1 << 20, Lic = 1 << 21, PickList = 1 << 22,
		// The name the client's spreadsheet (169) tests local lists under.
		LocalMask = Local,
	}
}
