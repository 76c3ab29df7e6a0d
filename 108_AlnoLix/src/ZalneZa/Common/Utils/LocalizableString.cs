/*
 * Stores one text per culture, keyed by IETF language tag, plus a default culture whose text is
 * used when a requested culture has none. XmlDefinition writes the texts as a Strings element with
 * a DefaultCulture attribute and one String child per culture. Setting XmlDefinition clears all
 * texts before loading them back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Utils
{
	/// <summary>
	/// A string that can have localizations.
	/// </summary>
	[DebuggerDisplay("DefaultString = {DefaultString}")]
	public class LocalizableString
	{
		private CultureInfo _defaultCulture;

		private readonly Dictionary<string, string> _translations = new Dictionary<string, string>();

		public LocalizableString(string defaultText, CultureInfo defaultCulture)
		{
			_defaultCulture = defaultCulture;
			// This goes through DefaultCulture, so a null culture stores the text under the
			// invariant culture's tag.
			SetLocalizedString(defaultText, DefaultCulture);
		}

		public LocalizableString(string xmlDefinition)
		{
			XmlDefinition = xmlDefinition;
		}

		public string XmlDefinition
		{
			get
			{
				var xmlBuilder = new XmlBuilder("Strings");
				xmlBuilder.AddAttribute("DefaultCulture", DefaultCulture.IetfLanguageTag);

				foreach (var keyValuePair in _translations)
				{
					xmlBuilder.AddElement("String", "Culture", keyValuePair.Value, keyValuePair.Key);
				}

				return xmlBuilder.Result;
			}

			set
			{
				_translations.Clear();

				var xmlLoader = new XmlLoader(value);
				xmlLoader.SelectElement("Strings");
				xmlLoader.ReadAttribute<string>("DefaultCulture", v => DefaultCulture = CultureInfo.GetCultureInfo(v));

				xmlLoader.ForEachChildElement(() =>
				{
					string culture;
					xmlLoader.ReadAttribute("Culture", out culture);
					xmlLoader.ReadElement<string>(v => SetLocalizedString(v, CultureInfo.GetCultureInfo(culture)));
				});
			}
		}

		public string DefaultString
		{
			get
			{
				// Returns null when the default culture has no text.
				return GetLocalizedString(DefaultCulture);
			}

			set
			{
				SetLocalizedString(value, DefaultCulture);
			}
		}

		public CultureInfo DefaultCulture {
			get { return _defaultCulture ?? CultureInfo.InvariantCulture; }
			// Changing the culture does not move the stored texts; DefaultString then reads and
			// writes the new culture's entry.
			set { _defaultCulture = value; }
		}

		public string GetLocalizedString(CultureInfo cultureInfo)
		{
			if (cultureInfo == null)
			{
				throw new ArgumentNullException("cultureInfo");
			}
			string text;
			// A missing culture falls back to the default culture's text. If that is missing too,
			// null is returned.
			return _translations.TryGetValue(cultureInfo.IetfLanguageTag, out text)
				|| _translations.TryGetValue(DefaultCulture.IetfLanguageTag, out text) ? text : null;
		}

		public void SetLocalizedString(string text, CultureInfo cultureInfo)
		{
			if (cultureInfo == null)
			{
				throw new ArgumentNullException("cultureInfo");
			}
			// Overwrites any existing entry. A null text is stored as an entry, so
			// GetLocalizedString returns null for that culture without falling back to the
			// default.
			_translations[cultureInfo.IetfLanguageTag] = text;
		}
	}
}
