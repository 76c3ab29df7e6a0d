/*
 * Looks up the provider's display strings in string tables embedded in the executing assembly,
 * trying the most specific culture first. The constructor registers up to three ResourceManagers
 * in search order. GetString returns the first hit, and GetStringWithReplace formats that hit with
 * parameters. Singleton builds one instance on first use for the current UI culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace AlnoLix.WindowsSsoProvider
{
    /// <summary>
    /// The provider's strings from the string tables embedded in this assembly
    /// (RESOURCENAME.resources, and RESOURCENAME-culture.resources for other cultures); an id the
    /// culture's table lacks is read from the neutral one. '^' in a text is a line break.
    /// </summary>
    internal class EmbeddedStringResourceManager
    {
        public static string RESOURCENAME = "AlnoLix.WindowsSsoProvider.Resource";

        private static EmbeddedStringResourceManager m_Singleton;
        private readonly List<ResourceManager> m_Managers = new List<ResourceManager>();
        private readonly string m_ResourceName;

        public EmbeddedStringResourceManager(string ResourceName, string Culture)
        {
            m_ResourceName = ResourceName;
            // A culture name that the CultureInfo constructor rejects with an ArgumentException
            // leaves the current UI culture in place.
            CultureInfo culture = CultureInfo.CurrentUICulture;
            try
            {
                if (!string.IsNullOrEmpty(Culture))
                    culture = new CultureInfo(Culture);
            }
            catch (ArgumentException)
            {
            }
            // The search runs from specific culture to language to neutral: for "de-AT" the tables
            // tried are ResourceName-de-AT, then ResourceName-de, then ResourceName.
            Add(ResourceName + "-" + culture.Name);
            Add(ResourceName + "-" + culture.TwoLetterISOLanguageName);
            Add(ResourceName);
        }

        public static EmbeddedStringResourceManager Singleton
        {
            get
            {
                if (m_Singleton == null)
                    m_Singleton = new EmbeddedStringResourceManager(RESOURCENAME, null);
                return m_Singleton;
            }
        }

        public string GetString(string ID)
        {
            foreach (ResourceManager manager in m_Managers)
            {
                string text = manager.GetString(ID);
                if (text != null)
                    return text.Replace('^', '\n');
            }
            return null;
        }

        public string GetStringWithReplace(string ID, params string[] parameters)
        {
            // A missing id formats an empty string. A format item with no matching parameter, such
            // as {1} with only one parameter, throws FormatException, and the unformatted text is
            // returned.
            string text = GetString(ID) ?? string.Empty;
            try
            {
                return string.Format(text, parameters);
            }
            catch (FormatException)
            {
                return text;
            }
        }

        /// <summary>
        /// The cultures whose string tables are embedded ("en" for the neutral one).
        /// </summary>
        public string[] SupportedCultures()
        {
            var cultures = new List<string>();
            foreach (string name in Assembly.GetExecutingAssembly().GetManifestResourceNames())
            {
                if (name == m_ResourceName + ".resources")
                    cultures.Add("en");
                else if (name.StartsWith(m_ResourceName + "-") && name.EndsWith(".resources"))
                    cultures.Add(name.Substring(m_ResourceName.Length + 1, name.Length - m_ResourceName.Length - 1 - ".resources".Length));
            }
            return cultures.ToArray();
        }

        private void Add(string name)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Only tables that are actually embedded are registered, and a base name already
            // present is skipped. A culture whose name equals its language, such as "de",
            // therefore adds its table once.
            if (Array.IndexOf(assembly.GetManifestResourceNames(), name + ".resources") >= 0 && !m_Managers.Exists(m => m.BaseName == name))
                m_Managers.Add(new ResourceManager(name, assembly));
        }
    }
}
