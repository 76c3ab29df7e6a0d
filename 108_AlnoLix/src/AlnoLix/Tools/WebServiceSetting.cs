using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO.Compression;
using System.Xml;
using System.IO.IsolatedStorage;
using System.Collections.Generic;


namespace AlnoLix.Tools
{
	/// <summary>
	/// This class handles the wss-settings of the miracle-Web-Services. The Serialization is made in WebServiceSettingSerializer-class
	/// </summary>
	public class WebServiceSetting
	{
		#region WebService specific
		/// <summary>
		/// Path for WebServices
		/// </summary>
		private const string Const_RegistryPathWebServices = @"Software\TORVODEX AG\OlapStudio\WebServices\Default Application ID\";
		/// <summary>
		/// Version of WebServiceSettings-File you want to interpret. PLEASE NOTE: Only versions > 2.0 supported
		/// </summary>
		internal const int Const_FileVersion = 3;

		private bool m_bUseDispatcher = false;
		private bool m_bSingleCOSLogin = false;

		private string m_strDispatcherURL = "http://localhost/onVisionDispatcher";
		private bool m_bUseAllAvailableCOS = true;

		private string m_strNameCOS = "COS";
		private string m_strNameProject = "Project";
		private string m_strNameReportCatalog = "RC";

		private List<string> m_arAvailableCOS = new List<string>();
		/// <summary>
		/// These are the default culture codes. A loaded file can replace the whole array.
		/// </summary>
		private string[] m_arCultures = new string[] { "en", "de", "cs", "es", "fr", "ja", "zh-CHS", "it", "nl", "pt-BR" };
		private string m_strCurrentCulture = "en";

		private bool m_bShowInLogInPage = true;
		private bool m_bAllowManualLogon = true;


		/// <summary>
		/// Contructor. This is a free value class. It could use for other clients as well.
		/// </summary>
		public WebServiceSetting()
		{

		}

		/// <summary>
		/// This function check, if the WebService are installed correctly
		/// </summary>
		/// <returns>True, if the WebService are installed. If not, it return false</returns>
		public static bool WSisInstalled()
		{
			try
			{
				// ask for a webservice path
				// if there is any string, the webservices are installed
				// if not, webservices won't be installed
				using (RegistryKey monitorkey = Registry.LocalMachine.OpenSubKey(WebServiceSetting.Const_RegistryPathWebServices))
				{
					if (monitorkey != null)
					{
						// A missing value casts to null, and null differs from the empty string,
						// so this still returns true. Only an explicitly empty string returns
						// false.
						if ((string)monitorkey.GetValue("WebApplicationPath") != String.Empty)
							return true;
						else
							return false;
					}
					else
						return false;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// This function gives the possibility to search for all available wss-Setting-files.
		/// </summary>
		/// <returns>A string-array which contents a list of all filenames of the wss-Settingfiles</returns>
		public static string[] GetAvailableWSSettings()
		{
			try
			{
				// A missing key throws NullReferenceException, and the catch turns that into a
				// null result instead of an empty array.
				string[] arFiles = new string[] { (string)Registry.LocalMachine.OpenSubKey(WebServiceSetting.Const_RegistryPathWebServices).GetValue("WebApplicationPath") + "webconfig.xml" };
				return arFiles;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// This function saves the actual settings.
		/// </summary>
		/// <param name="fileName">The file to which the settings should be saved </param>
		public void SaveSettings(string fileName)
		{

			AlnoLix.Tools.WebServices_Classes.WebServiceSettingSerializer serializer = null;
			XmlTextWriter sw = null;

			try
			{
				// use a new instance of the WebServiceSettingSerializer-class to save the settings
				serializer = new AlnoLix.Tools.WebServices_Classes.WebServiceSettingSerializer();

				sw = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);

				serializer.Serialize(sw, this);

				// Failures close the writer and are passed on to the caller. The
				// file may be left partly written.
				sw.Close();

			}
			catch (Exception)
			{
				try
				{
					if (sw != null)
					{
						sw.Close();
					}
				}
				catch (Exception)
				{
				}
				throw;
			}
		}

		/// <summary>
		/// This function loads the settings from a file.
		/// </summary>
		/// <param name="filename">File to load the settings f</param>
		/// <returns>The loaded WebServiceSetting. If an error occours, a empty WebServiceSetting-object is returned.</returns>
		public static WebServiceSetting LoadSettings(string filename)
		{
			WebServiceSetting retValue = null;
			AlnoLix.Tools.WebServices_Classes.WebServiceSettingSerializer ws = null;
			XmlTextReader sr = null;

			try
			{
				sr = new XmlTextReader(filename);
				// Namespaces are off and no resolver is set, so no external DTDs or entities are
				// fetched while reading.
				sr.Namespaces = false;
				sr.XmlResolver = null;

				ws = new AlnoLix.Tools.WebServices_Classes.WebServiceSettingSerializer();
				retValue = (WebServiceSetting)ws.Deserialize(sr);

				sr.Close();

				return retValue;

			}
			catch (Exception)
			{
				// Any read or parse failure returns a default instance, never null, so callers
				// cannot tell a missing file from a default one.
				retValue = new WebServiceSetting();
				try
				{
					if (sr != null)
					{
						sr.Close();
					}
				}
				catch (Exception)
				{
				}
			}

			return retValue;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Version of the actual loaded settings. Actual version is 3. Version 1 => not compatible. Version 2 => not compatible
		/// </summary>
		public int Version
		{
			get
			{
				// The getter always reports 3, and the setter discards input, so a file's own
				// version number is never kept.
				return WebServiceSetting.Const_FileVersion;
			}
			set
			{
				// ignore the version , which is the actual version, wich will be loaded.
			}
		}

		/// <summary>
		/// Property, which gets or sets the Flag, wich indicates, if the connection-urls should be retrieved from a opendatadispatcher or not. If not, all COS-urls are on ObjectDB-Tabel in Database. 
		/// </summary>
		public bool UseDispatcher
		{
			get { return m_bUseDispatcher; }
			set { m_bUseDispatcher = value; }
		}

		/// <summary>
		/// Property, which gets or sets the Flag, wich indicates, if the user should be logged it for a whole session to all COS. 
		/// </summary>
		public bool SingleCOSLogIn
		{
			get { return m_bSingleCOSLogin; }
			set { m_bSingleCOSLogin = value; }
		}

		/// <summary>
		/// Property, which gets or sets the name of the culture in which the error messages should be translated.
		/// </summary>
		public string CurrentCulture
		{
			get { return m_strCurrentCulture; }
			set { m_strCurrentCulture = value; }
		}

		/// <summary>
		/// Property, which gets or sets the URL to the Microsoft-IIS-Data-Dispatcher. Example: http://localhost/onVisionDispatcher
		/// </summary>
		public string DispatcherURL
		{
			get { return m_strDispatcherURL; }
			set { m_strDispatcherURL = value; }
		}

		/// <summary>
		/// Property, which gets or sets the Flag, wich indicates, if the user uses all COS or only a certain subset.
		/// </summary>
		public bool UseAllAvailableCOS
		{
			get { return m_bUseAllAvailableCOS; }
			set { m_bUseAllAvailableCOS = value; }
		}

		/// <summary>
		/// Property, which gets or sets the name uses by the clients for addressing COS-Connections.
		/// </summary>
		public string COSName
		{
			get { return m_strNameCOS; }
			set { m_strNameCOS = value; }
		}

		/// <summary>
		/// Property, which gets or sets the name uses by the clients for addressing Projects-Connections.
		/// </summary>
		public string ProjectName
		{
			get { return m_strNameProject; }
			set { m_strNameProject = value; }
		}

		/// <summary>
		/// Property, which gets or sets the name uses by the clients for addressing Report Catalog-Connections.
		/// </summary>
		public string ReportCatalogName
		{
			get { return m_strNameReportCatalog; }
			set { m_strNameReportCatalog = value; }
		}

		/// <summary>
		/// Property, which gets or sets the URLs of the available COS. These URLs are always available, if a dispatcher is not used.
		/// </summary>
		public List<string> AvailableCOS
		{
			get { return m_arAvailableCOS; }
			set { m_arAvailableCOS = value; }
		}

		/// <summary>
		/// Property, which gets or sets all cultures which the Web-Services should use. Is not used in the full configurator, where all cultures must be set manually.
		/// </summary>
		public string[] Cultures
		{
			get { return m_arCultures; }
			set { m_arCultures = value; }
		}

		/// <summary>
		/// This flag indicates wether the WebServices should use all available COS when using a single login. Is not used in the full configurator, where this flag must be set manually.
		/// </summary>
		public bool ShowInLogInPage
		{
			get { return m_bShowInLogInPage; }
			set { m_bShowInLogInPage = value; }
		}

		/// <summary>
		/// This flag indicates, if the user is allowed to enter a own address of a COS
		/// </summary>
		public bool AllowManualLogon
		{
			get { return m_bAllowManualLogon; }
			set { m_bAllowManualLogon = value; }
		}

		#endregion
	}
}
