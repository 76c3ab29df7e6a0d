/*
 * Looks up localized strings by ID in up to three StringResource sets loaded for one resource
 * name: the specific culture, its parent culture and the culture-less default. The constructor
 * builds all three and swallows any load failure, leaving that set null, and GetString then tries
 * them from most to least specific. GetStringWithReplace adds newline markers and string.Format on
 * top of that lookup, SupportedCultures lists cultures by scanning the assembly's manifest
 * resource names, and Singleton hands out one lazily built instance for RESOURCENAME.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace Torvodex.Dorveren.SsoProvider
{
    /// <summary>
    /// Class EmbeddedStringResourceManager
    /// </summary>
    internal class EmbeddedStringResourceManager
    {
        #region Fields (5)

        public static string RESOURCENAME = "Torvodex.Dorveren.SsoProvider.StringResource";

        //Singleton-Instance
        private static EmbeddedStringResourceManager m_refEmbeddedStringResourceManager = null;

        //Instance-Fields
        private StringResource m_ResMan_Default, m_ResMan_Main, m_ResMan_Sub;

        private string m_ResourceName = string.Empty;

        #endregion Fields

        #region Constructors (1)

        public EmbeddedStringResourceManager(string ResourceName, string Culture)
        {
            CultureInfo culture = null;
            try
            {
                if (Culture != null && Culture.Length > 0)
                    culture = new CultureInfo(Culture);
            }
            catch { }
            // An empty or unknown culture name leaves culture null, so the thread's current UI
            // culture is used instead.
            if (culture == null)
                culture = Thread.CurrentThread.CurrentUICulture;
            m_ResourceName = ResourceName;

            try
            {
                // Load from our default string resource
                m_ResMan_Default = new StringResource(ResourceName, string.Empty);
            }
            catch { }

            // For "de-DE" the parent name is "de"; for a neutral culture such as "de" the parent
            // is the invariant culture, whose empty name is the same as the default set's.
            try
            {
                // Load from our neutral culture string resource
                m_ResMan_Main = new StringResource(ResourceName, culture.Parent.Name);
            }
            catch { }
            
	        try
            {
                // Load from our string resource
                m_ResMan_Sub = new StringResource(ResourceName, culture.Name);
            }
            catch { }
        }

        #endregion Constructors

        #region Methods (3)

        public string[] SupportedCultures()
        {
            string[] ManifestResourceNames = GetType().Assembly.GetManifestResourceNames();
            System.Collections.ArrayList m_arrayLanguages = new System.Collections.ArrayList();
            for (int i = 0; i < ManifestResourceNames.Length; i++)
                if (ManifestResourceNames[i].StartsWith(m_ResourceName))
                {
                    // For the name RESOURCENAME + "-de.resources" the remainder is "-de.resources"
                    // and "de" is added; the exact name plus ".resources" is reported as "en".
                    string tmp = ManifestResourceNames[i].Substring(m_ResourceName.Length);
                    if (tmp.StartsWith(@"-"))
                    {
                        tmp = tmp.Substring(@"-".Length);
                        int l = tmp.IndexOf(".resources");
                        // The l > 0 check skips a remainder that begins directly with
                        // ".resources", so an empty culture tag is never added.
                        if (l > 0)
                        {
                            string lang = tmp.Substring(0, l);
                            m_arrayLanguages.Add(lang);
                        }
                    }
                    else if (tmp == ".resources")
                        m_arrayLanguages.Add("en");
                }
            return (string[])m_arrayLanguages.ToArray(typeof(string));
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="ID">The ID.</param>
        /// <returns>System.String.</returns>
        public string GetString(string ID)
        {
            // Returns the first non-null hit from the culture-specific set, then the parent set,
            // then the default set; it returns null when none has the ID, and an exception from
            // any lookup is swallowed and counts as a miss.
            string value = null;
            try
            {
                if (m_ResMan_Sub != null)
                    value = m_ResMan_Sub.GetString(ID);
            }
            catch { }

            if (value == null)
            {
                try
                {
                    if (m_ResMan_Main != null)
                        value = m_ResMan_Main.GetString(ID);
                }
                catch { }
            }

            if (value == null)
            {
                try
                {
                    value = m_ResMan_Default.GetString(ID);
                }
                catch { }
            }
            return value;
        }

        /// <summary>
        /// Gets the string with replace.
        /// </summary>
        /// <param name="ID">The ID.</param>
        /// <param name="strParameters">The string parameters.</param>
        /// <returns>System.String.</returns>
        public string GetStringWithReplace(string ID, params string[] strParameters)
        {
            string value = string.Empty;

            value = GetString(ID);
            if (value == null)
                return null;

            // '^' marks a newline in stored strings; it is replaced before formatting and again
            // afterwards, so markers that arrive through parameters also become newlines, e.g.
            // "Line {0}^end" with "x" gives "Line x\nend".
            value = value.Replace('^', '\n');

            try
            {
                // If the text is not a valid format string for these parameters, the exception is
                // swallowed and the unformatted text, with its markers already replaced, is
                // returned.
                value = string.Format(value, strParameters);

                value = value.Replace('^', '\n');
            }
            catch (Exception)
            {
            }

            return value;
        }

        #endregion Methods

        #region Properties (1)

        public static EmbeddedStringResourceManager Singleton
        {
            get
            {
                // Built on first access with no culture argument, so it takes the thread's UI
                // culture at that moment and keeps it for all later calls.
                if (m_refEmbeddedStringResourceManager == null)
                {
                    m_refEmbeddedStringResourceManager = new EmbeddedStringResourceManager(RESOURCENAME, null);
                }
                return m_refEmbeddedStringResourceManager;
            }
        }

        #endregion Properties
    }
}
