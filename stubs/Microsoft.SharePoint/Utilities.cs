// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll, namespace
// Microsoft.SharePoint.Utilities): SPUtility. Localized strings come from the .resx resource files in the
// Resources folder of the SharePoint root, which here is the folder of the running program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using System.Web;

namespace Microsoft.SharePoint.Utilities
{
    [Flags]
    public enum SPRedirectFlags
    {
        Default = 0,
        CheckUrl = 1,
        Trusted = 2,
        RelativeToLayoutsPage = 4,
        UseSource = 8
    }

    public static partial class SPUtility
    {
        private static readonly Dictionary<string, Hashtable> resources = new Dictionary<string, Hashtable>();

        /// <summary>A path under the SharePoint root (the "14 hive"): here the folder of the running program.</summary>
        public static string GetGenericSetupPath(string subdirectory)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, subdirectory.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Resolves "$Resources:key" (or "$Resources:file,key") from Resources/file.culture.resx, then
        /// Resources/file.resx. Text that is no resource reference, or a key that no file holds, comes back as it was.
        /// </summary>
        public static string GetLocalizedString(string source, string defaultResourceFile, uint language)
        {
            const string prefix = "$Resources:";
            if (source == null || !source.StartsWith(prefix, StringComparison.Ordinal))
            {
                return source;
            }
            string key = source.Substring(prefix.Length).TrimEnd(';');
            string file = defaultResourceFile;
            int comma = key.IndexOf(',');
            if (comma >= 0)
            {
                file = key.Substring(0, comma);
                key = key.Substring(comma + 1);
            }
            for (CultureInfo culture = CultureInfo.GetCultureInfo((int)language); ; culture = culture.Parent)
            {
                string value = Resources(culture.Name.Length == 0 ? file : file + "." + culture.Name)[key] as string;
                if (value != null)
                {
                    return value;
                }
                if (culture.Name.Length == 0)
                {
                    return source;
                }
            }
        }

        private static Hashtable Resources(string name)
        {
            lock (resources)
            {
                Hashtable table;
                if (!resources.TryGetValue(name, out table))
                {
                    table = new Hashtable();
                    string path = GetGenericSetupPath(Path.Combine("Resources", name + ".resx"));
                    if (File.Exists(path))
                    {
                        using (var reader = new ResXResourceReader(path))
                        {
                            foreach (DictionaryEntry entry in reader)
                            {
                                table[entry.Key] = entry.Value;
                            }
                        }
                    }
                    resources[name] = table;
                }
                return table;
            }
        }

        /// <summary>Sets the thread's culture and UI culture to the web's language.</summary>
        public static void SetThreadCulture(SPWeb spWeb)
        {
            Thread.CurrentThread.CurrentCulture = spWeb.Locale;
            Thread.CurrentThread.CurrentUICulture = spWeb.UICulture;
        }

        /// <summary>The in-memory host checks no form digest.</summary>
        public static bool ValidateFormDigest()
        {
            return true;
        }

        public static bool Redirect(string url, SPRedirectFlags flags, HttpContext context)
        {
            context.Response.Redirect(url, false);
            return true;
        }
    }

    public static partial class SPHttpUtility
    {
        public static string HtmlEncode(string keyOrValueToEncode)
        {
            return HttpUtility.HtmlEncode(keyOrValueToEncode);
        }
    }

    public static class SPEncode
    {
        public static string HtmlEncode(string keyOrValueToEncode)
        {
            return HttpUtility.HtmlEncode(keyOrValueToEncode);
        }
    }
}
