/*
 * Looks up localized strings from resources embedded in this assembly. It falls back from the
 * requested culture to its parent culture and then to the neutral resource. The constructor loads
 * up to three StringResource lookups once, and GetString walks them in that order.
 * GetStringWithReplace builds on GetString to format results, SupportedCultures derives culture
 * names from the manifest resource names, and Singleton shares one instance built for the current
 * UI culture.
 */
using System;
using System.Reflection;
using System.IO;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Collections;

namespace AlnoLix.BPAAuthProvider
{
	/// <summary>
	/// Summary description for EmbeddedStringResourceManager.
	/// </summary>
	internal class EmbeddedStringResourceManager
	{
		public static String RESOURCENAME = "AlnoLix.BPAAuthProvider.StringResource";
		private StringResource m_ResMan_Default;
		private StringResource m_ResMan_Main;
		private StringResource m_ResMan_Sub;
		private String m_ResourceName = String.Empty;

		/// <summary>
		/// An empty or unparsable Culture name is swallowed and replaced by the thread's current UI
		/// culture. Each of the three loads is tried on its own, so any load that throws leaves its
		/// field null. For "de-AT" the loads use "", "de" and "de-AT". For a neutral culture such
		/// as "de", the parent is the invariant culture, whose name is empty, so the middle load
		/// repeats the default.
		/// </summary>
		public EmbeddedStringResourceManager(String ResourceName, String Culture)
		{
			CultureInfo ci = null;

			try
			{
				if (Culture != null &&
					Culture.Length > 0)
				{
					ci = new CultureInfo(Culture);
				}
			}
			catch
			{}

			if (ci == null)
			{
				ci = System.Threading.Thread.CurrentThread.CurrentUICulture;
			}

			m_ResourceName = ResourceName;

			try
			{
				// Load Default 
				m_ResMan_Default = new StringResource(ResourceName, String.Empty);
			}
			catch
			{}
			try
			{
				// Load General
				m_ResMan_Main = new StringResource(ResourceName, ci.Parent.Name);
			}
			catch
			{}
			try
			{
				// Load Current
				m_ResMan_Sub = new StringResource(ResourceName, ci.Name);
			}
			catch
			{}
		}

		public String[] SupportedCultures()
		{
			// Example: with m_ResourceName "AlnoLix.BPAAuthProvider.StringResource", that name
			// plus "-fr.resources" yields "fr", and the name plus ".resources" alone is reported
			// as "en". Names that share the prefix but match neither form are skipped.
			String[] lstResources = GetType().Assembly.GetManifestResourceNames();
			ArrayList arrResourceLocalization = new ArrayList();
			for (int i = 0; i < lstResources.Length; i++)
			{
				if (lstResources[i].StartsWith(m_ResourceName))
				{
					String LangPart = lstResources[i].Substring(m_ResourceName.Length);

					if (LangPart.StartsWith("-")) // File with localization found
					{
						LangPart = LangPart.Substring("-".Length);
						int p = LangPart.IndexOf(".resources");
						if (p > 0)
						{
							String Lang = LangPart.Substring(0, p);
							arrResourceLocalization.Add(Lang);
						}
					}
					else
					{
						if (LangPart == ".resources") // no localization: Default resource
							arrResourceLocalization.Add("en");
					}
				}
			}
			return (String[])arrResourceLocalization.ToArray(typeof(String));
		}

		/// <summary>
		/// Returns the first non-null hit from the specific, parent and default lookups. An
		/// exception from any of them counts as a miss, so the result is null when the ID is found
		/// nowhere or when the default lookup failed to load.
		/// </summary>
		public String GetString(String ID)
		{
			String strRetVal = null;

			try 
			{
				if (m_ResMan_Sub != null)
				{
					strRetVal = m_ResMan_Sub.GetString(ID);
				}
			}
			catch
			{}
	
			if (strRetVal == null)
			{
				try 
				{
					if (m_ResMan_Main != null)
					{
						strRetVal = m_ResMan_Main.GetString(ID);
					}
				}
				catch
				{}
			
			}

			if (strRetVal == null)				
			{
				try 
				{
					strRetVal = m_ResMan_Default.GetString(ID);
				}
				catch
				{}
			}

			return(strRetVal);
		}

		/// <summary>
		/// Carets become newlines before formatting and again afterwards, which also converts
		/// carets brought in by the parameters. If String.Format throws, for example on a
		/// placeholder index beyond the supplied parameters, the unformatted text with newlines is
		/// returned.
		/// </summary>
		public String GetStringWithReplace(String ID, params String[] strParameters)
		{
			String strRetVal = String.Empty;

			strRetVal = GetString(ID);
			if (strRetVal == null)
				return null;
			strRetVal = strRetVal.Replace('^', '\n');
			try
			{
				strRetVal = String.Format(strRetVal, strParameters);
				strRetVal = strRetVal.Replace('^', '\n');
			}
			catch (Exception)
			{
			}
			return(strRetVal);
		}
		static EmbeddedStringResourceManager m_refEmbeddedStringResourceManager = null;

		/// <summary>
		/// Built lazily on first access with a null culture, so it uses the UI culture of the
		/// thread that first reads it.
		/// </summary>
		public static EmbeddedStringResourceManager Singleton
		{
			get
			{
				if (m_refEmbeddedStringResourceManager == null)
					m_refEmbeddedStringResourceManager = new EmbeddedStringResourceManager(
						EmbeddedStringResourceManager.RESOURCENAME,null);

				return m_refEmbeddedStringResourceManager;
			}
		}
	}
}
