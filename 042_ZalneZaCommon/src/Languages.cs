/*
 * Holds a fixed set of supported cultures, built once in the static constructor, and answers
 * membership queries against it by CultureInfo, by culture name or by LCID. The list is sorted by
 * LCID after it is built, so All enumerates the cultures in LCID order rather than in the order
 * they are added.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace ZalneZa.Common
{
	public class Languages
	{
		private static readonly List<CultureInfo> _languages;

		static Languages()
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
			_languages.Add(CultureInfo.GetCultureInfo("da"));
			_languages.Add(CultureInfo.GetCultureInfo("no"));
			_languages.Add(CultureInfo.GetCultureInfo("pl"));
			_languages.Add(CultureInfo.GetCultureInfo("sv"));
			_languages.Add(CultureInfo.GetCultureInfo("zh-TW"));
			_languages.Add(CultureInfo.GetCultureInfo("fi"));
			_languages.Add(CultureInfo.GetCultureInfo("fr-CA"));
			_languages.Add(CultureInfo.GetCultureInfo("ko"));
			_languages.Add(CultureInfo.GetCultureInfo("ms"));
			_languages.Add(CultureInfo.GetCultureInfo("th"));
			_languages.Add(CultureInfo.GetCultureInfo("vi"));

			// Primary is read before the sort, so it is the first culture added ("en") and not the
			// one with the lowest LCID.
			Primary = _languages[0];

			_languages.Sort((x, y) => x.LCID.CompareTo(y.LCID));
		}

		public static int Count
		{
			get { return _languages.Count; }
		}

		public static IEnumerable<CultureInfo> All
		{
			get { return _languages; }
		}

		public static CultureInfo Primary { get; private set; }

		public static bool IsSupported(CultureInfo culture)
		{
			return _languages.Contains(culture);
		}

		public static bool IsSupported(string culture)
		{
			// Name matching uses string ==, which is ordinal and case-sensitive, so "pt-BR"
			// matches but "pt-br" does not.
			return _languages.Any(l => l.Name == culture);
		}

		public static bool IsSupported(int lcid)
		{
			return _languages.Any(l => l.LCID == lcid);
		}
	}
}
