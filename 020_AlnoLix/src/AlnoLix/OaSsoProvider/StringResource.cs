using System;
using System.Reflection;
using System.Globalization;
using System.Resources;

namespace AlnoLix.OaSsoProvider
{
	/// <summary>
	/// Wraps one embedded resource, named "&lt;name&gt;" or "&lt;name&gt;-&lt;culture&gt;".
	/// m_ResManager stays null when no such resource exists, and GetString then returns null.
	/// </summary>
	internal class StringResource
	{

		public const string RESOURCE_DIVIDER = "-";
		public const string RESOURCE_TAIL = ".resources";
		public const string RESOURCE_DEFAULT = "en";

		private ResourceManager m_ResManager; 

		public StringResource()
		{
		}

        public StringResource(string ResourceName, string strCulture)
        {
            // A null name leaves the instance empty instead of throwing.
            if (ResourceName == null)
            {
                return;
            }

            string strWantedResource = ResourceName;

            //If strCulture is not null and strCulture is not empty, then some like:
            // "StringResource-zh-tw.resources" will be taken into consideration
            if (strCulture != null && strCulture.Length > 0)
            {
                strWantedResource += ("-" + strCulture);
            }

            String StrLongName = strWantedResource + RESOURCE_TAIL;

            //To test if the id of the wanted resouce is a managed resource id under the assembly
            String[] arrStrings = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (String strThis in arrStrings)
            {
                // The match against embedded names ignores case. The ResourceManager is still
                // created with the name as built here.
                if (String.Compare(strThis, StrLongName, true) == 0)
                {
                    m_ResManager = new ResourceManager(strWantedResource, Assembly.GetExecutingAssembly());
                    return;
                }
            }
            return;
        }//end constructor

		public String GetString(String Name)
		{
			String strResult = null;

			// An empty name or a missing resource returns null without a lookup.
			if(Name.Length>0 && m_ResManager != null)
			{
				try
				{
					//GetString(String ,CultureInfo ) specifies the culture.
					//Actually ResourceManager will automatically determine it
					//by OS's thread, desktop and other resonses
					//So, here we use parameter "null" to call it
					strResult = m_ResManager.GetString(Name,null);

					if (strResult != null)
						strResult = strResult.Replace('^','\n'); //Replace new-line code(^) with Carriage-return code(\n)
				}
				catch( InvalidOperationException)
				{	//Occurrs when there is an error reading the resource data.
					//We return the same thing as we ever do
				}
				return strResult;
			}

			return strResult;
		}//end method

		public String GetStringWithReplace(String ID, params string [] strParameters)
		{
			string strResult = String.Empty;

			strResult = GetString(ID);
			if (strResult == null)
				return null;

			// Replace new-line code(^) with Carriage-return code(\n)
			strResult = strResult.Replace('^','\n'); //Replace new-line code(^) with Carriage-return code(\n)

			try
			{
				strResult = String.Format(strResult,strParameters);
				// Converts '^' characters introduced by the parameters as well. A formatting error
				// leaves the unformatted string.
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
