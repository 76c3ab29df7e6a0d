/*
 * Rewrites a tokenized MDX statement into the function-call token form of the PM expression
 * language, and records the sets and calculated members that the statement defines or drops. The
 * constructor configures the base tokenizer (quote characters, operator characters, comment
 * syntax) and the keyword-to-operator table. PreProcessIndividualToken adjusts quoting per token.
 * PreProcessTokens rewrites braces, tuples, decimals, ambiguous dotted keywords and empty
 * parameters across the whole list, then runs the DROP, WITH/CREATE and SELECT converters in that
 * order. Each converter edits the same token list in place and removes the clause tokens it
 * consumes, so that SELECT is left first for ConvertSelectClause. Definitions accumulate in lazily
 * created dictionaries that callers read through the Get accessors, which return null until
 * something has been recorded.
 */
using System;

using System.Collections;

using System.Collections.Generic;





namespace Ixritra.PM

{
	/// <summary>

	/// Parse MDX Expression.  Will simply look to convert MDX syntax into PM syntax.

	/// Type doesn't matter.  User must manage and make sure they send in properly formed MDX

	/// or an exception occurs.

	/// </summary>

	public class ParseMDX : ParseBase

    {

		/// <summary>
		/// States of ConvertWithClause's scan; each value marks the last recognized piece of a SET
		/// or MEMBER definition, from the opening keyword through the AS expression and any
		/// comma-separated NAME = VALUE properties, and SelectFound marks the end of the clause.
		/// </summary>
		private enum WithConvertState

		{

			Initial = 0,

			WithFound,

			CalculatedFound,

			TypeFound,

			NameFound,

			ASFound,

			ExpressionFound,

			CommaFound,

			PropertyNameFound,

			EqualsFound,

			PropertyValueFound,

			SelectFound

		}



		/// <summary>
		/// States of ConvertDropClause: DropFound after DROP, then TypeFound once SET or MEMBER
		/// decides which dropped map the names go to.
		/// </summary>
		private enum DropConvertState

		{

			Initial = 0,

			DropFound,

			TypeFound,

			NameFound,

			SelectFound

		}



		/// <summary>
		/// States of GetAxisTokens: set tokens collect in Initial until NON EMPTY, PROPERTIES or ON
		/// appears; after ON the axis identifier is read in AxisFound, and AxisComplete then
		/// requires a comma before the next axis.
		/// </summary>
		private enum AxisConvertState

		{

			Initial = 0,

			NonFound,

			PropertiesFound,

			OnFound,

			AxisFound,

			AxisComplete

		}



		/// <summary>
		/// Size of the per-axis arrays in GetAxisTokens; an axis reference must lie in 0..127 or an
		/// ArgumentException is thrown.
		/// </summary>
		private const int MAX_AXIS = 128;



		/// <summary>
		/// Sets defined by WITH SET or CREATE SET, keyed by the concatenated name tokens, with
		/// their expression text; null until the first definition.
		/// </summary>
		private Dictionary<string, string> _setMap;

		/// <summary>
		/// The sets that came from CREATE statements; each is also in _setMap.
		/// </summary>
		private Dictionary<string, string> _sessionSetMap;

		/// <summary>
		/// Calculated members keyed by name; SetExpressionVariableProperty looks names up here, so
		/// a member must be added before its properties are applied.
		/// </summary>
		private Dictionary<string, ParsedMDXCalculation> _calcMap;

		/// <summary>
		/// Calculated members from CREATE statements, also present in _calcMap.
		/// </summary>
		private Dictionary<string, ParsedMDXCalculation> _sessionCalcMap;

		/// <summary>
		/// Names from DROP MEMBER statements, stored as both key and value.
		/// </summary>
		private Dictionary<string, string> _droppedCalcMap;

		/// <summary>
		/// Names from DROP SET statements, stored as both key and value.
		/// </summary>
		private Dictionary<string, string> _droppedSetMap;

		/// <summary>
		/// Bare words accepted by IsFlagKeyword, stored in lower case; every value is 0 and only
		/// the keys are consulted.
		/// </summary>
		private Dictionary<string, int> _flagKeywordMap;



		/// <summary>
		/// Builds the tables that steer the base tokenizer. _operatorMap keys are lower-case MDX
		/// keywords and symbols; several keys share one operator (var and variance, stdev and
		/// stddev, and their P forms), and sum maps to MDXSum. The capacity is 110 * 1.33 = 146.3,
		/// which Convert.ToInt32 rounds to 146.
		/// </summary>
		public ParseMDX(string currentDimension, string currentMember)

		{

			_currentDimension = currentDimension;

			_currentMember = currentMember;

			_operatorMapSize = 110;

			_operatorMap = new Hashtable(Convert.ToInt32(_operatorMapSize * 1.33));

			_operatorMap.Add(".", Expression.SupportedOperators.RefSeparator);

			_operatorMap.Add("&", Expression.SupportedOperators.UniqueNameFmt);

			_operatorMap.Add("set", Expression.SupportedOperators.Set);

			_operatorMap.Add("tuple", Expression.SupportedOperators.Tuple);

			_operatorMap.Add("+", Expression.SupportedOperators.Plus);

			_operatorMap.Add("-", Expression.SupportedOperators.Minus);

			_operatorMap.Add("*", Expression.SupportedOperators.Multiply);

			_operatorMap.Add("/", Expression.SupportedOperators.Divide);

			_operatorMap.Add("(", Expression.SupportedOperators.LeftParen);

			_operatorMap.Add(")", Expression.SupportedOperators.RightParen);

			_operatorMap.Add("iif", Expression.SupportedOperators.IfThenElse);

			_operatorMap.Add("=", Expression.SupportedOperators.Equal);

			_operatorMap.Add("<", Expression.SupportedOperators.LessThan);

			_operatorMap.Add(">", Expression.SupportedOperators.GreaterThan);

			_operatorMap.Add(">=", Expression.SupportedOperators.GreaterThanOrEqual);

			_operatorMap.Add("<=", Expression.SupportedOperators.LessThanOrEqual);

			_operatorMap.Add("<>", Expression.SupportedOperators.NotEqual);

			_operatorMap.Add("not", Expression.SupportedOperators.UnaryNot);

			_operatorMap.Add("and", Expression.SupportedOperators.And);

			_operatorMap.Add("or", Expression.SupportedOperators.Or);

			_operatorMap.Add("xor", Expression.SupportedOperators.Xor);

			_operatorMap.Add("||", Expression.SupportedOperators.StringConcat);

			_operatorMap.Add(":", Expression.SupportedOperators.RangeSeparator);

			_operatorMap.Add("isancestor", Expression.SupportedOperators.IsAncestor);

			_operatorMap.Add("isleaf", Expression.SupportedOperators.IsLeaf);

			_operatorMap.Add("isgeneration", Expression.SupportedOperators.IsGeneration);

			_operatorMap.Add("is", Expression.SupportedOperators.Is);

			_operatorMap.Add("issibling", Expression.SupportedOperators.IsSibling);

			_operatorMap.Add("descendants", Expression.SupportedOperators.Descendants);

			_operatorMap.Add("except", Expression.SupportedOperators.Except);

			_operatorMap.Add("currentmember", Expression.SupportedOperators.CurrentMember);

			_operatorMap.Add("datamember", Expression.SupportedOperators.DataMember);

			_operatorMap.Add("crossjoin", Expression.SupportedOperators.CrossJoin);

			_operatorMap.Add("count", Expression.SupportedOperators.Count);

			_operatorMap.Add("dotcount", Expression.SupportedOperators.DotCount);

			_operatorMap.Add("children", Expression.SupportedOperators.Children);

			_operatorMap.Add("siblings", Expression.SupportedOperators.Siblings);

			_operatorMap.Add("parent", Expression.SupportedOperators.Parent);

			_operatorMap.Add("hierarchy", Expression.SupportedOperators.Hierarchy);

			_operatorMap.Add("firstchild", Expression.SupportedOperators.FirstChild);

			_operatorMap.Add("lastchild", Expression.SupportedOperators.LastChild);

			_operatorMap.Add("firstsibling", Expression.SupportedOperators.FirstSibling);

			_operatorMap.Add("lastsibling", Expression.SupportedOperators.LastSibling);

			_operatorMap.Add("lag", Expression.SupportedOperators.Lag);

			_operatorMap.Add("lead", Expression.SupportedOperators.Lead);

			_operatorMap.Add("prevmember", Expression.SupportedOperators.PrevMember);

			_operatorMap.Add("nextmember", Expression.SupportedOperators.NextMember);

			_operatorMap.Add("null", Expression.SupportedOperators.Null);

			_operatorMap.Add("defaultmember", Expression.SupportedOperators.DefaultMember);

			_operatorMap.Add("levels", Expression.SupportedOperators.Levels);

			_operatorMap.Add("hlevels", Expression.SupportedOperators.HLevels);

			_operatorMap.Add("distinct", Expression.SupportedOperators.Distinct);

			_operatorMap.Add("hierarchize", Expression.SupportedOperators.Hierarchize);

			_operatorMap.Add("addcalculatedmembers", Expression.SupportedOperators.AddCalculatedMembers);

			_operatorMap.Add("stripcalculatedmembers", Expression.SupportedOperators.StripCalculatedMembers);

			_operatorMap.Add("allmembers", Expression.SupportedOperators.AllMembers);

			_operatorMap.Add("members", Expression.SupportedOperators.Members);

			_operatorMap.Add("hmembers", Expression.SupportedOperators.HMembers);

			_operatorMap.Add("rootmembers", Expression.SupportedOperators.RootMembers);

			_operatorMap.Add("lastperiods", Expression.SupportedOperators.LastPeriods);

			_operatorMap.Add("periodstodate", Expression.SupportedOperators.PeriodsToDate);

			_operatorMap.Add("openingperiod", Expression.SupportedOperators.OpeningPeriod);

			_operatorMap.Add("closingperiod", Expression.SupportedOperators.ClosingPeriod);

			_operatorMap.Add("filter", Expression.SupportedOperators.Filter);

			_operatorMap.Add("avg", Expression.SupportedOperators.Avg);

			_operatorMap.Add("min", Expression.SupportedOperators.Min);

			_operatorMap.Add("max", Expression.SupportedOperators.Max);

			_operatorMap.Add("sum", Expression.SupportedOperators.MDXSum);

			_operatorMap.Add("median", Expression.SupportedOperators.Median);

			_operatorMap.Add("var", Expression.SupportedOperators.Variance);

			_operatorMap.Add("varp", Expression.SupportedOperators.VarianceP);

			_operatorMap.Add("variance", Expression.SupportedOperators.Variance);

			_operatorMap.Add("variancep", Expression.SupportedOperators.VarianceP);

			_operatorMap.Add("stddev", Expression.SupportedOperators.Stddev);

			_operatorMap.Add("stddevp", Expression.SupportedOperators.StddevP);

			_operatorMap.Add("stdev", Expression.SupportedOperators.Stddev);

			_operatorMap.Add("stdevp", Expression.SupportedOperators.StddevP);

			_operatorMap.Add("name", Expression.SupportedOperators.Name);

			_operatorMap.Add("order", Expression.SupportedOperators.Order);

			_operatorMap.Add("level", Expression.SupportedOperators.Level);

			_operatorMap.Add("uniquename", Expression.SupportedOperators.UniqueNameOper);

			_operatorMap.Add("membertostr", Expression.SupportedOperators.MemberToStr);

			_operatorMap.Add("strtomember", Expression.SupportedOperators.StrToMember);

			_operatorMap.Add("nametoset", Expression.SupportedOperators.NameToSet);

			_operatorMap.Add("strtoset", Expression.SupportedOperators.StrToSet);

			_operatorMap.Add("strtovalue", Expression.SupportedOperators.StrToValue);

			_operatorMap.Add("strtotuple", Expression.SupportedOperators.StrToTuple);

			_operatorMap.Add("bottomcount", Expression.SupportedOperators.BottomCount);

			_operatorMap.Add("bottompercent", Expression.SupportedOperators.BottomPercent);

			_operatorMap.Add("bottomsum", Expression.SupportedOperators.BottomSum);

			_operatorMap.Add("topcount", Expression.SupportedOperators.TopCount);

			_operatorMap.Add("toppercent", Expression.SupportedOperators.TopPercent);

			_operatorMap.Add("topsum", Expression.SupportedOperators.TopSum);

			_operatorMap.Add("properties", Expression.SupportedOperators.Properties);

			_operatorMap.Add("head", Expression.SupportedOperators.Head);

			_operatorMap.Add("subset", Expression.SupportedOperators.Subset);

			_operatorMap.Add("tail", Expression.SupportedOperators.Tail);

			_operatorMap.Add("ascendants", Expression.SupportedOperators.Ascendants);

			_operatorMap.Add("ancestor", Expression.SupportedOperators.Ancestor);

			_operatorMap.Add("ancestors", Expression.SupportedOperators.Ancestors);

			_operatorMap.Add("cousin", Expression.SupportedOperators.Cousin);

			_operatorMap.Add("parallelperiod", Expression.SupportedOperators.ParallelPeriod);

			_operatorMap.Add("generate", Expression.SupportedOperators.Generate);

			_operatorMap.Add("intersect", Expression.SupportedOperators.Intersect);

			_operatorMap.Add("union", Expression.SupportedOperators.Union);

			_operatorMap.Add("item", Expression.SupportedOperators.Item);

			_operatorMap.Add("ordinal", Expression.SupportedOperators.Ordinal);

			_operatorMap.Add("aggregate", Expression.SupportedOperators.Aggregate);

			_operatorMap.Add("calculationpassvalue", Expression.SupportedOperators.CalculationPassValue);

			_operatorMap.Add("dimension", Expression.SupportedOperators.Dimension);

			_operatorMap.Add("dimensions", Expression.SupportedOperators.Dimensions);

			_operatorMap.Add("alldimensions", Expression.SupportedOperators.AllDimensions);

			_operatorMap.Add("isempty", Expression.SupportedOperators.IsEmpty);

			_operatorMap.Add("nonemptycrossjoin", Expression.SupportedOperators.NonEmptyCrossjoin);

			_operatorMap.Add("rank", Expression.SupportedOperators.Rank);

			_operatorMap.Add("visualtotals", Expression.SupportedOperators.VisualTotals);

			_operatorMap.Add("axis", Expression.SupportedOperators.Axis);

			_operatorMap.Add("select", Expression.SupportedOperators.Select);

			_operatorMap.Add("slicer", Expression.SupportedOperators.Slicer);

			_operatorMap.Add("cube", Expression.SupportedOperators.Cube);

			_operatorMap.Add("dimprop", Expression.SupportedOperators.DimProp);

			_operatorMap.Add("abs", Expression.SupportedOperators.Abs);

			_operatorMap.Add("coalesceempty", Expression.SupportedOperators.CoalesceEmpty);

			_operatorMap.Add("instr", Expression.SupportedOperators.InStr);

			_operatorMap.Add("value", Expression.SupportedOperators.Value);



			//PM extension not listed in MDX

			_operatorMap.Add("finvar", Expression.SupportedOperators.FinVar);

			_operatorMap.Add("finvarpercent", Expression.SupportedOperators.FinVarPercent);



			// Covers Descendants-style flags (self, after, before, leaves and their combinations),
			// ordering directions asc, desc, basc and bdesc, and includeempty, excludeempty, post,
			// all and constrained.
			_flagKeywordMap = new Dictionary<string, int>(20);

			_flagKeywordMap.Add("self", 0);

			_flagKeywordMap.Add("self_and_after", 0);

			_flagKeywordMap.Add("after", 0);

			_flagKeywordMap.Add("self_and_before", 0);

			_flagKeywordMap.Add("before", 0);

			_flagKeywordMap.Add("self_before_after", 0);

			_flagKeywordMap.Add("before_after", 0);

			_flagKeywordMap.Add("leaves", 0);

			_flagKeywordMap.Add("includeempty", 0);

			_flagKeywordMap.Add("excludeempty", 0);

			_flagKeywordMap.Add("post", 0);

			_flagKeywordMap.Add("all", 0);

			_flagKeywordMap.Add("asc", 0);

			_flagKeywordMap.Add("desc", 0);

			_flagKeywordMap.Add("basc", 0);

			_flagKeywordMap.Add("bdesc", 0);

			_flagKeywordMap.Add("constrained", 0);



			// The point is also the RefSeparator operator, so a number such as 3.14 can arrive as
			// separate tokens and PreProcessTokens joins them again.
			_decimalChar = '.';

			_parameterSepChar = ',';

			// Square brackets quote member references; strings start out double-quoted, and
			// PreProcessIndividualToken switches them to single quotes inside WITH/CREATE.
			OpenReferenceQuoteChar = '[';

			CloseReferenceQuoteChar = ']';

			OpenStringQuoteChar = '\"';

			CloseStringQuoteChar = '\"';



			// The apostrophe counts as a name character only while double quotes delimit strings;
			// PreProcessIndividualToken removes it from this set when single quotes take over.
			ValidNameChars = "$'_";

			// The braces are split out as operator characters although they are not in
			// _operatorMap; PreProcessTokens turns them into Set ( and ). Two-character operators
			// such as <>, <=, >= and || start with a character of the first set and end with one
			// of the second.
			PrimaryOperartorChars = "+-/*<>=():|.&{}";

			FirstOfCompoundOperartorChars = "<>=|";

			SecondOfCompoundOperartorChars = ">=|";

			ThirdOfCompoundOperartorChars = "";

			OpenBlockCommentCharacters = "/*";

			CloseBlockCommentCharacters = "*/";

			LineCommentRegex = @"(--.*)|(//.*)";

		}



		/// <summary>
		/// Returns null when no set was defined, because the map is only created on the first
		/// definition.
		/// </summary>
		public Dictionary<string, string> GetSetDefinitions()

		{

			return _setMap;

		}



		/// <summary>
		/// Holds calculated members from both WITH and CREATE statements; null if there were none.
		/// </summary>
		public Dictionary<string, ParsedMDXCalculation> GetCalcDefinitions()

		{

			return _calcMap;

		}



		/// <summary>
		/// Holds only the sets from CREATE statements, whether or not SESSION was written; each
		/// also appears in GetSetDefinitions.
		/// </summary>
		public Dictionary<string, string> GetSessionSetDefinitions()

		{

			return _sessionSetMap;

		}



		public Dictionary<string, ParsedMDXCalculation> GetSessionCalcDefinitions()

		{

			return _sessionCalcMap;

		}



		/// <summary>
		/// Returns null when the statement dropped no set.
		/// </summary>
		public Dictionary<string, string> GetDroppedSets()

		{

			return _droppedSetMap;

		}



		public Dictionary<string, string> GetDroppedCalculations()

		{

			return _droppedCalcMap;

		}



		/// <summary>
		/// Switches string quoting by statement part: at a WITH or CREATE token, strings become
		/// single-quoted and the apostrophe stops being a name character; a SELECT token restores
		/// double quotes and the apostrophe as a name character. Any other token of two or more
		/// characters wrapped in apostrophes is rewritten with double quotes, e.g. 'Sales' becomes
		/// "Sales", so later steps see one string form.
		/// </summary>
		protected override string PreProcessIndividualToken(string token)

		{

			if (String.Compare(token, "WITH", StringComparison.InvariantCultureIgnoreCase) == 0

             || String.Compare(token, "CREATE", StringComparison.InvariantCultureIgnoreCase) == 0)

			{

				OpenStringQuoteChar = '\'';

				CloseStringQuoteChar = '\'';

				ValidNameChars = "$_";

			}

			else if(String.Compare(token, "SELECT", StringComparison.InvariantCultureIgnoreCase) == 0)

			{

				OpenStringQuoteChar = '\"';

				CloseStringQuoteChar = '\"';

				ValidNameChars = "$'_";

			}

			else if (token.Length > 1

				&& token[0] == System.Convert.ToChar(39)

				&& token[token.Length - 1] == System.Convert.ToChar(39))

			{

				// Strings delimited by '' need to be reformmated to be delimited by ""

				token = "\"" + token.Substring(1, token.Length - 2) + "\"";

			}

			return token;

		}



		/// <summary>
		/// Rewrites the whole token list in place in one pass, then hands it to the three clause
		/// converters. Each insertion or removal adjusts index, so the loop neither rescans nor
		/// skips the tokens that shift.
		/// </summary>
		protected override void PreProcessTokens(List<string> tokens)

		{

			string token = string.Empty;



			for (int index = 0; index < tokens.Count; index++)

			{

				token = tokens[index];



				if (token.CompareTo("{") == 0)

				{

					// Convert hardcoded set to be valid in PM world

					tokens[index] = "Set";

					// The pre-increment steps over the inserted "(", so it is not itself tested as
					// a tuple start. Example: { A , B } becomes Set ( A , B ).
					tokens.Insert(++index, "(");

				}

				else if (token.CompareTo("}") == 0)

				{

					// Closing of convert hardcoded set to be valid in PM world

					tokens[index] = ")";

				}

				else if (token.CompareTo("(") == 0 && IsStartOfTuple(tokens, index))

				{

					// Tuple is inserted before the parenthesis and the post-increment leaves index
					// on the "(" again; the loop's own increment then moves past it instead of
					// testing it and inserting Tuple a second time.
					tokens.Insert(index++, "Tuple");

				}

				else if (token.Length == 1 && token[0] == _decimalChar)

				{

					// A little tricky here.  Eventually we realize this is a decimal point in the number and have

					// to tokens at the current decimal point.

					if (index > 0 && IsNumber(tokens[index - 1]))

					{

						// Joins the number before the point: "3" "." "14" first becomes "3." "14",
						// with index moved back to the merged token so that the next check sees
						// its right neighbour.
						token = tokens[index - 1] + token;

						tokens[index - 1] = token;

						tokens.RemoveAt(index);

						index--;

					}



					// Joins the digits after the point, completing "3.14"; a point with no number
					// before it still takes its right side, so "." "5" becomes ".5".
					if (index + 1 < tokens.Count && IsNumber(tokens[index + 1]))

					{

						token = token + tokens[index + 1];

						tokens[index] = token;

						tokens.RemoveAt(index + 1);

					}

				}

				else if (String.Compare(token, "count", StringComparison.InvariantCultureIgnoreCase) == 0)

				{

					// Covert X.Count to DotCount that handles the confusion with between X.Count and Count(X)

					if (index > 0 && (tokens[index - 1] == "."))

					{

						token = "DotCount";

						tokens[index] = token;

					}

				}

				else if (String.Compare(token, "levels", StringComparison.InvariantCultureIgnoreCase) == 0)

				{

					// Covert X.Levels to HLevels that handles the confusion with between X.Levels and Levels(X)

					if (index < tokens.Count - 1 && (tokens[index + 1] == "."))

					{

						// The test is on the token after Levels, so Levels . X becomes hlevels .
						// X, while [Dim] . Levels ( 1 ) keeps the plain Levels operator.
						token = "hlevels";

						tokens[index] = token;

					}

				}

				else if (String.Compare(token, "members", StringComparison.InvariantCultureIgnoreCase) == 0)

				{

					// Covert X.Members to HMembers that handles the confusion with between Members and X.Members

					if (index > 0 && (tokens[index - 1] == "."))

					{

						token = "hmembers";

						tokens[index] = token;

					}

				}

				else if (String.Compare(token, "dimensions", StringComparison.InvariantCultureIgnoreCase) == 0)

				{

					// Covert Dimensions.(n) to AllDimensions.(n) that handles the confusion with between AllDimensions and X.Dimensions

					if (index < tokens.Count - 1 && (tokens[index + 1] == "."))

					{

						// Only Dimensions followed by "." becomes alldimensions; every other use
						// keeps the Dimensions operator.
						token = "alldimensions";

						tokens[index] = token;

					}

				}

				else if (token.Length == 1 && token[0] == _parameterSepChar)

				{

					// If current parameter is empty, it should be treated as null parameter

					if (index > 0)

					{

						// Only the token just before the comma is checked, so two adjacent commas
						// get null between them: f ( a , , b ) becomes f ( a , null , b ). The
						// post-increment leaves index on the second comma, so a third adjacent
						// comma is compared against it and also gets a null.
						token = tokens[index - 1];



						if (token.Length == 1 && token[0] == _parameterSepChar)

						{

							tokens.Insert(index++, "null");

						}

					}

				}

			}



			// The order matters: DROP and WITH/CREATE each stop at SELECT and strip the tokens
			// they consume, and ConvertSelectClause throws unless SELECT is then the first token.
			// The brace, tuple and number rewrites above have already been applied to unquoted
			// WITH expressions as well.
			ConvertDropClause(tokens);

			ConvertWithClause(tokens);

			ConvertSelectClause(tokens);

		}



		/// <summary>
		/// The token is lowercased before the lookup, so "ASC" and "asc" both match; null or empty
		/// returns false before ToLowerInvariant would be called.
		/// </summary>
		protected override bool IsFlagKeyword(string token)

		{

			if (String.IsNullOrEmpty(token) == true)

			{

				return false;

			}



			return _flagKeywordMap.ContainsKey(token.ToLowerInvariant());

		}



		/// <summary>
		/// Decides whether the "(" at startIndex opens a tuple rather than a grouping or a
		/// function's argument list. It scans forward counting nested parentheses; reaching the
		/// matching ")" before any top-level comma means a single item, so the result is false. At
		/// the first top-level comma the result is true if the parenthesis comes first in the list,
		/// follows a token that IsValidFunctionName rejects, or follows WHERE. Example: WHERE ( [A]
		/// , [B] ) is a tuple, but Sum ( [A] , [B] ) is not if IsValidFunctionName accepts Sum.
		/// </summary>
		private bool IsStartOfTuple(List<string> tokens, int startIndex)

		{

			bool bFoundEndOfSet = false;

			bool bFoundSeperator = false;

			string token;

			int nestedSetCount = 0;



			for (int index = startIndex + 1; !bFoundEndOfSet && !bFoundSeperator && index < tokens.Count; index++)

			{

				token = tokens[index];



				if (token.CompareTo("(") == 0)

				{

					nestedSetCount++;

				}

				else if (token.CompareTo(")") == 0)

				{

					if (nestedSetCount == 0)

					{

						bFoundEndOfSet = true;

					}

					else

					{

						nestedSetCount--;

					}

				}

				else if (token.CompareTo(_parameterSepChar.ToString()) == 0 && nestedSetCount == 0)

				{

					// WHERE is checked explicitly, so a parenthesized slicer counts as a tuple
					// whatever IsValidFunctionName says about the word WHERE.
					if (startIndex == 0 || IsValidFunctionName(tokens[startIndex - 1]) == false || String.Compare( tokens[startIndex - 1], "where", StringComparison.InvariantCultureIgnoreCase) == 0)

					{

						bFoundSeperator = true;

					}

					else

					{

						// Setting bFoundEndOfSet only stops the loop; the method still returns
						// false because bFoundSeperator stays false.
						bFoundEndOfSet = true;

					}

				}

			}



			return bFoundSeperator;

		}



		/// <summary>
		/// Consumes the WITH and CREATE clauses before SELECT and removes their tokens from the
		/// list. Each SET or MEMBER definition is recorded through SetExpressionVariable, and each
		/// NAME = VALUE property through SetExpressionVariableProperty. Tokens that no state
		/// claims, such as those seen in Initial or unrecognized words in WithFound, stay in the
		/// list. Every RemoveAt(index--) leaves index one before the token that slid into the freed
		/// slot, so the loop's increment lands on that token.
		/// </summary>
		protected void ConvertWithClause(List<string> tokens)

		{

			string token = string.Empty;

			string variableName = string.Empty;

			string variableExpression = string.Empty;

			string propertyName = string.Empty;

			string propertyValue = string.Empty;

			bool isSet = true;

			bool isOnSession = false;

			string calcMemberName = string.Empty;

			WithConvertState state = WithConvertState.Initial;



			// Strings in the rest of the statement are double-quoted again

			OpenStringQuoteChar = '\"';

			CloseStringQuoteChar = '\"';



			for (int index = 0; index < tokens.Count; index++)

			{

				token = tokens[index];



				// SELECT ends the scan and is never removed, so ConvertSelectClause can find it. A
				// definition still in ASFound at this point has collected unquoted expression
				// tokens and is recorded before the loop exits.
				if (String.Compare(token, "SELECT", StringComparison.InvariantCultureIgnoreCase) == 0)

				{

					if(state == WithConvertState.ASFound)

					{

						// If this variable does have an "expression", it's a parse error

						// But in this case, we can safely default to math in the other function

						SetExpressionVariable(variableName, variableExpression, isSet, isOnSession);

					}

					state = WithConvertState.SelectFound;

					break;

				}



				switch (state)

				{

					case WithConvertState.Initial:

						// WITH starts ordinary definitions. CREATE starts definitions that are
						// also copied into the session maps, and clears calcMemberName so that the
						// first part of the next name is taken as its cube qualifier.
						if (String.Compare(token, "WITH", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens.RemoveAt(index--);

							state = WithConvertState.WithFound;

							isOnSession = false;

						}

						else if (String.Compare(token, "CREATE", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens.RemoveAt(index--);

							state = WithConvertState.WithFound;

							isOnSession = true;

							calcMemberName = string.Empty;

						}

						continue;



					case WithConvertState.WithFound:

						// SET and MEMBER decide which map the definition goes to and clear the
						// name collected for the previous definition; CALCULATED must be followed
						// by MEMBER. Words not matched here are left in the list.
						if (String.Compare(token, "SET", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens.RemoveAt(index--);

							isSet = true;

							variableName = string.Empty;

							state = WithConvertState.TypeFound;

						}

						else if (String.Compare(token, "MEMBER", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens.RemoveAt(index--);

							isSet = false;

							variableName = string.Empty;

							state = WithConvertState.TypeFound;

						}

						else if (String.Compare(token, "CALCULATED", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens.RemoveAt(index--);

							state = WithConvertState.CalculatedFound;

						}

						else if (String.Compare(token, "SESSION", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							// SESSION is accepted and removed only after CREATE, as in CREATE
							// SESSION SET; after WITH it raises ArgumentException.
							if (isOnSession == false)

							{

								throw new ArgumentException(@"Input parsing error, ""SESSION"" should only be specified for ""CREATE"" statements");

							}

							else

							{

								tokens.RemoveAt(index--);

							}

						}

						continue;



					case WithConvertState.CalculatedFound:

						if (String.Compare(token, "MEMBER", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens.RemoveAt(index--);

							isSet = false;

							variableName = string.Empty;

							state = WithConvertState.TypeFound;

						}

						else

						{

							throw new ArgumentException(@"Input parsing error, expected to find ""MEMBER"" and found """ + token + @""" instead.");

						}

						continue;



					case WithConvertState.TypeFound:

						// Every token between the type keyword and AS is consumed, AS included.
						// Name tokens are concatenated without separators, so A . B gives the name
						// "A.B".
						tokens.RemoveAt(index--);

						if (String.Compare(token, "AS", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							variableExpression = string.Empty;

							state = WithConvertState.ASFound;

						}

						else

						{

							// In a CREATE statement the first name is the cube that qualifies the variable name

							if (isOnSession && String.IsNullOrEmpty(calcMemberName))

							{

								// After the RemoveAt above, index points one before the next
								// token, so index + 1 is the token after the cube name. Example:
								// CREATE SET Sales . Top AS ... keeps Sales as calcMemberName,
								// drops the "." and names the set "Top".
								calcMemberName = token;

								token = tokens[index+1];

								if (token.CompareTo(_decimalChar.ToString()) == 0)

								{

									tokens.RemoveAt(index+1);	// Remove '.' token

								}

							}

							else

							{

								variableName += token;

							}

						}

						continue;



					case WithConvertState.ASFound:

						// ASFound gathers the expression. SET counts as the start of the next
						// definition only when it is not followed by "(", because PreProcessTokens
						// turned each { into Set ( and that call belongs to the expression.
						if (IsString(token))

						{

							// A quoted expression completes the definition, so it is recorded
							// immediately, before any property can refer to it. The string token
							// is then removed, and the token after it chooses the next state: a
							// comma means properties follow, anything else returns to WithFound,
							// and the end of the list ends the clause.
							variableExpression = StripStringQuotes(token);



							// "WITH SET" or "WITH MEMBER" statement is not required to have any option.

							// We may encounter a "SELECT" in the next round, so we need to act accordingly

							SetExpressionVariable(variableName, variableExpression, isSet, isOnSession);



							tokens.RemoveAt(index--);

							if (index + 1 < tokens.Count)

							{

								token = tokens[index + 1];



								if (token.CompareTo(_parameterSepChar.ToString()) == 0)

								{

									// We have property value, so we need to remove that token as we want to process the property later

									tokens.RemoveAt(index + 1);



									state = WithConvertState.CommaFound;

								}

								else

								{

									state = WithConvertState.WithFound;

								}

							}

							else

							{

								state = WithConvertState.SelectFound;

							}

						}

						else if ((String.Compare(token, "SET", StringComparison.InvariantCultureIgnoreCase) == 0 && (index + 1 >= tokens.Count || tokens[index + 1] != "(")) ||

							String.Compare(token, "CALCULATED", StringComparison.InvariantCultureIgnoreCase) == 0 ||

							String.Compare(token, "MEMBER", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							// This covers the case of a WITH statement that has no expression, which is a syntax error

							// (we could just ignore it,but no way to be sure what the user mean, so it's a safe assumption)

							SetExpressionVariable(variableName, variableExpression, isSet, isOnSession);



							// Stepping back makes the loop see SET, CALCULATED or MEMBER again in
							// WithFound, where it opens the next definition.
							index--;	// We want to keep the token

							state = WithConvertState.WithFound;

						}

						else if (String.Compare(token, "WITH", StringComparison.InvariantCultureIgnoreCase) == 0 ||

							String.Compare(token, "CREATE", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							SetExpressionVariable(variableName, variableExpression, isSet, isOnSession);



							// Seeing the token again in Initial lets the new WITH or CREATE set
							// isOnSession for the definitions that follow.
							index--;	// We want to keep the token

							state = WithConvertState.Initial;	// Re-start parsing

						}

						else

						{

							// Unquoted expression tokens are joined with single spaces.
							if (variableExpression.Length > 0)
								variableExpression += " ";
							// Example: the unquoted AS [A] + [B] collects "[A] + [B]", and those
							// tokens leave the list.
							variableExpression += token;



							tokens.RemoveAt(index--);

						}

						continue;



					case WithConvertState.CommaFound:

						// The name is kept as written; SetExpressionVariableProperty compares it
						// with SOLVE_ORDER without regard to case.
						propertyName = token;



						// We also remove the property name token as we want to parse the rest into more meaningful tokens

						tokens.RemoveAt(index--);

						state = WithConvertState.PropertyNameFound;

						continue;



					case WithConvertState.PropertyNameFound:

						if (token.CompareTo(@"=") == 0)

						{

							// We'll right away remove the equals token

							tokens.RemoveAt(index--);

							state = WithConvertState.EqualsFound;

						}

						else

						{

							throw new ArgumentException(@"Input parsing error, expected to find ""="" and found """ + token + @""" instead.");

						}

						continue;



					case WithConvertState.EqualsFound:



						if (IsString(token))

						{

							// Quoted and bare values are treated alike once the quotes are
							// stripped.
							propertyValue = StripStringQuotes(token);

						}

						else

						{

							propertyValue = token;

						}



						// The property attaches to variableName, the definition just recorded in
						// ASFound. Only calculated members are searched, so a property after a SET
						// raises ArgumentException unless a member with the same name exists.
						SetExpressionVariableProperty(variableName, propertyName, propertyValue);

						tokens.RemoveAt(index--);



						if (index + 1 < tokens.Count)

						{

							token = tokens[index + 1];

							if (token.CompareTo(_parameterSepChar.ToString()) == 0)

							{

								// Another property found, so remove the "," because the next loop should encounter the property name

								tokens.RemoveAt(index + 1);

								state = WithConvertState.CommaFound;

							}

							else if(isOnSession)

							{

								// Create statement doesn't allow anything else other than the '(,)' stuff

								state = WithConvertState.Initial;

							}

							else

							{

								// The next token should be the part of the expression

								state = WithConvertState.WithFound;

							}

						}

						else

						{

							// Properties at the very end of the list also end the clause; the
							// definition itself was already recorded in ASFound.
							state = WithConvertState.SelectFound;

						}

						continue;

				}

			}



			// This covers the case of a WITH statement that has no expression, which is a syntax error

			// (we could just ignore it,but no way to be sure what the user mean, so it's a safe assumption)

			if (state == WithConvertState.ASFound)

			{

				// Reached when the list runs out while unquoted expression tokens are still being
				// collected, for example a WITH statement with no SELECT.
				SetExpressionVariable(variableName, variableExpression, isSet, isOnSession);

			}

		}



		/// <summary>
		/// Consumes the DROP clauses before SELECT, removes their tokens, and records each dropped
		/// name through AddDroppedVariable. Names are separated by commas, and each may have a cube
		/// qualifier before a ".": DROP SET Sales . S1 , Sales . S2 records S1 and S2 as dropped
		/// sets. The state never returns to Initial, and isSet keeps the type chosen by the first
		/// SET or MEMBER, so one type applies to the whole list.
		/// </summary>
		protected void ConvertDropClause(List<string> tokens)

		{

			string token = string.Empty;

			string variableName = string.Empty;

			bool isSet = true;

			string calcMemberName = string.Empty;

			DropConvertState state = DropConvertState.Initial;



			for (int index = 0; index < tokens.Count; index++)

			{

				token = tokens[index];



				if (String.Compare(token, "SELECT", StringComparison.InvariantCultureIgnoreCase) == 0)

				{

					break;

				}



				switch (state)

				{

					case DropConvertState.Initial:

						if (String.Compare(token, "DROP", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens.RemoveAt(index--);

							state = DropConvertState.DropFound;

							calcMemberName = string.Empty;

						}

						continue;



					case DropConvertState.DropFound:

						if (String.Compare(token, "SET", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens.RemoveAt(index--);

							isSet = true;

							variableName = string.Empty;

							state = DropConvertState.TypeFound;

						}

						else if (String.Compare(token, "MEMBER", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens.RemoveAt(index--);

							isSet = false;

							variableName = string.Empty;

							state = DropConvertState.TypeFound;

						}

						else if (String.Compare(token, "CALCULATED", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							// CALCULATED and SESSION are discarded, so DROP SESSION CALCULATED
							// MEMBER is handled like DROP MEMBER.
							tokens.RemoveAt(index--);

						}

						else if (String.Compare(token, "SESSION", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens.RemoveAt(index--);

						}

						continue;



					case DropConvertState.TypeFound:

						// Every token after the type keyword is removed. The first token of each
						// name is taken as the qualifier and a following "." is discarded; the
						// tokens after it build the name with no separators.
						tokens.RemoveAt(index--);

						if (String.IsNullOrEmpty(calcMemberName))

						{

							calcMemberName = token;

							token = tokens[index+1];

							if (token.CompareTo(_decimalChar.ToString()) == 0)

							{

								tokens.RemoveAt(index+1);	// Remove '.' token

							}

						}

						else if (token.CompareTo(_parameterSepChar.ToString()) == 0)

						{

							// A comma completes one name; clearing calcMemberName makes the first
							// token of the next name a qualifier again.
							AddDroppedVariable(variableName, isSet);

							// Reset variable name so that we handle the multiple DROP loop

							calcMemberName = string.Empty;

							variableName = string.Empty;

						}

						else

						{

							variableName += token;

						}



						continue;

				}

			}



			// Record the last variable of the DROP statement

			if (state == DropConvertState.TypeFound)

			{

				AddDroppedVariable(variableName, isSet);

			}

		}



		/// <summary>
		/// Replaces the whole token list with a single call: SELECT ( CUBE ( "cube" ) , SLICER (
		/// ... ) , AXIS ( ... ) ... ). With no SELECT token the list is left untouched, so
		/// statements with only WITH, CREATE or DROP, and plain expressions, pass through.
		/// </summary>
		protected void ConvertSelectClause(List<string> tokens)

		{

			string token = string.Empty;

			int whereIndex = -1;

			int selectIndex = -1;

			int fromIndex = -1;

			int loop;



			// Walk through and find the "SELECT", "FROM", and "WHERE" clauses

			for (loop = 0; loop < tokens.Count; loop++)

			{

				token = tokens[loop];

				// The loop keeps the last SELECT, FROM and WHERE it sees, so a later occurrence of
				// the same word replaces an earlier one.
				if (String.Compare(token, "SELECT", StringComparison.InvariantCultureIgnoreCase) == 0)

				{

					selectIndex = loop;

				}

				else if (String.Compare(token, "FROM", StringComparison.InvariantCultureIgnoreCase) == 0)

				{

					fromIndex = loop;

				}

				else if (String.Compare(token, "WHERE", StringComparison.InvariantCultureIgnoreCase) == 0)

				{

					whereIndex = loop;

				}

			}



			if (selectIndex < 0)

			{

				return;

			}



			// SELECT must come first: the DROP and WITH converters have already removed their
			// clauses, so anything still in front of SELECT is unexpected text.
			if (selectIndex != 0)

			{

				throw new ArgumentException(@"Input parsing error, SELECT statement was not first.");

			}

			else if (fromIndex < 0)

			{

				throw new ArgumentException(@"Input parsing error, SELECT statement without FROM clause.");

			}



			List<string> convertedAxisTokens = GetAxisTokens(tokens, selectIndex + 1, fromIndex - 1);

			List<string> convertedSelectTokens = new List<string>(tokens.Count);



			// Now we have all of the pieces and can construct the "SELECT(CUBE(X),SLICER(Y),AXIS(0,set1),AXIS(1,set2),AXIS(2,set3))"

			convertedSelectTokens.Add("SELECT");

			convertedSelectTokens.Add("(");



			convertedSelectTokens.Add("CUBE");

			convertedSelectTokens.Add("(");

			// Only the one token after FROM becomes the cube name, wrapped in double quotes;
			// without a WHERE, any further tokens are discarded along with the rest of the old
			// list.
			token = "\"" + tokens[fromIndex + 1] + "\"";

			convertedSelectTokens.Add(token);

			convertedSelectTokens.Add(")");



			convertedSelectTokens.Add(",");



			convertedSelectTokens.Add("SLICER");

			convertedSelectTokens.Add("(");

			if (whereIndex >= 0)

			{

				// The slicer is everything after WHERE up to the end of the list; if WHERE is the
				// last token, CopyTokensTo copies nothing and the slicer is empty.
				CopyTokensTo(convertedSelectTokens, tokens, whereIndex + 1, -1);

			}

			else

			{

				convertedSelectTokens.Add("null");

			}

			convertedSelectTokens.Add(")");



			convertedSelectTokens.Add(",");



			// Example: SELECT Set ( [A] ) ON COLUMNS FROM Sales becomes SELECT ( CUBE ( "Sales" )
			// , SLICER ( null ) , AXIS ( 0 , 0 , Set ( [A] ) ) ).
			CopyTokensTo(convertedSelectTokens, convertedAxisTokens, 0, -1);



			convertedSelectTokens.Add(")");



			// The list is cleared and refilled rather than replaced, because the caller sees only
			// changes made to the list object it passed in.
			tokens.Clear();

			tokens.AddRange(convertedSelectTokens);

		}



		/// <summary>
		/// Turns the axis specifications between SELECT and FROM (both indexes inclusive) into
		/// calls of the form AXIS ( n , emptyFlag , set [, properties] ), joined by commas and
		/// ordered by axis number. Set tokens collect until ON; NON EMPTY sets the flag, and a
		/// PROPERTIES list becomes DimProp calls. Replacing COLUMNS, ROWS and the other axis names
		/// writes into the caller's tokens list. When no axis is given, the result is the single
		/// token null.
		/// </summary>
		protected List<string> GetAxisTokens(List<string> tokens, int startIndex, int endIndex)

		{

			List<string>[] axis = null;

			List<string> axisTokens = null;

			int axisCount = 0;



			List<string>[] axisProperties = null;

			List<string> propertyTokens = null;



			bool bEmpty = false;

			bool[] axisEmpty = null;

			string token = string.Empty;



			AxisConvertState state = AxisConvertState.Initial;



			for (int loop = startIndex; loop <= endIndex; loop++)

			{

				token = tokens[loop];



				switch (state)

				{

					case AxisConvertState.Initial:

						if (axisTokens == null)

						{

							axisTokens = new List<string>(tokens.Count);

						}



						if (String.Compare(token, "NON", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							state = AxisConvertState.NonFound;

						}

						else if (String.Compare(token, "ON", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							state = AxisConvertState.OnFound;

						}

						else if(String.Compare(token, "PROPERTIES", StringComparison.InvariantCultureIgnoreCase) == 0 && axisTokens[axisTokens.Count-1] != ".")

						{

							// PROPERTIES directly after "." is the X.Properties function and stays
							// among the set tokens; in every other position it starts a property
							// list that runs until ON.
							propertyTokens = new List<string>();

							state = AxisConvertState.PropertiesFound;



							// MDX has two ways to refer to properties (One is with 'WITH PROPERTIES...' clause, but the other is the 'Dimension.Properties' approach)

							// so have to remove that part if we encounter that situation

							if (axisTokens.Count > 0 && String.Compare(axisTokens[axisTokens.Count-1], "dimension", StringComparison.InvariantCultureIgnoreCase) == 0)

							{

								// Remove "Dimension" before the "."

								axisTokens.RemoveAt(axisTokens.Count-1);

							}

						}

						else

						{

							axisTokens.Add(token);

						}

						break;



					case AxisConvertState.PropertiesFound:

						if (String.Compare(token, "ON", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							state = AxisConvertState.OnFound;

						}

						else

						{

							// Commas and "." pass through unchanged, and other tokens are wrapped:
							// MEMBER_CAPTION , KEY becomes DimProp ( "MEMBER_CAPTION" ) , DimProp
							// ( "KEY" ).
							if ((token[0] != _parameterSepChar) && (token[0] != _decimalChar))

							{

								token = "\"" + token + "\"";

								propertyTokens.Add("DimProp");

								propertyTokens.Add("(");

								propertyTokens.Add(token);

								propertyTokens.Add(")");

							}

							else

							{

								propertyTokens.Add(token);

							}

						}

						break;



					case AxisConvertState.NonFound:

						if (String.Compare(token, "EMPTY", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							// NON must be followed by EMPTY; the flag is held until the axis
							// number is read, then reset for the next axis.
							bEmpty = true;

							state = AxisConvertState.Initial;

						}

						else

						{

							throw new ArgumentException(@"Input parsing error, expected to find EMPTY keyword and found """ + token + @""" instead.");

						}

						break;



					case AxisConvertState.OnFound:

						if (String.Compare(token, "COLUMNS", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							// Named axes are rewritten to their numbers in the caller's list and
							// read again in AxisFound: COLUMNS 0, ROWS 1, PAGES 2, SECTIONS 3,
							// CHAPTERS 4.
							tokens[loop] = "0";

							loop--;    // Set the "0" as the token in the next loop



							state = AxisConvertState.AxisFound;

						}

						else if (String.Compare(token, "ROWS", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens[loop] = "1";

							loop--;    // Set the "1" as the token in the next loop



							state = AxisConvertState.AxisFound;

						}

						else if (String.Compare(token, "PAGES", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens[loop] = "2";

							loop--;    // Set the "2" as the token in the next loop



							state = AxisConvertState.AxisFound;

						}

						else if (String.Compare(token, "SECTIONS", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens[loop] = "3";

							loop--;    // Set the "3" as the token in the next loop



							state = AxisConvertState.AxisFound;

						}

						else if (String.Compare(token, "CHAPTERS", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							tokens[loop] = "4";

							loop--;    // Set the "4" as the token in the next loop



							state = AxisConvertState.AxisFound;

						}

						else if (String.Compare(token, "AXIS", StringComparison.InvariantCultureIgnoreCase) == 0)

						{

							// AXIS is followed by its number, either bare or in parentheses, which
							// AxisFound reads from the next token.
							state = AxisConvertState.AxisFound;

						}

						else

						{

							// Any other word, such as the bare number in ON 1, is read again as
							// the axis reference.
							loop--;    // Set the "ON" as the token in the next loop



							state = AxisConvertState.AxisFound;

						}

						break;



					case AxisConvertState.AxisFound:

						int axisRef = -1;

						if (IsNumber(token) == true)

						{

							axisRef = Convert.ToInt32(token);

						}

						else if (String.Compare(token, "(", StringComparison.InvariantCultureIgnoreCase) == 0 && (loop + 2) <= endIndex)

						{

							// For ( n ) the number is read from the next token, and loop moves
							// past it so that the for increment skips the closing parenthesis
							// without checking it. Example: AXIS(2) gives axisRef 2.
							token = tokens[loop+1];

							loop += 2;	

							if (IsNumber(token) == true)

							{

								axisRef = Convert.ToInt32(token);

							}

						}



						// Anything that did not produce a number, or a number outside 0..127,
						// raises ArgumentException. The three arrays are allocated once, at the
						// first valid axis.
						if (axisRef < 0 || axisRef >= ParseMDX.MAX_AXIS)

						{

							throw new ArgumentException(@"Input parsing error, expected to find axis identifier and found """ + token + @""" instead.");

						}

						else if (axis == null)

						{

							axis = new List<string>[ParseMDX.MAX_AXIS];

							axisProperties = new List<string>[ParseMDX.MAX_AXIS];

							axisEmpty = new bool[ParseMDX.MAX_AXIS];

						}



						// The collected set, properties and NON EMPTY flag move into slot axisRef
						// and the holders are cleared; axisTokens is created again in Initial when
						// the next axis starts. A repeated axis number overwrites its slot while
						// axisCount still grows.
						axis[axisRef] = axisTokens;

						axisTokens = null;



						axisProperties[axisRef] = propertyTokens;

						propertyTokens = null;



						axisEmpty[axisRef] = bEmpty;

						bEmpty = false;



						axisCount++;



						state = AxisConvertState.AxisComplete;

						break;



					case AxisConvertState.AxisComplete:

						if (token == ",")

						{

							state = AxisConvertState.Initial;

						}

						else

						{

							throw new ArgumentException(@"Input parsing error, expected to find a comma and found """ + token + @""" instead.");

						}

						break;

				}

			}



			// Anything after the last axis other than a completed axis fails here; a trailing
			// comma, for example, leaves the state at Initial. If no ON was seen, the tokens
			// collected in Initial are accepted but discarded, and the result is just null.
			if (axisCount > 0 && state != AxisConvertState.AxisComplete)

			{

				throw new ArgumentException(@"Input parsing error, unexpected end of axis near """ + token + @"""");

			}

			else if (axisCount == 0 && state != AxisConvertState.Initial)

			{

				throw new ArgumentException(@"Input parsing error, unexpected end of axis near """ + token + @"""");

			}



			axisTokens = new List<string>(tokens.Count);

			if(axisCount > 0)

			{

				// Axes are emitted in order 0..axisCount-1, so the numbers used must form an
				// unbroken run from 0. ON ROWS alone gives axisCount 1 with slot 0 empty and
				// throws "missing axis 0"; a repeated number also leaves a later slot empty and
				// throws.
				for (int loop = 0; loop < axisCount; loop++)

				{

					if (axisTokens.Count > 0)

					{

						axisTokens.Add(",");

					}



					if (axis[loop] == null)

					{

						throw new ArgumentException(@"Input parsing error, missing axis " + loop);

					}



					axisTokens.Add("AXIS");

					axisTokens.Add("(");



					axisTokens.Add(loop.ToString());



					axisTokens.Add(",");



					// The second argument is 1 for a NON EMPTY axis and 0 otherwise.
					if (axisEmpty[loop] == true)

					{

						axisTokens.Add("1");

					}

					else

					{

						axisTokens.Add("0");

					}



					axisTokens.Add(",");

					axisTokens.AddRange(axis[loop]);



					// Properties are added as an optional fourth argument only when that axis had
					// a PROPERTIES list.
					if (axisProperties[loop] != null)

					{

						axisTokens.Add(",");

						axisTokens.AddRange(axisProperties[loop]);

					}



					axisTokens.Add(")");

				}

			}

			else

			{

				axisTokens.Add("null");

			}



			return axisTokens;

		}



		/// <summary>
		/// Appends src[srcStartIndex..srcEndIndex], both ends inclusive, to dest; an srcEndIndex
		/// below 0 means through the last element. Null lists, a start outside src, or an end past
		/// the last index make the call do nothing instead of throwing; for example, a start equal
		/// to src.Count copies nothing.
		/// </summary>
		protected void CopyTokensTo(List<string> dest, List<string> src, int srcStartIndex, int srcEndIndex)

		{

			if (dest == null || src == null || srcStartIndex < 0 || srcStartIndex >= src.Count ||

				srcEndIndex >= src.Count)

			{

				return;

			}



			if (srcEndIndex < 0)

			{

				srcEndIndex = src.Count - 1;

			}



			for (int loop = srcStartIndex; loop <= srcEndIndex; loop++)

			{

				dest.Add(src[loop]);

			}



			return;

		}



		/// <summary>
		/// Records one definition: a set stores its expression text, and a member stores a
		/// ParsedMDXCalculation holding its name and expression. CREATE definitions go into both
		/// the general map and the session map. Dictionary.Add throws ArgumentException when a name
		/// is already present, so defining the same name twice fails.
		/// </summary>
		protected void SetExpressionVariable(string variableName, string variableExpression, bool isSet, bool isOnSession)

		{

			if (isSet)

			{

				if (_setMap == null)

				{

					_setMap = new Dictionary<string, string>();

				}

				_setMap.Add(variableName, variableExpression);



				if (isOnSession)

				{

					if (_sessionSetMap == null)

					{

						_sessionSetMap = new Dictionary<string, string>();

					}

					_sessionSetMap.Add(variableName, variableExpression);

				}

			}

			else

			{

				if (_calcMap == null)

				{

					_calcMap = new Dictionary<string, ParsedMDXCalculation>();

				}

				ParsedMDXCalculation calc = new ParsedMDXCalculation();

				calc.Name = variableName;

				calc.Expression = variableExpression;

				_calcMap.Add(variableName, calc);



				if (isOnSession)

				{

					if (_sessionCalcMap == null)

					{

						_sessionCalcMap = new Dictionary<string, ParsedMDXCalculation>();

					}

					_sessionCalcMap.Add(variableName, calc);

				}

			}

		}



		/// <summary>
		/// Only SOLVE_ORDER is recognized; other property names are accepted and ignored. The value
		/// must parse as an int or Convert.ToInt32 throws; SOLVE_ORDER = 10, for example, gives
		/// SolveOrder 10.
		/// </summary>
		protected void SetExpressionVariableProperty(string variableName, string propertyName, string propertyValue)

		{

			if (_calcMap == null || !_calcMap.ContainsKey(variableName))

			{

				throw new ArgumentException("Unable to find the calculation '" + variableName + "'");

			}



			ParsedMDXCalculation calc = _calcMap[variableName];



			if (String.Compare(propertyName, "SOLVE_ORDER", StringComparison.InvariantCultureIgnoreCase) == 0)

			{

				int order = Convert.ToInt32(propertyValue);

				calc.SolveOrder = order;

			}

		}



		/// <summary>
		/// Each dropped name goes to the set map or the calculation map according to isSet, with
		/// the name as both key and value; dropping the same name twice makes Dictionary.Add throw.
		/// </summary>
		private void AddDroppedVariable(string variableName, bool isSet)

		{

			if (isSet)

			{

				// Keep track of the sets to drop

				if (_droppedSetMap == null)

				{

					_droppedSetMap = new Dictionary<string, string>();

				}

				_droppedSetMap.Add(variableName, variableName);

			}

			else

			{

				// Keep track of the calcs to drop

				if (_droppedCalcMap == null)

				{

					_droppedCalcMap = new Dictionary<string, string>();

				}

				_droppedCalcMap.Add(variableName, variableName);

			}

		}

    }

}
