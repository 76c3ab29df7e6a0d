using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a project's data source settings specific to DataLink.
    /// </summary>
    public class DatalinkProjectDataSourceSettings : ProjectDataSourceSettingsBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatalinkProjectDataSourceSettings"/> class.
        /// </summary>
        public DatalinkProjectDataSourceSettings()
        {
            Driver = DatalinkDriver.Unknown;
            // Defaults to 1033 until the element overrides it.
            LanguageIdentifier = 1033;
        }

        /// <summary>
        /// Gets or sets the DataLink driver.
        /// </summary>
        /// <value>
        /// The driver.
        /// </value>
        public DatalinkDriver Driver { get; set; }

        /// <summary>
        /// Gets or sets the language identifier.
        /// </summary>
        /// <value>
        /// The language identifier.
        /// </value>
        public int LanguageIdentifier { get; set; }

        /// <summary>
        /// Inherited method.
        /// </summary>
        protected override bool Deserialize(XmlLoader loader)
        {
            // When the DataLink element is absent, the driver is set to QueryAnalysis instead of
            // staying Unknown, and loading still reports success.
            if (loader.SelectElement("DataLink"))
            {
                loader.ReadElement<DatalinkDriver>("Driver", delegate(DatalinkDriver value)
                {
                    Driver = value;
                });
                loader.ReadElement<int>("LanguageIdentifier", delegate(int value)
                {
                    LanguageIdentifier = value;
                });
                loader.UnselectElement();
            }
            else
                Driver = DatalinkDriver.QueryAnalysis;
            // Always succeeds, unlike the other settings classes, which return false when their
            // element is missing.
            return true;
        }

        /// <summary>
        /// Inherited method.
        /// </summary>
        protected override void Serialize(XmlBuilder builder)
        {
            builder.BeginElement("DataLink");
            builder.AddElement("Driver", Driver);
            builder.AddElement("LanguageIdentifier", LanguageIdentifier);
            builder.EndElement();
        }
    }
}
