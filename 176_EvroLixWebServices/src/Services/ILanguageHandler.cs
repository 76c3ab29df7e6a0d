/*
 * Gives the report culture, whether one is set, and a neutral-culture lookup.
 */
using System.Globalization;

namespace EvroLix.WebServices.Services
{
	internal interface ILanguageHandler
	{
		CultureInfo ReportLanguage { get; }
		bool HasReportLanguage { get; }
		string GetNeutralCultureFromSpecificCulture(string culture);
	}
}
