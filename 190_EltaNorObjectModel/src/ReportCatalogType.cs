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
        TorvodexPlain,
        // The names the client forms (186) use.
        Public = 3,
        Private = 4,
        // The kind the application studio admin tool (040) creates.
        Collaborative = 5,
    }
}
