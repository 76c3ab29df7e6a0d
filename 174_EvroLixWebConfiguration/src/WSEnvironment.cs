/*
 * Assembles the diagnostic report for one IIS application as a list of WSPropertyInfo trees, with
 * one root per topic. GetCompleteWSPropertyInfos is the only public entry. It stores the requested
 * application in a static field and resolves the installed application from it. It then passes
 * that object to a fixed sequence of private Append methods, each adding zero or more roots to the
 * same ArrayList. Every Append method the entry point calls with the application checks it for
 * null, so a missing application shortens the report instead of stopping it. Most of them catch
 * their own exceptions and turn them into an error root carrying the exception text.
 */
using System;
using System.Collections;
using EvroLix.WebConfiguration.Resources;

namespace EvroLix.WebConfiguration
{

	/// <summary>
	/// Summary description for WSEnvironment.
	/// </summary>
	public sealed class WSEnvironment
	{
		/// <summary>
		/// Overwritten on every call to GetCompleteWSPropertyInfos; being static, it is shared by
		/// all callers and holds the last request until the next call.
		/// </summary>
		private static IISApplication m_refRequestIIsApplication;

		private WSEnvironment()
		{
		}

		/// <summary>
		/// Builds the report in a fixed order: operating system, window station, IIS, working
		/// folder, anonymous user, local group, DCOM, then license. The order of the Add calls is
		/// the order of the returned list. A null argument throws at the Exists check.
		/// </summary>
		public static ArrayList GetCompleteWSPropertyInfos(IISApplication requestIIsApplication)
		{
			m_refRequestIIsApplication = requestIIsApplication;
			ArrayList result = new ArrayList();
			AppendOperatingSystemInfo(result);

			IISApplication IIsApplication = null;
			// IIsApplication stays null when the requested application doesn't exist. The
			// operating system and license entries are still added and the IIS section becomes a
			// not-found root. Window station, working folder, anonymous user, local group and DCOM
			// are all skipped.
			if (m_refRequestIIsApplication.Exists)
				IIsApplication = IISConfiguration.GetOnVisionIISApplication("localhost", m_refRequestIIsApplication);

			AppendWindowsStationInfo(IIsApplication, result);
			AppendIIsWSPropertiesInfo(IIsApplication, result);
			AppendWorkingFolderInfo(IIsApplication, result);
			AppendAnonymousLocalUserInfo(IIsApplication, result);
			AppendLocalGroupInfo(IIsApplication, result);
			AppendIIsDCOMPropertiesInfo(IIsApplication, result);
			// The license root is added last, whether or not the application was found.
			result.Add(License.GetLicensePropertyInfoRoot);
			return result;
		}

		// ------------------------------------------------------
		// Privates
		// ------------------------------------------------------


		private static void AppendOperatingSystemInfo(ArrayList properties)
		{
			properties.Add(OSInfo.OperatingSystemVersionInfo);
		}

		/// <summary>
		/// Adds nothing for a null application. The flag passed is true when anonymous
		/// authentication is off. The session view size entry is added only when IsIIs6 is true.
		/// </summary>
		private static void AppendWindowsStationInfo(IISApplication iisapp, ArrayList properties)
		{
			if (iisapp == null) return;
			WSPropertyInfo info = OSInfo.GetWindowsStationPropertyInfo(!iisapp.DirectorySecurity_AnonymousAuthentication);
			properties.Add(info);
			if (IISConfiguration.IsIIs6) properties.Add(OSInfo.WindowsStationSessionViewSizePropertyInfo);
		}
		/// <summary>
		/// Builds the IIS section. A null application yields one invalid root with the not-found
		/// message, and IIS 7 and 7.5 are handed to AppendVistaIIsWSPropertiesInfo. Any other
		/// version gets a root with virtual directory, application configuration and directory
		/// security branches, plus application pool and buffering entries on IIS 6. Any exception,
		/// including one from the IIS 7 path, becomes an error root holding the exception text.
		/// </summary>
		private static void AppendIIsWSPropertiesInfo(IISApplication iisapp, ArrayList properties)
		{
			try
			{
				if (iisapp == null)
				{
					WSPropertyInfo rootInfo_II6 = new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_InternetInformationServices"), Strings.Singleton.GetStringByID("Msg_IISonVisionApplicationNotFound"), false);
					properties.Add(rootInfo_II6);
					return;
				}
				if (IISConfiguration.IIsVersion == IIsVersions.IIs7 || IISConfiguration.IIsVersion ==IIsVersions.IIs75)
				{
					AppendVistaIIsWSPropertiesInfo(iisapp,properties);
					return;
				}


				// The root goes into the list before its children are built. An exception later in
				// the try therefore leaves this partial root in the list, and the catch adds a
				// second, error root after it.
				WSPropertyInfo rootInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_InternetInformationServices"), null);
				properties.Add(rootInfo);


				// Captions come from the string resources. Each entry below is linked both ways,
				// by setting its Parent and by adding it to the parent's Children.
				WSPropertyInfo virtualDirectoryInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_VirtualDirectory"), rootInfo);
				WSPropertyInfo applicationConfigurationInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_ApplicationConfiguration"), rootInfo);
				WSPropertyInfo directorySecurityInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_DirectorySecurity"), rootInfo);


				rootInfo.Children.Add(virtualDirectoryInfo);
				rootInfo.Children.Add(applicationConfigurationInfo);
				rootInfo.Children.Add(directorySecurityInfo);
				// ------------------------------------

				WSPropertyInfo childInfo = null;
				// Local content gets the local path plus six permission flags, while any other
				// source gets only the contents-source entry. The default content page entry
				// follows in both cases.
				if (iisapp.VirtualDirectoryContentsSource == VirtualDirectoryContentsSourceTypes.DirectoryLocatedOnThisComputer)
				{
					childInfo = iisapp.VirtualDirectoryLocalPathInfo;
					childInfo.Parent = virtualDirectoryInfo;virtualDirectoryInfo.Children.Add(childInfo);
					childInfo = iisapp.VirtualDirectoryLocalPathPermission_ScriptSourceAccessInfo;
					childInfo.Parent = virtualDirectoryInfo; virtualDirectoryInfo.Children.Add(childInfo);
					childInfo = iisapp.VirtualDirectoryLocalPathPermission_ReadInfo;
					childInfo.Parent = virtualDirectoryInfo; virtualDirectoryInfo.Children.Add(childInfo);
					childInfo = iisapp.VirtualDirectoryLocalPathPermission_WriteInfo;
					childInfo.Parent = virtualDirectoryInfo; virtualDirectoryInfo.Children.Add(childInfo);
					childInfo = iisapp.VirtualDirectoryLocalPathPermission_DirectoryBrowsingInfo;
					childInfo.Parent = virtualDirectoryInfo; virtualDirectoryInfo.Children.Add(childInfo);
					childInfo = iisapp.VirtualDirectoryLocalPathPermission_LogVisitsInfo;
					childInfo.Parent = virtualDirectoryInfo; virtualDirectoryInfo.Children.Add(childInfo);
					childInfo = iisapp.VirtualDirectoryLocalPathPermission_ContentIndexedInfo;
					childInfo.Parent = virtualDirectoryInfo; virtualDirectoryInfo.Children.Add(childInfo);
				}
				else
				{
					childInfo = iisapp.VirtualDirectoryContentsSourceInfo;
					childInfo.Parent = virtualDirectoryInfo; virtualDirectoryInfo.Children.Add(childInfo);
				}

				childInfo = iisapp.IsDefaultContentPageEnabledPropertyInfo;
				childInfo.Parent = virtualDirectoryInfo; virtualDirectoryInfo.Children.Add(childInfo);


				// ------------------------------------
				childInfo = iisapp.ApplicationNameInfo;
				childInfo.Parent = applicationConfigurationInfo; 
				applicationConfigurationInfo.Children.Add(childInfo);

				childInfo = iisapp.ApplicationExecutePermissionsInfo;
				childInfo.Parent = applicationConfigurationInfo; 
				applicationConfigurationInfo.Children.Add(childInfo);

				// The cast follows the version test. On IIS 6 the object is read as
				// IIS6Application for its pool, otherwise as IIS5Application for its protection
				// setting. An object of another type throws InvalidCastException, which lands in
				// the catch below.
				if (IISConfiguration.IsIIs6)
				{
					IIS6Application refIIS6Application = (IIS6Application) iisapp;
					childInfo = refIIS6Application.ApplicationPoolInfo;
				}
				else
				{
					IIS5Application refIIS5Application = (IIS5Application) iisapp;
					childInfo = refIIS5Application.ApplicationProtectionInfo;
				}
				childInfo.Parent = applicationConfigurationInfo;
				applicationConfigurationInfo.Children.Add(childInfo);
				childInfo = iisapp.IsAspNetApplicationExtensionInstalledInfo;
				childInfo.Parent = applicationConfigurationInfo; 
				applicationConfigurationInfo.Children.Add(childInfo);


				// ------------------------------------
				childInfo = iisapp.DirectorySecurity_AnonymousAuthenticationInfo;
				childInfo.Parent = directorySecurityInfo; 
				directorySecurityInfo.Children.Add(childInfo);
				// The anonymous user name and password appear only when anonymous authentication
				// is on; the other four authentication entries are always added.
				if (iisapp.DirectorySecurity_AnonymousAuthentication)
				{
					childInfo = iisapp.DirectorySecurity_AnonymousUserNameInfo;
					childInfo.Parent = directorySecurityInfo; 
					directorySecurityInfo.Children.Add(childInfo);
					childInfo = iisapp.DirectorySecurity_AnonymousUserNamePasswordInfo;
					childInfo.Parent = directorySecurityInfo; 
					directorySecurityInfo.Children.Add(childInfo);
				}

				childInfo = iisapp.DirectorySecurity_IntegratedWindowsAuthenticationInfo;
				childInfo.Parent = directorySecurityInfo; 
				directorySecurityInfo.Children.Add(childInfo);

				childInfo = iisapp.DirectorySecurity_DigestAuthenticationInfo;
				childInfo.Parent = directorySecurityInfo; 
				directorySecurityInfo.Children.Add(childInfo);

				childInfo = iisapp.DirectorySecurity_BasicAuthenticationInfo;
				childInfo.Parent = directorySecurityInfo; 
				directorySecurityInfo.Children.Add(childInfo);

				childInfo = iisapp.DirectorySecurity_DotNetPassportAuthenticationInfo;
				childInfo.Parent = directorySecurityInfo; 
				directorySecurityInfo.Children.Add(childInfo);

				// On IIS 6 only, adds an application pool branch with recycling, performance,
				// health and identity groups under the same root.
				if (IISConfiguration.IsIIs6)
				{
					IIS6Application refIIS6Application = (IIS6Application) iisapp;

					WSPropertyInfo parentInfo1 = new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_ApplicationPool"), rootInfo);
					WSPropertyInfo parentInfo2 = new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_Recycling"), parentInfo1);
					WSPropertyInfo parentInfo3 = new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_Performance"), parentInfo1);
					WSPropertyInfo parentInfo4 = new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_Health"), parentInfo1);
					WSPropertyInfo parentInfo5 = new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_Identity"), parentInfo1);

					rootInfo.Children.Add(parentInfo1);
					parentInfo1.Children.Add(parentInfo2);
					parentInfo1.Children.Add(parentInfo3);
					parentInfo1.Children.Add(parentInfo4);
					parentInfo1.Children.Add(parentInfo5);

					// ------------------------------------
					ApplicationPool refApplicationPool = IISConfiguration.GetApplicationPool("localhost",refIIS6Application.ApplicationPool);

					// Recycling
					// ------------------------------------
					if (refApplicationPool.Recycle_EnableRecylceWorkerProcess)
					{
						childInfo = refApplicationPool.Recycle_WorkerProcessMinutesInfo;
						childInfo.Parent = parentInfo2; parentInfo2.Children.Add(childInfo);
					}
					else
					{
						childInfo = refApplicationPool.Recycle_EnableRecylceWorkerProcessInfo;
						childInfo.Parent = parentInfo2; parentInfo2.Children.Add(childInfo);
					}
					// ------------------------------------
					if (refApplicationPool.Recycle_EnableRecylceWorkerProcessNumberOfRequests)
					{
						childInfo = refApplicationPool.Recycle_WorkerProcessNumberOfRequestsInfo;
						childInfo.Parent = parentInfo2; parentInfo2.Children.Add(childInfo);
					}
					else
					{
						childInfo = refApplicationPool.Recycle_EnableRecylceWorkerProcessNumberOfRequestsInfo;
						childInfo.Parent = parentInfo2; parentInfo2.Children.Add(childInfo);
					}
					// ------------------------------------
					if (refApplicationPool.Recycle_EnableRecycleTimes)
					{
						childInfo = refApplicationPool.Recycle_RecycleTimesInfo;
						childInfo.Parent = parentInfo2; parentInfo2.Children.Add(childInfo);
					}
					else
					{
						childInfo = refApplicationPool.Recycle_EnableRecycleTimesInfo;
						childInfo.Parent = parentInfo2; parentInfo2.Children.Add(childInfo);
					}
					// ------------------------------------
					if (refApplicationPool.Recycle_EnableMaximumVirtualMemory)
					{
						childInfo = refApplicationPool.Recycle_MaximumVirtualMemoryInKilobytesInfo;
						childInfo.Parent = parentInfo2; parentInfo2.Children.Add(childInfo);
					}
					else
					{
						childInfo = refApplicationPool.Recycle_EnableMaximumVirtualMemoryInfo;
						childInfo.Parent = parentInfo2; parentInfo2.Children.Add(childInfo);
					}
					// ------------------------------------
					if (refApplicationPool.Recycle_EnableMaximumUsedMemory)
					{
						childInfo = refApplicationPool.Recycle_MaximumUsedMemoryInKilobytesInfo;
						childInfo.Parent = parentInfo2; parentInfo2.Children.Add(childInfo);
					}
					else
					{
						childInfo = refApplicationPool.Recycle_EnableMaximumUsedMemoryInfo;
						childInfo.Parent = parentInfo2; parentInfo2.Children.Add(childInfo);
					}


					// Performance
					// ------------------------------------
					if (refApplicationPool.Performance_EnableIdleTimeout)
					{
						childInfo = refApplicationPool.Performance_IdleTimeoutInMinutesInfo;
						childInfo.Parent = parentInfo3; parentInfo3.Children.Add(childInfo);
					}
					else
					{
						childInfo = refApplicationPool.Performance_EnableIdleTimeoutInfo;
						childInfo.Parent = parentInfo3; parentInfo3.Children.Add(childInfo);
					}
					// ------------------------------------
					if (refApplicationPool.Performance_EnableRequestQueueLimit)
					{
						childInfo = refApplicationPool.Performance_RequestQueueLimitInfo;
						childInfo.Parent = parentInfo3; parentInfo3.Children.Add(childInfo);
					}
					else
					{
						childInfo = refApplicationPool.Performance_EnableRequestQueueLimitInfo;
						childInfo.Parent = parentInfo3; parentInfo3.Children.Add(childInfo);
					}
					// ------------------------------------
					if (refApplicationPool.Performance_EnableCPUMonitoring)
					{
						childInfo = refApplicationPool.Performance_MaximumCPUUsagePercentageInfo;
						childInfo.Parent = parentInfo3; parentInfo3.Children.Add(childInfo);
						childInfo = refApplicationPool.Performance_RefreshCPUUsageInfo;
						childInfo.Parent = parentInfo3; parentInfo3.Children.Add(childInfo);
						childInfo = refApplicationPool.Performance_CPUUsageActionsInfo;
						childInfo.Parent = parentInfo3; parentInfo3.Children.Add(childInfo);
					}
					else
					{
						childInfo = refApplicationPool.Performance_EnableCPUMonitoringInfo;
						childInfo.Parent = parentInfo3; parentInfo3.Children.Add(childInfo);
					}
					childInfo = refApplicationPool.Performance_WebGardenMaximumWorkProcessCountInfo;
					childInfo.Parent = parentInfo3; parentInfo3.Children.Add(childInfo);

					// Health
					// ------------------------------------
					if (refApplicationPool.Health_EnableHealthPinging)
					{
						childInfo = refApplicationPool.Health_WorkerProcessPingingFrequencyInSecondsInfo;
						childInfo.Parent = parentInfo4; parentInfo4.Children.Add(childInfo);
					}
					else
					{
						childInfo = refApplicationPool.Health_EnableHealthPingingInfo;
						childInfo.Parent = parentInfo4; parentInfo4.Children.Add(childInfo);
					}
					// ------------------------------------
					if (refApplicationPool.Health_EnableRapidFailProtection)
					{
						childInfo = refApplicationPool.Health_RapidFailProtectionCountInfo;
						childInfo.Parent = parentInfo4; parentInfo4.Children.Add(childInfo);

						childInfo = refApplicationPool.Health_RapidFailProtectionTimeInfo;
						childInfo.Parent = parentInfo4; parentInfo4.Children.Add(childInfo);
					}
					else
					{
						childInfo = refApplicationPool.Health_EnableRapidFailProtectionInfo;
						childInfo.Parent = parentInfo4; parentInfo4.Children.Add(childInfo);
					}

					childInfo = refApplicationPool.Health_WorkerProcessStartupTimeLimitInSecondsInfo;
					childInfo.Parent = parentInfo4; parentInfo4.Children.Add(childInfo);
					childInfo = refApplicationPool.Health_WorkerProcessShutdownTimeLimitInSecondsInfo;
					childInfo.Parent = parentInfo4; parentInfo4.Children.Add(childInfo);


					// Identity
					// ------------------------------------

					childInfo = refApplicationPool.Identity_ApplicationPoolIdentityInfo;
					childInfo.Parent = parentInfo5; parentInfo5.Children.Add(childInfo);

					// User name and password are listed only for a configurable identity; other
					// identity types show just the identity entry.
					if (refApplicationPool.Identity_ApplicationPoolIdentity == ApplicationPoolIdentityTypes.Configurable)
					{
						childInfo = refApplicationPool.Identity_ApplicationPoolIdentityUserNameInfo;
						childInfo.Parent = parentInfo5; parentInfo5.Children.Add(childInfo);
						childInfo = refApplicationPool.Identity_ApplicationPoolIdentityPasswordInfo;
						childInfo.Parent = parentInfo5; parentInfo5.Children.Add(childInfo);
					}
					// ------------------------------------


					childInfo = (iisapp as IIS6Application).AspBufferingLimitInfo;
					childInfo.Parent = rootInfo; rootInfo.Children.Add(childInfo);

				}

				// Added for every version that doesn't take the IIS 7 path, as the last child of
				// the root.
				childInfo = IISConfiguration.IsAspNetWebServiceExtensionEnabledInfo;
				childInfo.Parent = rootInfo; rootInfo.Children.Add(childInfo);
			}
			catch (System.Exception exc)
			{
				WSPropertyInfo rootInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_InternetInformationServices"), Strings.Singleton.GetStringByID("Error_IISInfo"), false);
				WSPropertyInfo errorInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("Error_ErrorKey"), exc.ToString(), false);
				rootInfo.Children.Add(errorInfo);
				properties.Add(rootInfo);

			}
		}
		/// <summary>
		/// Builds the IIS 7 and 7.5 section, refreshing the application before any value is read.
		/// The root reaches the list only at the end, so a failure leaves nothing from here in it.
		/// There is no catch: the exception goes to the caller's catch, which adds the error root.
		/// An object that isn't an IIS7Application makes the as-cast null, and the call then throws
		/// at Refresh.
		/// </summary>
		private static void AppendVistaIIsWSPropertiesInfo(IISApplication iisapp, ArrayList properties)
        {

            IIS7Application iiserver = iisapp as IIS7Application;
            iiserver.Refresh();

			// Required features come first, then virtual directory, security, application pool,
			// and the ISAPI restriction flag directly on the root. A consumer walking Children
			// sees them in that order.
			WSPropertyInfo rootInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_IIs7InternetInformationServices"), null);
			WSPropertyInfo iisRequiredWindowsFeaturesInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_IIs7RequiredWindowsFeatures"), rootInfo);
			rootInfo.Children.Add(iisRequiredWindowsFeaturesInfo);

			WSPropertyInfo childInfo = null;
			childInfo = iiserver.IsAspNetInstalledInfo;
			childInfo.Parent = iisRequiredWindowsFeaturesInfo; 
			iisRequiredWindowsFeaturesInfo.Children.Add(childInfo);


			childInfo = iiserver.IsStaticContentInstalledInfo;
			childInfo.Parent = iisRequiredWindowsFeaturesInfo; 
			iisRequiredWindowsFeaturesInfo.Children.Add(childInfo);
			childInfo = iiserver.IsDefaultDocumentInstalledInfo;
			childInfo.Parent = iisRequiredWindowsFeaturesInfo; 
			iisRequiredWindowsFeaturesInfo.Children.Add(childInfo);
			childInfo = iiserver.IsHttpStaticContentCompressionInstalledInfo;
			childInfo.Parent = iisRequiredWindowsFeaturesInfo; 
			iisRequiredWindowsFeaturesInfo.Children.Add(childInfo);
			childInfo = iiserver.IsHttpDynamicContentCompressionInstalledInfo;
			childInfo.Parent = iisRequiredWindowsFeaturesInfo; 
			iisRequiredWindowsFeaturesInfo.Children.Add(childInfo);


			WSPropertyInfo virtualDirectoryInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_VirtualDirectory"), rootInfo);
			rootInfo.Children.Add(virtualDirectoryInfo);
			childInfo = iiserver.VirtualDirectoryLocalPathInfo;
			virtualDirectoryInfo.Children.Add(childInfo);
			childInfo = iiserver.PhysicalPathCredentialsInfo;
			virtualDirectoryInfo.Children.Add(childInfo);


			WSPropertyInfo iisSecurityInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_IIs7Security"), rootInfo);
			rootInfo.Children.Add(iisSecurityInfo);
			childInfo = iiserver.IsAspNetImpersonationEnabledInfo;
			iisSecurityInfo.Children.Add(childInfo);
			// The impersonation type is listed only when impersonation is enabled.
			if (iiserver.IsAspNetImpersonationEnabled)
			{
				childInfo = iiserver.AspNeImpersonationTypeInfo;
				iisSecurityInfo.Children.Add(childInfo);
			}

			childInfo = iiserver.DirectorySecurity_AnonymousAuthenticationInfo;
			iisSecurityInfo.Children.Add(childInfo);
			if (iiserver.DirectorySecurity_AnonymousAuthentication)
			{
				childInfo = iiserver.DirectorySecurity_AnonymousUserNameInfo;
				 iisSecurityInfo.Children.Add(childInfo);
			}

			childInfo = iiserver.DirectorySecurity_BasicAuthenticationInfo;
			iisSecurityInfo.Children.Add(childInfo);
			childInfo = iiserver.DirectorySecurity_IntegratedWindowsAuthenticationInfo;
			iisSecurityInfo.Children.Add(childInfo);

			// Checks two error cases in order. First: anonymous is off and neither basic nor
			// Windows authentication is installed. Second: anonymous is off, both are installed
			// and both are disabled. Example: anonymous off, basic installed but disabled, Windows
			// not installed fails both tests, so no error entry is added.
			if (!iiserver.DirectorySecurity_AnonymousAuthentication && 
				!iiserver.IsBasicAuthenticationInstalled &&
				!iiserver.IsWindowsAuthenticationInstalled)
			{
				childInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_IIs7AuthenticationError"),
												Strings.Singleton.GetStringByID("IIS_IIs7_Msg_AnonymousMustBeEnabled"),false);
				iisSecurityInfo.Children.Add(childInfo);

			}
			else
				if (!iiserver.DirectorySecurity_AnonymousAuthentication && 
				iiserver.IsBasicAuthenticationInstalled && 
				!iiserver.DirectorySecurity_BasicAuthentication &&
				iiserver.IsWindowsAuthenticationInstalled &&
				!iiserver.DirectorySecurity_IntegratedWindowsAuthentication)
				{
					childInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_IIs7AuthenticationError"),
						Strings.Singleton.GetStringByID("IIS_IIs7_Msg_AllAuthenticationsDisabled"),false);
					iisSecurityInfo.Children.Add(childInfo);

				}


			WSPropertyInfo applicationPoolInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_ApplicationPool"), rootInfo);
			rootInfo.Children.Add(applicationPoolInfo);
			childInfo = iiserver.ApplicationPoolInfo;
			applicationPoolInfo.Children.Add(childInfo);
			childInfo = iiserver.ManagedPipelineModeInfo;
			applicationPoolInfo.Children.Add(childInfo);
			childInfo = iiserver.DotNetFrameworkVersionInfo;
			applicationPoolInfo.Children.Add(childInfo);

			childInfo = iiserver.IsIsapiRestrictionEnabledInfo;
			rootInfo.Children.Add(childInfo);

			properties.Add(rootInfo);

		}

		/// <summary>
		/// Builds the DCOM section from a DComSettings read for the application. The root is added
		/// at once. An unregistered component gets one invalid child, while a registered one gets
		/// general, location, security and identity groups. An exception after the root is added
		/// leaves it partly filled, and an error root follows it.
		/// </summary>
		private static void AppendIIsDCOMPropertiesInfo(IISApplication iisapp, ArrayList properties)
		{
			try
			{
				if (iisapp == null) return;
				DComSettings dcomSettings = new DComSettings(iisapp);
				WSPropertyInfo rootInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("DCOM_DCOM"), null);
				properties.Add(rootInfo);
				// Not registered: a single invalid entry showing the false string, with no further
				// groups.
				if (!dcomSettings.IsRegistered)
				{
					WSPropertyInfo notRegisteredInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("DCOM_Msg_MISOVWEBNotRegistered"),Strings.Singleton.GetStringByID("Const_False"),false);
					notRegisteredInfo.Parent = rootInfo;
					rootInfo.Children.Add(notRegisteredInfo);
				}
				else
				{
					WSPropertyInfo generalInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("DCOM_General"), rootInfo);
					WSPropertyInfo locationInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("DCOM_Location"), rootInfo);
					WSPropertyInfo securityInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("DCOM_Security"), rootInfo);
					WSPropertyInfo identityInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("DCOM_Caption_Identity"), rootInfo);
					rootInfo.Children.Add(generalInfo);
					rootInfo.Children.Add(locationInfo);
					rootInfo.Children.Add(securityInfo);
					rootInfo.Children.Add(identityInfo);


					WSPropertyInfo childInfo = null;
					childInfo = dcomSettings.ApplicationNameInfo;
					childInfo.Parent = generalInfo; 
					generalInfo.Children.Add(childInfo);
					childInfo = dcomSettings.ApplicationIdInfo;
					childInfo.Parent = generalInfo; 
					generalInfo.Children.Add(childInfo);
					childInfo = dcomSettings.ApplicationTypeInfo;
					childInfo.Parent = generalInfo; 
					generalInfo.Children.Add(childInfo);
					childInfo = dcomSettings.AuthenticationLevelInfo;
					childInfo.Parent = generalInfo; 
					generalInfo.Children.Add(childInfo);
					childInfo = dcomSettings.LocalPathInfo;
					childInfo.Parent = generalInfo; 
					generalInfo.Children.Add(childInfo);


					childInfo = dcomSettings.ActivateAtStorageInfo;
					childInfo.Parent = locationInfo; 
					locationInfo.Children.Add(childInfo);
					childInfo = dcomSettings.ActivateAtThisComputerInfo;
					childInfo.Parent = locationInfo; 
					locationInfo.Children.Add(childInfo);
					childInfo = dcomSettings.ActivateAtRemoteServerInfo;
					childInfo.Parent = locationInfo; 
					locationInfo.Children.Add(childInfo);

					childInfo = dcomSettings.LaunchPermissionsInfo;
					childInfo.Parent = securityInfo; 
					securityInfo.Children.Add(childInfo);
					childInfo = dcomSettings.AccessPermissionsInfo;
					childInfo.Parent = securityInfo; 
					securityInfo.Children.Add(childInfo);
					childInfo = dcomSettings.ConfigurationPermissionsInfo;
					childInfo.Parent = securityInfo; 
					securityInfo.Children.Add(childInfo);

					childInfo = dcomSettings.IdentityInfo;
					childInfo.Parent = identityInfo; 
					identityInfo.Children.Add(childInfo);
				}
			}
			catch (System.Exception exc)
			{
				WSPropertyInfo rootInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("DCOM_DCOM"), Strings.Singleton.GetStringByID("Error_DCOMInfo"), false);
				WSPropertyInfo errorInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("Error_ErrorKey"), exc.ToString(), false);
				rootInfo.Children.Add(errorInfo);
				properties.Add(rootInfo);

			}
		}

		/// <summary>
		/// Reports the working folder only for content stored on this computer. The security entry
		/// is added only when the path entry is valid, that is when the folder exists. The root is
		/// added after its children, so an exception leaves only one error entry whose value is the
		/// exception text.
		/// </summary>
		private static void AppendWorkingFolderInfo(IISApplication iisapp, ArrayList properties)
		{
			try
			{
				if (iisapp == null) return;
				if(iisapp.VirtualDirectoryContentsSource!=VirtualDirectoryContentsSourceTypes.DirectoryLocatedOnThisComputer)return;
				WSPropertyInfo propertyInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("WorkingFolder"),null);
				WorkingFolder  workingFolder = new WorkingFolder(iisapp);
				WSPropertyInfo info = null;
				info = workingFolder.PathInfo;
				info.Parent = propertyInfo;
				propertyInfo.Children.Add(info);
				if(info.IsValid)
				{
					info = workingFolder.SecurityInfo;
					info.Parent = propertyInfo;
					propertyInfo.Children.Add(info);
				}
				properties.Add(propertyInfo);
			}
			catch(Exception exc)
			{
				WSPropertyInfo propertyInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("WorkingFolder"),exc.ToString(),false);
				properties.Add(propertyInfo);
			}
			
		}

		/// <summary>
		/// Reports the anonymous account's local user settings, only when anonymous authentication
		/// is on. An existing user gets four account flags, while a missing one gets only the
		/// existence entry. The root is added to the list only at the end of the try, so it never
		/// appears twice.
		/// </summary>
		private static void AppendAnonymousLocalUserInfo(IISApplication iisapp, ArrayList properties)
		{
			WSPropertyInfo rootInfo = null;
			try
			{
				if (iisapp == null) return;
				if (!iisapp.DirectorySecurity_AnonymousAuthentication) return;
				string localUsername = iisapp.DirectorySecurity_AnonymousUserName;
				rootInfo = new WSPropertyInfo(Strings.Singleton.GetStringWithReplace("User_UserProperties", new string[] {localUsername}), null);
				User user = new User(localUsername);
				WSPropertyInfo info = null;
				if (user.DoesUserExist)
				{
					info = user.UserMustChangePasswordAtNextLogonInfo;
					info.Parent = rootInfo;
					rootInfo.Children.Add(info);
					info = user.UserCannotChangePasswordInfo;
					info.Parent = rootInfo;
					rootInfo.Children.Add(info);
					info = user.PasswordNeverExpiresInfo;
					info.Parent = rootInfo;
					rootInfo.Children.Add(info);
					info = user.AccountIsDisabledInfo;
					info.Parent = rootInfo;
					rootInfo.Children.Add(info);
				}
				else
				{
					info = user.DoesUserExistInfo;
					info.Parent = rootInfo;
					rootInfo.Children.Add(info);
				}
				properties.Add(rootInfo);
			}
			catch(Exception exc)
			{
				// Fehler ausgeben
				WSPropertyInfo info = new WSPropertyInfo(Strings.Singleton.GetStringByID("Error"), exc.ToString(), false);
				// If the root was already created, the error goes under it and the root is added;
				// otherwise the error entry is added on its own.
				if (rootInfo!=null)
				{
					info.Parent = rootInfo;
					rootInfo.Children.Add(info);
					properties.Add(rootInfo);
				}
				else
				{
					properties.Add(info);
				}
			}
		}
		/// <summary>
		/// Reports the fixed local group, only when anonymous authentication is off and basic or
		/// integrated Windows authentication is on. Example: anonymous off, basic off, integrated
		/// on passes both tests and adds the group root. Group's constructor catches its own
		/// directory errors, so a failed query shows as a missing group rather than as an error
		/// entry.
		/// </summary>
		private static void AppendLocalGroupInfo(IISApplication iisapp, ArrayList properties)
		{
			WSPropertyInfo rootInfo = null;
			try
			{
				if (iisapp == null) return;
				if (iisapp.DirectorySecurity_AnonymousAuthentication) return;
				if (!iisapp.DirectorySecurity_BasicAuthentication && !iisapp.DirectorySecurity_IntegratedWindowsAuthentication) return;
				// The group name is substituted into the resource string to form the caption.
				rootInfo = new WSPropertyInfo(Strings.Singleton.GetStringWithReplace("Group_GroupProperties", new string[] {Group.Const_LocalGroupName}), null);
				Group group = new Group(Group.Const_LocalGroupName);
				WSPropertyInfo info = null;
				info = group.DoesGroupExistInfo;
				info.Parent = rootInfo;
				rootInfo.Children.Add(info);
				properties.Add(rootInfo);
			}
			catch(Exception exc)
			{
				// Fehler ausgeben
				WSPropertyInfo info = new WSPropertyInfo(Strings.Singleton.GetStringByID("Error"), exc.ToString(), false);
				// Same fallback as the anonymous user section: attach the error to the root if one
				// exists, otherwise add it alone.
				if (rootInfo!=null)
				{
					info.Parent = rootInfo;
					rootInfo.Children.Add(info);
					properties.Add(rootInfo);
				}
				else
				{
					properties.Add(info);
				}
			}
		}
	}
	}
