namespace Dorveren.Reporting.ExpressionParser
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;

	/// <summary>
    /// Represents a cell reference element as used in Excel formulas.
    /// </summary>
    public class ExcelCellReference
    {
		/// <summary>
		/// Column number, 1-based: A is 1, Z is 26, AA is 27. It stays 0 when parsing stops before
		/// any letter is read.
		/// </summary>
		private int     _row;
        private int     _column;
        private bool    _colAbsolute;
        private bool    _rowAbsolute;
        private bool    _valid;
		/// <summary>
		/// Text before the first '!' in the parsed string, or null when the reference names no
		/// sheet. It is written back in front of every reference that ToString and EnumerateRange
		/// produce.
		/// </summary>
		private string	_sheetReference;
        
		/// <summary>
        /// Initializes a new instance of the <see cref="ExcelCellReference"/> class that is a representation
        /// of the excel cell reference passed in.
        /// </summary>
        /// <param name="cellRef">
        /// A string giving a reference to an excel cell, like "C3" or "AC105".
        /// </param>
        public ExcelCellReference(string cellRef)
        {
			// Set before parsing, so any early return in ParseCellReference leaves the reference
			// invalid.
			_valid	= false;
			ParseCellReference(cellRef);
        }

        /// <summary>
        /// Gets a value indicating whether this cell reference instance references a valid cell.
        /// </summary>
        /// <returns>
        /// True if the passed in string is a valid excel cell reference, False otherwise.
        /// </returns>
        public bool IsValid()
        {
			return _valid;
        }

        /// <summary>
        /// Gets the string representation of this cell reference.
        /// </summary>
        /// <returns>
        /// The textual representation of this cell reference.
        /// </returns>
        public override string ToString()
        {
            if (_valid)
			{
				// Rebuilt from the parsed parts, so lowercase input comes back uppercase and
				// surrounding whitespace is dropped.
				return MakeReferenceString(_sheetReference, _colAbsolute, _column, _rowAbsolute, _row);
			}

			// Invalid references give null rather than the original text.
			return null;
        }

		/// <summary>
        /// Creates a string that includes a comma-separated list of all cell references in a range defined by
        /// this reference and the new one passed in.
        /// </summary>
        /// <param name="endRef">
        /// The ending excel cell reference.
        /// </param>
        /// <param name="paramSeparator">
        /// The character that separates parameters in the output string.
        /// </param>
        /// <returns>
        /// Comma-separated textual representation of all cell references for the range defined by the start and end
        /// references.
        /// </returns>
        public string EnumerateRange(ExcelCellReference endRef, char paramSeparator)
        {
            StringBuilder retVal = new StringBuilder();
            // The sheet and the absolute markers of this start reference are used for every
            // generated cell; those of endRef are ignored. If endRef lies left of or above the
            // start, a loop runs zero times and the result is empty.
            for (int x = _column; x <= endRef._column; x++)
            {   
                // Rows vary fastest. For example, B2 to C3 gives B2,B3,C2,C3.
                for (int y = _row; y <= endRef._row; y++)
                {   
                    // The separator goes only between items, so a single-cell range such as A1:A1
                    // gives "A1" with no separator.
                    if (retVal.Length > 0)
                    {   
                        retVal.Append(paramSeparator);
                    }
                    retVal.Append(MakeReferenceString(_sheetReference, _colAbsolute, x, _rowAbsolute, y));
                }
            }

            return retVal.ToString();
        }

		/// <summary>
		/// Takes the values passed in to form a Excel cell reference string.
		/// </summary>
		/// <param name="colAbsolute">
		/// True if the column part of the reference is an absolute value, False if it's a relative one.
		/// </param>
		/// <param name="column">
		/// The column portion of the reference. For example, in A1, A is 1, Z is 26, AA is 27, etc.
		/// </param>
		/// <param name="rowAbsolute">
		/// True if the row part of the reference is an absolute value, False if it's a relative one.
		/// </param>
		/// <param name="row">
		/// The row portion of the reference. For example, in A1, the 1.
		/// </param>
		/// <returns>
		/// Cell reference ready for use in Excel.
		/// </returns>
		private string MakeReferenceString(string sheetReference, bool colAbsolute, int column, bool rowAbsolute, int row)
		{
            StringBuilder sb = new StringBuilder();
            
			// A sheet name is written with its '!' only when it is non-empty.
			if ((sheetReference != null) && (sheetReference != string.Empty))
			{
				sb.Append(sheetReference);
				sb.Append('!');
			}
			if (colAbsolute)
			{
				sb.Append('$');
			}
			
			sb.Append(IntToLetters(column));
			
			if (rowAbsolute)
			{
				sb.Append('$');
			}
			
			// The row is written with no leading zeros.
			sb.Append(row.ToString());
			
			return sb.ToString();
		}
		
		/// <summary>
		/// Converts from an Excel column number to the letters used.
		/// </summary>
		/// <param name="numericValue">
		/// The column number to convert.
		/// </param>
		/// <returns>
		/// The textual representation of the column number, for example, given 1, the method returns
		/// 'A'; given 26, the method returns 'Z'; given 27 the method returns 'AA', etc.
		/// </returns>
		private string IntToLetters(int numericValue)
		{
			// Columns above 256 give an empty string, so the reference becomes just the row, with
			// any '$' markers. Zero or negative columns are not checked and index outside the
			// letter table.
			if (numericValue > 256)
			{
				return string.Empty;
			}
			else if (numericValue > 26)
			{
				// Two-letter form: first letter = (n-1)/26 - 1, second = (n-1) % 26. For 28:
				// (27/26)-1 = 0 gives 'A' and 27 % 26 = 1 gives 'B', so "AB". For 256: 255/26-1 =
				// 8 gives 'I' and 255 % 26 = 21 gives 'V', so "IV".
				string doubleLetter = 
				("ABCDEFGHIJKLMNOPQRSTUVWXYZ"[((numericValue-1)/26)-1]).ToString() + 
				("ABCDEFGHIJKLMNOPQRSTUVWXYZ"[(numericValue-1) % 26]).ToString();

				return doubleLetter;
			}
			else 
			{
                // The one-letter form covers columns 1 to 26.
                return ("ABCDEFGHIJKLMNOPQRSTUVWXYZ"[numericValue-1]).ToString();
			}
		}
		
		/// <summary>
		/// Initializes the Column, Row, ColumnAbsolute, and RowAbsolute properties of this object by
		/// parsing the cell reference provided.
		/// </summary>
		/// <param name="cellRef">
		/// String representation of an excel cell reference.
		/// </param>
		private void ParseCellReference(string cellRef)
		{
			// Letter values are counted from 'A', so 'A' maps to 1.
			const char addressStartMarker = 'A';

			// Initialize the parse machine.
			this._column		= 0;
			this._row			= 0;

			// A null or empty input leaves the reference invalid. A string that is only whitespace
			// trims to empty, skips the loop and is marked valid with column and row 0.
			if ((null == cellRef) || (0 == cellRef.Length))
			{
				return;
			}

			// The states run in order: optional '$', one or two column letters, optional '$', then
			// up to five row digits. Any character that does not fit returns at once and leaves
			// the reference invalid.
			ParseState	parseState  = ParseState.ColAbs;
			int			rowDigitCount = 0;

			// Trim whitespace from each end of the string.
			cellRef = cellRef.Trim();
			
			// See if we have a sheet reference on this reference.
			int sheetDivide = cellRef.IndexOf('!');
			
			// A '!' at position 0 is not taken as a sheet divider; parsing then starts at that
			// '!', which fails the column check.
			if (sheetDivide > 0)
			{
				this._sheetReference = cellRef.Substring(0, sheetDivide);
				sheetDivide++;
			}
			else
			{
				this._sheetReference = null;
				// With no sheet part, parsing starts at the beginning of the trimmed string.
				sheetDivide = 0;
			}
			
			for (int i = sheetDivide; i < cellRef.Length; i++)
			{
				// Upper-casing here makes "c3" and "C3" parse the same.
				char currChar = char.ToUpper(cellRef[i]);

                switch (parseState)
				{
				    case ParseState.ColAbs:
                        if ('$' == currChar)
                        {   
                            this._colAbsolute   = true;
                            parseState          = ParseState.ColValStart;
                        }
                        else if (char.IsUpper(currChar))
                        {   
                            this._colAbsolute   = false;
                            // The absolute flag is set in both branches because it is never reset
                            // between parses.
                            this._column        = currChar - addressStartMarker + 1;
                            parseState			= ParseState.InColVal;
                        }
                        else
                        {
                            return;
                        }
                        break;

				    case ParseState.ColValStart:
                        if (char.IsUpper(currChar))
                        {
                            this._column	= currChar - addressStartMarker + 1;
                            parseState		= ParseState.InColVal;
                        }
                        else
                        {
                            return;
                        }
                        break;

				    case ParseState.InColVal:
                        if ('$' == currChar)
                        {
                            this._rowAbsolute	= true;
                            parseState			= ParseState.RowValStart;
                        }
                        else if (char.IsUpper(currChar))
                        {
                            // A second letter ends the column, so at most two letters are
                            // accepted: "AC" gives 1*26+3 = 29.
                            this._column        = this._column*26 + currChar - addressStartMarker + 1;
                            parseState			= ParseState.RowAbs;
                        }
                        else if (char.IsDigit(currChar))
                        {
                            this._rowAbsolute   = false;
                            // The first digit can come straight after one letter, as in "C3".
                            this._row		    = currChar - '0';
                            rowDigitCount++;
                            parseState		    = ParseState.InRowVal;
                        }
                        else
                        {
                            return;
                        }

                        break;

				    case ParseState.RowAbs:
                        if ('$' == currChar)
                        {
                            this._rowAbsolute	= true;
                            parseState			= ParseState.RowValStart;
                        }
                        else if (char.IsDigit(currChar))
                        {
                            this._rowAbsolute   = false;
                            this._row		    = currChar - '0';
                            rowDigitCount++;
                            parseState		    = ParseState.InRowVal;
                        }
                        else
                        {
                            return;
                        }
                        break;

				    case ParseState.RowValStart:
                        if (char.IsDigit(currChar))
                        {
                            this._row		= currChar - '0';
                            rowDigitCount++;
                            parseState		= ParseState.InRowVal;
                        }
                        else
                        {
                            return;
                        }
                        break;

				    case ParseState.InRowVal:
                        if (char.IsDigit(currChar))
                        {
                            // Rows are limited to five digits, so the largest row is 99999; a
                            // sixth digit makes the reference invalid.
                            if (5 == rowDigitCount)
                            {
                                return;
                            }

                            this._row = this._row*10 + (currChar - '0');
                            rowDigitCount++;
                        }
                        else
                        {
                            return;
                        }
                        break;
				}
			}

            // Reached whenever the loop runs to the end, even when no row digits were read. "A",
            // "$B" and "A$" are therefore marked valid with row 0.
            this._valid = true;
		}

		private enum ParseState
		{
			ColAbs,				// Start of the cell reference, looking for the column absolute marker.
			ColValStart,		// The column status is indeterminate, the next character should be the first 
								// character of the numeric value.
			InColVal,			// In the column value portion of the reference.
			RowAbs,				// End of the column value, looking for the row absolute marker.
			RowValStart,		// The row status is indeterminate, the next character should be the first 
								// character of the numeric value.
			InRowVal			// In the row value portion of the reference.
		}
    	}

    /// <summary>
    /// This class provides Excel-type parsing to expressions.
    /// </summary>
	/// <remarks>
	/// The major points of this class are shown below:
	/// 
	/// -  All of the MDX-specific parsing code is removed (e.g., reference parsing)
	/// 
	/// -  Cleanup of the incoming string for Excel-style user strings
	/// 
	/// -  New operators AND, OR and NOT have been added - internally the operators are Multipy and Plus, and Unary not
	/// 
	/// -  The ParseBase class is more allocating tokens and operators than the MDX-specific version, so this class
	///    does the same thing. Note that tokens may be '.' or ':' -- this isn't converted to a reference string as the
	///    MDX version of this class, since excel cell references have a clearer definition than MDX names.
	/// 
	/// -  The parameter separator char may be a comma or semi-colon, but doesn't have to be right now. However,
	///    when this class generates intermediate parameters for IF functions it uses the parameter separator
	///    char to do so.
    /// 
	/// -  One major improvement is the optimization for sum operators used for updating projects. When
	///    there is only <see cref="ExpressionOperator">ExpressionOperators</see> in the expression and not
	///    other operations like multiplication or function calls, a string like "=2+4+6-8+11+5" would
	///    result in multiple expression objects to be generated that could not be optimized using
	///    the standard optimization function on each individual operator. This implementation uses a sum
	///    operator for each collection of plus and minus operators that work on each other present in the expression.
	/// </remarks>
    public class ParseExcel : ParseBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParseExcel"/> class.
        /// </summary>
        /// <param name="currentDimension">The reference dimension for the parser.</param>
        /// <param name="currentMember">The reference member of the dimension that the parser is working with.</param>
        public ParseExcel(string currentDimension, string currentMember)
        {
            // Remember the reference dimension and member.
            this._currentDimension	= currentDimension;
            // The dimension and member are stored on the base class; this class does not read
            // them.
            this._currentMember		= currentMember;

            // Set up the number of operators we know about.
            this._operatorMapSize       = 20;

            // Build up the hashtable of keyword keys so the parser can operate.
            this._operatorMap			= new Hashtable(Convert.ToInt32(this._operatorMapSize * 1.33));
            // Both '.' and ':' map to RefSeparator. PreProcessTokens separately merges '.' tokens
            // into decimals and expands ':' ranges before these operators are used.
            this._operatorMap.Add("+", Expression.SupportedOperators.Plus);
            this._operatorMap.Add("-", Expression.SupportedOperators.Minus);
            this._operatorMap.Add("*", Expression.SupportedOperators.Multiply);
            this._operatorMap.Add("/", Expression.SupportedOperators.Divide);
            this._operatorMap.Add("(", Expression.SupportedOperators.LeftParen);
            this._operatorMap.Add(")", Expression.SupportedOperators.RightParen);
            this._operatorMap.Add("if", Expression.SupportedOperators.IfThenElse);
            this._operatorMap.Add("=", Expression.SupportedOperators.Equal);
            this._operatorMap.Add("<", Expression.SupportedOperators.LessThan);
            this._operatorMap.Add(">", Expression.SupportedOperators.GreaterThan);
            this._operatorMap.Add(">=", Expression.SupportedOperators.GreaterThanOrEqual);
            this._operatorMap.Add("<=", Expression.SupportedOperators.LessThanOrEqual);
            this._operatorMap.Add("<>", Expression.SupportedOperators.NotEqual);

            // Added for excel-type functionality:
            this._operatorMap.Add("not", Expression.SupportedOperators.UnaryNot);
            this._operatorMap.Add("and", Expression.SupportedOperators.And);
            this._operatorMap.Add("or", Expression.SupportedOperators.Or);
            this._operatorMap.Add(".", Expression.SupportedOperators.RefSeparator);
            this._operatorMap.Add(":", Expression.SupportedOperators.RefSeparator);
            this._operatorMap.Add("&", Expression.SupportedOperators.StringConcat);
            // "sum" is mapped so that AVG calls rewritten to SUM in PreProcessTokens still resolve
            // to an operator.
            this._operatorMap.Add("sum", Expression.SupportedOperators.Sum);

            // These characters open and close constants references (usually names).
            this.OpenReferenceQuoteChar = '[';
            this.CloseReferenceQuoteChar = ']';

            // These characters open and close a constant string.
            this.OpenStringQuoteChar		= '\"';
            this.CloseStringQuoteChar		= '\"';

            // Here we define the chars that can show up in valid MDX names, case insensitive.
            this.ValidNameChars	     = "$_.!";

            // Characters that can make up the primary operators in MDX, minus parameter separtor char,
            // decimal character and the comment chars (same for open and close).
            this.PrimaryOperartorChars		= "+-/*<>=():%^&.";

            // Characters for operatrs that take two or three chars to make up.  If an operator shows
            // up in the incoming string below that is not found in the operator map a compile error
            // will occur (for example, if you had == in the incoming string inside and if and the operator map
            // did not have a == entity a compile error would occur).
            this.FirstOfCompoundOperartorChars		= "<>=";
            // Every pair built from these two sets must have an entry in the operator map (">=",
            // "<=", "<>"); any other pairing found in input is a compile error.
            this.SecondOfCompoundOperartorChars		= ">=";
            this.ThirdOfCompoundOperartorChars		= "";

            // These strings define block comments (and are same for open and close).
            this.OpenBlockCommentCharacters		= "";
            this.CloseBlockCommentCharacters	= "";

            // Strings define the start for line comments (and are same for open and close).
            this.OpenLineCommentCharacters	= "";
            this.CloseLineCommentCharacters	= "";
            
            _functionTrackingStack = new Stack<SpecialFunctionInfo>();
        }

        /// <summary>
        /// Tracks one open parenthesis level inside an AVG call, with the number of parameter
        /// separators seen at that level.
        /// </summary>
        internal class SpecialFunctionInfo
        {
            internal SpecialFunctionTypes _type;
            internal int _paramCount;
            internal SpecialFunctionInfo(SpecialFunctionTypes type)
            {
                _paramCount = 0;
                _type = type;
            }
        }
        internal enum SpecialFunctionTypes
        {
            Undefined       = 0,
            AVG             = 1,
            /// <summary>
            /// Marks the parenthesis that directly follows an AVG keyword. Its closing paren
            /// receives the "/ count" tokens.
            /// </summary>
            AVGSumPart
        }
        Stack<SpecialFunctionInfo> _functionTrackingStack;
        /// <summary>
        /// The Plus or Minus operator IsOKForSum saw just before, used to decide whether the next
        /// one chains onto it. It is cleared at the start of each ConcatenatePlusMinus pass.
        /// </summary>
        private ExpressionElement _lastSummedOperator;

        /// <summary>
		/// Convert to uppercase, expand ranges of cells (C2:C4=>C2,C3,C4), merge constant values (123.4=>123 '.' 4),
        /// and convert non-SUM functions into SUM functions, while tracking how many parameters the functions
        /// had so that the results can be made into averaged functions for AVG and the like.
		/// </summary>
		/// <param name="tokens">The list of tokens to work on.</param>
        protected override void PreProcessTokens(System.Collections.Generic.List<string> tokens)
        {
            string token = string.Empty;
            for (int i = 0; i < tokens.Count; i++)
            {
                token = tokens[i];

                // AVG becomes SUM, and the pushed entry later adds "/ n" after the closing paren.
                // For example, AVG(A1,A2,A3) becomes SUM(A1,A2,A3)/3.
                if (0 == string.Compare(token, "AVG", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The AVG entry is pushed here, but the token loop only visits the else branch
                    // below for other tokens; HandleTokensInsideFunction sees the following "("
                    // there.
                    tokens.RemoveAt(i);
                    tokens.Insert(i, "SUM");
                    _functionTrackingStack.Push(new SpecialFunctionInfo(SpecialFunctionTypes.AVG));
                }
                else if ((1 == token.Length) && (token[0] == _decimalChar))
                {
                    // We might have a decimal value (i.e., 123.4232). Since Excel uses '.' as both a decimal
                    // indicator and a direct reference operator we have to handle this special case.
                    if ((i > 0) && IsNumber(tokens[i - 1]))
                    {
                        // We know that the last token is a decimal value.
                        token			= tokens[i - 1] + token;
                        // The decimal point is merged into the number before it; i steps back so
                        // the merged token sits at i for the check that follows.
                        tokens[i - 1]	= token;
                        tokens.RemoveAt(i);
                        i--;
                    }

                    // Runs after the optional backward merge, so "123" "." "4" ends as one token
                    // "123.4".
                    if (((i + 1) < tokens.Count) && IsNumber(tokens[i + 1]))
                    {
                        // We know that the next token is a decimal value too.
                        token			+= tokens[i + 1];
                        tokens[i]		= token;
                        tokens.RemoveAt(i + 1);
                    }
                }
                else
                {
                    // We might have a reference to a different sheet, which has a format like 'Sheet One'!A5. This is
                    // actually interpreted as a name in the expression parser, which begins with a quote (") char. This
                    // would usually not be a complete string token, but we need that to fully resolve the sheet reference.
                    if ((token[0] == '!') && (i > 0))
                    {
                        // The token before '!' holds a sheet name as a quoted string. Its first
                        // and last characters become single quotes and the '!' token is appended,
                        // as in "'Sheet One'!A5". The reference token that follows stays separate.
                        StringBuilder newToken = new StringBuilder(tokens[i - 1]);
                        newToken[0]				= '\'';
                        newToken[newToken.Length - 1]	= '\'';
                        newToken.Append(tokens[i]);       
            
                        token			= newToken.ToString();
                        tokens[i - 1]	= token;
                        tokens.RemoveAt(i);
                        i--;
                    }

                    // Range expansion runs before the function tracking, so a range inside AVG is
                    // tracked by its expanded tokens and separators.
                    HandlePossibleRangeExpansion(i, tokens);

                    if (_functionTrackingStack.Count > 0)	
                    {
                        // Tracking is only needed while an AVG is open; stray parentheses
                        // elsewhere do not touch the stack.
                        HandleTokensInsideFunction(i, tokens);
                    }
                }
            }
        }

        /// <summary>
        /// Handle the detection of tokens inside a function that we are tracking, and also track constraint
        /// values.
        /// </summary>
        /// <param name="tokenIndex">The index of the token in the token array.</param>
        /// <param name="tokens">The token array.</param>
        protected void HandleTokensInsideFunction(int tokenIndex, List<string> tokens)
        {
            SpecialFunctionInfo caller;
            string token = tokens[tokenIndex];
            if (token.CompareTo("(") == 0)
            {
                // We're starting a function inside of a function. Handle this by pushing a value
                // on the stack that is just undefined.
                caller = _functionTrackingStack.Peek();
                if (caller._type == SpecialFunctionTypes.AVG)
                {
                    _functionTrackingStack.Push(new SpecialFunctionInfo(SpecialFunctionTypes.AVGSumPart));
                }
                else
                {
                    _functionTrackingStack.Push(new SpecialFunctionInfo(SpecialFunctionTypes.Undefined));
                }
            }
            else if (token.CompareTo(this._parameterSepChar.ToString()) == 0)
            {
                // We have a parameter separator char, so increment the param count for the last parameter
                // - This occurs in nested functions as well in an Excel expression, and not just with the 
                // top level function.
                caller = _functionTrackingStack.Peek();
                caller._paramCount++;
            }
            else if (token.CompareTo(")") == 0)
            {
                // We might have the special case where we are leaving a paren for a function inside of the
                // AVG function, at this point we need to add an operator and a const value and pop the
                // stack.
                caller = _functionTrackingStack.Pop();
                if (caller._type == SpecialFunctionTypes.AVGSumPart)
                {
                    // We have to add the last parameter or we won't get the number of parameters
                    // correct since there might be only one parameter, which means the param
                    // separator char might not be present.
                    caller._paramCount++;
                    // The division is placed right after the closing paren, so it applies to the
                    // whole SUM. The two inserted tokens are visited later in the loop and are not
                    // cell references.
                    tokens.Insert(tokenIndex + 1, "/");
                    tokens.Insert(tokenIndex + 2, caller._paramCount.ToString());
                    // The second pop removes the AVG entry under the sum part, which closes the
                    // AVG.
                    _functionTrackingStack.Pop();
                }
            }
        }

        /// <summary>
        /// Expands pairs of tokens when the second token is a seperator ':' and the first token is a reference.
        /// </summary>
        /// <param name="tokenIndex">The index within tokens of the first token of a possible pair.</param>
        /// <param name="tokens">The token array.</param>
        protected void HandlePossibleRangeExpansion(int tokenIndex, List<string> tokens)
        {
            // See if the current token is an Excel cell reference.
            string			token	= tokens[tokenIndex];
            ExcelCellReference excelRef	= new ExcelCellReference(token);
			if (excelRef.IsValid())
			{
				// At least two tokens must follow, so a trailing "A1:" is left untouched.
				if ((tokenIndex + 2) < tokens.Count)
				{
					string	nextToken = tokens[tokenIndex + 1];
					if (":" == nextToken)
					{
						nextToken = tokens[tokenIndex + 2];
						ExcelCellReference	endExcelRef	= new ExcelCellReference(nextToken);
						if (!endExcelRef.IsValid())
						{
							// A ':' after a valid reference must be followed by another valid
							// reference; anything else throws here.
							throw new ArgumentOutOfRangeException("nextToken", nextToken, "Value must be a cell reference.");
						}
						else
						{
							// The expanded list is tokenized again, so the separators and each
							// cell come back as separate tokens.
							string newListText = excelRef.EnumerateRange(endExcelRef, this._parameterSepChar);
							List<string> newTokens = ParseIntoTokens(newListText);
							// Removes the start reference, the ':' and the end reference; each
							// removal shifts the next one into the same index.
							tokens.RemoveAt(tokenIndex);
							tokens.RemoveAt(tokenIndex);
							tokens.RemoveAt(tokenIndex);
							tokens.InsertRange(tokenIndex, newTokens);
						}
					}
				}
            }
        }
        
        /// <summary>
		/// Here we clean up any leading '=' or '+' in the text - sometimes a string like "=if(B3,2.33,5.707)" is passed in.
        /// </summary>
        /// <param name="inStr">Expression that needs to be cleaned up.</param>
        /// <returns>The cleaned up expression.</returns>
        protected override string CleanupString(string inStr)
        {
			inStr = inStr.Trim();
			
			// An empty or all-whitespace input makes inStr[0] throw an IndexOutOfRangeException.
			if ('=' == inStr[0])
			{
				inStr = inStr.Substring(1).TrimStart();
			}
			
			// Checked after '=', so "=+A1" becomes "A1"; a second '+' is kept.
			if ('+' == inStr[0])
			{
				inStr = inStr.Substring(1).TrimStart();
			}
			
			return inStr;
        }

		/// <summary>
		/// Enables Sum operators to be identified for <see cref="ExpressionOperator"/>s that are strictly sum or minus operators (ID values).
		/// </summary>
		/// <param name="rpnList">
		/// The expression operator list organized in reverse polish order (<see cref="ParseRPN"/>).
		/// </param>
		/// <returns>
		/// True if any operator elements were replaced by sum operators, false otherwise.
		/// </returns>
		/// <remarks>
		/// The basic idea is to detect sub-expressions inside an expression that are comprised only of <see cref="ExpressionOperator"/>s,
		/// and where the ID value is either Plus or Minus. These sub-expressions are replaced by a series of elements comprised with a
		/// Sum operator and terms for the previous sub-expression. There are two basic considerations - the first is that the sub-expression
		/// has to have at least 3 terms - for example, "x+y". The second concerns the sub-operator element's parameters. This code
		/// enables extracting a single value for the sum elements that it generates from these  sub-expression operators. So, the
		/// rules are:
		/// 1) If the operator to be replaced has a <see cref="Expression.SupportedOperators.Plus"/> as the ID, then the two child parameters
		///    generated by the <see cref="ParseRPN"/> class that are <see cref="ExpressionElement.ExpressionReference"/> types have
		///    to be unique so that the two contributions can be addded together.
		/// 2) If the operator has a <see cref="Expression.SupportedOperators.Minus"/>, then the left parameter must have the same constraints
		///    as the parent operator, and the second parameter must be an <see cref="ExpressionElement.ExpressionReference"/>. This ensures
		///    that the constraint values can be used to set the single parameter needed for the <see cref="Expression.SupportedOperators.Sum"/>
		///    operator added for the sub-expression.
		/// </remarks>
		protected override bool ConcatenatePlusMinus(List<ExpressionElement> rpnList)
		{
			// Consts that define soem offsets cpmonly used in the function (and defined for readibility).
			const int NothingToReplaceCount = 0;		// No stored values to replace.

			// Holds the indices of the operators collected for the current run, in list order. Its
			// size is the list length because a run can never hold more operators than that.
			int[] replaceImageTable = new int[rpnList.Count];
			bool setAChange = false;
			int replaceCount = NothingToReplaceCount;
			// Cleared so a chain from an earlier call does not join this pass.
			_lastSummedOperator = null;

			for (int i = 0; i < rpnList.Count; i++)
			{
				ExpressionElement element = rpnList[i];
				if (ExpressionElement.ElementTypes.Operator == element.Type)
				{
					// IsOKForSum also updates _lastSummedOperator, so it must be called exactly
					// once per operator, in list order.
					SumReplacementPossibilites possibility = IsOKForSum(element);
					if ((SumReplacementPossibilites.NotValid == possibility) || (SumReplacementPossibilites.Base == possibility) || (SumReplacementPossibilites.End == possibility))
					{
						if (NothingToReplaceCount < replaceCount)
						{
							// An End operator is the top of the open run and is replaced with it.
							if (SumReplacementPossibilites.End == possibility)
							{
								replaceImageTable[replaceCount] = i;
								replaceCount++;
							}

							// Means we have an operator that meets all of the criteria for replacing with a sum operator.
							// We'll skip back over the stored operators added to the sum operator, and the
							// element index must be decreased by the amount removed, since one skipped
							// element is the base.
							i -= ReplaceWithSum(rpnList, replaceImageTable, replaceCount);
							setAChange = true;
						}

						// Reset the operator count for the sub-expression.
						replaceCount = 0;
					}

					// A Base both closes any earlier run above and starts a new one. A Middle is
					// recorded only when it joins an open run.
					if ((SumReplacementPossibilites.Base == possibility) || ((SumReplacementPossibilites.Middle == possibility) && (NothingToReplaceCount < replaceCount)))
					{
						// Means we have enough stored to perform replacement of the object.
						replaceImageTable[replaceCount] = i;
						replaceCount++;
					}
				}
			}

			// if we have a Plus or a Minus operator at the end of an expression that needs replacing, need to handle this special case.
			if (NothingToReplaceCount < replaceCount)
			{
				// Means we have an operator that meets all of the criteria for replacing with a sum operator.
				ReplaceWithSum(rpnList, replaceImageTable, replaceCount);
				setAChange = true;
			}

			return setAChange;
		}

		/// <summary>
		/// Replaces the specified Plus and Minus operators with a sum operator that can stand in for the full sub-expression.
		/// </summary>
		/// <param name="rpnList">
		/// The list of expression operator objects organized in reverse polish notation (<see cref="ParseRPN"/>).
		/// </param>
		/// <param name="operatorsToReplace">
		/// The indices of the Plus and Minus operators to replace by a sum operator.
		/// </param>
		/// <param name="replaceCount">
		/// The number of operators to be replaced.
		/// </param>
		/// <returns>
		/// The number of replaced operators.
		/// </returns>
		private int ReplaceWithSum(List<ExpressionElement> rpnList, int[] operatorsToReplace, int replaceCount) 
		{
			// Define consts used in this function to define what certain values mean.
			const	int	ReplaceCountInit						= 0;	// Means the replacement count has not been incremented from zero.

			// Initialize state variables of the operator replacement function.
			int replacementCount = ReplaceCountInit;
			int totalRemoveCount = 0;
			int topIndex = 0;

			// Avoid replacing sometimes.
			if (0 >= replaceCount)
			{
				return 0;
			}

			// We have to build up the list of references that concern this sub-expression, in opposite order
			// of the operatorsToReplace table, or we lose our data.  We remove the elements backwards,
			// and we remove in the order that we can figure out where the operator will go (index could be
			// in the middle or end of the array).  If index will be going at the end we must
			// have the operators removed already, so we work opposite the way we want them in the resulting
			// sum operator.  We remember the operator objects, as they will be reused as the parent loses parameters.
            topIndex = operatorsToReplace[replaceCount - 1];
            // The last collected operator is the top of the run. Its constraints and source
            // variable name carry over to the Sum operator.
            ExpressionOperator firstOp		= (ExpressionOperator)rpnList[topIndex];
			object constMin					= firstOp.MinConstraint;
			object constMax					= firstOp.MaxConstraint;
			string variableName				= firstOp.SubExpressionSourceVariableName;

			for (topIndex = 0; topIndex < replaceCount; topIndex++)
			{
				// One stored parameter is for this case.
				replacementCount++;
				// Each earlier removal shifts later indices left, so the stored index is corrected
				// by the running total. Minus operators stay in place as UnaryMinus and do not add
				// to the total.
				totalRemoveCount += RemoveOperatorForSum(rpnList, operatorsToReplace[topIndex] - totalRemoveCount);
			}

			// Create new operator to take the place of the removed Plus and Minus operators for the sub-expression.
			ExpressionOperator sumOperator = new ExpressionOperator();
			this._expressionInitOperatorFunction.Invoke(sumOperator, Expression.SupportedOperators.Sum);
			// One more parameter than the operators replaced, since n binary operators join n+1
			// terms. "a+b+c" gives two operators and a Sum of three.
			sumOperator.ParameterCount = replacementCount + 1;
			sumOperator.MinConstraint = constMin;
			sumOperator.MaxConstraint = constMax;
			sumOperator.SubExpressionSourceVariableName = variableName;
            // We replace the operator, and since we removed one extra operator while pulling the references, have to decrease index one 
            // more. Now this is the position of the top reference, since we are displacing it to make room for the sum.
            topIndex = operatorsToReplace[replaceCount - 1] - totalRemoveCount + 1;
            rpnList.Insert(topIndex, sumOperator);

			// Return the element index decrease since we decreased the number of elements stored in the array without getting a new one.
			return totalRemoveCount - 1;
		}

		/// <summary>
		/// Enum defines valid results of the IsOKForSum function, indicating if the operator does not concern the entity/Eval problem,
		/// where it is the base element but all of it's parameters don't satisfy the requirements, if it's the end and can be replaced,
		/// if it is in the middle between Eval with constraints operators or unrelated operators, or isn't relevant to the discussion.
		/// </summary>
		internal enum SumReplacementPossibilites
		{
			NotValid,
			End,
			Middle,
			Base,
			Ignore
		}

		/// <summary>
		/// Determines if the parameter is a candidate for plus/minus cleanup.  To cleanup, the element has to be a <see cref="ExpressionOperator"/>,
		/// which has a Plus or Minus value for ID, and neither of its parameters may be undefined, a string constant, a reference constant,
		/// or (for the right parameter) another Plus or Minus operator.
		/// </summary>
		/// <param name="inputElement">
		/// The expression element to see if it is an operator with a ID of <see cref="Expression.SupportedOperators.Plus"/> or 
		/// <see cref="Expression.SupportedOperators.Minus"/>.
		/// </param>
		/// <returns>
		/// Ignore if the element is not a Plus or Minus operator, NotValid if its parameters do not allow a sum, otherwise End, Middle
		/// or Base depending on the element's place in the plus/minus sub-expression.
		/// </returns>
		private SumReplacementPossibilites IsOKForSum(ExpressionElement inputElement)
		{
			SumReplacementPossibilites retVal = SumReplacementPossibilites.Ignore;

			if (ExpressionElement.ElementTypes.Operator == inputElement.Type)
			{
				ExpressionOperator inputOperator = (ExpressionOperator)inputElement;
				if ((Expression.SupportedOperators.Plus == inputOperator.ID) || (Expression.SupportedOperators.Minus == inputOperator.ID))
				{
					// Check to see if the parameters of the operator satisfy our requirements.
					ExpressionElement leftParam = inputOperator.GetParameterObject(0);
					ExpressionElement rightParam = inputOperator.GetParameterObject(1);
                    
                    // Read before being overwritten, so each operator is compared with the one
                    // checked just before it.
                    ExpressionElement previousPlusMinus = _lastSummedOperator;
                    _lastSummedOperator = inputElement;

					switch(leftParam.Type)
					{
						case ExpressionElement.ElementTypes.Undefined:
						case ExpressionElement.ElementTypes.StringConstant:
						case ExpressionElement.ElementTypes.ReferenceConstant:
							retVal = SumReplacementPossibilites.NotValid;
							break;
						default:
							switch(rightParam.Type)
							{
								case ExpressionElement.ElementTypes.Undefined:
								case ExpressionElement.ElementTypes.StringConstant:
								case ExpressionElement.ElementTypes.ReferenceConstant:
									retVal = SumReplacementPossibilites.NotValid;
									break;
								// Any other kind of right parameter leaves retVal as Ignore, which
								// goes on to the classification below.
								case ExpressionElement.ElementTypes.Operator:
									inputOperator = (ExpressionOperator)rightParam;
									if ((Expression.SupportedOperators.Plus == inputOperator.ID) ||	
										(Expression.SupportedOperators.Minus == inputOperator.ID))
									{
										retVal = SumReplacementPossibilites.NotValid;
									}
									break;
							}

                            if (SumReplacementPossibilites.NotValid != retVal)
                            {
                                // The parameters of the operator allow it to take part in a sum.

                                // If the source name of the sub-expression for the last operator is not null, then
                                // the inputElement has to be a place that terminates the last sum expression, and is either
                                // a Plus operator whose left or right parameter is the left parameter of the last operator operated
                                // on, or is a minus operator whose left parameter is the left parameter of the last operated
                                // on operator.
                                ExpressionOperator lastOperator = (ExpressionOperator) inputElement;
                                // A non-null source variable name makes the operator End, whatever
                                // its parameters are.
                                if (null != lastOperator.SubExpressionSourceVariableName)
                                {
                                    retVal = SumReplacementPossibilites.End;
                                }
                                else if ((rightParam == previousPlusMinus) || (leftParam == previousPlusMinus))
                                {
                                    // Have to perform a check on the parameters of the expression to see if it is a base of the subexpression
                                    // or a middle joiner.
                                    retVal = SumReplacementPossibilites.Middle;
                                }
                                else
                                {
                                    retVal = SumReplacementPossibilites.Base;
                                }
                            }
                            break;
					}
				}
			}

            return retVal;
		}

		/// <summary>
		/// Removes the operator at the specified element.
		/// </summary>
		/// <param name="rpnList">
		/// The list of rpn elements (<see cref="ParseRPN"/> class) to perform the removal in.
		/// </param>
		/// <param name="index">
		/// The element to remove and pull parameters from, such that a <see cref="Expression.SupportedOperators.Sum"/> is left behind.
		/// </param>
		/// <returns>
		/// 1 if the element is removed from the array, 0 if it is changed into a <see cref="Expression.SupportedOperators.UnaryMinus"/>.
		/// </returns>
		private int RemoveOperatorForSum(List<ExpressionElement> rpnList, int index)
		{
			int returnValue = 0;
			ExpressionOperator removingEntity = (ExpressionOperator)rpnList[index];

			if (Expression.SupportedOperators.Minus == removingEntity.ID)
            {
				// handle special case - has to become a <see cref="Expression.SupportedOperators.UnaryMinus"/> when it's used
				// not on the end of the expression.
				this._expressionInitOperatorFunction.Invoke(removingEntity, Expression.SupportedOperators.UnaryMinus);
				ExpressionElement eraseElement = removingEntity.GetParameterObject(1);
				removingEntity.ClearParameterObjects();
				removingEntity.AddParameterObject(eraseElement);
				removingEntity.SubExpressionSourceVariableName = null;

				// The negative transform will be used to set the minimum constraint of the parent if there is no constraint to clear, or if
				// the minimum constraint is smaller on a relative term (range midpoint) basis, since the maximum will become the minimum during
				// the conversion.
				if (null != eraseElement.MaxConstraint)
				{
					// Negating flips the range: an operand of at most 10 means the negated value
					// is at least -10. The bound is only raised, never lowered.
					decimal negativeConst = -Convert.ToDecimal(eraseElement.MaxConstraint);
					if ((null == removingEntity.MinConstraint) || (negativeConst > Convert.ToDecimal(removingEntity.MinConstraint)))
					{
						removingEntity.MinConstraint = negativeConst;
					}

					// The operand's bound moves to the negated operator, so it is not applied
					// twice.
					eraseElement.MaxConstraint = null;
				}

				if (null != eraseElement.MinConstraint)
				{
					decimal negativeConst = -Convert.ToDecimal(eraseElement.MinConstraint);
					// An operand of at least 3 gives a negated value of at most -3; the existing
					// maximum is kept if it is already lower.
					if ((null == removingEntity.MaxConstraint) || (negativeConst < Convert.ToDecimal(removingEntity.MaxConstraint)))
					{
						removingEntity.MaxConstraint = negativeConst;
					}

					eraseElement.MinConstraint = null;
				}
            }
			else
			{
				// Remove the operator from the list - just a reference and a new operator to store will be added.
				rpnList.RemoveAt(index);
				returnValue = 1;
			}

			return returnValue;
		}

		/// <summary>
		/// Performs excel-specific pre-processing on expression before the tokens are parsed out in the main parse function.
		/// </summary>
		/// <param name="expression">
		/// The expression text prior to parsing into tokens.
		/// </param>
		protected override void PreProcessInputString(ref string expression)
        {
			// Prepare local variables.
			if ((null == expression) || (expression == string.Empty))
			{
				return;
			}

			StringBuilder expr			= null;
			int boundPos				= 0;
			bool noMoreSheets			= false;
			bool hasPotentials			= false;

			// Loop through the expression and process any quotes around referenced sheets.
			while (boundPos < expression.Length && !noMoreSheets)
			{
				int sheetPos	= expression.IndexOf('!', boundPos);
				
				// We need enough room for the char that looked like it might work, then !, then one more char
				// for this to be worthwhile.
				if ((sheetPos > 2) && ('\'' == expression[sheetPos - 1]))
				{
					// We have a sheet name - first, get up the expression string if it's not already 
					// been initialized.
					if (!hasPotentials)
					{
						hasPotentials	= true;
						expr			= new StringBuilder(expression);
					}
				
					// Now, convert the ' before the '!' to "
					expr[sheetPos - 1]	= '\"';
									
					// Let's find the matching quote on the other side of the name and convert that to ".
					int k				= sheetPos - 2;
					// The search reads the original string but writes to expr; the quotes in
					// between are never changed, so both give the same result.
					for (; k >= boundPos; k--)
					{
						// When we find the matching quote we do the thing.
						if ('\'' == expression[k])
						{
							expr[k]		= '\"';
							break;
						}
					}
					
					// If the search ran past the bound, no matching quote was found.
					if (k < boundPos)
					{
						throw new ArgumentException("No matching single quote found in sheet reference.");
					}
					
					// The next search starts after this '!', so an opening quote is never found in
					// text that was already handled.
					boundPos = sheetPos + 1;
				}
				else
				{
					noMoreSheets = true;
				}	
			}

			if (hasPotentials)
			{
				// The string is only replaced when at least one sheet quote was converted.
				expression		= expr.ToString();
			}
        }
    }
}
