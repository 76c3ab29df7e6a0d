/*
 * Assigns fixed numeric log identifiers: 1 to 3 for severity-style entries, 1201 to 1209 for named
 * operations, and 1220 to 1229 for trace and dialog entries.
 */
namespace Torvodex.Dorveren.SsoProvider
{
	public enum LogID
	{
		/// <summary>
		/// Every member has an explicit value, so reordering members does not change any ID's
		/// number.
		/// </summary>
		CriticalError = 1,
		Error = 2,
		Warning = 3,
		Initialize = 1201,
		Close = 1202,
		InformationalFunction = 1203,
		OpenDialog = 1204,
		CloseDialog = 1205,
		UserGroups = 1206,
		FilterredUsers = 1207,
		MemberValid = 1208,
		CurrentUser = 1209,

		// provider, user interface and security service entries
		DC_SSOPROVIDERBASE_TRACE = 1220,
		ID_CloseSsoProviderLog = 1221,
		ID_DialogResultLog = 1222,
		ID_ProviderInformationLog = 1223,
		ID_ShowDialogLog = 1224,
		ID_WriteSsoProviderLog = 1225,
		MD_SSOOPROVIDER_GETGROUPUSERS = 1226,
		MD_SSOOPROVIDER_ISVALID = 1227,
		MD_SSOOPROVIDER_SSOPROVIDER_ERR = 1228,
		PROVIDER_SPECIFIC_INFORMATION = 1229,
	};
}
