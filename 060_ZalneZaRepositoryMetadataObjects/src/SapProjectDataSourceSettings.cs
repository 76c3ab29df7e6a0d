using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a project's data source settings specific to SAP.
    /// </summary>
    public class SapProjectDataSourceSettings : OlapProjectDataSourceSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SapProjectDataSourceSettings"/> class.
        /// </summary>
        public SapProjectDataSourceSettings()
        {
            // Defaults to 1033 until the element overrides it.
            LanguageIdentifier = 1033;
        }

        /// <summary>
        /// Gets or sets the language identifier.
        /// </summary>
        /// <value>
        /// The language identifier.
        /// </value>
        public int LanguageIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the query variables.
        /// </summary>
        /// <value>
        /// The variables.
        /// </value>
        public string Variables { get; set; }

        /// <summary>
        /// Gets the SAP client number.
        /// </summary>
        /// <value>
        /// The SAP client number.
        /// </value>
        public int SapClient { get; set; }

        /// <summary>
        /// Gets the SAP language.
        /// </summary>
        /// <value>
        /// The SAP language.
        /// </value>
        public string SapLanguage { get; set; }

        /// <summary>
        /// Inherited method.
        /// </summary>
        protected override bool Deserialize(XmlLoader loader)
        {
            if (!loader.SelectElement("SAP"))
                return false;
            // The base OLAP fields are read inside the SAP element, so Serialize writes them in
            // the same place.
            base.Deserialize(loader);
            loader.ReadElement<int>("LanguageIdentifier", delegate(int value)
            {
                LanguageIdentifier = value;
            });
            loader.ReadElement<int>("SapClient", delegate(int value)
            {
                SapClient = value;
            });
            loader.ReadElement<string>("SapLanguage", delegate(string value)
            {
                SapLanguage = value;
            });
            // Variables holds raw XML copied as a fragment, not escaped text, so it must stay
            // well-formed for the round trip.
            loader.GetXmlFragment("Variables", delegate(string value)
            {
                Variables = value;
            });
            loader.UnselectElement();
            return true;
        }

        /// <summary>
        /// Inherited method.
        /// </summary>
        protected override void Serialize(XmlBuilder builder)
        {
            builder.BeginElement("SAP");
            base.Serialize(builder);
            builder.AddElement("LanguageIdentifier", LanguageIdentifier);
            builder.AddElement("SapClient", SapClient);
            builder.AddElement("SapLanguage", SapLanguage);
            builder.AddXmlFragment("Variables", Variables);
            builder.EndElement();
        }
    }
}
