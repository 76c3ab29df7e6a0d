using System;
using EvroLix.WebConfiguration;
using EltaNor.WindowsSecurity;
using EvroLix.WebConfiguration.Resources;

namespace EvroLix.WebConfiguration.Configuration
{
	using Strings = EvroLix.WebConfiguration.Resources.Strings;
	/// <summary>
	/// Factory for different messages.
	/// </summary>
	/// <remarks>Makes common languages versions integration easier.</remarks>
	public class Messages
	{	
		#region IIs
		/// <summary>
		/// Gets message when app pool successfully created
		/// </summary>
		/// <param name="appPoolName">Application Pool Name</param>
		/// <returns>Formatted string</returns>
		public static string GetMsg_IIs_AppPoolCreationSucceeded(String appPoolName)
		{
			// Every formatting method here passes its arguments in order as {0}, {1} and so on.
			// The matching resource in Strings must not use an index beyond the argument count, or
			// String.Format throws FormatException. A null argument is formatted as an empty
			// string.
			return String.Format(
				Strings.Msg_IIs_AppPoolCreationSucceeded,appPoolName);
		}

		/// <summary>
		/// Gets message when virtual path successfully created
		/// </summary>
		/// <param name="dirName">Directory name</param>
		/// <param name="webSiteName">Web site which this vd belongs to</param>
		/// <returns>Formatted string</returns>
		public static string GetMsg_IIs_VirtualDirectoryCreationSucceeded(String dirName, String webSiteName)
		{
			// {0} is the directory name and {1} is the web site name.
			return String.Format(
				Strings.Msg_IIs_VirtualDirectoryCreationSucceeded,dirName,webSiteName);
		}

		/// <summary>
		/// Gets message with virtual directory pysical path
		/// </summary>
		/// <param name="path">Virtual directory physical path</param>
		/// <returns>Formatted string</returns>
		public static string GetMsg_IIs_PhysicalPath(String path)
		{
			return String.Format(Strings.Msg_IIs_PhysicalPath,path);
		}

		/// <summary>
		/// Gets message when setting anonymous access to virtual directory
		/// </summary>
		/// <returns>Localized string</returns>
		public static string GetMsg_IIs_AnonymousAccessIsEnabled()
		{
			// The resource text is returned without String.Format, so braces in it appear
			// literally.
			return Strings.Msg_IIs_AnonymousAccessIsEnabled;
		}

		/// <summary>
		/// Gets message with anonymous user
		/// </summary>
		/// <param name="userName"></param>
		/// <returns>Formatted string</returns>
		public static string GetMsg_IIs_AnonymousUser(String userName)
		{
			return String.Format(Strings.Msg_IIs_AnonymousUser,userName);
		}

		/// <summary>
		/// Gets message when binding application pool with virtual directory
		/// </summary>
		/// <param name="appPoolName">App pool name</param>
		/// <param name="dirName">Directory name</param>
		/// <returns></returns>
		public static string GetMsg_IIs_BindApplicationPoolToVirtualDirectory(String appPoolName, String dirName)
		{
			// {0} is the application pool name and {1} is the directory name.
			return String.Format(Strings.Msg_IIs_BindApplicationPoolToVirtualDirectory,
				appPoolName, dirName);
		}
		
		#endregion IIs

		#region User

		/// <summary>
		/// Gets message when user account successfully created
		/// </summary>
		/// <param name="userName"></param>
		/// <returns>Formatted string</returns>
		public static string GetMsg_User_UserAccountCreated(String userName)
		{
			return String.Format(Strings.Msg_User_UserAccountCreated,userName);
		}
		#endregion User

		#region Group

		/// <summary>
		/// Gets message when creating new group
		/// </summary>
		/// <param name="groupName"></param>
		/// <returns>Localized string</returns>
		public static string GetMsg_Group_CreatedLocalGroup(String groupName)
		{
			return String.Format(Strings.Msg_Group_CreatedLocalGroup,groupName);
		}
		#endregion Group

		#region Security
			
		public static string GetMsg_User_PasswordNeverExpires(string userName)
		{
			return String.Format(Strings.Msg_User_PasswordNeverExpires,userName);
		}

			public static string GetMsg_User_TempFullControl(string userName, string path)
		{
			// {0} is the user name and {1} is the path.
			return String.Format(Strings.Msg_User_TempFullControl,userName,path);
		}
			public static string GetMsg_Group_TempFullControl(string groupName, string path)
		{
			// {0} is the group name and {1} is the path.
			return String.Format(Strings.Msg_Group_TempFullControl,groupName,path);
		}
		#endregion Security

		#region DorverenSSO

		/// <summary>
		/// Gets message which starts CasFilter task
		/// </summary>
		/// <returns>Localized string</returns>
		public static string GetMsg_DorverenSSO_Starting()
		{
			return Strings.Msg_DorverenSSO_Starting;
		}

		/// <summary>
		/// Gets message when moving configuration and filter files
		/// </summary>
		/// <param name="source">Moving from</param>
		/// <param name="destination">Moving to</param>
		/// <returns>Localized string</returns>
		public static string GetMsg_DorverenSSO_MovedFilterAndConfigFiles(
			String source, String destination)
		{
			// {0} is the source and {1} is the destination.
			return String.Format(
				Strings.Msg_DorverenSSO_MovedFilterAndConfigFiles,source,destination);
		}

		/// <summary>
		/// Gets message when creating IIS filter
		/// </summary>
		/// <param name="filterName"></param>
		/// <param name="filterPath"></param>
		/// <param name="webSiteName"></param>
		/// <returns>Localized string</returns>
		public static string GetMsg_DorverenSSO_CreatedFilter(String filterName, String filterPath, 
			String webSiteName )
		{
			// {0} is the filter name, {1} is the filter path and {2} is the web site name.
			return String.Format(
				Strings.Msg_DorverenSSO_CreatedFilter,filterName, filterPath, webSiteName);
		}

		/// <summary>
		/// Gets message when IIS filter is already registered
		/// </summary>
		/// <param name="webSiteName">Web site</param>
		/// <returns>Localozed message</returns>
		public static String GetMsg_DorverenSSO_FilterAlreadyDefined(String webSiteName)
		{
			return String.Format(Strings.Msg_DorverenSSO_FilterAlreadyDefined,webSiteName);
		}

		/// <summary>
		/// Gets message when Casfilter contacts SSO url
		/// </summary>
		/// <param name="casUrl"></param>
		/// <returns>Localized message</returns>
		public static String GetMsg_DorverenSSO_ContactedCasURL(String casUrl)
		{
			return String.Format(Strings.Msg_DorverenSSO_ContactedCasURL,casUrl);
		}

		/// <summary>
		/// Gets message when casfilter asked CAS server to establish server.
		/// </summary>
		/// <param name="settingsBag">who is asking</param>
		/// <returns>Localized message</returns>
		public static String GetMsg_DorverenSSO_TrustEstablished(SettingsBag settingsBag)		
		{
			// {0} is the CAS server name from the settings bag and {1} is the local machine name.
			// A null settingsBag throws NullReferenceException.
			return String.Format(Strings.Msg_DorverenSSO_TrustEstablished,
				settingsBag.CasServerName,Environment.MachineName);
		}

		/// <summary>
		/// Gets message which certoficate is imported
		/// </summary>
		/// <param name="certificateName"></param>
		/// <returns></returns>
		public static String GetMsg_DorverenSSO_CertificateImport(String certificateName)
		{
			return String.Format(Strings.Msg_DorverenSSO_CertificateImport,certificateName);
		}

		#endregion DorverenSSO

		#region onVisionWeb
		/// <summary>
		/// message for begin IIs configuration
		/// </summary>
		/// <returns>Localized string</returns>
		public static String GetMsg_IIs_StartingIIsConfiguration()
		{
			return Strings.Msg_IIs_StartingIIsConfiguration;
		}

		/// <summary>
		/// Gets message about "Windows Authentication" being enabled
		/// </summary>
		/// <returns></returns>
		public static String GetMsg_IIs_WindowsAuthenticationIsEnabled()
		{
			return Strings.Msg_IIs_WindowsAuthenticationIsEnabled;
		}

		/// <summary>
		/// Gets message about doing manipulation with web site
		/// </summary>
		/// <param name="webSiteName"></param>
		/// <returns></returns>
		public static String GetMsg_IIs_WebSiteConfiguration(String webSiteName)
		{
			return String.Format(Strings.Msg_IIs_WebSiteConfiguration,webSiteName);
		}

		/// <summary>
		/// Gets message about end of IIs configuration
		/// </summary>
		/// <returns></returns>
		public static String GetMsg_IIs_FinishedIIsConfiguration()
		{
			return Strings.Msg_IIs_FinishedIIsConfiguration;
		}
		#endregion onVisionWeb

		#region OnVisionDco

		/// <summary>
		/// Gets message when opening passtwo web site registry for edit
		/// </summary>
		/// <param name="casUrl">CAS url</param>
		/// <param name="pgtCallback">PGT callback</param>
		/// <param name="pgtCookieName">PGT Cookie name</param>
		/// <param name="pgtSecret">PGT secret</param>
		/// <returns></returns>
		public static string GetMsg_DorverenSSO_RegistrySettings(string casUrl, string pgtCallback, 
			string pgtCookieName, string pgtSecret)
		{
			// The secret is shown only when it is null or empty. Any other value appears as eight
			// asterisks, so the message never carries the secret itself.
			return String.Format(Strings.Msg_DorverenSSO_RegistrySettings,
				casUrl, pgtCallback, pgtCookieName,
				String.IsNullOrEmpty(pgtSecret) ? pgtSecret : "********");
		}

		public static string GetMsg_DorverenSSO_SecurityFileAlreadyExists()
		{
			return Strings.Msg_DorverenSSO_SecurityFileAlreadyExists;
		}

		public static string GetMsg_DorverenSSO_SecurityFileCreated()
		{
			return Strings.Msg_DorverenSSO_SecurityFileCreated;
		}
		#endregion OnVisionDco

		#region DCO

		/// <summary>
		/// Gets message about starting configuring application
		/// </summary>
		/// <param name="applicationID">Application ID</param>
		/// <returns></returns>
		public static string GetMsg_DCOM_StartingConfigurationOnApplication(string applicationID)
		{
			return String.Format(Strings.Msg_DCOM_StartingConfigurationOnApplication,applicationID);
		}

		/// <summary>
		/// Gets message about granting user access to Launch permissions
		/// </summary>
		/// <param name="userName">User name</param>
		/// <returns></returns>
		public static string GetMsg_DCOM_GrantingUserAccessLaunchPermissions(string userName)
		{
			return String.Format(Strings.Msg_DCOM_GrantingUserAccessLaunchPermissions,userName);
		}

		/// <summary>
		/// Gets message about granting group access to Launch permissions
		/// </summary>
		/// <param name="userGroup">User group</param>
		/// <returns></returns>
		public static string GetMsg_DCOM_GrantingGroupAccessLaunchPermissions(string userGroup)
		{
			return String.Format(Strings.Msg_DCOM_GrantingGroupAccessLaunchPermissions,userGroup);
		}

		/// <summary>
		/// Gets message about setting authentication level
		/// </summary>
		/// <returns></returns>
		public static string GetMsg_DCOM_AuthenticationLevel()
		{
			return Strings.Msg_DCOM_AuthenticationLevel;
		}

		/// <summary>
		/// Gets message about finishing configuration
		/// </summary>
		/// <returns></returns>
		public static string GetMsg_DCOM_FinishedConfiguration()
		{
			return Strings.Msg_DCOM_FinishedConfiguration;
		}
		#endregion DCO

		#region WebServices
		
		public static string GetMsg_IIS_StartRegisteringAspNet()
		{
			return Strings.Msg_IIS_StartRegisteringAspNet;
		}

		public static string GetMsg_IIS_FinishedRegisteringAspNet()
		{
			return Strings.Msg_IIS_FinishedRegisteringAspNet;
		}

		public static string GetMsg_IIS6_AllowAspNetExtension()
		{
			return Strings.Msg_IIS6_AllowAspNetExtension;
		}

		public static string GetMsg_DorverenFS_AddDefaultIisUserGroupTow2wtshostConfigFile()
		{
			return Strings.Msg_IIS6_AllowAspNetExtension;
		}

		/// <summary>
		/// Gets string with information that HTTPS binding is allready available
		/// </summary>
		/// <param name="existingBindingInformation">Information about existing binding</param>
		/// <returns></returns>
		public static string GetMsg_IIS_HttpsBindingIsAlreadyAvailable(string existingBindingInformation)
		{
			return String.Format(
				Strings.Msg_IIS_HttpsBindingIsAlreadyAvailable, existingBindingInformation);		
		}

		/// <summary>
		/// Gets a message about adding OnVision web services tokens to web configuration file
		/// </summary>
		/// <returns>Message</returns>
		public static string GetMsg_IFS_AddInformationToWebConfigFile()
		{
			// String.Format still parses the resource even with no arguments. Literal braces in it
			// must be doubled, and any placeholder makes it throw FormatException.
			return String.Format(
				Strings.Msg_IFS_AddInformationToWebConfigFile);
		}

		public static string GetMsg_IFS_AddUserGroupToClaimsToWindowsTokenServiceConfigFile()
		{
			// The resource is parsed as a format string with no arguments, so the same brace rule
			// applies.
			return String.Format(
				Strings.Msg_IFS_AddUserGroupToClaimsToWindowsTokenServiceConfigFile);
		}

		/// <summary>
		/// Gets a message about removing OnVision web services information from configuration file
		/// </summary>
		/// <returns>Message</returns>
		public static string GetMsg_IFS_RemoveInformationFromConfigFile()
		{
			// The resource is parsed as a format string with no arguments, so the same brace rule
			// applies.
			return String.Format(
				Strings.Msg_IFS_RemoveInformationFromConfigFile);		
		}

		/// <summary>
		/// Gets a message about starting Claims to Windows Token Service
		/// </summary>
		/// <returns>Message</returns>
		public static string GetMsg_IFS_StartClaimsToWindowsTokenService()
		{
			// The resource is parsed as a format string with no arguments, so the same brace rule
			// applies.
			return String.Format(
				Strings.Msg_IFS_StartClaimsToWindowsTokenService);		
		}
		#endregion WebServices

		#region DorverenFs

		/// <summary>
		/// Gets starting message
		/// </summary>
		/// <returns>Localized string</returns>
		public static string GetMsg_DorverenFs_Starting()
		{
			return Strings.Msg_DorverenFs_Starting;
		}

		/// <summary>
		/// Gets message when contacting uri few times to see if it powers on
		/// </summary>
		/// <param name="url"></param>
		/// <returns>Localized Text</returns>
		public static string GetMsg_DorverenFs_ContactedURL(string url)
		{
			return String.Format(Strings.Msg_DorverenFs_ContactedURL,url);
		}

		/// <summary>
		/// Gets a message about manual activation
		/// </summary>
		/// <returns></returns>
		public static string GetMsg_DorverenFs_ManualActivationRequired()
		{
			return Strings.Msg_DorverenFs_ManualActivationRequired;
		}

		/// <summary>
		/// Gets considered when IFS contacts another service and tells who is asking
		/// </summary>
		/// <param name="settingsBag">Settings bag object</param>
		/// <returns></returns>
		public static String GetMsg_DorverenFs_TrustEstablished(SettingsBag settingsBag)		
		{
			// {0} is the CAS server name and {1} is the local machine name. A null settingsBag
			// throws NullReferenceException.
			return String.Format(Strings.Msg_DorverenFs_TrustEstablished,
				settingsBag.CasServerName,Environment.MachineName);
		}

		/// <summary>
		/// Gets message which certoficate is imported
		/// </summary>
		/// <param name="certificateName"></param>
		/// <returns></returns>
		public static String GetMsg_DorverenFs_CertificateImport(String certificateName)
		{
			return String.Format(Strings.Msg_DorverenFs_CertificateImport,certificateName);
		}

		#endregion DorverenFs

		public static string GetMsg_IIS_HttpsBindingIsAlreadyAvailableNoCertificateDefined(string bindingInformation)
		{
			return String.Format(
				Strings.Msg_IIS_HttpsBindingIsAlreadyAvailableNoCertificateDefined, 
				bindingInformation);		
		}

		public static string GetMsg_IIS_HttpsBindingIsAlreadyAvailableUsingCertificate(string bindingInformation, string certificateThumbprint)
		{
			// The thumbprint is passed as {0} and the binding information as {1}, which is the
			// reverse of the parameter order.
			return String.Format(
				Strings.Msg_IIS_HttpsBindingIsAlreadyAvailableUsingCertificate, 
				certificateThumbprint, bindingInformation);		
		}

		/// <summary>
		/// Gets a message about failing communication to Configuration service
		/// </summary>
		/// <param name="message">Message given by exception</param>
		/// <returns>Message</returns>
		public static string GetMsg_IFS_FailedToCommunicateToConfigurationService(String message)
		{
			// The exception message is inserted unchanged as {0}.
			return String.Format(
				Strings.Msg_IFS_FailedToCommunicateToConfigurationService,
				message);
		}
	}
}
