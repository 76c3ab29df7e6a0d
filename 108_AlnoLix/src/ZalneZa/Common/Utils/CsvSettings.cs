/*
 * Mutable options for CSV separator and quoting. Every constructor parameter is optional, so new
 * CsvSettings() gives a comma separator, quoting on with the double-quote character, the same
 * character as escape, and unquoting on.
 */
namespace ZalneZa.Common.Utils
{
    public class CsvSettings
    {
        public CsvSettings( char separator = DefaultSeparator, 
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

        /// <summary>
        /// These must be constants because they serve as the constructor's optional parameter
        /// defaults.
        /// </summary>
        private const char DefaultSeparator = ',';
        private const char DefaultQuoteChar = '\"';
        /// <summary>
        /// By default the escape character is the same as the quote character.
        /// </summary>
        private const char DefaultEscChar = '\"';
        private const bool DefaultUseQuote = true;
        private const bool DefaultUnquote = true;


        public char Separator { get; set; }

        public char QuoteChar { get; set; }

        public bool UseQuote { get; set; }

        public char EscChar { get; set; }

        public bool Unquote { get; set; }
    }
}
