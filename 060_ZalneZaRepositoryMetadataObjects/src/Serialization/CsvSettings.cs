namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    ///<summary>
    ///Set of settings used by csv
    ///</summary>
    public class CsvSettings
    {
        ///<summary>
        /// Defult separator symbol
        ///</summary>
        private const char DefaultSeparator = ',';

        ///<summary>
        /// Default symbol that used for encoding special symbols and escaping  
        ///</summary>
        private const char DefaultQuoteChar = '"';

        ///<summary>
        /// Default escape character used for escaping quotes  
        ///</summary>
        private const char DefaultEscChar = '"';

        ///<summary>
        /// Default usepQuote flag 
        ///</summary>
        private const bool DefaultUseQuote = true;

        ///<summary>
        ///Default unqote flag 
        ///</summary>
        private const bool DefaultUnquote = true; 

        ///<summary>
        /// Creates new cvs settings
        ///</summary>
        ///<param name="separator">Separator symbol(default-comma)</param>
        ///<param name="useQuote">If true - values are wrapped in qChar quote symbols (default: use quote)</param>
        ///<param name="qChar">Quote symbol for encoding special symbols (default - ").</param>
        ///<param name="escChar">Escape symbol (default - ").</param>
        ///<param name="unquote">  (default: unquote values)</param>
        public CsvSettings(char separator = DefaultSeparator, bool useQuote = DefaultUseQuote,
                     char qChar = DefaultQuoteChar, char escChar = DefaultEscChar,
                     bool unquote = DefaultUnquote)
        {
            // All settings are fixed at construction; the setters are private.
            Separator = separator;
            UseQuote = useQuote;
            // Quote and escape both default to '"', which makes escaping a doubled quote.
            QChar = qChar;
            EscChar = escChar;
            // When true, decoded quoted values lose their outer quotes; when false they keep them.
            Unquote = unquote;
        }

        ///<summary>
        /// Value separator
        ///</summary>
        public char Separator {get; private set; }

        ///<summary>
        /// Quote character
        ///</summary>
        public char QChar { get; private set; }

        ///<summary>
        /// Use quotes flag
        ///</summary>
        public bool UseQuote { get; private set; }

        ///<summary>
        /// Value escape character
        ///</summary>
        public char EscChar { get; private set; }

        ///<summary>
        /// Unquote flag
        ///</summary>
        public bool Unquote { get; private set; }

    }
}
