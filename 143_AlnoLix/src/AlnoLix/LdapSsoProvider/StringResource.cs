using System;
using System.Reflection;
using System.Resources;
using System.Text;

namespace AlnoLix.LdapSsoProvider
{
    /// <summary>
    /// Holds strings retrieved from .resources files
    /// </summary>
    class StringResource
    {
        /// <summary>
        /// divider string used in the name of the Resource files
        /// </summary>
        public const string RESOURCE_DIVIDER = "-";
        /// <summary>
        /// tail of the name of the .resource files
        /// </summary>
        public const string RESOURCE_TAIL = ".resources";
        /// <summary>
        /// default culture 
        /// </summary>
        public const string RESOURCE_DEFAULT = "en";

        /// <summary>
        /// Manager to extract strings from Resource
        /// </summary>
        private readonly ResourceManager m_ResManager;

        /// <summary>
        /// default constructor
        /// </summary>
        public StringResource()
        { }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ResourceName">resource name</param>
        /// <param name="strCulture">culture of the resource</param>
        public StringResource(string ResourceName, string strCulture)
        {
            // A null name leaves m_ResManager null, the same as a name that matches no resource.
            if (ResourceName == null)
                return;
            string strFileName = ResourceName;
            // With a null or empty culture only the plain name is searched. For example, "Msgs"
            // and "de" give "Msgs-de.resources", while "Msgs" alone gives "Msgs.resources".
            if (strCulture != null && strCulture.Length > 0)
                strFileName = strFileName + RESOURCE_DIVIDER + strCulture;
            string strSearchFor = strFileName + RESOURCE_TAIL;

            String[] rNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            for(int ctr = 0; ctr<rNames.Length; ctr++)
            {
                // The match ignores case, but the ResourceManager below is built from strFileName
                // as given, so the base name must match the manifest name apart from case. If
                // nothing matches, m_ResManager stays null and every GetString call returns null.
                if(String.Compare(rNames[ctr], strSearchFor, true) == 0)
                {
                    m_ResManager = new ResourceManager(strFileName, Assembly.GetExecutingAssembly());
                    return;
                }
            }

        }

        /// <summary>
        /// Get string from resource
        /// </summary>
        /// <param name="Name">string name</param>
        /// <returns>string found in the resource</returns>
        public string GetString(string Name)
        {
            string strRet = null;
            if (Name.Length > 0 && m_ResManager != null)
            {
                try
                {
                    // A null culture makes the lookup use the current UI culture.
                    strRet = m_ResManager.GetString(Name, null);
                    // Resource text stores line breaks as '^'.
                    if (strRet != null)
                        strRet = strRet.Replace('^', '\n');
                }
                catch (InvalidOperationException) { /* do nothing */}

                return strRet;
            }
            return strRet;
        }

        /// <summary>
        /// Gets string from the resources, feed string parameters into the placil holders
        /// </summary>
        /// <param name="ID">Name of the resource</param>
        /// <param name="strParameters">parameters to feed into the place holders</param>
        public string GetStringWithReplace(string ID, params string[] strParameters)
        {
            string strTemp = "";

            strTemp = GetString(ID);
            if (strTemp == null)
                return null;
            strTemp = strTemp.Replace('^', '\n');
            try
            {
                // If the format fails, the exception is swallowed and the text is returned with
                // its placeholders unfilled.
                strTemp = String.Format(strTemp, strParameters);
                // Repeated after formatting so that '^' inside the supplied parameters also
                // becomes a line break.
                strTemp = strTemp.Replace('^', '\n');
            }
            catch (Exception e)
            {
                string ignore = e.Message;
            }

            return strTemp;
        }

    }
}
