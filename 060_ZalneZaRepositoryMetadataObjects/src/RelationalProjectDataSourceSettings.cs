using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a project's data source settings specific to relational database.
    /// </summary>
    public class RelationalProjectDataSourceSettings : ProjectDataSourceSettingsBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RelationalProjectDataSourceSettings"/> class.
        /// </summary>
        public RelationalProjectDataSourceSettings()
        {
            Driver = RelationalDriver.Unknown;
            // Olap settings always exist but are read and written only when Driver is Olap.
            OlapSettings = new AleaProjectDataSourceSettings();
        }

        /// <summary>
        /// Gets or sets the relational database driver.
        /// </summary>
        /// <value>
        /// The driver.
        /// </value>
        public RelationalDriver Driver { get; set; }

        /// <summary>
        /// Gets or sets the connection provider identifier.
        /// </summary>
        /// <value>
        /// The provider.
        /// </value>
        public string Provider { get; set; }

        /// <summary>
        /// Gets or sets the Oracle global database and defintions.
        /// </summary>
        /// <value>
        /// The global data source.
        /// </value>
        public string GlobalDataSource { get; set; }

        /// <summary>
        /// Gets the Alea OLAP optimization settings.
        /// </summary>
        /// <value>
        /// The olap settings.
        /// </value>
        public AleaProjectDataSourceSettings OlapSettings { get; private set; }

        /// <summary>
        /// Inherited method.
        /// </summary>
        protected override bool Deserialize(XmlLoader loader)
        {
            if (!loader.SelectElement("Relational"))
                return false;
            loader.ReadElement<RelationalDriver>("Driver", delegate(RelationalDriver value)
            {
                Driver = value;
            });
            loader.ReadElement<string>("Provider", delegate(string value)
            {
                Provider = value;
            });
            // Read from CommandTimeOutSec into CommandTimeOut; Serialize writes the same name
            // back.
            loader.ReadElement<int>("CommandTimeOutSec", delegate(int value)
            {
                CommandTimeOut = value;
            });
            loader.ReadElement<string>("GlobalDataSource", delegate(string value)
            {
                GlobalDataSource = value;
            });
            loader.UnselectElement();
            // The Olap settings are read after the Relational element is closed, so they are a
            // sibling of it, and Serialize writes them in that same order.
            if (Driver == RelationalDriver.Olap && !OlapSettings.DeserializeInternal(loader))
                return false;
            return true;
        }

        /// <summary>
        /// Inherited method.
        /// </summary>
        protected override void Serialize(XmlBuilder builder)
        {
            builder.BeginElement("Relational");
            builder.AddElement("Driver", Driver);
            builder.AddElement("Provider", Provider);
            builder.AddElement("CommandTimeOutSec", CommandTimeOut);
            builder.AddElement("GlobalDataSource", GlobalDataSource);
            builder.EndElement();
            if (Driver == RelationalDriver.Olap)
                OlapSettings.SerializeInternal(builder);
        }
    }
}
