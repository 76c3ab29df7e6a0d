/*
 * Holds the driver-specific connection settings of an Alea data source and maps them to and from
 * XML under an Alea element. The constructor sets starting values that loading can overwrite.
 * Deserialize reads each child of Alea and afterward a separate LanguageIdentifier element, while
 * Serialize writes only the Alea form.
 */
using QuateTo.Tools.Xml;
using XmlBuilder = ZalneZa.Common.Xml.XmlBuilder;

namespace AlnoLix.Tree
{
	public class ProjectDataSourceDriverAleaSpecificProperties : ProjectDataSourceDriverSpecificPropertiesBase
	{
		public ProjectDataSourceDriverAleaSpecificProperties()
		{
			Driver = AleaDriver.ODBO;
			LanguageIdentifier = 0x0409;
			AcceptSelfSignedCertificate = false;
		}

		public AleaDriver Driver { get; set; }

		public int LanguageIdentifier { get; set; }

		public bool AcceptSelfSignedCertificate { get; set; }

		public string CertificateFingerprint { get; set; }

		public int Port { get; set; }

		public bool SecureConnection { get; set; }

		protected override bool Deserialize(XmlLoader loader)
		{
			if (loader.SelectElement("Alea"))
			{
				loader.ReadElement<AleaDriver>("Driver", value => Driver = value);
				loader.ReadElement<int>("LanguageIdentifier", value => LanguageIdentifier = value);
				loader.ReadElement<int>("CommandTimeOutSec", value => CommandTimeOut = value);
				loader.ReadElement<bool>("AcceptSelfSignedCertificate", value => AcceptSelfSignedCertificate = value, true);
				loader.ReadElement<string>("CertificateFingerprint", value => CertificateFingerprint = value);
				loader.ReadElement<int>("Port", value => Port = value);
				loader.ReadElement<bool>("SecureConnection", value => SecureConnection = value);

				loader.UnselectElement();
			}

			// Read after the Alea block, so an LCID found here replaces the LanguageIdentifier
			// read above; Serialize never writes this element.
			if (loader.SelectElement("LanguageIdentifier"))
			{
				loader.ReadElement<int>("LCID", value => LanguageIdentifier = value);

				loader.UnselectElement();
			}

			// Reports success whether or not either element was present.
			return true;
		}

		protected override void Serialize(XmlBuilder builder)
		{
			builder.BeginElement("Alea");

			builder.AddElement<AleaDriver>("Driver", Driver);
			builder.AddElement<int>("LanguageIdentifier", LanguageIdentifier);
			builder.AddElement<int>("CommandTimeOutSec", CommandTimeOut);
			builder.AddElement<bool>("AcceptSelfSignedCertificate", AcceptSelfSignedCertificate);
			// A null or empty fingerprint is left out of the output.
			if (!string.IsNullOrEmpty(CertificateFingerprint))
				builder.AddElement<string>("CertificateFingerprint", CertificateFingerprint);
			builder.AddElement<int>("Port", Port);
			builder.AddElement<bool>("SecureConnection", SecureConnection);

			builder.EndElement();
		}
	}
}
