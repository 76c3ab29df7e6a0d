/*
 * Exposes the LDAP provider's localized UI text as static properties. Each property reads one
 * named entry from the Resource object inherited through the base Strings class, and looks it up
 * again on every read because nothing is cached here. The properties are grouped by where the text
 * appears: settings tab pages and their labels, authentication check boxes, administrator
 * credentials, paging options, validation errors, and the search control. Keys are plain string
 * literals that often differ from the property names, so a renamed resource entry must be renamed
 * here too; the compiler cannot catch a mismatch.
 */
using System.Text;

namespace AlnoLix.LdapSsoProvider 
{
	internal class Strings : ZalneZa.Repository.SsoProvider.Strings 
	{

		#region Constants and Fields

		/// <summary>
		/// Carries no state. All members are static, so callers never need an instance.
		/// </summary>
		public Strings ()
		{
		}

		/// <summary>
		/// The General tab: the server name, root DN and port number labels that follow.
		/// </summary>
		internal static string SettingsPageGeneral
		{
			get { return Strings.Resource.GetString("tabPageGeneral");}
		}

		internal static string SettingsServerName
		{
			get { return Strings.Resource.GetString("lblServerName");}
		}

		internal static string SettingsRootDn
		{
			get { return Strings.Resource.GetString("lblRootDN");}
		}

		internal static string SettingsPortNumber
		{
			get { return Strings.Resource.GetString("lblPortNumber");}
		}

		/// <summary>
		/// The User tab: the query that lists all users and the attribute names for member-of,
		/// name, id and description.
		/// </summary>
		internal static string SettingsPageUser
		{
			get { return Strings.Resource.GetString("tabPageUser");}
		}

		internal static string SettingsAllUsersQuery
		{
			get { return Strings.Resource.GetString("lblAllUsersQuery");}
		}

		internal static string SettingsMemberOfAttr
		{
			get { return Strings.Resource.GetString("lblMemberOfAttr");}
		}

		internal static string SettingsUserNameAttr
		{
			get { return Strings.Resource.GetString("lblUserNameAttr");}
		}

		internal static string SettingsUserIdAttr
		{
			get { return Strings.Resource.GetString("lblUserIdAttr");}
		}

		internal static string SettingsUserDescAttr
		{
			get { return Strings.Resource.GetString("lblUserDescAttr");}
		}

		/// <summary>
		/// The Group tab mirrors the User tab: the query that lists all groups and the members,
		/// name, id and description attributes.
		/// </summary>
		internal static string SettingsPageGroup
		{
			get { return Strings.Resource.GetString("tabPageGroup");}
		}

		internal static string SettingsAllGroupsQuery
		{
			get { return Strings.Resource.GetString("lblAllGroupsQuery");}
		}

		internal static string SettingsMembersAttr
		{
			get { return Strings.Resource.GetString("lblMembersAttr");}
		}

		internal static string SettingsGroupNameAttr
		{
			get { return Strings.Resource.GetString("lblGroupNameAttr");}
		}

		internal static string SettingsGroupIdAttr
		{
			get { return Strings.Resource.GetString("lblGroupIdAttr");}
		}

		internal static string SettingsGroupDescAttr
		{
			get { return Strings.Resource.GetString("lblGroupDescAttr");}
		}

		/// <summary>
		/// The authentication tab: a caption followed by one check box label per option, from None
		/// through FromGroups.
		/// </summary>
		internal static string SettingsPageAuthType
		{
			get { return Strings.Resource.GetString("tabPageAuthType");}
		}

		internal static string SettingsAuthenticationType
		{
			get { return Strings.Resource.GetString("lblAuthenticationType");}
		}

		internal static string SettingsNone
		{
			get { return Strings.Resource.GetString("chkNone");}
		}

		internal static string SettingsSecure
		{
			get { return Strings.Resource.GetString("chkSecure");}
		}

		internal static string SettingsSsl
		{
			get { return Strings.Resource.GetString("chkSSL");}
		}

		internal static string SettingsReadOnlyServer
		{
			get { return Strings.Resource.GetString("chkReadOnlyServer");}
		}

		internal static string SettingsAnonymous
		{
			get { return Strings.Resource.GetString("chkAnonymous");}
		}

		internal static string SettingsFastBind
		{
			get { return Strings.Resource.GetString("chkFastBind");}
		}

		internal static string SettingsSigning
		{
			get { return Strings.Resource.GetString("chkSigning");}
		}

		internal static string SettingsSealing
		{
			get { return Strings.Resource.GetString("chkSealing");}
		}

		internal static string SettingsDelegation
		{
			get { return Strings.Resource.GetString("chkDelegation");}
		}

		internal static string SettingsServerBind
		{
			get { return Strings.Resource.GetString("chkServerBind");}
		}

		internal static string SettingsFromGroups
		{
			get { return Strings.Resource.GetString("chkFromGroups");}
		}

		/// <summary>
		/// The administrator tab: account name and password labels.
		/// </summary>
		internal static string SettingsPageAdmin
		{
			get { return Strings.Resource.GetString("tabPageAdmin");}
		}

		internal static string SettingsAdminUserName
		{
			get { return Strings.Resource.GetString("lblAdminName");}
		}

		internal static string SettingsAdminPassword
		{
			get { return Strings.Resource.GetString("lblAdminPwd");}
		}

		/// <summary>
		/// The details tab: the paging check box, page size and size limit labels.
		/// </summary>
		internal static string SettingsPageDetails
		{
			get { return Strings.Resource.GetString("tabPageDetails");}
		}

		internal static string SettingsEnablePagingMembers
		{
			get { return Strings.Resource.GetString("checkEnablePagingMembers");}
		}

		internal static string SettingsPageSize
		{
			get { return Strings.Resource.GetString("labelPageSize");}
		}

		internal static string SettingsSizeLimit
		{
			get { return Strings.Resource.GetString("labelSizeLimit");}
		}

		/// <summary>
		/// Messages for required settings left empty. There is one per required field: server, root
		/// DN, port, the two queries and their key attributes. Description attributes have no such
		/// message.
		/// </summary>
		internal static string SettingsErrorServerNameEmpty
		{
			get { return Strings.Resource.GetString("Settings_Error_ServerName_Empty");}
		}

		internal static string SettingsErrorRootDnEmpty
		{
			get { return Strings.Resource.GetString("Settings_Error_RootDn_Empty");}
		}

		internal static string SettingsErrorPortNumberEmpty
		{
			get { return Strings.Resource.GetString("Settings_Error_PortNumber_Empty");}
		}

		internal static string SettingsErrorAllUsersQueryEmpty
		{
			get { return Strings.Resource.GetString("Settings_Error_AllUsersQuery_Empty");}
		}

		internal static string SettingsErrorMemberOfAttrEmpty
		{
			get { return Strings.Resource.GetString("Settings_Error_MemberOfAttr_Empty");}
		}

		internal static string SettingsErrorUserNameAttrEmpty
		{
			get { return Strings.Resource.GetString("Settings_Error_UserNameAttr_Empty");}
		}

		internal static string SettingsErrorUserIdAttrEmpty
		{
			get { return Strings.Resource.GetString("Settings_Error_UserIdAttr_Empty");}
		}

		internal static string SettingsErrorAllGroupsQueryEmpty
		{
			get { return Strings.Resource.GetString("Settings_Error_AllGroupsQuery_Empty");}
		}

		internal static string SettingsErrorMembersAttrEmpty
		{
			get { return Strings.Resource.GetString("Settings_Error_MembersAttr_Empty");}
		}

		internal static string SettingsErrorGroupNameAttrEmpty
		{
			get { return Strings.Resource.GetString("Settings_Error_GroupNameAttr_Empty");}
		}

		internal static string SettingsErrorGroupIdAttrEmpty
		{
			get { return Strings.Resource.GetString("Settings_Error_GroupIdAttr_Empty");}
		}

		/// <summary>
		/// Messages for failures beyond empty fields: unreachable server, rejected credentials, bad
		/// root directory, invalid authentication type combinations, a catch-all unknown error and
		/// a non-numeric entry.
		/// </summary>
		internal static string SettingsErrorInvalidServerAddress
		{
			get { return Strings.Resource.GetString("Settings_Error_Invalid_Server_Address");}
		}

		internal static string SettingsErrorInvalidCredentials
		{
			get { return Strings.Resource.GetString("Settings_Error_Invalid_Credentials");}
		}

		internal static string SettingsErrorInvalidRootDirectory
		{
			get { return Strings.Resource.GetString("Settings_Error_Invalid_Root_Directory");}
		}

		internal static string SettingsErrorInvalidAuthTypes
		{
			get { return Strings.Resource.GetString("Settings_Error_Invalid_Auth_Types");}
		}

		internal static string SettingsErrorUnknown
		{
			get { return Strings.Resource.GetString("Settings_Error_Unknown");}
		}

		internal static string SettingsErrorInvalidNumber
		{
			get { return Strings.Resource.GetString("Settings_Error_InvalidNumber");}
		}

		/// <summary>
		/// Captions for the search control's group box and its two choices, user or group.
		/// </summary>
		internal static string SearchForUser
		{
			get { return Strings.Resource.GetString("rbSearchForUser");}
		}

		internal static string SearchForGroup
		{
			get { return Strings.Resource.GetString("rbSearchForGroup");}
		}

		internal static string SearchType
		{
			get { return Strings.Resource.GetString("gbSearchType");}
		}

		/// <summary>
		/// These four entries are looked up under keys identical to their property names.
		/// </summary>
		internal static string LdapSsoProvider1
		{
			get { return Strings.Resource.GetString("LdapSsoProvider1");}
		}

		internal static string LdapSsoProvider2
		{
			get { return Strings.Resource.GetString("LdapSsoProvider2");}
		}

		internal static string LdapSsoProvider3
		{
			get { return Strings.Resource.GetString("LdapSsoProvider3");}
		}

		internal static string LdapSsoProvider4
		{
			get { return Strings.Resource.GetString("LdapSsoProvider4");}
		}

		#endregion
	}
}
