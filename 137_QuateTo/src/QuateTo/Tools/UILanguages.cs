/*
 * Holds a fixed set of UI cultures, built once in the static constructor, with a parallel list of
 * display nodes for selection controls, and finds a node by culture name or by CultureInfo.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QuateTo.Tools
{
    public class UILanguages
    {
        private static List<CultureInfo> _languages;
        private static List<NodeItem<CultureInfo>> _nodes;

        static UILanguages()
        {
            _languages = new List<CultureInfo>();

            _languages.Add(CultureInfo.GetCultureInfo("en"));
            _languages.Add(CultureInfo.GetCultureInfo("de"));
            _languages.Add(CultureInfo.GetCultureInfo("fr"));
            _languages.Add(CultureInfo.GetCultureInfo("es"));
            _languages.Add(CultureInfo.GetCultureInfo("pt-BR"));
            _languages.Add(CultureInfo.GetCultureInfo("it"));
            _languages.Add(CultureInfo.GetCultureInfo("nl"));
            _languages.Add(CultureInfo.GetCultureInfo("cs"));
            _languages.Add(CultureInfo.GetCultureInfo("ja"));
            _languages.Add(CultureInfo.GetCultureInfo("zh-CHS"));
            _languages.Add(CultureInfo.GetCultureInfo("ru"));

            // Each node pairs a culture with a formatter giving text such as "German (Deutsch)";
            // nodes keep the order of _languages, which is the order callers enumerate.
            _nodes = _languages
                .Select(l => new NodeItem<CultureInfo>(l, ci => string.Format("{0} ({1})", ci.EnglishName, ci.NativeName)))
                .ToList();
        }

        /// <summary>
        /// The number of cultures added above; the node list holds the same number.
        /// </summary>
        public static int Count
        {
            get
            {
                return _languages.Count;
            }
        }

        public static IEnumerable<CultureInfo> Languages
        {
            get
            {
                return _languages;
            }
        }

        public static IEnumerable<NodeItem<CultureInfo>> LanguageNodes
        {
            get
            {
                return _nodes;
            }
        }

        public static NodeItem<CultureInfo> GetNode(string culture)
        {
            // Matches the whole culture name ignoring case, so "PT-br" finds pt-BR but "en-US"
            // does not find "en"; with no match the result is the default value.
            return _nodes.FirstOrDefault(n => string.Compare(n.Value.Name, culture, ignoreCase: true) == 0);
        }

        public static NodeItem<CultureInfo> GetNode(CultureInfo info)
        {
            // CultureInfo.Equals compares the culture, not the reference, so an equal instance
            // created some other way also matches the cached instances from GetCultureInfo.
            return _nodes.FirstOrDefault(n => n.Value.Equals(info));
        }
    }
}
