/*
 * Numbers the logging event categories: one per core area or web part, plus client logs.
 */
namespace Dorveren.CompanyOn.Core {
    public enum CompanyOnLoggerEvents {
        CoreDeployment = 0,
        Configuration = 1,
        ShortcutWebPart = 2,
        MapsWebPart = 3,
        CurrencyConverterWebPart = 4,
        LanguageTranslatorWebPart = 5,
        DocumentationWebPart = 6,
        ClientLog = 7,
    }
};
