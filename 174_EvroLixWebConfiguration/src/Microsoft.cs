using System;
using System.DirectoryServices;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using Microsoft.Win32;
using EltaNor.WindowsSecurity;

namespace EvroLix.WebConfiguration
{
	#region IIS5 Class

	public class IIS5Application : IISApplication
	{
		#region Constructor

		public IIS5Application(DirectoryEntry directoryEntry)
			: base(directoryEntry)
		{
		}

		#endregion

		#region Public Operations

		/// <summary>
		/// The argument is ignored: every call returns a new Sid built from the account name
		/// "ASPNET".
		/// </summary>
		public override Sid GetNotImpersonatedCodeIdentity(IISApplication iisApplication)
		{
			Sid validNotImpersonatedCodeIdentity = new Sid("ASPNET");
			return validNotImpersonatedCodeIdentity;
		}

		#endregion

		#region public Properties

		public ApplicationProtectionTypes ApplicationProtection
		{
			get
			{
				// Takes the first value of the wrapped entry's AppIsolated property and casts it
				// to int, so a missing or non-integer value throws here rather than producing a
				// default.
				int nativeInt = (int)m_refDirectoryEntry.Properties["AppIsolated"][0];
				return (ApplicationProtectionTypes)nativeInt;
			}
		}

		public WSPropertyInfo ApplicationProtectionInfo
		{
			get
			{
				string label = Strings.Singleton.GetStringByID("IIS_ApplicationProtection");
				string propertyValue = "";
				bool isValidValue = true;

				// A value outside the three known levels falls to default, which leaves the
				// display value empty while isValidValue stays true.
				switch (ApplicationProtection)
				{
					case ApplicationProtectionTypes.Low_IISProcess:
						propertyValue = Strings.Singleton.GetStringByID("IIS_IIS_ApplicationProtection_Low");
						break;
					case ApplicationProtectionTypes.Medium_Pooled:
						propertyValue = Strings.Singleton.GetStringByID("IIS_ApplicationProtection_Medium");
						break;
					case ApplicationProtectionTypes.High_Isolated:
						propertyValue = Strings.Singleton.GetStringByID("IIS_ApplicationProtection_High");
						break;
					default:
						break;
				}

				return new WSPropertyInfo(label, propertyValue, isValidValue);
			}
		}

		#endregion

		#region Helper Functions

		/// <summary>
		/// Creates a virtual directory in IIS5 using the input parameters, including the
		/// application protection level, authentication settings and the ASP.NET script maps.
		/// </summary>
		public static void CreateVirtualDirectoryIIS5(string computerName, string webSiteAdsiID, string virtualDirectoryName,
			string physicalPath, bool enableAnonymousAuthentication, string anonymousUserName, string anonymousPassword)
		{
			DirectoryEntry webSite;
			webSite = new DirectoryEntry(String.Format("IIS://{0}/W3SVC/{1}/Root", computerName, webSiteAdsiID));
			// The result is discarded; reading SchemaClassName makes the entry bind to the
			// metabase, so a wrong computer name or site ID fails here, before any child is added.
			webSite.SchemaClassName.ToString();
			DirectoryEntry virtualDirectory;
			// The new child exists only in memory until CommitChanges below; every property set up
			// to that call is persisted together.
			virtualDirectory = webSite.Children.Add(virtualDirectoryName, "IISWebVirtualDir");
			virtualDirectory.Properties["Path"][0] = physicalPath;

			// Reads the document list the new directory starts with and appends default.aspx only
			// when the Const_DefaultPage check finds it absent, so existing entries are kept and
			// the list is not extended a second time.
			string defaultDoc = (string)virtualDirectory.Properties["DefaultDoc"][0];

			if (!defaultDoc.Contains(Const_DefaultPage))
			{
				defaultDoc += ",default.aspx";
				virtualDirectory.Properties["DefaultDoc"][0] = defaultDoc;
			}

			virtualDirectory.Properties["AccessScript"][0] = true;

			// This first isolation value is committed with the directory and is then replaced by
			// High_Isolated once the application has been created below.
			virtualDirectory.Properties["AppIsolated"][0] = 1;

			if (enableAnonymousAuthentication)
			{
				// AuthAnonymous	Anonymous Access and Authentication	Yes	BOOLEAN
				virtualDirectory.Properties["AuthFlags"][0] = 1;

				virtualDirectory.Properties["AnonymousUserName"][0] = anonymousUserName;
				virtualDirectory.Properties["AnonymousUserPass"][0] = anonymousPassword;
			}
			else
			{
				virtualDirectory.Properties["AuthFlags"][0] = 4;
			}

			// Set in both branches, so it applies whether or not anonymous access is enabled.
			virtualDirectory.Properties["AnonymousPasswordSync"][0] = false;

			// Need to set up the asp.net
			CreateAspNetScriptMaps(virtualDirectory);

			virtualDirectory.CommitChanges();


			// Create the application...
			DirectoryEntry AspNetVirtualDir = new DirectoryEntry(String.Format("IIS://{0}/W3SVC/{1}/Root/{2}", computerName, webSiteAdsiID, virtualDirectoryName));
			// A second entry is bound to the path committed above, because the application can
			// only be created on a virtual directory that already exists in the metabase.
			AspNetVirtualDir.Invoke("AppCreate2", new object[] { 0 });
			AspNetVirtualDir.Properties["AppFriendlyName"][0] = virtualDirectoryName;
			AspNetVirtualDir.CommitChanges();

			// again
			AspNetVirtualDir = new DirectoryEntry(String.Format("IIS://{0}/W3SVC/{1}/Root/{2}", computerName, webSiteAdsiID, virtualDirectoryName));
			// A fresh entry is bound again after the application commit, and the isolation level
			// is set on it as a separate commit.
			AspNetVirtualDir.Properties["AppIsolated"][0] = ApplicationProtectionTypes.High_Isolated;
			AspNetVirtualDir.CommitChanges();

		}
		/// <summary>
		/// Appends to the entry's existing ScriptMaps collection without clearing it, so previous
		/// entries stay and a second call adds every line again. The entry must be committed by the
		/// caller.
		/// </summary>
		public static void CreateAspNetScriptMaps(DirectoryEntry entry)
		{
			PropertyValueCollection scriptMaps = entry.Properties["ScriptMaps"];
            // The classic ASP, server-side include and ODBC DLLs come from the folder returned by
            // IIS6Application, while aspnet_isapi.dll comes from the runtime directory of the CLR
            // running this code.
            string iis6workingFolder = IIS6Application.GetIIs6WorkingFolder();
            string aspPath = Path.Combine(iis6workingFolder, "asp.dll");
            string shtmPath = Path.Combine(iis6workingFolder, "ssinc.dll");
            string aspNetPath = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "aspnet_isapi.dll");
            string httpodbcPath = Path.Combine(iis6workingFolder, "httpodbc.dll");
			// Each entry has the form "extension,DLL path,flags,allowed verbs"; with aspPath set
			// to C:\dir\asp.dll the first line becomes
			// ".asp,C:\dir\asp.dll,5,GET,HEAD,POST,TRACE".
			scriptMaps.Add(String.Format(".asp,{0},5,GET,HEAD,POST,TRACE", aspPath));
			scriptMaps.Add(String.Format(".cer,{0},5,GET,HEAD,POST,TRACE", aspPath));
			scriptMaps.Add(String.Format(".cdx,{0},5,GET,HEAD,POST,TRACE", aspPath));
			scriptMaps.Add(String.Format(".asa,{0},5,GET,HEAD,POST,TRACE", aspPath));
			scriptMaps.Add(String.Format(".idc,{0},5,GET,POST", httpodbcPath));
			scriptMaps.Add(String.Format(".shtm,{0},5,GET,POST", shtmPath));
			scriptMaps.Add(String.Format(".shtml,{0},5,GET,POST", shtmPath));
			scriptMaps.Add(String.Format(".stm,{0},5,GET,POST", shtmPath));
			scriptMaps.Add(String.Format(".asax,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".ascx,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".ashx,{0},1,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".asmx,{0},1,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".aspx,{0},1,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".axd,{0},1,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".vsdisco,{0},1,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".rem,{0},1,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".soap,{0},1,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".config,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".cs,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".csproj,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".vb,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".vbproj,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".webinfo,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".licx,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".resx,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".resources,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".rules,{0},1,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".master,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".skin,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".compiled,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".browser,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".mdb,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".jsl,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".vjsproj,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".sitemap,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".msgx,{0},1,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".ad,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".dd,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".ldd,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".sd,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".cd,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".adprototype,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".lddprototype,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".sdm,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".sdmDocument,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".ldb,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".svc,{0},1,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".mdf,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".ldf,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".java,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".exclude,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
			scriptMaps.Add(String.Format(".refresh,{0},5,GET,HEAD,POST,DEBUG", aspNetPath));
		}

		/// <summary>
		/// Always works on site 1 of the local machine. It creates or updates the named filter,
		/// commits it, and then makes sure its name is in the Filters node's comma-separated load
		/// order.
		/// </summary>
		public static void ConfigureIsapiFilter(string filterName, string filterPath, string filterDescription)
		{
			string adsiFilterNodePath = String.Format("IIS://{0}/W3SVC/1/Filters", Environment.MachineName);
			DirectoryEntry IISroot = new DirectoryEntry(adsiFilterNodePath);

			DirectoryEntry newFilter = null;
			try
			{
				// Any exception from Add is taken to mean the filter already exists, and the
				// existing node is opened by path, so the path and description below overwrite its
				// current values.
				newFilter = IISroot.Children.Add(filterName, SCHEMA_IIsFilter);
			}
			catch (Exception)
			{
				// the new filter already exists
				newFilter = new DirectoryEntry(String.Format("IIS://{0}/W3SVC/1/Filters/{1}", Environment.MachineName, filterName));
			}
			newFilter.Properties[PROPERTY_FilterPath][0] = filterPath;
			newFilter.Properties[PROPERTY_FilterDescription][0] = filterDescription;
			newFilter.CommitChanges();
			newFilter.Close();

			// Appends to a non-empty list, e.g. "A,B" with filter C becomes "A,B,C"; the Contains
			// test is a substring match on the whole list, so a name found inside another listed
			// name also counts as present.
			string loadOrder = (string)IISroot.Properties[PROPERTY_FilterLoadOrder][0];
			if (loadOrder != "")
			{
				if (!loadOrder.Contains(filterName))
					IISroot.Properties[PROPERTY_FilterLoadOrder][0] = loadOrder + "," + filterName;
			}
			else
				IISroot.Properties[PROPERTY_FilterLoadOrder][0] = filterName;
			
			IISroot.CommitChanges();
			IISroot.Close();
		}

		/// <summary>
		/// Neither argument is used in the match: the result is true only when some filter in the
		/// load order has a path whose file name equals CASIsapi.dll, compared case-insensitively.
		/// </summary>
		public static bool DoesIsapiFilterExist(string filterPath, string aswsFilterName)
		{
			// Ensures the Filters node exists before its FilterLoadOrder property is read below.
			createAdsiFiltersNode();

			string adsiFilterNodePath = String.Format("IIS://{0}/W3SVC/1/Filters", Environment.MachineName);
			DirectoryEntry IISroot = new DirectoryEntry(adsiFilterNodePath);

			string loadOrder = (string)IISroot.Properties[PROPERTY_FilterLoadOrder][0];
			if (loadOrder != string.Empty)
			{
				// StringSplitOptions.None keeps empty pieces, e.g. "A,,B" gives "A", "", "B",
				// which is why empty names are skipped below.
				string[] filterNames = loadOrder.Split(new string[] { "," }, StringSplitOptions.None);
				DirectoryEntry filter = null;

				foreach (string filterName in filterNames)
				{
					if (filterName != "")
					{
                        filter = new DirectoryEntry(String.Format("IIS://{0}/W3SVC/1/Filters/{1}", Environment.MachineName, filterName));
                        string existingFilterPath = (string)filter.Properties[PROPERTY_FilterPath][0];
						// Keeps the text after the last backslash, e.g. "C:\x\CASIsapi.dll" gives
						// "CASIsapi.dll"; with no backslash LastIndexOf returns -1, so the whole
						// path is used.
						string existingFilterCasIsapiName = existingFilterPath.Substring(existingFilterPath.LastIndexOf("\\") + 1);
						if (String.Compare("CASIsapi.dll", existingFilterCasIsapiName, true) == 0)
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Its possible that the Filters node does not exist, which cause the remove operation to fail.
		/// This method adds the Filters node, but only if it is not already there.
		/// </summary>
		private static void createAdsiFiltersNode()
		{
			// If Filters node already exists then just do nothing
			string adsiFilterNodePath = String.Format("IIS://{0}/W3SVC/1/Filters", Environment.MachineName);
			string adsiIISroot = String.Format("IIS://{0}/W3SVC/1", Environment.MachineName);
			if (DirectoryEntry.Exists(adsiFilterNodePath))
				return;   // already exists so we need to do nothing.

			DirectoryEntry IISroot = new DirectoryEntry(adsiIISroot);
			// Creates the node with the IIsFilters schema class under site 1 and commits both the
			// child and its parent.
			DirectoryEntry newFilter = IISroot.Children.Add("Filters", "IIsFilters");
			newFilter.CommitChanges();
			IISroot.CommitChanges();
		}


		public static bool IsAspNetRegistered
		{
			get
			{
				// The registry check comes first, and the metabase is only queried when
				// DoesAspNetKeyExist is true.
				if (!IISConfiguration.DoesAspNetKeyExist)
					return false;

				DirectoryEntry webService = new DirectoryEntry(String.Format("IIS://{0}/W3SVC", Environment.MachineName));

				PropertyValueCollection c = webService.Properties["InProcessIsapiApps"];

				string iisApp = "";
				for (int i = 0; i < c.Count; i++)
				{
					iisApp = (string)(c[i]);
					// Only a match after position 0 counts, so the DLL name must follow a prefix
					// such as its folder path within the InProcessIsapiApps entry.
					if (iisApp.IndexOf(DotNetInfo.FrameworkVersionAspnetIsapiDll) > 0)
					{
						// the process is already installed at the web service level.
						// we can assume that an asp.net version is installed
						return true;
					}
				}
				return false;
			}
		}

		#endregion
	}

	/// <summary>
	/// Represents an Exception that is generated when the VisIAPlus application
	/// is executed within the context of a Vista OS, and the InetStp 
	/// ComponentsRegistry key cannot be accessed.
	/// </summary>
	public class VistaInetStpComponentsRegistryKeyException : Exception
	{
		public VistaInetStpComponentsRegistryKeyException()
		{
		}
	}
	#endregion

	#region IIS7 Class

	public class MicrosoftWebManagementAssemblyNotFoundException : Exception
	{
		public MicrosoftWebManagementAssemblyNotFoundException()
		{
		}

		/// <summary>
		/// The constructor takes no arguments, so every instance reports this localized text as its
		/// message.
		/// </summary>
		public override string Message
		{
			get
			{
				return Strings.Singleton.GetStringByID("IIS_IIs7_Msg_MicrosoftMemoryManagementNotFound");
			}
		}
	}

	/// <summary>
	/// Unlike the not-found exception, this type does not override Message, so it carries the
	/// default Exception message.
	/// </summary>
	public class MicrosoftWebManagementAssemblyLoadException : Exception
	{
		public MicrosoftWebManagementAssemblyLoadException()
		{
		}
	}


	#endregion
}
