using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.SplashScreen;
using QuateTo.Tools;
using AlnoLix;
using AlnoLix.Global;
using EvroLix.WebConfiguration;
using Environment=System.Environment;
#if ELTANOR_COMMON // Needs EltaNor.Common (parts 180/182, not built yet): ApplicationContext, IApplicationContext, IObjectModelRoot.
using EltaNor.Common;
#endif
using EvroLix.WebConfiguration.Configuration;

using Console=EvroLix.WebExpert.Console;

using System.Security.Principal;

using Messages = EvroLix.WebConfiguration.Configuration.Messages;

namespace EvroLix.WebExpert
{
	/// <summary>
	///  Provides all the OS and Asp.NET services for the Open Up Expert
	/// </summary>
	public class ExpertEnvironment
	{
		public ExpertEnvironment()
			
		{
		}

		#region Static

		public const string AppID = "{2FA9C0B3-AA61-4EB5-BB03-4B787BCBEAD2}";

		public const string templateAccessPermissions = "-aa AppID:{0} set \"{1}\" permit";

		public const string templateLaunchPermissions = "-al AppID:{0} set \"{1}\" permit";

		public const string templateDefaultAccessPermissions = "-da set \"{0}\" permit";

		public const string templateDefaultLaunchPermissions = "-dl set \"{0}\" permit";

		private const string REGISTRY_PATH_ASWS = @"SOFTWARE\TORVODEX AG\OlapStudio\WebServices\Default Application ID";
		private const string REGISTRY_PATH_ASWS_64BIT = @"SOFTWARE\Wow6432Node\TORVODEX AG\OlapStudio\WebServices\Default Application ID";
		private const string REGISTRY_VALUE_WEBAPPLICATIONPATH = "WebApplicationPath";

		private const string EXPERT_REGISTRY_KEY_PATH = @"SOFTWARE\TORVODEX AG\OlapStudio\Expert";
		private const string AS_REGISTRY_KEY_PATH = @"SOFTWARE\TORVODEX AG\OlapStudio";
		private const string REGISTRY_VALUENAME_LOCALUSER = "LocalUser";
		private const string REGISTRY_VALUENAME_LOCALGROUP = "LocalGroup";
		private const string REGISTRY_VALUENAME_PASSWORD = "Password";

#if ELTANOR_COMMON // Needs EltaNor.Common (parts 180/182, not built yet): ApplicationContext, IApplicationContext, IObjectModelRoot.
		//Context
		static IApplicationContext context;
		/// <summary>
		///  Static method to iInit the static class with the current parent application forme
		///  must be called before location settings bag is called
		/// </summary>
		/// <param name="parent"></param> <see cref="Form" />
		static public void InitContext(Form parent)
		{
			// Must run before Context or ShowAboutDialog is used; calling it again replaces the
			// shared context for all callers.
			context = new EltaNor.Common.ApplicationContext(ApplicationType.WebExpert,null,null, parent);
		}

		/// <summary>
		///  the current context
		/// </summary>
		static public IApplicationContext Context
		{
			get { return context; }
		}
#endif
		/// <summary>
		///  Static property which gets a value indicating wether the current user is an Administrator or not.
		/// </summary>
		static public bool IsAdmin
		{
			get
			{
				WindowsIdentity user = WindowsIdentity.GetCurrent();
				WindowsPrincipal principal = new WindowsPrincipal(user);
			
				return principal.IsInRole(WindowsBuiltInRole.Administrator);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the local windows user that has been defined is already present.
		/// </summary>
		static public bool IsLocalUserAlreadyDefined
		{
			get
			{
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ExpertEnvironment.EXPERT_REGISTRY_KEY_PATH);

				// False when the key is missing, the value is missing or empty, or the named
				// account no longer exists on the machine.
				if (key == null)
					return false;

				if(key.GetValue(ExpertEnvironment.REGISTRY_VALUENAME_LOCALUSER) != null)
				{
					// This registry entry is really used, so need to check whether the actual user exists
					string aswsLocalUser = (string)key.GetValue(ExpertEnvironment.REGISTRY_VALUENAME_LOCALUSER);

					if(aswsLocalUser != "")
					{
						User localUser = new User(aswsLocalUser);

						return localUser.DoesUserExist;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the local windows group that has been defined is already present.
		/// </summary>
		static public bool IsLocalGroupAlreadyDefined
		{
			get
			{
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ExpertEnvironment.EXPERT_REGISTRY_KEY_PATH);

				if (key == null)
					return false;

				if(key.GetValue(ExpertEnvironment.REGISTRY_VALUENAME_LOCALGROUP) != null)
				{
					// This registry entry is really used, so need to check whether the actual group exists
					string localGroup = (string)key.GetValue(ExpertEnvironment.REGISTRY_VALUENAME_LOCALGROUP);

					if(localGroup != "")
					{
						Group theGroup = new Group(localGroup);

						return theGroup.DoesGroupExist;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// return the ASWS Local User
		/// </summary>
		static public string GetAswsLocalUser()
		{
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ExpertEnvironment.EXPERT_REGISTRY_KEY_PATH);

			// Returns null when the key exists but has no LocalUser value, and an empty string
			// when the key itself is missing.
			if (key != null)
				return key.GetValue(ExpertEnvironment.REGISTRY_VALUENAME_LOCALUSER) as string;

			return "";
		}
		/***********************************************************************************
		 * Start ICS-45 ensure backward compatibility 
		 **********************************************************************************/
		/// <summary>
		/// return the ASWS Local User passoword
		/// </summary>
//try to read normal	 if found it, we are done, return the password: see also SaveLocalUserPassword
		static public string GetAswsLocalUserPassword()
		{
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ExpertEnvironment.EXPERT_REGISTRY_KEY_PATH);
			
			if (key != null)
			{
				string password = key.GetValue(ExpertEnvironment.REGISTRY_VALUENAME_PASSWORD) as string;
				// A missing or empty Password value yields an empty string rather than null, so
				// callers never see null from this path.
				if (string.IsNullOrEmpty(password))
				{
					return string.Empty;
				}
				//1st - check if it is encrypted
				if (!IsPasswordCrypted(password))
				{
					//or try to read again convert to crypted
					key.Close();
					//This loop will not occur again, because the password is known to be encrypted, so the next "GetValue" function call will return the crypted Password... and no infinite loop will happen.
					SaveLocalUserPassword(password);
					// Recursion ends after one pass: SaveLocalUserPassword stores the value with
					// the suffix that IsPasswordCrypted tests for, so the second read takes the
					// decode path. A plain-text value found here is rewritten in encoded form the
					// first time it is read.
					return GetAswsLocalUserPassword();
				}
				
				// decryption..
				password = DWCryptography.DecodeTwoWay(password);
				
				key.Close();
				return password;
			}
			return "";
		}

		private static void SaveLocalUserPassword(string password)
		{
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(ExpertEnvironment.EXPERT_REGISTRY_KEY_PATH);

			string storePassword = password;
			if (!IsPasswordCrypted(password)) 
				storePassword = password != null ? DWCryptography.CodeTwoWay(password) : null;
			key.SetValue(ExpertEnvironment.REGISTRY_VALUENAME_PASSWORD, storePassword);
			key.Close();
		}
		/***********************************************************************************
		 * End ICS-45 ensure backward compatibility 
		 **********************************************************************************/

		/// <summary>
		/// return the ASWS Local Group
		/// </summary>
		static public string GetAswsLocalGroup()
		{
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ExpertEnvironment.EXPERT_REGISTRY_KEY_PATH);

			// Same as the user lookup: null when the value is missing, empty string when the key
			// is missing.
			if (key != null)
				return key.GetValue(ExpertEnvironment.REGISTRY_VALUENAME_LOCALGROUP) as string;

			return "";
		}

		/// <summary>
		/// save the  ASWS Local User
		/// </summary>
		static public void SaveLocalUser(string userName, string password)
		{
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(ExpertEnvironment.EXPERT_REGISTRY_KEY_PATH);

			key.SetValue(ExpertEnvironment.REGISTRY_VALUENAME_LOCALUSER, userName);
			key.Close();

			SaveLocalUserPassword(password);
		}

		/// <summary>
		/// save the  ASWS Local Group
		/// </summary>
		static public void SaveLocalGroup(string groupName)
		{
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(ExpertEnvironment.EXPERT_REGISTRY_KEY_PATH);

			key.SetValue(ExpertEnvironment.REGISTRY_VALUENAME_LOCALGROUP, groupName);
			key.Close();

			//Don't need to save the group password, since this has to be defined by the administrator anyhow
		}

		private static bool IsPasswordCrypted(string password)
		{
			if (password == null)
				return false;

			// A stored password counts as encoded only when it ends with this marker; any other
			// non-null value, including one that merely looks scrambled, is treated as plain text
			// and encoded again on save.
			if (password.EndsWith("?tW:DwC?"))
				return true;

			return false;
		}

		/// <summary>
		/// Configures the application DCOM settings.
		/// </summary>
		static public void ConfigureDCOM(SettingsBag settingsBag)
		{
			ConfigureDCOM(settingsBag, IIsResetMode.Ask);
		}
		/// <summary>
		/// Configures the application DCOM settings.
		/// </summary>
		static public void ConfigureDCOM(SettingsBag settingsBag, IIsResetMode iisResetMode)
		{
			// this is done on configuration platform
			DeleteTorvodexOvwDocumentDcomKey();

			string msDcpExe = "dcp.exe";

			//the correct dcp.exe for 64-bit needs to be used, since
			//the read/write of com registry happens now in the 64bit view
			if (OSInfo.IsWindows64Bit())
			{
				//path to correct dcp.exe
				msDcpExe = System.IO.Path.Combine(OSInfo.GetSysWOW64Folder(), msDcpExe);
			}

			Process currentExecutingProcess = null;
			ProcessStartInfo startInfo = new ProcessStartInfo(msDcpExe);
			startInfo.WindowStyle = ProcessWindowStyle.Hidden;

			settingsBag.SendMessage(Messages.GetMsg_DCOM_StartingConfigurationOnApplication(ExpertEnvironment.AppID));
			settingsBag.SendMessage("");

			// Create the <AppId> for the application and fill in the DCOM Settings as expected
			using (Microsoft.Win32.RegistryKey AppIDkey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@"AppID\" + ExpertEnvironment.AppID))
			{
				if (AppIDkey != null)
				{
					// Sets the default value of the AppID key, which is the name shown for the
					// application in DCOM tools.
					AppIDkey.SetValue(null, "MISOVW Document", Microsoft.Win32.RegistryValueKind.String);
				}
			}
            // create new key in HKEY_CLASSES_ROOT\CLSID. To work vith 64-bit versions of Windows OSes.
            using (Microsoft.Win32.RegistryKey CLSIDKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@"CLSID\" + ExpertEnvironment.AppID))
			{
				if (CLSIDKey != null)
				{
					// Links the CLSID entry to the AppID so DCOM applies the permissions set under
					// that AppID to this class.
					CLSIDKey.SetValue(@"AppID", ExpertEnvironment.AppID, Microsoft.Win32.RegistryValueKind.String);
				}
			}
			
			// This grants rights to the account named in the settings bag; the block below then
			// grants the same rights to the account or group already stored in the registry, so
			// both receive them when they differ.
			SetDcomSettings(settingsBag, currentExecutingProcess, startInfo);

			// The branches here are crossed relative to SetDcomSettings: integrated Windows
			// authentication grants the stored user here, but the group from the settings bag
			// there.
			if (settingsBag.AuthenticationType == AuthenticationType.IntegratedWindows)
			{
				if (IsLocalUserAlreadyDefined)
				{
					ExpertEnvironment.ExecuteDcpCommandLine(currentExecutingProcess, startInfo, templateAccessPermissions, new string[]{AppID, GetAswsLocalUser()});
					ExpertEnvironment.ExecuteDcpCommandLine(currentExecutingProcess, startInfo, templateLaunchPermissions, new string[]{AppID, GetAswsLocalUser()});
				}
			}
			else
			{
				if (IsLocalGroupAlreadyDefined)
				{
					ExpertEnvironment.ExecuteDcpCommandLine(currentExecutingProcess, startInfo, templateAccessPermissions, new string[]{AppID, GetAswsLocalGroup()});
					ExpertEnvironment.ExecuteDcpCommandLine(currentExecutingProcess, startInfo, templateLaunchPermissions, new string[]{AppID, GetAswsLocalGroup()});
				}
			}

			// Ask prompts with No as the default button; Required resets without asking; any other
			// mode never resets the web server.
			if(iisResetMode == IIsResetMode.Ask)
			{
				if(CommonBox.ShowInfo(Resources.Strings.Cap_ApplicationName,Resources.Strings.Msg_AskIIsReset,
					CommonBoxButtons.YesNo, CommonBoxDefaultButton.Button2, null) == CommonBoxResult.Yes)
				{
					ExecuteIIsResetCommandLine();
				}
			}
			else if(iisResetMode == IIsResetMode.Yes)
			{
				ExecuteIIsResetCommandLine();
			}
		}

		/// <summary>
		/// Executes the DCP command line.
		/// </summary>
		/// <param name="process">The process.</param>
		/// <param name="psi">The psi.</param>
		/// <param name="dcpCommandLineTemplate">The DCP command line template.</param>
		/// <param name="parameters">The parameters.</param>
		static public void ExecuteDcpCommandLine(Process process, ProcessStartInfo psi, string dcpCommandLineTemplate, string[] parameters)
		{
			// quotes would break out of the quoted argument
			string[] safeParameters = new string[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				// Double quotes are stripped because each template wraps the account name in
				// quotes; a quote inside a name would end the quoted argument early. A null entry
				// stays null and string.Format renders it as empty text.
				safeParameters[i] = parameters[i] == null ? null : parameters[i].Replace("\"", "");
			}
			// Example: templateAccessPermissions with { AppID, "NETWORK SERVICE" } gives -aa
			// AppID:{AppID} set "NETWORK SERVICE" permit.
			psi.Arguments = string.Format(dcpCommandLineTemplate, safeParameters);

			// start the service application and wait for completion: needs admin privilegs
			process = Process.Start(psi);

			process.WaitForExit();
		}

		static public void ExecuteIIsResetCommandLine()
		{
			ProcessStartInfo startInfo = new ProcessStartInfo("iisreset.exe",String.Empty);
			Process.Start(startInfo).WaitForExit();
		}

		/// <summary>
		/// Sets the DCOM settings.
		/// </summary>
		/// <param name="settingsBag">The settings bag.</param>
		/// <param name="currentProcess">The current process.</param>
		/// <param name="psi">The psi.</param>
		static public void SetDcomSettings(SettingsBag settingsBag, Process currentProcess, ProcessStartInfo psi)
		{
			// dcp.exe -aa AppID:"{2FA9C0B3-AA61-4EB5-BB03-4B787BCBEAD2}" set "Local Service" permit          for admin by group or user ...
			// dcp.exe -al AppID:"{2FA9C0B3-AA61-4EB5-BB03-4B787BCBEAD2}" set "Local Service" permit          for admin by group or user ...

			// it is assumed that the specified user is in the administrator group, otherwise the authentication will fail!!!

			if(settingsBag.AuthenticationType == AuthenticationType.IntegratedWindows)
			{
				ExpertEnvironment.ExecuteDcpCommandLine(currentProcess, psi, templateAccessPermissions, new string[]{AppID, settingsBag.LocalGroupName});
				ExpertEnvironment.ExecuteDcpCommandLine(currentProcess, psi, templateLaunchPermissions, new string[]{AppID, settingsBag.LocalGroupName});

				settingsBag.SendMessage(Messages.GetMsg_DCOM_GrantingGroupAccessLaunchPermissions(settingsBag.LocalGroupName));
			}
			else
			{
				ExpertEnvironment.ExecuteDcpCommandLine(currentProcess, psi, templateAccessPermissions, new string[]{AppID, settingsBag.LocalUserName});
				ExpertEnvironment.ExecuteDcpCommandLine(currentProcess, psi, templateLaunchPermissions, new string[]{AppID, settingsBag.LocalUserName});

				settingsBag.SendMessage(Messages.GetMsg_DCOM_GrantingUserAccessLaunchPermissions(settingsBag.LocalUserName));
			}


			// always also check for ASP.NET User/NETWORK SERVICE
			if(Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor < 2) // Win2k, WinXP
			{
				//NOTE: on a US or Korean version of Windows, the ASP.NET user might not be resolved by the dcp/CreateProcess API function.
				//This request does not yield errors when called, but it certainely has no effect.
				//In CUSTOM environments, where the default pool PF ASP.NET has been switched to another user the ...
				//issue has to be resolved by the user himself.
				ExpertEnvironment.ExecuteDcpCommandLine(currentProcess, psi, templateAccessPermissions, new string[]{AppID, "ASPNETUSER"});
				ExpertEnvironment.ExecuteDcpCommandLine(currentProcess, psi, templateLaunchPermissions, new string[]{AppID, "ASPNETUSER"});

				settingsBag.SendMessage(Messages.GetMsg_DCOM_GrantingGroupAccessLaunchPermissions("ASPNETUSER"));
			}
			else // Win2003,Win Vista, Win XP64		
			{
				ExpertEnvironment.ExecuteDcpCommandLine(currentProcess, psi, templateAccessPermissions, new string[]{AppID, "NETWORK SERVICE"});
				ExpertEnvironment.ExecuteDcpCommandLine(currentProcess, psi, templateLaunchPermissions, new string[]{AppID, "NETWORK SERVICE"});

				settingsBag.SendMessage(Messages.GetMsg_DCOM_GrantingUserAccessLaunchPermissions("NETWORK SERVICE"));
			}
			
			// Sets the authentication level of the application to 2 through the same dcp.exe start
			// info, which still points at the tool chosen in ConfigureDCOM.
			psi.Arguments = String.Format(@"-authn AppID:{0} 2", AppID);
			currentProcess = Process.Start(psi);
			currentProcess.WaitForExit();		
			settingsBag.SendMessage(Messages.GetMsg_DCOM_AuthenticationLevel());
			settingsBag.SendMessage(Messages.GetMsg_DCOM_FinishedConfiguration());
			settingsBag.SendMessage("");
		}
		static public void DeleteTorvodexOvwDocumentDcomKey()
		{
			//in any case, because the OpenUp 2005 OpenUpCube server is no longer supported,
			//It could not be create by the user explicitely.
			//OpenUp 2005 DCOM Torvodex.OpenUp.OpenUpCube.Server only!
			//we have to delete any registry entries on this AppGUID aggaain,
			//since the 2005 does not supports this Registry and ASP-Comobject Document VERSION 1.0!!!
			//the inconvenience of the user that he has to set the OpenUp Cube Server Permissions per hand
			//is not that bad, because this Compobject shouldnt't be used anymore!!			
			try
			{
				// Deletion throws when the key does not exist; that case and any other error are
				// swallowed, so the method never fails.
				Microsoft.Win32.Registry.ClassesRoot.DeleteSubKey(@"AppID\" + AppID); //WIN32, WIN64(32BIT ON WIN64)
			}
			catch (System.Exception)
			{
				//nothing to do on any error
			}
		}

		/// <summary>
		/// Gets the path to the ASWS installation. Reads from registry.
		/// </summary>
		static public string GetAswsPath()
		{
			Microsoft.Win32.RegistryKey key = null;

			key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REGISTRY_PATH_ASWS);

			if (key != null)
				return key.GetValue(REGISTRY_VALUE_WEBAPPLICATIONPATH) as string;

			return "";
		}

		/// <summary>
		///  Gets the path to the Dorveren SSO installation filter installation. Read from registry.
		/// </summary>
		static public string GetDorverenSsoFilterPath()
		{
			string sWebServicesPath = GetAswsPath();
			
			// When no web application path is stored the result is the relative path under the
			// current directory.
			return  Path.Combine(sWebServicesPath, @"Dorveren SSO\CASIsapi.dll");
		}	

		/// <summary>
		/// If the user or group have already been defined store the names
		/// </summary>
		/// <param name="settingsBag"></param>
		static public void RememberUserNameAndPasswordOrGroupName(SettingsBag settingsBag)
		{
			// An existing registry entry wins over the settings bag: when the stored user or group
			// still exists on the machine it is copied into the bag, otherwise the bag's values
			// are written to the registry.
			if (settingsBag.AuthenticationType == AuthenticationType.IntegratedWindows)
			{
				if(IsLocalGroupAlreadyDefined)
				{
					settingsBag.LocalGroupName = GetAswsLocalGroup();
				}
				else
				{
					SaveLocalGroup(settingsBag.LocalGroupName);
				}
			}
			else
			{
				if(IsLocalUserAlreadyDefined)
				{
					settingsBag.LocalUserName = GetAswsLocalUser();
					settingsBag.LocalUserPassword = GetAswsLocalUserPassword();
				}
				else
				{
					SaveLocalUser(settingsBag.LocalUserName, settingsBag.LocalUserPassword);
				}
			}
		}


		/// <summary>
		/// Retrieves error and warning messages with reference to not-installed IIS components and shows them.
		/// </summary>
		/// <returns>Gets true, if there are no errors and user has decided to continue installation. Otherwise gets false.</returns>
		static public bool ShowConfigurationIIs7ErrorAndWarningMessages()
		{
			// Only IIS 7 and its live server variant are checked; every other IIS version passes
			// without any message.
			if (IISConfiguration.IIsVersion != IIsVersions.IIs7 && IISConfiguration.IIsVersion != IIsVersions.IIs75)
			{
				// ok as no iis 7 installed
				return true;
			}


			string errorMessage = IIS7Application.GetCriticalMessage_MissingMandatoryComponents();
			string warningMessage = IIS7Application.GetWarningMessage_MissingOptionalComponents();
			string howInstall = IIS7Application.GetMessage_HowToInstallComponents();
			string merge = "";

			// Any critical message stops the run and is shown together with the warnings; warnings
			// alone are shown but still return true.
			if (!String.IsNullOrEmpty(errorMessage))
			{
				// ok there are critical message/errors 
				if (!String.IsNullOrEmpty(warningMessage))
				{ 
					// ok merge error and warning, since we don't want to miss some mandatory fix
					merge = errorMessage + "\n\n" + warningMessage + "\n\n" + howInstall;
					Console.Log2Console(merge);
					CommonBox.ShowCritical(Resources.Strings.Cap_AboutProductName, merge, null);
				}
				else
				{
					// log critical message (nop warning message)
					Console.Log2Console(errorMessage + "\n\n" + howInstall);
					CommonBox.ShowCritical(Resources.Strings.Cap_AboutProductName, errorMessage + "\n\n" + howInstall, null);
				}
				
				//do stop
				return false;
			}
			else if (!String.IsNullOrEmpty(warningMessage))
			{
				// ok there is only warning message no other (no error)
				Console.Log2Console(warningMessage + "\n\n" + howInstall);
				CommonBox.ShowWarning(Resources.Strings.Cap_AboutProductName, warningMessage + "\n\n" + howInstall, null);
				//no opposed to error, we can continue without any  warning
			}

			// this is okay install can continue
			return true;
		}

		/// <summary>
		/// Shows the message, that Win2000 is not supported either by the configuration utility nor by the asp.net
		/// </summary>
		static public bool ShowWin2000NotSupportedMessage()
		{
			// Version 5.0 only. Returns true after showing the message, meaning the message was
			// shown, not that the run should stop.
			if (System.Environment.OSVersion.Version.Major == 5 && System.Environment.OSVersion.Version.Minor == 0)
			{
				// ok it is Win2000, it isn't supported!!
				// but we need to go ahead, because creating a WebSite ASPNET/IIS5/x86/Win2000 including the ISAPI worker process is solvable though,
				//because user can set app worker process per hand dcomconfig/local system.
				Console.Log2Console(Resources.Strings.Msg_OS_Win2000NotSupported);
				CommonBox.ShowCritical(Resources.Strings.Cap_AboutProductName, Resources.Strings.Msg_OS_Win2000NotSupported, null);
				//NOTE: We can only inform the user, that Win2000 will not work out of the box
				return true;
			}
			return false;
		}

		/// <summary>
		/// Shows the Message IIs664bit_Enable32on64
		/// in case of a 64bit OS
		/// - with IIS6
		/// - and Wow64 resp. "enable32bitAppOnWin64=true" is not set in IIS6
		/// </summary>
		static public bool ShowIIs664bit_Enable32bitOnWindows64_Message()
		{
			// Returns false only when the user answers No on a 64-bit system with IIS 6 where
			// 32-bit applications are not enabled; every other case returns true.
			if (OSInfo.IsWindows64Bit() && IISConfiguration.IIsVersion == IIsVersions.IIs6)
			{
				//show message if Win64 (OSInfo.IsWindows64Bit()) and IIS6 (IISConfiguration.IIsVersion == IIsVersions.IIs6)
				//but Wow64 not enabled (IIS6Application.IsWow64Enabled())
				//since this is only a warning, the user can confirm and continue even if the message is displayed
				if (!IIS6Application.IsWow64Enabled())
				{
					//Warnung bytegenau mit LMISOVW 3.2 (Fixpack !) identisch halten
					var dlgRes=CommonBox.ShowWarning(Resources.Strings.Cap_AboutProductName, Resources.Strings.Msg_IIs664bit_Enable32on64, CommonBoxButtons.YesNo, CommonBoxDefaultButton.Button1, null);
					if (dlgRes == CommonBoxResult.Yes)
					{
						return true;
					}
					else
					{
						return false;		
					}			
					
				}
			}
			return true;
		}

		#endregion

		static public void SaveToClipboard(string data)
		{
			// Clipboard.SetText throws on null or empty text and needs a single-threaded apartment
			// thread.
			System.Windows.Forms.Clipboard.SetText(data);
		}

		/// <summary>
		/// This member is used to determine whether administrative elevation is required.
		/// Since we are using native code for the administrative tasks, we need to check whether we are on Windows Vista or later.
		/// </summary>
		static public bool IsAdministratorElevationRequired
		{
			get
			{
				// Major version 6 or above means elevation is required.
				return System.Environment.OSVersion.Version.Major >= 6;
			}
		}

#if ELTANOR_COMMON // Needs EltaNor.Common (parts 180/182, not built yet): ApplicationContext, IApplicationContext, IObjectModelRoot.
		/// <summary>
		/// Shows the about dialog.
		/// </summary>
		/// <param name="parentWindow">The parent window.</param>
		static public void ShowAboutDialog(System.Windows.Forms.Form parentWindow)
		{
			using (QuateTo.SplashScreen.AboutForm af=new QuateTo.SplashScreen.AboutForm())
			{
				// Throws when InitContext has not been called first, since the context is only
				// assigned there.
				System.Drawing.Image abtImage = ExpertEnvironment.context.ApplicationResources.AboutBoxImage;

				if (abtImage != null)
				{
					af.AboutImage = abtImage;
				}
				else
				{
					// The category is shown only when no about box image is available.
					af.ApplicationCategory = ((IObjectModelRoot)context).ApplicationInfo.Category;
				}
				af.RegisterButton = false;
				af.SupportInfo = new SupportInfoBuilder();
				af.SupportInfo.ListOwnModulesOnly = true;
				af.SupportInfo.ReplaceGACModuleLocation = true;
				af.SupportInfo.ApplicationName = ((IObjectModelRoot)context).ApplicationInfo.LongName;
				af.SupportInfo.ApplicationDescription = ((IObjectModelRoot)context).ApplicationInfo.Description;
				af.SupportInfo.ApplicationFullVersion = ((IObjectModelRoot)context).ApplicationInfo.LongVersion;
				af.SupportInfo.Copyright = ((IObjectModelRoot)context).ApplicationInfo.Copyright;
				af.SupportInfo.RepositorySchemaVersion = AlnoLix.Global.DWCoreDefinition.DatabaseVersion.SchemaVersion;
				af.SupportInfo.ApplicationRootPath = ((IObjectModelRoot)context).ApplicationInfo.Path;
				af.SupportInfo.DorverenRootPath = ((IObjectModelRoot)context).ApplicationInfo.DWRootPath;

				af.SupportInfo.InfoModes.Add(SupportInfoMode.ApplicationOnly);
				af.SupportInfo.InfoModes.Add(SupportInfoMode.Development);
				af.SupportInfo.InfoModes.Add(SupportInfoMode.Support);
				((Form)af).ShowDialog();
			}
		}

		
#endif
		/// <summary>
		/// EnsureIISUserGroupInW2wtshostConfig
		/// </summary>
		/// <param name="settingsBag"></param>
		static public void EnsureIISUserGroupInW2wtshostConfig(SettingsBag settingsBag)
		{
		}

	} //class
} //namespace
