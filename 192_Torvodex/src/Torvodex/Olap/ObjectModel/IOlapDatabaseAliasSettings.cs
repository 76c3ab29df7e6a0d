/*
 * Alias settings for OLAP sources: a dimension-sorting flag, acceptance of self-signed
 * certificates, and a stored certificate fingerprint.
 */
namespace Torvodex.Olap.ObjectModel
{
	public interface IOlapDatabaseAliasSettings
		:
		IDatabaseAliasSettings
	{
		bool SortDimensions{get;set;}
		bool AcceptSelfSignedCertificate{get;set;}
		string CertificateFingerprint{get;set;}
	}
}
