/*
 * Holds the MPC-specific driver settings of a project data source. It writes them into an MPC
 * element and reads them back through the base class's XML hooks. A new instance starts with the
 * ODBO driver.
 */
using QuateTo.Tools.Xml;
using XmlBuilder = ZalneZa.Common.Xml.XmlBuilder;

namespace AlnoLix.Tree
{
    public class ProjectDataSourceDriverMPCSpecificProperties : ProjectDataSourceDriverSpecificPropertiesBase
    {
        #region Properties

        public ProjectDataSourceDriverMPCSpecificProperties()
            : base()
        {
            Driver = OlapDriver.ODBO;
        }

        public string MeasureDimension { get; set; }
        public OlapDriver Driver { get; set; }
        public bool AcceptSelfSignedCertificate { get; set; }
        public string CertificateFingerprint { get; set; }
        public bool SortDimensions { get; set; }

        #endregion

        #region ProjectDataSourceDriverSpecificPropertiesBase redefinition

        protected override bool Deserialize(XmlLoader loader)
        {
            loader.SelectElement("MPC");

            // Driver is read before SortDimensions because the latter's default depends on it. A
            // missing Driver element falls back to ODBO.
            if (!loader.ReadElement<OlapDriver>("Driver", value => Driver = value))
                Driver = OlapDriver.ODBO;
            loader.ReadElement<string>("MeasureDimension", value => MeasureDimension = value);
            loader.ReadElement<bool>("AcceptSelfSignedCertificate", value => AcceptSelfSignedCertificate = value);
            loader.ReadElement<string>("CertificateFingerprint", value => CertificateFingerprint = value);
            // Example: a file without SortDimensions loads it as true when Driver is XMLA and as
            // false when Driver is ODBO.
            if (!loader.ReadElement<bool>("SortDimensions", value => SortDimensions = value))
                SortDimensions = Driver == OlapDriver.XMLA; // old driver manages dimension without sorting

            // Pairs with SelectElement above. The method reports success whether or not any
            // element was found.
            loader.UnselectElement();
            return true;
        }

        protected override void Serialize(XmlBuilder builder)
        {
            builder.BeginElement("MPC");

            builder.AddElement<OlapDriver>("Driver", Driver);
            builder.AddElement<string>("MeasureDimension", MeasureDimension);
            builder.AddElement<bool>("AcceptSelfSignedCertificate", AcceptSelfSignedCertificate);
            // The fingerprint is omitted when null or empty, so such a file has no
            // CertificateFingerprint element. Every other property is written unconditionally.
            if (!string.IsNullOrEmpty(CertificateFingerprint))
                builder.AddElement<string>("CertificateFingerprint", CertificateFingerprint);
            builder.AddElement<bool>("SortDimensions", SortDimensions);

            builder.EndElement();
        }

        #endregion
    }

}
