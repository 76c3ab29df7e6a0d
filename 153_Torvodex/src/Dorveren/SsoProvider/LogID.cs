namespace Torvodex.Dorveren.SsoProvider
{
	/// <summary>
	/// Values are explicit, so existing numbers must not change.
	/// </summary>
	public enum LogID
	{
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
		CurrentUser = 1209
	};
}
