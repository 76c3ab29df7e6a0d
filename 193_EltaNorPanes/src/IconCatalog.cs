using EltaNor.Common;

namespace EltaNor.Panes
{
    /// <summary>
    /// The image-list indexes the panes' nodes and commands show, by purpose.
    /// </summary>
    internal static class IconCatalog
    {
        public const int ApplicationConfig = (int)Images.Options;
        public const int Help = (int)Images.Help;
        public const int Information = (int)Images.Info;
        public const int MeasureGroup = (int)Images.Measure;
        public const int FormulaRelationalGlobal = (int)Images.RelationalList;
        public const int DimensionFolder = (int)Images.FolderOpened;
        public const int DimensionFolderClosed = (int)Images.FolderClosed;
        public const int DataLink = (int)Images.DatalinkList;
        public const int NewAdhocReport = (int)Images.NewAdhocReport;
    }

    /// <summary>
    /// The places of the new-list commands in the New submenu of a measure node.
    /// </summary>
    internal enum NewListPositions
    {
        NewServerList,
        NewServerListClient
    }

    /// <summary>
    /// The lists of the measures node.
    /// </summary>
    internal static class ListMDModels
    {
        /// <summary>
        /// The places of the new-list commands in the New submenu of the measures node.
        /// </summary>
        internal enum Position
        {
            ServerList,
            GlobalList
        }
    }
}
