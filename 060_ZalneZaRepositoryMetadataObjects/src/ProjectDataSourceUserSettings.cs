using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Connection user settings.
    /// </summary>
    public class ProjectDataSourceUserSettings
    {
        /// <summary>
        /// Version number written into the root element of the serialized settings.
        /// </summary>
        private const int Version = 1;

        /// <summary>
        /// Gets or sets the custom connection properties.
        /// </summary>
        /// <value>
        /// The custom connection properties.
        /// </value>
        public string CustomProperties { get; set; }

        /// <summary>
        /// Gets the Analysis Services log file.
        /// </summary>
        /// <value>
        /// The log file.
        /// </value>
        public string AsLogFile { get; set; }

        /// <summary>
        /// Gets the Oracle Alea-EVA state.
        /// </summary>
        /// <value>
        /// The state of the Alea EVA.
        /// </value>
        public int AleaEvaState { get; set; }

        /// <summary>
        /// Gets the SAP language.
        /// </summary>
        /// <value>
        /// The SAP language.
        /// </value>
        public string SapLanguage { get; set; }

        /// <summary>
        /// Gets the SAP client number.
        /// </summary>
        /// <value>
        /// The SAP client number.
        /// </value>
        public int SapClient { get; set; }

        /// <summary>
        /// Serializes the instance to a string.
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            var builder = new XmlBuilder("DriverSpecificSettings", Version);
            builder.AddElement("CustomProperties", CustomProperties);
            builder.AddElement("ASLogFile", AsLogFile);
            builder.AddElement("AleaEVAState", AleaEvaState);
            builder.AddElement("SAPLanguage", SapLanguage);
            builder.AddElement("SAPClient", SapClient);
            return builder.Result;
        }

        /// <summary>
        /// Deserializes the instance from the specified string.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns></returns>
        public bool Deserialize(string xml)
        {
            // Empty or null input is rejected before parsing; a missing child element just leaves
            // its property unchanged.
            ArgumentValidator.IsNotNullOrEmpty("xml", xml);
            var loader = new XmlLoader(xml, true);
            loader.ReadElement<string>("CustomProperties", delegate(string value)
            {
                CustomProperties = value;
            });
            loader.ReadElement<string>("ASLogFile", delegate(string value)
            {
                AsLogFile = value;
            });
            loader.ReadElement<int>("AleaEVAState", delegate(int value)
            {
                AleaEvaState = value;
            });
            loader.ReadElement<string>("SAPLanguage", delegate(string value)
            {
                SapLanguage = value;
            });
            loader.ReadElement<int>("SAPClient", delegate(int value)
            {
                SapClient = value;
            });
            // Always returns true; failures surface as exceptions from the validator or the
            // loader.
            return true;
        }
    }
}
