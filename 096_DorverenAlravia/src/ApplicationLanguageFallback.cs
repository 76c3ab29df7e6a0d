/*
 * Immutable value pairing an application's title, logical ID prefix and ERP version with a locale
 * identifier and the language code to fall back to.
 */
namespace Dorveren.Alravia
{
    public struct ApplicationLanguageFallback
    {
        public readonly string Title;
        public readonly string LogicalIDPrefix;
        public readonly string ERPVersion;
        public readonly string LocaleIdentifier;
        public readonly string FallbackLanguageCode;

        /// <summary>
        /// Sets each readonly field once, with no checks; default(ApplicationLanguageFallback)
        /// leaves all five fields null.
        /// </summary>
        public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
        {
            Title = title;
            LogicalIDPrefix = logicalIDPrefix;
            ERPVersion = erpVersion;
            LocaleIdentifier = localIdentifier;
            FallbackLanguageCode = fallbackLanguageCode;
        }
    }
}
