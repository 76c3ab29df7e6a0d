/*
 * Loads culture-specific strings from .resources files embedded in this assembly, choosing the
 * file by base name plus an optional culture suffix. The constructor decides once whether such a
 * file exists. GetString and GetStringWithReplace then read from that file, turn each '^' into a
 * newline, and return null when no file or key was found.
 */
using System;
using System.Reflection;
using System.Resources;






namespace AlnoLix.BPAAuthProvider
{
    internal class StringResource
    {
        /// <summary>
        /// <para>Resource name divider</para>
        /// </summary>
        public const string RESOURCE_DIVIDER = "-";
        /// <summary>
        /// <para>Resource file's name tailor 'Default.resources'</para>
        /// </summary>
        public const string RESOURCE_TAIL    = ".resources";
        /// <summary>
        /// <para>Default resource is English</para>
        /// </summary>
        public const string RESOURCE_DEFAULT = "en";

        /// <summary>
        /// Null when the default constructor ran or no matching embedded file was found; both
        /// getters then return null.
        /// </summary>
        private ResourceManager m_ResManager;

        public StringResource()
        {
        }

        public StringResource(string ResourceName, string strCulture)
        {
            if (ResourceName == null)
                return;

            string strResName = ResourceName;
            // A null or empty culture leaves the bare name: ("Strings", "de") gives
            // "Strings-de.resources", while ("Strings", "") gives "Strings.resources".
            if (strCulture != null && strCulture.Length > 0)
            {
                strResName = strResName + RESOURCE_DIVIDER + strCulture;
            }
            string strFullResName = strResName + RESOURCE_TAIL;
            foreach (string resName in Assembly.GetExecutingAssembly().GetManifestResourceNames())
            {
                // The match ignores case, but the ResourceManager receives the base name as built
                // here, without the .resources tail.
                if (String.Compare(resName, strFullResName, true) == 0)
                {
                    m_ResManager = new ResourceManager(strResName, Assembly.GetExecutingAssembly());
                    return;
                }
            }
        }

        public string GetString(string Name)
        {
            string strResult = null;

            // Name must not be null, because Length is read first; an empty name returns null
            // without a lookup.
            if (Name.Length > 0 && m_ResManager != null)
            {
                try
                {
                    strResult = m_ResManager.GetString(Name, null);
                    if (strResult != null)
                        strResult = strResult.Replace('^', '\n');
                }
                catch (InvalidOperationException)
                {
                    // intentionally ignored
                }
                return strResult;
            }
            return strResult;
        }

        public string GetStringWithReplace(string ID, params string[] strParameters)
        {
            string strResult = string.Empty;

            strResult = GetString(ID);
            if (strResult == null)
                return null;
            strResult = strResult.Replace('^', '\n');

            try
            {
                // A missing key has already returned null at this point. With "{0} items" and "3"
                // the result is "3 items"; if Format throws, the unformatted text is returned.
                strResult = String.Format(strResult, strParameters);
                strResult = strResult.Replace('^', '\n');
            }
            catch (Exception ex)
            {
                string ExceptionLog = ex.Message;
            }

            return strResult;
        }
    }
}
