using System;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Collections;
using System.Globalization;

namespace Ixritra.PM
{
    /// <summary>Defines a base class for expression parser.</summary>
    /// <include file='../CalcEngine/cData/cData.xml' path='doc/*' />
    public class ParseBase
    {
        #region Internal/Protected Members

        protected const string SubExpressionStartToken = "\x02";
        protected const string SubExpressionEndToken = "\x03";
        protected InitializeOperator _expressionInitOperatorFunction;
        protected string _expressionString;
        protected ExpressionElement.ElementTypes _lastHandledElementType;
        protected Expression.SupportedOperators _lastHandledOperatorID;
        protected List<String> _tokens;
        protected string _currentMember;
        protected string _currentDimension;
        protected int _currentPosition = -1;
        protected Hashtable _operatorMap;
        protected int _operatorMapSize;
        protected char _decimalChar;
        protected char _parameterSepChar;
        protected char OpenStringQuoteChar;
        protected char CloseStringQuoteChar;
        protected char OpenReferenceQuoteChar;
        protected char CloseReferenceQuoteChar;
        protected string ValidNameChars;
        protected string PrimaryOperartorChars;
        protected string FirstOfCompoundOperartorChars;
        protected string ThirdOfCompoundOperartorChars;
        protected string SecondOfCompoundOperartorChars;
        protected string OpenBlockCommentCharacters;
        protected string CloseBlockCommentCharacters;
        protected string LineCommentRegex;
        // The line comment strings of parsers written for the string form (ParseExcel); empty means no line comments.
        protected string OpenLineCommentCharacters;
        protected string CloseLineCommentCharacters;

        internal ParseBase()
        {
            _currentDimension = String.Empty;
            _currentMember = String.Empty;
            _operatorMap = null;
            _operatorMapSize = 0;
            _decimalChar = '.';
            _parameterSepChar = ',';
            OpenReferenceQuoteChar = '\0';
            CloseReferenceQuoteChar = '\0';
            OpenStringQuoteChar = '\0';
            CloseStringQuoteChar = '\0';
            ValidNameChars = String.Empty;
            PrimaryOperartorChars = String.Empty;
            FirstOfCompoundOperartorChars = String.Empty;
            SecondOfCompoundOperartorChars = String.Empty;
            ThirdOfCompoundOperartorChars = String.Empty;
            OpenBlockCommentCharacters = String.Empty;
            CloseBlockCommentCharacters = String.Empty;

        }

        #endregion

        #region Public Members
        /// <summary>
        /// Parser constructor
        /// </summary>
        /// <param name="currentDimension">The current dimension</param>
        /// <param name="currentMember">The current member</param>
        public ParseBase(string currentDimension, string currentMember)
        {
            _currentDimension = currentDimension;
            _currentMember = currentMember;
            _operatorMap = null;
            _operatorMapSize = 0;
            _decimalChar = '.';
            _parameterSepChar = ',';
            OpenReferenceQuoteChar = '\0';
            CloseReferenceQuoteChar = '\0';
            OpenStringQuoteChar = '\0';
            CloseStringQuoteChar = '\0';
            ValidNameChars = String.Empty;
            PrimaryOperartorChars = String.Empty;
            FirstOfCompoundOperartorChars = String.Empty;
            SecondOfCompoundOperartorChars = String.Empty;
            ThirdOfCompoundOperartorChars = String.Empty;
            OpenBlockCommentCharacters = String.Empty;
            CloseBlockCommentCharacters = String.Empty;
        }

        /// <summary>
        /// Character that indicates decimal point in the expression.
        /// </summary>
        public char DecimalSeparator
        {
            get { return _decimalChar; }
            set { _decimalChar = value; }
        }

        /// <summary>
        /// Character delimiting parameters for functions.
        /// </summary>
        public char ParameterSeparator
        {
            get { return _parameterSepChar; }
            set { _parameterSepChar = value; }
        }

        /// <summary>Defines method used to customize operator object</summary>
        public InitializeOperator InitOperatorFunction
        {
            set { this._expressionInitOperatorFunction = value; }
        }

        /// <summary>The current expression</summary>
        public string ExpressionString
        {
            get { return _expressionString; }
            set
            {
                _expressionString = CleanupString(value);
                // Resetting to 0 here keeps InsertMoreExpression and GetToken in range of a token
                // list that was just cleared.
                _currentPosition = 0;
                if (_tokens != null)
                {
                    _tokens.Clear();
                }
            }
        }

        /// <summary>
        /// Gets first element in the expression
        /// </summary>
        /// <returns></returns>
        public ExpressionElement GetFirstElement()
        {
            _currentPosition = 0;
            _tokens = ParseIntoTokens(this._expressionString);
            PreProcessTokens(_tokens);
            return GetElement();
        }

        /// <summary>
        /// Gets next element of the expression
        /// </summary>
        /// <returns></returns>
        public ExpressionElement GetNextElement()
        {
            return GetElement();
        }

        /// <summary>
        /// Inserts another set of tokens before the current position in the token list
        /// </summary>
        /// <param name="extraExpression">Additional expression string</param>
        public void InsertMoreExpression(string extraExpression)
        {
            InsertMoreExpression(extraExpression, true);
        }

        /// <summary>
        /// Inserts another set of tokens before the current position in the token list
        /// </summary>
        /// <param name="extraExpression">Additional expression string</param>
        /// <param name="unknownSrc">Determines whether expression source is acceptable</param>
        public void InsertMoreExpression(string extraExpression, bool unknownSrc)
        {
            if (unknownSrc)
            {
                // Wrapping the inserted text in parentheses keeps its operators from binding to
                // the tokens around it; for example "a + b" inserted after "2 *" reads as 2 * (a +
                // b).
                extraExpression = "(" + CleanupString(extraExpression) + ")";
            }
            List<string> newTokens = ParseIntoTokens(extraExpression);
            PreProcessTokens(newTokens);

            // The start and end markers are control characters below a space, so
            // DetermineTokenType classifies them as Internal and GetElement turns them into
            // MoreExpressionStart and MoreExpressionEnd elements.
            newTokens.Insert(0, SubExpressionStartToken);
            newTokens.Add(SubExpressionEndToken);

            // Inserting at the current position makes the new tokens the very next ones returned,
            // ahead of what was left of the original expression. This throws if GetFirstElement
            // has not yet built the token list.
            this._tokens.InsertRange(_currentPosition, newTokens);
        }

        /// <summary>
        /// Derived class can override to make additional changes to sequence of elements.  
        /// Such as processing a sequence of elements into custom elements specific to the expression language
        /// </summary>
        /// <param name="rpnList">Result of expression parsing</param>
        /// <param name="concatPlusMinus">If true, plus and minus operators are folded into postive or negative number constants</param>
        /// <returns>If result is true, elements may need to be reprocessed</returns>
        public virtual bool PreProcessRPNList(List<ExpressionElement> rpnList, bool concatPlusMinus)
        {
            bool retVal = false;

            // Constraint promotion runs before plus/minus folding, so limits move onto the unary
            // minus operator before a derived class may fold that operator into a constant.
            retVal = PromoteConstraintsOnUnaryOperators(rpnList);

            if (concatPlusMinus)
            {
                retVal |= ConcatenatePlusMinus(rpnList);
            }

            return retVal;
        }
        #endregion

        #region Protected Members

        protected ExpressionElement GetElement()
        {
            ExpressionElement retVal = null;
            // The loop runs again only when a UniqueNameFmt operator is skipped, so a run of such
            // operators is skipped in one call. When tokens run out, the null token is Undefined
            // and the method returns null.
            for (bool firstTime = true; firstTime; )
            {
                firstTime = false;
                string token = this.GetToken();
                ExpressionElement.ElementTypes nextElementType = DetermineTokenType(token);
                switch (nextElementType)
                {
                    case ExpressionElement.ElementTypes.NumericConstant:
                        ExpressionNumericConstant newNumberConstant = new ExpressionNumericConstant();
                        CultureInfo info;
                        info = System.Globalization.CultureInfo.InvariantCulture;
                        // Invariant culture is used, with the configured decimal separator that
                        // IsNumber has already checked the digits against.
                        NumberFormatInfo numberFormat = (NumberFormatInfo) info.NumberFormat.Clone();
                        numberFormat.NumberDecimalSeparator = _decimalChar.ToString();
                        newNumberConstant.Value = System.Convert.ToDecimal(token, numberFormat);
                        retVal = newNumberConstant;
                        break;
                    case ExpressionElement.ElementTypes.StringConstant:
                        ExpressionStringConstant newStringConstant = new ExpressionStringConstant();
                        newStringConstant.Value = StripStringQuotes(token);
                        retVal = newStringConstant;
                        break;
                    case ExpressionElement.ElementTypes.Internal:
                        ExpressionInternalElement newInternal = new ExpressionInternalElement();
                        if (token == SubExpressionStartToken)
                        {
                            newInternal.InternalTypeValue = ExpressionInternalElement.InternalTypes.MoreExpressionStart;
                        }
                        else
                        {
                            newInternal.InternalTypeValue = ExpressionInternalElement.InternalTypes.MoreExpressionEnd;
                        }
                        retVal = newInternal;
                        break;
                    case ExpressionElement.ElementTypes.ReferenceConstant:
                        ExpressionReferenceConstant newReferenceConstant = new ExpressionReferenceConstant();
                        newReferenceConstant.Value = StripReferenceQuotes(token);
                        // The UniqueNameFmt operator returns no element itself; it only marks the
                        // reference that follows it. This check depends on _lastHandledOperatorID
                        // keeping the value set when that operator was skipped.
                        if (this._lastHandledElementType == ExpressionElement.ElementTypes.Operator &&
                            this._lastHandledOperatorID == Expression.SupportedOperators.UniqueNameFmt)
                        {
                            newReferenceConstant.IsUniqueName = true;
                        }
                        retVal = newReferenceConstant;
                        break;
                    case ExpressionElement.ElementTypes.Variable:
                        ExpressionVariable newVariable = new ExpressionVariable();
                        newVariable.Name = StripVariableFlags(token);
                        newVariable.Value = null;
                        retVal = newVariable;
                        break;
                    case ExpressionElement.ElementTypes.Operator:
                        Expression.SupportedOperators operatorType = this.ConvertOperatorToID(token);

                        //This operator does not matter to the calculation and can be 
                        //literally ignored.
                        if (operatorType != Expression.SupportedOperators.UniqueNameFmt)
                        {
                            ExpressionOperator newOperator = new ExpressionOperator();
                            newOperator.ID = operatorType;
                            newOperator.Label = token;
                            retVal = newOperator;
                        }
                        else
                        {
                            retVal = null;
                            firstTime = true;//Just to process the next token.
                        }
                        // The operator ID is recorded even when no element is returned, so the
                        // next reference can see that UniqueNameFmt came before it.
                        _lastHandledOperatorID = operatorType;
                        break;
                }

                // An Undefined token, such as the end of the token list, also overwrites the last
                // element type.
                _lastHandledElementType = nextElementType;
            }
            return retVal;
        }

        protected virtual string GetToken()
        {
            if (this._currentPosition >= _tokens.Count)
            {
                return null;
            }
            else
            {
                return _tokens[_currentPosition++];
            }
        }

        /// <summary>
        /// Override definition to do custom tokenizing based on expression language
        /// Empty methods in this class do nothing
        /// </summary>
        /// <param name="tokens">List of tokens from the Expression class or interpreter inherited from it</param>
        protected virtual void PreProcessTokens(List<String> tokens)
        {
        }

        /// <summary>
        /// Override in derived classes to process constraints in unary operations
        /// </summary>
        /// <param name="rpnList">List of elements from the Expression class or interpreter inherited from it</param>
        protected virtual bool PromoteConstraintsOnUnaryOperators(List<ExpressionElement> rpnList)
        {
            bool retVal = false;
            for (int i = 0; i < rpnList.Count; i++)
            {
                ExpressionElement testElement = rpnList[i];
                if (testElement.Type == ExpressionElement.ElementTypes.Operator)
                {
                    ExpressionOperator op = (ExpressionOperator)testElement;
                    if (op.ID == Expression.SupportedOperators.UnaryMinus)
                    {
                        // This assumes the unary minus operator already has its operand attached
                        // as parameter 0; the RPN list is expected to be resolved by this point.
                        ExpressionElement unaryMinusOperand = op.GetParameterObject(0);
                        if (unaryMinusOperand.MaxConstraint != null || unaryMinusOperand.MinConstraint != null)
                        {
                            if (unaryMinusOperand.MaxConstraint != null)
                            {
                                decimal newMin = -Convert.ToDecimal(unaryMinusOperand.MaxConstraint);
                                if (op.MinConstraint == null || newMin > Convert.ToDecimal(op.MinConstraint))
                                {
                                    op.MinConstraint = newMin;
                                }
                                unaryMinusOperand.MaxConstraint = null;
                            }
                            if (unaryMinusOperand.MinConstraint != null)
                            {
                                decimal newMax = -Convert.ToDecimal(unaryMinusOperand.MinConstraint);
                                if (op.MaxConstraint == null || newMax < Convert.ToDecimal(op.MaxConstraint))
                                {
                                    op.MaxConstraint = newMax;
                                }
                                unaryMinusOperand.MinConstraint = null;
                            }
                            retVal = true;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Override in derived classes to turn a unary plus or minus into a positive or negative number constant
        /// Empty methods in this class do nothing
        /// </summary>
        /// <param name="rpnList">List of tokens from the Expression class or interpreter inherited from it</param>
        protected virtual bool ConcatenatePlusMinus(List<ExpressionElement> rpnList)
        {
            return false;
        }

        /// <summary>
        /// Converts a string into a list of tokens
        /// </summary>
        /// <param name="expression">The string expression to tokenize</param>
        /// <returns></returns>
        /// <code>
        ///  example input string
        /// 'if (a + b before d/e - f[k*g]) then (g * h) end;'
        /// becomes
        /// 'if' '(' 'a' '+' 'b' 'before' 'd' '/' 'e' '-' 'f' '[' 'k' '*' 'g' ']' ')' 'then' '(' 'g' '*' 'h' ')' 'end' ';'
        /// </code>
        protected virtual List<String> ParseIntoTokens(string expression)
        {
            // Quote state is declared outside the token loop, but insideQuotes resets for each
            // token; a quoted token always ends at its closing quote.
            char currentQuoteChar = '\0', currentCloseQuote = '\0';
            if (String.IsNullOrEmpty(expression))
            {
                throw new ArgumentOutOfRangeException("expression", expression, "Value must not be null or empty.");
            }
            // Line endings are normalised before comments are removed, so a line comment pattern
            // can rely on "\r\n" endings.
            PreProcessInputString(ref expression);

            expression = RemoveCommentsRegEx(expression, this.LineCommentRegex);
            expression = RemoveComments(expression, this.OpenBlockCommentCharacters, this.CloseBlockCommentCharacters);

            int position = 0;
            List<string> retVal = new List<string>();
            while (position < expression.Length)
            {
                bool tokenDone = false;
                bool insideQuotes = false;
                StringBuilder token = new StringBuilder();
                while (!tokenDone && position < expression.Length)
                {
                    char testChar = expression[position++];
                    if (insideQuotes)
                    {
                        // A doubled quote character inside quotes is an escape: '' adds a single '
                        // to the token and does not close the string. MakeQuotedString produces
                        // this same form.
                        if (testChar == currentQuoteChar || testChar == currentCloseQuote)
                        {
                            if (position < expression.Length && testChar == expression[position])
                            {
                                token.Append(testChar);
                                position++;
                                continue;
                            }
                        }
                        // When the open and close quotes are the same character, a single
                        // occurrence falls through to this check and ends the token. An unclosed
                        // quote runs to the end of the expression and still produces a token.
                        if (testChar == currentCloseQuote)
                        {
                            insideQuotes = false;
                            tokenDone = true;
                        }
                        token.Append(testChar);
                    }
                    else
                    {
                        // Whitespace only ends a token that has content; leading whitespace is
                        // skipped.
                        if (this.IsSeparator(testChar))
                        {
                            if (token.Length != 0)
                            {
                                //we are done getting token, since we just hit white space
                                tokenDone = true;
                            }
                        }
                        else
                        {
                            if (this.IsOperator(testChar))
                            {
                                if (token.Length == 0)
                                {
                                    // If string begins with an operator, then this is an operator.
                                    token.Append(testChar);
                                    // Compound operators are built greedily, up to three
                                    // characters, and only when the operator starts a new token.
                                    // For example, with '<' as a first character and '>' as a
                                    // second, "<>" becomes one token.
                                    if (IsFirstCompoundOperator(testChar) && position < expression.Length && this.IsSecondCompoundOperator(expression[position]))
                                    {
                                        testChar = expression[position++];
                                        token.Append(testChar);
                                        if (position < expression.Length && this.IsThirdCompoundOperator(expression[position]))
                                        {
                                            testChar = expression[position++];
                                            token.Append(testChar);
                                        }
                                    }
                                }
                                else
                                {
                                    // in this case, the Operator is not at the beginning of the string
                                    // so we should process the string and return it on the next iteration
                                    position--;
                                }
                                tokenDone = true;
                            }
                            else
                            {
                                if (IsValidNameOrNumberChar(testChar))
                                {
                                    token.Append(testChar);
                                }
                                else
                                {
                                    if (IsOpenStringQuoteChar(testChar))
                                    {
                                        if (token.Length > 0)
                                        {
                                            //A quote char in the middle of the string does not start a quoted string.
                                            position--;
                                            tokenDone = true;
                                        }
                                        else
                                        {
                                            token.Append(testChar);
                                            insideQuotes = true;
                                            currentQuoteChar = testChar;
                                            currentCloseQuote = GetClosingStringQuoteChar();
                                        }
                                    }
                                    else
                                    {
                                        if (IsOpenReferenceQuoteChar(testChar))
                                        {
                                            if (token.Length > 0)
                                            {
                                                //A quote char in the middle of the string does not start a quoted string.
                                                position--;
                                                tokenDone = true;
                                            }
                                            else
                                            {
                                                token.Append(testChar);
                                                insideQuotes = true;
                                                currentQuoteChar = testChar;
                                                currentCloseQuote = GetClosingReferenceQuoteChar();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (token.Length > 0)
                {
                    // An empty expression after comments are removed gives an empty list, not an
                    // exception.
                    retVal.Add(PreProcessIndividualToken(token.ToString()));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Remove c-style or vbscript comment using a brute force approach.
        /// </summary>
        /// <param name="expression">The expression to process</param>
        /// <param name="commentStartString">Beginning delimiter, for example '&lt;!--'</param>
        /// <param name="commentEndString">Ending delimiter, for example '--&gt;'</param>
        /// <returns>Transformed expression.</returns>
        protected string RemoveComments(string expression, string commentStartString, string commentEndString)
        {
            if (String.IsNullOrEmpty(commentStartString))
            {
                return expression;
            }
            int position = 0;
            bool done = false;
            StringBuilder newString = new StringBuilder();

            // A start marker inside a quoted string or reference is text, not a comment.
            Regex commentStartRegex = new Regex(QuotedTextPattern() + Regex.Escape(commentStartString));
            while (position < expression.Length && !done)
            {
                Match commentStartMatch = commentStartRegex.Match(expression, position);
                while (commentStartMatch.Success && commentStartMatch.Groups["quoted"].Success)
                {
                    commentStartMatch = commentStartMatch.NextMatch();
                }
                int commentStart = commentStartMatch.Success ? commentStartMatch.Index : -1;
                if (commentStart >= 0)
                {
                    //got the start of a comment, so copy what we have so far into the new string
                    //and then scan till the comment is over
                    newString.Append(expression.Substring(position, commentStart - position));
                    int commentEnd = expression.IndexOf(commentEndString, commentStart + commentStartString.Length);
                    if (commentEnd < 0)
                    {
                        position = expression.Length;
                    }
                    else
                    {
                        position = commentEnd + commentEndString.Length;
                    }
                }
                else
                {
                    done = true;
                }
            }

            // Position stays 0 only when no comment starts at index 0 and no comment was found, so
            // the original string is returned without being copied.
            if (position == 0)
            {
                return expression;
            }
            else
            {
                newString.Append(expression.Substring(position));
                return newString.ToString();
            }
        }

        /// <summary>
        /// Remove Regex comment. Efficient, should be used instead of RemoveComments where possible
        /// </summary>
        /// <param name="expression">The expression to process</param>
        /// <param name="commentRegExString">Regex notation comment</param>
        /// <returns>Transformed expression.</returns>
        protected string RemoveCommentsRegEx(string expression, string commentRegExString)
        {
            if (String.IsNullOrEmpty(commentRegExString))
            {
                return expression;
            }
            RegexOptions regexOptions = RegexOptions.None;
            // The pattern is compiled on every call. Quoted strings, references and block comments
            // are matched first and kept, so a comment marker or quote inside them stays text.
            string blockComment = String.IsNullOrEmpty(OpenBlockCommentCharacters) ? String.Empty :
                "(?<quoted>" + Regex.Escape(OpenBlockCommentCharacters) + "[\\s\\S]*?(?:" + Regex.Escape(CloseBlockCommentCharacters) + "|\\z))|";
            Regex comment = new Regex(QuotedTextPattern() + blockComment + commentRegExString, regexOptions);
            string StringToDelete = String.Empty;
            string NewString = comment.Replace(expression, match => match.Groups["quoted"].Success ? match.Value : StringToDelete);
            return NewString;
        }

        /// <summary>
        /// A pattern for a quoted string or reference, in the group "quoted" and followed by "|",
        /// that stands ahead of a comment pattern; empty when the parser has no quotes.
        /// </summary>
        private string QuotedTextPattern()
        {
            string pattern = String.Empty;
            foreach (char[] quote in new[] { new[] { OpenStringQuoteChar, GetClosingStringQuoteChar() }, new[] { OpenReferenceQuoteChar, GetClosingReferenceQuoteChar() } })
            {
                if (quote[0] != '\0')
                {
                    // A doubled closing quote inside the text is an escaped quote.
                    string close = Regex.Escape(quote[1].ToString());
                    pattern += "(?<quoted>" + Regex.Escape(quote[0].ToString()) + "(?:" + close + close + "|(?!" + close + ")[\\s\\S])*" + close + ")|";
                }
            }
            return pattern;
        }

        /// <summary>
        /// The supported operators, should be sorted in order by operator to support lookup via binary search
        /// </summary>
        protected struct _structoperatormap
        {
            public string _label;
            public Expression.SupportedOperators _id;



            public _structoperatormap(string label, Expression.SupportedOperators id)
            {
                this._label = label;
                this._id = id;
            }
        }

        /// <summary>
        /// Adds delimiter and escapes all occurances of the quote character inside of the string.
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        /// <remarks>This method is useful if code needs to quote a string in a language agnostic way.
        /// It relies on the parser implementation to provide the delimiter and escape sequences.</remarks>
        protected string MakeQuotedString(string inputString)
        {
            StringBuilder retVal = new StringBuilder(inputString.Length + 20);
            retVal.Append(OpenStringQuoteChar);
            for (int i = 0; i < inputString.Length; i++)
            {
                retVal.Append(inputString[i]);
                // Each quote character is doubled so that ParseIntoTokens reads it back as one
                // literal character. When the open and close quotes are the same character, it is
                // doubled only once.
                if (inputString[i] == OpenStringQuoteChar)
                {
                    retVal.Append(OpenStringQuoteChar);
                }
                else
                {
                    if (inputString[i] == CloseStringQuoteChar)
                    {
                        retVal.Append(CloseStringQuoteChar);
                    }
                }
            }
            retVal.Append(CloseStringQuoteChar);
            return retVal.ToString();
        }

        /// <summary>
        /// Determines the element type of a token.
        /// </summary>
        /// <param name="token">The token to classify</param>
        protected virtual ExpressionElement.ElementTypes DetermineTokenType(string token)
        {
            ExpressionElement.ElementTypes retVal = ExpressionElement.ElementTypes.Undefined;
            if (!String.IsNullOrEmpty(token))
            {
                // Only the internal sub-expression markers are expected to begin with a control
                // character, since whitespace is never kept in a token.
                if (token[0] < ' ')
                {
                    retVal = ExpressionElement.ElementTypes.Internal;
                }
                else
                {
                    // Order matters here: operator lookup comes first, so a keyword wins over a
                    // variable with the same name. UnknownFunction is never treated as an operator
                    // at this point; it becomes one only when the next token is "(".
                    Expression.SupportedOperators operatorType = ConvertOperatorToID(token);
                    if (operatorType != Expression.SupportedOperators.Undefined &&
                        operatorType != Expression.SupportedOperators.UnknownFunction)
                    {
                        retVal = ExpressionElement.ElementTypes.Operator;
                    }
                    else if (IsNumber(token))
                    {
                        retVal = ExpressionElement.ElementTypes.NumericConstant;
                    }
                    else if (IsString(token) || IsFlagKeyword(token))
                    {
                        retVal = ExpressionElement.ElementTypes.StringConstant;
                    }
                    else if (IsReference(token))
                    {
                        retVal = ExpressionElement.ElementTypes.ReferenceConstant;
                    }
                    else if (IsNextTokenAnOpenParen() && operatorType == Expression.SupportedOperators.UnknownFunction)
                    {
                        retVal = ExpressionElement.ElementTypes.Operator;
                    }
                    else
                    {
                        retVal = ExpressionElement.ElementTypes.Variable;
                    }
                }
            }
            return retVal;
        }

        protected Expression.SupportedOperators ConvertOperatorToID(string token)
        {
            Expression.SupportedOperators retVal = Expression.SupportedOperators.Undefined;

            // Lookup ignores case, so keys in _operatorMap must be lowercase. ToLower follows the
            // current culture. The map must be set by a derived class before any call, or a
            // NullReferenceException is thrown.
            token = token.ToLower();

            if (token.Length == 1 && token[0] == this._parameterSepChar)
            {
                retVal = Expression.SupportedOperators.ArgSeparator;
            }
            else
            {
                if (this._operatorMap.Contains(token))
                {
                    retVal = (Expression.SupportedOperators)this._operatorMap[token];
                }
            }

            // A token that is not a known operator but starts like a function name
            // is treated as an unknown function.
            if (retVal == Expression.SupportedOperators.Undefined && token.Length > 0 && IsFunctionNameStartChar(token[0]))
            {
                retVal = Expression.SupportedOperators.UnknownFunction;
            }

            return retVal;
        }

        /// <summary>
        /// returns true if the next token in the expression is an open parenthesis
        /// </summary>
        protected bool IsNextTokenAnOpenParen()
        {
            if (this._currentPosition >= this._tokens.Count)
            {
                return false;
            }
            else
            {
                string token = this._tokens[this._currentPosition];
                if (token.CompareTo("(") == 0)
                {
                    return true;
                }
            }

            return false;
        }

        protected bool IsNumber(string token)
        {
            // An empty token returns true.
            for (int i = 0; i < token.Length; i++)
            {
                if (!Char.IsDigit(token[i]) && token[i] != this._decimalChar)
                {
                    return false;
                }
            }
            return true;
        }

        protected bool IsString(string token)
        {
            // The closing quote is compared with the value from GetClosingStringQuoteChar, so an
            // override of that method changes what counts as a string.
            if (token.Length > 1 && IsOpenStringQuoteChar(token[0]) && token[token.Length - 1] == GetClosingStringQuoteChar())
            {
                return true;
            }

            return false;
        }

        protected virtual bool IsFlagKeyword(string token)
        {
            return false;
        }
        /// <summary>
        /// Returns true if the token passed is a reference ([dim].[mem])
        /// </summary>
        /// <param name="token">The candidate token</param>
        /// <returns></returns>
        protected bool IsReference(string token)
        {
            if (token.Length > 1 && IsOpenReferenceQuoteChar(token[0]) && token[token.Length - 1] == GetClosingReferenceQuoteChar())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true if the argument c is a valid token separator. 
        /// Examples include white space
        /// </summary>
        /// <param name="c">The character to test</param>
        protected virtual bool IsSeparator(char c)
        {
            if (Char.IsWhiteSpace(c))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if the argument c is an operator. Examples include +, -, *, / , (, ).
        /// </summary>
        /// <param name="c"></param>
        protected virtual bool IsOperator(char c)
        {
            if (c == this._parameterSepChar || this.PrimaryOperartorChars.IndexOf(c) >= 0)
            {
                return true;
            }
            return false;
        }

        protected virtual bool IsFirstCompoundOperator(char c)
        {
            if (this.FirstOfCompoundOperartorChars.IndexOf(c) >= 0)
            {
                return true;
            }
            return false;
        }

        protected virtual bool IsSecondCompoundOperator(char c)
        {
            if (this.SecondOfCompoundOperartorChars.IndexOf(c) >= 0)
            {
                return true;
            }
            return false;
        }

        protected virtual bool IsThirdCompoundOperator(char c)
        {
            if (this.ThirdOfCompoundOperartorChars.IndexOf(c) >= 0)
            {
                return true;
            }
            return false;
        }

        protected virtual bool IsValidFunctionName(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return false;
            }

            if (!IsFunctionNameStartChar(name[0]))
            {
                return false;
            }
            for (int i = 1; i < name.Length; i++)
            {
                if (!this.IsValidNameChar(name[i]))
                {
                    return false;
                }
            }
            return true;
        }

        protected virtual bool IsFunctionNameStartChar(char c)
        {
            if (Char.IsLetter(c))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when a character is valid in a name or a numeric value.
        /// </summary>
        protected virtual bool IsValidNameOrNumberChar(char c)
        {
            // The decimal character is accepted anywhere, so "a.b" and "1.2.3" each stay one
            // token; only IsNumber and the conversion reject bad numbers.
            if (c == this._decimalChar || Char.IsLetterOrDigit(c) || ValidNameChars.IndexOf(c) >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when a character is valid as a non-starting character a valid name, variable name or function name.
        /// </summary>
        protected virtual bool IsValidNameChar(char c)
        {
            if (Char.IsLetterOrDigit(c) || ValidNameChars.IndexOf(c) >= 0)
            {
                return true;
            }
            return false;
        }

        protected virtual bool IsValidVariableName(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return false;
            }

            if (!this.IsVariableNameStartChar(name[0]))
            {
                return false;
            }
            for (int i = 1; i < name.Length; i++)
            {
                if (!this.IsValidNameChar(name[i]))
                {
                    return false;
                }
            }
            return true;
        }

        protected virtual bool IsVariableNameStartChar(char c)
        {
            if (Char.IsLetter(c))
            {
                return true;
            }
            return false;
        }

        protected virtual bool IsOpenStringQuoteChar(char c)
        {
            if (OpenStringQuoteChar == c)
            {
                return true;
            }
            return false;
        }

        protected virtual char GetClosingStringQuoteChar()
        {
            return CloseStringQuoteChar;
        }

        protected virtual bool IsOpenReferenceQuoteChar(char c)
        {
            if (OpenReferenceQuoteChar == c)
            {
                return true;
            }
            return false;
        }

        protected virtual char GetClosingReferenceQuoteChar()
        {
            return CloseReferenceQuoteChar;
        }

        protected virtual string StripStringQuotes(string token)
        {
            string retVal = token;
            if (token != null && token.Length > 1 && token[0] == OpenStringQuoteChar)
            {
                // Assumes the token ends with a closing quote; escaped doubled quotes inside are
                // left doubled.
                retVal = token.Substring(1, token.Length - 2);

            }
            return retVal;
        }

        protected virtual string StripReferenceQuotes(string token)
        {
            string retVal = null;
            if (token != null && token.Length > 1)
            {
                // With no reference quote configured, the token is returned whole. A one-character
                // token always gives null.
                if (OpenReferenceQuoteChar == '\0')
                {
                    retVal = token;
                }
                else
                {
                    retVal = token.Substring(1, token.Length - 2);
                }
            }
            return retVal;
        }

        protected virtual string StripVariableFlags(string token)
        {
            string retVal = token;
            return retVal;
        }

        protected virtual string CleanupString(string inStr)
        {
            string outStr = inStr;
            outStr = outStr.Trim();
            return outStr;
        }

        protected virtual string PreProcessIndividualToken(string token)
        {
            return token;
        }

        protected virtual void PreProcessInputString(ref string expression)
        {
            if (expression.IndexOf('\n') >= 0)
            {
                StringBuilder buf = new StringBuilder(expression);
                int added = 0;
                // Positions in buf shift by one for each inserted '\r', so the offset tracks them
                // while scanning the unchanged original string.
                for (int i = 0; i < expression.Length; i++)
                {
                    if (expression[i] == '\n')
                    {
                        // check for previous \r
                        if (i == 0 || expression[i - 1] != '\r')
                        {
                            buf.Insert(i + added, '\r');
                            added++;
                        }
                    }
                }

                if (added != 0)
                {
                    expression = buf.ToString();
                }
            }
        }
        #endregion

        /// <summary>
        /// Delegate definition to initialize operator object
        /// </summary>
        /// <param name="operatorType">type of operator to initialize</param>
        /// <param name="operatorElement">element to initialize</param>
        public delegate void InitializeOperator(ExpressionOperator operatorElement, Expression.SupportedOperators operatorType);                    
    }
}
