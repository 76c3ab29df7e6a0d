namespace AlnoLix.Controls
{
  /// <summary>
  /// This class is the settings for the CSV parsing.
  /// </summary>
  public class CsvSettings
  {
    //default values
    const char DefaultSeparator = ',';
    /// <summary>
    /// Quote and escape default to the same char, so an embedded quote is written doubled.
    /// </summary>
    const char DefaultQuoteChar = '"';
    const char DefaultEscChar = '"';
    const bool DefaultUseQuote = true;
    const bool DefaultUnquote = true;

    /// <summary>
    /// These can be changed at any time with no checks. CsvHelper reads them on every call, so
    /// changing them through its Settings property changes later parsing and building.
    /// </summary>
    char separator;
    char qChar;
    bool useQuote;
    char escChar;
    bool unquote;

    /// <summary>
    /// Initializes a new instance of the <see cref="CsvSettings"/> class.
    /// </summary>
    /// <param name="separator">The field separator.</param>
    /// <param name="useQuote">if set to <c>true</c> [use quotes around the fields].</param>
    /// <param name="qChar">The quote char.</param>
    /// <param name="escChar">The escape char.</param>
    /// <param name="unquote">if set to <c>true</c> [remove the quotes when decoding].</param>
    public CsvSettings(char separator = DefaultSeparator,
                       bool useQuote = DefaultUseQuote,
                       char qChar = DefaultQuoteChar,
                       char escChar = DefaultEscChar,
                       bool unquote = DefaultUnquote)
    {
      // Every parameter is optional, so new CsvSettings() gives comma-separated, quoted fields
      // with doubled-quote escapes, and the quotes are removed on decode.
      this.separator = separator;
      this.useQuote = useQuote;
      this.qChar = qChar;
      this.escChar = escChar;
      this.unquote = unquote;
    }

    /// <summary>
    /// Gets or sets the separator between fields.
    /// </summary>
    public char Separator { get { return separator; } set { separator = value; } }

    /// <summary>
    /// Gets or sets the quote char, usually "
    /// </summary>
    public char QChar { get { return qChar; } set { qChar = value; } }

    /// <summary>
    /// Gets or sets a value indicating whether to use the quote chars around fields or not.
    /// </summary>
    public bool UseQuote { get { return useQuote; } set { useQuote = value; } }

    /// <summary>
    /// Gets or sets the char used to escape quotes in quoted context.
    /// </summary>
    public char EscChar { get { return escChar; } set { escChar = value; } }

    /// <summary>
    /// Gets or sets a value indicating whether to remove the quote chars when decoding or not.
    /// </summary>
    public bool Unquote { get { return unquote; } set { unquote = value; } }
  }
}
