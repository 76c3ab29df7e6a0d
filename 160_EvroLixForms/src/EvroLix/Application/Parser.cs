/*
 * Parses formula text into a flat list of records appended to formula.Records: function names,
 * argument and call-end markers, quoted text, resolved objects and property names. The public
 * entry points start ParseExpression at index 1. ParseExpression recognises function calls and
 * dotted paths and hands operands to ParseAtomicExpression, which hands object paths to
 * ParseObjectProperty, while ParseFunction counts arguments. Every step advances one shared ref
 * position and returns false on failure after storing a reason in _error. The entry point then
 * clears the records and posts a message through the connection. The external format uses ';' and
 * serialized object IDs, while the localized one resolves names through namespaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaNor.Common;
using QuateTo.Tools;

namespace EvroLix.Application
{
  internal class Parser
  {
    #region Error Codes

    /// <summary>
    /// Reason for the latest failure, stored in _error by whichever step fails first and turned
    /// into text by GetErrorInfo.
    /// </summary>
    protected enum ErrorCode
    {
      Success = 0,
      SyntaxError,
      ObjectNotFound,
      NamespaceNotFound,
      InvalidObjectUniqueName,
      FunctionNotExist
    }

    /// <summary>
    /// Maps a failure reason to the sentence appended to the generic error message; Success has no
    /// case and keeps the initial value.
    /// </summary>
    private static string GetErrorInfo( ErrorCode error )
    {
      string result = string.Empty;
      switch( error )
      {
        case ErrorCode.SyntaxError:
          result = "There is a syntax error in the formula.";
          break;

        case ErrorCode.ObjectNotFound:
          result = "The referenced object cannot be found.";
          break;

        case ErrorCode.NamespaceNotFound:
          result = "The referenced object namespace cannot be found.";
          break;

        case ErrorCode.InvalidObjectUniqueName:
          result = "Object unique name cannot be deciphered.";
          break;

        case ErrorCode.FunctionNotExist:
          result = "Function is not supported.";
          break;
      }
      return result;
    }

    #endregion

    #region Private Variables

    /// <summary>
    /// Supplies the project that object lookups search and, through Parent.MessageStack, the place
    /// where parse failures are reported.
    /// </summary>
    private IApplicationConnection _appConnection;
    /// <summary>
    /// Set by the innermost step that fails; callers that receive false pass it up unchanged, so
    /// the reported reason is the first one found. Only ParseLocalizedFormula resets it to Success.
    /// </summary>
    private ErrorCode _error;

    #endregion

    #region Constructors

    public Parser( IApplicationConnection connection )
    {
      _appConnection = connection;
    }

    #endregion

    #region Parser Utility Functions

    /// <summary>
    /// Shared by the scanners: Start and Operator expect an operand, and Expression means a
    /// complete operand was read. Identifier and Function are used only by ParseExpression.
    /// </summary>
    enum State
    {
      Start,
      Identifier,
      Function,
      Expression,
      Operator
    }

    /// <summary>
    /// Accepts ASCII letters and underscore only, so other Unicode letters cannot start an
    /// identifier.
    /// </summary>
    private static bool IsLetter( char ch )
    {
      return ( ( ch >= 'A' && ch <= 'Z' ) || ( ch >= 'a' && ch <= 'z' ) || ( ch == '_' ) );
    }

    private static bool IsLetterOrDigit( char ch )
    {
      return ( ( ch >= 'A' && ch <= 'Z' ) || ( ch >= 'a' && ch <= 'z' ) || ch == '_' || ( ch >= '0' && ch <= '9' ) );
    }

    /// <summary>
    /// Characters that legally end an identifier, besides whitespace and the list separator.
    /// </summary>
    private static bool IsDelimiter( char ch )
    {
      return ( ch == '(' || ch == ')' || ch == '&' || ch == '.' );
    }

    /// <summary>
    /// The persisted form always uses ';', while the localized form uses Formula.ListSeparatorChar,
    /// so the same text can split differently in the two modes.
    /// </summary>
    private static bool IsListSeparator( char ch, bool externalFormat )
    {
      char listSeparator = externalFormat ? ';' : Formula.ListSeparatorChar;
      return ( ch == listSeparator );
    }

    /// <summary>
    /// Takes the index just after an opening quote and returns the index of the closing quote, or
    /// -1 when there is none. A doubled quote counts as an escaped quote: for "ab""c"x with
    /// startPos 1, the quote at 3 is followed by another at 4, so the scan resumes at 5, finds the
    /// quote at 6, sees x and returns 6. The doubled quotes stay undecoded in the text the caller
    /// extracts.
    /// </summary>
    private static int ReadQuotedString( string formulaString, int startPos )
    {
      bool endQuoteFound = false;

      int pos = startPos;
      int endPos = -1;

      while( pos < formulaString.Length )
      {
        // A quote was just seen, and the next character decides whether it closed the string or
        // began an escaped pair.
        if( endQuoteFound )
        {
          // End quote found
          if( formulaString[pos] != '"' )
          {
            // Next character is not quote
            // Previous quote is end quote character
            break;
          }
          // Next character is quote
          // Previous quote is not end quote character
          endQuoteFound = false;
          pos++;
        }
        else
        {
          endPos = formulaString.IndexOf( '"', pos );
          // IndexOf gives -1 when no quote remains, which is below pos and ends the scan with
          // endQuoteFound false.
          if( endPos < pos )
          {
            // End quote is not found
            break;
          }
          endQuoteFound = true;
          pos = endPos + 1;
        }
      }

      // Also reached when the closing quote is the last character: the loop then ends with
      // endQuoteFound still true and endPos is returned.
      if( !endQuoteFound )
      {
        return -1;
      }

      return endPos;
    }

    /// <summary>
    /// Returns the index just past an identifier starting at startPos, or -1. The first character
    /// must be a letter or underscore, and the rest letters, digits or underscores. The identifier
    /// may end at the end of the text, at whitespace, at a delimiter or at the list separator; any
    /// other character rejects it. For example, Obj1.Name from 0 gives 4, while Obj+ gives -1.
    /// </summary>
    private static int ReadIdentifier( string formulaString, int startPos, bool externalFormat )
    {
      bool identifierValid = false;

      int pos = startPos;
      for( ; pos < formulaString.Length; pos++ )
      {
        char ch = formulaString[pos];
        if( pos == startPos )
        {
          if( !IsLetter( ch ) )
          {
            break;
          }
          identifierValid = true;
        }
        else
        {
          if( !IsLetterOrDigit( ch ) )
          {
            if( char.IsWhiteSpace( ch ) || IsDelimiter( ch ) || IsListSeparator( ch, externalFormat ) )
            {
              break;
            }
            else
            {
              identifierValid = false;
              break;
            }
          }
        }
      }

      if( !identifierValid )
      {
        return -1;
      }

      return pos;
    }

    #endregion

    #region Parser Implementation

    /// <summary>
    /// Reads an object reference followed by dot-separated names, adds one object record and one
    /// property record per remaining name, and moves pos past the path. In external format the
    /// object comes from a serialized ID at pos; otherwise the first names are resolved through
    /// namespaces.
    /// </summary>
    private bool ParseObjectProperty( string formulaString, ref int pos, Formula formula, bool externalFormat )
    {
      int propertyStartPos = pos;
      int propertyEndPos = pos;

      bool delimiterExpected = false;

      List<PropertyParseHelper> properties = new List<PropertyParseHelper>();

      if( externalFormat )
      {
        ContextObjectID objectID = null;
        string objectIDString = formulaString.Substring( pos );

        try
        {
          // Parse reports through propertyEndPos how far into the substring the ID reached; an
          // ArgumentException means the text is not a valid ID.
          objectID = ContextObjectID.Parse( objectIDString, out propertyEndPos );
        }
        catch( ArgumentException )
        {
          _error = ErrorCode.InvalidObjectUniqueName;
          return false;
        }

        string objectIDSubstring = objectIDString.Remove( propertyEndPos );
        // Converts the offset within the substring to an index in the full formula, so scanning
        // continues right after the ID.
        propertyEndPos += pos;
        // After the ID only a dot may continue the path; any other character ends the reference.
        delimiterExpected = true;

        IContextObject contextObject = objectID.FindContextObject( _appConnection.Project, formula.Context );
        formula.Records.Add( new ObjectFormulaRecord( pos, objectIDSubstring, contextObject, objectID ) );
      }

      // Alternates between expecting a dot and expecting a name, skipping whitespace. A non-dot
      // character where a dot is expected ends the path without error.
      while( propertyEndPos < formulaString.Length )
      {
        char ch = formulaString[propertyEndPos];

        if( char.IsWhiteSpace( ch ) )
        {
          propertyEndPos++;
          continue;
        }

        if( delimiterExpected )
        {
          // Read delimiter
          if( ch != '.' )
          {
            break;
          }

          // The next name's start is placed right after the dot, so whitespace before the name
          // falls inside the substring and is removed by Trim below.
          propertyStartPos = propertyEndPos + 1;
          delimiterExpected = false;
          propertyEndPos++;
        }
        else
        {
          // Read next property
          int nextPropertyEndPos = ReadIdentifier( formulaString, propertyEndPos, externalFormat );
          // ReadIdentifier gives -1 on failure, which fails this test, so a dot without a valid
          // name after it is a syntax error.
          if( nextPropertyEndPos > propertyEndPos )
          {
            propertyEndPos = nextPropertyEndPos;
            string propertyName = formulaString.Substring( propertyStartPos, propertyEndPos - propertyStartPos ).Trim();
            properties.Add( new PropertyParseHelper( propertyStartPos, propertyName ) );
            delimiterExpected = true;
            continue;
          }
          else
          {
            // No more properties expected
            _error = ErrorCode.SyntaxError;
            return false;
          }
        }
      }

      int i = 0;

      if( !externalFormat )
      {
        // Check whether the first element in properties list
        // refers to a namespace, and if it is then ignore it during object search

        if( properties.Count < 1 )
        {
          _error = ErrorCode.SyntaxError;
          return false;
        }

        ContextObjectNamespace objNamespace = ContextObjectNamespaces.GetNamespace( properties[0].Property );
        if( objNamespace != null )
        {
          i++;
          // A namespace name moves the object name to the second place, so a path made of a
          // namespace alone is rejected.
          if( i >= properties.Count )
          {
            _error = ErrorCode.SyntaxError;
            return false;
          }
        }

        IContextObject obj = null;

        if( objNamespace == null )
        {
          // If object namespace is not specified, search for object in all valid object namespaces
          foreach( ContextObjectNamespace n in ContextObjectNamespaces.Namespaces )
          {
            if( n.Type != ContextObjectNamespaceType.External )
            {
              IContextObject o = n.Find( _appConnection.Project, properties[i].Property, formula.Context );
              if( o != null )
              {
                if( obj == null )
                {
                  obj = o;
                }
                else
                {
                  // A second match makes the name ambiguous; clearing obj turns it into
                  // ObjectNotFound below.
                  obj = null;
                  break;
                }
              }
            }
          }
        }
        else
        {
          obj = objNamespace.Find( _appConnection.Project, properties[i].Property, formula.Context );
        }

        if( obj == null )
        {
          _error = ErrorCode.ObjectNotFound;
          return false;
        }

        i++;
        // Localized object records carry no text or ID, only the resolved object and the position
        // where the path began.
        formula.Records.Add( new ObjectFormulaRecord( pos, null, obj, null ) );
      }

      // Names after the object become property records in order; in external format that is every
      // name read.
      while( i < properties.Count )
      {
        PropertyParseHelper h = properties[i];
        i++;
        formula.Records.Add( new IdentifierFormulaRecord( FormulaRecordType.Property, h.Pos, h.Property ) );
      }

      // Trailing whitespace has already been consumed, so pos lands on the character that ended
      // the path or at the end of the text.
      pos = propertyEndPos;
      return true;
    }

    /// <summary>
    /// Reads one operand, either quoted text or an object path, joined by &amp; only when
    /// allowConcatenation is true. It stops without consuming at the list separator or ')', and
    /// also at &amp; when concatenation is off, leaving those to the caller. It succeeds only if it
    /// ended just after an operand, so empty input or a trailing &amp; fails.
    /// </summary>
    private bool ParseAtomicExpression( string formulaString, ref int pos, Formula formula, bool externalFormat, bool allowConcatenation )
    {
      State state = State.Start;
      bool error = false;

      while( pos < formulaString.Length )
      {
        char ch = formulaString[pos];

        // Skip white-spaces
        if( char.IsWhiteSpace( ch ) )
        {
          pos++;
          continue;
        }

        if( ch == '"' )
        {
          // Text is accepted only where an operand is expected; two operands in a row are a syntax
          // error.
          if( state == State.Start || state == State.Operator )
          {
            pos++;
            int closingQuotePos = ReadQuotedString( formulaString, pos );
            if( closingQuotePos >= pos )
            {
              string s = formulaString.Substring( pos, closingQuotePos - pos );
              // The record position is the first character inside the quotes.
              formula.Records.Add( new TextFormulaRecord( pos, s ) );
              pos = closingQuotePos + 1;
              state = State.Expression;
            }
            else
            {
              // An unterminated string consumes the rest of the formula.
              pos = formulaString.Length;
              error = true;
              _error = ErrorCode.SyntaxError;
              break;
            }
          }
          else
          {
            error = true;
            _error = ErrorCode.SyntaxError;
            break;
          }
        }
        else if( ch == '&' )
        {
          // With concatenation off, & is left for ParseExpression, which handles it after this
          // call returns.
          if( !allowConcatenation )
          {
            break;
          }
          else if( state == State.Expression )
          {
            pos++;
            state = State.Operator;
          }
          else
          {
            error = true;
            _error = ErrorCode.SyntaxError;
            break;
          }
        }
        else if( IsListSeparator( ch, externalFormat ) || ch == ')' )
        {
          break;
        }
        else if( state == State.Start || state == State.Operator )
        {
          bool result = ParseObjectProperty( formulaString, ref pos, formula, externalFormat );
          if( !result )
          {
            error = true;
            break;
          }
          state = State.Expression;
        }
        else
        {
          error = true;
          _error = ErrorCode.SyntaxError;
          break;
        }
      }

      if( !error && state != State.Expression )
      {
        error = true;
        _error = ErrorCode.SyntaxError;
      }

      return !error;
    }

    /// <summary>
    /// Matches the function name case-insensitively to get a fixed argument count: 2 for GETKEYS
    /// and 3 for the other four names. It then reads exactly that many operands separated by the
    /// list separator, each preceded by an Argument record. It stops right after the last argument
    /// and leaves ')' for ParseExpression. Too few arguments fail when ')' arrives instead of a
    /// separator, and extra ones fail there when a separator arrives instead of ')'.
    /// </summary>
    private bool ParseFunction( string functionName, string formulaString, ref int pos, Formula formula, bool externalFormat )
    {
      int argCount = 0;
      if( string.Compare( functionName, "GETKEYS", true ) == 0 )
      {
        argCount = 2;
      }
      else if( string.Compare( functionName, "GETPROPERTY", true ) == 0 ||
                string.Compare( functionName, "GETPROPERTIES", true ) == 0 ||
                string.Compare( functionName, "GETKEYVALUES", true ) == 0 ||
                string.Compare( functionName, "GETPROPERTYVALUES", true ) == 0 )
      {
        argCount = 3;
      }
      else
      {
        _error = ErrorCode.FunctionNotExist;
        return false;
      }

      bool error = false;
      State state = State.Start;

      while( pos < formulaString.Length )
      {
        char ch = formulaString[pos];

        // Skip white-spaces
        if( char.IsWhiteSpace( ch ) )
        {
          pos++;
          continue;
        }

        // This branch comes before the separator check, so a separator where an argument is
        // expected reaches ParseAtomicExpression, which fails on it.
        if( state == State.Start || state == State.Operator )
        {
          // The marker sits one character before the argument's first non-space character, which
          // is the '(' or separator when no whitespace follows it.
          formula.Records.Add( new DelimiterFormulaRecord( FormulaRecordType.Argument, pos - 1 ) );

          if( !ParseAtomicExpression( formulaString, ref pos, formula, externalFormat, true ) )
          {
            error = true;
            break;
          }

          state = State.Expression;
          argCount--;
          if( argCount == 0 )
          {
            break;
          }
        }
        else if( IsListSeparator( ch, externalFormat ) )
        {
          if( state == State.Expression )
          {
            pos++;
            state = State.Operator;
          }
          else
          {
            error = true;
            _error = ErrorCode.SyntaxError;
            break;
          }
        }
        else
        {
          error = true;
          _error = ErrorCode.SyntaxError;
          break;
        }
      }

      if( !error && state != State.Expression )
      {
        error = true;
        _error = ErrorCode.SyntaxError;
      }

      return !error;
    }

    /// <summary>
    /// Top-level scanner. In operand position it tries an identifier first: followed by '(' it
    /// becomes a function call, followed by '.' it is re-read from its start as an object path, and
    /// anything else is a syntax error. A bare name is therefore rejected here, although a single
    /// name can be an argument operand. Operands that do not start with an identifier, such as
    /// quoted text, go to ParseAtomicExpression with concatenation off, and &amp; between them is
    /// handled here.
    /// </summary>
    private bool ParseExpression( string formulaString, ref int pos, Formula formula, bool externalFormat )
    {
      bool error = false;

      State state = State.Start;

      int identifierStartPos = 0;
      int identifierLen = 0;

      while( pos < formulaString.Length )
      {
        char ch = formulaString[pos];

        // Skip white-spaces
        if( char.IsWhiteSpace( ch ) )
        {
          pos++;
          continue;
        }

        if( state == State.Start || state == State.Operator )
        {
          identifierStartPos = pos;
          identifierLen = 0;
          int idEndPos = ReadIdentifier( formulaString, pos, externalFormat );
          if( idEndPos > pos )
          {
            identifierStartPos = pos;
            identifierLen = idEndPos - pos;
            pos = idEndPos;
            state = State.Identifier;
          }
          else
          {
            if( !ParseAtomicExpression( formulaString, ref pos, formula, externalFormat, false ) )
            {
              error = true;
              break;
            }
            state = State.Expression;
          }
        }
        else if( state == State.Identifier )
        {
          if( ch == '(' )
          {
            string funcName = formulaString.Substring( identifierStartPos, identifierLen );
            // The Function record comes before its arguments. For GETKEYS with arguments A.B and
            // "x", where A names an object, the records are Function, Argument, Object, Property
            // B, Argument, Text x, FunctionExec.
            formula.Records.Add( new IdentifierFormulaRecord( FormulaRecordType.Function, identifierStartPos, funcName ) );
            pos++;

            if( !ParseFunction( funcName, formulaString, ref pos, formula, externalFormat ) )
            {
              error = true;
              break;
            }

            state = State.Function;
            continue;
          }
          else if( ch == '.' )
          {
            // Rewinding lets ParseObjectProperty see the whole path including the first name, so
            // namespace and object resolution start from it.
            pos = identifierStartPos;
            if( !ParseAtomicExpression( formulaString, ref pos, formula, externalFormat, false ) )
            {
              error = true;
              break;
            }
            state = State.Expression;
            continue;
          }

          error = true;
          _error = ErrorCode.SyntaxError;
          // pos is moved back so it points at the operand that failed.
          pos = identifierStartPos;
          break;
        }
        else if( state == State.Function )
        {
          // After a call only its closing ')' is valid; it is recorded as FunctionExec and makes
          // the call a finished operand.
          if( ch == ')' )
          {
            formula.Records.Add( new DelimiterFormulaRecord( FormulaRecordType.FunctionExec, pos ) );
            pos++;
            state = State.Expression;
            continue;
          }

          error = true;
          _error = ErrorCode.SyntaxError;
          break;
        }
        else if( ch == '&' )
        {
          if( state == State.Expression )
          {
            pos++;
            state = State.Operator;
          }
          else
          {
            error = true;
            _error = ErrorCode.SyntaxError;
            break;
          }
        }
        else
        {
          error = true;
          _error = ErrorCode.SyntaxError;
          break;
        }
      }

      // Ending in Identifier, Function or Operator state, or on empty input, counts as a syntax
      // error.
      if( !error && state != State.Expression )
      {
        error = true;
        _error = ErrorCode.SyntaxError;
      }

      return !error;
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Parses user-typed text, which must begin with '='. Null, empty or text without a leading '='
    /// returns false without touching the records or posting a message. Parsing starts after the
    /// '=' with the localized separator and namespace lookup.
    /// </summary>
    public bool ParseLocalizedFormula( string formulaString, Formula formula )
    {
      if( !string.IsNullOrEmpty( formulaString ) && formulaString[0] == '=' )
      {
        _error = ErrorCode.Success;

        int pos = 1; // Skip equal operator
        bool result = ParseExpression( formulaString, ref pos, formula, false );
        if( !result )
        {
          // Records from a failed parse are discarded so the formula never keeps a half-parsed
          // list.
          formula.Records.Clear();

          string errorString = "Formula is not correct.";
          if( _error != ErrorCode.Success )
          {
            // The reason follows the generic text, giving for example "Formula is not correct. The
            // referenced object cannot be found." for ObjectNotFound.
            string s = GetErrorInfo( _error );
            if( s != null )
            {
              errorString += " " + s;
            }
          }
          _appConnection.Parent.MessageStack.Add( errorString );

          return false;
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Parses the stored form: the first character is skipped without being checked, ';' separates
    /// arguments, and objects are read from serialized IDs. A failure clears the records and posts
    /// a message in the same way as ParseLocalizedFormula.
    /// </summary>
    public bool ParsePersistentFormula( string formulaString, Formula formula )
    {
      int pos = 1;
      bool result = ParseExpression( formulaString, ref pos, formula, true );
      if( !result )
      {
        formula.Records.Clear();

        string errorString = "Formula is not correct.";
        if( _error != ErrorCode.Success )
        {
          string s = GetErrorInfo( _error );
          if( s != null )
          {
            errorString += " " + s;
          }
        }
        _appConnection.Parent.MessageStack.Add( errorString );

        return false;
      }
      return true;
    }

    #endregion
  }
}
