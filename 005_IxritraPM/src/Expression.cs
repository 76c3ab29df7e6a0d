using System;
using System.Collections;
using System.Collections.Generic;
using Ixritra.PM.Database;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM
{
    public class Expression
    {
        public enum SyntaxTypes
        {
            Undefined = 0,
            MPC = 1,
            MDX = 2,
            Excel = 3,
            Alea = 4,
            BIS = 5,
            WBCommand = 6
        }
        public enum SubstitutionModes
        {
            None = 0,
            Variables = 1,
            MemberReferences = 2,
            VariablesAfterStringConcat = 3,
            Parameters = 4,
            ParametersAfterStringConcat = 5
        }

        [Flags]
        public enum GoalSeekFlags
        {
            None = 0,
            SumAbsolute = 1
        }


        //
        // Enumeration of supported operators
        // Note that there are various non-arithmetic operators that are only valid
        // in a particular syntax.
        //

        public enum SupportedOperators
        {
            Undefined = 0, ExpressionBlock = 1,
            Plus = 2, Minus = 3, UnaryMinus = 4, Multiply = 5, Divide = 6, Sum = 7, LeftParen = 8, RightParen = 9,
            Null = 10, Missing = 11, RefSeparator = 12, ArgSeparator = 13, RangeSeparator = 14, StringConcat = 15,
            UnaryNot = 16, And = 17, Xor = 18, Or = 19, IfThenElse = 20,
            Assignment = 21, LessThan = 22, LessThanOrEqual = 23, Equal = 24, NotEqual = 25,
            GreaterThanOrEqual = 26, GreaterThan = 27,
            UnknownFunction = 28,
            DescendantOf = 29, ChildOf = 30, ParentOf = 31, AncestorOf = 32, CountOf = 33, HierarchyIs = 34,
            MemberIs = 35, IDescendantOf = 36, IChildOf = 37, IParentOf = 38, IAncestorOf = 39, PassCount = 40,
            LeafChildOf = 41, LeafDescendantOf = 42, IsAncestor = 43, IsLeaf = 44, IsGeneration = 45,
            Is = 46, IsSibling = 47, Children = 48, Siblings = 49, Parent = 50, Hierarchy = 51, FirstChild = 52,
            LastChild = 53, FirstSibling = 54, LastSibling = 55, Lag = 56, Lead = 57, PrevMember = 58, NextMember = 59,
            CurrentMember = 60, DataMember = 61, DefaultMember = 62, Levels = 63, HLevels = 64, Members = 65, HMembers = 66,
            AllMembers = 67, RootMembers = 68, Descendants = 69, Distinct = 70, Except = 71, Hierarchize = 72, CrossJoin = 73,
            Count = 74, DotCount = 75, Set = 76, Tuple = 77, UniqueNameFmt = 78, UniqueNameOper = 79, MemberToStr = 80,
            Name = 81, Level = 82, Item = 83, Ordinal = 84, AddCalculatedMembers = 85, StripCalculatedMembers = 86,
            LastPeriods = 87, PeriodsToDate = 88, OpeningPeriod = 89, ClosingPeriod = 90, Filter = 91, Avg = 92, Min = 93,
            Max = 94, MDXSum = 95, Median = 96, Variance = 97, VarianceP = 98, Stddev = 99, StddevP = 100, Order = 101, StrToMember = 102, 
            NameToSet = 103, StrToSet = 104, StrToValue = 105, StrToTuple = 106,
            BottomCount = 107, BottomPercent = 108, BottomSum = 109, TopCount = 110, TopPercent = 111, TopSum = 112,
            Properties = 113, Head = 114, Subset = 115, Tail = 116, Ascendants = 117, Ancestor = 118, Ancestors = 119,
            Cousin = 120, ParallelPeriod = 121, Generate = 122, Intersect = 123, Union = 124, Aggregate = 125, Dimension = 126, Dimensions = 127,
            AllDimensions = 128, CalculationPassValue = 129, IsEmpty = 130, NonEmptyCrossjoin = 131, Rank = 132,
            VisualTotals = 133, Select = 134, Cube = 135, Axis = 136, Slicer = 137, DimProp = 138, Abs = 139, CoalesceEmpty = 140,
            InStr = 141, Value = 142, FinVar = 143, FinVarPercent = 144, AleaChild = 145, AleaDB = 146, AleaDEChildname = 147,
            AleaDEChildrenCount = 148, AleaDECount = 149, AleaDEFirst = 150, AleaDEIndex = 151, AleaDEIsChild = 152,
            AleaDELevel = 153, AleaDEName = 154, AleaDENext = 155, AleaDEParentName = 156, AleaDEParentsCount = 157,
            AleaDEPrev = 158, AleaDESibling = 159, AleaDEType = 160, AleaDEWeight = 161, AleaDimIx = 162, AleaDimNm = 163,
            AleaDimSz = 164, AleaDimTopLevel = 165, AleaGetAttr = 166, AleaIsNull = 167, AleaParent = 168, AleaSTET = 169,
            AleaTDimName = 170, AleaBaseOnly = 171, AleaConsolidatedOnly = 172, AleaDEIsDescendant = 173,
            AleaDELeafChildrenCount = 174, AleaDEDescendantCount = 175, AleaDELeafDescendantCount = 176,
            // The SQL predicates and query clauses of the output writers' version; no parser here produces them.
            Unknown = 177, IsNull = 178, IsNotNull = 179, IsTrue = 180, Between = 181, BetweenNonInclusive = 182, NotBetween = 183,
            NotBetweenNonInclusive = 184, InList = 185, NotInList = 186, Like = 187, StartsWith = 188, EndsWith = 189, Includes = 190,
            Asc = 191, Desc = 192, List = 193, Columns = 194, From = 195, Where = 196, Paging = 197, OrderBy = 198,
            // The writeback command operators (ParseWBCommand, read by WritebackCommandParser).
            WeightedDistribution = 199, EqualDistribution = 200, BaseValuesDistribution = 201, CopyDistribution = 202, LikeDistribution = 203,
            Allocate = 204, Alter = 205, Reallocate = 206, NoReallocate = 207, WBTouple = 208, DataMemberWriteBack = 209, CopyFullDistribution = 210
        }

        //
        // Helper structure to contain information
        // about each operator
        //

        private struct _structoperator
        {
            public string _label;
            public int _priority;
            public int _paramcount;
            public bool _isfunction;

            public _structoperator(string label, int priority,
                            int pcount, bool isfunc)
            {
                _label = label;
                _priority = priority;
                _paramcount = pcount;
                _isfunction = isfunc;
            }
        }

        //
        // Enumeration of for goal seeking status
        //
        public enum SolveStatus
        { GoalReachedBySolve = 0,
          GoalReachedConstraintHit = 1,
          GoalReachedRepeatedVariable = 2,
          GoalMissedConstraintHit = 3,
          GoalMissedRepeatedVariable = 4,
          GoalReachedByGoalSeek = 5,
          GoalMissedNoChangeableValues = 6,
          GoalMissedUnknown = 7 }

        //
        // An arbitrary, but hopefully unreachable, number of variables
        // used to signify an unknown number of parameters for an operator
        // that might have a variable number of parameters (e.g. the Sum
        // operator might have as few as one or zero parameters for something
        // like "SUM()" or a large number of parameters for "SUM(A,B,C,...)".
        //
        private const int VariableParameters = 999;
        private const int DecimalPrecision = 8;

        /// <summary>
        /// The table is sized from the enum member count, so every operator ID must stay below that
        /// count. IDs with no entry keep a zero entry with a null label, priority 0 and no
        /// parameters.
        /// </summary>
        public int MaxOperatorID = Enum.GetNames(typeof(SupportedOperators)).Length;

        //
        // Defines the operators supported in various expression syntaxes, and their attributes
        // Note that priority derives from ANSI SQL operator precedence.  The smaller
        // the number, the greater the precedence.  Within the code, be careful to
        // us greater precedence meanining push operators on the operator stack until they
        // have been reduced to operators with less precedence.  The ".Priority"
        // member of the expression element is where the dynamically assigned element
        // priority is stored.
        //
        private _structoperator[] _operatorTable;

        //
        // The syntax of the expression that was last loaded
        //
        private SyntaxTypes _currentExpressionInputType;

        //
        // Raised to ask the application for the value or formula of a cell
        //
        public event GetCellValueEvent GetCellValue;

        protected void OnGetCellValue(object sender, CellValueEventArgs e)
        {
            if (GetCellValue != null)
                GetCellValue(sender, e);
        }

        //
        // Raised when a committed change alters the value of a cell
        //
        public event GetCellValueEvent CellValueChanged;

        protected void OnCellValueChanged(object sender, CellValueEventArgs e)
        {
            if (CellValueChanged != null)
                CellValueChanged(sender, e);
        }

        //
        // New constructor that defines each supported operator
        //
        public Expression()
        {
            // The priority in each entry is the shunting-yard precedence; a larger number binds
            // tighter. Parens and separators use 100, but a left paren always stops popping
            // whatever its priority.
            _operatorTable = new _structoperator[MaxOperatorID];

            //
            // Though not actually an operator, the first member of the operator is the name
            // of the entity that the parameter contains. So the first member of the enum 
            // for entities is Undefined, and we need to create an operator here for Undefined...I think.
            //
            _operatorTable[(int) SupportedOperators.Undefined] = new _structoperator(null, 0, 0, false);

            //
            // The argument separator is structure information needed
            // within the parser.
            //
            _operatorTable[(int) SupportedOperators.ArgSeparator] = new _structoperator(";", 100, 0, false);

            //
            // The assignment operator
            _operatorTable[(int) SupportedOperators.Assignment] = new _structoperator("=", 100, 0, false);

            //
            // Parenthesis operators.
            //
            _operatorTable[(int) SupportedOperators.LeftParen] = new _structoperator("(", 100, 0, false);

            _operatorTable[(int) SupportedOperators.RightParen] = new _structoperator(")", 100, 0, false);

            //
            // Null, missing, and number sign
            //
            _operatorTable[(int) SupportedOperators.Null] = new _structoperator("null", 95, 0, false);

            // The range separator has the same priority as "+" and "&", so ":" groups left to
            // right with them.
            _operatorTable[(int) SupportedOperators.RangeSeparator] = new _structoperator(":", 30, 2, false);

            _operatorTable[(int) SupportedOperators.RefSeparator] = new _structoperator(".", 55, 2, false);

            _operatorTable[(int) SupportedOperators.UnaryNot] = new _structoperator("!", 50, 1, false);

            _operatorTable[(int) SupportedOperators.UnaryMinus] = new _structoperator("-", 50, 1, false);
            _operatorTable[(int) SupportedOperators.Multiply] = new _structoperator("*", 40, 2, false);
            _operatorTable[(int) SupportedOperators.Divide] = new _structoperator("/", 40, 2, false);
            _operatorTable[(int) SupportedOperators.StringConcat] = new _structoperator("&", 30, 2, false);

            //
            // Adding and subtracting are lower in precedence than multipying and dividing obviously because
            // the standards say so.
            //
            _operatorTable[(int) SupportedOperators.Plus] = new _structoperator("+", 30, 2, false);
            _operatorTable[(int) SupportedOperators.Minus] = new _structoperator("-", 30, 2, false);

            //
            // Standard obviously says that logic operators have the lowest precedence.
            //
            _operatorTable[(int) SupportedOperators.LessThan] = new _structoperator("<", 20, 2, false);
            _operatorTable[(int) SupportedOperators.LessThanOrEqual] = new _structoperator("<=", 20, 2, false);
            _operatorTable[(int) SupportedOperators.GreaterThan] = new _structoperator(">", 20, 2, false);
            _operatorTable[(int) SupportedOperators.GreaterThanOrEqual] = new _structoperator(">=", 20, 2, false);
            // "==", "Is" and "<>" are at 10, below "<" and ">" at 20, so "a < b == c" compares "a
            // < b" first.
            _operatorTable[(int) SupportedOperators.Equal] = new _structoperator("==", 10, 2, false);
            _operatorTable[(int) SupportedOperators.Is] = new _structoperator("Is", 10, 2, false);
            _operatorTable[(int) SupportedOperators.NotEqual] = new _structoperator("<>", 10, 2, false);
            // "&&", "||" and "^" share priority 5, so they are not ranked among themselves and
            // group strictly left to right.
            _operatorTable[(int) SupportedOperators.And] = new _structoperator("&&", 5, 2, false);
            _operatorTable[(int) SupportedOperators.Or] = new _structoperator("||", 5, 2, false);
            _operatorTable[(int) SupportedOperators.Xor] = new _structoperator("^", 5, 2, false);

            // Spreadsheet-specific operators and functions have high precedence because they are unambiguous and
            // so there is no need to apply an ambibuity resolution rule.
            _operatorTable[(int) SupportedOperators.Missing] = new _structoperator("#NA", 60, 0, false);

            //
            // Little awkward since "user-defined" function should actually be considered
            // intrinsic functions..
            //
            _operatorTable[(int) SupportedOperators.UnknownFunction] = new _structoperator("func", 60, VariableParameters, true);

            _operatorTable[(int) SupportedOperators.IfThenElse] = new _structoperator("if", 55, VariableParameters, true);

            //
            // Now specific operators for each syntax
            //
            // Supported operators for Personal Profit Calculator expression syntax
            _operatorTable[(int) SupportedOperators.Sum] = new _structoperator("Sum", 60, VariableParameters, true);

            // Supported operators for MDX-style syntax
            _operatorTable[(int) SupportedOperators.MemberIs] = new _structoperator("MemberIs", 60, 1, true);
            _operatorTable[(int) SupportedOperators.HierarchyIs] = new _structoperator("HierarchyIs", 60, 1, true);
            _operatorTable[(int) SupportedOperators.DescendantOf] = new _structoperator("DescendantOf", 60, 1, true);
            _operatorTable[(int) SupportedOperators.ChildOf] = new _structoperator("ChildOf", 60, 1, true);
            _operatorTable[(int) SupportedOperators.ParentOf] = new _structoperator("ParentOf", 60, 1, true);
            _operatorTable[(int) SupportedOperators.AncestorOf] = new _structoperator("AncestorOf", 60, 1, true);
            _operatorTable[(int) SupportedOperators.IDescendantOf] = new _structoperator("IDescendantOf", 60, 1, true);
            _operatorTable[(int) SupportedOperators.IChildOf] = new _structoperator("IChildOf", 60, 1, true);
            _operatorTable[(int) SupportedOperators.IParentOf] = new _structoperator("IParentOf", 60, 1, true);
            _operatorTable[(int) SupportedOperators.IAncestorOf] = new _structoperator("IAncestorOf", 60, 1, true);
            _operatorTable[(int) SupportedOperators.LeafDescendantOf] = new _structoperator("LeafDescendantOf", 60, 1, true);
            _operatorTable[(int) SupportedOperators.LeafChildOf] = new _structoperator("LeafChildOf", 60, 1, true);
            _operatorTable[(int) SupportedOperators.CountOf] = new _structoperator("CountOf", 60, 2, true);
            _operatorTable[(int) SupportedOperators.PassCount] = new _structoperator("PassCount", 60, 0, true);
            _operatorTable[(int) SupportedOperators.IAncestorOf] = new _structoperator("IAncestorOf", 60, 1, true);
            _operatorTable[(int) SupportedOperators.Set] = new _structoperator("Set", 55, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Tuple] = new _structoperator("Tuple", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.UniqueNameFmt] = new _structoperator("UN", 95, 1, false);
            _operatorTable[(int) SupportedOperators.UniqueNameOper] = new _structoperator("UniqueName", 95, 0, false);
            _operatorTable[(int) SupportedOperators.MemberToStr] = new _structoperator("MemberToStr", 95, 0, false);
            _operatorTable[(int) SupportedOperators.Name] = new _structoperator("Name", 95, 0, false);
            _operatorTable[(int) SupportedOperators.Level] = new _structoperator("Level", 95, 0, false);
            _operatorTable[(int) SupportedOperators.Ordinal] = new _structoperator("Ordinal", 95, 0, false);
            _operatorTable[(int) SupportedOperators.IsAncestor] = new _structoperator("IsAncestor", 60, 2, true);
            _operatorTable[(int) SupportedOperators.IsLeaf] = new _structoperator("IsLeaf", 60, 1, true);
            _operatorTable[(int) SupportedOperators.IsGeneration] = new _structoperator("IsGeneration", 60, 2, true);
            _operatorTable[(int) SupportedOperators.IsSibling] = new _structoperator("IsSibling", 60, 2, true);
            _operatorTable[(int) SupportedOperators.Children] = new _structoperator("Children", 95, 0, false);
            _operatorTable[(int) SupportedOperators.Siblings] = new _structoperator("Siblings", 95, 0, false);
            _operatorTable[(int) SupportedOperators.Parent] = new _structoperator("Parent", 95, 0, false);
            _operatorTable[(int) SupportedOperators.Hierarchy] = new _structoperator("Hierarchy", 95, 0, false);
            _operatorTable[(int) SupportedOperators.FirstChild] = new _structoperator("FirstChild", 95, 0, false);
            _operatorTable[(int) SupportedOperators.LastChild] = new _structoperator("LastChild", 95, 0, false);
            _operatorTable[(int) SupportedOperators.FirstSibling] = new _structoperator("FirstSibling", 95, 0, false);
            _operatorTable[(int) SupportedOperators.LastSibling] = new _structoperator("LastSibling", 95, 0, false);
            _operatorTable[(int) SupportedOperators.Lag] = new _structoperator("Lag", 95, 1, true);
            _operatorTable[(int) SupportedOperators.Lead] = new _structoperator("Lead", 95, 1, true);
            _operatorTable[(int) SupportedOperators.PrevMember] = new _structoperator("PrevMember", 95, 0, false);
            _operatorTable[(int) SupportedOperators.NextMember] = new _structoperator("NextMember", 95, 0, false);
            _operatorTable[(int) SupportedOperators.CurrentMember] = new _structoperator("CurrentMember", 95, 0, false);
            _operatorTable[(int) SupportedOperators.DataMember] = new _structoperator("DataMember", 95, 0, false);
            _operatorTable[(int) SupportedOperators.DefaultMember] = new _structoperator("DefaultMember", 95, 0, false);
            _operatorTable[(int) SupportedOperators.Levels] = new _structoperator("Levels", 95, 1, true);
            _operatorTable[(int) SupportedOperators.HLevels] = new _structoperator("HLevels", 95, 0, false);
            _operatorTable[(int) SupportedOperators.Members] = new _structoperator("Members", 95, 1, true);
            _operatorTable[(int) SupportedOperators.HMembers] = new _structoperator("HMembers", 95, 0, false);
            _operatorTable[(int) SupportedOperators.AllMembers] = new _structoperator("AllMembers", 95, 0, false);
            _operatorTable[(int) SupportedOperators.RootMembers] = new _structoperator("RootMembers", 95, 0, false);
            _operatorTable[(int) SupportedOperators.Descendants] = new _structoperator("Descendants", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Except] = new _structoperator("Except", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.CrossJoin] = new _structoperator("CrossJoin", 60, 2, true);
            _operatorTable[(int) SupportedOperators.Count] = new _structoperator("Count", 60, VariableParameters, true);
            // DotCount shares the label "Count" with the Count function but is a postfix member
            // operator with no parameters.
            _operatorTable[(int) SupportedOperators.DotCount] = new _structoperator("Count", 95, 0, false);
            _operatorTable[(int) SupportedOperators.Distinct] = new _structoperator("Distinct", 60, 1, true);
            _operatorTable[(int) SupportedOperators.Hierarchize] = new _structoperator("Hierarchize", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.AddCalculatedMembers] = new _structoperator("AddCalculatedMembers", 60, 1, true);
            _operatorTable[(int) SupportedOperators.StripCalculatedMembers] = new _structoperator("StripCalculatedMembers", 60, 1, true);
            _operatorTable[(int) SupportedOperators.LastPeriods] = new _structoperator("LastPeriods", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.PeriodsToDate] = new _structoperator("PeriodsToDate", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.OpeningPeriod] = new _structoperator("OpeningPeriod", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.ClosingPeriod] = new _structoperator("ClosingPeriod", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Filter] = new _structoperator("Filter", 60, 2, true);
            _operatorTable[(int) SupportedOperators.Avg] = new _structoperator("Avg", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Min] = new _structoperator("Min", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Max] = new _structoperator("Max", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.MDXSum] = new _structoperator("MDXSum", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Median] = new _structoperator("Median", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Variance] = new _structoperator("Variance", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.VarianceP] = new _structoperator("VarianceP", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Stddev] = new _structoperator("Stddev", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.StddevP] = new _structoperator("StddevP", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Order] = new _structoperator("Order", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.StrToMember] = new _structoperator("StrToMember", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.NameToSet] = new _structoperator("NameToSet", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.StrToSet] = new _structoperator("StrToSet", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.StrToValue] = new _structoperator("StrToValue", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.StrToTuple] = new _structoperator("StrToTuple", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.BottomCount] = new _structoperator("BottomCount", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.BottomPercent] = new _structoperator("BottomPercent", 60, 3, true);
            _operatorTable[(int) SupportedOperators.BottomSum] = new _structoperator("BottomSum", 60, 3, true);
            _operatorTable[(int) SupportedOperators.TopCount] = new _structoperator("TopCount", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.TopPercent] = new _structoperator("TopPercent", 60, 3, true);
            _operatorTable[(int) SupportedOperators.TopSum] = new _structoperator("TopSum", 60, 3, true);
            _operatorTable[(int) SupportedOperators.Properties] = new _structoperator("Properties", 60, 1, true);
            _operatorTable[(int) SupportedOperators.Head] = new _structoperator("Head", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Subset] = new _structoperator("Subset", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Tail] = new _structoperator("Tail", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Ascendants] = new _structoperator("Ascendants", 60, 1, true);
            _operatorTable[(int) SupportedOperators.Ancestor] = new _structoperator("Ancestor", 60, 2, true);
            _operatorTable[(int) SupportedOperators.Ancestors] = new _structoperator("Ancestors", 60, 2, true);
            _operatorTable[(int) SupportedOperators.Cousin] = new _structoperator("Cousin", 60, 2, true);
            _operatorTable[(int) SupportedOperators.ParallelPeriod] = new _structoperator("ParallelPeriod", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Generate] = new _structoperator("Generate", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Intersect] = new _structoperator("Intersect", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Union] = new _structoperator("Union", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Item] = new _structoperator("Item", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Aggregate] = new _structoperator("Aggregate", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.CalculationPassValue] = new _structoperator("CalculationPassValue", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.NonEmptyCrossjoin] = new _structoperator("NonEmptyCrossjoin", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Dimension] = new _structoperator("Dimension", 95, 0, true);
            _operatorTable[(int) SupportedOperators.Dimensions] = new _structoperator("Dimensions", 60, 1, true);
            _operatorTable[(int) SupportedOperators.AllDimensions] = new _structoperator("AllDimensions", 95, 0, false);
            _operatorTable[(int) SupportedOperators.IsEmpty] = new _structoperator("IsEmpty", 60, 1, true);
            _operatorTable[(int) SupportedOperators.Rank] = new _structoperator("Rank", 60, 2, true);
            _operatorTable[(int) SupportedOperators.VisualTotals] = new _structoperator("VisualTotals", 60, 2, true);
            _operatorTable[(int) SupportedOperators.Select] = new _structoperator("Select", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Axis] = new _structoperator("Axis", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Cube] = new _structoperator("Cube", 60, 1, true);
            _operatorTable[(int) SupportedOperators.Slicer] = new _structoperator("Slicer", 60, 1, true);
            _operatorTable[(int) SupportedOperators.DimProp] = new _structoperator("DimProp", 60, 1, true);
            _operatorTable[(int) SupportedOperators.Abs] = new _structoperator("Abs", 60, 1, true);
            _operatorTable[(int) SupportedOperators.CoalesceEmpty] = new _structoperator("CoalesceEmpty", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.InStr] = new _structoperator("InStr", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.Value] = new _structoperator("Value", 95, 0, false);
            _operatorTable[(int) SupportedOperators.FinVar] = new _structoperator("FinVar", 60, 2, true);
            _operatorTable[(int) SupportedOperators.FinVarPercent] = new _structoperator("FinVarPercent", 60, 2, true);

            // Supported operators for Alea-style syntax
            _operatorTable[(int) SupportedOperators.AleaChild] = new _structoperator("CHILD", 60, 3, true);
            _operatorTable[(int) SupportedOperators.AleaDB] = new _structoperator("DB", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.AleaDEChildname] = new _structoperator("DE.CHILDNAME", 60, 3, true);
            _operatorTable[(int) SupportedOperators.AleaDEChildrenCount] = new _structoperator("DE.CHILDRENCOUNT", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaDECount] = new _structoperator("DE.COUNT", 60, 1, true);
            _operatorTable[(int) SupportedOperators.AleaDEDescendantCount] = new _structoperator("DE.DESCENDANTSCOUNT", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaDEFirst] = new _structoperator("DE.FIRST", 60, 1, true);
            _operatorTable[(int) SupportedOperators.AleaDEIndex] = new _structoperator("DE.INDEX", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaDEIsChild] = new _structoperator("DE.ISCHILD", 60, 3, true);
            _operatorTable[(int) SupportedOperators.AleaDEIsDescendant] = new _structoperator("DE.ISDESCENDANT", 60, 3, true);
            _operatorTable[(int) SupportedOperators.AleaDELeafChildrenCount] = new _structoperator("DE.LEAFCHILDRENCOUNT", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaDELeafDescendantCount] = new _structoperator("DE.LEAFDESCENDANTSCOUNT", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaDELevel] = new _structoperator("DE.LEVEL", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaDEName] = new _structoperator("DE.NAME", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaDENext] = new _structoperator("DE.NEXT", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaDEParentName] = new _structoperator("DE.PARENTNAME", 60, 3, true);
            _operatorTable[(int) SupportedOperators.AleaDEParentsCount] = new _structoperator("DE.PARENTSCOUNT", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaDEPrev] = new _structoperator("DE.PREV", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaDESibling] = new _structoperator("DE.SIBLING", 60, 3, true);
            _operatorTable[(int) SupportedOperators.AleaDEType] = new _structoperator("DE.TYPE", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaDEWeight] = new _structoperator("DE.WEIGHT", 60, 3, true);
            _operatorTable[(int) SupportedOperators.AleaDimIx] = new _structoperator("DIMIX", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaDimNm] = new _structoperator("DIMNM", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaDimSz] = new _structoperator("DIMSZ", 60, 1, true);
            _operatorTable[(int) SupportedOperators.AleaDimTopLevel] = new _structoperator("DIM.TOPLEVEL", 60, 1, true);
            _operatorTable[(int) SupportedOperators.AleaGetAttr] = new _structoperator("GETATTR", 60, 4, true);
            _operatorTable[(int) SupportedOperators.AleaIsNull] = new _structoperator("ISNULL", 60, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.AleaParent] = new _structoperator("PARENT", 60, 3, true);
            _operatorTable[(int) SupportedOperators.AleaSTET] = new _structoperator("STET", 60, 0, false);
            _operatorTable[(int) SupportedOperators.AleaTDimName] = new _structoperator("TDIM.NAME", 60, 2, true);
            _operatorTable[(int) SupportedOperators.AleaBaseOnly] = new _structoperator("B:", 60, 1, true);
            _operatorTable[(int) SupportedOperators.AleaConsolidatedOnly] = new _structoperator("C:", 60, 1, true);

            _operatorTable[(int) SupportedOperators.Allocate] = new _structoperator("#", 5, 2, true);
            _operatorTable[(int) SupportedOperators.Alter] = new _structoperator("&", 5, 2, true);
            _operatorTable[(int) SupportedOperators.WeightedDistribution] = new _structoperator("@", 10, 3, true);
            _operatorTable[(int) SupportedOperators.EqualDistribution] = new _structoperator("=", 10, 3, true);
            _operatorTable[(int) SupportedOperators.BaseValuesDistribution] = new _structoperator("!", 10, 3, true);
            _operatorTable[(int) SupportedOperators.DataMemberWriteBack] = new _structoperator("^", 10, 3, true);
            _operatorTable[(int) SupportedOperators.CopyDistribution] = new _structoperator(">", 10, 4, true);
            _operatorTable[(int) SupportedOperators.CopyFullDistribution] = new _structoperator("CF", 10, 4, true);
            _operatorTable[(int) SupportedOperators.LikeDistribution] = new _structoperator("~", 10, 4, false);
            _operatorTable[(int) SupportedOperators.NoReallocate] = new _structoperator("No?", 7, 0, true);
            _operatorTable[(int) SupportedOperators.Reallocate] = new _structoperator("?", 7, VariableParameters, true);
            _operatorTable[(int) SupportedOperators.WBTouple] = new _structoperator("WBTouple", 90, VariableParameters, true);

            _variableMap = new Hashtable();
            _functionStack = new Stack<int>();
            _opStack = new Stack<ExpressionElement>();
            _currentSheet = string.Empty;
        }


        //
        // Keeps track of variables encountered when loading an expression
        //
        private Hashtable _variableMap;

        //
        // The decimal separator that replaces the parser's own, for expressions saved in another culture
        //
        private char _overrideDecimalSeparator;

        public char OverrideDecimalSeparator
        {
            set { _overrideDecimalSeparator = value; }
        }

        //
        // The member and dimension currently being evaluated
        //
        private string _currentMember;
        private string _currentDimension;

        //
        // Current sheet being evaluated
        //
        private string _currentSheet;

        public string CurrentMember
        {
            get
            {
                return this._currentMember;
            }

            set
            {
                this._currentMember = value;
            }
        }

        public string CurrentDimension
        {
            get
            {
                return this._currentDimension;
            }

            set
            {
                this._currentDimension = value;
            }
        }

        // An empty string is equivalent to a null string, a string with no leading or trailing
        // quotemarks is not.  But, if the string has leading and trailing quotemarks, the assumption
        // is there are no escaped quotemarks within the string.  Also, the expectation is for sheet names
        // that do not contain escapes, e.g. do not have leading and trailing quotemarks, but also do
        // have whitespace or other invalid characters to be built the canonical escaped representation.

        public string CurrentSheet
        {
            get
            {
                return this._currentSheet;
            }

            set
            {
                this._currentSheet = value;

                // An empty or null sheet is stored as given and no sheet prefix is added to
                // variables.
                if(string.IsNullOrEmpty(this._currentSheet))
                    return;

                // If the sheet is already escaped with quotemarks, then leave it alone...
                if(this._currentSheet.Length > 1 && this._currentSheet[0] == '\'' && this._currentSheet[this._currentSheet.Length - 1] == '\'')
                    return;

                // Escape any quote marks that are in the sheet
                _currentSheet=_currentSheet.Replace("'","''");

                // OK, if any of the chars in spreadsheetSeparatorChars are in the sheet name, then add quote marks
                char[] spreadsheetSeparatorChars={(char) 126, (char) 96, (char) 33, (char) 32, (char) 64, (char) 39,
                                                  (char) 35, (char) 36, (char) 37, (char) 94, (char) 38, (char) 40,
                                                  (char) 41, (char) 95, (char) 43, (char) 45, (char) 61, (char) 34,
                                                  (char) 123, (char) 125, (char) 124, (char) 59, (char) 44, (char) 46};

                // The name is quoted only if it contains one of the listed separator characters.
                if (this._currentSheet.IndexOfAny(spreadsheetSeparatorChars) >= 0)
                {
                    this._currentSheet="\'" + this._currentSheet + "\'";
                }
            }
        }

        public Hashtable VariableMap
        {
            get
            {
                return _variableMap;
            }

            set
            {
                _variableMap = value;
            }
        }

        //
        // Stacks used to convert from the infix expression into
        // RPN during loading of the expression
        //
        private Stack<ExpressionElement> _opStack;

        //
        // Additional stack to help keep track of parameter
        // counts while handling function calls.
        private Stack<int> _functionStack;

        //
        // Expression RPN list and named set list
        //
        private List<ExpressionElement> _mainExpressionRPNList;

        //
        // List of named set RPN lists (primarily for MDX expressions)
        //
        private Dictionary<string, List<ExpressionElement>> _setExpressionRPNLists;

        //
        // List of calculated members (primarily for MDX expressions)
        //
        private Dictionary<string, ParsedMDXCalculation> _calcExpressions;

        // List of session-scope named set RPN lists (primarily for MDX expressions)
        //
        private Dictionary<string, List<ExpressionElement>> _newSessionSetExpressionRPNLists;

        //
        // List of session-scope calculated members (primarily for MDX expressions)
        //
        private Dictionary<string, ParsedMDXCalculation> _newSessionCalcExpressions;

        // List of dropped session-scope named sets (primarily for MDX expressions)
        //
        private Dictionary<string, string> _droppedSessionSets;

        // List of dropped session-scope calcs (primarily for MDX expressions)
        //
        private Dictionary<string, string> _droppedSessionCalcs;


        public Dictionary<string, List<ExpressionElement>> NewSessionSets
        {
            get
            {
                return _newSessionSetExpressionRPNLists;
            }
        }

        public Dictionary<string, ParsedMDXCalculation> NewSessionCalculations
        {
            get
            {
                return _newSessionCalcExpressions;
            }
        }

        public Dictionary<string, string> DroppedSessionSets
        {
            get
            {
                return _droppedSessionSets;
            }
        }

        public Dictionary<string, string> DroppedSessionCalculations
        {
            get
            {
                return _droppedSessionCalcs;
            }

        }

        //
        // The type of the last element encountered while
        // building the RPN list
        //
        private ExpressionElement.ElementTypes _lastElementType;
        private SupportedOperators _lastOperatorID;

        //
        // Public function to capture an expression operator object
        // and setup the class-specific information about that operator
        //
        public void InitializeOperatorElement(ExpressionOperator operatorElement,
                                                    SupportedOperators operatorType)
        {
            // The ID is used directly as an index into the table, so an ID outside the enum range
            // throws IndexOutOfRangeException.
            if (operatorElement == null)
                throw new ArgumentNullException("operatorElement");

            operatorElement.ID = operatorType;
            operatorElement.Priority = _operatorTable[(int) operatorType]._priority;


            // Special case for "SYSdimension_Function()", since the dimensional function name should
            // stay the same as loaded.  If it was changed during load to the name given in the static
            // table, then the dimension name in reconstructed fomulas is changed to the incorrect value.
            //
            // Scenario 1:  In the personal profits sample, the account dimension has a dimensional formula
            // with the expression "SYSdim_AC_Average(1)".  When the formula is evaluate,
            // it is loaded as a SYSdim_Average token, so the server string must be preserved or dimensional
            // calcs will fail.  "SYSdim_AC_Average(1)" will fail if converted to the canonical name SYSdim_Average.
            //
            // Scenario 2:  Another server can restore a formula in .mdbs format that has a user-dimension function
            // with some arbitrary name.  This is a situation where changing the name to SYSdim_Average breaks
            // formulas.  So having this exception is required if users are modifying model formulas via
            // Excel cells or using .mdbs import/export.
            if (operatorType != SupportedOperators.UnknownFunction)
                operatorElement.Label = _operatorTable[(int) operatorType]._label;

            operatorElement.ParameterCount = _operatorTable[(int) operatorType]._paramcount;
            operatorElement.IsFunction = _operatorTable[(int) operatorType]._isfunction;
        }

        //
        // Method to set a variable to a new value
        //
        public void SetVariableValue(string name, object val)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            ExpressionVariable ev;
            // An existing variable object is reused so that RPN lists holding it see the new
            // value.
            if (_variableMap.Contains(name))
            {
                ev = (ExpressionVariable) _variableMap[name];
            }
            else
            {
                ev = new ExpressionVariable();
                ev.Name = name;
            }

            ev.Value = val;
            _variableMap[name] = ev;
        }

        //
        // Method to get the value of a particular variable
        //
        public object GetVariableValue(string name)
        {
            if (_variableMap.Contains(name))
            {
                ExpressionVariable ev = (ExpressionVariable) _variableMap[name];
                return ev.Value;
            }

            // An unknown name gives null, the same as a variable whose value is null.
            return null;
        }

        //
        // Clears the values of all variables
        //
        public void ClearVariables()
        {
            _variableMap.Clear();
        }

        //
        // Load the given expression string into memory in
        // preparation for evaluation, goal seeking, etc
        public void LoadExpression(string expString, SyntaxTypes type)
        {
            LoadExpression (expString, type, true);
        }

        //
        // Load the given expression string into memory in
        // preparation for evaluation, goal seeking, etc
        //
        public void LoadExpression(string expString, SyntaxTypes type,
                                   bool concatenatePlusMinus)
        {
            // Discard any old RPN lists we may have
            _mainExpressionRPNList = null;
            _setExpressionRPNLists = null;
            _calcExpressions = null;
            _newSessionSetExpressionRPNLists = null;
            _newSessionCalcExpressions = null;
            _droppedSessionSets = null;
            _droppedSessionCalcs = null;

            if (string.IsNullOrEmpty(expString))
                throw new ArgumentNullException("expString");

            //
            // First, create a class instance for the parsing class
            //
            ParseBase parse;

            switch (type)
            {
                case SyntaxTypes.Excel:
                    parse = new ParseExcel(_currentDimension, _currentMember);
                    break;

                case SyntaxTypes.MDX:
                    parse = new ParseMDX(_currentDimension, _currentMember);
                    break;

                case SyntaxTypes.MPC:
                    parse = new ParseMPC(_currentDimension, _currentMember);
                    break;

                case SyntaxTypes.Alea:
                    parse = new ParseAlea(_currentDimension, _currentMember);
                    break;

                case SyntaxTypes.BIS:
                    parse = new ParseBIS(_currentDimension, _currentMember);
                    break;

                case SyntaxTypes.WBCommand:
                    parse = new ParseWBCommand(_currentDimension, _currentMember);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("type", type, "Value must be one of the defined SyntaxTypes.");
            }

            // A zero char means no override, and the parser keeps its own separator.
            if (_overrideDecimalSeparator != 0)
                parse.DecimalSeparator = _overrideDecimalSeparator;

            _currentExpressionInputType = type;

            //
            // Now, call the parsing object to get a list of tokens in
            // this expression.
            //
            parse.ExpressionString = expString;

            // Parse the main expression
            _mainExpressionRPNList = ParseExpression (parse, concatenatePlusMinus);

            // For MDX expressions, we need to load all the definitional expressions for named sets
            // so that GetSetDefinition has something to return
            if (type == SyntaxTypes.MDX)
            {
                Dictionary<string, string> namedSetDefinitions = ((ParseMDX) parse).GetSetDefinitions();

                if (namedSetDefinitions != null && namedSetDefinitions.Count > 0)
                {
                    _setExpressionRPNLists = new Dictionary<string, List<ExpressionElement>> ();

                    // Iterate through every named set and load its definition
                    Dictionary<string, string>.KeyCollection setNames = namedSetDefinitions.Keys;

                    foreach (string setName in setNames)
                    {
                        parse.ExpressionString = namedSetDefinitions[setName];

                        List<ExpressionElement> rpnList = ParseExpression (parse, concatenatePlusMinus);
                        _setExpressionRPNLists.Add (setName, rpnList);
                    }
                }


                Dictionary<string, string> sessionSetDefinitions = ((ParseMDX) parse).GetSessionSetDefinitions();

                if (sessionSetDefinitions != null && sessionSetDefinitions.Count > 0)
                {
                    _newSessionSetExpressionRPNLists = new Dictionary<string, List<ExpressionElement>>();

                    // Iterate through every named set and load its definition
                    Dictionary<string, string>.KeyCollection setNames = sessionSetDefinitions.Keys;

                    foreach (string setName in setNames)
                    {
                        // Session sets reuse the RPN lists parsed above, so every session set name
                        // must also appear among the named set definitions or the lookup throws.
                        _newSessionSetExpressionRPNLists.Add (setName, _setExpressionRPNLists[setName]);
                    }
                }


                Dictionary<string, string> droppedSets = ((ParseMDX) parse).GetDroppedSets();

                if (droppedSets != null && droppedSets.Count > 0)
                {
                    _droppedSessionSets = new Dictionary<string, string>(droppedSets);
                }

                // Load the definitions for any calculated members and add them to the calc list
                Dictionary<string, ParsedMDXCalculation> calcMembers = ((ParseMDX) parse).GetCalcDefinitions();

                if (calcMembers != null && calcMembers.Count > 0)
                {
                    _calcExpressions = new Dictionary<string, ParsedMDXCalculation>(calcMembers);

                    // Parse the calculation expressions
                    foreach (ParsedMDXCalculation pmc in _calcExpressions.Values)
                    {
                        parse.ExpressionString = pmc.Expression;

                        // Parsed expressions, after being AST-ized, need to
                        // be cached along with the original expression for performance
                        // evaluation.
                        pmc.RpnList = ParseExpression (parse, concatenatePlusMinus);
                    }
                }


                // Load the definitions for any calculated members and add them to the session calc list
                Dictionary<string, ParsedMDXCalculation> sessionCalcMembers = ((ParseMDX) parse).GetSessionCalcDefinitions();

                if (sessionCalcMembers != null && sessionCalcMembers.Count > 0)
                {
                    _newSessionCalcExpressions = new Dictionary<string,ParsedMDXCalculation>(sessionCalcMembers);
                }

                Dictionary<string, string> droppedCalcs = ((ParseMDX)parse).GetDroppedCalculations();

                if (droppedCalcs != null && droppedCalcs.Count > 0)
                {
                    _droppedSessionCalcs = new Dictionary<string, string>(droppedCalcs);
                }
            }
        }

        //
        // Get the RPN list for the current expression
        //
        public List<ExpressionElement> GetExpressionElements()
        {
            return _mainExpressionRPNList;
        }

        //
        // Output the current expression in the specified format
        //
        public string OutputExpression(SyntaxTypes outputType)
        {
            string[] paramList = null;
            bool logicModified;

            return OutputExpression(outputType, false, out logicModified,
                                     SubstitutionModes.None, ref paramList);
        }

        //
        // Output the current expression in the specified format, allowing certain operators
        // to specify that they modified the expression based on how they think the target output
        //  format should be. This allows certain formats, like Excel to return the logical
        // function that is closests to the internal representation of the expression, since Excel
        // provides logic operators that are not directly available in the MDX or MPC formats)
        //

        public string OutputExpression(SyntaxTypes outputType, bool allowLogicModification, out bool logicModified)
        {
            string[] paramList = null;

            return OutputExpression(outputType, allowLogicModification, out logicModified,
                                     SubstitutionModes.None, ref paramList);
        }

        //
        // Output the current expression in the specified format,
        // but substituting variable names for the specified values...
        //
        public string OutputExpression(SyntaxTypes outputType, Expression.SubstitutionModes mode,
                                    ref string[] paramList)
        {
            bool logicModified = false;

            return OutputExpression(outputType, false, out logicModified, mode, ref paramList);
        }

        //
        // Output the expression with parameter substitution, and allow operators to modify to output
        // into a mathematically equivelent, but more natural away for the target syntax
        //
        public string OutputExpression(SyntaxTypes outputType, bool allowLogicModification, out bool logicModified,
                                    Expression.SubstitutionModes mode,
                                    ref string[] paramList)
        {
            // Every method that reads the RPN list needs a prior successful LoadExpression and
            // throws otherwise.
            if (_mainExpressionRPNList == null)
                throw new ArgumentNullException("_mainExpressionRPNList");

            //
            // Construct the named output format instance, and then
            // call its output method
            //
            OutputBase output;
            switch (outputType)
            {
                case SyntaxTypes.Excel:
                    output = new OutputExcel(_mainExpressionRPNList, _currentDimension,
                                              _currentMember);
                    break;

                case SyntaxTypes.MDX:
                    output = new OutputMDX(_mainExpressionRPNList, _currentDimension,
                                            _currentMember);
                    break;

                case SyntaxTypes.MPC:
                    output = new OutputMPC(_mainExpressionRPNList, _currentDimension,
                                            _currentMember);
                    break;

                case SyntaxTypes.Alea:
                    output = new OutputAlea(_mainExpressionRPNList, _currentDimension,
                                            _currentMember);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("outputType", outputType, "Value must be one of the defined SyntaxTypes.");
            }

            output.AllowLogicModification = allowLogicModification;
            string result = output.GenerateOutputString(mode, ref paramList, out logicModified);

            return result;
        }

        //
        // Dump the more-or-less actual RPN list.  Useful only
        // for debugging and enumerating the expression internals
        //
        public string DumpRPN()
        {
            if (_mainExpressionRPNList == null)
                throw new ArgumentNullException("_mainExpressionRPNList");

            OutputBase output = new OutputBase(_mainExpressionRPNList,
                                                _currentDimension, _currentMember);
            string result = output.OutputRPNString();

            return result;
        }

        //
        // Evaluator the expression to obtain a final result
        // Assumes that variables' values are already set
        //
        public object Evaluate()
        {
            return Evaluate(null);
        }

        // If the value of the mdx expression needs to be evaluated, then this will be used to evaluate using the specified
        // data provider.  Otherwise, if the expresssion is a member aggregation expression (such as sum(children(member))),
        // then this will not be used to evaluate the expression so it should be safe to
        // pass in a null data provider.
        //
        public object Evaluate(IOLAPRequester requester)
        {
            if (_mainExpressionRPNList == null)
                throw new ArgumentNullException("_mainExpressionRPNList");

            object value;

            // The MDX evaluator is used only when a requester is given; otherwise even an MDX
            // expression goes through the plain evaluator.
            if (_currentExpressionInputType == SyntaxTypes.MDX  && requester != null)
            {
                MDXEvaluator ev = new MDXEvaluator(_mainExpressionRPNList, requester);

                ev.NamedSetRPNLists = _setExpressionRPNLists;

                ev.ParsedMdxCalculations = _calcExpressions;
                ev.MemberNameType = MDXEvaluator.UniqueMemberNameTypes.EQL;

                value = ev.Evaluate();
            }
            else
            {
                Evaluator ev = new Evaluator(_mainExpressionRPNList);
                value = ev.Evaluate();
            }


            return value;
        }

        // This is an aberrant version of Evaluate. The main difference is that it adds session set and calc expression to already parsed, but
        // currently active, session set and calc expressions... 
        //
        public object Evaluate(IOLAPRequester requester, Dictionary <string, List<ExpressionElement>> existingSessionSetExpressionRPNLists, Dictionary <string, ParsedMDXCalculation> existingSessionCalcExpressions)
        {
            Dictionary<string, List<ExpressionElement>> savedSetExpressionRPNLists = _setExpressionRPNLists;
            Dictionary<string, ParsedMDXCalculation> savedCalcExpressions = _calcExpressions;

            try
            {
            if (_currentExpressionInputType == SyntaxTypes.MDX && requester != null)
            {
                if (existingSessionSetExpressionRPNLists != null && existingSessionSetExpressionRPNLists.Count > 0)
                {
                    if (_setExpressionRPNLists == null)
                    {
                        _setExpressionRPNLists = new Dictionary<string,List<ExpressionElement>>(existingSessionSetExpressionRPNLists.Count);
                    }
                    else
                    {
                        _setExpressionRPNLists = new Dictionary<string, List<ExpressionElement>>(_setExpressionRPNLists);
                    }

                    Dictionary <string, List<ExpressionElement>>.KeyCollection keys = existingSessionSetExpressionRPNLists.Keys;

                    foreach(string setName in keys)
                    {
                        // A name clash throws partway through; the merged copies are discarded
                        // when the call ends.
                        if (_setExpressionRPNLists.ContainsKey(setName))
                            throw new MDXEvaluationException("There is already a session set named \"" + setName + "\" defined");

                        _setExpressionRPNLists.Add(setName, existingSessionSetExpressionRPNLists[setName]);
                    }

                }


                if (existingSessionCalcExpressions != null && existingSessionCalcExpressions.Count > 0)
                {
                    if (_calcExpressions == null)
                    {
                        _calcExpressions = new Dictionary<string, ParsedMDXCalculation>(existingSessionCalcExpressions.Count);
                    }
                    else
                    {
                        _calcExpressions = new Dictionary<string, ParsedMDXCalculation>(_calcExpressions);
                    }

                    Dictionary <string, ParsedMDXCalculation>.KeyCollection keys = existingSessionCalcExpressions.Keys;

                    foreach(string calcName in keys)
                    {
                        if (_calcExpressions.ContainsKey(calcName))
                            throw new MDXEvaluationException("There is already a session calculation named \"" + calcName + "\" defined");

                        _calcExpressions.Add(calcName, existingSessionCalcExpressions[calcName]);
                    }
                }
            }

            return Evaluate(requester);
            }
            finally
            {
                _setExpressionRPNLists = savedSetExpressionRPNLists;
                _calcExpressions = savedCalcExpressions;
            }
        }


        //
        // Solves the expression to obtain the desired 'newValue'
        //
        public void Solve(decimal newValue)
        {
            decimal result;
            Solve(newValue, out result);
            // Changes are committed whatever status the solve returns.
            CommitChanges();
        }

        //
        // Solve to get a target, but without committing the changes.  Instead,
        // the changes will be left pending for later commital or to be disregarded
        //
        public SolveStatus Solve(decimal newValue, out decimal result)
        {
            if (_mainExpressionRPNList == null)
                throw new ArgumentNullException("_mainExpressionRPNList");

            if (TraceFormat.TraceVerbose)
            {
                TraceFormat.Info("Entering Solve with goal of " + newValue.ToString(), "Expression");
                TraceFormat.Info("RPN of " + this.DumpRPN(), "Expression");
                TraceFormat.Info("Aggregated expression of " + this.OutputExpression(Expression.SyntaxTypes.Excel),
                                 "Expression");
            }
            Evaluator eval = new Evaluator(_mainExpressionRPNList);

            SolveStatus status = eval.Solve(newValue, out result);

            return status;
        }

        //
        // Commit all pending changes to variables
        //
        public void CommitChanges()
        {
            if (_mainExpressionRPNList == null)
                throw new ArgumentNullException("_mainExpressionRPNList");

            ExpressionElement ee = null;

            for (int i = 0; i < _mainExpressionRPNList.Count; i++)
            {
                ee = _mainExpressionRPNList[i];

                if (ee.Type == ExpressionElement.ElementTypes.Variable)
                {
                    ExpressionVariable ev = (ExpressionVariable) ee;

                    // Only variables with a pending value are stored and reported, and each one
                    // raises CellValueChanged with its new value.
                    if (ev.HasPendingValue())
                    {
                        ev.StorePendingValue();

                        CellValueEventArgs args = new CellValueEventArgs(ev.Name);
                        // Convert.ToDecimal throws on a value that is not numeric, and a null
                        // value becomes zero.
                        args.CellValue = Convert.ToDecimal(ev.Value);

                        this.OnCellValueChanged(this, args);
                    }
                }
            }
        }

        //
        // Clears the pending changes of the elements in the RPN list.
        //
        public void ClearPendingChanges()
        {
            if (_mainExpressionRPNList == null)
                throw new ArgumentNullException("_mainExpressionRPNList");

            ExpressionElement ee = null;

            for (int i = 0; i < _mainExpressionRPNList.Count; i++)
            {
                ee = _mainExpressionRPNList[i];
                // Every element, not only variables, is reset, so pending values on operators are
                // dropped as well.
                ee.ClearPendingValue();
            }
        }

        //
        // Computes a series of solutions for sensitivity analysis
        //
        public Dictionary<string, decimal[]> EvaluateSensitivity(decimal [] factorSamplePoints)
        {
            if (_mainExpressionRPNList == null)
                throw new ArgumentNullException("_mainExpressionRPNList");

            Evaluator eval = new Evaluator(_mainExpressionRPNList);
            return eval.EvaluateSensitivity(factorSamplePoints);
        }

        //
        // Obtains an array of the variables that can be changed
        // while goal seeking
        //
        public string[] GetGoalSeekVariableList()
        {
            if (_mainExpressionRPNList == null)
                throw new ArgumentNullException("_mainExpressionRPNList");

            Evaluator eval = new Evaluator(_mainExpressionRPNList);
            return eval.GetGoalSeekVariableList();
        }

        //
        // Searches through possible values of the changeable variables,
        // attempting to reach the designed goal
        //
        public SolveStatus GoalSeek(decimal goal, int maxGenerations,
                                    out decimal result)
        {
            return GoalSeek(goal, maxGenerations, out result, GoalSeekFlags.None);
        }
        public SolveStatus GoalSeek(decimal goal, int maxGenerations,
                                    out decimal result, GoalSeekFlags flags)
        {
            if (_mainExpressionRPNList == null)
                throw new ArgumentNullException("_mainExpressionRPNList");

            if (TraceFormat.TraceVerbose)
            {
                TraceFormat.Info("Entering GoalSeek with goal of " + goal.ToString() + " and " + maxGenerations.ToString() + " generations", "Expression");
                TraceFormat.Info("RPN of " + this.DumpRPN(), "Expression");
                TraceFormat.Info("Aggregated expression of " + this.OutputExpression(Expression.SyntaxTypes.Excel),
                                 "Expression");
            }

            Evaluator eval = new Evaluator(_mainExpressionRPNList);

            // SumAbsolute is a flag bit, so it is tested by mask and can be combined with later
            // flags.
            if ((flags & GoalSeekFlags.SumAbsolute) == GoalSeekFlags.SumAbsolute)
            {
                eval.DoAbsoluteSumReversal = true;
            }

            SolveStatus status = eval.GoalSeek(goal, maxGenerations, out result);
            return status;
        }

        //
        // Searches through possible values of the changeable variables,
        // attempting to reach the desired goal and honoring lower limits
        // and upper limits spedified by the caller
        //
        public SolveStatus GoalSeek(decimal goal, int maxGenerations,
                                    decimal [] lowerLimits, decimal [] upperLimits,
                                    out decimal result)
        {
            if (_mainExpressionRPNList == null)
                throw new ArgumentNullException("_mainExpressionRPNList");

            if (TraceFormat.TraceVerbose)
            {
                TraceFormat.Info("Entering GoalSeek with goal of " + goal.ToString() + " and " + maxGenerations.ToString() + " generations", "Expression");
                TraceFormat.Info("RPN of " + this.DumpRPN(), "Expression");
                TraceFormat.Info("Aggregated expression of " + this.OutputExpression(Expression.SyntaxTypes.Excel),
                                 "Expression");
            }
            Evaluator eval = new Evaluator(_mainExpressionRPNList);

            SolveStatus status = eval.GoalSeek(goal, maxGenerations,
                                                lowerLimits, upperLimits, out result);
            return status;
        }

        //
        // Converts the infix expression supplied by the parser into an
        // RPN-ordered list.  Any variables involved in the expression are
        // stored within the variable map.
        //
        public List<ExpressionElement> ParseExpression(ParseBase parser, bool concatenatePlusMinus)
        {
            List<ExpressionElement> rpnList;

            //
            // Call the converter routine that does all the hard work and
            // converts to RPN and loads the vars and vals collections
            // with instances of ExpressionVariable and ExpressionValue
            //
            rpnList = this.ConvertToRPN(parser);

            //
            // Now that we've sucessfully converted into RPN, build the
            // expression tree tables so we can do fast evaluations later
            //
            this.BuildExpressionTreeLinks(rpnList);

            //
            // Get the list of supported operators from the parser object,
            // since it "may" know or understand other abstract operators we don't know.
            // For example, there may be an MD Rollup operator that represents the action
            // of evaluating the expression for each tuple in a set and aggregating the results.
            // The parser knows how to create instances of operators to properly model the
            // tuple-wise evaluation and aggregation needed to work correctly.
            //
            // The callback InitializeOperator, will give the parser a callback so the parser can
            // ask us to initialize an operator of type it knows exists, but we didnt know about.
            //
            parser.InitOperatorFunction = new ParseBase.InitializeOperator(InitializeOperatorElement);

            //
            // Call the parser's pre-proccer every time we load an evaluable
            // expression.  If the parser actually needed to make a modification, it will 
            // return true and we'll rebuild the links to be sure we preserve
            // current structures
            //
            bool reloadLinks = false;

            // The pre-processor can rewrite the list more than once. Links are rebuilt after each
            // change and the loop ends only when a pass reports no change.
            do
            {
                reloadLinks = parser.PreProcessRPNList(rpnList, concatenatePlusMinus);

                if (reloadLinks)
                    BuildExpressionTreeLinks(rpnList);
            } while (reloadLinks);

            return rpnList;
        }

        //
        // Converts infix arrangement of an expression into RPN (Reverse Polish Notation)
        // using an operator stack and the shunting yard algorithm as described
        // in 
        // http://en.wikipedia.org/wiki/Reverse_Polish_notation_%28RPN%29#Converting_from_Infix_to_RPN
        //
        // Within this algorithm, we use the notion of a separate expression element that denotes
        // the operator or grouping that we're getting ready to do.  The output list is an
        // absolute post-order traversal of an expression tree where everything is one long
        // linear declaration of operators and their parameters in the RPN form.
        //
        private List<ExpressionElement> ConvertToRPN(ParseBase parser)
        {
            // Allocate the RPN list and the operator stack
            List<ExpressionElement> rpnList = new List<ExpressionElement>();
            // These stacks are instance fields and are reused for each set and calculation parse
            // in LoadExpression, so they must be cleared first.
            _opStack.Clear();
            _functionStack.Clear();


            // Keep track of the current sheet we are assigning variable values to...
            // Use a stack so we can handle sub-expressions.
            Stack<string> sheetStack = new Stack<string>();

            // We need to do a push a value for the current sheet at the beginning, just so it
            // will have a value if we do a pop. Since there won't be a sub-expression for an
            // "external" formula (currently the only type there are any sheets for)
            // there won't be a push. So the value we push here will remain for those types
            // of formulas...
            string tempSheet = CurrentSheet;
            // A base frame ensures Peek and Pop never hit an empty stack for top-level variables;
            // it holds the sheet set through CurrentSheet.
            sheetStack.Push(tempSheet);


            // We need a stack for constraints as well...
            Stack<object> constraintStack = new Stack<object>();
            Stack<string> variableStack = new Stack<string>();


            //
            // Grab the first token from the expression string, and
            // if we got one, keep going
            //

            _lastElementType = ExpressionElement.ElementTypes.Undefined;
            _lastOperatorID = SupportedOperators.Undefined;

            // Fetch the first element...
            ExpressionElement ee = parser.GetFirstElement();

            while (ee != null)
            {
                switch (ee.Type)
                {
                    case ExpressionElement.ElementTypes.Internal:
                    {
                        // First, establish our internal element type
                        ExpressionInternalElement iee = (ExpressionInternalElement) ee;

                        // If we have an expression start, push the current sheet (in case we changed it)
                        if (iee.InternalTypeValue == ExpressionInternalElement.InternalTypes.MoreExpressionStart)
                        {
                            // Each inserted sub-expression gets its own sheet frame; the matching
                            // end pops it, so a sheet switch inside a formula does not leak out.
                            sheetStack.Push(tempSheet);
                        }
                        else if (iee.InternalTypeValue == ExpressionInternalElement.InternalTypes.MoreExpressionEnd)
                        {
                            // If we are evaluating inside a sub-expression, we will need to pop
                            // the sheet to get the one we were originally evaluating... 
                            tempSheet = sheetStack.Pop();

                            // No extra work to do here, just bash the min and max constraints
                            object max = constraintStack.Pop();
                            object min = constraintStack.Pop();
                            string variableName = variableStack.Pop();
                            SetSubexpressionConstraints (rpnList, min, max, variableName);
                        }
                    }
                        break;

                    case ExpressionElement.ElementTypes.StringConstant:
                    case ExpressionElement.ElementTypes.NumericConstant:
                    case ExpressionElement.ElementTypes.ReferenceConstant:
                        // If we have a constant, just add it to the RPN
                        rpnList.Add(ee);
                        break;

                    case ExpressionElement.ElementTypes.Variable:
                    {
                        // Make sure we aren't parsing a range.
                        ExpressionVariable ev = (ExpressionVariable) ee;
                        string variableName = ev.Name;

                        // A name without "!" is qualified with the sheet on top of the stack so
                        // that the same cell reached from different sheets maps to one entry in
                        // the variable map.
                        if (variableName.IndexOf('!') < 0)
                        {
                            // We have a sheet handy already, so add it to the front of the variable name. If there is
                            // no current sheet defined, then we use the default...
                            string newSheetName = sheetStack.Peek();

                            if (!string.IsNullOrEmpty(newSheetName))
                            {
                                variableName = newSheetName + "!" + variableName;
                                ev.Name = variableName;
                            }
                        }
                        else
                        {
                            // Change the sheet we are adding values to
                            tempSheet = variableName.Substring(0, variableName.IndexOf('!'));
                        }


                        // Actual variable at the expression level	
                        if (_variableMap.Contains(variableName))
                        {
                            // A variable already in the map is reused as the same instance, so
                            // repeated references share one value and one pending change.
                            ev = (ExpressionVariable) _variableMap[variableName];
                            rpnList.Add(ev);
                        }
                        else
                        // Call back to the app to get the value of the cell this variable
                        // points to
                        {
                            CellValueEventArgs args = new CellValueEventArgs(variableName);

                            this.OnGetCellValue(this, args);

                            // If we have a formula, insert a ( << formula contents >> ) in the stream of
                            // expresesions to evaluate...
                            if (!string.IsNullOrEmpty(args.CellFormula))
                            {
                                // We need "start subexpression" and "end subexpression" operators, since
                                // we need to do things when these operators go on and off of the eval stack.
                                parser.InsertMoreExpression(args.CellFormula);

                                // also, push the constraints for the target cell so we can adjust the
                                // expression tree constraints after the sub-expression has been evaluated...
                                constraintStack.Push(args.MinimumValue);
                                constraintStack.Push(args.MaximumValue);

                                // Add the variable name to another stack so we know
                                // where they apply...
                                variableStack.Push(variableName);
                            }
                            else
                                // OK, the target cell has a value, so set the increments in the expression
                                // tree and the variable's constraints along with the variable...
                            {
                                if (args.CellValue != null)
                                {
                                    // A null cell value leaves any existing value on the element
                                    // untouched, but the constraints and lock state are always
                                    // overwritten.
                                    ev.Value = args.CellValue;
                                }
                                ev.MinConstraint = args.MinimumValue;
                                ev.MaxConstraint = args.MaximumValue;
                                ev.Locked = args.CellLocked;

                                _variableMap[variableName] = ev;

                                rpnList.Add(ev);
                            }
                        }
                    }

                        break;

                    case ExpressionElement.ElementTypes.Operator:
                        SupportedOperators srcID = ((ExpressionOperator) ee).ID;
                        SupportedOperators opID = HandleOperatorElement(rpnList, (ExpressionOperator) ee);

                        // A separator right after "(" or another separator marks an empty argument
                        // (as in a writeback command's "12.5; ; WBTouple(...)"): an unnamed variable fills it.
                        if (_lastElementType == ExpressionElement.ElementTypes.Operator && opID == SupportedOperators.ArgSeparator && srcID == SupportedOperators.ArgSeparator &&
                            (_lastOperatorID == SupportedOperators.ArgSeparator || _lastOperatorID == SupportedOperators.LeftParen))
                            rpnList.Add(new ExpressionVariable { Name = "" });
                        _lastOperatorID = opID;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("ee.Type", ee.Type, "Value must be one of the defined ElementTypes.");
                }

                _lastElementType = ee.Type;

                ee = parser.GetNextElement();
            }

            //
            // Just in case, pop any remaining operator stack elements out
            // onto the RPN list.
            //
            while (_opStack.Count > 0)
            {
                ee = _opStack.Pop();
                rpnList.Add(ee);
            }

            return rpnList;
        }

        private static void SetSubexpressionConstraints (List<ExpressionElement> rpnList, object min, object max, string srcVariableName)
        {
            // The pre-processor may have changed the elements to a different element type,
            // so we need to check this...
            //
            // Note that PreprocessRPN may change the assignment to be
            // to the operator, or the assignment. In the simple case of
            // A1= A2, the preprocessing will change the operator to the
            // variable, so we may have to change the operator into a var
            // and then return it in the RPN list...
            ExpressionElement topMostElement = rpnList[rpnList.Count - 1];

            if (topMostElement.Type == ExpressionElement.ElementTypes.Operator)
            {
                // Need to retain constraints since we use them when calculating this tree...
                topMostElement.MinConstraint = min;
                // An operator root keeps the target cell's limits and its source variable name so
                // that solving the subtree can honour them.
                topMostElement.MaxConstraint = max;
                ((ExpressionOperator) topMostElement).SubExpressionSourceVariableName = srcVariableName;
            }
            else
            {
                if (topMostElement.Type == ExpressionElement.ElementTypes.Variable)
                {
                    // OK, we need to intersect the min and max constraints of the parse tree
                    // we got from the expression we just did with the current setting in the 
                    // variable...
                    if (Convert.ToDecimal(min) > Convert.ToDecimal(topMostElement.MinConstraint))
                    {
                        topMostElement.MinConstraint = min;
                    }

                    if (topMostElement.MaxConstraint == null || Convert.ToDecimal(max) < Convert.ToDecimal(topMostElement.MaxConstraint))
                    {
                        topMostElement.MaxConstraint = max;
                    }
                }
            }
        }

        //
        // Okay, so what this method really does is construct a fake tree from the RPN list's linear notation 
        // that one might be able to do dynamic programing and caculate subexpressions
        // and traverse this tree efficiently.  Currently, this method only does the linkage of one element
        // actual data so we have a RPN traverser class that can actually traverse forward or backwards of the
        // tree and still understand what it's doing.
        //
        // Representational side note:  We cast instances of Variable, Operator, etc to type ExpressionElement.
        // This treatment of the notation that an entire virutal class hierarchy is a type of ExpressionElement
        // gives us a collection of element types in which we can create complex objects
        // to direct how the traversal takes place.
        //

        private static void BuildOperatorTreeLinks(ExpressionOperator eo, Stack<ExpressionElement> opStack)
        {
            eo.ClearParameterObjects();

            // Operands are popped in reverse and inserted at index 0, so the parameter objects end
            // up in source order, e.g. "A B -" gives parameters A then B.
            for (int i = 0, j = eo.ParameterCount; i < j; i++)
            {
                ExpressionElement pp = opStack.Pop();
                eo.InsertParameterObject(0, pp);
            }

            // The operator is pushed back as one operand so that enclosing operators link to it as
            // a whole subtree.
            opStack.Push(eo);
        }

        private void BuildExpressionTreeLinks(List<ExpressionElement> rpnList)
        {
            // Create the temporary stack
            Stack<ExpressionElement> opStack = new Stack<ExpressionElement>();

            // Go through the entire RPN list, replacing entries with
            // structure called during evaluation
            for (int i = 0; i < rpnList.Count; i++)
            {
                ExpressionElement ee = rpnList[i];

                if (ee.Type != ExpressionElement.ElementTypes.Operator)
                {
                    opStack.Push(ee);
                }
                else
                {
                    ExpressionOperator eo = (ExpressionOperator) ee;
                    BuildOperatorTreeLinks (eo, opStack);
                }
            }
        }

        //
        // Processes an input operator element when converting
        // the expression into RPN.
        //
        private SupportedOperators HandleOperatorElement(List<ExpressionElement> rpnList, ExpressionOperator newOperator)
        {
            //
            // At the commutative "group element", we need to flush the current
            // "row" from the operator stack into the RPN list, since it has been
            // completed
            //
            if (newOperator.ID == SupportedOperators.ArgSeparator)
            {
                HandleArgSepOperator(rpnList);
            }

            else if (newOperator.ID == SupportedOperators.Assignment)
            {
                // Code to handle the top-level assignment operator only...
                // Remove tail end of list leaving only the valid result of expression

                if (rpnList.Count > 0)
                    rpnList.RemoveAt(rpnList.Count - 1);
            }
            else
            {
                // Multiple rules for when we see a Plus or Minus that may be unary or binary ops...
                if (newOperator.ID == SupportedOperators.Plus)
                {
                    // A plus at the start, after an operator that takes operands, after "=", "("
                    // or a separator is unary and is dropped. Its ID is set to the previous
                    // operator so that _lastOperatorID is unchanged and a following sign is still
                    // read as unary, e.g. "1 + + 3".
                    if ((_lastElementType == ExpressionElement.ElementTypes.Undefined) 
                            ||
                         (_lastElementType == ExpressionElement.ElementTypes.Operator &&
                          (_operatorTable[(int) _lastOperatorID]._paramcount > 0 ||
                           _lastOperatorID == SupportedOperators.Assignment ||
                           _lastOperatorID == SupportedOperators.LeftParen  ||
                           _lastOperatorID == SupportedOperators.ArgSeparator)))
                    {
                        // This is to handle the case where we have multiple plus signs. Eg. (1 + + + + 3).
                        // A unary plus is dropped without being added to the operator stack.
                        newOperator.ID = _lastOperatorID;
                        return newOperator.ID;
                    }
                }
                else if (newOperator.ID == SupportedOperators.Minus)
                {
                    // The same rule turns a leading or post-operator minus into UnaryMinus, which
                    // takes one operand and binds at priority 50, tighter than "*" and "/" at 40.
                    if ((_lastElementType == ExpressionElement.ElementTypes.Undefined) || (_lastElementType == ExpressionElement.ElementTypes.Operator && (_operatorTable[(int) _lastOperatorID]._paramcount > 0 ||
                                                                                                                                                     _lastOperatorID == SupportedOperators.Assignment || _lastOperatorID == SupportedOperators.LeftParen || _lastOperatorID == SupportedOperators.ArgSeparator)))
                    {
                        newOperator.ID = SupportedOperators.UnaryMinus;
                    }
                }

                //
                // Set the priority and other info for the operator
                // as based on our knowledge of the operator codes
                //
                newOperator.Priority = _operatorTable[(int) newOperator.ID]._priority;

                // Special case for "SYSdimension_Function()", since the dimensional function name should
                // stay the same as loaded.  If it was changed during load to the name given in the static
                // table, then the dimension name in reconstructed fomulas is changed to the incorrect value.
                //
                // Scenario 1:  In the personal profits sample, the account dimension has a dimensional formula
                // with the expression "SYSdim_AC_Average(1)".  When the formula is evaluate,
                // it is loaded as a SYSdim_Average token, so the server string must be preserved or dimensional
                // calcs will fail.  "SYSdim_AC_Average(1)" will fail if converted to the canonical name SYSdim_Average.
                //
                // Scenario 2:  Another server can restore a formula in .mdbs format that has a user-dimension function
                // with some arbitrary name.  This is a situation where changing the name to SYSdim_Average breaks
                // formulas.  So having this exception is required if users are modifying model formulas via
                // Excel cells or using .mdbs import/export.
                if (newOperator.ID != SupportedOperators.UnknownFunction)
                    newOperator.Label = _operatorTable[(int) newOperator.ID]._label;

                newOperator.ParameterCount = _operatorTable[(int) newOperator.ID]._paramcount;
                newOperator.IsFunction = _operatorTable[(int) newOperator.ID]._isfunction;

                //
                // We're ready to think about adding stuff to actually do something in this spot...
                //
                AddOperatorToStack(rpnList, newOperator);

                if (newOperator.ID == SupportedOperators.RightParen)
                    HandleClosingParen(rpnList);
            }

            return newOperator.ID;
        }

        private void HandleArgSepOperator(List<ExpressionElement> rpnList)
        {
            if (_functionStack.Count == 0)
                throw new ArgumentException("Stack is empty handling an argument separator.");

            // The counter holds separators seen so far; for "Sum(A;B;C)" it reaches 2 and the
            // closing paren adds one for 3 arguments.
            int lastArgCount = _functionStack.Pop();
            _functionStack.Push(lastArgCount + 1);

            bool found = false;

            // Operators of the finished argument are flushed down to the enclosing left paren,
            // which stays on the stack for the next argument and the closing paren.
            while (!found)
            {
                if (_opStack.Count == 0)
                    throw new ArgumentException("Stack is empty handling an argument separator.");

                ExpressionOperator op = (ExpressionOperator) _opStack.Pop();
 
                if (op.ID == SupportedOperators.LeftParen)
                {
                    _opStack.Push(op);
                    found = true;
                }
                else
                {
                    rpnList.Add(op);
                }
            }
        }

        //
        // Sorts the new operator into the operator stack, at the correct active spot.
        // By active spot, we mean at the lowest level of a parenthesis, since operators above cannot
        // be applied until we leave the structuring parenthesis.
        //
        private void AddOperatorToStack(List<ExpressionElement> rpnList, ExpressionOperator newOperator)
        {
            // If the opstack has any items in it, check for
            // higher priority expressions since we may need to put
            // the current one on top of the last operator, such as the
            // "*" operator preceeding the "+"
            if (_opStack.Count > 0)
            {
                ExpressionOperator op = (ExpressionOperator) _opStack.Peek();

                bool lessTopItemsRemain = false;

                // Move operators to the output RPN list until we either have a new operator
                // with higher priority, or we encounter the left paren operator, which is the
                // new lowest priority operator until we get a matching right paren
                while (!lessTopItemsRemain)
                {
                    // The comparison is strict, so an operator of equal priority on the stack is
                    // emitted first, which makes operators of the same level associate left to
                    // right, e.g. "8 - 3 - 2" becomes "8 3 - 2 -" with value 3.
                    // A prefix operator has no operand before it yet, so it never emits what is on
                    // the stack.
                    if (newOperator.Priority > op.Priority || op.ID == SupportedOperators.LeftParen ||
                        newOperator.ID == SupportedOperators.UnaryMinus || newOperator.ID == SupportedOperators.UnaryNot)
                    {
                        lessTopItemsRemain = true;
                    }
                    else
                    {
                        _opStack.Pop();
                        rpnList.Add(op);

                        if (_opStack.Count > 0)
                            op = (ExpressionOperator) _opStack.Peek();
                        else
                            lessTopItemsRemain = true;
                    }
                }
            }

            // OK, any remaining items in the operator stack are low-priority items
            // below the left paren, so we can safely push the operator
            _opStack.Push(newOperator);

            // Every function gets a fresh separator counter; HandleArgSepOperator increments it
            // and HandleClosingParen pops it, so the counter and function operator stacks stay
            // paired.
            if (newOperator.IsFunction)
                _functionStack.Push(0);
        }

        //
        // Removes all the operators off the current operator stack onto
        // the main RPN list down to the first left paren.  If the left paren
        // marked a function call, we need to pop off that operator too
        //
        private void HandleClosingParen(List<ExpressionElement> rpnList)
        {
            // Pop off the right paren itself
            _opStack.Pop();

            ExpressionOperator op;
            bool found = false;

            // Everything above the matching left paren is emitted; an unbalanced ")" empties the
            // stack and throws instead of looping.
            while (!found)
            {
                if (_opStack.Count == 0)
                    throw new ArgumentException("Stack is empty handling a closing parenthesis.");

                op = (ExpressionOperator) _opStack.Pop();

                if (op.ID == SupportedOperators.LeftParen)
                {
                    found = true;
                }
                else
                {
                    rpnList.Add(op);
                }
            }

            if (_opStack.Count > 0)
            {
                op = (ExpressionOperator) _opStack.Peek();

                // Only a function operator sitting directly below the left paren owns this
                // argument list; for a plain grouping paren the operator below stays on the stack.
                if (op.IsFunction)
                {
                    // The function operator is emitted after its arguments, which keeps the list
                    // in post-order for BuildExpressionTreeLinks.
                    op = (ExpressionOperator) _opStack.Pop();

                    if (_functionStack.Count == 0)
                        throw new ArgumentException("Stack is empty handling a closing parenthesis.");

                    int actualParameterCount = Convert.ToInt32(_functionStack.Pop());

                    // The parameter count on the function stack is the number of separators seen,
                    // so one is added for the last argument; an empty call such as "SUM()" ends
                    // right after the left paren and keeps a count of zero.
                    if (!(_lastElementType == ExpressionElement.ElementTypes.Operator && _lastOperatorID == SupportedOperators.LeftParen))
                    {
                        actualParameterCount++;
                    }

                    // If the expected parameter count is variable (VariableParameters) then we use the 
                    // number of parameters encountered while parsing the argument list...
                    if (op.ParameterCount == VariableParameters)
                    {
                        // A variable-arity operator takes its count from the call site, so after
                        // this line the element no longer holds VariableParameters and
                        // BuildOperatorTreeLinks pops exactly this many operands.
                        op.ParameterCount = actualParameterCount;
                    }
                    else if (op.ParameterCount != actualParameterCount)
                    {
                        // A fixed-arity function called with a different number of arguments is
                        // rejected here rather than leaving the later tree-link pass to pop the
                        // wrong operands off its stack.
                        throw new ArgumentException("Parameter count mismatch while handling a closing parenthesis.");
                    }

                    rpnList.Add(op);
                }
            }
        }
    }
}
