/*
 * Looks up localized strings among resources embedded in the executing assembly. It tries a
 * culture-specific set first, then its parent-language set, then the base set. The constructor
 * builds one ResourceManager per level from a base name, a separator and a culture, and each
 * static Create method only chooses the base name and separator. GetString walks the three levels
 * in that order and returns the first non-null value. SupportedCultures derives culture names from
 * the embedded resource names that share the base name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace AlnoLix.Resource
{
    // Embedded String Resource = Compile time language resource files defined by a
    //                            .net namespace.  The resources files are embedded
    //                            in the dll file.
    //
    // File Name Examples:
    //    Resource.resx - Base (default) when no other languages are found
    //    Resource-de.resx - Alternative translation for de of a common language
    //    Resource-de-CH.resx - Alternative translation for de Swiss German
    //
    internal class EmbeddedStringResourceManager
    {
        /// <summary>
        /// Base name of the resources, and also the prefix that SupportedCultures matches against
        /// manifest resource names.
        /// </summary>
        private string resourceName;
        private string resourceSeparator;
        /// <summary>
        /// Each manager below stays null if its constructor threw. GetString skips null culture
        /// levels, and a null default level ends in the catch with a null result.
        /// </summary>
        private ResourceManager defaultResource;
        private ResourceManager mainResource;
        private ResourceManager specificResource;

        #region Constructors

        /// <summary>
        /// For base "App.Resource", separator "-" and culture de-CH, the managers use
        /// "App.Resource", "App.Resource-de" (built from the parent culture) and
        /// "App.Resource-de-CH".
        /// </summary>
        private EmbeddedStringResourceManager(string resourceBaseName, string separator, CultureInfo culture)
        {
            resourceName = resourceBaseName;
            resourceSeparator = separator;

            // A null culture falls back to the calling thread's UI culture. The names are fixed
            // here, so later culture changes on the thread do not affect this instance.
            if (culture == null)
            {
                culture = Thread.CurrentThread.CurrentUICulture;
            }

            // Failures are swallowed so that a missing level never stops construction; the field
            // just stays null.
            try
            {
                // Default Language resource, I.E. the language we wrote the resources in.
                defaultResource = new ResourceManager(resourceName, Assembly.GetExecutingAssembly());
            }
            catch
            {
            }

            try
            {
                // "Base" language resource, I.E. Spanish
                mainResource = new ResourceManager(
                    String.Format("{0}{1}{2}", resourceName, resourceSeparator, culture.Parent.Name),
                    Assembly.GetExecutingAssembly());
            }
            catch
            {
            }

            try
            {
                // "Specific" language / culture resource, I.E. Spanish, Peru
                specificResource = new ResourceManager(
                    String.Format("{0}{1}{2}", resourceName, resourceSeparator, culture.Name),
                    Assembly.GetExecutingAssembly());
            }
            catch
            {
            }
        }

        #endregion

        #region Creation methods

        /// <summary>
        /// Base name is the executing assembly's simple name plus ".Resource", with "-" between the
        /// base name and the culture.
        /// </summary>
        public static EmbeddedStringResourceManager Create(CultureInfo culture)
        {
            return new EmbeddedStringResourceManager(
                Assembly.GetExecutingAssembly().GetName().Name + ".Resource", "-", culture);
        }
             
        /// <summary>
        /// Same as above with a sub namespace inserted, e.g. "App.Texts.Resource" for subFolder
        /// "Texts".
        /// </summary>
        public static EmbeddedStringResourceManager Create(CultureInfo culture, string subFolder)
        {
            return new EmbeddedStringResourceManager(
                string.Format("{0}.{1}.Resource", Assembly.GetExecutingAssembly().GetName().Name, subFolder),
                "-", culture);
        }
        
        public static EmbeddedStringResourceManager Create(string resourceBaseName, string separator,
            CultureInfo culture)
        {
            return new EmbeddedStringResourceManager(resourceBaseName, separator, culture);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Names are read from the assembly manifest, not from the manager fields, so every
        /// embedded culture is listed, not only the three levels loaded here. Trace
        /// "App.Resource-de-CH.resources": cutting the prefix leaves "-de-CH.resources", cutting
        /// the separator leaves "de-CH.resources", and the text before ".resources" gives "de-CH".
        /// </summary>
        public List<string> SupportedCultures()
        {
            List<string> cultures = new List<string>();
            foreach (string resource in GetType().Assembly.GetManifestResourceNames().Where(
                r => r.StartsWith(resourceName)))
            {
                string resourceCulture = resource.Substring(resourceName.Length);
                if (resourceCulture.StartsWith(resourceSeparator))
                {
                    resourceCulture = resourceCulture.Substring(resourceSeparator.Length);
                    int index = resourceCulture.IndexOf(".resources");
                    // An index of 0 means there is no culture text between the separator and the
                    // suffix, so nothing is added; -1 means the suffix is missing.
                    if (index > 0)
                    {
                        cultures.Add(resourceCulture.Substring(0, index));
                    }
                }
                else
                {
                    // Only the exact base resource is reported, as "en". Other names that merely
                    // share the prefix are ignored.
                    if (resourceCulture == ".resources")
                    {
                        cultures.Add("en");
                    }
                }
            }

            return cultures;
        }

        /// <summary>
        /// Returns null when no level has the id. An exception from any level is swallowed and
        /// treated as not found, so the next level is tried.
        /// </summary>
        public string GetString(string id)
        {
            string value = null;
            try
            {
                if (specificResource != null)
                {
                    value = specificResource.GetString(id);
                }
            }
            catch
            {
            }

            if (value == null)
            {
                try
                {
                    if (mainResource != null)
                    {
                        value = mainResource.GetString(id);
                    }
                }
                catch
                {
                }
            }

            // Reached only when both culture levels gave nothing.
            if (value == null)
            {
                try
                {
                    // Common and correct way to get a string resource
                    // If this doesn't work w/o try catch, then fix the resource name or assembly name.
                    value = defaultResource.GetString(id);
                }
                catch
                {
                }
            }

            return value;
        }

        #endregion
    }
}
