/*
 * Shared OLAP connection settings layered on the common data source settings: the driver, whether
 * a self-signed certificate is accepted, and a certificate fingerprint. Serialize and Deserialize
 * write and read these as elements at the current XML position, so a subclass such as the Essbase
 * settings can wrap them in its own element.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common.Xml;

    public abstract class OlapProjectDataSourceSettings : ProjectDataSourceSettingsBase
    {
        protected OlapProjectDataSourceSettings()
        {
            this.Driver = OlapDriver.Unknown;
        }

        public OlapDriver Driver { get; set; }

        public bool AcceptSelfSignedCertificate { get; set; }

        public string CertificateFingerprint { get; set; }

        protected override bool Deserialize(XmlLoader loader)
        {
            this.LoadDriver(loader);
            loader.ReadElement<bool>("AcceptSelfSignedCertificate", value => AcceptSelfSignedCertificate = value);
            loader.ReadElement<string>("CertificateFingerprint", value => CertificateFingerprint = value);

            return true;
        }

        protected override void Serialize(XmlBuilder builder)
        {
            this.SaveDriver(builder);
            builder.AddElement("AcceptSelfSignedCertificate", AcceptSelfSignedCertificate);

            // The fingerprint element is written only when a value is set, so null and empty both
            // produce no element.
            if (!string.IsNullOrEmpty(CertificateFingerprint))
            {
                builder.AddElement("CertificateFingerprint", CertificateFingerprint);
            }
        }

        protected virtual void LoadDriver(XmlLoader loader)
        {
            loader.ReadElement<OlapDriver>("Driver", value => Driver = value);
        }

        protected virtual void SaveDriver(XmlBuilder builder)
        {
            builder.AddElement("Driver", Driver);
        }
    }
}
