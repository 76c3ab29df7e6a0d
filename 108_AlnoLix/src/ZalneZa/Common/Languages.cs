using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ZalneZa.Common
{
    /// <summary>
    /// Provides support for all languages BI can display (all of its user interface).
    /// </summary>
    public class Languages
    {
        private static List<CultureInfo> _languages;

        /// <summary>
        /// The list order matters: the first entry is returned as Primary, so English must stay
        /// first.
        /// </summary>
        static Languages()
        {
            _languages = new List<CultureInfo>();
            _languages.Add(CultureInfo.GetCultureInfo("en"));    // English
            _languages.Add(CultureInfo.GetCultureInfo("de"));    // German
            _languages.Add(CultureInfo.GetCultureInfo("fr"));    // French
            _languages.Add(CultureInfo.GetCultureInfo("es"));    // Spanish
            _languages.Add(CultureInfo.GetCultureInfo("pt-BR")); // Brazilian Portuguese
            _languages.Add(CultureInfo.GetCultureInfo("it"));    // Italian
            _languages.Add(CultureInfo.GetCultureInfo("nl"));    // Dutch
            _languages.Add(CultureInfo.GetCultureInfo("cs"));    // Czech
            _languages.Add(CultureInfo.GetCultureInfo("ja"));    // Japanese
            _languages.Add(CultureInfo.GetCultureInfo("zh-CHS"));// Simplified Chinese
            _languages.Add(CultureInfo.GetCultureInfo("ru"));    // Russian
        }

        /// <summary>
        /// Returns a number of supported languages.
        /// </summary>
        public static int Count
        {
            get { return _languages.Count; }
        }

        /// <summary>
        /// Iterates through supported languages.
        /// </summary>
        public static IEnumerable<CultureInfo> All
        {
            // Returns the list itself, so callers casting back to List could alter the supported
            // set.
            get { return _languages; }
        }

        /// <summary>
        /// Returns the primary language (a default one).
        /// </summary>
        public static CultureInfo Primary
        {
            // The default language is the first one added in the static constructor.
            get { return _languages[0]; }
        }

        /// <summary>
        /// Determines if we support the language.
        /// </summary>
        /// <param name="culture">Language info.</param>
        /// <returns>True if supported.</returns>
        public static bool IsSupported(CultureInfo culture)
        {
            // Contains relies on CultureInfo equality, which compares culture names, so a
            // separately created culture with the same name still matches.
            return _languages.Contains(culture);
        }

        /// <summary>
        /// Determines if we support the language.
        /// </summary>
        /// <param name="culture">Language name.</param>
        /// <returns>True if supported.</returns>
        public static bool IsSupported(String culture)
        {
            // Compares against CultureInfo.Name exactly, so "pt-BR" matches but "pt-br" or "pt" do
            // not.
            return _languages.Any(l => l.Name == culture);
        }

        /// <summary>
        /// Determines if we support the language.
        /// </summary>
        /// <param name="lcid">Language identifier.</param>
        /// <returns>True if supported.</returns>
        public static bool IsSupported(int lcid)
        {
            // Matches only the exact LCID; a neutral culture and its specific cultures have
            // different identifiers.
            return _languages.Any(l => l.LCID == lcid);
        }
    }
}
