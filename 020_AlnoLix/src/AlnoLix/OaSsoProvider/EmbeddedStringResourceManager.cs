using System;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Collections;

namespace AlnoLix.OaSsoProvider
{
	/// <summary>
	/// Looks up a string first in the specific culture, then its parent culture, then the resource
	/// with no culture suffix. Each level is null when its resource is not embedded.
	/// </summary>
	internal class EmbeddedStringResourceManager
	{
		private StringResource m_ResMan_Default;
		private StringResource m_ResMan_Main;
		private StringResource m_ResMan_Sub;
		private String m_ResourceName = String.Empty;

		public EmbeddedStringResourceManager(String ResourceName,string Culture)
		{
			// An invalid culture name is ignored. A null, empty or invalid name falls back to the
			// thread's current UI culture.
			CultureInfo refCultureInfo = null;
			try
			{
				if(Culture !=null && Culture.Length > 0)
					refCultureInfo = new CultureInfo(Culture);

			}
			catch(Exception _expCaught)
			{
			}
			if(refCultureInfo == null)
				refCultureInfo = Thread.CurrentThread.CurrentUICulture;

			m_ResourceName = ResourceName;
			try
			{
				m_ResMan_Default = new StringResource(ResourceName,String.Empty);
			}
			catch(Exception _expCaught)
			{
			}
			try
			{
				// For "de-AT" the parent is "de". For a neutral culture such as "de", the parent
				// is the invariant culture with an empty name, so this level loads the same
				// resource as the default.
				m_ResMan_Main = new StringResource(ResourceName,refCultureInfo.Parent.Name);
			}
			catch(Exception _expCaught)
			{
			}
			try
			{
				m_ResMan_Sub = new StringResource(ResourceName,refCultureInfo.Name);
			}
			catch(Exception _expCaught)
			{
			}
		}

		// Return an array of supported cultures
		public string [] SupportedCultures()
		{
			// Resource names look like "<prefix>-de.resources". The unsuffixed
			// "<prefix>.resources" is reported as "en".
			String[] arrStrings = this.GetType().Assembly.GetManifestResourceNames();
			ArrayList arrList = new ArrayList();
			for (int i = 0; i < arrStrings.Length; i++)
			{
				if(arrStrings[i].StartsWith(m_ResourceName))
				{
					String strCulture = arrStrings[i].Substring(m_ResourceName.Length);	// strCulture will be sth like "-zh-tw.resources" or ".resources"
					
					if(strCulture.StartsWith("-"))
					{
						strCulture = strCulture.Substring("-".Length);
						int intFindingRstResult = strCulture.IndexOf(StringResource.RESOURCE_TAIL);	//"-en.resources" -> "en.resources"
						// Greater than zero rejects "-.resources", which has an empty culture
						// part.
						if(intFindingRstResult > 0)
						{
							String strRstSegment = strCulture.Substring(0,intFindingRstResult);		//"en.resources" -> "en"
							arrList.Add(strRstSegment);	//add "en"
						}
					}
                    else if (strCulture == StringResource.RESOURCE_TAIL)
                    {
                        arrList.Add(StringResource.RESOURCE_DEFAULT);
                    }

				}
			}
			return (String[])(arrList.ToArray(typeof(String)));

		}//end method

		/// <summary>
		/// Created lazily with a null culture, so the UI culture current at first use is fixed for
		/// the life of the process. The creation is not locked.
		/// </summary>
		public static EmbeddedStringResourceManager Singleton
		{
			get
			{
				if(m_refEmbeddedStringResourceManager == null)
				{
					m_refEmbeddedStringResourceManager = new EmbeddedStringResourceManager(RESOURCENAME,null);
				}
				return m_refEmbeddedStringResourceManager;
			}
		}

		//Resource name prefix used by OaSsoProvider for us to choose.
		//Since we have many StringResource*.resources, we can choose the right
		//one according to active language.
		public static String RESOURCENAME = "AlnoLix.OaSsoProvider.StringResource";
		//local cache of instance
		private static EmbeddedStringResourceManager	m_refEmbeddedStringResourceManager = null;

		//Public method used to get a string to show, especially for UI components
		public	String GetString(String ID)
		{
			// Returns null when no level has the id or every level failed to load. A null default
			// level raises an exception that is caught and also yields null.
			String strResult = null;

			try
			{
				if(m_ResMan_Sub !=null)
					strResult = m_ResMan_Sub.GetString(ID);
			}
			catch(Exception _expCaught)
			{

			}
			if(strResult == null)
			{
				try
				{	//if locale with ex-issuffix is not supported, then ignore it
					if(m_ResMan_Main!=null)
						strResult = m_ResMan_Main.GetString(ID);
				}
				catch(Exception _expCaught)
				{
				}
			}
			if(strResult == null)
			{
				try
				{	//if strings for ID is not supported for all the Resource temple-out, 
					//return null
					strResult = m_ResMan_Default.GetString(ID);
				}
				catch(Exception _expCaught)
				{
				}
			}	
			return strResult;
		}//end method

		public String GetStringWithReplace(String ID, params string [] strParameters)
		{
			string strResult = String.Empty;

			strResult = GetString(ID);
			if(strResult == null)
				return null;

			// Replace new-line code(^) with Carriage-return code(\n)
			strResult = strResult.Replace('^','\n'); //Replace new-line code(^) with Carriage-return code(\n)

			try
			{
				// If the format string or parameters do not match, the exception is swallowed and
				// the unformatted string is returned.
				strResult = String.Format(strResult,strParameters);
				// Runs again after formatting so that '^' characters inside the parameters also
				// become line breaks.
				strResult = strResult.Replace('^','\n'); //Replace new-line code(^) with Carriage-return code(\n)
			}
			catch(Exception _expCaught)
			{
				string strErrMsg = _expCaught.Message;
			}
			return strResult;
		}
	}
}
