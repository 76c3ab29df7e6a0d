using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Runtime.CompilerServices;

namespace Dorveren.Reporting.ExpressionParser {
   /// <summary>
   ///   The ParseBase object is the base object used for parsing user-supplied string expressions
   ///   into ExpressionElement tokens, which can be arranged to form an expression tree, convert the 
   ///   tree into another type of syntax, and be evaluated based on the target language or the user's
   ///   inputs.  This object is inherited by the main parser objects based on the syntax or application
   ///   that we're trying to resolve with the parser.
   /// </summary>
   public class ParseBase {
      protected const String SubExpressionStartToken = "\x02";
      protected const String SubExpressionEndToken = "\x03";
      
      /// <summary>protected delegate variable for the ExpressionInitOperatorFunction</summary>
      [System.CLSCompliant(false)]    protected InitializeOperator _expressionInitOperatorFunction;
      /// <summary>The string we are parsing if it has been set</summary>
      [System.CLSCompliant(false)]    protected String _expressionString;
      [System.CLSCompliant(false)]    protected ExpressionElement.ElementTypes _lastHandledElementType;
      [System.CLSCompliant(false)]    protected Expression.SupportedOperators _lastHandledOperatorID;

      [System.CLSCompliant(false)]    protected List<String> _tokens;

      [System.CLSCompliant(false)]    protected int _currentPosition = -1;
      /// <summary>The member of the cube we are currently processing</summary>
      [System.CLSCompliant(false)]    protected String _currentMember;
      /// <summary>The dimension of the cube we are currently processing</summary>
      [System.CLSCompliant(false)]    protected String _currentDimension;
      /// <summary>The Hashtable of operator text and ID maps</summary>
      [System.CLSCompliant(false)]    protected Hashtable _operatorMap;
      /// <summary>The size of the operator map Hastable</summary>
      [System.CLSCompliant(false)]    protected int _operatorMapSize;
      
      /// <summary>
      /// The character that is used as a decimal seperator, typically '.' in English language
      /// </summary>
      [System.CLSCompliant(false)]
      protected char _decimalChar;

      /// <summary>
      /// The character that is used as an argument seperator, typically ',' in English language
      /// </summary>
      [System.CLSCompliant(false)]
      protected char _parameterSepChar;

      protected char OpenStringQuoteChar;
      protected char CloseStringQuoteChar;
      protected char OpenReferenceQuoteChar;
      protected char CloseReferenceQuoteChar;

      protected String ValidNameChars;
      protected String PrimaryOperartorChars;
      protected String FirstOfCompoundOperartorChars;
      protected String ThirdOfCompoundOperartorChars;
      protected String SecondOfCompoundOperartorChars;
      protected String OpenBlockCommentCharacters;
      protected String CloseBlockCommentCharacters;
      protected String OpenLineCommentCharacters;
      protected String CloseLineCommentCharacters;

      private Boolean _concatPlusMinus;

      /// <summary>
      ///   The _structoperatormap struct is used to build a list of valid operator text strings and their
      ///   associated SupportedOperator enumerated ID.
      /// </summary>
      [System.CLSCompliant(false)]
      protected struct _structoperatormap
      {
         public _structoperatormap(String label, Expression.SupportedOperators id)
         {
            this._label = label;
            this._id = id;
         }

         // disabled unreferenced variable warning
         #pragma warning disable 0168, 0169
         public String _label;
         public Expression.SupportedOperators _id;
         #pragma warning restore 0168, 0169
      }


      /// <summary>
      ///   The ParseBase constructor is marked internal to disallow the object from being created outside
      ///   this library.
      /// </summary>
      internal ParseBase() {
         this._currentDimension = String.Empty;
         this._currentMember = String.Empty;
         this._operatorMap = null;
         this._operatorMapSize = 0;

         this._decimalChar = '.';
         this._parameterSepChar = ',';

         // '\0' disables quoting, because the tokenizer never treats a character as a quote unless
         // it equals the set character.
         this.OpenReferenceQuoteChar = '\0';   // disable by default
         this.CloseReferenceQuoteChar = '\0';  // disable by default
         this.OpenStringQuoteChar = '\0';      // disable by default
         this.CloseStringQuoteChar = '\0';       // disable by default
         this.ValidNameChars = String.Empty;
         this.PrimaryOperartorChars = String.Empty;
         this.FirstOfCompoundOperartorChars = String.Empty;
         this.SecondOfCompoundOperartorChars = String.Empty;
         this.ThirdOfCompoundOperartorChars = String.Empty;
         this.OpenBlockCommentCharacters = String.Empty;
         this.CloseBlockCommentCharacters = String.Empty;
         this.OpenLineCommentCharacters = String.Empty;
         this.CloseLineCommentCharacters = String.Empty;
      }

      /// <summary>
      /// This public constructor sets the same defaults as the internal one, plus the current
      /// dimension and member.
      /// </summary>
      public ParseBase(String currentDimension, String currentMember) {
         this._currentDimension = currentDimension;
         this._currentMember = currentMember;
         this._operatorMap = null;
         this._operatorMapSize = 0;

         this._decimalChar = '.';
         this._parameterSepChar = ',';

         this.OpenReferenceQuoteChar = '\0';   // disable by default
         this.CloseReferenceQuoteChar = '\0';  // disable by default
         this.OpenStringQuoteChar = '\0';      // disable by default
         this.CloseStringQuoteChar = '\0';     // disable by default
         this.ValidNameChars = String.Empty;
         this.PrimaryOperartorChars = String.Empty;
         this.FirstOfCompoundOperartorChars = String.Empty;
         this.SecondOfCompoundOperartorChars = String.Empty;
         this.ThirdOfCompoundOperartorChars = String.Empty;
         this.OpenBlockCommentCharacters = String.Empty;
         this.CloseBlockCommentCharacters = String.Empty;
         this.OpenLineCommentCharacters = String.Empty;
         this.CloseLineCommentCharacters = String.Empty;
      }

      /// <summary>
      /// The character that is used as a decimal seperator, typically '.' in English language
      /// </summary>
      public char DecimalSeparator
      {
         get { return this._decimalChar;  }
         set { this._decimalChar = value; }
      }

      /// <summary>
      /// The character that is used as an argument seperator, typically ',' in English language
      /// </summary>
      public char ParameterSeparator {
         get { return this._parameterSepChar; }
         set { this._parameterSepChar = value; }
      }

      /// <summary>
      ///   The InitOperatorFunction is a delegate registered by objects derived from the ParseBase class,
      ///   used for initializing operators for the target expression language.
      /// </summary>
      public InitializeOperator InitOperatorFunction {
         set { this._expressionInitOperatorFunction = value; }
      }

      /// <summary>
      ///   The ExpressionString property is used to set the string expression that will be parsed by this 
      ///   object.  This property is typically set before calling the GetFirstElement() method.
      /// <P>
      ///   When you set this property, the object may also be preprocessing it by:
      /// <UL>
      /// <LI>   Breaking the string into substrings by some character, which may be dependent
      ///   on the derived object type
      /// <LI>   trimming the beginning or end of the string of blank characters
      /// <LI>   compressing multiple spaces into a single space </LI></UL>
      /// <P>
      ///   Since this property sets up the class elements for expression building, you should not
      ///   try to reset the property before calling expression builder methods.  Instead, any modification
      ///   to its value must start with the call to GetFirstElement().  
      ///   
      ///   If you are looking to insert expression, rather than having been part of the original, then
      ///   you can look at the InsertMoreExpression() method.
      /// </summary>
      public String ExpressionString {
         get { return this._expressionString; }
         set {
            this._expressionString = this.CleanupString(value);
            // Assigning the text resets the read position and clears old tokens. Tokens are only
            // rebuilt by GetFirstElement.
            this._currentPosition = 0;
            if (this._tokens != null) {
               this._tokens.Clear();
            }
         }
      }

      /// <summary>
      ///   The GetFirstElement is used to start the expression process over from the beginning.  
      ///   Any number of uses of GetNextElement() can then occur, followed by a call to the GetFirstElement()
      ///   again.
      /// </summary>
      public ExpressionElement GetFirstElement() 
      {
          this._currentPosition = 0;

          // Tokenizing happens here rather than in the ExpressionString setter, so each call
          // starts again from the beginning of the current string.
          _tokens = ParseIntoTokens(_expressionString);
          this.PreProcessTokens(_tokens);

          return this.GetElement();
      }

      /// <summary>
      ///   The GetNextElement will retrieve additional values from the ExpressionString until there are
      ///   no more elements to retrieve.  A call to this function after all element have been retrieved
      ///   will return null.
      /// </summary>
      public ExpressionElement GetNextElement() 
      {
          return this.GetElement();
      }

      /// <summary>
      ///   The InsertMoreExpression method is to be used when the parser has been operating for a while on
      ///   a source string and then decides that more string parsing should be inserted into the 
      ///   active list.  Future calls to GetNextElement() will return the newly parsed elements before
      ///   continuing from the original string.
      ///   <P>
      ///   The inserted expression will be broken into tokens and ready for returning elements the next
      ///   time that GetNextElement() is called.  If parsing a new string is to occur, call GetFirstElement().
      /// </summary>
      public void InsertMoreExpression(String extraExpression) 
      {
         this.InsertMoreExpression(extraExpression, true);
      }

      public void InsertMoreExpression(String extraExpression, Boolean unknownSrc) 
      {
         // Text from an unknown source is wrapped in parentheses. Its operators then bind only
         // inside the group and cannot combine with the surrounding expression.
         if (unknownSrc) {
            // code injection for the expression taken from an unknown source
            extraExpression = "(" + this.CleanupString(extraExpression) + ")";
         }
         List<String> moreTokens = this.ParseIntoTokens(extraExpression);
         this.PreProcessTokens(moreTokens);
         // The start and end marker tokens bracket the inserted tokens, and they come back from
         // GetElement as Internal elements. This requires GetFirstElement to have been called
         // first, so that _tokens exists.
         moreTokens.Insert(0, ParseBase.SubExpressionStartToken);
         moreTokens.Add(ParseBase.SubExpressionEndToken);
         // The tokens are inserted at the read position, so they are returned before the rest of
         // the original tokens.
         this._tokens.InsertRange(this._currentPosition, moreTokens);
      }

      public Boolean PreProcessRPNList(List<ExpressionElement> rpnList) 
      {
         return this.PreProcessRPNList(rpnList, this._concatPlusMinus);
      }

      /// <summary>
      /// The flag is stored, so the one-argument overload later reuses the last value passed here.
      /// Its initial value is false.
      /// </summary>
      public virtual Boolean PreProcessRPNList(List<ExpressionElement> rpnList, Boolean concatPlusMinus) 
      {
         this._concatPlusMinus = concatPlusMinus;
         Boolean returnValue = false;
         // Promotion always runs, and concatenation runs only when the flag is set. The result is
         // true if either step changed the list.
         returnValue = PromoteConstraintsOnUnaryOperators(rpnList);
         if (this._concatPlusMinus) {
             returnValue |= ConcatenatePlusMinus(rpnList);
         }
         return returnValue;
      }
      
      ////////////////////////  Private/protected methods  //////////////////////////////

      /// <summary>
      ///    Returns an element of the next token that is not undefined.  Will return 
      ///    null at the end of the string.
      /// </summary>
      protected ExpressionElement GetElement()
      {
         ExpressionElement element = null;
         Boolean getNextElement = true;
         while (getNextElement) {
            // The loop repeats only when an element has been dropped. Undefined tokens end the
            // loop with a null result.
            getNextElement = false; // will reset to true with a code change of needed
            String currentToken = this.GetToken();
            ExpressionElement.ElementTypes et = this.DetermineTokenType(currentToken);
            switch (et) {
            case ExpressionElement.ElementTypes.NumericConstant:
                  ExpressionNumericConstant enc = new ExpressionNumericConstant();
                  // Numbers are converted with the en-US format, but with DecimalSeparator as
                  // their decimal point.
                  System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
                  System.Globalization.NumberFormatInfo numberFormat = (System.Globalization.NumberFormatInfo) culture.NumberFormat.Clone();
                  numberFormat.NumberDecimalSeparator = this._decimalChar.ToString();
                  enc.Value = System.Convert.ToDecimal(currentToken, numberFormat); 
                  element = enc;
                  break;
            case ExpressionElement.ElementTypes.StringConstant:
                  ExpressionStringConstant esc = new ExpressionStringConstant();
                  esc.Value = this.StripStringQuotes(currentToken); 
                  element = esc;
                  break;
            case ExpressionElement.ElementTypes.Internal:
                  ExpressionInternalElement ine = new ExpressionInternalElement();
                  if (currentToken == ParseBase.SubExpressionStartToken) {
                     ine.InternalTypeValue = ExpressionInternalElement.InternalTypes.MoreExpressionStart;
                  } else {
                     ine.InternalTypeValue = ExpressionInternalElement.InternalTypes.MoreExpressionEnd;
                  }
                  element = ine;
                  break;
            case ExpressionElement.ElementTypes.ReferenceConstant:
                  ExpressionReferenceConstant erc = new ExpressionReferenceConstant();
                  erc.Value = this.StripReferenceQuotes(currentToken); 
                  // A reference directly after a unique-name operator is marked as a unique name.
                  // That operator itself is never returned (see below), so this flag is the only
                  // trace it leaves.
                  if (this._lastHandledElementType == ExpressionElement.ElementTypes.Operator &&
                      this._lastHandledOperatorID == Expression.SupportedOperators.UniqueNameFmt) {
                     erc.IsUniqueName = true;
                  }
                  element = erc;
                  break;
            case ExpressionElement.ElementTypes.Variable:
                  ExpressionVariable ev = new ExpressionVariable();
                  ev.Name = this.StripVariableFlags(currentToken); 
                  ev.Value = null; 
                  element = ev;
                  break;
            case ExpressionElement.ElementTypes.Operator:
                  Expression.SupportedOperators supOp = ConvertOperatorToID(currentToken);
                  // The unique-name operator is dropped, and the loop reads the next token instead
                  // of returning null.
                  if (supOp == Expression.SupportedOperators.UniqueNameFmt) {
                     // strip this out as it is automatically handled through a different flag in RDelimRef, etc.
                     //      in addition, it has made the use of union() a pain (needing extra parentheses).
                     element = null;
                     getNextElement = true;
                  } else {
                     ExpressionOperator eo = new ExpressionOperator();
                     eo.ID = supOp; 
                     eo.Label = currentToken;
                     element = eo;
                  }
                  this._lastHandledOperatorID = supOp;
                  break;
            default:
                  // an undefined type so we get nothing back
                  // this is still OK since it will get eaten if there's more than one cycle through getNextElement
                  break;
            }
            // The last type is recorded even for Undefined tokens. At the end of input, GetToken
            // returns null, DetermineTokenType yields Undefined, and the method returns null.
            this._lastHandledElementType = et;
         }
            
         return element;
      }


      /// <summary>
      ///   Returns the next token from the stored value of _tokens.  This token WILL be the
      ///   next token, unless there is no more values, in which case null will be returned.
      /// </summary>
      protected virtual String GetToken()
      {
         if (this._currentPosition >= this._tokens.Count) 
            return null;
         // The read position moves forward only when a token is returned. At the end it stays put
         // and null is returned.
         return this._tokens[this._currentPosition++];
      }
      /// <summary>
      ///   In the case where the library may want to modify the tokens, perhaps using keywords, or
      ///   conditions (SQL) to generate the final output, a derived class can override this method to
      ///   add code for these special processing options.
      /// </summary>
      protected virtual void PreProcessTokens(List<String> tokens) {
      }

      protected virtual Boolean PromoteConstraintsOnUnaryOperators(List<ExpressionElement> rpnList) 
      {
         Boolean returnValue = false;
         for (int i=0; i<rpnList.Count; i++) {
            ExpressionElement ee = rpnList[i];
            if (ee.Type == ExpressionElement.ElementTypes.Operator) {
                ExpressionOperator eo = (ExpressionOperator) ee;
                // A constraint on the operand of a unary minus becomes the negated, swapped
                // constraint on the operator. For example, operand limits [2, 5] become limits
                // [-5, -2] on the minus. The operand's limits are then cleared, so the same limit
                // is not applied twice.
                if (eo.ID == Expression.SupportedOperators.UnaryMinus) {
                    // A unary minus must already hold its operand at index 0, or
                    // GetParameterObject throws.
                    ExpressionElement eop = eo.GetParameterObject(0);
                    if (eop.MaxConstraint != null || eop.MinConstraint != null) {
                        if (eop.MaxConstraint != null) {
                           Decimal newMin = -Convert.ToDecimal(eop.MaxConstraint);
                           // If the operator already has a minimum, the tighter of the two is
                           // kept, which is the larger one.
                           if (eo.MinConstraint == null || newMin > Convert.ToDecimal(eo.MinConstraint) ) {
                               eo.MinConstraint = newMin;
                           }
                           eop.MaxConstraint = null;
                        }
                        if (eop.MinConstraint != null) {
                            Decimal newMax = -Convert.ToDecimal(eop.MinConstraint);
                            // If the operator already has a maximum, the tighter of the two is
                            // kept, which is the smaller one.
                            if (eo.MaxConstraint == null || newMax < Convert.ToDecimal(eo.MaxConstraint) ) {
                               eo.MaxConstraint = newMax;
                           }
                           eop.MinConstraint = null;
                        }
                        returnValue = true;
                    }
                }
            }
         }
         return returnValue;
      }

      protected virtual Boolean ConcatenatePlusMinus(List<ExpressionElement> rpnList)               
      {
        return false;
      }

      protected virtual List<String> ParseIntoTokens(String expression) {
         char stringQuoteChar = '\0';
         char closingStringQuoteChar = '\0';
         // Null or empty input is rejected with ArgumentOutOfRangeException, not
         // ArgumentNullException, so callers must catch that exception type.
         if (expression == null || expression == String.Empty) {
            throw new ArgumentOutOfRangeException("expression", expression, "Value must not be null or empty.");
         }

         // Steps run in this order: line endings are normalised first, then line comments are
         // removed, then block comments. A line comment that closes with "\r\n" can only be found
         // after bare "\n" has been turned into "\r\n".
         PreProcessInputString(ref expression);
         expression = RemoveComments(expression, OpenLineCommentCharacters, CloseLineCommentCharacters);
         expression = RemoveComments(expression, OpenBlockCommentCharacters, CloseBlockCommentCharacters);
         
            int i = 0;
         List<String> returnTokens = new List<String>();
         while (i < expression.Length) {
            Boolean endOfToken = false;
            Boolean inQuote = false;
            // Search forwards through the current expression set for tokens, building up tokens until
            // we find a stopping point between elements.  Stopping points include separators, an
            // operator, or the end of the string.
            StringBuilder newToken = new StringBuilder();
            while (!endOfToken && i < expression.Length) {
               char c = expression[i++];
               if (inQuote) {
                  // While inside quotes, a doubled quote character is the escape for one literal
                  // quote. Both characters are kept in the token, so "a""b" stays as one token of
                  // six characters and is never collapsed here. This check has to run before the
                  // closing test below, or the first of the pair would end the string early.
                  if ((c == stringQuoteChar || c == closingStringQuoteChar) && i < expression.Length && c == expression[i]) {
                     // then it's a quoted string quote char
                     newToken.Append(c);
                     i++;
                     continue;
                  } else if (c == closingStringQuoteChar) {
                     inQuote = false;
                     endOfToken = true;
                  }
                  newToken.Append(c);
               } else if (IsSeparator(c)) {
                  if (newToken.Length > 0) {
                     endOfToken = true;
                  }
               } else if (this.IsOperator(c)) {
                  if (newToken.Length == 0) {
                     newToken.Append(c);
                     // Compound operators are matched greedily up to three characters, and each
                     // character is tested against its own set. For example, with "<" in the first
                     // set, ">" in the second and "=" in the third, the input "<>=" becomes one
                     // token, and "<>" alone stays a two-character token.
                     if (IsFirstCompoundOperator(c) && i < expression.Length && IsSecondCompoundOperator(expression[i])) {
                        c = expression[i++];
                        newToken.Append(c);
                        if (i < expression.Length && IsThirdCompoundOperator(expression[i])) {
                           c = expression[i++];
                           newToken.Append(c);
                        }
                     }
                     endOfToken = true;
                  } else if (c == '.' && !IsReference(newToken.ToString())) {
                     newToken.Append(c);
                  } else {
                     // The position is stepped back so the operator character is read again on the
                     // next pass and becomes a token of its own. Without this, the character would
                     // be lost.
                     i--;  // roll back because it's our start of a new token
                     endOfToken = true;
                  }
               } else if (this.IsValidNameOrNumberChar(c)) {
                  newToken.Append(c);
               } else if (this.IsOpenStringQuoteChar(c)) {
                  if (newToken.Length > 0) {
                     i--;  // roll back because it's our start of a new token
                     endOfToken = true;
                  } else {
                     newToken.Append(c);
                     inQuote = true;
                     stringQuoteChar = c;
                     // The closing character is fetched through the virtual getter, so a derived
                     // parser can use a closing quote that differs from the opening one.
                     closingStringQuoteChar = this.GetClosingStringQuoteChar(); // since derived classes might override this guy
                  }
               } else if (this.IsOpenReferenceQuoteChar(c)) {
                  if (newToken.Length > 0) {
                     i--;  // roll back because it's our start of a new token
                     endOfToken = true;
                  } else {
                     newToken.Append(c);
                     inQuote = true;
                     stringQuoteChar = c;
                     closingStringQuoteChar = this.GetClosingReferenceQuoteChar(); // since derived classes might override this guy
                  }
               }
            }
            // Separators that are not preceded by any text produce an empty builder, and empty
            // tokens are never added to the list.
            if (newToken.Length > 0) {
               returnTokens.Add(this.PreProcessIndividualToken(newToken.ToString()));
            }
         }

         return returnTokens;
      }

      protected String RemoveComments(String expression, String commentStartString, String commentEndString) {
         // If either marker is empty, this kind of comment is disabled and the text passes through
         // unchanged.
         if (commentStartString == String.Empty || commentEndString == String.Empty) {
            return expression;
         }
   
         int currentPosition = 0;
         Boolean exitLoop = false;
         StringBuilder trimmedString = new StringBuilder();
         while (currentPosition < expression.Length && !exitLoop) {
            // Comments are not nested. Each start marker is matched to the first end marker after
            // it. An unterminated comment drops everything from its start marker to the end of the
            // string.
            int startOfMatch = this.IndexOfOutsideQuotes(expression, commentStartString, currentPosition);
            if (startOfMatch >= 0) {
               // we found some beginning comment tags, so we should find an ending comment tag
               trimmedString.Append(expression.Substring(currentPosition, startOfMatch - currentPosition));
               int endOfMatch = expression.IndexOf(commentEndString, startOfMatch + commentStartString.Length);
               if (endOfMatch < 0) {
                  currentPosition = expression.Length;
               } else {
                  currentPosition = endOfMatch + commentEndString.Length;
               }
            } else {
               exitLoop = true;
            }
         }

         // If no comment was found, the original string is returned without rebuilding it.
         if (currentPosition == 0) {
            return expression;
         }
         trimmedString.Append(expression.Substring(currentPosition));
         return trimmedString.ToString();
      }

      private int IndexOfOutsideQuotes(String expression, String value, int startIndex) {
         char closingQuoteChar = '\0';
         Boolean inQuote = false;
         for (int i = startIndex; i < expression.Length; i++) {
            char c = expression[i];
            if (inQuote) {
               if (c == closingQuoteChar) {
                  if (i + 1 < expression.Length && expression[i + 1] == closingQuoteChar) {
                     i++;
                  } else {
                     inQuote = false;
                  }
               }
            } else if (String.CompareOrdinal(expression, i, value, 0, value.Length) == 0) {
               return i;
            } else if (this.OpenBlockCommentCharacters != String.Empty && String.CompareOrdinal(expression, i, this.OpenBlockCommentCharacters, 0, this.OpenBlockCommentCharacters.Length) == 0) {
               // A block comment is passed over whole, so a quote inside it opens no string.
               int endOfComment = expression.IndexOf(this.CloseBlockCommentCharacters, i + this.OpenBlockCommentCharacters.Length);
               i = endOfComment < 0 ? expression.Length : endOfComment + this.CloseBlockCommentCharacters.Length - 1;
            } else if (this.IsOpenStringQuoteChar(c)) {
               inQuote = true;
               closingQuoteChar = this.GetClosingStringQuoteChar();
            } else if (this.IsOpenReferenceQuoteChar(c)) {
               inQuote = true;
               closingQuoteChar = this.GetClosingReferenceQuoteChar();
            }
         }
         return -1;
      }

      protected String MakeQuotedString(String inputString) {
         // Quote characters inside the text are doubled, which is the same escape the tokenizer
         // reads back as a literal quote.
         StringBuilder returnString = new StringBuilder(inputString.Length + 20);
         returnString.Append(OpenStringQuoteChar);
         for (int i=0; i<inputString.Length; i++) {
            returnString.Append(inputString[i]);
            if (inputString[i] == OpenStringQuoteChar) {
               returnString.Append(OpenStringQuoteChar);
            } else if (inputString[i] == CloseStringQuoteChar) {
               returnString.Append(CloseStringQuoteChar);
            }
         }
         returnString.Append(CloseStringQuoteChar);
         return returnString.ToString();
      }

      /// <summary>
      /// Work through the token to determine information about the actual token and its expression element type.
      /// </summary>
      protected virtual ExpressionElement.ElementTypes DetermineTokenType(String token)  {
         ExpressionElement.ElementTypes ete = ExpressionElement.ElementTypes.Undefined;
         if (token != null && token != String.Empty) {
            // Any token starting with a control character below space is taken as an internal
            // marker. The sub-expression start and end tokens fall in this range.
            if (token[0] < ' ') {
               ete = ExpressionElement.ElementTypes.Internal;
            } else {
               Expression.SupportedOperators eo = ConvertOperatorToID(token);
               switch (eo) {
               // undefined and unknown (functions) return false for basic checking against the operator map
               // here we will check for other basic types where the operator map will not help us
               case Expression.SupportedOperators.Undefined: // not yet idetified
               case Expression.SupportedOperators.UnknownFunction: // could be a function, or something else unknown
                  // Let's look through the token to see whether we can figure out exactly what it
                  // might be without the help of the operator map.
                  if (this.IsNumber(token)) {
                     ete = ExpressionElement.ElementTypes.NumericConstant;
                  } else if (this.IsString(token) || this.IsFlagKeyword(token)) {
                     ete = ExpressionElement.ElementTypes.StringConstant;
                  } else if (this.IsReference(token)) {
                     ete = ExpressionElement.ElementTypes.ReferenceConstant;
                  } else if (this.IsNextTokenAnOpenParen() && eo == Expression.SupportedOperators.UnknownFunction) {
                     ete = ExpressionElement.ElementTypes.Operator;
                  } else {
                     ete = ExpressionElement.ElementTypes.Variable;
                  }
               break;
               default:  // all non-basic or unknown operators
                  ete = ExpressionElement.ElementTypes.Operator;
                  break;
               }
            }
         }
         return ete;
      }

      /// <summary>
      /// The character operator was built using existing SupportedOperators values (from another part
      /// of the library) so that the library will exange the string for the enumerated type.  This
      /// lets us quickly convert these oprators for other uses.
      /// </summary>
      protected Expression.SupportedOperators ConvertOperatorToID(String token) 
      {
         Expression.SupportedOperators returnValue = Expression.SupportedOperators.Undefined;
         // Check to see if it's in our validate operator table
         token = token.ToLower();
         // The parameter separator is checked before the map, so it always maps to ArgSeparator.
         if (token.Length == 1 && token[0] == this._parameterSepChar) {
            returnValue = Expression.SupportedOperators.ArgSeparator;
         } else if (this._operatorMap.Contains(token)) { // this is going to be slow, all SO implentations should consider moving to Dictionaires
            returnValue = (Expression.SupportedOperators) this._operatorMap[token];
         }
         // A zero result means no operator was found. Any token that starts like a function name
         // then becomes UnknownFunction, and the caller sorts out what it really is.
         if (returnValue == 0 && token.Length > 0) {
            if (IsFunctionNameStartChar(token[0])) {
               returnValue = Expression.SupportedOperators.UnknownFunction;
            } 
         }
         return returnValue;
      }

      protected Boolean IsNextTokenAnOpenParen() 
      {
         // This peeks at the next token without moving the read position.
         if (this._currentPosition >= this._tokens.Count) {
            return false;
         }

         String nextToken = this._tokens[this._currentPosition];
         if (nextToken.CompareTo("(") == 0) {
            return true;
         }
         return false;
      }

      /// <summary>
      /// Returns a boolean to indidate whether the token is a number or not, allowing at most one
      /// decimal separator.
      /// </summary>
      protected Boolean IsNumber(String token) 
      {
         Boolean hasDecimal = false;
         // Only digits and at most one decimal separator are accepted, with no sign or exponent.
         // An empty token passes and counts as a number.
         for (int v=0; v<token.Length; v++) {
            if (!Char.IsDigit(token[v]) && token[v] != this._decimalChar) {
               return false;
            } else {
               if (token[v] == this._decimalChar) {
                  if (hasDecimal) {
                     return false;  // can't have two decimals in a number
                  } else {
                     hasDecimal = true;
                  }
               }
            }
         }
         return true;
      }

      protected Boolean IsString(String token) 
      {
         if (token.Length > 1 && IsOpenStringQuoteChar(token[0]) && token[token.Length-1] == this.GetClosingStringQuoteChar()) {
            return true; 
         }
         return false;
      }

      protected virtual Boolean IsFlagKeyword(String token) 
      {
         return false;
      }
      protected Boolean IsReference(String token) 
      {
         if (token.Length > 1 && IsOpenReferenceQuoteChar(token[0]) && token[token.Length-1] == this.GetClosingReferenceQuoteChar()) {
            return true; 
         }
         return false;
      }

      /// <summary> Separator characters is the list of characters that will abruptly end a set of tokens and
      /// start a new token when asking a member to identify its next token.
      /// </summary>
      protected virtual Boolean IsSeparator(char c) 
      {
         if (Char.IsWhiteSpace(c)) {
            return true;
         }
         return false;
      }

      /// <summary> Member function to identify whether a character is an operator of any reasonable type.
      /// </summary>
      protected virtual Boolean IsOperator(char c) 
      {
         // The parameter separator always counts as an operator character, so it always ends a
         // token.
         if (c == this._parameterSepChar || this.PrimaryOperartorChars.IndexOf(c) >= 0) {
            return true;
         }
         return false;
      }

      protected virtual Boolean IsFirstCompoundOperator(char c) 
      {
         if (this.FirstOfCompoundOperartorChars.IndexOf(c) >= 0) {
            return true;
         }
         return false;
      }
      protected virtual Boolean IsSecondCompoundOperator(char c) 
      {
         if (this.SecondOfCompoundOperartorChars.IndexOf(c) >= 0) {
            return true;
         }
         return false;
      }
      protected virtual Boolean IsThirdCompoundOperator(char c) 
      {
         if (this.ThirdOfCompoundOperartorChars.IndexOf(c) >= 0) {
            return true;
         }
         return false;
      }

      protected virtual Boolean IsValidFunctionName(String name) 
      {
         if (name == null || name == String.Empty) {
            return false;
         }
         if (!IsFunctionNameStartChar(name[0])) {
            return false;
         }
         for (int i=1; i<name.Length; i++) {
            if (!IsValidNameChar(name[i])) {
               return false;
            }
         }
         return true;
      }

      protected virtual Boolean IsFunctionNameStartChar(char c)
      {
         if (Char.IsLetter(c)) {
            return true;
         }
         return false;
      }

      protected virtual Boolean IsValidNameOrNumberChar(char c) 
      {
         // The decimal character is allowed here so numbers stay as one token. Names use
         // IsValidNameChar, which does not allow it.
         if (c == this._decimalChar || Char.IsLetterOrDigit(c) || this.ValidNameChars.IndexOf(c) >= 0) {
            return true;
         }
         return false;
      }

      protected virtual Boolean IsValidNameChar(char c) 
      {
         if (Char.IsLetterOrDigit(c) || this.ValidNameChars.IndexOf(c) >= 0) {
            return true;
         }
         return false;
      }

      protected virtual Boolean IsValidVariableName(String name) 
      {
         if (name == null || name == String.Empty) {
            return false;
         }
         if (!IsVariableNameStartChar(name[0])) {
            return false;
         }
         for (int i=1; i<name.Length; i++) {
            if (!IsValidNameChar(name[i])) {
               return false;
            }
         }
         return true;
      }

      protected virtual Boolean IsVariableNameStartChar(char c)
      {
         if (Char.IsLetter(c)) {
            return true;
         }
         return false;
      }

      protected virtual Boolean IsOpenStringQuoteChar(char c) 
      {
         if (this.OpenStringQuoteChar == c) {
            return true;
         }
         return false;
      }
      protected virtual char GetClosingStringQuoteChar() 
      {
         return this.CloseStringQuoteChar;
      }

      protected virtual Boolean IsOpenReferenceQuoteChar(char c) 
      {
         if (this.OpenReferenceQuoteChar == c) {
            return true;
         }
         return false;
      }

      protected virtual char GetClosingReferenceQuoteChar() 
      {
         return this.CloseReferenceQuoteChar;
      }

      protected virtual String StripStringQuotes(String token) 
      {
         String newToken = token;
         if (token != null && token.Length > 1 && token[0] == this.OpenStringQuoteChar) {
            // The last character is dropped on the assumption that it is the closing quote.
            // Doubled quote characters inside the string are left as they are.
            newToken = token.Substring(1, token.Length-2);
         }
         return newToken;
      }

      protected virtual String StripReferenceQuotes(String token) 
      {
         String newToken = null;
         if (token != null && token.Length > 1 ) {
            // When reference quotes are disabled the token is kept whole. Tokens of one character
            // or fewer become null.
            if (this.OpenReferenceQuoteChar == '\0') { // no reference quotes
               newToken = token;
            } else {
               newToken = token.Substring(1, token.Length-2);
            }
         }
         return newToken;
      }

      protected virtual String StripVariableFlags(String token) 
      {
         return token;
      }

      protected virtual String CleanupString(String inStr) 
      {
         inStr = inStr.Trim();
         return inStr;
      }

      protected virtual String PreProcessIndividualToken(String token) 
      {
         return token;
      }

      protected virtual void PreProcessInputString(ref String expression) 
      {
         // Every bare "\n" becomes "\r\n", and existing "\r\n" pairs are left alone. insertedCount
         // shifts each insert index by the number of characters already added. For "a\nb\nc", the
         // inserts land at 1 and then at 4.
         if (expression.IndexOf('\n') >= 0) {
            StringBuilder newExpression = new StringBuilder(expression);
            int insertedCount = 0;
            for (int i=0; i<expression.Length; i++) {
               if (expression[i] == '\n') {
                  if (i == 0 || expression[i-1] != '\r') {
                     newExpression.Insert(i + insertedCount++, '\r');
                  } 
               }
            }
            if (insertedCount != 0) {
               expression = newExpression.ToString();
            }
         }
      }

      /// <summary>
      /// The delegate that is being used (as of November 2006) for initializing operators or elements 
      /// for another expression language target (perhaps SQL's CompareTo having parameters swapped)
      /// </summary>
      public delegate void InitializeOperator(ExpressionOperator operatorElement, Expression.SupportedOperators operatorType);
   }
}
