/*
 * Loads localized strings from resources embedded in this assembly. The constructor builds a
 * resource base name with an optional culture suffix and creates a ResourceManager only if a
 * matching .resources entry exists. When no entry matches, GetString returns null.
 * GetStringWithReplace builds on GetString to fill in parameters, and both turn '^' into newlines.
 */
using System;
using System.Reflection;
using System.Resources;

namespace Torvodex.Dorveren.SsoProvider
{
	internal class StringResource
	{
		#region public
		public const string RESOURCE_DIVIDER = "-";
		public const string RESOURCE_TAIL = ".resources";
		public const string RESOURCE_DEFAULT = "en";
		#endregion

		#region private
		private ResourceManager m_ResManager;
		#endregion
		#region Methods
		//constructor
		public StringResource()
		{
		}

		public StringResource(string ResourceName, string strCulture)
		{
			if (ResourceName == null) //empty cultureinfo,system is using en
			{
				return;
			}

			string strResFullName = ResourceName;
			// Example: ResourceName "Strings" with culture "de" gives "Strings-de" and file
			// "Strings-de.resources"; a null or empty culture keeps "Strings".
			if (strCulture != null && strCulture.Length > 0)
			{
				strResFullName += RESOURCE_DIVIDER + strCulture;
			}
			string strResFile = strResFullName + RESOURCE_TAIL;
			string[] AssemblyResNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
			foreach (string Elem in AssemblyResNames)
			{
				// Case-insensitive match; if no resource matches, m_ResManager stays null.
				if (String.Compare(Elem, strResFile, true) == 0)
				{
					m_ResManager = new ResourceManager(strResFullName, Assembly.GetExecutingAssembly());
					return;
				}
			}
		}

		public string GetString(string Name)
		{
			string ret = null;

			if (Name.Length > 0 && m_ResManager != null)
			{
				try
				{
					// A null culture makes ResourceManager look up the current UI culture.
					ret = m_ResManager.GetString(Name, null);
					if (ret != null)
						ret = ret.Replace('^', '\n');
				}
				catch (InvalidOperationException)
				{
				}
				return ret;
			}

			return ret;
		}

		/// <summary>
		/// Format errors are swallowed and the unformatted text is returned; a missing string gives
		/// null.
		/// </summary>
		public string GetStringWithReplace(string ID, params string[] strParameters)
		{
			string str = String.Empty;
			str = GetString(ID);
			if (str == null)
				return null;
			str = str.Replace('^', '\n');
			try
			{
				str = String.Format(str, strParameters);
				str = str.Replace('^', '\n');
			}
			catch (Exception e)
			{
				string errMsg = e.Message;
			}

			return str;
		}
		#endregion
	}
}
