namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Represents report catalog user settings.
    /// </summary>
    public interface IReportCatalogUserSettings
    {
        bool ShowSetsInOlapPane { get; set; }
        bool ShowLevelsInOlapPane{ get; set; }
        bool ShowCalculationsInOlapPane { get; set; }
        /// <summary>
        /// Cache size is meaningful only when UseCache is true.
        /// </summary>
        int CacheSize { get; set; }
        bool UseCache { get; set; }
        bool ShowBisParametersInOlapPane { get; set; }
        bool ShowBisColumnsInOlapPane { get; set; }
        /// <summary>
        /// Default writeback mode for reports in this catalog. Each report can override it through
        /// IReport.WritebackMode.
        /// </summary>
        WritebackMode WritebackMode { get; set; }
    }

    /// <summary>
    /// An enumeration of writeback modes.
    /// </summary>
    public enum WritebackMode
    {
        /// <summary>
        /// Default writeback mode (i.e. writeback used if server configured to do so).
        /// </summary>
        Default,

        /// <summary>
        /// Writeback enabled.
        /// </summary>
        Enabled,

        /// <summary>
        /// Writeback disabled.
        /// </summary>
        Disabled
    }

}
