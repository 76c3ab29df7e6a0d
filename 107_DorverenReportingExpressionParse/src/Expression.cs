/*
 * Turns a formula string into a list of expression elements in reverse Polish (postfix) order,
 * then renders, evaluates or solves that list. LoadExpression picks a ParseBase subclass by
 * SyntaxTypes. ParseExpression then runs a shunting-yard conversion in ConvertToRPN, using
 * _opStack and _functionStack. Next it links each operator to its operands with
 * BuildExpressionTreeLinks, and it repeats the parser's pre-processing until that reports no
 * change. Variables are looked up in _variableMap or, if missing there, through the GetCellValue
 * event, whose handler may return a formula that is spliced into the parse in the variable's
 * place. The resulting _mainExpressionRPNList is shared by the output, Solve, GoalSeek and
 * CommitChanges members, so LoadExpression must succeed first or they throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dorveren.Reporting.ExpressionParser
{
	/// <summary>
	/// The stacks and last-element fields are instance fields that ConvertToRPN clears and reuses,
	/// so each parse on an instance relies on no other parse running on the same instance at the
	/// same time.
	/// </summary>
	public class Expression
	{
		/// <summary>
		/// Parameter count in the operator table meaning the count is fixed only when the closing
		/// parenthesis is seen; HandleClosingParen then replaces it with the counted arguments,
		/// e.g. Sum with three arguments ends up with 3.
		/// </summary>
		private const int VariableParameters = 999;
		private const int DecimalPrecision = 8;
		////////////////////////////////////////////////////////////////////////
		//
		// Defines and supported operator elements
		private _structoperator[] _operatorTable;
		/// <summary>
		/// One row of the operator table, found by the integer value of a SupportedOperators member
		/// rather than by label.
		/// </summary>
		private struct _structoperator
		{
			public string _label;		//label of operator
			public int _priority;		//priority of operator (higher number is higher priority)
			public int _paramcount;		//# of parameters, VariableParameters if structured parameter list, 0 if no input parameters
			public bool _isfunction;	//true if evaluated as a function

			public _structoperator(string label, int priority, int pcount, bool isfunc)
			{ _label = label; _priority = priority; _paramcount = pcount; _isfunction = isfunc; }
		};

		/// <summary>
		/// The integer values run from zero with no gaps and index _operatorTable directly; any
		/// member the constructor does not assign keeps a default row with a null label, zero
		/// priority, zero parameters and no function flag.
		/// </summary>
		public enum SupportedOperators
		{
			Undefined,
			ExpressionBlock,
			Plus,
			Minus,
			/// <summary>
			/// HandleOperatorElement rewrites a Minus to this when the minus comes first, or
			/// follows an operator taking operands, an assignment, a left paren or an argument
			/// separator.
			/// </summary>
			UnaryMinus,
			Multiply,
			Divide,
			Sum,
			/// <summary>
			/// Never popped by priority in AddOperatorToStack; only HandleClosingParen removes it,
			/// and HandleArgSepOperator pops it only to push it straight back.
			/// </summary>
			LeftParen,
			RightParen,
			Null,
			Missing,
			RefSeparator,
			/// <summary>
			/// Never left on _opStack: HandleOperatorElement routes it to HandleArgSepOperator,
			/// which counts an argument and flushes operators back to the nearest left paren.
			/// </summary>
			ArgSeparator,
			RangeSeparator,
			StringConcat,
			UnaryNot,
			And,
			Or,
			IfThenElse,
			/// <summary>
			/// Handled in HandleOperatorElement by dropping the element just output, the target on
			/// its left, instead of stacking an operator.
			/// </summary>
			Assignment,
			Unknown,
			IsNull,
			IsNotNull,
			IsTrue,
			LessThan,
			LessThanOrEqual,
			Equal,	//also supports IS
			NotEqual,
			GreaterThanOrEqual,
			GreaterThan,
			Between,
			BetweenNonInclusive,
			NotBetween,
			NotBetweenNonInclusive,
			InList,
			NotInList,
			Like,	//also supports IS
			StartsWith,
			EndsWith,
			Includes,
			//mpc only operators
			Asc,
			Desc,
			List,
			Select,
			Columns,
			From,
			Where,
			Paging,
			OrderBy,
			/// <summary>
			/// Its table label is only a placeholder; InitializeOperatorElement and
			/// HandleOperatorElement never copy it, so the function name the parser read stays on
			/// the element.
			/// </summary>
			UnknownFunction,
			DescendantOf,
			ChildOf,
			ParentOf,
			AncestorOf,
			CountOf,
			HierarchyIs,
			MemberIs,
			IDescendantOf,
			IChildOf,
			IParentOf,
			IAncestorOf,
			PassCount,
			LeafChildOf,
			LeafDescendantOf,
			//MDX only operators
			IsAncestor,
			IsLeaf,
			Is,
			Children,
			Siblings,
			Parent,
			Hierarchy,
			CurrentMember,
			DataMember,
			DefaultMember,
			Levels,
			HLevels,
			Members,
			AllMembers,
			Descendants,
			Distinct,
			Except,
			Hierarchize,
			CrossJoin,
			Count,
			DotCount,
			Set,
			Tuple,
			UniqueNameFmt,
			UniqueNameOper,
			Name,
			Level,
			Item,
			Ordinal,
			AddCalculatedMembers,
			LastPeriods,
			PeriodsToDate,
			Filter,
			Avg,
			Min,
			Max,
			MDXSum,
			Order,
			StrToSet,
			StrToValue,
			StrToTuple,
			BottomCount,
			BottomPercent,
			BottomSum,
			TopCount,
			TopPercent,
			TopSum,
			Properties,
			Head,
			Subset,
			Tail,
			Ascendants,
			Generate,
			Intersect,
			Union,
			Aggregate,
			Dimensions,
			CalculationPassValue,
			IsEmpty,
			NonEmptyCrossjoin,
			Rank,
			Variance,
			VisualTotals,
			Cube,
			Axis,
			Slicer,
			DimProp,
			//Alea only operators
			AleaChild,
			AleaDB,
			AleaDEChildname,
			AleaDEChildrenCount,
			AleaDECount,
			AleaDEFirst,
			AleaDEIndex,
			AleaDEIsChild,
			AleaDELevel,
			AleaDEName,
			AleaDENext,
			AleaDEParentName,
			AleaDEParentsCount,
			AleaDEPrev,
			AleaDESibling,
			AleaDEType,
			AleaDEWeight,
			AleaDimIx,
			AleaDimNm,
			AleaDimSz,
			AleaDimTopLevel,
			AleaGetAttr,
			AleaIsNull,
			AleaParent,
			AleaSTET,
			AleaTDimName,
			AleaBaseOnly,
			AleaConsolidatedOnly,
			AleaDEIsDescendant,
			AleaDELeafChildrenCount,
			AleaDEDescendantCount,
			AleaDELeafDescendantCount,
			WeightedDistribution,
			EqualDistribution,
			BaseValuesDistribution,
			CopyDistribution,
			LikeDistribution,
			Allocate,
			Alter,
			Reallocate,
			NoReallocate,
			WBTouple,
			DataMemberWriteBack,
			CopyFullDistribution
		};
		
		//syntax types
		public enum SyntaxTypes
		{
			/// <summary>
			/// Neither LoadExpression nor OutputExpression has a case for this value; both throw
			/// ArgumentOutOfRangeException for it.
			/// </summary>
			Undefined,
			MPC,
			MDX,
			Excel,
			Alea,
			BIS,
			WBCommand
		};

		/// <summary>
		/// Passed unchanged to OutputBase.GenerateOutputString; this class does not interpret the
		/// mode itself.
		/// </summary>
		public enum SubstitutionModes
		{
			None,
			Variables,
			MemberReferences,
			VariablesAfterStringConcat,
			Parameters,
			ParametersAfterStringConcat
		};

		/// <summary>
		/// Raised from ConvertToRPN for each variable not already in _variableMap; the handler can
		/// supply a value, bounds and lock flag, or a CellFormula that is parsed in place of the
		/// variable.
		/// </summary>
		public event GetCellValueEvent GetCellValue;

		/// <summary>
		/// With no handler attached nothing is raised, and ConvertToRPN reads the event args just
		/// as CellValueEventArgs constructed them.
		/// </summary>
		protected void OnGetCellValue(object sender, CellValueEventArgs e)
		{
			if (GetCellValue != null)
			{
				GetCellValue(sender, e);
			}
		}

		/// <summary>
		/// Raised by CommitChanges once for each variable whose pending value it stores; a handler
		/// that sets CellValue to null stops the commit loop.
		/// </summary>
		public event GetCellValueEvent CellValueChanged;

		/// <summary>
		/// With no handler, CellValue stays set to the converted value, so CommitChanges goes on to
		/// store every pending value.
		/// </summary>
		protected void OnCellValueChanged(object sender, CellValueEventArgs e)
		{
			if (CellValueChanged != null)
			{
				CellValueChanged(sender, e);
			}
		}

		/// <summary>
		/// Counted from the enum's member names when the instance is created and used as the
		/// operator table length, so every SupportedOperators value has a row.
		/// </summary>
		public int MaxOperatorID = Enum.GetNames(typeof(Expression.SupportedOperators)).Length;

		/// <summary>
		/// Fills the operator table; a higher priority binds tighter, e.g. Multiply at 40 over Plus
		/// at 30, comparisons at 20 over Equal at 10 over And/Or at 5. Labels are not unique keys:
		/// "-" serves both Minus and UnaryMinus, for example.
		/// </summary>
		public Expression()
		{
			//init operator objects
			_operatorTable = new _structoperator[MaxOperatorID];
			_operatorTable[(int)SupportedOperators.Undefined] = new _structoperator(null, 0, 0, false);
			_operatorTable[(int)SupportedOperators.ArgSeparator] = new _structoperator(";", 100, 0, false);
			_operatorTable[(int)SupportedOperators.Assignment] = new _structoperator("=", 100, 0, false);
			_operatorTable[(int)SupportedOperators.LeftParen] = new _structoperator("(", 100, 0, false);
			// RightParen at 100 is pushed without flushing anything below it, then
			// HandleClosingParen removes it and does the flushing itself.
			_operatorTable[(int)SupportedOperators.RightParen] = new _structoperator(")", 100, 0, false);
			// Zero-parameter operators such as this one behave as operands once linked:
			// BuildOperatorTreeLinks pops nothing and pushes the operator itself as a value.
			_operatorTable[(int)SupportedOperators.Null] = new _structoperator("null", 95, 0, false);
			_operatorTable[(int)SupportedOperators.RangeSeparator] = new _structoperator(":", 90, 2, false);
			_operatorTable[(int)SupportedOperators.RefSeparator] = new _structoperator(".", 55, 2, false);
			// Unary operators sit above the arithmetic ones, so -a*b converts to a UnaryMinus b *,
			// negating a before the multiply.
			_operatorTable[(int)SupportedOperators.UnaryNot] = new _structoperator("!", 50, 1, false);
			_operatorTable[(int)SupportedOperators.UnaryMinus] = new _structoperator("-", 50, 1, false);
			// With Multiply at 40 above Plus at 30, a+b*c becomes a b c * +: the * finds + below
			// it with lower priority and is pushed over it.
			_operatorTable[(int)SupportedOperators.Multiply] = new _structoperator("*", 40, 2, false);
			_operatorTable[(int)SupportedOperators.Divide] = new _structoperator("/", 40, 2, false);
			_operatorTable[(int)SupportedOperators.StringConcat] = new _structoperator("&", 30, 2, false);
			// Plus and Minus share priority 30 and equal priorities pop, so a-b+c becomes a b - c
			// +, evaluated left to right.
			_operatorTable[(int)SupportedOperators.Plus] = new _structoperator("+", 30, 2, false);
			_operatorTable[(int)SupportedOperators.Minus] = new _structoperator("-", 30, 2, false);
			_operatorTable[(int)SupportedOperators.LessThan] = new _structoperator("<", 20, 2, false);
			_operatorTable[(int)SupportedOperators.LessThanOrEqual] = new _structoperator("<=", 20, 2, false);
			_operatorTable[(int)SupportedOperators.GreaterThan] = new _structoperator(">", 20, 2, false);
			_operatorTable[(int)SupportedOperators.GreaterThanOrEqual] = new _structoperator(">=", 20, 2, false);
			_operatorTable[(int)SupportedOperators.Equal] = new _structoperator("==", 10, 2, false);
			_operatorTable[(int)SupportedOperators.Is] = new _structoperator("Is", 10, 2, false);
			_operatorTable[(int)SupportedOperators.NotEqual] = new _structoperator("<>", 10, 2, false);
			// And and Or share priority 5, so a mixed chain of them groups left to right rather
			// than And first.
			_operatorTable[(int)SupportedOperators.And] = new _structoperator("&&", 5, 2, false);
			_operatorTable[(int)SupportedOperators.Or] = new _structoperator("||", 5, 2, false);
			_operatorTable[(int)SupportedOperators.Missing] = new _structoperator("#NA", 60, 0, false);
			// Rows flagged as functions make AddOperatorToStack open a zero argument counter on
			// _functionStack when they are stacked.
			_operatorTable[(int)SupportedOperators.UnknownFunction] = new _structoperator("func", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.IfThenElse] = new _structoperator("if", 55, VariableParameters, true);		//IF(cond, truevalue[, falsevalue])
			_operatorTable[(int)SupportedOperators.Sum] = new _structoperator("Sum", 60, VariableParameters, true);

			// A fixed-count function must be called with exactly this many arguments, or
			// HandleClosingParen throws a parameter count mismatch.
			_operatorTable[(int)SupportedOperators.MemberIs] = new _structoperator("MemberIs", 60, 1, true);
			_operatorTable[(int)SupportedOperators.HierarchyIs] = new _structoperator("HierarchyIs", 60, 1, true);
			
			//restricted set members functions for convenience in Select Where clauses
			_operatorTable[(int)SupportedOperators.DescendantOf] = new _structoperator("DescendantOf", 60, 1, true);
			_operatorTable[(int)SupportedOperators.ChildOf] = new _structoperator("ChildOf", 60, 1, true);
			_operatorTable[(int)SupportedOperators.ParentOf] = new _structoperator("ParentOf", 60, 1, true);
			_operatorTable[(int)SupportedOperators.AncestorOf] = new _structoperator("AncestorOf", 60, 1, true);
			_operatorTable[(int)SupportedOperators.IDescendantOf] = new _structoperator("IDescendantOf", 60, 1, true);
			_operatorTable[(int)SupportedOperators.IChildOf] = new _structoperator("IChildOf", 60, 1, true);
			_operatorTable[(int)SupportedOperators.IParentOf] = new _structoperator("IParentOf", 60, 1, true);
			_operatorTable[(int)SupportedOperators.IAncestorOf] = new _structoperator("IAncestorOf", 60, 1, true);
			_operatorTable[(int)SupportedOperators.LeafDescendantOf] = new _structoperator("LeafDescendantOf", 60, 1, true);
			_operatorTable[(int)SupportedOperators.LeafChildOf] = new _structoperator("LeafChildOf", 60, 1, true);
			_operatorTable[(int)SupportedOperators.CountOf] = new _structoperator("CountOf", 60, 2, true);
			// A zero-count function needs empty parentheses: HandleClosingParen adds one to the
			// separator count unless ) directly follows (, so PassCount() counts 0 while
			// PassCount(x) counts 1 and throws.
			_operatorTable[(int)SupportedOperators.PassCount] = new _structoperator("PassCount", 60, 0, true);
			_operatorTable[(int)SupportedOperators.IAncestorOf] = new _structoperator("IAncestorOf", 60, 1, true);

			//mpc
			_operatorTable[(int)SupportedOperators.Select] = new _structoperator("SELECT", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Columns] = new _structoperator("COLUMNS", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.From] = new _structoperator("FROM", 60, 1, true);
			_operatorTable[(int)SupportedOperators.Where] = new _structoperator("WHERE", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.OrderBy] = new _structoperator("ORDER BY", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Paging] = new _structoperator("PAGING", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.List] = new _structoperator("LIST", 60, VariableParameters, true);
			//aliases
			_operatorTable[(int)SupportedOperators.Unknown] = new _structoperator("IsNull", 10, 1, false);
			_operatorTable[(int)SupportedOperators.IsNull] = new _structoperator("IsNull", 10, 1, false);
			_operatorTable[(int)SupportedOperators.IsNotNull] = new _structoperator("IsNotNull", 10, 1, false);
			_operatorTable[(int)SupportedOperators.IsTrue] = new _structoperator("IsTrue", 10, 1, false);
			// Between and its variants have priority 3, below And/Or at 5, so a Between b && c
			// converts to a b c && Between and the && forms the second operand.
			_operatorTable[(int)SupportedOperators.Between] = new _structoperator("Between", 3, 2, false);
			_operatorTable[(int)SupportedOperators.BetweenNonInclusive] = new _structoperator("BetweenNonInclusive", 3, 2, false);
			_operatorTable[(int)SupportedOperators.NotBetween] = new _structoperator("NotBetween", 3, 2, false);
			_operatorTable[(int)SupportedOperators.NotBetweenNonInclusive] = new _structoperator("NotBetweenNonInclusive", 3, 2, false);
			_operatorTable[(int)SupportedOperators.InList] = new _structoperator("InList", 10, 2, false);
			_operatorTable[(int)SupportedOperators.NotInList] = new _structoperator("NotInList", 10, 2, false);
			_operatorTable[(int)SupportedOperators.Like] = new _structoperator("Like", 10, 2, false);
			_operatorTable[(int)SupportedOperators.StartsWith] = new _structoperator("StartsWith", 10, 2, false);
			_operatorTable[(int)SupportedOperators.EndsWith] = new _structoperator("EndsWith", 10, 2, false);
			_operatorTable[(int)SupportedOperators.Includes] = new _structoperator("Includes", 10, 2, false);
			//order modifiers
			_operatorTable[(int)SupportedOperators.Asc] = new _structoperator("Asc", 10, 1, false);
			// Asc and Desc are single-operand non-function rows, so they link to one operand but
			// open no argument counter.
			_operatorTable[(int)SupportedOperators.Desc] = new _structoperator("Desc", 10, 1, false);

			//mdx
			_operatorTable[(int)SupportedOperators.Set] = new _structoperator("Set", 55, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Tuple] = new _structoperator("Tuple", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.UniqueNameFmt] = new _structoperator("UN", 95, 1, false);
			// Member properties at 95 take no operands here; with RefSeparator at 55, x . Parent
			// tokenised in that order converts to x Parent . and links as RefSeparator(x, Parent).
			_operatorTable[(int)SupportedOperators.UniqueNameOper] = new _structoperator("UniqueName", 95, 0, false);
			_operatorTable[(int)SupportedOperators.Name] = new _structoperator("Name", 95, 0, false);
			_operatorTable[(int)SupportedOperators.Level] = new _structoperator("Level", 95, 0, false);
			_operatorTable[(int)SupportedOperators.Ordinal] = new _structoperator("Ordinal", 95, 0, false);
			_operatorTable[(int)SupportedOperators.IsAncestor] = new _structoperator("IsAncestor", 60, 2, true);
			_operatorTable[(int)SupportedOperators.IsLeaf] = new _structoperator("IsLeaf", 60, 1, true);
			_operatorTable[(int)SupportedOperators.Children] = new _structoperator("Childern", 95, 0, false);
			_operatorTable[(int)SupportedOperators.Siblings] = new _structoperator("Siblings", 95, 0, false);
			_operatorTable[(int)SupportedOperators.Parent] = new _structoperator("Parent", 95, 0, false);
			_operatorTable[(int)SupportedOperators.Hierarchy] = new _structoperator("Hierarchy", 95, 0, false);
			_operatorTable[(int)SupportedOperators.Members] = new _structoperator("Members", 95, 0, false);
			_operatorTable[(int)SupportedOperators.AllMembers] = new _structoperator("AllMembers", 95, 0, false);
			_operatorTable[(int)SupportedOperators.CurrentMember] = new _structoperator("CurrentMember", 95, 0, false);
			_operatorTable[(int)SupportedOperators.DataMember] = new _structoperator("DataMember", 95, 0, false);
			_operatorTable[(int)SupportedOperators.DefaultMember] = new _structoperator("DefaultMember", 95, 0, false);
			_operatorTable[(int)SupportedOperators.Levels] = new _structoperator("Levels", 95, 1, true);
			_operatorTable[(int)SupportedOperators.HLevels] = new _structoperator("HLevels", 95, 0, false);
			_operatorTable[(int)SupportedOperators.Descendants] = new _structoperator("Descendants", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Except] = new _structoperator("Except", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.CrossJoin] = new _structoperator("CrossJoin", 60, 2, true);
			_operatorTable[(int)SupportedOperators.Count] = new _structoperator("Count", 60, VariableParameters, true);
			// Count and DotCount share a label; the ID the parser assigns decides the row, the
			// function form taking a counted argument list and the dot form none.
			_operatorTable[(int)SupportedOperators.DotCount] = new _structoperator("Count", 95, 0, false);
			_operatorTable[(int)SupportedOperators.Distinct] = new _structoperator("Distinct", 60, 1, true);
			_operatorTable[(int)SupportedOperators.Hierarchize] = new _structoperator("Hierarchize", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.AddCalculatedMembers] = new _structoperator("AddCalculatedMembers", 60, 1, true);
			_operatorTable[(int)SupportedOperators.LastPeriods] = new _structoperator("LastPeriods", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.PeriodsToDate] = new _structoperator("PeriodsToDate", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Filter] = new _structoperator("Filter", 60, 2, true);
			_operatorTable[(int)SupportedOperators.Avg] = new _structoperator("Avg", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Min] = new _structoperator("Min", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Max] = new _structoperator("Max", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.MDXSum] = new _structoperator("MDXSum", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Order] = new _structoperator("Order", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.StrToSet] = new _structoperator("StrToSet", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.StrToValue] = new _structoperator("StrToValue", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.StrToTuple] = new _structoperator("StrToTuple", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.BottomCount] = new _structoperator("BottomCount", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.BottomPercent] = new _structoperator("BottomPercent", 60, 3, true);
			_operatorTable[(int)SupportedOperators.BottomSum] = new _structoperator("BottomSum", 60, 3, true);
			_operatorTable[(int)SupportedOperators.TopCount] = new _structoperator("TopCount", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.TopPercent] = new _structoperator("TopPercent", 60, 3, true);
			_operatorTable[(int)SupportedOperators.TopSum] = new _structoperator("TopSum", 60, 3, true);
			_operatorTable[(int)SupportedOperators.Properties] = new _structoperator("Properties", 60, 1, true);
			_operatorTable[(int)SupportedOperators.Head] = new _structoperator("Head", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Subset] = new _structoperator("Subset", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Tail] = new _structoperator("Tail", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Ascendants] = new _structoperator("Ascendants", 60, 1, true);
			_operatorTable[(int)SupportedOperators.Generate] = new _structoperator("Generate", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Intersect] = new _structoperator("Intersect", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Union] = new _structoperator("Union", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Item] = new _structoperator("Item", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Aggregate] = new _structoperator("Aggregate", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.CalculationPassValue] = new _structoperator("CalculationPassValue", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.NonEmptyCrossjoin] = new _structoperator("NonEmptyCrossjoin", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Dimensions] = new _structoperator("Dimensions", 60, 1, true);
			_operatorTable[(int)SupportedOperators.IsEmpty] = new _structoperator("IsEmpty", 60, 1, true);
			_operatorTable[(int)SupportedOperators.Rank] = new _structoperator("Rank", 60, 2, true);
			_operatorTable[(int)SupportedOperators.Variance] = new _structoperator("Variance", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.VisualTotals] = new _structoperator("VisualTotals", 60, 2, true);
			_operatorTable[(int)SupportedOperators.Select] = new _structoperator("Select", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Axis] = new _structoperator("Axis", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.Slicer] = new _structoperator("Slicer", 60, 1, true);
			_operatorTable[(int)SupportedOperators.Cube] = new _structoperator("Cube", 60, 1, true);
			_operatorTable[(int)SupportedOperators.DimProp] = new _structoperator("DimProp", 60, 1, true);

			//alea
			_operatorTable[(int)SupportedOperators.AleaChild] = new _structoperator("CHILD", 60, 3, true);
			_operatorTable[(int)SupportedOperators.AleaDB] = new _structoperator("DB", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.AleaDEChildname] = new _structoperator("DE.CHILDNAME", 60, 3, true);
			_operatorTable[(int)SupportedOperators.AleaDEChildrenCount] = new _structoperator("DE.CHILDRENCOUNT", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaDECount] = new _structoperator("DE.COUNT", 60, 1, true);
			_operatorTable[(int)SupportedOperators.AleaDEDescendantCount] = new _structoperator("DE.DESCENDANTSCOUNT", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaDEFirst] = new _structoperator("DE.FIRST", 60, 1, true);
			_operatorTable[(int)SupportedOperators.AleaDEIndex] = new _structoperator("DE.INDEX", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaDEIsChild] = new _structoperator("DE.ISCHILD", 60, 3, true);
			_operatorTable[(int)SupportedOperators.AleaDEIsDescendant] = new _structoperator("DE.ISDESCENDANT", 60, 3, true);
			_operatorTable[(int)SupportedOperators.AleaDELeafChildrenCount] = new _structoperator("DE.LEAFCHILDRENCOUNT", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaDELeafDescendantCount] = new _structoperator("DE.LEAFDESCENDANTSCOUNT", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaDELevel] = new _structoperator("DE.LEVEL", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaDEName] = new _structoperator("DE.NAME", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaDENext] = new _structoperator("DE.NEXT", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaDEParentName] = new _structoperator("DE.PARENTNAME", 60, 3, true);
			_operatorTable[(int)SupportedOperators.AleaDEParentsCount] = new _structoperator("DE.PARENTSCOUNT", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaDEPrev] = new _structoperator("DE.PREV", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaDESibling] = new _structoperator("DE.SIBLING", 60, 3, true);
			_operatorTable[(int)SupportedOperators.AleaDEType] = new _structoperator("DE.TYPE", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaDEWeight] = new _structoperator("DE.WEIGHT", 60, 3, true);
			_operatorTable[(int)SupportedOperators.AleaDimIx] = new _structoperator("DIMIX", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaDimNm] = new _structoperator("DIMNM", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaDimSz] = new _structoperator("DIMSZ", 60, 1, true);
			_operatorTable[(int)SupportedOperators.AleaDimTopLevel] = new _structoperator("DIM.TOPLEVEL", 60, 1, true);
			_operatorTable[(int)SupportedOperators.AleaGetAttr] = new _structoperator("GETATTR", 60, 4, true);
			_operatorTable[(int)SupportedOperators.AleaIsNull] = new _structoperator("ISNULL", 60, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.AleaParent] = new _structoperator("PARENT", 60, 3, true);
			_operatorTable[(int)SupportedOperators.AleaSTET] = new _structoperator("STET", 60, 0, false);
			_operatorTable[(int)SupportedOperators.AleaTDimName] = new _structoperator("TDIM.NAME", 60, 2, true);
			_operatorTable[(int)SupportedOperators.AleaBaseOnly] = new _structoperator("B:", 60, 1, true);
			_operatorTable[(int)SupportedOperators.AleaConsolidatedOnly] = new _structoperator("C:", 60, 1, true);

			//wb commands
			_operatorTable[(int)SupportedOperators.Allocate] = new _structoperator("#", 5, 2, true);
			// Command rows reuse symbols from other rows, e.g. "&" for both StringConcat and Alter
			// and "=" for Assignment and EqualDistribution; lookups here go by ID only, so the
			// parser's choice of ID decides the meaning.
			_operatorTable[(int)SupportedOperators.Alter] = new _structoperator("&", 5, 2, true);
			_operatorTable[(int)SupportedOperators.WeightedDistribution] = new _structoperator("@", 10, 3, true);
			_operatorTable[(int)SupportedOperators.EqualDistribution] = new _structoperator("=", 10, 3, true);
			_operatorTable[(int)SupportedOperators.BaseValuesDistribution] = new _structoperator("!", 10, 3, true);
			_operatorTable[(int)SupportedOperators.DataMemberWriteBack] = new _structoperator("^", 10, 3, true);
			_operatorTable[(int)SupportedOperators.CopyDistribution] = new _structoperator(">", 10, 4, true);
			_operatorTable[(int)SupportedOperators.CopyFullDistribution] = new _structoperator("CF", 10, 4, true);
			// Flagged as not a function, so no argument counter is opened for it and
			// HandleClosingParen never closes it as one; its four operands are linked only through
			// BuildOperatorTreeLinks.
			_operatorTable[(int)SupportedOperators.LikeDistribution] = new _structoperator("~", 10, 4, false);
			_operatorTable[(int)SupportedOperators.NoReallocate] = new _structoperator("No?", 7, 0, true);
			_operatorTable[(int)SupportedOperators.Reallocate] = new _structoperator("?", 7, VariableParameters, true);
			_operatorTable[(int)SupportedOperators.WBTouple] = new _structoperator("WBTouple", 90, VariableParameters, true);

			//prep member hashtable
			_variableMap = new Hashtable();
			// Both algorithm stacks are created once per instance and cleared at the start of each
			// ConvertToRPN call.
			_functionStack = new Stack<int>();
			_opStack = new Stack<ExpressionElement>();
			// Assigned to the field directly rather than through CurrentSheet, so no quoting runs;
			// ConvertToRPN adds no sheet prefix while the default sheet is empty.
			_currentSheet = String.Empty;
		}

		//working member
		private string _currentMember;
		/// <summary>
		/// Passed to each parser and output writer when it is constructed, so a change after
		/// LoadExpression affects only later loads and outputs.
		/// </summary>
		public string CurrentMember
		{
			get { return _currentMember; }
			set { _currentMember = value; }
		}

		//working dimension
		private string _currentDimension;
		public string CurrentDimension
		{
			get { return _currentDimension; }
			set { _currentDimension = value; }
		}

		//working sheet
		private string _currentSheet;
		/// <summary>
		/// Stores the name in a form usable as a sheet prefix: quotes are doubled, and the name is
		/// wrapped in single quotes when it contains a space or any listed punctuation, e.g. My
		/// Sheet becomes 'My Sheet' and Bob's becomes 'Bob''s'.
		/// </summary>
		public string CurrentSheet
		{
			get { return _currentSheet; }
			set
			{
				_currentSheet = value;
				// Null or empty values are stored unchanged and skip the quoting.
				if (String.IsNullOrEmpty(_currentSheet))
				{
					return;
				}

				//already wrapped sheetname?
				if (_currentSheet.Length > 1 && _currentSheet[0] == '\'' && _currentSheet[_currentSheet.Length - 1] == '\'')
				{
					return;
				}

				// Quotes are doubled before the wrap test, and the quote is itself in the list, so
				// any name containing a quote ends up wrapped.
				_currentSheet = _currentSheet.Replace("'", "''");
				char[] invalidchars = { '~', '`', '!', ' ', '@', '\'', '#', '$', '%', '^', '&', '(', ')', '_', '+', '-', '=', '\"', '{', '}', '|', ';', ',', '.' };
				if (_currentSheet.IndexOfAny(invalidchars) >= 0)
				{
					_currentSheet = '\'' + _currentSheet + '\'';
				}
			}
		}

		//stacks for algorithm use
		private Stack<int> _functionStack;
		/// <summary>
		/// _opStack holds operators waiting for output in shunting-yard order; _functionStack holds
		/// one separator counter per open function, pushed in AddOperatorToStack, incremented in
		/// HandleArgSepOperator and popped in HandleClosingParen.
		/// </summary>
		private Stack<ExpressionElement> _opStack;

		//result of Load operation
		private List<ExpressionElement> _mainExpressionRPNList;
		/// <summary>
		/// Filled only by MDX loads that report set definitions, keyed by set name; it stays null
		/// for every other load.
		/// </summary>
		private Dictionary<string, List<ExpressionElement>> _setExpressionRPNLists;
		/// <summary>
		/// Set before parsing begins, so it records the requested syntax even when the parse then
		/// throws.
		/// </summary>
		private SyntaxTypes _currentExpressionInputType;

		//hold info on last element parsed
		private ExpressionElement.ElementTypes _lastElementType;
		/// <summary>
		/// Together with _lastElementType it describes the element before the current one;
		/// HandleOperatorElement and HandleClosingParen read both before ConvertToRPN updates them,
		/// which is how unary signs, missing arguments and empty () are detected.
		/// </summary>
		private SupportedOperators _lastOperatorID;

		//use when we generate saved expressions when micing them into other logic.
		//this way we dont get decimal mixed up
		private char _overrideDecimalSeparator;

		//
		////////////////////////////////////////////////////////////////////////

		//
		////////////////////////////////////////////////////////////////////////
		//
		// Local Variable interface
		private Hashtable _variableMap;

		/// <summary>
		/// Entries must be ExpressionVariable objects keyed by full variable name, as the casts in
		/// GetVariableValue and ConvertToRPN assume; replacing the map swaps the cache ConvertToRPN
		/// checks before raising GetCellValue.
		/// </summary>
		public Hashtable VariableMap
		{
			get { return _variableMap; }
			set { _variableMap = value; }
		}

		/// <summary>
		/// Write-only; a non-zero character replaces the parser's DecimalSeparator in
		/// LoadExpression, while the default char zero leaves the parser's own separator in place.
		/// </summary>
		public char OverrideDecimalSeparator
		{
			set { _overrideDecimalSeparator = value; }
		}

		/// <summary>
		/// Handed to the parser as its InitOperatorFunction in ParseExpression, so the parser can
		/// fill an operator from the table as soon as it recognises one; for UnknownFunction the
		/// label is left alone so the parsed name survives.
		/// </summary>
		public void InitializeOperatorElement(ExpressionOperator operatorElement, SupportedOperators operatorType)
		{
			//note: we should remove this function if we port to other languages, due to the mix of classes is crazy
			operatorElement.ID = operatorType;
			operatorElement.Priority = _operatorTable[(int)operatorType]._priority;
			if (operatorType != SupportedOperators.UnknownFunction)
			{
				operatorElement.Label = _operatorTable[(int)operatorType]._label;
			}
			// A VariableParameters count copied here is replaced with the real argument count when
			// HandleClosingParen closes the call.
			operatorElement.ParameterCount = _operatorTable[(int)operatorType]._paramcount;
			operatorElement.IsFunction = _operatorTable[(int)operatorType]._isfunction;
		}

		/// <summary>
		/// Reuses the cached ExpressionVariable when the name exists, so any loaded RPN list that
		/// took that object from the map sees the new value; otherwise a new variable is created
		/// and cached.
		/// </summary>
		public void SetVariableValue(string name, object val)
		{
			//will create entry if it does not exist
			if (name == null || name == String.Empty)
			{
				// Empty names are rejected along with null, both reported as
				// ArgumentNullException.
				throw new ArgumentNullException("name");
			}

			ExpressionVariable eme;
			if (_variableMap.Contains(name))
			{
				eme = (ExpressionVariable)_variableMap[name];
			}
			else
			{
				eme = new ExpressionVariable();
				eme.Name = name;
			}
			eme.Value = val;

			// For an existing entry this stores the same object again; for a new one it adds it to
			// the cache.
			_variableMap[name] = eme;
		}

		/// <summary>
		/// Returns null both for an unknown name and for a known variable holding null, so the
		/// result alone cannot tell these apart; a null name makes Hashtable.Contains throw.
		/// </summary>
		public object GetVariableValue(string name)
		{
			if (_variableMap.Contains(name))
			{
				ExpressionVariable eme = (ExpressionVariable)_variableMap[name];
				return eme.Value;
			}
			else
				return null;
		}

		/// <summary>
		/// Empties only the cache: loaded lists keep their variable objects, and the next load
		/// raises GetCellValue again for every variable.
		/// </summary>
		public void ClearVariables()
		{
			_variableMap.Clear();
		}

		//
		////////////////////////////////////////////////////////////////////////

		//
		////////////////////////////////////////////////////////////////////////
		//
		// Equation parsing
		public void LoadExpression(string expString, SyntaxTypes type)
		{
			// Defaults concatenatePlusMinus to true, which ParseExpression passes on to the
			// parser's PreProcessRPNList.
			LoadExpression(expString, type, true);
		}

		/// <summary>
		/// Both results are discarded first, so if parsing throws, the instance is left with no
		/// loaded expression rather than the previous one.
		/// </summary>
		public void LoadExpression(string expString, SyntaxTypes type, bool concatenatePlusMinus)
		{
			//clear prev
			_mainExpressionRPNList = null;
			_setExpressionRPNLists = null;

			// The check comes after the clearing, so even a rejected null or empty string unloads
			// the previous expression.
			if (expString == null || expString == String.Empty)
			{
				throw new ArgumentNullException("expString");
			}

			// Each parser receives the current dimension and member at construction.
			ParseBase parser;
			switch (type)
			{
				case SyntaxTypes.Excel:
					parser = new ParseExcel(_currentDimension, _currentMember);
					break;
				case SyntaxTypes.MDX:
					parser = new ParseMDX(_currentDimension, _currentMember);
					break;
				case SyntaxTypes.MPC:
					parser = new ParseMPC(_currentDimension, _currentMember);
					break;
				case SyntaxTypes.Alea:
					parser = new ParseAlea(_currentDimension, _currentMember);
					break;
				case SyntaxTypes.BIS:
					parser = new ParseBIS(_currentDimension, _currentMember);
					break;
				case SyntaxTypes.WBCommand:
					parser = new ParseWBCommand(_currentDimension, _currentMember);
					break;
				default:
					throw new ArgumentOutOfRangeException("type", type, "Value must be one of the defined SyntaxTypes.");
			}

			if (_overrideDecimalSeparator != 0)
			{
				parser.DecimalSeparator = _overrideDecimalSeparator;
			}

			_currentExpressionInputType = type;
			// The string is assigned before ParseExpression, which then pulls elements from the
			// parser through GetFirstElement and GetNextElement.
			parser.ExpressionString = expString;
			_mainExpressionRPNList = ParseExpression(parser, concatenatePlusMinus);

			// For MDX the same parser instance is asked for its set definitions after the main
			// parse, and each definition string is parsed in turn into its own RPN list.
			if (type == SyntaxTypes.MDX)
			{
				//also load any set expressions
				Dictionary<string, string> work = ((ParseMDX)parser).GetSetDefinitions();
				// A null or empty set of definitions leaves _setExpressionRPNLists null.
				if (work != null && work.Count > 0)
				{
					_setExpressionRPNLists = new Dictionary<string, List<ExpressionElement>>();
					Dictionary<string, string>.KeyCollection keys = work.Keys;
					foreach (string setname in keys)
					{
						// Reassigning ExpressionString reuses the parser, including any override
						// decimal separator applied above; ParseExpression clears the stacks again
						// for each set.
						parser.ExpressionString = work[setname];
						List<ExpressionElement> setlist = ParseExpression(parser, concatenatePlusMinus);
						// Dictionary.Add throws on a duplicate key, but the names come from a
						// dictionary's keys and so are already distinct.
						_setExpressionRPNLists.Add(setname, setlist);
					}
				}
			}
		}

		//return the current state as an ExpressionElement list
		public List<ExpressionElement> GetExpressionElements()
		{
			// Returns the live list, not a copy, so changes made by the caller affect later output
			// and solving; it is null before a successful load.
			return _mainExpressionRPNList;
		}

		/// <summary>
		/// Scans from startIndex for the first operator whose label matches nodeName ignoring case,
		/// returns its index and sets result to its linked operands in order; e.g. for list a b +
		/// and nodeName "+", it returns 2 with result holding a and b. When nothing matches it
		/// returns -1 and result stays null.
		/// </summary>
		public int GetExpressionElementsFromNode(string nodeName, int startIndex, ref List<ExpressionElement> result)
		{
			result = null;
			// A startIndex equal to Count is allowed and just finds nothing; a negative startIndex
			// is not caught here and makes the list indexer throw.
			if (startIndex > _mainExpressionRPNList.Count)
			{
				return -1;
			}

			for (int i = startIndex; i < _mainExpressionRPNList.Count; i++)
			{
				ExpressionOperator eo = _mainExpressionRPNList[i] as ExpressionOperator;

				if (eo != null && String.Compare(eo.Label, nodeName, true) == 0)
				{
					result = new List<ExpressionElement>();
					// Operands come from the links made by BuildOperatorTreeLinks, by which point
					// a variable-count function already has its actual count.
					for (int p = 0; p < eo.ParameterCount; p++)
					{
						result.Add(eo.GetParameterObject(p));
					}
					return i;
				}
			}
			return -1;
		}

		//

		//return a re-written expression of the specific type
		public string OutputExpression(SyntaxTypes outputType)
		{
			// The short overloads all forward to the five-argument form; this one uses no
			// substitution, passes a null parameter list and turns logic modification off.
			string[] dummy = null;
			bool modified;
			return OutputExpression(outputType, false, out modified, SubstitutionModes.None, ref dummy);
		}

		//new version. allow saving of logic.ie.optimisation
		public string OutputExpression(SyntaxTypes outputType, bool allowLogicModification, out bool logicModified)
		{
			string[] dummy = null;
			return OutputExpression(outputType, allowLogicModification, out logicModified, SubstitutionModes.None, ref dummy);
		}

		//return a re-written expression of the specific type, converting variables to the param string array positions
		public string OutputExpression(SyntaxTypes outputType, SubstitutionModes mode, ref string[] paramList)
		{
			// Logic modification is turned off here and the logicModified result is discarded.
			bool logicModified;
			return OutputExpression(outputType, false, out logicModified, mode, ref paramList);
		}

		/// <summary>
		/// Builds the writer for the requested syntax over the loaded list and returns its text;
		/// paramList is passed by reference so the writer can fill it according to the substitution
		/// mode.
		/// </summary>
		public string OutputExpression(SyntaxTypes outputType, bool allowLogicModification, out bool logicModified, SubstitutionModes mode, ref string[] paramList)
		{
			if (_mainExpressionRPNList == null)
			{
				throw new ArgumentNullException("_mainExpressionRPNList");
			}

			OutputBase output;
			switch (outputType)
			{
				case SyntaxTypes.Excel:
					output = new OutputExcel(_mainExpressionRPNList, _currentDimension, _currentMember);
					break;
				case SyntaxTypes.MDX:
					output = new OutputMDX(_mainExpressionRPNList, _currentDimension, _currentMember);
					break;
				case SyntaxTypes.MPC:
					output = new OutputMPC(_mainExpressionRPNList, _currentDimension, _currentMember);
					break;
				case SyntaxTypes.Alea:
					output = new OutputAlea(_mainExpressionRPNList, _currentDimension, _currentMember);
					break;
				// BIS and WBCommand have parsers in LoadExpression but no writer here, so asking
				// for them as output lands in this branch.
				default:
					throw new ArgumentOutOfRangeException("outputType", outputType, "Value must be one of the defined SyntaxTypes.");
			}

			output.AllowLogicModification = allowLogicModification;
			string ret = output.GenerateOutputString(mode, ref paramList, out logicModified);
			return ret;
		}

		/// <summary>
		/// Uses the OutputBase writer itself rather than a syntax-specific one and returns its
		/// OutputRPNString text for the loaded list.
		/// </summary>
		public string DumpRPN()
		{
			if (_mainExpressionRPNList == null)
			{
				throw new ArgumentNullException("_mainExpressionRPNList");
			}

			OutputBase output = new OutputBase(_mainExpressionRPNList, _currentDimension, _currentMember);
			string ret = output.OutputRPNString();
			return ret;
		}

		//

		//
		////////////////////////////////////////////////////////////////////////

		//
		////////////////////////////////////////////////////////////////////////
		//
		// Equation solving
		public enum SolveStatus
		{
			GoalReachedBySolve,  				//returned goal is the same as the input goal, and constraints/repetition limits where not hit
			GoalReachedConstraintHit,  			//same as above but a constraint was also hit at some stage (*should be the same value?)
			GoalReachedRepeatedVariable,  		//same as above but a variable was encountered more than once during the calcs
			GoalMissedConstraintHit,  			//solve completed but result does not match goal, and constraints where hit
			GoalMissedRepeatedVariable,  		//solve completed but result does not match goal, and variables where repeated
			GoalReachedByGoalSeek,  			//goal was invalid so seek was done and goal is reached
			GoalMissedNoChangeableValues,  		//goal could not be met as there are no changeable variables
			GoalMissedUnknown  					//goal could not be met for unknown reasons
		};

		/// <summary>
		/// Values are powers of two so they combine, e.g. BaseCells | Allocate is 10; they reach
		/// the Evaluator only through the GoalSeek overload that takes flags.
		/// </summary>
		[Flags]
		public enum GoalSeekFlags
		{
			None = 0,
			SumAbsolute = 1,
			BaseCells = 2,
			EqualDistribution = 4,
			Allocate = 8,
			Alter = 16
		}

		/// <summary>
		/// Solves and then commits straight away, so pending values are stored and CellValueChanged
		/// raised whatever status the solve returned.
		/// </summary>
		public void Solve(decimal newValue)
		{
			decimal result;
			SolveStatus ss = Solve(newValue, out result);
			CommitChanges();
		}

		/// <summary>
		/// Each call builds a new Evaluator over the same list, so nothing carries between calls
		/// except state held in the shared elements themselves, such as the pending values
		/// CommitChanges and ClearPendingChanges act on.
		/// </summary>
		public SolveStatus Solve(decimal newValue, out decimal result)
		{
			if (_mainExpressionRPNList == null)
			{
				throw new ArgumentNullException("_mainExpressionRPNList");
			}

			Evaluator runEval = new Evaluator(_mainExpressionRPNList);
			SolveStatus ss = runEval.Solve(newValue, out result);
			return ss;
		}

		/// <summary>
		/// Walks the list in RPN order and, for each variable with a pending value, stores it and
		/// reports the stored value as a decimal through CellValueChanged.
		/// </summary>
		public void CommitChanges()
		{
			if (_mainExpressionRPNList == null)
			{
				throw new ArgumentNullException("_mainExpressionRPNList");
			}

			ExpressionElement eme = null;
			for (int i = 0; i < _mainExpressionRPNList.Count; i++)
			{
				eme = _mainExpressionRPNList[i];
				// Only variables are committed; any other element is left as it is here.
				if (eme.Type == ExpressionElement.ElementTypes.Variable)
				{
					ExpressionVariable ev = (ExpressionVariable)eme;
					if (ev.HasPendingValue())
					{
						ev.StorePendingValue();

						CellValueEventArgs e = new CellValueEventArgs(ev.Name);
						// Convert.ToDecimal throws for a value it cannot convert, which ends the
						// commit partway through with earlier variables already stored.
						e.CellValue = Convert.ToDecimal(ev.Value);
						OnCellValueChanged(this, e);
						//a handler clears CellValue if the committed values were rejected
						if (e.CellValue == null)
						{
							// Returning here leaves later variables with their pending values
							// uncommitted, while earlier ones stay stored.
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Unlike CommitChanges it visits every element, operators included, and raises no event.
		/// </summary>
		public void ClearPendingChanges()
		{
			if (_mainExpressionRPNList == null)
			{
				throw new ArgumentNullException("_mainExpressionRPNList");
			}

			ExpressionElement eme = null;
			for (int i = 0; i < _mainExpressionRPNList.Count; i++)
			{
				eme = _mainExpressionRPNList[i];
				eme.ClearPendingValue();
			}
		}

		/// <summary>
		/// Delegates to a new Evaluator over the loaded list and returns its result unchanged.
		/// </summary>
		public Dictionary<string, decimal[]> EvaluateSensitivity(decimal[] factorSamplePoints)
		{
			if (_mainExpressionRPNList == null)
			{
				throw new ArgumentNullException("_mainExpressionRPNList");
			}

			Evaluator runEval = new Evaluator(_mainExpressionRPNList);
			return runEval.EvaluateSensitivity(factorSamplePoints);
		}

		/// <summary>
		/// Like EvaluateSensitivity, throws before any Evaluator is created when nothing is loaded.
		/// </summary>
		public string[] GetGoalSeekVariableList()
		{
			if (_mainExpressionRPNList == null)
			{
				throw new ArgumentNullException("_mainExpressionRPNList");
			}

			Evaluator runEval = new Evaluator(_mainExpressionRPNList);
			return runEval.GetGoalSeekVariableList();
		}

		//solve using an iterative approach
		public SolveStatus GoalSeek(decimal goal, int maxGenerations, out decimal result)
		{
			// Passes GoalSeekFlags.None, so the Evaluator runs with no flags set.
			return GoalSeek(goal, maxGenerations, out result, GoalSeekFlags.None);
		}

		//solve using an iterative approach, including flags on behaviour
		public SolveStatus GoalSeek(decimal goal, int maxGenerations, out decimal result, GoalSeekFlags flags)
		{
			if (_mainExpressionRPNList == null)
			{
				throw new ArgumentNullException("_mainExpressionRPNList");
			}

			Evaluator runEval = new Evaluator(_mainExpressionRPNList);
			// Flags must be set before GoalSeek runs, because the Evaluator is new for each call
			// and keeps nothing from earlier ones.
			runEval.Flags = flags;
			SolveStatus ss = runEval.GoalSeek(goal, maxGenerations, out result);
			return ss;
		}

		//solve using an iterative approach, providing values to use when hitting default bounds
		public SolveStatus GoalSeek(decimal goal, int maxGenerations, decimal[] lowerLimits, decimal[] upperLimits, out decimal result)
		{
			if (_mainExpressionRPNList == null)
			{
				throw new ArgumentNullException("_mainExpressionRPNList");
			}

			Evaluator runEval = new Evaluator(_mainExpressionRPNList);
			// This overload sets no flags on its Evaluator, so the limits cannot be combined with
			// GoalSeekFlags.
			SolveStatus ss = runEval.GoalSeek(goal, maxGenerations, lowerLimits, upperLimits, out result);
			return ss;
		}

		//
		////////////////////////////////////////////////////////////////////////


		//
		////////////////////////////////////////////////////////////////////////
		//
		//our heavy processing functions

		public List<ExpressionElement> ParseExpression(ParseBase parser, bool concatenatePlusMinus)
		{
			//set up parser with our function to call once it identifies an operator
			parser.InitOperatorFunction = new ParseBase.InitializeOperator(InitializeOperatorElement);

			// Gives the parser InitializeOperatorElement, converts its element stream to RPN,
			// links operators to operands, then applies PreProcessRPNList until a pass reports no
			// change, relinking after each change so the next pass reads current links.
			List<ExpressionElement> rpnList = ConvertToRPN(parser);

			//build tree links between nodes
			BuildExpressionTreeLinks(rpnList);

			bool changed = false;
			do
			{
				//pre-process RPN array for logic/expression type conditions to simplify the structure of the arith expression
				//note that we are passing the same list in as an input/output (no process changes the number of elements
				//and the pre-process steps added function cost)
				changed = parser.PreProcessRPNList(rpnList, concatenatePlusMinus);
				// Relinking is needed because pre-processing rewrites elements in place and later
				// passes read the operand links; the loop ends only when a pass returns false.
				if (changed)
				{
					//changes made, rebuild tree links if anything changed
					BuildExpressionTreeLinks(rpnList);
				}
			} while (changed);

			return rpnList;
		}

		//convert parsed string into an RPN equation string
		List<ExpressionElement> ConvertToRPN(ParseBase parser)
		{
			// Shunting-yard conversion: operands go straight to the output list, operators wait on
			// _opStack and are flushed by priority, arguments are counted per function on
			// _functionStack, and whatever is left on the stack is appended at the end. A variable
			// backed by a formula is replaced by that formula's elements, and its bounds are
			// applied when the MoreExpressionEnd marker arrives.
			List<ExpressionElement> rpnList = new List<ExpressionElement>();

			// Clearing matters because a previous parse that threw can leave operators or counters
			// on these instance stacks.
			_opStack.Clear();
			_functionStack.Clear();

			//used when we come across variables with a "sheet1!<var>" syntax
			Stack<string> varSheetNames = new Stack<string>();

			//sheet values relative to current sheet context can be replaced with the current sheetname, these values are relative to current sheet
			string curSheet = _currentSheet;
			// varSheetNames holds the default sheet for unprefixed variables at each
			// sub-expression depth; its bottom entry is the current sheet.
			varSheetNames.Push(curSheet);

			// These three stacks are pushed together when a formula is inserted and popped
			// together at its end marker, so each end pairs with the bounds and name of the
			// variable that caused it.
			Stack<object> subExpressionConstraintMinStack = new Stack<object>();
			Stack<object> subExpressionConstraintMaxStack = new Stack<object>();
			Stack<string> subExpressionSourceVariableNameStack = new Stack<string>();
			// Reset so the first operator is seen as following nothing, which makes a leading + or
			// - unary.
			_lastElementType = ExpressionElement.ElementTypes.Undefined;
			_lastOperatorID = SupportedOperators.Undefined;

			for (ExpressionElement ee = parser.GetFirstElement(); ee != null; ee = parser.GetNextElement())
			{
				switch (ee.Type)
				{
					case ExpressionElement.ElementTypes.Internal:
						ExpressionInternalElement eie = (ExpressionInternalElement)ee;
						// At the start of an inserted formula curSheet becomes its default sheet;
						// after Sheet2!A1 was read, curSheet is Sheet2, so an unprefixed x inside
						// A1's formula becomes Sheet2!x.
						if (eie.InternalTypeValue == ExpressionInternalElement.InternalTypes.MoreExpressionStart)
						{
							varSheetNames.Push(curSheet);
						}
						else if (eie.InternalTypeValue == ExpressionInternalElement.InternalTypes.MoreExpressionEnd)
						{
							// At the end marker the outer default sheet is restored, and the
							// sub-formula's result, the last element added, receives the bounds
							// the cell reported for the variable it replaced.
							curSheet = varSheetNames.Pop();
							//mice problem fix...do somehow get mised up constrains if the constrain is apply to more than one operator inside the expression
							object minconstrain = subExpressionConstraintMinStack.Pop();
							object maxconstrain = subExpressionConstraintMaxStack.Pop();
							string varsrcname = subExpressionSourceVariableNameStack.Pop();
							SetSubexpressionConstraints(rpnList, minconstrain, maxconstrain, varsrcname);
						}
						break;
					case ExpressionElement.ElementTypes.StringConstant:
					case ExpressionElement.ElementTypes.NumericConstant:
					case ExpressionElement.ElementTypes.ReferenceConstant:
					{
						// Constants need no stack work and go straight to output.
						rpnList.Add(ee);
						break;
					}
					case ExpressionElement.ElementTypes.Variable:
					{
						ExpressionVariable ev = (ExpressionVariable)ee;
						//handle prefix sheet values
						string varName = ev.Name;

						// A name containing '!' counts as sheet-qualified and is kept unchanged;
						// its sheet part also becomes curSheet for any formula inserted next.
						int pos = varName.IndexOf('!');
						if (pos >= 0)
						{
							curSheet = varName.Substring(0, pos);
						}
						else
						{
							//no sheetname, prepend cur sheetname
							string sheetName = varSheetNames.Peek();
							// An empty default leaves the name unqualified; with default 'My
							// Sheet' the name A1 becomes 'My Sheet'!A1.
							if (sheetName != String.Empty)
							{
								varName = sheetName + '!' + varName;
								ev.Name = varName;
							}
						}

						// A cached variable replaces the parsed one, so repeated references and
						// SetVariableValue share one object and GetCellValue is not raised for it
						// again.
						if (_variableMap.Contains(varName))
						{
							//note we allow the cached variable to be overwritten by script access (it might of changed between uses)
							ev = (ExpressionVariable)_variableMap[varName];
							rpnList.Add(ev);
						}
						else
						{
							CellValueEventArgs e = new CellValueEventArgs(varName);
							OnGetCellValue(this, e);

							// A non-empty CellFormula means the cell is computed: nothing is
							// output for the variable now, and since it is not cached, each
							// reference raises the event and inserts the formula again.
							if (e.CellFormula != null && e.CellFormula != String.Empty)
							{
								parser.InsertMoreExpression(e.CellFormula);
								//make room for the old info
								subExpressionConstraintMinStack.Push(e.MinimumValue);
								subExpressionConstraintMaxStack.Push(e.MaximumValue);
								subExpressionSourceVariableNameStack.Push(varName);
							}
							else
							{							
								// A null CellValue keeps the value the parsed variable already
								// had.
								if (e.CellValue != null)
								{
									ev.Value = e.CellValue;
								}
	
								ev.MinConstraint = e.MinimumValue;
								ev.MaxConstraint = e.MaximumValue;
								ev.Locked = e.CellLocked;
	
								// Only value cells are cached, after their bounds and lock flag
								// have been copied from the event.
								_variableMap[varName] = ev;
								rpnList.Add(ev);
							}
						}
						break;
					}
					case ExpressionElement.ElementTypes.Operator:
					{
						SupportedOperators srcID = ((ExpressionOperator)ee).ID;
						// srcID is captured first because HandleOperatorElement can change the ID,
						// e.g. giving a unary + the previous operator's ID.
						SupportedOperators opID = HandleOperatorElement(parser, rpnList, (ExpressionOperator)ee);

						//special case, an argseparator directly after a left paren or another argseparator indicates a missing field
						if (_lastElementType == ExpressionElement.ElementTypes.Operator && opID == SupportedOperators.ArgSeparator && srcID == SupportedOperators.ArgSeparator)
						{
							// Only a separator that stays one, coming right after a left paren or
							// another separator as in f(;x) or f(a;;b), gets an unnamed
							// placeholder variable so the empty slot still counts as an argument.
							if (_lastOperatorID == SupportedOperators.ArgSeparator || _lastOperatorID == SupportedOperators.LeftParen)
							{
								//need to insert a dummy variable
								ExpressionVariable ev = new ExpressionVariable();
								ev.Type = ExpressionElement.ElementTypes.Variable;
								ev.Name = "";
								rpnList.Add(ev);
							}
						}
						// Recorded after the missing-argument test, which needs the previous ID;
						// for a dropped unary +, opID equals the previous operator's ID, so the
						// plus leaves no trace.
						_lastOperatorID = opID;
						break;
					}
					default:
						throw new ArgumentOutOfRangeException("ee.Type", ee.Type, "Value must be one of the defined ElementTypes.");
				}

				// Set for every element, internal markers included, so an operator right after a
				// marker is not seen as following an operator.
				_lastElementType = ee.Type;
			}

			//check for remains in opStack...append to end of rpnList
			while (_opStack.Count > 0)
			{
				// Remaining operators are appended in pop order, so the one on top of the stack is
				// output first.
				ExpressionElement eme = _opStack.Pop();
				rpnList.Add(eme);
			}

			return rpnList;
		}

		void SetSubexpressionConstraints(List<ExpressionElement> rpnList, object min, object max, string srcVariableName)
		{
			//take last element of list and set min/max accordingly. this propogates up the tree to any operators/variables
			//that reference it. we only really support sub expressions that result in a single value, that is why we just
			//operate on the last element of list here
			ExpressionElement last = rpnList[rpnList.Count - 1];

			// An operator result takes the given bounds outright, replacing any it had, and
			// records the name of the variable it stands for.
			if (last.Type == ExpressionElement.ElementTypes.Operator)
			{
				last.MinConstraint = min;
				last.MaxConstraint = max;
				((ExpressionOperator)last).SubExpressionSourceVariableName = srcVariableName;
			}
			else if (last.Type == ExpressionElement.ElementTypes.Variable)
			{
				// When the subformula is a single variable, its bounds are only narrowed: the
				// minimum is raised and the maximum is lowered. For example [0,100] with a cell
				// range of [10,200] gives [10,100]. A variable with no maximum takes the cell's
				// maximum. Otherwise Convert.ToDecimal treats a null bound as 0 in these comparisons.
				if (Convert.ToDecimal(min) > Convert.ToDecimal(last.MinConstraint))
				   last.MinConstraint = min;
				if (last.MaxConstraint == null || Convert.ToDecimal(max) < Convert.ToDecimal(last.MaxConstraint))
					last.MaxConstraint = max;
			}
		}

		/// <summary>
		/// Returns the ID the operator ends up with, which ConvertToRPN records as the last
		/// operator. Separators and assignments never reach _opStack, and every other operator has
		/// its table fields refreshed from its final ID before being stacked.
		/// </summary>
		SupportedOperators HandleOperatorElement(ParseBase parser, List<ExpressionElement> rpnList, ExpressionOperator newOperator)
		{
			if (newOperator.ID == SupportedOperators.ArgSeparator)
			{
				HandleArgSepOperator(rpnList);
			}
			else
				if (newOperator.ID == SupportedOperators.Assignment)
				{
					// Assignment discards the element just output, the target on its left, so a =
					// b + c converts as b c + alone; with an empty list nothing is removed.
					if (rpnList.Count > 0)
						rpnList.RemoveAt(rpnList.Count - 1);
				}
				else
				{
					// A + is unary when it comes first, or follows an operator taking operands, an
					// assignment, a left paren or a separator; in a*+b it follows Multiply with
					// two parameters and is dropped, while after ) or a zero-parameter operator it
					// stays binary.
					if (newOperator.ID == SupportedOperators.Plus && (_lastElementType == ExpressionElement.ElementTypes.Undefined ||
                        (_lastElementType == ExpressionElement.ElementTypes.Operator && 
                        (_operatorTable[(int)(_lastOperatorID)]._paramcount > 0 || 
                         _lastOperatorID == SupportedOperators.Assignment || 
                         _lastOperatorID == SupportedOperators.LeftParen || 
                         _lastOperatorID == SupportedOperators.ArgSeparator))))
					{
						//special case, a "+" directly after an operator element is a unary plus sign, these are ignored by arith
						newOperator.ID = _lastOperatorID;
						// The dropped plus takes the previous operator's ID, so _lastOperatorID is
						// unchanged and a following - is still seen as unary, e.g. a*+-b.
						return newOperator.ID;
					}

					else if (newOperator.ID == SupportedOperators.Minus && (_lastElementType == ExpressionElement.ElementTypes.Undefined ||
                        (_lastElementType == ExpressionElement.ElementTypes.Operator && 
                        (_operatorTable[(int)(_lastOperatorID)]._paramcount > 0 || 
                         _lastOperatorID == SupportedOperators.Assignment || 
                         _lastOperatorID == SupportedOperators.LeftParen || 
                         _lastOperatorID == SupportedOperators.ArgSeparator))))
					{
						//special case, a "-" directly after an operator element can be a unary minus sign
						newOperator.ID = SupportedOperators.UnaryMinus;
					}
					// The row is read again by the final ID because the unary rewrite changes
					// which row applies, e.g. priority 50 for UnaryMinus instead of 30 for Minus.
					newOperator.Priority = _operatorTable[(int)(newOperator.ID)]._priority;
					if (newOperator.ID != SupportedOperators.UnknownFunction)
					{
						newOperator.Label = _operatorTable[(int)(newOperator.ID)]._label;
					}
					newOperator.ParameterCount = _operatorTable[(int)(newOperator.ID)]._paramcount;
					newOperator.IsFunction = _operatorTable[(int)(newOperator.ID)]._isfunction;

					AddOperatorToStack(rpnList, newOperator);

					// The right paren is stacked first and then removed by HandleClosingParen,
					// which does the flushing.
					if (newOperator.ID == SupportedOperators.RightParen)
					{
						HandleClosingParen(parser, rpnList);
					}
				}

			return newOperator.ID;
		}

		void HandleArgSepOperator(List<ExpressionElement> rpnList)
		{
			// Counts one more argument for the innermost open function and flushes every operator
			// above the nearest left paren to output, leaving the paren for the next separator or
			// the closing paren; with no open function or no left paren it throws
			// ArgumentException.
			if (_functionStack.Count == 0)
			{
				throw new ArgumentException("Stack is empty handling an argument separator.");
			}
			// The top counter is popped and pushed back incremented; e.g. f(a;b;c) reaches 2 after
			// its two separators, and HandleClosingParen adds one for the last argument.
			int paramCount = _functionStack.Pop();
			_functionStack.Push(paramCount + 1);

			//pop off operators until we hit the left paren
			bool leftParenFound = false;
			while (!leftParenFound)
			{
				if (_opStack.Count == 0)
				{
					throw new ArgumentException("Stack is empty handling an argument separator.");
				}
				ExpressionOperator eo = (ExpressionOperator)_opStack.Pop();
				if (eo.ID == SupportedOperators.LeftParen)
				{
					_opStack.Push(eo);
					leftParenFound = true;
				}
				else
				{
					rpnList.Add(eo);
				}
			}
		}

		//push an operator onto the stack, handling priority sorting
		void AddOperatorToStack(List<ExpressionElement> rpnList, ExpressionOperator newOperator)
		{
			// Pops to output each stacked operator whose priority is greater than or equal to the
			// new one, stopping at a left paren or an empty stack, then pushes the new operator;
			// popping on equal priority makes operators of one level group left to right. Pushing
			// a function also opens an argument counter, which HandleClosingParen pops when the
			// call closes.
			if (_opStack.Count > 0)
			{
				ExpressionOperator topOfStack = (ExpressionOperator)_opStack.Peek();
				bool doneOK = false;
				while (!doneOK)
				{
					//dont pop a left paren
					if (newOperator.Priority > topOfStack.Priority || topOfStack.ID == SupportedOperators.LeftParen)
					{
						doneOK = true;
					}
					else
					{
						_opStack.Pop();
						rpnList.Add(topOfStack);
						if (_opStack.Count > 0)
						{
							topOfStack = (ExpressionOperator)_opStack.Peek();
						}
						else
						{
							doneOK = true;
						}
					}
				}
			}
			_opStack.Push(newOperator);
			//track functions...the argseparator and close paren operators need to get the count
			if (newOperator.IsFunction)
			{
				_functionStack.Push(0);
			}
		}

		/// <summary>
		/// Removes the right paren just pushed and flushes operators down to the matching left
		/// paren, dropping both parens. If a function sits directly below, it is closed: its
		/// argument count is checked or fixed and it is output after its arguments. Otherwise the
		/// list so far is linked and pre-processed.
		/// </summary>
		void HandleClosingParen(ParseBase parser, List<ExpressionElement> rpnList)
		{
			//pop the closing paren off
			_opStack.Pop();

			//pop out operators until we find the left paren
			ExpressionOperator topOfStack;
			bool doneOK = false;
			while (!doneOK)
			{
				if (_opStack.Count == 0)
				{
					// Reached when a ) has no matching ( on the stack.
					throw new ArgumentException("Stack is empty handling a closing parenthesis.");
				}
				topOfStack = (ExpressionOperator)_opStack.Pop();

				if (topOfStack.ID == SupportedOperators.LeftParen)
				{
					doneOK = true;
				}
				else
				{
					rpnList.Add(topOfStack);
				}
			}

			//if the next operator is a function, we have finished it so check for paramcount mismatch
			if (_opStack.Count > 0)
			{
				topOfStack = (ExpressionOperator)_opStack.Peek();
				if (topOfStack.IsFunction)
				{
					//pop off function
					topOfStack = (ExpressionOperator)_opStack.Pop();

					//check the supplied paramcount matches (also check the varparam count assign)
					if (_functionStack.Count == 0)
					{
						throw new ArgumentException("Stack is empty handling a closing parenthesis.");
					}
					int numOfParams = Convert.ToInt32(_functionStack.Pop());
					// The separator count is one less than the argument count unless the parens
					// are empty: f() gives 0, f(x) gives 0+1 = 1 and f(x;y) gives 1+1 = 2.
					if (_lastElementType != ExpressionElement.ElementTypes.Operator || _lastOperatorID != SupportedOperators.LeftParen)
					{
						//unless this was a () pair, we have an extra param
						++numOfParams;
					}

					// A variable-count function takes the counted number; a fixed-count one must
					// match exactly, e.g. CrossJoin with three arguments throws.
					if (topOfStack.ParameterCount == VariableParameters)
					{
						topOfStack.ParameterCount = numOfParams;
					}
					else if (topOfStack.ParameterCount != numOfParams)
					{
						throw new ArgumentException("Parameter count mismatch while handling a closing parenthesis.");
					}

					// The function is output after its arguments, as postfix order needs, and the
					// method returns without pre-processing.
					rpnList.Add(topOfStack);
					return;
				}
			}

			//not closing a function, rebuild the links and let the parser pre-process the list so far
			BuildExpressionTreeLinks(rpnList);
			// Runs on the partial list after a plain parenthesised group closes, using the parser
			// overload without concatenatePlusMinus.
			parser.PreProcessRPNList(rpnList);
		}

		//iterate through and build operator/operand links
		void BuildExpressionTreeLinks(List<ExpressionElement> rpnList)
		{
			// Replays the RPN list as a stack machine: non-operators are pushed, and each operator
			// takes its operands from the stack and is pushed back as a value. For a b c * + the
			// multiply links b and c, and the plus links a and the multiply.
			Stack<ExpressionElement> os = new Stack<ExpressionElement>();

			for (int i = 0; i < rpnList.Count; i++)
			{
				ExpressionElement me = rpnList[i];
				if (me.Type != ExpressionElement.ElementTypes.Operator)
				{
					os.Push(me);
				}
				else
				{
					ExpressionOperator eo = (ExpressionOperator)me;
					BuildOperatorTreeLinks(eo, os);
				}
			}
		}

		/// <summary>
		/// Old links are cleared first so a relink starts from an empty operand list. Operands are
		/// popped last-first and each is inserted at position 0, which restores source order: for a
		/// b -, b goes in first, then a in front of it, giving (a, b).
		/// </summary>
		void BuildOperatorTreeLinks(ExpressionOperator eo, Stack<ExpressionElement> opStack)
		{
			eo.ClearParameterObjects();

			int numOfParams = eo.ParameterCount;
			for (int i = 0; i < numOfParams; i++)
			{
				// Stack.Pop throws InvalidOperationException when fewer operands are available
				// than the operator's parameter count demands.
				ExpressionElement me = opStack.Pop();
				eo.InsertParameterObject(0, me);
			}
			opStack.Push(eo);
		}

		//
		////////////////////////////////////////////////////////////////////////
	}
}
