/*
 * Turns MDX query text into a function-call token form and records any named sets and members
 * declared in a WITH clause. The constructor fills the base parser's operator table, flag keywords
 * and character settings. PreProcessIndividualToken switches string quoting on WITH and SELECT
 * tokens. PreProcessTokens then rewrites the whole list in order: braces, tuples, decimals and
 * empty arguments first, then ConvertWithClause strips WITH definitions into _setMap and _calcMap,
 * then ConvertSelectClause rebuilds the query as SELECT ( CUBE (..) , SLICER (..) , AXIS (..) ...
 * ). ExpressionReferenceConstant is a locked reference-constant element that can be flagged as a
 * unique name.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace Dorveren.Reporting.ExpressionParser
{
    public class ParseMDX : ParseBase
    {
        /// <summary>
        /// States shared by the two token-walking state machines: ConvertWithClause steps through
        /// the WITH definition states and GetAxisTokens through the NON, PROPERTIES, ON and
        /// axis-number states, and each method starts at Initial.
        /// </summary>
        private enum ConvertState
        {
            Initial = 0,
            WithFound,
            CalculatedFound,
            TypeFound,
            NameFound,
            ASFound,
            ExpressionFound,
            SelectFound,
            FromFound,
            WhereFound,
            NonFound,
            PropertiesFound,
            OnFound,
            AxisFound,
            AxisComplete
        }

        /// <summary>
        /// Upper bound on axis numbers: GetAxisTokens accepts 0 to 127 and sizes its per-axis
        /// arrays to this value, indexing them directly by axis number.
        /// </summary>
        const int MAX_AXIS = 128;

        /// <summary>
        /// Maps a definition name to its expression text, for WITH SET definitions here and for
        /// WITH MEMBER or CALCULATED MEMBER definitions in _calcMap; both stay null until
        /// SetExpressionVariable stores the first definition of that kind.
        /// </summary>
        private Dictionary<string, string> _setMap = null;
        private Dictionary<string, string> _calcMap = null;
        /// <summary>
        /// Only the keys matter: every value is 0, and IsFlagKeyword lowercases its input before
        /// testing membership.
        /// </summary>
        private Dictionary<string, int> _flagKeywordMap = null;

        #region constructors
        /// <summary>
        /// Stores the current dimension and member in the base fields, then configures the base
        /// parser for MDX; every operator key is written in lower case.
        /// </summary>
        public ParseMDX(string currentDimension, string currentMember)
        {
            this._currentDimension = currentDimension;
            this._currentMember = currentMember;

            // The table's initial capacity is the map size times 1.33, truncated by the int cast:
            // (int)(88 * 1.33) = (int)117.04 = 117.
            this._operatorMapSize = 88;
            this._operatorMap = new Hashtable((int)(this._operatorMapSize * 1.33));      // hashtable is a bit quicker than an indexed array

            // MDX function equivalents
            this._operatorMap.Add(".", Expression.SupportedOperators.RefSeparator);
            this._operatorMap.Add("&", Expression.SupportedOperators.UniqueNameFmt);
            // "set" and "tuple" are the targets of PreProcessTokens, which rewrites "{" as "Set ("
            // and inserts "Tuple" in front of a parenthesised tuple.
            this._operatorMap.Add("set", Expression.SupportedOperators.Set);
            this._operatorMap.Add("tuple", Expression.SupportedOperators.Tuple);

            // Arithmetic Operators
            this._operatorMap.Add("+", Expression.SupportedOperators.Plus);
            this._operatorMap.Add("-", Expression.SupportedOperators.Minus);
            this._operatorMap.Add("*", Expression.SupportedOperators.Multiply);
            this._operatorMap.Add("/", Expression.SupportedOperators.Divide);
            this._operatorMap.Add("(", Expression.SupportedOperators.LeftParen);
            this._operatorMap.Add(")", Expression.SupportedOperators.RightParen);
            this._operatorMap.Add("iif", Expression.SupportedOperators.IfThenElse);

            // Relational Operators
            this._operatorMap.Add("=", Expression.SupportedOperators.Equal);
            this._operatorMap.Add("<", Expression.SupportedOperators.LessThan);
            this._operatorMap.Add(">", Expression.SupportedOperators.GreaterThan);
            this._operatorMap.Add(">=", Expression.SupportedOperators.GreaterThanOrEqual);
            this._operatorMap.Add("<=", Expression.SupportedOperators.LessThanOrEqual);
            this._operatorMap.Add("<>", Expression.SupportedOperators.NotEqual);
            this._operatorMap.Add("not", Expression.SupportedOperators.UnaryNot);
            this._operatorMap.Add("and", Expression.SupportedOperators.And);
            this._operatorMap.Add("or", Expression.SupportedOperators.Or);

            // other operators
            this._operatorMap.Add("||", Expression.SupportedOperators.StringConcat);
            this._operatorMap.Add(":", Expression.SupportedOperators.RangeSeparator);
            this._operatorMap.Add("isancestor", Expression.SupportedOperators.IsAncestor);
            this._operatorMap.Add("isleaf", Expression.SupportedOperators.IsLeaf);
            this._operatorMap.Add("is", Expression.SupportedOperators.Is);

            // MDX function support
            this._operatorMap.Add("descendants", Expression.SupportedOperators.Descendants);
            this._operatorMap.Add("except", Expression.SupportedOperators.Except);
            this._operatorMap.Add("currentmember", Expression.SupportedOperators.CurrentMember);
            this._operatorMap.Add("datamember", Expression.SupportedOperators.DataMember);
            this._operatorMap.Add("crossjoin", Expression.SupportedOperators.CrossJoin);
            this._operatorMap.Add("count", Expression.SupportedOperators.Count);
            // Reached through PreProcessTokens, which renames count to DotCount when a "."
            // precedes it, so ".Count" and "Count ( ... )" map to different operators.
            this._operatorMap.Add("dotcount", Expression.SupportedOperators.DotCount);
            this._operatorMap.Add("children", Expression.SupportedOperators.Children);
            this._operatorMap.Add("siblings", Expression.SupportedOperators.Siblings);
            this._operatorMap.Add("parent", Expression.SupportedOperators.Parent);
            this._operatorMap.Add("hierarchy", Expression.SupportedOperators.Hierarchy);
            // PreProcessTokens inserts "null" between adjacent commas, and ConvertSelectClause and
            // GetAxisTokens write it for a missing WHERE clause or an empty axis list, so those
            // fillers resolve through this key.
            this._operatorMap.Add("null", Expression.SupportedOperators.Null);
            this._operatorMap.Add("defaultmember", Expression.SupportedOperators.DefaultMember);
            this._operatorMap.Add("levels", Expression.SupportedOperators.Levels);
            // PreProcessTokens renames levels to hlevels when a "." follows it, which selects this
            // entry instead of "levels".
            this._operatorMap.Add("hlevels", Expression.SupportedOperators.HLevels);
            this._operatorMap.Add("distinct", Expression.SupportedOperators.Distinct);
            this._operatorMap.Add("hierarchize", Expression.SupportedOperators.Hierarchize);
            this._operatorMap.Add("addcalculatedmembers", Expression.SupportedOperators.AddCalculatedMembers);
            this._operatorMap.Add("allmembers", Expression.SupportedOperators.AllMembers);
            this._operatorMap.Add("members", Expression.SupportedOperators.Members);
            this._operatorMap.Add("lastperiods", Expression.SupportedOperators.LastPeriods);
            this._operatorMap.Add("periodstodate", Expression.SupportedOperators.PeriodsToDate);
            this._operatorMap.Add("filter", Expression.SupportedOperators.Filter);
            this._operatorMap.Add("avg", Expression.SupportedOperators.Avg);
            this._operatorMap.Add("min", Expression.SupportedOperators.Min);
            this._operatorMap.Add("max", Expression.SupportedOperators.Max);
            this._operatorMap.Add("sum", Expression.SupportedOperators.MDXSum);
            this._operatorMap.Add("name", Expression.SupportedOperators.Name);
            this._operatorMap.Add("order", Expression.SupportedOperators.Order);
            this._operatorMap.Add("level", Expression.SupportedOperators.Level);
            this._operatorMap.Add("uniquename", Expression.SupportedOperators.UniqueNameOper);
            this._operatorMap.Add("strtoset", Expression.SupportedOperators.StrToSet);
            this._operatorMap.Add("strtovalue", Expression.SupportedOperators.StrToValue);
            this._operatorMap.Add("strtotuple", Expression.SupportedOperators.StrToTuple);
            this._operatorMap.Add("bottomcount", Expression.SupportedOperators.BottomCount);
            this._operatorMap.Add("bottompercent", Expression.SupportedOperators.BottomPercent);
            this._operatorMap.Add("bottomsum", Expression.SupportedOperators.BottomSum);
            this._operatorMap.Add("topcount", Expression.SupportedOperators.TopCount);
            this._operatorMap.Add("toppercent", Expression.SupportedOperators.TopPercent);
            this._operatorMap.Add("topsum", Expression.SupportedOperators.TopSum);
            this._operatorMap.Add("properties", Expression.SupportedOperators.Properties);
            this._operatorMap.Add("head", Expression.SupportedOperators.Head);
            this._operatorMap.Add("subset", Expression.SupportedOperators.Subset);
            this._operatorMap.Add("tail", Expression.SupportedOperators.Tail);
            this._operatorMap.Add("ascendants", Expression.SupportedOperators.Ascendants);
            this._operatorMap.Add("generate", Expression.SupportedOperators.Generate);
            this._operatorMap.Add("intersect", Expression.SupportedOperators.Intersect);
            this._operatorMap.Add("union", Expression.SupportedOperators.Union);
            this._operatorMap.Add("item", Expression.SupportedOperators.Item);
            this._operatorMap.Add("ordinal", Expression.SupportedOperators.Ordinal);
            this._operatorMap.Add("aggregate", Expression.SupportedOperators.Aggregate);
            this._operatorMap.Add("calculationpassvalue", Expression.SupportedOperators.CalculationPassValue);
            this._operatorMap.Add("dimensions", Expression.SupportedOperators.Dimensions);
            this._operatorMap.Add("isempty", Expression.SupportedOperators.IsEmpty);
            this._operatorMap.Add("nonemptycrossjoin", Expression.SupportedOperators.NonEmptyCrossjoin);
            this._operatorMap.Add("rank", Expression.SupportedOperators.Rank);
            this._operatorMap.Add("variance", Expression.SupportedOperators.Variance);
            this._operatorMap.Add("visualtotals", Expression.SupportedOperators.VisualTotals);
            // These five names are the ones ConvertSelectClause and GetAxisTokens write into the
            // rebuilt token list, so they must stay in the table for the converted query to
            // resolve.
            this._operatorMap.Add("axis", Expression.SupportedOperators.Axis);
            this._operatorMap.Add("select", Expression.SupportedOperators.Select);
            this._operatorMap.Add("slicer", Expression.SupportedOperators.Slicer);
            this._operatorMap.Add("cube", Expression.SupportedOperators.Cube);
            this._operatorMap.Add("dimprop", Expression.SupportedOperators.DimProp);

            // A capacity of 20 leaves room above the 17 keywords added here.
            this._flagKeywordMap = new Dictionary<string, int>(20);
            this._flagKeywordMap.Add("self", 0);
            this._flagKeywordMap.Add("self_and_after", 0);
            this._flagKeywordMap.Add("after", 0);
            this._flagKeywordMap.Add("self_and_before", 0);
            this._flagKeywordMap.Add("before", 0);
            this._flagKeywordMap.Add("self_before_after", 0);
            this._flagKeywordMap.Add("before_after", 0);
            this._flagKeywordMap.Add("leaves", 0);
            this._flagKeywordMap.Add("includeempty", 0);
            this._flagKeywordMap.Add("excludeempty", 0);
            this._flagKeywordMap.Add("post", 0);
            this._flagKeywordMap.Add("all", 0);
            this._flagKeywordMap.Add("asc", 0);
            this._flagKeywordMap.Add("desc", 0);
            this._flagKeywordMap.Add("basc", 0);
            this._flagKeywordMap.Add("bdesc", 0);
            this._flagKeywordMap.Add("constrained", 0);

            // PreProcessTokens uses these two characters to join split numbers and to spot empty
            // arguments, and IsStartOfTuple uses the separator to find top-level commas.
            this._decimalChar = '.';
            this._parameterSepChar = ',';

            // Square brackets delimit references such as [Measures].[Sales].
            this.OpenReferenceQuoteChar = '[';
            this.CloseReferenceQuoteChar = ']';

            // Double quotes are the string quotes until a WITH token switches them to apostrophes
            // in PreProcessIndividualToken; a SELECT token switches them back.
            this.OpenStringQuoteChar = '"';
            this.CloseStringQuoteChar = '"';

            // in MDX apostrophe (') can be used in place of double-quotes ("), but only in
            // references and only after the WITH keyword
            this.ValidNameChars = "$'_";

            // The braces are listed with the operators because PreProcessTokens expects "{" and
            // "}" as whole tokens of their own.
            this.PrimaryOperartorChars = "+-/*<>=():|.&{}";

            // The two-character operators in the map (>=, <=, <>, ||) each start with a character
            // from the first set and end with one from the second; the third set is empty.
            this.FirstOfCompoundOperartorChars = "<>=|";
            this.SecondOfCompoundOperartorChars = ">=|";
            this.ThirdOfCompoundOperartorChars = "";

            this.OpenBlockCommentCharacters = "/*";
            this.CloseBlockCommentCharacters = "*/";

            this.OpenLineCommentCharacters = "//";
            this.CloseLineCommentCharacters = "\r";
        }
        #endregion constructors


        #region public methods
        /// <summary>
        /// Returns the dictionary object itself, filled during token preprocessing, so callers
        /// share it with this parser; it is null if no WITH SET definition has been stored.
        /// </summary>
        public Dictionary<string, string> GetSetDefinitions()
        {
            return this._setMap;
        }

        /// <summary>
        /// Same as GetSetDefinitions but for MEMBER and CALCULATED MEMBER definitions; null until
        /// one has been stored.
        /// </summary>
        public Dictionary<string, string> GetCalcDefinitions()
        {
            return this._calcMap;
        }

        #endregion public methods


        #region private and protected methods
        /// <summary>
        /// Works on one token at a time. WITH switches string quoting to apostrophes and takes the
        /// apostrophe out of the name characters, and SELECT restores the constructor's
        /// double-quote settings. Any other token wrapped in apostrophes comes back with double
        /// quotes instead, e.g. 'a + b' becomes "a + b", so WITH strings reach ConvertWithClause in
        /// the same form as strings after SELECT.
        /// </summary>
        protected override string PreProcessIndividualToken(string token)
        {

            if (string.Compare(token, "WITH", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                this.OpenStringQuoteChar = '\'';
                this.CloseStringQuoteChar = '\'';
                this.ValidNameChars = "$_";                     // allow use of single-quote (') to delimit names after WITH keyword processed
            }
            else if (string.Compare(token, "SELECT", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                this.OpenStringQuoteChar = '"';
                this.CloseStringQuoteChar = '"';
                this.ValidNameChars = "$'_";
            }
            else if (token.Length > 1 && token[0] == '\'' && token[token.Length - 1] == '\'')
            {
                // The Length > 1 test keeps a lone apostrophe from counting as both the opening
                // and the closing quote; '' becomes an empty double-quoted string.
                token = '"' + token.Substring(1, token.Length - 2) + '"';     // convert from single to double quotes
            }

            return token;
        }

        /// <summary>
        /// Rewrites the list in place in one forward pass, then hands it to ConvertWithClause and
        /// ConvertSelectClause. That order matters: WITH expressions are captured as text after
        /// braces and tuples have been rewritten, and ConvertSelectClause needs the WITH tokens
        /// gone so that SELECT is first. Each branch that inserts a token also moves i past it, so
        /// the inserted token is not examined again.
        /// </summary>
        protected override void PreProcessTokens(List<string> tokens)
        {
            string token = string.Empty;

            for (int i = 0; i < tokens.Count; i++)
            {
                token = tokens[i];

                if (token.CompareTo("{") == 0)
                {
                    tokens[i] = "Set";  // Map "{" -> "set" with embedded parentheses
                    // ++i moves onto the inserted "(" so the loop's increment steps past it, and
                    // the brace's own parenthesis is never tested as a tuple start.
                    tokens.Insert(++i, "(");
                }
                else if (token.CompareTo("}") == 0)
                {
                    tokens[i] = ")";   // Map "}" -> ")"
                }
                else if (token.CompareTo("(") == 0 && IsStartOfTuple(tokens, i))
                {
                    // Insert(i++, ...) puts Tuple at i, shifts the paren to i + 1 and leaves i on
                    // the paren, so the loop moves on after it; ( [A] , [B] ) becomes Tuple ( [A]
                    // , [B] ).
                    tokens.Insert(i++, "Tuple");    // insert a tuple keyword BEFORE the paren
                }
                else if (token.Length == 1 && token[0] == this._decimalChar)
                {
                    // combine number around decimal token
                    if (i > 0 && IsNumber(tokens[i - 1]))
                    {
                        // Joins a number before the dot and steps i back onto the joined token, so
                        // the next check can append the digits after it: 12 . 5 becomes 12. and
                        // then 12.5, and . 5 alone becomes .5.
                        token = tokens[i - 1] + token;
                        tokens[i - 1] = token;
                        tokens.RemoveAt(i);
                        --i;
                    }

                    if (i + 1 < tokens.Count && IsNumber(tokens[i + 1]))
                    {
                        token += tokens[i + 1];
                        tokens[i] = token;
                        tokens.RemoveAt(i + 1);
                    }
                }
                else if (string.Compare(token, "count", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    // change count to dotcount if it is preceeded by a dot
                    if (i > 0 && tokens[i - 1] == ".")
                    {
                        token = "DotCount";
                        tokens[i] = token;
                    }
                }
                else if (string.Compare(token, "levels", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    // change levels to hlevels if it is followed by a dot
                    if (i < tokens.Count - 1 && tokens[i + 1] == ".")
                    {
                        token = "hlevels";
                        tokens[i] = token;
                    }
                }
                else if (token.Length == 1 && token[0] == this._parameterSepChar && i > 0)
                {
                    // Two separators in a row mean an empty argument, so "null" is inserted
                    // between them and i is left on the second comma; f ( a , , b ) becomes f ( a
                    // , null , b ).
                    token = tokens[i-1];
                    if (token.Length == 1 && token[0] == this._parameterSepChar)
                    {
                        tokens.Insert(i++, "null");
                    }
                }
            }

            this.ConvertWithClause(tokens);
            this.ConvertSelectClause(tokens);
        }

        /// <summary>
        /// Null and empty tokens are rejected before ToLowerInvariant is called, which would
        /// otherwise throw on null; matching is case-insensitive, so ASC and asc both count.
        /// </summary>
        protected override bool IsFlagKeyword(string token)
        {
            if (token == null || token == string.Empty)
                return false;

            return this._flagKeywordMap.ContainsKey(token.ToLowerInvariant());
        }

        /// <summary>
        /// Scans forward from the token after the "(" at startIndex, tracking nested parentheses,
        /// and decides at the first comma at nesting level zero. It is a tuple when the paren
        /// starts the list, when the token before it fails IsValidFunctionName, or when that token
        /// is WHERE; otherwise the comma separates function arguments. Reaching the matching ")" or
        /// the end of the list first means no tuple: ( [A] ) stays a plain group, ( [A] , [B] ) is
        /// a tuple, and Crossjoin ( [A] , [B] ) is a call.
        /// </summary>
        private bool IsStartOfTuple(List<string> tokens, int startIndex)
        {
            bool endOfParams = false;
            bool isTuple = false;

            int parenLevel = 0;
            for (int i = startIndex + 1; !endOfParams && !isTuple && i < tokens.Count; i++)
            {
                string token = tokens[i];

                if (token.CompareTo("(") == 0)
                {
                    parenLevel++;
                }
                else if (token.CompareTo(")") == 0)
                {
                    if (parenLevel == 0)
                    {
                        endOfParams = true;
                    }
                    else
                    {
                        parenLevel--;
                    }
                }
                else if (token.CompareTo(this._parameterSepChar.ToString()) == 0 && (parenLevel == 0))
                {
                    // check to see if this is a structure parameter list
                    if (startIndex == 0 || !IsValidFunctionName(tokens[startIndex - 1]) || string.Compare(tokens[startIndex - 1], "where", StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        isTuple = true; // this is a tuple
                    }
                    else
                    {
                        endOfParams = true;     // this is a function parameter list
                    }
                }
            }

            return isTuple;
        }

        /// <summary>
        /// Removes each WITH definition from the list and records it through SetExpressionVariable,
        /// stopping at the first SELECT. SET, MEMBER or CALCULATED MEMBER after WITH starts a
        /// definition, and name tokens up to AS are concatenated. The expression is either one
        /// quoted string or the following tokens up to the next definition keyword or SELECT.
        /// Tokens before WITH, and tokens after it that start no definition, stay in the list.
        /// </summary>
        protected void ConvertWithClause(List<string> tokens)
        {
            string token = string.Empty;
            string variableName = string.Empty;
            string variableExpression = string.Empty;
            bool convertToSet = true;

            ConvertState state = ConvertState.Initial;

            for (int i = 0; i < tokens.Count; i++)
            {
                token = tokens[i];

                if (string.Compare(token, "SELECT", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    if (state == ConvertState.ASFound)
                    {
                        // A definition still collecting an unquoted expression is completed here,
                        // so WITH SET X AS [A] SELECT ... stores X as "[A]".
                        this.SetExpressionVariable(variableName, variableExpression, convertToSet);
                    }
                    state = ConvertState.SelectFound;
                    break;
                }

                switch (state)
                {
                    case ConvertState.Initial:
                        {
                            // check for WITH
                            if (string.Compare(token, "WITH", StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                // drop WITH token
                                tokens.RemoveAt(i--);

                                // RemoveAt(i--) throughout this method deletes the current token
                                // and steps back, so the token that moved into its slot is read on
                                // the next pass.
                                state = ConvertState.WithFound;
                            }
                            break;
                        }

                    case ConvertState.WithFound:
                        {
                            // check for SET, MEMBER or CALCULATED
                            if (string.Compare(token, "SET", StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                // drop SET token
                                tokens.RemoveAt(i--);
                                convertToSet = true;
                                variableName = string.Empty;
                                state = ConvertState.TypeFound;
                            }
                            else if (string.Compare(token, "MEMBER", StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                // drop MEMBER token
                                tokens.RemoveAt(i--);
                                convertToSet = false;
                                variableName = string.Empty;
                                state = ConvertState.TypeFound;
                            }
                            else if (string.Compare(token, "CALCULATED", StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                // drop CALCULATED token
                                tokens.RemoveAt(i--);

                                state = ConvertState.CalculatedFound;
                            }
                            break;
                        }

                    case ConvertState.CalculatedFound:
                        {
                            // check for MEMBER
                            if (string.Compare(token, "MEMBER", StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                // drop MEMBER token
                                tokens.RemoveAt(i--);
                                convertToSet = false;
                                variableName = string.Empty;
                                state = ConvertState.TypeFound;
                            }
                            else
                            {
                                throw new ArgumentException("Input parsing error, expected to find \"MEMBER\" and found \"" + token + "\" instead.");
                            }
                            break;
                        }

                    // Every token between the type keyword and AS is removed; name pieces are
                    // concatenated without spaces, so [Measures] . [Profit] gives
                    // [Measures].[Profit] before the reference quotes are stripped.
                    case ConvertState.TypeFound:
                        {
                            // check for AS
                            tokens.RemoveAt(i--);

                            if (string.Compare(token, "AS", StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                variableExpression = string.Empty;
                                variableName = this.StripReferenceQuotes(variableName);
                                state = ConvertState.ASFound;
                            }
                            else
                            {
                                variableName += token;
                            }
                            break;
                        }

                    // An expression ends at a quoted string or at the keyword of the next
                    // definition. An unquoted expression is its tokens joined with single
                    // spaces.
                    case ConvertState.ASFound:
                        // check for string, SET, CALCULATED or MEMBER
                        if (IsString(token))
                        {
                            // A quoted expression ends the definition at once: WITH MEMBER X AS 'a
                            // + b' arrives as "a + b" (PreProcessIndividualToken swapped the
                            // apostrophes), is stored without quotes, and the machine returns to
                            // WithFound for the next keyword.
                            variableExpression = this.StripStringQuotes(token);
                            this.SetExpressionVariable(variableName, variableExpression, convertToSet);
                            tokens.RemoveAt(i--);
                            state = ConvertState.WithFound;
                        }
                        else if ((string.Compare(token, "SET", StringComparison.InvariantCultureIgnoreCase) == 0 && (i + 1 >= tokens.Count || tokens[i + 1] != "(")) ||
                                    string.Compare(token, "CALCULATED", StringComparison.InvariantCultureIgnoreCase) == 0 ||
                                    string.Compare(token, "MEMBER", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            // SET counts as a new definition only when no "(" follows, because the
                            // brace rewrite turned {..} inside an expression into Set ( .. ); AS
                            // {[A]} is kept as the text "Set ( [A] )". The keyword stays in the
                            // list and i steps back, so WithFound reads it again.
                            this.SetExpressionVariable(variableName, variableExpression, convertToSet);
                            --i;
                            state = ConvertState.WithFound;
                        }
                        else
                        {
                            if (variableExpression.Length > 0)
                                variableExpression += " ";
                            variableExpression += token;
                            tokens.RemoveAt(i--);
                        }
                        break;

                }
            }
        }

        /// <summary>
        /// Records the last positions of SELECT, FROM and WHERE, then replaces the whole list with
        /// one SELECT call. Its arguments are CUBE with the cube name, SLICER with the WHERE tokens
        /// or null, and the converted axes. A list without SELECT is left alone; a SELECT at any
        /// index but 0, or a missing FROM, throws ArgumentException. SELECT Set ( [A] ) ON COLUMNS
        /// FROM [Sales] becomes SELECT ( CUBE ( "[Sales]" ) , SLICER ( null ) , AXIS ( 0 , 0 , Set
        /// ( [A] ) ) ).
        /// </summary>
        protected void ConvertSelectClause(List<string> tokens)
        {
            string token = string.Empty;

            int whereIndex = -1;
            int selectIndex = -1;
            int fromIndex = -1;

            for (int i = 0; i < tokens.Count; i++)
            {
                token = tokens[i];

                if (string.Compare(token, "SELECT", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    selectIndex = i;
                }
                else if (string.Compare(token, "FROM", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    fromIndex = i;
                }
                else if (string.Compare(token, "WHERE", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    whereIndex = i;
                }
            }

            if (selectIndex < 0)
                // not a select query.
                return;

            if (selectIndex != 0)
                throw new ArgumentException("Input parsing error, SELECT statement was not first.");

            if (fromIndex < 0)
                throw new ArgumentException("Input parsing error, SELECT statement without FROM clause.");

            // The axis tokens lie strictly between SELECT and FROM; GetAxisTokens also overwrites
            // named axes in tokens with their numbers, which has no lasting effect here because
            // tokens is rebuilt below.
            List<string> axisTokens = this.GetAxisTokens(tokens, selectIndex + 1, fromIndex - 1);
            List<string> newTokens = new List<string>(tokens.Count);

            // add a select function wrapper
            newTokens.Add("SELECT");
            newTokens.Add("(");

            // add a cube function with the cube name
            newTokens.Add("CUBE");
            newTokens.Add("(");
            // Only the single token after FROM becomes the cube name, wrapped in double quotes, so
            // [Sales] becomes "[Sales]"; tokens between it and WHERE are not copied.
            token = "\"" + tokens[fromIndex + 1] + "\"";
            newTokens.Add(token);
            newTokens.Add(")");
            newTokens.Add(",");

            // add a slicer function
            newTokens.Add("SLICER");
            newTokens.Add("(");
            // The slicer takes every token from after WHERE to the end of the list; if WHERE is
            // the last token, CopyTokensTo copies nothing and the slicer call is left empty.
            if (whereIndex >= 0)
            {
                // add any optional where clause
                this.CopyTokensTo(newTokens, tokens, whereIndex + 1, -1);
            }
            else
            {
                newTokens.Add("null");
            }
            newTokens.Add(")");
            newTokens.Add(",");

            // add the converted axis tokens
            this.CopyTokensTo(newTokens, axisTokens, 0, -1);

            // close function wrapper
            newTokens.Add(")");

            // The input list is emptied and refilled rather than replaced, so the caller's own
            // list object carries the result.
            tokens.Clear();
            tokens.AddRange(newTokens);
        }


        /// <summary>
        /// Walks tokens startIndex..endIndex inclusive, collecting each axis's set tokens, optional
        /// NON EMPTY and PROPERTIES, then its number from ON, with a comma required after each
        /// axis. Axes come out in numeric order, whatever order they were written in, as AXIS ( n ,
        /// nonEmpty , definition [, properties] ) joined by commas, or as a single null when there
        /// are none. Numbers must run 0..count-1 with no gaps or repeats: ON 0 then ON 2, or ON 0
        /// twice, gives axisCount 2 with slot 1 empty, and both throw "missing axis 1".
        /// </summary>
        protected List<string> GetAxisTokens(List<string> tokens, int startIndex, int endIndex)
        {
            // arrays of axis functions
            List<string>[] axisDefinitions = null;
            List<string> currentAxisDefinition = null;
            int axisCount = 0;

            List<string>[] axisProperties = null;
            List<string> currentAxisProperties = null;

            bool isNonEmpty = false;
            bool[] isNonEmptyAxis = null;

            string token = string.Empty;
            ConvertState state = ConvertState.Initial;

            for (int i = startIndex; i <= endIndex; i++)
            {
                token = tokens[i];

                switch (state)
                {
                    case ConvertState.Initial:
                        // A fresh definition list starts after each completed axis, because
                        // AxisFound hands the current list to the axis array and then nulls it.
                        if (currentAxisDefinition == null)
                            currentAxisDefinition = new List<string>(tokens.Count);

                        if (string.Compare(token, "NON", StringComparison.InvariantCultureIgnoreCase) == 0)
                            state = ConvertState.NonFound;

                        else if (string.Compare(token, "ON", StringComparison.InvariantCultureIgnoreCase) == 0)
                            state = ConvertState.OnFound;

                        else if (string.Compare(token, "PROPERTIES", StringComparison.InvariantCultureIgnoreCase) == 0 &&
                                currentAxisDefinition[currentAxisDefinition.Count - 1] != ".")
                        {
                            // properties keyword not being used as a dimension member
                            currentAxisProperties = new List<string>();
                            // Every token from here up to ON goes into the properties list, and a
                            // DIMENSION keyword just before PROPERTIES is taken back out of the
                            // set definition.
                            state = ConvertState.PropertiesFound;

                            // remove any "dimension" keyword
                            if (currentAxisDefinition.Count > 0 && string.Compare(currentAxisDefinition[currentAxisDefinition.Count - 1], "DIMENSION", StringComparison.InvariantCultureIgnoreCase) == 0)
                                currentAxisDefinition.RemoveAt(currentAxisDefinition.Count - 1);

                        }
                        else
                            // preserve all other tokens
                            currentAxisDefinition.Add(token);

                        break;

                    // Each property name becomes DimProp ( "name" ), while tokens starting with a
                    // comma or a dot pass through unchanged; PROPERTIES MEMBER_CAPTION , LEVEL
                    // gives DimProp ( "MEMBER_CAPTION" ) , DimProp ( "LEVEL" ).
                    case ConvertState.PropertiesFound:
                        if (string.Compare(token, "ON", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            state = ConvertState.OnFound;
                        }
                        else
                        {
                            // convert property name to a dim prop call
                            if (token[0] != ',' && token[0] != '.')
                            {
                                token = '"' + token + '"';    // quote the property name

                                currentAxisProperties.Add("DimProp");
                                currentAxisProperties.Add("(");
                                currentAxisProperties.Add(token);
                                currentAxisProperties.Add(")");
                            }
                            else
                            {
                                currentAxisProperties.Add(token);
                            }
                        }
                        break;

                    // NON must be followed by EMPTY; the flag applies to the axis whose ON comes
                    // next and is reset once that axis is stored.
                    case ConvertState.NonFound:
                        if (string.Compare(token, "EMPTY", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            isNonEmpty = true;
                            state = ConvertState.Initial;
                        }
                        else
                            throw new ArgumentException("Input parsing error, expected to find EMPTY keyword and found \"" + token + "\" instead.");

                        break;

                    // COLUMNS through CHAPTERS are written into the list as 0 to 4, and i steps
                    // back so AxisFound reads the number. AXIS is consumed so that its number or
                    // (number) follows. Any other token, such as 1 in ON 1, is stepped back and
                    // read as the number itself.
                    case ConvertState.OnFound:
                        if (string.Compare(token, "COLUMNS", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            tokens[i] = "0";
                            --i;
                            state = ConvertState.AxisFound;
                        }
                        else if (string.Compare(token, "ROWS", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            tokens[i] = "1";
                            --i;
                            state = ConvertState.AxisFound;
                        }
                        else if (string.Compare(token, "PAGES", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            tokens[i] = "2";
                            --i;
                            state = ConvertState.AxisFound;
                        }
                        else if (string.Compare(token, "SECTIONS", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            tokens[i] = "3";
                            --i;
                            state = ConvertState.AxisFound;
                        }
                        else if (string.Compare(token, "CHAPTERS", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            tokens[i] = "4";
                            --i;
                            state = ConvertState.AxisFound;
                        }
                        else if (string.Compare(token, "AXIS", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            state = ConvertState.AxisFound;
                        }
                        else
                        {
                            --i;
                            state = ConvertState.AxisFound;
                        }
                        break;

                    // Reads a plain number or a parenthesised one: at "(" it reads the next token
                    // and moves i ahead by two, onto the closing token, which the loop then skips,
                    // so AXIS ( 2 ) yields 2. Anything else, or a number outside 0..127, throws
                    // ArgumentException.
                    case ConvertState.AxisFound:
                        int axisNumber = -1;
                        if (IsNumber(token))
                        {
                            axisNumber = Convert.ToInt32(token);
                        }
                        else if (string.Compare(token, "(", StringComparison.InvariantCultureIgnoreCase) == 0 && i+2 <= endIndex)
                        {
                            // see if the axis number is parenthesized
                            token = tokens[i+1];
                            i += 2;
                            if (IsNumber(token))
                                axisNumber = Convert.ToInt32(token);
                        }

                        if (axisNumber < 0 || axisNumber >= ParseMDX.MAX_AXIS)
                            throw new ArgumentException("Input parsing error, expected to find axis identifier and found \"" + token + "\" instead.");

                        // The per-axis arrays are created at the first axis and indexed by axis
                        // number, so a repeated number overwrites the earlier axis while axisCount
                        // still goes up.
                        if (axisDefinitions == null)
                        {
                            axisDefinitions = new List<string>[ParseMDX.MAX_AXIS];
                            axisProperties = new List<string>[ParseMDX.MAX_AXIS];
                            isNonEmptyAxis = new bool[ParseMDX.MAX_AXIS];
                        }

                        axisDefinitions[axisNumber] = currentAxisDefinition;
                        currentAxisDefinition = null;

                        axisProperties[axisNumber] = currentAxisProperties;
                        currentAxisProperties = null;

                        isNonEmptyAxis[axisNumber] = isNonEmpty;
                        isNonEmpty = false;

                        ++axisCount;

                        state = ConvertState.AxisComplete;
                        break;

                    case ConvertState.AxisComplete:
                        if (token == ",")
                        {
                            state = ConvertState.Initial;
                        }
                        else
                            throw new ArgumentException("Input parsing error, expected to find a comma and found \"" + token + "\" instead.");

                        break;
                }
            }

            // If any axes were found, the last state must be AxisComplete, so a trailing comma
            // fails. If none were found, the state must still be Initial, as with SELECT FROM
            // [Sales], where the loop never runs.
            if ((axisCount > 0 && state != ConvertState.AxisComplete) || (axisCount == 0 && state != ConvertState.Initial) )
                throw new ArgumentException("Input parsing error, unexpected end of axis near \"" + token + "\"");

            List<string> axisTokens = new List<string>(tokens.Count);

            // convert axisDefinitions into selection functions and embedded axis functions
            if (axisCount > 0)
            {
                for (int i = 0; i < axisCount; ++i)
                {
                    if (axisTokens.Count > 0)
                        axisTokens.Add(",");

                    // check if axis is missing
                    if (axisDefinitions[i] == null)
                        throw new ArgumentException("Input parsing error, missing axis "+i);

                    axisTokens.Add("AXIS");
                    axisTokens.Add("(");
                    axisTokens.Add(i.ToString());
                    axisTokens.Add(",");
                    // The second AXIS argument is 1 for NON EMPTY and 0 otherwise; properties,
                    // when present, follow the definition as further arguments.
                    if (isNonEmptyAxis[i])
                        axisTokens.Add("1");    // non empty axis
                    else
                        axisTokens.Add("0");    // normal axis

                    axisTokens.Add(",");
                    axisTokens.AddRange(axisDefinitions[i]);
                    if (axisProperties[i] != null)
                    {
                        axisTokens.Add(",");
                        axisTokens.AddRange(axisProperties[i]);
                    }
                    axisTokens.Add(")");
                }
            }
            else
            {
                // With no axes the SELECT call ends in a single null argument, e.g. ... , SLICER (
                // null ) , null ).
                axisTokens.Add("null");
            }

            return axisTokens;
        }

        /// <summary>
        /// Appends src[srcStartIndex..srcEndIndex] inclusive to dest, and any negative srcEndIndex
        /// means the last index. Null lists, a start outside src, or an end past the last index
        /// make it copy nothing rather than throw, e.g. when copying from WHERE + 1 while WHERE is
        /// the last token.
        /// </summary>
        protected void CopyTokensTo(List<string> dest, List<string> src, int srcStartIndex, int srcEndIndex)
        {
            if (dest == null || src == null || srcStartIndex < 0 || srcStartIndex >= src.Count || srcEndIndex >= src.Count)
                return;

            // -1 means copy until end of src
            if (srcEndIndex < 0)
                srcEndIndex = src.Count - 1;

            // copy everything from start to end
            for (int i = srcStartIndex; i <= srcEndIndex; ++i)
            {
                dest.Add(src[i]);
            }
        }

        /// <summary>
        /// Stores a WITH definition in _setMap when isSet is true, otherwise in _calcMap, creating
        /// the map on first use. Dictionary.Add throws ArgumentException for a name already
        /// present, so defining the same name twice in one map fails.
        /// </summary>
        protected void SetExpressionVariable(string variableName, string variableExpression, bool isSet)
        {
            if (isSet)
            {
                if (this._setMap == null)
                    this._setMap = new Dictionary<string, string>();

                this._setMap.Add(variableName, variableExpression);
            }
            else
            {
                if (this._calcMap == null)
                    this._calcMap = new Dictionary<string, string>();

                this._calcMap.Add(variableName, variableExpression);
            }
        }
        #endregion private methods        

    }

    #region expression referece constants
    /// <summary>
    /// Expression element of type ReferenceConstant that each constructor creates Locked, holding a
    /// reference string as its Value (null with the parameterless constructor) and an IsUniqueName
    /// flag that stays false unless the third constructor or the setter turns it on.
    /// </summary>
    public class ExpressionReferenceConstant : ExpressionElement
    {
        private bool _isUniqueName = false;

        public ExpressionReferenceConstant() : base()
        {
            this.Type = ExpressionElement.ElementTypes.ReferenceConstant;
            this.Value = null;
            this.Locked = true;
            this._isUniqueName = false;
        }

        public ExpressionReferenceConstant(string constantValue) : base()
        {
            this.Type = ExpressionElement.ElementTypes.ReferenceConstant;
            this.Value = constantValue;
            this.Locked = true;
            this._isUniqueName = false;
        }

        public ExpressionReferenceConstant(string constantValue, bool isUniqueName) : base()
        {
            this.Type = ExpressionElement.ElementTypes.ReferenceConstant;
            this.Value = constantValue;
            this.Locked = true;
            this._isUniqueName = isUniqueName;
        }


        public bool IsUniqueName
        {
            set { _isUniqueName = value; }
            get { return _isUniqueName; }
        }
    }
    #endregion expression referece constants
}
