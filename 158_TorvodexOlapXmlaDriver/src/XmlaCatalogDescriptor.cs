namespace Torvodex.Olap.XmlaDriver
{
    /// <summary>
    /// Internal class used to store information about a catalog.
    /// </summary>

    internal class XmlaCatalogDescriptor : EltaNor.DatabaseInterfaces.CatalogDescriptor
    {
        public XmlaCatalogDescriptor(string uniqueName, string dataSource, string caption, DataSourceDescriptor descriptor, string catalog, string url)
            : base(uniqueName, dataSource, caption)
        {
            // XmlaCatalog and XmlaUrl hold the native catalog and server URL this catalog entry
            // came from.
            DataSourceDescriptor = descriptor;
            XmlaCatalog = catalog;
            XmlaUrl = url;
        }

        /// <summary>
        /// Gets the data source descriptor.
        /// </summary>
        /// <value>The data source descriptor.</value>
        public DataSourceDescriptor DataSourceDescriptor { get; private set; }
        public string XmlaCatalog { get; private set; }
        public string XmlaUrl { get; private set; }
    }
}
