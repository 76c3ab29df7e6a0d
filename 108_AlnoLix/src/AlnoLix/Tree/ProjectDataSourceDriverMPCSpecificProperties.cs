/*
 * Holds the MPC driver settings of a project data source (OLAP driver, measure dimension,
 * certificate options and dimension sorting) and round-trips them through an XML element named
 * MPC. Serialize writes each setting as a child of MPC. Deserialize selects the same element,
 * reads the children back and fills in defaults when Driver or SortDimensions is missing.
 */
using ZalneZa.Common.Xml;

namespace AlnoLix.Tree
{
    public class ProjectDataSourceDriverMPCSpecificProperties : ProjectDataSourceDriverSpecificPropertiesBase {
        public ProjectDataSourceDriverMPCSpecificProperties() {
            // ODBO is the starting driver, the same value Deserialize falls back to.
            Driver = OlapDriver.ODBO;
        }


        /// <summary>
        /// The name of your measure dimension in Microsoft Cube
        /// </summary>
        public string MeasureDimension { get; set; }
        public OlapDriver Driver { get; set ; }

        /// <summary>
        /// Accept self signed certificate
        /// </summary>
        public bool AcceptSelfSignedCertificate { get; set ; }

        /// <summary>
        /// Self signed certificate finger print
        /// </summary>
        public string CertificateFingerprint {get; set; }
        /// <summary>
        /// Sort the Dimension in the Tree Control (BI Studio)
        /// </summary>
        public bool SortDimensions { get; set; }

        protected override bool Deserialize(XmlLoader loader) {
            
            loader.SelectElement("MPC");
            // A missing Driver element falls back to ODBO, so the SortDimensions default below
            // always sees a defined driver.
            if ( ! loader.ReadElement<OlapDriver>("Driver", (value) => Driver = value ) ){
                Driver = OlapDriver.ODBO;
            }

            loader.ReadElement<string>("MeasureDimension", (value) => MeasureDimension = value);
            loader.ReadElement<bool>("AcceptSelfSignedCertificate", (value) => AcceptSelfSignedCertificate = value);
            loader.ReadElement<string>("CertificateFingerprint", (value) => CertificateFingerprint = value);
            // This must run after Driver is read because its fallback depends on it: a missing
            // element gives true for XMLA and false for ODBO.
            if (!loader.ReadElement<bool>("SortDimensions", (value) => SortDimensions = value))
            {
                SortDimensions = Driver == OlapDriver.XMLA;
            }
            // Pairs with SelectElement("MPC") above so the loader leaves the MPC element.
            loader.UnselectElement();

            // Always reports success; a missing element only leads to a default, never to failure.
            return true;
        }



        protected override void Serialize(XmlBuilder builder) {
            builder.BeginElement("MPC");
            builder.AddElement<OlapDriver>("Driver", Driver);
            builder.AddElement<string>("MeasureDimension", MeasureDimension);
            builder.AddElement<bool>("AcceptSelfSignedCertificate", AcceptSelfSignedCertificate);
            // A null or empty fingerprint is not written at all.
            if (! string.IsNullOrEmpty(CertificateFingerprint)){
                builder.AddElement<string>("CertificateFingerprint", CertificateFingerprint);
            }
            builder.AddElement<bool>("SortDimensions", SortDimensions);
            builder.EndElement();
        }


    }
}
