using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using Microsoft.Win32;
using System.Text;

namespace EvroLix.WebConfiguration
{
	///<summary>
	///Use this class to configure IIS for onVisionWeb.
	///</summary>
	public sealed class IISConfiguration
	{
		#region Constants

		///<summary>
		///Value "/Root".
		///</summary>
		public const string Const_Root = "/Root";

		///<summary>
		///Key "KeyType".
		///</summary>
		public const string Const_KeyType = "KeyType";

		///<summary>
		///Value "ASPNET"  Identity under which ASP.NET application runs when not impersonated, IIS 5 setting.
		///</summary>
		public const string Const_IIS5_NotImpersonatedCodeIdentity = "ASPNET";

		///<summary>
		///Value "SYSTEM".
		///</summary>
		public const string Const_IIS6_System = "SYSTEM";

		///<summary>
		///Value "LOCAL SERVICE".
		///</summary>
		public const string Const_IIS6_LocalService = "LOCAL SERVICE";

		///<summary>
		///Value "NETWORK SERVICE".
		///</summary>
		public const string Const_IIS6_NetworkService = "NETWORK SERVICE";

		///<summary>
		///Value "localhost"
		///</summary>
		public const string Const_IISHostName = "localhost";

		///<summary>
		///Value "IIS://{0}/W3SVC/Info"
		///</summary>
		public const string Const_IIsInfoTemplate = "IIS://{0}/W3SVC/Info";

		///<summary>
		///Value  "IIS://{0}/W3SVC".
		///</summary>
		public const string Const_IIsRoot = "IIS://{0}/W3SVC";

		///<summary>
		///Value "IIS://{0}/W3SVC/{1}/Root".
		///<para>IIS Path to the site - parameter {0} is the server name, {1} is the web site number.</para>
		///</summary>
		public const string Const_WebSitePathTemplate = "IIS://{0}/W3SVC/{1}/Root";

		///<summary>
		///Value "IIS://{0}/W3SVC/{1}/Root/{2}"
		///<para>IIS path to the site -  parameter {0} is the server name, {1} is the web site number, and {2} is the virtual directory name.</para>
		///</summary>
		public const string Const_VirtualDirectoryPathTemplate = "IIS://{0}/W3SVC/{1}/Root/{2}";

		///<summary>
		///Value "IIS://{0}/W3SVC/AppPools".
		///</summary>
		public const string Const_ApplicationPoolRootTemplate = "IIS://{0}/W3SVC/AppPools";

		///<summary>
		///Value "IIS://{0}/W3SVC/AppPools/{1}".
		///</summary>
		public const string Const_ApplicationPoolPathTemplate = "IIS://{0}/W3SVC/AppPools/{1}";

		///<summary>
		///Value "IISWebVirtualDir"
		///<para>ADSI schema for a web virtual directory.</para>
		///</summary>
		public const string Const_IISWebVirtualDir = "IISWebVirtualDir";

		///<summary>
		///Value "IISWebDirectory".
		///</summary>
		public const string Const_IISWebDirectory = "IISWebDirectory";

		///<summary>
		///Value "IIsWebServer"
		///</summary>
		public const string Const_IIsWebServer = "IIsWebServer";

		///<summary>
		///Value "IIsApplicationPool"
		///</summary>
		public const string Const_IISApplicaitonPool = "IIsApplicationPool";

		///<summary>
		///Value "True"
		///</summary>
		public const string Const_True = "True";

		///<summary>
		///Value "Server".
		///<para>ADSI schema for a web site.</para>
		///</summary>
		public const string Const_Server = "Server";

		///<summary>
		///Value "VirtualDir".
		///<para>ADSI schema for a virtual directory.</para>
		///</summary>
		public const string Const_VirtualDir = "VirtualDir";

		///<summary>
		///Value "HttpRedirect"
		///<para>ADSI schema for a RedirectTo property.</para>
		///</summary>
		public const string Const_HttpRedirect = "HttpRedirect";

		///<summary>
		///Value "AnonymousUserName".
		///</summary>
		public const string Const_AnonymousUserName = "AnonymousUserName";

		///<summary>
		///Value "AnonymousUserPass".
		///</summary>
		public const string Const_AnonymousUserPassword = "AnonymousUserPass";

		///<summary>
		///Value "AnonymousPasswordSync".
		///<para>Controls whether your Windows account password synchronizes with anonymous (either FTP or HTTP) accounts.</para>
		///</summary>
		public const string Const_AnonymousPasswordSync = "AnonymousPasswordSync";

		///<summary>
		///Value "Path".
		///<para>Physical file system path.</para>
		///</summary>
		public const string Const_Path = "Path";

		///<summary>
		///Value "ContentIndexed".
		///<para>Identifies whether this directory should be indexed. </para>
		///</summary>
		public const string Const_ContentIndexed = "ContentIndexed";

		///<summary>
		///Value "DontLog".
		///<para>Indicates whether HTTP request information should be logged for this directory.</para>
		///</summary>
		public const string Const_DontLog = "DontLog";

		///<summary>
		///Value "AccessFlags".
		///</summary>
		public const string Const_AccessFlags = "AccessFlags";

		///<summary>
		///Value "DirBrowseFlags".
		///</summary>
		public const string Const_DirBrowseFlags = "DirBrowseFlags";

		///<summary>
		///Value "AppPoolId".
		///<para>Indicates whether the application pool, or group of URLs, that this application pool runs in. </para>
		///</summary>
		public const string Const_AppPoolId = "AppPoolId";

		///<summary>
		///Value "WebSvcExtRestrictionList".
		///</summary>
		public const string Key_WebSvcExtRestrictionList = "WebSvcExtRestrictionList";

		///<summary>
		///Value "AspAllowSessionState"
		///</summary>
		public const string Key_AspAllowSessionState = "AspAllowSessionState";

		///<summary>
		///Value "AspScriptLanguage"
		///</summary>
		public const string Key_AspScriptLanguage = "AspScriptLanguage";

		///<summary>
		///Value "AspEnableParentPaths"
		///</summary>
		public const string Key_AspEnableParentPaths = "AspEnableParentPaths";

		///<summary>
		///Value "AspBufferingOn"
		///</summary>
		public const string Key_AspBufferingOn = "AspBufferingOn";

		///<summary>
		///Value "AspScriptTimeout"
		///</summary>
		public const string Key_AspScriptTimeout = "AspScriptTimeout";

		///<summary>
		///Value "AspSessionTimeout"
		///</summary>
		public const string Key_AspSessionTimeout = "AspSessionTimeout";

		///<summary>
		///Value "ScriptMaps"
		///</summary>
		public const string Key_ScriptMaps = "ScriptMaps";

		///<summary>
		///Value "DefaultDoc"
		///</summary>
		public const string Key_DefaultDoc = "DefaultDoc";

		///<summary>
		///Value "PeriodicRestartTime" - Corrsponds to the Recycle worker processes(in minutes) setting.  This indicates the maximum time, in minutes, that a process will be allowed to stay inactive before a timeout occurs.
		///</summary>
		public const string Key_AppPool_Recycle_WP_Time = "PeriodicRestartTime";

		///<summary>
		///Value "PeriodicRestartRequests" - Corresponds to the Maximum number of requests setting. This indicates the maximum number of requests a worker process should serve before being replaced by a new process.
		///</summary>
		public const string Key_AppPool_Recycle_WP_Requests = "PeriodicRestartRequests";

		///<summary>
		///Value "PeriodicRestartSchedule" - Corresponds to the Recycle worker process at the following times list.  This indicates a time in the day in local time at which the worker process should be restarted.
		///</summary>
		public const string Key_AppPool_Recycle_WP_Schedule = "PeriodicRestartSchedule";

		///<summary>
		///Value "PeriodicRestartMemory" - Corresponds to the Maximum virtual memory setting.  This indicates the allowable amount of virtual memory that the worker process can use before the process is recycled.
		///</summary>
		public const string Key_AppPool_Recycle_WP_MaxVirtualMemory = "PeriodicRestartMemory";

		///<summary>
		///Value "PeriodicRestartPrivateMemory" - Corresponds to the Maximum used memory setting.  This indicates the allowable amount of memory that a worker process can use before the process is recycled.
		///</summary>
		public const string Key_AppPool_Recycle_WP_MaxUsedMemory = "PeriodicRestartPrivateMemory";

		///<summary>
		///Value "IdleTimeout". - Corresponds to the Shutdown worker processes after being idle for (time in minutes). This indicates the maximum time, in minutes, that a process will be allowed to stay inactive before a timeout occurs.
		///</summary>
		public const string Key_AppPool_Performance_IdleTimeout = "IdleTimeout";

		///<summary>
		///"Value "AppPoolQueueLength". - Corresponds to the Request queue maximum limit.  This indicates the maximum number of HTTP requests that will be queued while a worker process handles the current request.
		///</summary>
		public const string Key_AppPool_Performance_RequestQueueLimit = "AppPoolQueueLength";

		///<summary>
		///Value "CPULimit". - Corresponds to the Maximum CPU use setting.  This indicates the maximum percentage of CPU usage over the same sliding window.
		///</summary>
		public const string Key_AppPool_Performance_MaximumCpuUsagePercentage = "CPULimit";

		///<summary>
		///Value "CPUResetInterval" - Corresponds to the Refresh CPU usage numbers setting. This indicates the amount of time, in minutes, that passes before all CPU usage numbers are reset.
		///</summary>
		public const string Key_AppPool_Performance_RefreshCpuUsageNumbers = "CPUResetInterval";

		///<summary>
		///Value "CPUAction" - This indicates the action taken when CPU usage hits the limit set for the application pool.
		///</summary>
		public const string Key_AppPool_Performance_CpuAction = "CPUAction";

		///<summary>
		///Value "MaxProcesses". - Corresponds to the Maximum number of worker processes setting.  This indicates how many processes to run simultaneously in a web garden.
		///</summary>
		public const string Key_AppPool_Performance_WebGardenMaxProcesses = "MaxProcesses";

		///<summary>
		///Value "PingingEnabled" - Corresponds to the Enable pinging setting.  This indicates whether IIS will regularly check each worker process to see if it is deadlocked.
		///</summary>
		public const string Key_AppPool_Health_EnablePing = "PingingEnabled";

		///<summary>
		///Value "PingInterval" - Corresponds to the Pinging frequency seconds setting.  This indicates the period of time before the next ping request is sent.
		///</summary>
		public const string Key_AppPool_Health_PingFrequency = "PingInterval";

		///<summary>
		///Value "RapidFailProtection" - Corresponds to the Enable rapid-fail protection setting.  This indicates whether IIS should put the application pool into a state of shutdown if too many worker process crash.
		///</summary>
		public const string Key_AppPool_Health_EnableRapidFailProtection = "RapidFailProtection";

		///<summary>
		///Value "RapidFailProtectionInterval" - Corresponds to the Failure interval minutes setting.  This indicates the sliding window (in minutes) during which to track the number of failures.
		///</summary>
		public const string Key_AppPool_Health_RapidFailProtectionInterval = "RapidFailProtectionInterval";

		///<summary>
		///Value "RapidFailProtectionMaxCrashes" - Corresponds to the Maximum failures setting.  This indicates the maximum number of times in the last window the worker process can crash before IIS will put an application pool into a state of shutdown.
		///</summary>
		public const string Key_AppPool_Health_RapidFailProtectionFailures = "RapidFailProtectionMaxCrashes";

		///<summary>
		///Value "StartupTimeLimit" - Corresponds to the Startup timeout setting.  This indicates the maximum number of seconds that can pass while a worker process starts up before an error will be sent to IIS.
		///</summary>
		public const string Key_AppPool_Health_StartupTimeLimit = "StartupTimeLimit";

		///<summary>
		///Value "ShutdownTimeLimit" - Corresponds to the Shutdown Time Limit setting.  This indicates number of seconds that can pass while a worker process is shutting down before an error will be sent to IIS.
		///</summary>
		public const string Key_AppPool_Health_ShutdownTimeLimit = "ShutdownTimeLimit";

		///<summary>
		///Value "AppPoolIdentityType" - Corresponds to the Identity setting.  This indicates whether the worker process should act as a specific user whose identity can be used for authentication.
		///</summary>
		public const string Key_AppPool_Identity_Type = "AppPoolIdentityType";

		///<summary>
		///Value "WAMUserName" - Corresponds to the Configurable setting. This indicates the user name for the user identity that a worker process uses for authentication if the AppPoolIdentityType is set to Configurable.
		///</summary>
		public const string Key_AppPool_Identity_UserName = "WAMUserName";

		///<summary>
		///Value "WAMUserPass"  - Corresponds to the Configurable setting.  This indicates the password for the user identity that a worker process uses for authentication if the AppPoolIdentityType is set to Configurable.
		///</summary>
		public const string Key_AppPool_Identity_Password = "WAMUserPass";

		/// <summary>
		///Value "AccessScript" 
		///</summary>
		public const string Const_AccessScript = "AccessScript";

		/// <summary>
		///Value "AppFriendlyName"
		///</summary>
		public const string Const_AppFriendlyName = "AppFriendlyName";

		/// <summary>
		///Value "AppIsolated"
		///</summary>
		public const string Key_AppIsolated = "AppIsolated";

		/// <summary>
		///Value "AppRoot"
		///</summary>
		public const string Const_AppRoot = "AppRoot";

		/// <summary>
		///Value "/LM/W3SVC/{0}/Root"
		///</summary>
		public const string Const_AppRootValue = "/LM/W3SVC/{0}/Root";

		/// <summary>
		///Value "AspEnableParentPaths"
		///</summary>
		public const string Const_AspEnableParentPaths = "AspEnableParentPaths";

		///<summary>
		///Value "AppCreate2" 
		///</summary>
		public const string Const_AppCreate2 = "AppCreate2";

		/// <summary>
		///Value "AuthFlags"
		///</summary>
		public const string Const_AuthFlags = "AuthFlags";

		/// <summary>
		///Value "MajorIIsVersionNumber"
		///</summary>
		public const string Const_MajorIIsVersionNumber = "MajorIIsVersionNumber";

		/// <summary>
		///Value "MinorIIsVersionNumber"
		///</summary>
		public const string Const_MinorIIsVersionNumber = "MinorIIsVersionNumber";

		///<summary>
		///Value "SOFTWARE\\Microsoft\\InetStp\\Components"
		///</summary>
		private const string Const_RegistryKey_IIsComponents = @"SOFTWARE\Microsoft\InetStp\Components";

		///<summary>
		///Value "ADSICompatibility"
		///</summary>
		private const string Const_RegistryValue_ADSICompatibility = "ADSICompatibility";

		///<summary>
		///Value "Metabase"
		///</summary>
		private const string Const_RegistryValue_Metabase = "Metabase";

		#endregion

		/// <summary>
		/// Blocks construction from outside this class; callers use the static members, which keep
		/// no state between calls.
		/// </summary>
		private IISConfiguration()
		{
		}

		#region Static Members

		///<summary>
		///Gets a <see cref="IIS6Application"/> for the specified computer and <see cref="IISApplication"/>.
		///<para>See <c>http://myserver/MyOnVisionApp</c> for an example of a URL that will build an object via this method.</para>
		///</summary>
		///<param name="computerName">The computer name that <see cref="IISApplication"/> is referenced from.</param>
		///<param name="iisApplication">An <see cref="IISApplication"/> that references a virtual application on a given computer.</param>
		public static IIS6Application GetOnVisionIIS6Application( string computerName, IISApplication iisApplication )
		{
			string aPath = null;

			if ( iisApplication.IsWwwRoot )
			{
				aPath = string.Format( Const_WebSitePathTemplate, computerName, iisApplication.SiteID );
			}
			else
			{
				aPath = string.Format( Const_VirtualDirectoryPathTemplate, computerName, iisApplication.SiteID, iisApplication.Name );
			}

			{
				// Creating a DirectoryEntry does not bind to the metabase. A path that does not
				// exist is only reported when a property or method of the returned application is
				// first used.
				DirectoryEntry newVDir = new DirectoryEntry( aPath );
				if ( newVDir == null )
				{
					return null;
				}

				return new IIS6Application( newVDir );
			}
		}

		///<summary>
		///Gets a <see cref="IIS6Application"/> for the specified computer, web site ID and directory name.
		///<para>See <c>http://myserver/MyOnVisionApp</c> for an example of a URL that will build an object via this method.</para>
		///</summary>
		///<param name="computerName">The computer name that <see cref="IISApplication"/> is referenced from.</param>
		///<param name="webSiteID">The web site ID used to identify the web site.</param>
		///<param name="directoryName">The directory name to locate.</param>
		public static IIS6Application GetOnVisionIIS6Application( string computerName, string webSiteID, string directoryName )
		{
			string aPath = null;

			// A null or empty directory name selects the site root instead of a virtual directory.
			if ( string.IsNullOrEmpty( directoryName ) )
			{
				aPath = string.Format( Const_WebSitePathTemplate, computerName, webSiteID );
			}
			else
			{
				aPath = string.Format( Const_VirtualDirectoryPathTemplate, computerName, webSiteID, directoryName );
			}

			// Binding is deferred here as well, so no lookup happens at this point.
			DirectoryEntry newVDir = new DirectoryEntry( aPath );
			{
				if ( newVDir == null )
				{
					return null;
				}

				return new IIS6Application( newVDir );
			}
		}

		///<summary>
		///Gets a <see cref="IIS5Application"/> for the specified computer, <see cref="IISApplication"/>.
		///<para>See <c>http://myserver/MyOnVisionApp</c> for an example of a URL that will build an object via this method.</para>
		///</summary>
		///<param name="computerName">The computer name that <see cref="IISApplication"/> is referenced from.</param>
		///<param name="iisApplication">An <see cref="IISApplication"/> that references a virtual application on a given computer.</param>
		public static IIS5Application GetOnVisionIIS5Application( string computerName, IISApplication iisApplication )
		{
			string aPath = null;

			// The path rules match the IIS 6 overload; only the wrapper type differs.
			if ( iisApplication.IsWwwRoot )
			{
				aPath = string.Format( Const_WebSitePathTemplate, computerName, iisApplication.SiteID );
			}
			else
			{
				aPath = string.Format( Const_VirtualDirectoryPathTemplate, computerName, iisApplication.SiteID, iisApplication.Name );
			}

			{
				DirectoryEntry newVDir = new DirectoryEntry( aPath );
				if ( newVDir == null )
				{
					return null;
				}

				return new IIS5Application( newVDir );
			}
		}

		///<summary>
		///Gets a <see cref="IIS7Application"/> for the specified computer, <see cref="IISApplication"/>.
		///<para>See <c>http://myserver/MyOnVisionApp</c> for an example of a URL that will build an object via this method.  
		///This object is configured for Vista and IIS 7.0</para>
		///</summary>
		///<param name="computerName">The computer name that <see cref="IISApplication"/> is referenced from.</param>
		///<param name="virtualDirectoryName">The virtual directory object to find.</param>
		public static IIS7Application GetonVisionIIS7Application( string computerName, string virtualDirectoryName )
		{
			// IIS 7 applications are found by enumeration rather than by an ADSI path. Names match
			// case-insensitively and the first match wins. The result is null when nothing matches
			// or when the match is not an IIS7Application.
			List<IISApplication> appList = IIS7Application.GetVistaWebServicesApplications();

			foreach ( IISApplication iisApp in appList )
			{
				if ( string.Compare( iisApp.Name, virtualDirectoryName, true ) == 0 )
				{
					return iisApp as IIS7Application;
				}
			}

			return null;
		}

		///<summary>
		///Gets a <see cref="IISApplication"/> for the specified computer, <see cref="IISApplication"/>.
		///<para>See <c>http://myserver/MyOnVisionApp</c> for an example of a URL that will build an object via this method.  
		///This object is configured for the current version of Windows (Server 2003, Vista, XP, 2000 ) and 
		///the correct IIS version.</para>
		///</summary>
		///<param name="computerName">The computer name that the virtual directory can be found on.</param>
		///<param name="iisApplication">The <see cref="IISApplication"/> that represents the virtual directory to get.</param>
		public static IISApplication GetOnVisionIISApplication( string computerName, IISApplication iisApplication )
		{
			// IIS 7 and 7.5 share the enumeration path, and every other version is split into IIS
			// 6 and IIS 5. IIsVersion throws UndefinedWindowsVersionException on an unknown OS,
			// and that exception escapes from here.
			if ( IIsVersion == IIsVersions.IIs7 || IIsVersion == IIsVersions.IIs75 )
			{
				// For IIS 7 only the name is used; the site ID and the root flag play no part in
				// the match.
				return IISConfiguration.GetonVisionIIS7Application( computerName, iisApplication.Name );
			}
			else if ( IISConfiguration.IsIIs6 )
			{
				return IISConfiguration.GetOnVisionIIS6Application( computerName, iisApplication );
			}
			else
			{
				return IISConfiguration.GetOnVisionIIS5Application( computerName, iisApplication );
			}
		}

		///<summary>
		///Gets a <see cref="ApplicationPool"/> object for the General Application Pool.
		///</summary>
		///<param name="computerName">The computer name to run this on.</param>
		///<param name="applicationPoolName">The application pool name.</param>
		public static ApplicationPool GetApplicationPool( string computerName, string applicationPoolName )
		{
			string aPath = string.Format( Const_ApplicationPoolPathTemplate, computerName, applicationPoolName );

			DirectoryEntry newApp = new DirectoryEntry( aPath );
			{
				if ( newApp == null )
				{
					return null;
				}

				return new ApplicationPool( newApp );
			}
		}

		///<summary>
		///Determines whether a given virtual directory is IIS5 or IIS6 and creates the <see cref="IISApplication"/>.
		///</summary>
		///<param name="directoryEntry">An <see cref="DirectoryEntry"/> object representing the virtual directory to create a <see cref="IISApplication"/>.</param>
		private static IISApplication GetIIsApplication( DirectoryEntry directoryEntry )
		{
			IISApplication vDirApp = null;

			// Any version other than IIS 6 gets an IIS5Application. The only caller returns early
			// for IIS 7 and 7.5, so in practice this chooses between 5 and 6.
			if ( IsIIs6 )
			{
				vDirApp = new IIS6Application( directoryEntry );
			}
			else
			{
				vDirApp = new IIS5Application( directoryEntry );
			}

			return vDirApp;
		}

		///<summary>
		///Returns all web services directory in IIS.
		///</summary>
		public static List<IISApplication> GetWebServicesApplications()
		{
			// IIS 7 and 7.5 return before the ADSI walk below is attempted.
			if ( IIsVersion == IIsVersions.IIs7 || IIsVersion == IIsVersions.IIs75 )
			{
				return IIS7Application.GetVistaWebServicesApplications();
			}

			// Always scans the local machine, whatever computer name other methods were given.
			DirectoryEntry webRoot = new DirectoryEntry( string.Format( IISConfiguration.Const_IIsRoot, System.Environment.MachineName ) );
			DirectoryEntry webSite = null;
			IISApplication webApp = null;
			List<IISApplication> applicationList = new List<IISApplication>();

			// The W3SVC node also holds non-site children. Only entries whose KeyType is
			// IIsWebServer, compared case-insensitively, are scanned.
			foreach ( DirectoryEntry webServerEntry in webRoot.Children )
			{
				//only care about web servers
				if ( string.Compare( (string) webServerEntry.Properties[IISConfiguration.Const_KeyType][0], IISConfiguration.Const_IIsWebServer, true ) == 0 )
				{
					// The site root itself is tested first, then only its direct children;
					// directories nested deeper are never examined.
					webSite = new DirectoryEntry( webServerEntry.Path + IISConfiguration.Const_Root );

					webApp = GetIIsApplication( webSite );

					if ( webApp.IsOnVisionWebServicesApplication )
					{
						applicationList.Add( webApp );
					}

					foreach ( DirectoryEntry entry in webSite.Children )
					{
						webApp = GetIIsApplication( entry );

						if ( webApp.IsOnVisionWebServicesApplication )
						{
							applicationList.Add( webApp );
						}
					}
				}
			}

			return applicationList;
		}

		///<summary>
		///Returns true if the installed IIS version is IIS 6.
		///</summary>
		public static bool IsIIs6
		{
			get
			{
				// Reads IIsVersion on every call, so this can throw
				// UndefinedWindowsVersionException just like that property.
				IIsVersions iisVersion = IISConfiguration.IIsVersion;

				if ( iisVersion == IIsVersions.IIs6 )
				{
					return true;
				}

				return false;
			}
		}

		///<summary>
		///Returns the installed IIS version.
		///</summary>
		public static IIsVersions IIsVersion
		{
			// Mapping by OS version: 6.1 gives IIs75, any other 6.x gives IIs7, 5.2 gives IIs6,
			// and any other 5.x gives IIs5. Nothing is cached; the OS version is read on each
			// access.
			get
			{
				// Windows 2000 -> 5.0 
				// Windows XP & Windows Server 2003 -> 5.1 
				// Windows Server 2003 R2 & Windows Vista -> 6.0 
				// Windows Server 2008 -> 6.1 

				if ( System.Environment.OSVersion.Version.Major == 6 )
				{
					if ( System.Environment.OSVersion.Version.Minor == 1 )
					{
						return IIsVersions.IIs75;
					}
					else
					{
						return IIsVersions.IIs7;
					}
				}

				if ( System.Environment.OSVersion.Version.Major == 5 )
				{
					if ( System.Environment.OSVersion.Version.Minor == 2 )
					{
						return IIsVersions.IIs6;
					}
					else
					{
						return IIsVersions.IIs5;
					}
				}

				// Any major version other than 5 or 6 throws; no default version is assumed.
				throw new UndefinedWindowsVersionException();
			}
		}

		/// <summary>
		///Create a virtual directory in IIS5 and protect the application with COM+. 
		///One task that is not automated is setting the NTFS permission on the directory so the ACLs are 
		///set for SYSTEM and the ASPNET account. 
		/// 
		/// ALSO NOTE THAT Windows XP Professional only allows for one Web site, the default web site, so this code must be run on the default web site
		/// whose ADSIID is 1.
		///</summary>
		/// <param name="computerName">The computer name that can be NETBIOS or fully qualified name.</param>
		/// <param name="virtualDirectoryName">The virtual directory name, the logical name used in IIS, usually the aplication name. </param>
		/// <param name="physicalPath">The physical path to where the files are copied to.</param>
		/// <param name="protectionType">The <see cref="ApplicationProtectionTypes"/> to protect this application.</param>
		/// <param name="enableAnonymousAuthentication">If set to true, this web site will allow anonymous users to access it.</param>
		/// <param name="anonymousUserName">The identity used for anonymous access.</param>
		/// <param name="anonymousPassword">The password for the identity used for anonymous access.</param>
		public static void CreateVirtualDirectoryIIS5(
			string computerName,
			string virtualDirectoryName,
			string physicalPath,
			ApplicationProtectionTypes protectionType,
			bool enableAnonymousAuthentication,
			string anonymousUserName,
			string anonymousPassword )
		{
			// ADSI Path location under IIS where this command can find the Web site. This will succeed on Windows XP Professional having only ONE web site, ID = 1.
			DirectoryEntry defaultDirectory = new DirectoryEntry( string.Format( IISConfiguration.Const_WebSitePathTemplate, computerName, "1" ) );

			// Reading SchemaClassName binds the entry, so a missing site 1 or an unreachable
			// computer throws here. If site 1 is neither a Server nor a VirtualDir, nothing is
			// created and no error is raised.
			string typeName = defaultDirectory.SchemaClassName.ToString();

			// The located directory has got to be a Server or a proper virtual directory parent.
			if ( typeName.EndsWith( Const_Server ) || typeName.EndsWith( Const_VirtualDir ) )
			{
				// Create a virtual directory at the supplied root level.
				DirectoryEntry newVDir = defaultDirectory.Children.Add( virtualDirectoryName, Const_IISWebVirtualDir );

				// Set up the virtual directory
				newVDir.Properties[Const_Path][0] = physicalPath;
				newVDir.Properties[Const_AccessScript][0] = true;
				// The enum's integer value is stored, so ApplicationProtectionTypes values must
				// match the metabase AppIsolated codes.
				newVDir.Properties[Key_AppIsolated][0] = ( int ) protectionType;
				newVDir.Properties[Const_AppRoot][0] = string.Format( Const_AppRootValue, "1" );
				newVDir.Properties[Const_AspEnableParentPaths][0] = true;

				// Basic and NTLM are always enabled; anonymous access is added only when
				// requested.
				newVDir.Properties[Const_AuthFlags][0] =
					enableAnonymousAuthentication
						? ( AuthenticationTypes.Anonymous | AuthenticationTypes.Basic | AuthenticationTypes.Ntlm )
						: ( AuthenticationTypes.Basic | AuthenticationTypes.Ntlm );

				// The anonymous identity is written whether or not anonymous access is enabled.
				newVDir.Properties[IISConfiguration.Const_AnonymousUserName][0] = anonymousUserName;
				newVDir.Properties[IISConfiguration.Const_AnonymousUserPassword][0] = anonymousPassword;

				// Commit the changes to IIS.
				newVDir.CommitChanges();

				// Create the COM class representing the newly created Virtual Directory
				DirectoryEntry comVDir =
					new DirectoryEntry( string.Format( IISConfiguration.Const_VirtualDirectoryPathTemplate, computerName, "1", virtualDirectoryName ) );

				// add the app with the requested COM+ protection level.
				comVDir.Invoke( Const_AppCreate2, ( int ) protectionType );

				// get the friendly name of the virtual directory and set it.
				comVDir.Properties[IISConfiguration.Const_AppFriendlyName][0] = virtualDirectoryName;
				// Least ugly method of committing all property changes to the virtual directory.
				comVDir.CommitChanges();
			}
		}

		/// <summary>
		///Returns true if the application pool was found.
		///</summary>
		/// <param name="computerName">The computer name that can be NETBIOS or fully qualified name.</param>
		/// <param name="applicationPoolName">The IIS application pool name.</param>
		public static bool DoesApplicaitonPoolExist(string computerName, string applicationPoolName)
		{
			// Enumerates the AppPools node and compares names case-insensitively; the first match
			// returns true.
			DirectoryEntry defaultDirectory = new DirectoryEntry(string.Format(IISConfiguration.Const_ApplicationPoolRootTemplate, computerName));

			foreach(DirectoryEntry childEntry in defaultDirectory.Children)
			{
				if(string.Compare(childEntry.Name, applicationPoolName, true) == 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		///Deletes the application pool from IIS.
		///</summary>
		/// <param name="computerName">The computer name that can be NETBIOS or fully qualified name.</param>
		/// <param name="applicationPoolName">The IIS application pool name.</param>
		public static void DeleteApplicationPool( string computerName, string applicationPoolName)
		{
			// The parent and the child are both bound by path. Remove needs the child to exist,
			// and nothing is saved until the parent's CommitChanges.
			DirectoryEntry defaultDirectory = new DirectoryEntry(string.Format(IISConfiguration.Const_ApplicationPoolRootTemplate,computerName));
			
			DirectoryEntry toRemove = new DirectoryEntry(string.Format(IISConfiguration.Const_ApplicationPoolPathTemplate, computerName, applicationPoolName));
			
			defaultDirectory.Children.Remove( toRemove );
			defaultDirectory.CommitChanges();
		}

		/// <summary>
		///Deletes a virtual directory from IIS.
		///</summary>
		public static void DeleteVirtualDirectory( string computerName, string virtualDirectoryName )
		{
			// ADSI Path location under IIS where this command can find the Web site. This will succeed on Windows XP Professional having only ONE web site, ID = 1.
			DirectoryEntry defaultDirectory = new DirectoryEntry( string.Format( IISConfiguration.Const_WebSitePathTemplate, computerName, "1" ) );
			// Like creation, this always targets site 1, so a directory under any other site is
			// not reached.
			DirectoryEntry toRemove = new DirectoryEntry( string.Format( IISConfiguration.Const_VirtualDirectoryPathTemplate, computerName, "1", virtualDirectoryName ) );
			     
			defaultDirectory.Children.Remove( toRemove );
			defaultDirectory.CommitChanges();
		}

		/// <summary>
		/// Checks whether IIS is running.
		/// </summary>
		///<returns>Always true.</returns>
		public bool IsIISRunning
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		///Not supported; does nothing.
		///</summary>
		public void ResetIIS()
		{
		}

		/// <summary>
		///Dumps all the properties from a given object in ADSI.
		///</summary>
		///<param name="path">The ADSI path to the object.</param>
		///<returns>A string that represents the name value pairs for the given object.</returns>
		public static string DumpProperties( string path )
		{
			// Each property name goes on its own line, followed by one tab-indented line per
			// value. Example: Path with value C:\Web gives "Path\r\n\tC:\Web\r\n".
			DirectoryEntry entry = new DirectoryEntry( path );
			StringBuilder sb = new StringBuilder();
			String pn;

			foreach ( string s in entry.Properties.PropertyNames )
			{
				pn = s;
				sb.Append( pn );
				sb.Append( "\r\n" );
				foreach ( object o in entry.Properties[pn] )
				{
					sb.Append( "\t" );
					sb.Append( o.ToString() );
					sb.Append( "\r\n" );
				}
			}
			return sb.ToString();
		}

		/// <summary>
		///Dumps all the properties from a given object in ADSI.
		///</summary>
		///<param name="path">The ADSI path to the object.</param>
		///<returns>Returns the dumped properties from the given path.</returns>
		public static Hashtable DumpProperties2( string path )
		{
			DirectoryEntry entry = new DirectoryEntry( path );
			// Values of a multi-valued property are joined with no separator, so "a" and "b"
			// become "ab". A property with no values maps to an empty string.
			Hashtable ht = new Hashtable();
			String pn;

			foreach ( string s in entry.Properties.PropertyNames )
			{
				pn = s;
				ht.Add( pn, "" );
				foreach ( object o in entry.Properties[pn] )
				{
					ht[pn] = ht[pn] + o.ToString();
				}
			}

			return ht;
		}

		/// <summary>
		///Determines if Asp.NET is allowed as a wild card extension for IIS 5 and 6.
		///IIS 7 does not support wild card extensions.  ALl web services applications could be used in
		///Vista, but this method does not apply to IIS7, so it has been omitted for IIS7.
		/// This method checks for the existence of the ASPNET_ISAPI key first.  Its checking for applications
		///in the web extensions folder in the metabase.  In IIS 6 if its in the folder its either allowed or
		///not allowed.  In IIS 5, there is a check.  if it exists, it is definitely allowed.
		///</summary>
		///<returns>If IIS 5, returns true if the ASP_NET_ISAPI key can be found in the
		///webServiceExtensionList property of the metabase.
		///If IIS 6, returns true if the ASP.NET web service extension is in the metabase and not locked.
		///</returns>
		public static bool IsAspNetWebServiceExtensionEnabled()
		{
			//check to see if the key exists
			if ( !DoesAspNetKeyExist )
			{
				return false;
			}

			// Every version other than IIS 6, including IIS 7, takes the IIS 5 check. A missing
			// ASP.NET registry key has already returned false for all versions.
			if ( IIsVersion == IIsVersions.IIs6 )
			{
				return IIS6Application.IsAspNetExtensionAllowed;
			}
			else
			{
				return IIS5Application.IsAspNetRegistered;
			}
		}

		/// <summary>
		/// Determines if Asp.NET is allowed as a wild card extension for IIS 5 and 6.
		///IIS 7 does not support wild card extensions.  ALl web services applications could be used in
		///Vista, but this method does not apply to IIS7, so it has been omitted for IIS7.
		/// </summary>
		/// <returns>Returns a passed result if the web service extension is enabled, otherwise a failed result.</returns>
		public static WSPropertyInfo IsAspNetWebServiceExtensionEnabledInfo
		{
			get
			{
				// The header lookup sits outside the try, so only failures of the check itself
				// become a failed result. In that case the message holds the full exception text.
				string header = Strings.Singleton.GetStringByID( "IIS_WebServiceExtension_AspNet" );
				string message = "";
				bool passed = true;

				try
				{
					if ( IsAspNetWebServiceExtensionEnabled() )
					{
						message = Strings.Singleton.GetStringByID( "IIS_WebServiceExtension_Allowed" );
						passed = true;
					}
					else
					{
						message = Strings.Singleton.GetStringByID( "IIS_WebServiceExtension_Prohibited" );
						passed = false;
					}

					return new WSPropertyInfo( header, message, passed );
				}
				catch( Exception ex )
				{
					return new WSPropertyInfo( header, ex.ToString(), false );
				}
			}
		}

		/// <summary>
		///checks to see if the registry key HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\ASP.NET\2.0.50727.0 exists
		///</summary>
		///<returns>If the key is found, true is returned, otherwise flase.</returns>
		public static bool DoesAspNetKeyExist
		{
			get
			{
				// Only the key's existence matters. It is opened read-only and closed at once, and
				// the version segment comes from DotNetInfo.RegistryVersion.
				string REG_KEY_DOTNET = @"SOFTWARE\Microsoft\ASP.NET\" + DotNetInfo.RegistryVersion;

				//make sure our 2.0.50727.0 key and sub keys have been created in the registry
				RegistryKey rkDotNet = Registry.LocalMachine.OpenSubKey( REG_KEY_DOTNET );

				if ( rkDotNet != null )
				{
					rkDotNet.Close();
					return true;
				}

				return false;
			}
		}

		/// <summary>
		///Called to determine if the current installation of IIS7 is compatible with IIS6 Metabase
		///and ADSI calls.
		///</summary>
		public static bool IsIIS7BackwardCompatibilityFeatureInstalled
		{
			get
			{
				// Both registry values must exist, but their contents are not read. A missing
				// Components key gives false.
				RegistryKey key = Registry.LocalMachine.OpenSubKey( Const_RegistryKey_IIsComponents );
				if ( key == null )
				{
					return false;
				}

				object adsiKeyValue = key.GetValue( Const_RegistryValue_ADSICompatibility );
				object metaBaseKeyValue = key.GetValue( Const_RegistryValue_Metabase );

				if ( ( adsiKeyValue != null ) && ( metaBaseKeyValue != null ) )
				{
					return true;
				}

				return false;
			}
		}

		#endregion
	}
}
