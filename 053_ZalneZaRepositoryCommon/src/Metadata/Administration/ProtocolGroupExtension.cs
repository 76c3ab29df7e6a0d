/*
 * Turns a ProtocolGroup value into a display caption with spaces between words, such as "Sso Link"
 * for SsoLink and the plural "Repository Settings" for RepositorySetting.
 */
namespace ZalneZa.Repository.Common.Metadata.Administration
{
	public static class ProtocolGroupExtension
	{
		public static string Caption(this ProtocolGroup protocolGroup)
		{
			switch (protocolGroup)
			{
				case ProtocolGroup.DataObject:
					return "Data Object";
				case ProtocolGroup.SsoLink:
					return "Sso Link";
				case ProtocolGroup.PendingOperations:
					return "Pending Operations";
				case ProtocolGroup.AdvanceCleaning:
					return "Advance Cleaning";
				case ProtocolGroup.UserManagement:
					return "User Management";
				case ProtocolGroup.AuthenticationSystem:
					return "Authentication System";
				case ProtocolGroup.ScheduleActivities:
					return "Schedule Activities";
				case ProtocolGroup.History:
					return "History";
				case ProtocolGroup.RepositorySetting:
					return "Repository Settings";
				case ProtocolGroup.SsoSettings:
					return "Sso Settings";
				default:
					// Enum ToString gives the member name, or the number for an undefined value,
					// so no input throws here.
					return protocolGroup.ToString();
			}
		}
	}
}
