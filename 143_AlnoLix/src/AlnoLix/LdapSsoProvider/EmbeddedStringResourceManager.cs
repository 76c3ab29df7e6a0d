using System;
using System.Globalization;
using System.Collections;
using System.Threading;

namespace AlnoLix.LdapSsoProvider
{
	/// <summary>
	///  This class wrapes accees to string resource.
	/// This resource string manager uses the following fallbacks:
	///    1. If the string is reachable in the defined culture, the string is returned, 
	///    2. if the desired string is not reachable within the defined culture, 
	///        it is checked for the basic language and returned (fallback)
	///    3. If the string is not reachable within the basic language, 
	/// the string is returned by a default string resource (no translation !).
	/// </summary>
	internal class EmbeddedStringResourceManager
	{
		/// <summary>
		/// Base name of the embedded resources used by Singleton. It must match the manifest name
		/// of the neutral .resources file.
		/// </summary>
		public const string RESOURCENAME = "AlnoLix.LdapSsoProvider.StringResource";

		private static EmbeddedStringResourceManager m_refEmbeddedStringResourceManager;
		private readonly StringResource m_ResMan_Default;
		private readonly StringResource m_ResMan_Main;
		private readonly StringResource m_ResMan_Sub;
		private readonly String m_ResourceName = "";


		/// <summary>
		/// Initializes the resource string manager object.
		/// </summary>
		/// <param name="ResourceName">The name of resource base manager. This name consists
		///   out of a default name, to which the culture prefix will be added.
		///   A default resource base file name is for example StringResource. If now
		/// a subject fro the english (UK) resource must be access, the resource manager 
		///   must access a resource with the name StringResource-en-UK.</param>
		/// <param name="Culture">The desired culture. Culture names are based on RFC 1766 ISO language codes.</param>
		public EmbeddedStringResourceManager(String ResourceName, String Culture)
		{
			//RE- Culture => get the main culture
			CultureInfo Ci = null;
			try
			{
				// A null, empty or unknown culture name falls through to the thread's
				// CurrentUICulture.
				if ((Culture != null) && (Culture.Length > 0))
				{
					Ci = new CultureInfo(Culture);
				}
				
			}catch
			{
				//Do not care.
			}
			if (Ci == null)
			{
				//No culture available - use the default / current culture.
				Ci = Thread.CurrentThread.CurrentUICulture;
			}

			this.m_ResourceName = ResourceName;
			
			try
			{
				// An empty culture name selects the neutral resources, which are the last step of
				// the fallback.
				this.m_ResMan_Default = new StringResource(ResourceName, "");
			}catch
			{
				//Do not care.
			}

			try
			{
				// For "de-AT" the parent is "de". For a neutral culture such as "de" the parent is
				// the invariant culture, whose name is empty, so this resolves to the same
				// resources as the default.
				this.m_ResMan_Main = new StringResource(ResourceName, Ci.Parent.Name);
			}
			catch
			{
				//Do not care.
			}
			//Get the culture, which must be accessed.
			try
			{
				// Uses the full culture name, for example "de-AT".
				this.m_ResMan_Sub = new StringResource(ResourceName, Ci.Name);
			}
			catch
			{
				//Do not care.
			}

		}

		/// <summary>
		/// Reveettrives the expected language / culture codes, which are supported 
		/// by the default embedded resoure file.     
		/// </summary>
		/// <returns></returns>
		public String[] SupportedCultures()
		{

			// Parses names as StringResource does: "…StringResource-de.resources" yields "de" and
			// "…StringResource.resources" yields "en".
			String[] Resources = GetType().Assembly.GetManifestResourceNames();
			ArrayList Supporteds = new ArrayList();
			for (int i = 0; i < Resources.Length; i++)
			{
				if (Resources[i].StartsWith(this.m_ResourceName))
				{

					//Cuts the resource name.
					String Culture = Resources[i].Substring(this.m_ResourceName.Length);
					if (Culture.StartsWith("-"))
					{
						//The culture name -- culture format.
						Culture = Culture.Substring("-".Length);
						int Pos = Culture.IndexOf(".resources");
						if (Pos > 0)
						{
							String tmv = Culture.Substring(0, Pos);
							Supporteds.Add(tmv);
						}
					}
					else
					{
						if (Culture == ".resources")
						{
							Supporteds.Add("en"); //For the ISO-Language / Culture structure. Root Culture is in fact english.
						}
					}
				}
			}
			return Supporteds.ToArray(typeof(String)) as String[];
		}


		/// <summary>
		/// Gets back the desired  string resource - including all fallabacks.
		/// Access fallback in this case means:
		///   1. Check for  desired resource (subculture)
		///   2. Check for generic resource (main culture)
		///   3. Check for default culture
		/// </summary>
		/// <param name="ID">The string identifier. This identifier id defined within the resource file.
		/// Do not use wild cards.</param>
		/// <returns>The localized string representation or null, if the string could not be found in the resource file.
		/// </returns>
		public String GetString(String ID)
		{
			String Result = null;

			// Check 1: First check the required subculture => return if found
			try
			{
				// Any of the three lookups may be null if its construction failed. Only a null
				// result moves on to the next step, so an empty string counts as found.
				if (m_ResMan_Sub != null)
				{
					Result = m_ResMan_Sub.GetString(ID);
				}
			}
			catch
			{
				//Do not care.
			}

			//If not result is found - check another time.
			if (Result == null)
			{
				// Check 2: First check the required main culture => return if found
				try
				{
					if (m_ResMan_Main != null)
					{
						Result = m_ResMan_Main.GetString(ID);
					}
				}
				catch
				{
					//Do not care.
				}
			}

			// Check 3: GEt the result as default => no main culture.
			if (Result == null)
			{
				try
				{
					Result = m_ResMan_Default.GetString(ID);
				}
				catch
				{
					//Do not care.
				}
			}
			return Result;
		}


		/// <summary>
		/// Gets back a string re placed by a replace operation.
		/// </summary>
		/// <param name="ID">The string identifier</param>
		/// <param name="strParameters"> The parameters. This parameters will be inserted into the
		///  string at the position, where the point are located. The amount of items in strParameters
		///  must be  euql with the point locations.</param>
		/// <returns>The required string with inserted parameteres or null!</returns>
		public String GetStringWithReplace(String ID, params String[] strParameters)
		{
			String strGetString = GetString(ID);
			if (strGetString == null)
			{
				return null;
			}
			//Replace the escape character to create some new lines characters.
			strGetString = strGetString.Replace('^', '\n');
			try
			{
				// "Line1^Item {0}" with "x" gives "Line1\nItem x". If formatting throws, for
				// example because "{1}" is given only one parameter, the unformatted text with
				// line breaks is returned.
				strGetString = String.Format(strGetString, strParameters);
				//Set the highlighted line again.
				strGetString = strGetString.Replace('^', '\n');
			}
			catch (Exception ex)
			{
				String StrExpMessage = ex.Message;
			}

			return strGetString;
		}


		/// <summary>
		/// Returns a reference to the resource string manager. Use this function to get a reference. The
		/// resource string manager will implement the default resource manager during retrival. 
		/// </summary>
		public static EmbeddedStringResourceManager Singleton
		{
			get
			{
				// Created lazily without locking. The culture is the CurrentUICulture at first
				// access, and later culture changes are not picked up.
				if (m_refEmbeddedStringResourceManager == null)
				{
					m_refEmbeddedStringResourceManager = new EmbeddedStringResourceManager(RESOURCENAME, null);
				}
				return m_refEmbeddedStringResourceManager;
			}
		}
	}
}
