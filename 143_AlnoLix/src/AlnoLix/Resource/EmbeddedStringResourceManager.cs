using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace AlnoLix.Resource
{
    /// <summary>
    /// Represents a string resource manager.
    /// Since the resources are read-only by default, this class is not designed to update resources at runtime.
    /// </summary>
    internal class EmbeddedStringResourceManager
    {
        /// <summary>
        /// Base manifest name, for example "MyAsm.Resource", without the culture suffix or
        /// ".resources".
        /// </summary>
        string resourceName;
        string resourceSeparator;

        /// <summary>
        /// Lookup order in GetString is specific culture, then parent culture, then this
        /// culture-neutral default.
        /// </summary>
        ResourceManager defaultResource;
        ResourceManager mainResource;
        ResourceManager specificResource;

        /// <summary>
        /// Initializes a new instance of the <see cref="EmbeddedStringResourceManager"/> class.
        /// </summary>
        /// <param name="resourceBaseName">Full name of the resource.</param>
        /// <param name="separator">Separator between the resource base name and the culture name.</param>
        /// <param name="culture">Culture to use.</param>
        EmbeddedStringResourceManager(string resourceBaseName, string separator, CultureInfo culture)
        {
            resourceName = resourceBaseName;
            resourceSeparator = separator;

            // Current culture
            if (culture == null)
                culture = Thread.CurrentThread.CurrentUICulture;

            // Language resource
            try { defaultResource = new ResourceManager(resourceName, Assembly.GetExecutingAssembly()); }
            catch { }
            // For culture "fr-FR" this becomes "MyAsm.Resource-fr". For a neutral culture such as
            // "fr", Parent is the invariant culture, whose Name is empty, so the name ends with
            // the bare separator.
            try { mainResource = new ResourceManager(string.Format("{0}{1}{2}", resourceName, resourceSeparator, culture.Parent.Name), Assembly.GetExecutingAssembly()); }
            catch { }
            // For "fr-FR" this becomes "MyAsm.Resource-fr-FR". The ResourceManager constructor
            // does not check that the resource exists; a missing one only fails later, inside
            // GetString.
            try { specificResource = new ResourceManager(string.Format("{0}{1}{2}", resourceName, resourceSeparator, culture.Name), Assembly.GetExecutingAssembly()); }
            catch { }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="EmbeddedStringResourceManager"/> class for the executing assembly using the supplied culture.
        /// </summary>
        /// <param name="culture">Culture to use.</param>
        public static EmbeddedStringResourceManager Create(CultureInfo culture)
        {
            // Resources are then named "<assembly>.Resource.resources" and
            // "<assembly>.Resource-<culture>.resources".
            return new EmbeddedStringResourceManager(Assembly.GetExecutingAssembly().GetName().Name + ".Resource", "-", culture);
        }

        public static EmbeddedStringResourceManager Create(CultureInfo culture, string subFolder)
        {
            return new EmbeddedStringResourceManager(string.Format("{0}.{1}.Resource", Assembly.GetExecutingAssembly().GetName().Name, subFolder), "-", culture);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="EmbeddedStringResourceManager"/> class for a given resource using the supplied cultures and separator.
        /// </summary>
        /// <param name="culture">Culture to use.</param>
        public static EmbeddedStringResourceManager Create(string resourceBaseName, string separator, CultureInfo culture)
        {
            return new EmbeddedStringResourceManager(resourceBaseName, separator, culture);
        }

        /// <summary>
        /// Returns a list of supported cultures.
        /// </summary>
        public List<string> SupportedCultures()
        {
            // Targetted resources
            List<string> cultures = new List<string>();

            // The prefix match also catches unrelated names that merely begin with resourceName,
            // such as "X.ResourceSettings". The suffix checks below filter those out.
            foreach (string fullResourceName in GetType().Assembly.GetManifestResourceNames().Where(r => r.StartsWith(resourceName)))
            {
                // Eliminate the settings resource
                string resSuffix = fullResourceName.Substring(resourceName.Length);
                if (resSuffix.StartsWith(resourceSeparator))
                {
                    resSuffix = resSuffix.Substring(resourceSeparator.Length);

                    int index = resSuffix.IndexOf(".resources");
                    // Requires at least one character before ".resources", so
                    // "X.Resource-.resources" yields no culture.
                    if (index > 0)
                    {
                        string cultureName = resSuffix.Substring(0, index);
                        cultures.Add(cultureName);
                    }
                }
                else if (resSuffix == ".resources")
                {
                    // The culture-neutral base resource is reported as "en".
                    cultures.Add("en");
                }
            }

            // Return cultures result
            return cultures;
        }

        /// <summary>
        /// Returns the value of the message resource for the current culture.
        /// </summary>
        /// <param name="id">Identifier of the message resource to return.</param>
        /// <returns>string value corresponding to the identifier.</returns>
        public string GetString(string id)
        {
            string val = null;

            // Try to get the message from the specific language resource
            try { if (specificResource != null) val = specificResource.GetString(id); }
            catch { }

            // Try to get the message from the language resource
            if (val == null)
            {
                try { if (mainResource != null) val = mainResource.GetString(id); }
                catch { }
            }

            // Try to get the message from the default language resource
            if (val == null)
                try { val = defaultResource.GetString(id); }
                catch { }

            return val;
        }
    }
}
