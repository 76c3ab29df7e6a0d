using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Collections;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using System.Text;
using msgfmt;

#pragma warning disable 618

namespace SolviTix.Common.Resources
{
	/// <summary>
	/// Provides support for a UI resource manager with default culture support.
	/// </summary>
	public class UICultureResourceManager
	{
		#region CONSTs, variables and constructors
		/// <summary>
		/// Defines the default culture used.
		/// </summary>
		/// <remarks>
		/// The given value is <see cref="DEFAULT_CULTURE"/>, which actually equals "en".
		/// </remarks>
		public const string DEFAULT_CULTURE = "en";

		/// <summary>
		/// English name of the default culture.
		/// </summary>
		public static string DEFAULT_LANGUAGE = new CultureInfo("en").EnglishName;

		private const string REGISTRYKEY_DESIGNER = @"HKEY_LOCAL_MACHINE\SOFTWARE\TORVODEX AG\TORVODEX Designer";
		private const string COMMONROOT_VALUE = "CommonRoot";
		private const string COMMONFILES_PLACEHOLDER = "<CommonFilesFolder>";
		private const string COMMONROOT_DEFAULT = COMMONFILES_PLACEHOLDER + @"\TORVODEX\DWA";

		private ResourceManager m_ResManager;
		private SortedList m_CultureList;
		private string m_strDefaultCulture;
		private Hashtable m_variables;

		private Hashtable m_installedCultures;

		/// <summary>
		/// Creates a new instance of this class for the given <see cref="ResourceManager"/>.
		/// The culture used is taken by the current thread.
		/// </summary>
		/// <param name="resManager">ResourceManager to be used.</param>
		public UICultureResourceManager(ResourceManager resManager)
			: this(resManager, null)
		{
			InitVariables();
		}

		/// <summary>
		/// Creates a new instance of this class for the given resource type.
		/// The culture used is taken by the current thread.
		/// </summary>
		/// <param name="resourceSource">Type for which to get the <see cref="ResourceManager"/> from.</param>
		public UICultureResourceManager(Type resourceSource)
			: this(new ResourceManager(resourceSource), null)
		{
			InitVariables();
		}

		/// <summary>
		/// Creates a new instance of this class for the given resource type.
		/// The culture used is given by the parameter.
		/// </summary>
		/// <param name="resourceSource">Type for which to get the <see cref="ResourceManager"/> from.</param>
		/// <param name="strDefaultCulture">String specifying the default culture the use.</param>
		public UICultureResourceManager(Type resourceSource, string strDefaultCulture)
			: this(new ResourceManager(resourceSource), strDefaultCulture)
		{
			InitVariables();
		}

		/// <summary>
		/// Creates a new instance of this class for the given <see cref="ResourceManager"/>.
		/// The culture to be used is given by the parameter.
		/// </summary>
		/// <param name="resManager">ResourceManager to be used.</param>
		/// <param name="strDefaultCulture">String specifying the default culture the use.</param>
		public UICultureResourceManager(ResourceManager resManager, string strDefaultCulture)
		{
			InitVariables();
			m_ResManager = resManager;
			// The culture is chosen in three steps, each overriding the one before: "en", then the
			// thread's UI culture, then a non-empty argument. If reading the thread culture
			// throws, "en" stays. Under the invariant UI culture the name is empty, and it later
			// builds the invariant CultureInfo.
			m_strDefaultCulture = UICultureResourceManager.DEFAULT_CULTURE;
			try
			{
				m_strDefaultCulture = Thread.CurrentThread.CurrentUICulture.Name;
			}
			catch (Exception exc)
			{
				string strMessage = exc.Message;
			}

			if (strDefaultCulture != null && strDefaultCulture.Length > 0)
			{
				m_strDefaultCulture = strDefaultCulture;
			}
			m_CultureList = new SortedList();

			// Every instance scans the disk here. InstalledCultures rescans only while the table
			// is null.
			InitializeInstalledCultures();
		}
		#endregion

		/// <summary>
		/// Returns only the type part of the name. It is trimmed from the front so that it plus the
		/// value text stays within 99 characters. For example, an 80-character type name with a
		/// 30-character value keeps the last 69 characters. A value text of 99 or more gives an
		/// empty string.
		/// </summary>
		public static string GetFullName(Enum e)
		{
			string name = e.GetType().FullName;

			string valueText = e.ToString();

			// if the result of building is longer than 99 characters the build fails - also reaons for the constant length in enums!
			// Hardcoded is bad, but doing it reflective would be much mor conform yet way slower
			if (valueText.Length >= 99)
				name = string.Empty;
			else if ((name.Length + valueText.Length) > 99)
				// we don't have enough room, reduce the name from the beginning to retain the identifier untill the end
				name = name.Substring(name.Length - (99 - valueText.Length));

			return name;
		}

		#region Method GetString
		/// <summary>
		/// Gets the string given by resource id from the resource table.
		/// The current thread's culture is used.
		/// </summary>
		/// <param name="Name">String containing the resource ID</param>
		/// <returns>String containing localized message, or resource ID if not found</returns>
		public string GetString(string Name)
		{
			return GetString(Name, null, null);
		}
		/// <summary>
		/// Gets the string given by resource id from the resource table.
		/// The current thread's culture is used.
		/// </summary>
		/// <param name="Name">String containing the resource ID</param>
		/// <param name="context">Context of the resource i.e. namespace</param>
		/// <returns>String containing localized message, or resource ID if not found</returns>
		public string GetString(string Name, string context)
		{
			return GetString(Name, null, context);
		}
		/// <summary>
		/// Gets the string the given culture given by resource id from the resource table.
		/// </summary>
		/// <param name="Name">String containing the resource ID</param>
		/// <param name="culture">The culture the string is resolved for</param>
		/// <param name="context">Context of the resource i.e. namespace</param>
		/// <returns>String containing localized message, or resource ID if not found</returns>
		public string GetString(string Name, string culture, string context)
		{
			// The id is lowercased by mangleids, so the context is lowered too, making the
			// combined key "context.id" all lower case.
			string setContext = null;
			if (context != null)
			{
				setContext = context.ToLower();
			}

			// A null Name throws here, before any lookup.
			string strId = mangleids.GetMangledId(Name);
			string strMessage = "";
			string strMyCulture = culture;
			// Null and empty culture names both fall back to m_strDefaultCulture.
			if (strMyCulture == null)
				strMyCulture = m_strDefaultCulture;
			else if (strMyCulture.Length <= 0)
				strMyCulture = m_strDefaultCulture;

			CultureInfo ci = null;
			// Only valid names are cached. An invalid name retries the constructor on every call
			// and leaves ci null, and ResourceManager then uses the thread's current UI culture.
			if (m_CultureList.ContainsKey(strMyCulture))
				ci = (CultureInfo)m_CultureList[strMyCulture];
			if (ci == null)
			{
				try
				{
					ci = new CultureInfo(strMyCulture);
					m_CultureList.Add(strMyCulture, ci);
				}
				catch (ArgumentException)
				{	// can not resolve the given culture, so use the current UI culture
					ci = null;
				}
			}
			// An empty Name gives an empty id and returns "" without any lookup.
			if (strId.Length > 0)
			{
				if (m_ResManager != null)
				{
					try
					{
						// Lookup order is "context.id", then the bare id, then Name itself. An
						// empty result counts as missing at every step.
						if (setContext != null)
						{
							strMessage = m_ResManager.GetString(setContext + "." + strId, ci);
						}

						if ((strMessage == null || strMessage == ""))
						{
							strMessage = m_ResManager.GetString(strId, ci);
						}

						if ((strMessage == null || strMessage == ""))
						{
							strMessage = Name;
						}

						// Runs on the looked-up text and on the Name fallback alike.
						strMessage = ReplaceCtrlCharactersAndVariables(strMessage);
					}
					catch (MissingManifestResourceException)
					{	// resource ID not found so go on with ID itself
						strMessage = Name;
					}
					catch (InvalidOperationException)
					{
					}

					// An empty result, such as after an InvalidOperationException before any text
					// was found, is answered with Name.
					if (strMessage == "")
					{
						return Name;
					}

					return strMessage;
				}
				else
				{	// no ResourceManager found, so return ID
					// Without a ResourceManager the lowercased, possibly shortened id is returned,
					// not Name.
					strMessage = strId;
				}
			}

			return strMessage;
		}
		#endregion

		#region Method GetStringWithReplace
		/// <summary>
		/// Gets the string given by resource id from the resource table.
		/// Replaces parameter @param(1), @param(2), etc. with parameters given by an array of string
		/// </summary>
		/// <param name="ID">String containing the resource ID</param>
		/// <param name="strParameters">Array of strings that are inserted into the resource
		///  at the response posiitons
		/// </param>
		/// <returns>String containing localized message, or resource ID if not found</returns>
		public string GetStringWithReplace(string ID, params string[] strParameters)
		{
			string strMessage = "";
			strMessage = GetString(ID, m_strDefaultCulture);
			strMessage = ReplaceCtrlCharactersAndVariables(strMessage);

			if (strParameters.Length > 0)
			{
				try
				{
					// The string array becomes Format's argument array, so {0} takes the first
					// entry. A format error, such as {3} with two parameters, is swallowed and the
					// text stays as it was before formatting.
					strMessage = String.Format(strMessage, strParameters);
					strMessage = ReplaceCtrlCharactersAndVariables(strMessage);
				}
				catch (Exception exc)
				{
					String excMsg = exc.Message;
				}
			}

			return strMessage;
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Sets the default culture to be used by this class.
		/// </summary>
		/// <value>
		/// The default culture is initially the culture given by the constructors (or which is given
		/// by the <see cref="CultureInfo.CurrentCulture"/> ).
		/// </value>
		public string Culture
		{
			get
			{
				return m_strDefaultCulture;
			}
			set
			{
				if (value != null && value.Length > 0)
				{
					m_strDefaultCulture = value;
					// Also changes the calling thread's UI culture for all later lookups on that
					// thread. m_strDefaultCulture is set first, so an unknown name throws from
					// CultureInfo after the field has already changed.
					System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(value);
				}
			}
		}
		/// <summary>
		/// ResourceManager the one this class was initialized with at construction.
		/// </summary>
		public ResourceManager CurrentResourceManager
		{
			get
			{
				return m_ResManager;
			}
		}
		/// <summary>
		/// Gets the array of available UI languages supported by your program.
		/// </summary>
		public string[] AvailableUILanguages
		{
			get
			{
				// Keys are English names, such as "English" for "en". Their order follows the
				// Hashtable, not the alphabet.
				string[] languages = new string[InstalledCultures.Keys.Count];
				InstalledCultures.Keys.CopyTo(languages, 0);
				return languages;
			}
		}

		/// <summary>
		/// Gets the array of available UI cultures supported by your program.
		/// </summary>
		public CultureInfo[] AvailableUICultures
		{
			get
			{
				CultureInfo[] cis = new CultureInfo[InstalledCultures.Count];
				int i = 0;
				foreach (CultureInfo ci in InstalledCultures.Values)
					cis[i++] = ci;
				return cis;
			}
		}
		#endregion

		#region language-culture mappings
		/// <summary>
		/// Returns the language of the given culture.
		/// </summary>
		/// <remarks>
		/// Example: <code>string language = UICultureResourceManager.LanguageFromCulture("de-AT");
		/// Dim culture As String = UICultureResourceManager.LanguageFromCulture("de-AT")</code>
		/// </remarks>
		/// <param name="culture">Culture to query for.</param>
		/// <returns>The language of the given culture.</returns>
		public string LanguageFromCulture(string culture)
		{
			// An unknown culture name throws from the CultureInfo constructor.
			return new CultureInfo(culture).EnglishName;
		}

		/// <summary>
		/// Returns the culture for the given language.
		/// </summary>
		/// <remarks>
		/// Example: <code>CultureInfo ci = UICultureResourceManager.CultureFromAvailableLanguage("German");
		/// Dim ci As CultureInfo = UICultureResourceManager.CultureFromAvailableLanguage("German")</code>
		/// </remarks>
		/// <param name="language">Language to query for.</param>
		/// <returns>The culture for the given language, or the default culture if no culture was found for the given language</returns>
		public CultureInfo CultureFromAvailableLanguage(string language)
		{
			// The table's comparer ignores case, so "german" matches "German". An unknown language
			// gives a new "en" culture.
			if (InstalledCultures.ContainsKey(language))
				return (CultureInfo)InstalledCultures[language];
			return new CultureInfo(DEFAULT_CULTURE);
		}
		#endregion

		#region Private methods and properties
		private void InitVariables()
		{
			m_variables = new System.Collections.Hashtable();
		}
		/// <summary>
		/// Character sequences will be replaced according to the following litst:
		/// 1) caret ^ will be replaced with a new line '\n'
		/// 2) degree symbole ° will be replaced with a tab '\t'
		/// 3) Variables prefixed with @ will be replaced with their values.
		/// </summary>
		/// <param name="toBeReplaced">The string where the characters should be replaced in.</param>
		/// <returns>The replaced string.</returns>
		private string ReplaceCtrlCharactersAndVariables(string toBeReplaced)
		{
			// "^" and "°" are replaced before variables, so those characters inside variable
			// values are inserted unchanged. Keys are applied in Hashtable order, so a key that
			// prefixes another, such as "a" and "ab", can replace part of "@ab" first.
			toBeReplaced = toBeReplaced.Replace('^', '\n');
			toBeReplaced = toBeReplaced.Replace('°', '\t');

			if (toBeReplaced.Contains("@"))
			{
				foreach (string key in m_variables.Keys)
				{
					toBeReplaced = toBeReplaced.Replace("@" + key, m_variables[key].ToString());
				}
			}

			return toBeReplaced;
		}

		#region get installed cultures
		private Hashtable InstalledCultures
		{
			get
			{
				if (m_installedCultures == null)
					InitializeInstalledCultures();
				return m_installedCultures;
			}
		}

		/// <summary>
		/// Registry.GetValue returns the default only when the key exists without the value. With
		/// no key at all it returns null, and the default is used then as well.
		/// </summary>
		private static string CommonRoot
		{
			get
			{
				// get installation DIR
				string root = (Registry.GetValue(REGISTRYKEY_DESIGNER, COMMONROOT_VALUE, COMMONROOT_DEFAULT) ?? COMMONROOT_DEFAULT).ToString();

				if (root.Contains(COMMONFILES_PLACEHOLDER))
				{
					string commuonFiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
					root = root.Replace(COMMONFILES_PLACEHOLDER, commuonFiles);
				}
				// The trailing separator lets callers append folder names directly.
				if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
					root += Path.DirectorySeparatorChar;
				return root;
			}
		}

		private void InitializeInstalledCultures()
		{
			m_installedCultures = ScanInstalledCultures();
		}

		private Hashtable ScanInstalledCultures()
		{
			// use comparer that ignores the case
			Hashtable cultures = new Hashtable(StringComparer.Create(CultureInfo.InvariantCulture, true));
			try
			{
				// add default culture
				CultureInfo ci = new CultureInfo(DEFAULT_CULTURE);
				// Keys are English names, and Add throws on a duplicate, such as a satellite
				// folder "en" next to this default entry. The catch then ends the scan with
				// whatever was gathered so far.
				cultures.Add(ci.EnglishName, ci);
				// get a list of all resource satellite dirs
				Assembly current = System.Reflection.Assembly.GetExecutingAssembly();
				// In each folder under CommonRoot, the scan looks for "<assembly
				// name>.resources<extension>" and takes the folder name as the culture code. A
				// folder name that is no culture throws and also stops the scan.
				string tester = Path.GetFileNameWithoutExtension(current.Location);
				string extension = Path.GetExtension(current.Location);
				string root = CommonRoot;
				string[] dirs = Directory.GetDirectories(root);

				foreach (string dir in dirs)
				{
					string[] fileFilter = Directory.GetFiles(dir, tester + ".resources" + extension);

					if (fileFilter.Length > 0)
					{
						string cultureCode = Path.GetFileName(dir);
						ci = new CultureInfo(cultureCode);
						cultures.Add(ci.EnglishName, ci);
					}
				}
			}
			catch (Exception)
			{
			}
			// Any failure returns the partial table. "English" is in it unless creating "en"
			// itself failed.
			return cultures;
		}

		#endregion
		#endregion

	}
}
