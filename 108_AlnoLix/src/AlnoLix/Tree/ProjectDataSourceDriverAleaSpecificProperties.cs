/*
 * Holds the connection settings for the Alea driver of a project data source and converts them to
 * and from XML. Deserialize reads the children of an "Alea" element, and each ReadElement callback
 * assigns one property. It then looks for a separate "LanguageIdentifier" element holding an
 * "LCID". Serialize writes the same child names under "Alea", along with the inherited
 * CommandTimeOut.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Xml;
using AlnoLix;

namespace AlnoLix.Tree
{
	public class ProjectDataSourceDriverAleaSpecificProperties : ProjectDataSourceDriverSpecificPropertiesBase
	{
		/// <summary>
		/// Only these three get explicit defaults. Port stays 0, SecureConnection stays false and
		/// CertificateFingerprint stays null until set or loaded.
		/// </summary>
		public ProjectDataSourceDriverAleaSpecificProperties()
		{
			Driver = AleaDriver.ODBO;
			LanguageIdentifier = 1033;
			AcceptSelfSignedCertificate = false;
		}
		public AleaDriver Driver { get; set; }
		public int LanguageIdentifier { get; set; }
		public bool AcceptSelfSignedCertificate { get; set; }
		public String CertificateFingerprint { get; set; }
		public int Port { get; set; }
		public bool SecureConnection { get; set; }

		protected override bool Deserialize(XmlLoader loader)
		{
			if (loader.SelectElement("Alea"))
			{
				loader.ReadElement<AleaDriver>("Driver", value => { Driver = value; });
				loader.ReadElement<int>("LanguageIdentifier", value => { LanguageIdentifier = value; });
				loader.ReadElement<int>("CommandTimeOutSec", value => { CommandTimeOut = value; });
				loader.ReadElement<bool>("AcceptSelfSignedCertificate", value => { AcceptSelfSignedCertificate = value; }, true);
				loader.ReadElement<string>("CertificateFingerprint", value => { CertificateFingerprint = value; });
				loader.ReadElement<int>("Port", value => { Port = value; });
				loader.ReadElement<bool>("SecureConnection", value => { SecureConnection = value; });
				loader.UnselectElement();
			}
			// This block runs after the "Alea" block, so when both are present the LCID value
			// replaces the LanguageIdentifier read above. Serialize writes only the "Alea" form.
			if (loader.SelectElement("LanguageIdentifier"))
			{
				loader.ReadElement<int>("LCID", value => { this.LanguageIdentifier = value; });
				loader.UnselectElement();
			}
			// Returns true whether or not either element was found, so an empty document leaves
			// the constructor defaults in place.
			return true;
		}

		protected override void Serialize(XmlBuilder builder)
		{
			builder.BeginElement("Alea");
			builder.AddElement<AleaDriver>("Driver", Driver);
			builder.AddElement<int>("LanguageIdentifier", LanguageIdentifier);
			builder.AddElement<int>("CommandTimeOutSec", CommandTimeOut);
			builder.AddElement<bool>("AcceptSelfSignedCertificate", AcceptSelfSignedCertificate);
			// A null or empty fingerprint writes no element at all. On reload the property then
			// keeps whatever value it already had.
			if (!String.IsNullOrEmpty(CertificateFingerprint))
			{
				builder.AddElement<string>("CertificateFingerprint", CertificateFingerprint);
			}
			builder.AddElement<int>("Port", Port);
			builder.AddElement<bool>("SecureConnection", SecureConnection);
			builder.EndElement();
		}
	}
}
