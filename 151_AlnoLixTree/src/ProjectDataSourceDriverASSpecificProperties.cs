/*
 * Stores the settings for an Analysis Server data source driver and converts them to and from XML.
 * The constructor sets the starting values, and Deserialize then overwrites the ones it reads from
 * either an "AS" element or, failing that, a "Yukon" element. Serialize always writes the "AS"
 * form, so settings loaded from "Yukon" are saved back as "AS". CommandTimeOut belongs to the base
 * class but is written together with these properties.
 */
using System;
using QuateTo.Tools.Xml;
using XmlBuilder = ZalneZa.Common.Xml.XmlBuilder;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Represents data source driver specific properties for Analysis Server 
    /// </summary>
    public class ProjectDataSourceDriverASSpecificProperties : ProjectDataSourceDriverSpecificPropertiesBase
    {
        public enum ProviderVersion
        {
            Automatic = 0,
            V2000 = 1,
            V2005 = 2,
            V2008 = 3,
            V2012 = 4,
        }

        public enum UniqueNameStyleType
        {
            Default = 0,
            KeyPath = 1,
            NamePath = 2,
            Version7X = 3,

            Unknown = 255
        }

        /// <summary>
        /// The values are explicit and 1 is skipped, so the numeric value 1 has no name in this
        /// enum.
        /// </summary>
        public enum ExecutionLocationType
        {
            Default = 0,
            ClientSide = 2,
            ServerSide = 3,

            Unknown = 255
        }

        public int LanguageIdentifier { get; set; }

        public ProjectDataSourceDriverASSpecificProperties.UniqueNameStyleType UniqueNameStyle { get; set; }

        public bool ExposePlaceHolderMembers { get; set; }

        public ProjectDataSourceDriverASSpecificProperties.ExecutionLocationType ExecutionLocation { get; set; }

        /// <summary>
        /// Neither this property nor CertificateFingerprint is set in the constructor, so a new
        /// instance starts with false and null.
        /// </summary>
        public bool AcceptSelfSignedCertificate { get; set; }
        public string CertificateFingerprint { get; set; }
        
        public OlapDriver OlapDriver { get; set; }

        public ProviderVersion Version
        {
            get;
            set;
        }

        /// <summary>
        /// Deserialize assigns properties only inside ReadElement callbacks, so these are the
        /// values a freshly built instance holds until a callback replaces them.
        /// </summary>
        public ProjectDataSourceDriverASSpecificProperties()
        {
            this.OlapDriver = OlapDriver.ODBO;
            this.Version = ProviderVersion.Automatic;
            this.LanguageIdentifier = 1033;
            this.UniqueNameStyle = UniqueNameStyleType.Default;
            this.ExposePlaceHolderMembers = true;
            this.ExecutionLocation = ExecutionLocationType.Default;
        }
        
        /// <summary>
        /// Tries the "AS" element first and looks for "Yukon" only when "AS" cannot be selected.
        /// The result is true in every case, including when neither element exists and nothing is
        /// read.
        /// </summary>
        protected override bool Deserialize(XmlLoader loader)
        {
            if (loader.SelectElement("AS") == true)
            {
                // read driver
                loader.ReadElement<OlapDriver>("Driver", (value) => {
                    this.OlapDriver = value;
                });

                // read ProviderVersion
                loader.ReadElement<ProviderVersion>("ProviderVersion", (value) =>
                    {
                        this.Version = value;
                    });

                // read UniqueNameStyle
                loader.ReadElement<UniqueNameStyleType>("UniqueNameStyle", (value) =>
                    {
                        this.UniqueNameStyle = value;
                    });

                // read ExposePlaceHolderMembers
                loader.ReadElement<bool>("ExposePlaceHolderMembers", (value) =>
                    {
                        this.ExposePlaceHolderMembers = value;
                    });

                // read ExecutionLocation
                loader.ReadElement<ExecutionLocationType>("ExecutionLocation", (value) =>
                {
                    this.ExecutionLocation = value;
                });

                // read LanguageIdentifier
                loader.ReadElement<int>("LanguageIdentifier", (value) =>
                {
                    this.LanguageIdentifier = value;
                });

                // read AcceptSelfSignedCertificate
                loader.ReadElement<bool>("AcceptSelfSignedCertificate", (value) =>
                    {
                        this.AcceptSelfSignedCertificate = value;
                    });

                // read CertificateFingerprint
                loader.ReadElement<string>("CertificateFingerprint", (value) =>
                {
                    this.CertificateFingerprint = value;
                });

                // Pairs with the successful SelectElement call above; it is reached only inside
                // that branch, so nothing is unselected when selection failed.
                loader.UnselectElement();
            }
            else if (loader.SelectElement("Yukon") == true)
            {
                // read driver
                loader.ReadElement<OlapDriver>("Driver", (value) => {
                    this.OlapDriver = value;
                });

                // read LanguageIdentifier
                loader.ReadElement<int>("LanguageIdentifier", (value) =>
                {
                    this.LanguageIdentifier = value;
                });

                // The element name has a Sec suffix while the property is called CommandTimeOut;
                // the integer is copied unchanged.
                loader.ReadElement<int>("CommandTimeOutSec", value =>
                {
                    this.CommandTimeOut = value;
                });

                loader.UnselectElement();
            }
            return true;
        }

        protected override void Serialize(XmlBuilder builder)
        {
            // Always writes the "AS" layout, with every element placed inside one AS element that
            // EndElement closes at the end.
            builder.BeginElement("AS");
            builder.AddElement("Driver", this.OlapDriver);
            builder.AddElement("ProviderVersion", this.Version);
            builder.AddElement("UniqueNameStyle", this.UniqueNameStyle);
            builder.AddElement("ExposePlaceHolderMembers", this.ExposePlaceHolderMembers);
            builder.AddElement("ExecutionLocation", this.ExecutionLocation);
            builder.AddElement("LanguageIdentifier", this.LanguageIdentifier);
            builder.AddElement("CommandTimeOutSec", this.CommandTimeOut);
            builder.AddElement("AcceptSelfSignedCertificate", this.AcceptSelfSignedCertificate);
            // The fingerprint element is left out when the value is null or empty, so an empty
            // fingerprint leaves no trace in the XML, while every other element,
            // AcceptSelfSignedCertificate included, is always written.
            if (!string.IsNullOrEmpty(this.CertificateFingerprint))
            {
                builder.AddElement("CertificateFingerprint", this.CertificateFingerprint);
            }
            builder.EndElement();
        }
    }
}
