using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Alea OLAP settings, stored under an Alea element.
    /// </summary>
    public class AleaProjectDataSourceSettings : OlapProjectDataSourceSettings
    {
        public AleaProjectDataSourceSettings()
        {
            Driver = AleaDriver.Unknown;
            // 1033 is the default locale identifier when the stored XML gives none.
            LanguageIdentifier = 1033;
            FormattedCellNotes = false;
        }

        public AleaDriver Driver { get; set; }

        public int LanguageIdentifier { get; set; }

        /// <summary>
        /// Port defaults to 0 when it is not set.
        /// </summary>
        public int Port { get; set; }

        public bool SecureConnection { get; set; }

        public bool FormattedCellNotes { get; set; }

        protected override bool Deserialize(XmlLoader loader)
        {
            // Returns false without reading anything when the Alea element is missing, so the
            // caller can try another format.
            if (!loader.SelectElement("Alea"))
                return false;
            base.Deserialize(loader);
            loader.ReadElement<int>("LanguageIdentifier", (value) => { LanguageIdentifier = value; });
            // The CommandTimeOutSec element is read into CommandTimeOut, so the value is kept in
            // seconds.
            loader.ReadElement<int>("CommandTimeOutSec", (value) => { CommandTimeOut = value; });
            loader.ReadElement<int>("Port", (value) => { Port = value; });
            loader.ReadElement<bool>("SecureConnection", (value) => { SecureConnection = value; });
            loader.ReadElement<bool>("FormattedCellNotes", (value) => { FormattedCellNotes = value; });
            loader.UnselectElement();

            // A separate LanguageIdentifier element holding an LCID child is read after the Alea
            // element is closed, and when present its value overrides the one read inside Alea.
            if (loader.SelectElement("LanguageIdentifier"))
            {
                loader.ReadElement<int>("LCID", (value) => { LanguageIdentifier = value; });
                loader.UnselectElement();
            }

            return true;
        }

        /// <summary>
        /// The driver is stored as its own Driver element instead of inside the Alea block.
        /// </summary>
        protected override void LoadDriver(XmlLoader loader)
        {
            loader.ReadElement<AleaDriver>("Driver", (value) => { Driver = value; });
        }

        protected override void Serialize(XmlBuilder builder)
        {
            // Elements are written in the same order they are read in Deserialize, inside one Alea
            // element.
            builder.BeginElement("Alea");
            base.Serialize(builder);
            builder.AddElement("LanguageIdentifier", LanguageIdentifier);
            builder.AddElement("CommandTimeOutSec", CommandTimeOut);
            builder.AddElement("Port", Port);
            builder.AddElement("SecureConnection", SecureConnection);
            builder.AddElement("FormattedCellNotes", FormattedCellNotes);
            builder.EndElement();
        }

        protected override void SaveDriver(XmlBuilder builder)
        {
            builder.AddElement("Driver", Driver);
        }

        /// <summary>
        /// Gives code in this assembly access to the protected deserialization.
        /// </summary>
        internal bool DeserializeInternal(XmlLoader loader)
        {
            return Deserialize(loader);
        }

        internal void SerializeInternal(XmlBuilder builder)
        {
            Serialize(builder);
        }
    }

    /// <summary>
    /// Analysis Services OLAP settings. They are read from an AS element or from an older Yukon
    /// element, and always written as AS.
    /// </summary>
    public class AsProjectDataSourceSettings : OlapProjectDataSourceSettings
    {
        public AsProjectDataSourceSettings()
        {
            Version = ProviderVersion.Automatic;
            LanguageIdentifier = 1033;
            UniqueNameStyle = UniqueNameStyleType.Default;
            // Placeholder members are shown by default.
            ExposePlaceHolderMembers = true;
            ExecutionLocation = ExecutionLocationType.Default;
        }

        public int LanguageIdentifier { get; set; }

        public UniqueNameStyleType UniqueNameStyle { get; set; }

        public bool ExposePlaceHolderMembers { get; set; }

        public ExecutionLocationType ExecutionLocation { get; set; }

        public ProviderVersion Version { get; set; }

        protected override bool Deserialize(XmlLoader loader)
        {
            if (loader.SelectElement("AS"))
            {
                base.Deserialize(loader);
                loader.ReadElement<ProviderVersion>("ProviderVersion", (value) => { Version = value; });
                loader.ReadElement<UniqueNameStyleType>("UniqueNameStyle", (value) => { UniqueNameStyle = value; });
                loader.ReadElement<bool>("ExposePlaceHolderMembers", (value) => { ExposePlaceHolderMembers = value; });
                loader.ReadElement<ExecutionLocationType>("ExecutionLocation", (value) => { ExecutionLocation = value; });
                loader.ReadElement<int>("LanguageIdentifier", (value) => { LanguageIdentifier = value; });
                loader.ReadElement<int>("CommandTimeOutSec", (value) => { CommandTimeOut = value; });
                loader.UnselectElement();
                return true;
            }
            // The older Yukon format only holds the driver, the language and the timeout; every
            // other property keeps its constructor default, and base.Deserialize is not called.
            if (loader.SelectElement("Yukon"))
            {
                loader.ReadElement<OlapDriver>("Driver", (value) => { Driver = value; });
                loader.ReadElement<int>("LanguageIdentifier", (value) => { LanguageIdentifier = value; });
                loader.ReadElement<int>("CommandTimeOutSec", (value) => { CommandTimeOut = value; });
                loader.UnselectElement();
                return true;
            }
            // False means neither the AS nor the Yukon element was found.
            return false;
        }

        protected override void Serialize(XmlBuilder builder)
        {
            builder.BeginElement("AS");
            // Base settings go first inside AS, which matches the order in which they are read
            // back.
            base.Serialize(builder);
            builder.AddElement("ProviderVersion", Version);
            builder.AddElement("UniqueNameStyle", UniqueNameStyle);
            builder.AddElement("ExposePlaceHolderMembers", ExposePlaceHolderMembers);
            builder.AddElement("ExecutionLocation", ExecutionLocation);
            builder.AddElement("LanguageIdentifier", LanguageIdentifier);
            builder.AddElement("CommandTimeOutSec", CommandTimeOut);
            builder.EndElement();
        }

        /// <summary>
        /// The numbers are stored in XML, so existing values must not be renumbered. There is no
        /// value 1.
        /// </summary>
        public enum ExecutionLocationType
        {
            /// <summary>
            /// Use provider defaults. Currently the OLE DB Driver for Microsoft SQL Server Analysis Services will decide
            /// based on the property "Provider Affinity".
            /// </summary>
            Default = 0,

            /// <summary>
            /// Executes the query on the client side.
            /// </summary>
            ClientSide = 2,

            /// <summary>
            /// Executes the query on the Analysis Services server.
            /// </summary>
            ServerSide = 3,
			
            /// <summary>
            /// Unknown execution location.
            /// </summary>
            Unknown = 255
        }

        /// <summary>
        /// The numbers are persisted in the ProviderVersion element, so existing values must stay
        /// as they are.
        /// </summary>
        public enum ProviderVersion
        {
            /// <summary>
            /// Automatically select provider version based on underlying service.
            /// </summary>
            Automatic = 0,

            /// <summary>
            /// SQL Server 2000 Analysis Services supports this version.
            /// </summary>
            V2000 = 1,

            /// <summary>
            /// SQL Server 2005 Analysis Services supports this version.
            /// </summary>
            V2005 = 2,

            /// <summary>
            /// SQL Server 2008 Analysis Services supports this version.
            /// </summary>
            V2008 = 3,

            /// <summary>
            /// SQL Server 2012 Analysis Services supports this version.
            /// </summary>
            V2012 = 4,

            /// <summary>
            /// SQL Server 2014 Analysis Services supports this version.
            /// </summary>
            V2014 = 5,
        }

        /// <summary>
        /// Specifies how unique names will be generated/encoded for relational
        /// dimension attribute panel, relational caption, relational measures and the relational transformation table.
        /// </summary>
        public enum UniqueNameStyleType
        {
            /// <summary>
            /// Persisted as numbers in the UniqueNameStyle element, with 255 marking an unknown
            /// style.
            /// </summary>
            Default = 0,
            KeyPath = 1,
            NamePath = 2,
            Version7X = 3,
			
            /// <summary>
            /// Unknown unique name style.
            /// </summary>
            Unknown = 255
        }
    }

    /// <summary>
    /// Exasol-specific OLAP Project Settings.
    /// </summary>
    public class ExasolProjectDataSourceSettings : OlapProjectDataSourceSettings
    {
        /// <summary>
        /// Creates a new (initialized) instance of the <see cref="ExasolProjectDataSourceSettings"/> class.
        /// </summary>
        public ExasolProjectDataSourceSettings()
        {
            // The driver starts as unknown until one is loaded.
            Driver = OlapDriver.Unknown;
            LanguageIdentifier = 1033;
        }

        /// <summary>
        /// Gets or sets the LanguageIdentifier for this Data Source.
        /// </summary>
        /// <value>The LanguageIdentifier for this Data Source.</value>
        public int LanguageIdentifier { get; set; }

        /// <summary>
        /// Deserializes the specified data using the specified loader.
        /// </summary>
        /// <param name="loader">The loader to be used.</param>
        /// <returns><c>true</c> is the deserialization was successful, <c>false</c> otherwise.</returns>
        protected override bool Deserialize(XmlLoader loader)
        {
            // Returns false when the Exasol element is missing, leaving the caller to try another
            // format.
            if (!loader.SelectElement("Exasol"))
                return false;

            base.Deserialize(loader);
            loader.ReadElement<int>("LanguageIdentifier", (value) => { LanguageIdentifier = value; });
            loader.UnselectElement();
            return true;
        }

        /// <summary>
        /// Serializes the data of this object using the specified XmlBuilder.
        /// </summary>
        /// <param name="builder">The XmlBuilder used for serialization. </param>
        protected override void Serialize(XmlBuilder builder)
        {
            // Only the base settings and the language are written inside the Exasol element; the
            // command timeout is not written here separately.
            builder.BeginElement("Exasol");
            base.Serialize(builder);
            builder.AddElement("LanguageIdentifier", LanguageIdentifier);
            builder.EndElement();
        }
    }
}
