namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Representing the catalog type.
    /// </summary>
    public enum ReportCatalogType
    {
        Unknown,
        /// <summary>
        /// Catalog built on the onVision object model.
        /// </summary>
        EvroLix,
        TorvodexPlain
    }
}
