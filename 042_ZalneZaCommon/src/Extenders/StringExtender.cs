using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZalneZa.Common.Extenders
{
    public static class StringExtender
    {
        public static bool EqualsNoCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Parses an enumeration name or number, ignoring case; null or unknown text gives the
        /// default value.
        /// </summary>
        public static T SafeParse<T>(this string value, T defaultValue) where T : struct
        {
            T result;
            return Enum.TryParse(value, true, out result) ? result : defaultValue;
        }

        /// <summary>
        /// Text that is no integer gives 0.
        /// </summary>
        public static int ToIntSafe(this string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }

        /// <summary>
        /// Text that is no whole number gives 0.
        /// </summary>
        public static long ToLongSafe(this string value)
        {
            long result;
            return long.TryParse(value, out result) ? result : 0L;
        }

        /// <summary>
        /// The text of a resource string as it is shown; the resource manager has already chosen
        /// its culture.
        /// </summary>
        public static string RTranslate(this string value)
        {
            return value;
        }

        /// <summary>
        /// A resource string with its placeholders filled in, in the current culture.
        /// </summary>
        public static string RFormat(this string value, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, value.RTranslate(), args);
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// The text ending in the character, which is appended when it is not the last one.
        /// </summary>
        public static string EnsureLastCharacter(this string value, char character)
        {
            return value.Length > 0 && value[value.Length - 1] == character ? value : value + character;
        }

        public static bool Contains(this string value, char[] characters)
        {
            return value.IndexOfAny(characters) >= 0;
        }

        /// <summary>
        /// The text with every occurrence of the characters taken out.
        /// </summary>
        public static string Remove(this string value, char[] characters)
        {
            return string.Concat(value.Split(characters));
        }

        public static bool IsNullOrEmptyAfterTrim(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static string ToCommaSeparatedList(this IEnumerable<string> values)
        {
            return string.Join(",", values);
        }

        /// <summary>
        /// Each value between prefix and suffix, parted by commas.
        /// </summary>
        public static string ToCommaSeparatedList(this IEnumerable<string> values, string prefix, string suffix)
        {
            return values.ToDecoratedList(prefix, suffix, ",");
        }

        /// <summary>
        /// The text cut to at most maxLength characters; null stays null.
        /// </summary>
        public static string Cut(this string value, int maxLength)
        {
            return value == null || value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }

        /// <summary>
        /// The text cut to the first 1000 characters, as much of it as a log entry shows.
        /// </summary>
        public static string CutForLogging(this string value)
        {
            return value.Cut(1000);
        }

        /// <summary>
        /// Each value between prefix and suffix, parted by the separator: ("'", "'", ",") gives
        /// 'a','b'.
        /// </summary>
        public static string ToDecoratedList(this IEnumerable<string> values, string prefix, string suffix, string separator)
        {
            return string.Join(separator, System.Linq.Enumerable.Select(values, v => prefix + v + suffix));
        }

        /// <summary>
        /// The values written one after another, parted by the separator.
        /// </summary>
        public static string ToList(this IEnumerable<string> values, string separator)
        {
            return string.Join(separator, values);
        }

        /// <summary>
        /// The values parted by the separator, the last two by the last separator ("a, b or c").
        /// </summary>
        public static string ToList(this IEnumerable<string> values, string separator, string lastSeparator)
        {
            var list = System.Linq.Enumerable.ToList(values);
            if (list.Count < 2)
                return string.Join(separator, list);
            return string.Join(separator, list.GetRange(0, list.Count - 1)) + lastSeparator + list[list.Count - 1];
        }

        /// <summary>
        /// The text's UTF-16 bytes (the form key strings are kept in) as Base64.
        /// </summary>
        public static string ToBase64(this string value)
        {
            return Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(value));
        }
    }
}
