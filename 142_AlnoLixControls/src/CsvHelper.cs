/*
 * Splits one delimited line into field values and joins values back into a line, following a
 * CsvSettings instance. Parse scans the characters once, tracking whether a quoted section is
 * open. It passes each field's start and length to AddValue, which slices the field out and runs
 * DecodeValue on it. Build runs EncodeValue on each value and joins the results with the
 * separator.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace AlnoLix.Controls
{
  public class CsvHelper
  {
    private readonly CsvSettings csv;
    private string csvLine;
    private List<string> values;
    private bool wasRead;

    public CsvHelper() : this( new CsvSettings() )
    {
    }

    public CsvHelper(CsvSettings settings)
    {
      // Null settings fall back to the defaults.
      csv = settings ?? new CsvSettings();
    }

    public CsvSettings Settings
    {
        get { return csv; }
    }

    public string[] Parse(string line)
    {
      if( string.IsNullOrEmpty( line ) )
      {
        return new string[0];
      }

      wasRead = false;
      csvLine = line;
      values = new List<string>();
      char Char = '\0';
      bool quoteOpened = false;
      bool nextQuote = false;
      int startpos = 0;
      int i = -1;
      using (CharEnumerator enumerator = csvLine.GetEnumerator())
      {
        while( enumerator.MoveNext() )
        {
          Char = enumerator.Current;
          ++i;
          wasRead = true;

          if( quoteOpened )
          {
            // An escape char followed by a quote marks a doubled quote, and the following char is
            // consumed without closing the section. With the defaults, "" inside quotes therefore
            // stays literal.
            if( !nextQuote && Char == csv.EscChar && i + 1 < csvLine.Length &&
                csvLine[i + 1] == csv.QChar )
            {
              nextQuote = true;
            }
            else
            {
              // Any other quote closes the section. For a,"b,c" the comma at index 4 is inside
              // quotes, so the second field is "b,c".
              quoteOpened = nextQuote || ! (Char == csv.QChar);
              nextQuote = false;
            }
          }
          else if( Char == csv.Separator )
          {
            AddValue( startpos, i - startpos );

            startpos = i + 1;
          }
          else if( csv.UseQuote && Char == csv.QChar )
          {
            quoteOpened = true;
          }
        }
      }

      // A line ending in a separator still yields a trailing empty field. For "a," the loop emits
      // "a", then this sets the flag so the final call adds "".
      wasRead |= i == csvLine.Length - 1 && Char == csv.Separator;
      AddValue( startpos, i - startpos + 1 );

      return values.ToArray();
    }

    private void AddValue(int start, int length)
    {
      if( wasRead )
      {
        string val = csvLine.Substring( start, length );
        val = DecodeValue( val );

        values.Add( val );
        wasRead = false;
      }
    }

    public string DecodeValue(string value)
    {
      value = value ?? string.Empty;
      string strEscChar = string.Format( "{0}{1}", csv.EscChar, csv.QChar );

      // Only a value that both starts and ends with the quote char is unwrapped and unescaped; any
      // other value comes back unchanged.
      bool removeQuotes = value.Length >= 2 && value[0] == csv.QChar &&
                          value[value.Length - 1] == csv.QChar;

      string result;

      if( removeQuotes )
      {
        value = value.Substring( 1, value.Length - 2 );

        result = value.Replace( strEscChar, csv.QChar.ToString() );

        if( !csv.Unquote )
        {
          result = string.Format( "{0}{1}{2}", csv.QChar, result, csv.QChar );
        }
      }
      else
      {
        result = value;
      }

      return result;
    }

    public string Build(string[] array)
    {
      StringBuilder sb = new StringBuilder();

      foreach( string val in array )
      {
        sb.Append( EncodeValue( val ) );
        sb.Append( csv.Separator );
      }

      if( sb.Length > 0 && sb[sb.Length - 1] == csv.Separator )
      {
        sb.Remove( sb.Length - 1, 1 );
      }

      return sb.ToString();
    }

    public string EncodeValue(string text)
    {
      text = text ?? string.Empty;
      string result;
      string strEscChar = string.Format("{0}{1}", csv.EscChar, csv.QChar);

      if (csv.UseQuote)
      {
          // With the defaults, say "hi" becomes "say ""hi"""; an empty value gets no quotes.
          string val = text.Replace(csv.QChar.ToString(), strEscChar);

          if (string.IsNullOrEmpty(val))
          {
              result = val;
          }
          else
          {
              result = string.Format("{0}{1}{2}", csv.QChar, val, csv.QChar);
          }
      }
      else
      {
          result = text;
      }

      return result;
    }
  }
}
