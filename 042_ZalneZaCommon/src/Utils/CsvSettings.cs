/*
 * Holds the characters and switches that CsvHelper reads on each call: the separator, the quote
 * and escape characters, whether quoting is applied, and whether decoding strips outer quotes.
 */
namespace ZalneZa.Common.Utils
{
    public class CsvSettings
    {
        private const char DefaultSeparator = ',';
        private const char DefaultQuoteChar = '\"';
        /// <summary>
        /// The escape default equals the quote default, so an embedded quote is written and read as
        /// two quotes.
        /// </summary>
        private const char DefaultEscChar = '\"';
        private const bool DefaultUseQuote = true;
        private const bool DefaultUnquote = true;

        public CsvSettings(
            char separator = DefaultSeparator,
            bool useQuote = DefaultUseQuote,
            char quoteChar = DefaultQuoteChar,
            char escChar = DefaultEscChar,
            bool unquote = DefaultUnquote)
        {
            Separator = separator;
            UseQuote = useQuote;
            QuoteChar = quoteChar;
            EscChar = escChar;
            Unquote = unquote;
        }

        public char Separator { get; set; }

        public char QuoteChar { get; set; }

        public bool UseQuote { get; set; }

        public char EscChar { get; set; }

        public bool Unquote { get; set; }
    }
}
