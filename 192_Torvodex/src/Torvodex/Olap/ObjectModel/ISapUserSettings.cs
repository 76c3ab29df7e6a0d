/*
 * Per-user alias settings holding the SAP client and SAP language as strings.
 */
namespace Torvodex.Olap.ObjectModel
{
	public interface ISapUserSettings : IDatabaseAliasUserSettings
	{
		string SAPClient {get; set;}
		string SAPLanguage {get; set;}
	}
}
