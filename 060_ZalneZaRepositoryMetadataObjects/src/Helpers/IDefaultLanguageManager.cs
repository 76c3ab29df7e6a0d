/*
 * Operations on a project's default language, each given the ProjectLanguage to act on:
 * converting, checking completeness, changing and ensuring translations.
 */
using ZalneZa.Log;
using ZalneZa.Common.Application;

namespace ZalneZa.Repository.Metadata.Objects.Helpers
{
	public interface IDefaultLanguageManager
	{
		void ConvertToSingleDefaultLanguage(ProjectLanguage language);
		bool HasCompleteTranslations(ProjectLanguage language);
		void ChangeDefaultLanguage(ProjectLanguage language);
		void EnsureAllTranslations(ProjectLanguage language);
		void EnsureGeneralTranslations(ProjectLanguage language);
	}
}
