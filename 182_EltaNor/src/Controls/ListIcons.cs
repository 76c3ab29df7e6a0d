using EltaNor.Common;

namespace EltaNor.Controls
{
	/// <summary>
	/// The icons of the OLAP browser's nodes: their positions in the image list of the Images purposes.
	/// </summary>
	internal static class ListIcons
	{
		public const int Repository = (int)Images.Repository;
		public const int AliasConnected = (int)Images.Alias;
		public const int AliasDisconnected = (int)Images.AliasLogout;
		public const int FolderStandard = (int)Images.FolderClosed;
		public const int FolderOpen = (int)Images.FolderOpened;
		public const int Cube = (int)Images.Cube;
		public const int Dimension = (int)Images.Dimension;
		public const int DimensionMeasures = (int)Images.Measure;
		public const int Hierarchy = (int)Images.Hierachy;
		public const int CustomHierarchies = (int)Images.Hierachy;
		// Level number n takes the n-th of Level, Level0 ... Level5 (6 and above the last), as ImagesHelper gives them.
		public const int Level = (int)Images.Level1;
		public const int Level0 = (int)Images.Level2;
		public const int Level1 = (int)Images.Level3;
		public const int Level2 = (int)Images.Level4;
		public const int Level3 = (int)Images.Level5;
		public const int Level4 = (int)Images.Level6;
		public const int Level5 = (int)Images.LevelsAll;
		public const int Member = (int)Images.Member;
		public const int NamedSet = (int)Images.Set;
		public const int Tuple = (int)Images.Tuple;
		public const int List = (int)Images.List;
		public const int RList = (int)Images.RelationalList;
		public const int ClientList = (int)Images.ClientList;
		public const int DatalinkList = (int)Images.DatalinkList;
		public const int ExportService = (int)Images.ExportService;
		public const int ExportServiceGroup = (int)Images.ExportServiceGroup;
	}
}
