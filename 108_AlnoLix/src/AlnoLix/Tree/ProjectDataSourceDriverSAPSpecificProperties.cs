/*
 * Holds the settings for one kind of data source driver and maps them to and from XML. Serialize
 * writes them inside one wrapper element. Deserialize reads them back only when that element is
 * present and otherwise leaves the current values in place.
 */
using System;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tree
{
    public class ProjectDataSourceDriverSapSpecificProperties : ProjectDataSourceDriverSpecificPropertiesBase
    {
        /// <summary>
        /// Defaults are the XMLA driver and language identifier 1033. The other properties keep
        /// their type defaults: false, 0 or null.
        /// </summary>
        public ProjectDataSourceDriverSapSpecificProperties()
        {
            OlapDriver = OlapDriver.XMLA;
            this.LanguageIdentifier = 1033;
        }

        public Int32 LanguageIdentifier { get; set; }

        public OlapDriver OlapDriver { get; set; }

        public Boolean AcceptSelfSignedCertificate { get; set; }

        public String CertificateFingerprint { get; set; }

        public String Variables { get; set; }

        public Int32 SapClient { get; set; }

        public String SapLanguage { get; set; }

        protected override Boolean Deserialize(XmlLoader loader)
        {
            // When the wrapper element is missing, every property keeps its current value, and the
            // method still returns true.
            if (loader.SelectElement("SAP"))
            {
                loader.ReadElement("Driver", (OlapDriver value) => { this.OlapDriver = value; });
                loader.ReadElement("LanguageIdentifier", (Int32 value) => { this.LanguageIdentifier = value; });
                loader.ReadElement("SapClient", (Int32 value) => { this.SapClient = value; });
                loader.ReadElement("SapLanguage", (String value) => { this.SapLanguage = value; });
                // Variables is read as a raw XML fragment rather than element text, which matches
                // the AddXmlFragment call in Serialize.
                loader.GetXmlFragment("Variables", (String value) => { this.Variables = value; });
                loader.ReadElement("AcceptSelfSignedCertificate", (Boolean value) => { this.AcceptSelfSignedCertificate = value; });
                loader.ReadElement("CertificateFingerprint", (String value) => { this.CertificateFingerprint = value; });
                loader.UnselectElement();
            }
            return true;
        }

        protected override void Serialize(XmlBuilder builder)
        {
            builder.BeginElement("SAP");
            builder.AddElement("Driver", OlapDriver);
            builder.AddElement("LanguageIdentifier", this.LanguageIdentifier);
            builder.AddElement("SapClient", this.SapClient);
            builder.AddElement("SapLanguage", this.SapLanguage);
            builder.AddXmlFragment("Variables", this.Variables);
            builder.AddElement("AcceptSelfSignedCertificate", this.AcceptSelfSignedCertificate);
            // The fingerprint is written only when it has text. The other six values are written
            // every time.
            if (!String.IsNullOrEmpty(this.CertificateFingerprint))
            {
                builder.AddElement("CertificateFingerprint", this.CertificateFingerprint);
            }
            builder.EndElement();
        }
    }
}
