/*
 * Holds the SAP-specific settings of a project data source driver and maps them to and from XML
 * under an SAP element. The constructor sets defaults first, and Deserialize then overwrites them
 * from whatever the loader finds. Serialize writes the same element names in the same order.
 * CertificateFingerprint is left out when it is null or empty.
 */
namespace AlnoLix.Tree
{
    using QuateTo.Tools.Xml;
    using XmlBuilder = ZalneZa.Common.Xml.XmlBuilder;

    public class ProjectDataSourceDriverSapSpecificProperties : ProjectDataSourceDriverSpecificPropertiesBase
    {
        public ProjectDataSourceDriverSapSpecificProperties()
        {
            // These defaults stay in place when the XML has no SAP element, because Deserialize
            // only assigns inside that branch.
            this.OlapDriver = AlnoLix.Tree.OlapDriver.XMLA;
            this.LanguageIdentifier = 0x409;
        }

        /// <summary>
        /// Returns true even when SAP is absent; a missing section is treated as success and leaves
        /// the constructor defaults.
        /// </summary>
        protected override bool Deserialize(XmlLoader loader)
        {
            if (loader.SelectElement("SAP"))
            {
                loader.ReadElement<OlapDriver>("Driver", delegate (OlapDriver value) {
                    this.OlapDriver = value;
                });
                loader.ReadElement<int>("LanguageIdentifier", delegate (int value) {
                    this.LanguageIdentifier = value;
                });
                // Variables is taken as a raw XML fragment rather than a typed value, matching
                // AddXmlFragment in Serialize.
                loader.GetXmlFragment("Variables", delegate (string value) {
                    this.Variables = value;
                });
                loader.ReadElement<bool>("AcceptSelfSignedCertificate", delegate (bool value) {
                    this.AcceptSelfSignedCertificate = value;
                });
                loader.ReadElement<string>("CertificateFingerprint", delegate (string value) {
                    this.CertificateFingerprint = value;
                });
                // Runs only after a successful SelectElement, so every select is paired with an
                // unselect.
                loader.UnselectElement();
            }
            return true;
        }

        protected override void Serialize(XmlBuilder builder)
        {
            builder.BeginElement("SAP");
            builder.AddElement<OlapDriver>("Driver", this.OlapDriver);
            builder.AddElement<int>("LanguageIdentifier", this.LanguageIdentifier);
            builder.AddXmlFragment("Variables", this.Variables);
            builder.AddElement<bool>("AcceptSelfSignedCertificate", this.AcceptSelfSignedCertificate);
            // A null or empty fingerprint writes no element at all, instead of an empty one.
            if (!string.IsNullOrEmpty(this.CertificateFingerprint))
            {
                builder.AddElement<string>("CertificateFingerprint", this.CertificateFingerprint);
            }
            // Closes the SAP element opened by BeginElement; the two calls must stay paired.
            builder.EndElement();
        }

        public bool AcceptSelfSignedCertificate { get; set; }

        public string CertificateFingerprint { get; set; }

        public int LanguageIdentifier { get; set; }

        public OlapDriver OlapDriver { get; set; }

        public string Variables { get; set; }
    }
}
