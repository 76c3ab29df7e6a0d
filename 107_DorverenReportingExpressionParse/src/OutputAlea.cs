/*
 * Translates a parsed expression, held as a reverse-Polish (RPN) element list, into Alea formula
 * text. The constructor sets single-quote quoting and a colon reference separator, and registers
 * the operators this output refuses. PreProcessRPNList runs before conversion. It empties the list
 * if any refused operator is present. Otherwise it wraps standalone reference separators in tuples
 * and rewrites rpt/cons/xlt variable tests into B:/C: operators. During conversion each operator
 * pops its operand strings from the shared _opStack and returns its text, while
 * GetDimFromReference and GetMemFromReference split 'dim:'mem'' references or resolve {n}
 * placeholders through _paramList.
 */
using System;
using System.Text;

namespace Dorveren.Reporting.ExpressionParser
{
    /// <summary>
    /// Works on state owned by OutputBase: _rpnList, _opStack, _paramList, _unsupportedOperators
    /// and _allowLogicModification. It reads and rewrites that state rather than keeping its own.
    /// </summary>
    public class OutputAlea : OutputBase
    {
        /// <summary>
        /// The ALEA C# SDK uses the string 'D:' to indicate a dimension only 
        /// specification, e.g. 'D:Account', meaning that Account is the
        /// dimension only (without a member), and can be appended to other 
        /// functions to specify the Account dimension only. 
        /// </summary>
        public const string AleaMemberInfoEndToken = "\x04";
        /// <summary>
        /// GetDimFromReference prefixes this token, followed by the end token, to the dimension it
        /// extracts from a {n} placeholder.
        /// </summary>
        public const string AleaDimensionOnlyToken = "D:";
        /// <summary>
        /// GetMemFromReference builds M:, then the dimension, then the end token, then the unquoted
        /// member.
        /// </summary>
        public const string AleaMemberOnlyToken = "M:";

        /// <summary>
        /// Hands the element list and the current dimension and member to the base class unchanged.
        /// Everything set here configures how later conversion quotes and splits references.
        /// </summary>
        public OutputAlea(System.Collections.Generic.List<ExpressionElement> elementList, 
            string currentDimension, string currentMember)
            : base(elementList, currentDimension, currentMember)
        {
            // One apostrophe serves as both opening and closing character for references and
            // string literals. RemoveReferenceQuotes and the ":'" search in GetMemFromReference
            // depend on this value.
            this.OpenReferenceQuoteChar = '\'';
            this.CloseReferenceQuoteChar = '\'';
            this.OpenStringQuoteChar = '\'';
            this.CloseStringQuoteChar = '\'';
            // ConcatenateReferenceConstantParts emits this separator. GetDimFromReference and
            // GetMemFromReference, however, search for a literal colon, so changing it here alone
            // would break their splitting.
            this.ReferenceSepChar = ':';

            // Alea doesn't support SQL predicates  
            this._unsupportedOperators.Add(Expression.SupportedOperators.Children, null);
            this._unsupportedOperators.Add(Expression.SupportedOperators.Count, null);
            this._unsupportedOperators.Add(Expression.SupportedOperators.CrossJoin, null);
            this._unsupportedOperators.Add(Expression.SupportedOperators.CurrentMember, null);
            this._unsupportedOperators.Add(Expression.SupportedOperators.Descendants, null);
            this._unsupportedOperators.Add(Expression.SupportedOperators.Except, null);
            this._unsupportedOperators.Add(Expression.SupportedOperators.Hierarchy, null);
            this._unsupportedOperators.Add(Expression.SupportedOperators.HierarchyIs, null);
            this._unsupportedOperators.Add(Expression.SupportedOperators.IsLeaf, null);
            this._unsupportedOperators.Add(Expression.SupportedOperators.Parent, null);
            this._unsupportedOperators.Add(Expression.SupportedOperators.PassCount, null);
            this._unsupportedOperators.Add(Expression.SupportedOperators.Set, null);
            this._unsupportedOperators.Add(Expression.SupportedOperators.Siblings, null);
        }

        /// <summary>
        /// Returns whether the RPN list was altered. The unsupported-operator check must come
        /// first, because ConvertMPCConsolidationPassExpressions reads the last element of _rpnList
        /// and so expects a non-empty list.
        /// </summary>
        protected override bool PreProcessRPNList()
        {
            bool wasChanged = false;
            if (this.ContainsUnsupportedOperators())
            {
                // We want Alea to fail miserably if handed 
                // an SQL expression, so we'll clear the list.
                this._rpnList.Clear();
                // Reporting a change for the now-empty list means conversion has nothing to emit.
                wasChanged = true;
            }
            else
            {
                // The AleaSPA will potentially interpret a standalone 
                // 'Orlando : Cola' as a ratio if it's not part of a tuple.
                // This affects evaluation such as 'SELECT Dimension = (Dimensions : Cola)'.
                // Go through and wrap all standalone ref separators in tuple brackets.
                this.ConvertStandaloneRefSepsToTuples();

                // Alea uses different functions to represent 
                // alternate consolidations or base-only data.
                wasChanged = ConvertMPCConsolidationPassExpressions();
            }
            // The tuple wrapping in the else branch does not set this flag. Only the clearing or
            // the MPC rewrite report a change.
            return wasChanged;
        }

        /// <summary>
        /// Produces the text for one operator by popping its operands from _opStack. The last
        /// parameter is on top, so every case pops in reverse and then writes the operands in
        /// source order. Operators with no Alea form, and the Null case, return an empty string.
        /// Or, And, UnaryNot and IfThenElse treat an empty string as a missing operand.
        /// </summary>
        protected override string ConvertOperatorToString(ExpressionOperator eo, Expression.SubstitutionModes mode)
        {
            // The opVal through opVal4 locals hold the first through fourth operands. opVals holds
            // variable-length parameter lists. All of them are shared across the cases below.
            StringBuilder sbResult = new StringBuilder();
            string opVal = string.Empty;
            string opVal2 = string.Empty;
            string opVal3 = string.Empty;
            string opVal4 = string.Empty;
            string[] opVals = null;
            int i = 0;

            switch (eo.ID)
            {
                // A Null operator discards its operands and yields an empty string.
                // ConvertMPCConsolidationPassExpressions inserts Null operators with zero
                // parameters, which pop nothing and simply contribute an empty string in place of
                // a removed variable.
                case Expression.SupportedOperators.Null:
                    // Anything before a Null needs to be wiped out and removed from this operator
                    for (i = 0; i < eo.ParameterCount; i++)
                    {
                        this._opStack.Pop();
                    }
                    break;

                // Arithmetic operators
                case Expression.SupportedOperators.Plus:
                case Expression.SupportedOperators.Minus:
                case Expression.SupportedOperators.Multiply:
                case Expression.SupportedOperators.Divide:

                // Relational operators not already covered in other sections below.
                case Expression.SupportedOperators.LessThan:
                case Expression.SupportedOperators.LessThanOrEqual:
                case Expression.SupportedOperators.GreaterThanOrEqual:
                case Expression.SupportedOperators.GreaterThan:
                    opVal2 = this._opStack.Pop();
                    opVal = this._opStack.Pop();
                    sbResult.Append("(");
                    sbResult.Append(opVal); // first operand
                    sbResult.Append(" ");
                    sbResult.Append(eo.Label); // operator symbol
                    sbResult.Append(" ");
                    sbResult.Append(opVal2); // second operand
                    sbResult.Append(")");
                    break;

                // Equal writes " = " itself rather than using the operator's label.
                case Expression.SupportedOperators.Equal:
                    opVal2 = this._opStack.Pop();
                    opVal = this._opStack.Pop();
                    sbResult.Append("(");
                    sbResult.Append(opVal);    // first operand
                    sbResult.Append(" = ");
                    sbResult.Append(opVal2);   // second operand
                    sbResult.Append(")");
                    break;
                // NotEqual is written as "<>", whatever its label holds.
                case Expression.SupportedOperators.NotEqual:
                    opVal2 = this._opStack.Pop();
                    opVal = this._opStack.Pop();
                    sbResult.Append("(");
                    sbResult.Append(opVal);    // first operand
                    sbResult.Append(" <> ");
                    sbResult.Append(opVal2);   // second operand
                    sbResult.Append(")");
                    break;

                // Or and And drop an empty side instead of writing it. With opVal "" and opVal2
                // "(x > 1)", the output is just "(x > 1)". If both sides are empty, the result is
                // empty.
                case Expression.SupportedOperators.Or:
                    opVal2 = this._opStack.Pop();
                    opVal = this._opStack.Pop();

                    if (opVal == string.Empty)
                    {
                        sbResult.Append(opVal2);
                    }
                    else if (opVal2 == string.Empty)
                    {
                        sbResult.Append(opVal);
                    }
                    else
                    {
                        sbResult.Append("(");
                        sbResult.Append(opVal);    // first operand
                        sbResult.Append(" OR ");
                        sbResult.Append(opVal2);   // second operand
                        sbResult.Append(")");
                    }
                    break;

                case Expression.SupportedOperators.And:
                    opVal2 = this._opStack.Pop();
                    opVal = this._opStack.Pop();

                    if (opVal == string.Empty)
                    {
                        sbResult.Append(opVal2);
                    }
                    else if (opVal2 == string.Empty)
                    {
                        sbResult.Append(opVal);
                    }
                    else
                    {
                        sbResult.Append("(");
                        sbResult.Append(opVal);    // first operand
                        sbResult.Append(" AND ");
                        sbResult.Append(opVal2);   // second operand
                        sbResult.Append(")");
                    }
                    break;

                // The label and operand are joined with no space or parentheses, so "-" and "5"
                // give "-5". Sum relies on this leading minus sign.
                case Expression.SupportedOperators.UnaryMinus:
                    opVal = this._opStack.Pop();
                    sbResult.Append(eo.Label);   // operator symbol (-)
                    sbResult.Append(opVal);        // operand
                    break;

                // A NOT around an empty operand vanishes entirely. This happens when its operand
                // was a variable replaced by Null.
                case Expression.SupportedOperators.UnaryNot:
                    opVal = this._opStack.Pop();
                    if (opVal != string.Empty)
                    {
                        sbResult.Append(" NOT ");
                        sbResult.Append(opVal);        // operand
                    }
                    break;

                // Lookup operator
                case Expression.SupportedOperators.RefSeparator:
                    opVal2 = this._opStack.Pop();   // second operand|param
                    opVal = this._opStack.Pop();    // first operand|param
                    sbResult.Append(this.DoRefSeparatorFormatting(opVal, opVal2));
                    break;

                // String concatenation is written as a bare "+" with no spaces or parentheses.
                case Expression.SupportedOperators.StringConcat:
                    opVal2 = this._opStack.Pop();
                    opVal = this._opStack.Pop();
                    sbResult.Append(opVal);    // first operand
                    sbResult.Append("+");
                    sbResult.Append(opVal2);   // second operand
                    break;

                // In the three-parameter form the false value is on top, so it must be popped
                // before the true value and the condition.
                case Expression.SupportedOperators.IfThenElse:
                    if (eo.ParameterCount == 3)
                    {
                        // Pop in reverse order of the parameters 
                        opVal3 = this._opStack.Pop();  // value if false
                    }
                    opVal2 = this._opStack.Pop();  // value if true
                    opVal = this._opStack.Pop();   // expression

                    // With an empty condition, a two-parameter IF yields just its true value;
                    // IIF(rpt, x) becomes "x" once rpt is nulled. A three-parameter IF with an
                    // empty condition yields an empty string.
                    if (opVal == string.Empty)
                    {
                        // Do not have an IIF unless we have an expression
                        if (eo.ParameterCount != 3)
                        {
                            sbResult.Append(opVal2);
                        }
                    }
                    else
                    {
                        // The text begins with a space, so a B: or C: prefix added later gives "B:
                        // IF(...)" with two spaces.
                        sbResult.Append(" IF(");
                        sbResult.Append(opVal);    // expression
                        sbResult.Append(",");
                        sbResult.Append(opVal2);   // value if True
                        sbResult.Append(",");
                        if (eo.ParameterCount == 3)
                        {
                            sbResult.Append(opVal3);   // value if False
                        }
                        else
                        {
                            // A two-parameter IF has no false branch, so STET is written as its
                            // else value.
                            sbResult.Append("STET");
                        }
                        sbResult.Append(")");
                    }
                    break;

                // A function this parser doesn't know is written back by label with all its
                // parameters, so label F with parameters a and b gives "F(a,b)". The pop loop
                // fills opVals from the end: when i is 0, the pop lands at index ParameterCount-1.
                case Expression.SupportedOperators.UnknownFunction:
                    sbResult.Append(eo.Label);
                    sbResult.Append('(');
                    opVals = new string[eo.ParameterCount];
                    // Pop in reverse order of the parameters 
                    for (i = 0; i < eo.ParameterCount; i++)
                    {
                        opVals[eo.ParameterCount - i - 1] = this._opStack.Pop();
                    }
                    for (i = 0; i < eo.ParameterCount; i++)
                    {
                        if (i > 0)
                        {
                            sbResult.Append(',');
                        }
                        sbResult.Append(opVals[i]);
                    }
                    sbResult.Append(")");
                    break;

                // A tuple is written as a comma-separated list in square brackets, e.g. "[a,b]".
                // RemoveRangeBrackets strips the outer pair when a reference arrives in this form.
                case Expression.SupportedOperators.Tuple:
                    sbResult.Append('[');
                    opVals = new string[eo.ParameterCount];
                    // Pop in reverse order of the parameters 
                    for (i = 0; i < eo.ParameterCount; i++)
                    {
                        opVals[eo.ParameterCount - i - 1] = this._opStack.Pop();
                    }
                    for (i = 0; i < eo.ParameterCount; i++)
                    {
                        if (i > 0)
                        {
                            sbResult.Append(',');
                        }
                        sbResult.Append(opVals[i]);
                    }
                    sbResult.Append("]");
                    break;


                // One-parameter functions 
                case Expression.SupportedOperators.AleaBaseOnly:
                case Expression.SupportedOperators.AleaConsolidatedOnly:
                    opVal = this._opStack.Pop();
                    sbResult.Append(eo.Label);
                    sbResult.Append(" ");
                    sbResult.Append(opVal);
                    break;

                // Both functions take any number of parameters and are written in the same way as
                // an unknown function.
                case Expression.SupportedOperators.AleaDB:
                case Expression.SupportedOperators.AleaIsNull:
                    sbResult.Append(eo.Label);
                    sbResult.Append('(');
                    opVals = new string[eo.ParameterCount];
                    // Pop in reverse order of the parameters 
                    for (i = 0; i < eo.ParameterCount; i++)
                    {
                        opVals[eo.ParameterCount - i - 1] = this._opStack.Pop();
                    }
                    for (i = 0; i < eo.ParameterCount; i++)
                    {
                        if (i > 0)
                        {
                            sbResult.Append(',');
                        }
                        sbResult.Append(opVals[i]);
                    }
                    sbResult.Append(")");
                    break;

                // Three-parameter functions
                case Expression.SupportedOperators.AleaChild:
                case Expression.SupportedOperators.AleaDEChildname:
                case Expression.SupportedOperators.AleaDEIsChild:
                case Expression.SupportedOperators.AleaDEParentName:
                case Expression.SupportedOperators.AleaDESibling:
                case Expression.SupportedOperators.AleaDEWeight:
                case Expression.SupportedOperators.AleaParent:
                case Expression.SupportedOperators.AleaDEIsDescendant:
                    // Pop in reverse order of the parameters 
                    opVal3 = this._opStack.Pop();
                    opVal2 = this._opStack.Pop();
                    opVal = this._opStack.Pop();
                    sbResult.Append(eo.Label);
                    sbResult.Append("(");
                    sbResult.Append(opVal);
                    sbResult.Append(",");
                    sbResult.Append(opVal2);
                    sbResult.Append(",");
                    sbResult.Append(opVal3);
                    sbResult.Append(")");
                    break;

                // Two-parameter functions 
                case Expression.SupportedOperators.AleaDEChildrenCount:
                case Expression.SupportedOperators.AleaDEIndex:
                case Expression.SupportedOperators.AleaDELevel:
                case Expression.SupportedOperators.AleaDEName:
                case Expression.SupportedOperators.AleaDENext:
                case Expression.SupportedOperators.AleaDEParentsCount:
                case Expression.SupportedOperators.AleaDEPrev:
                case Expression.SupportedOperators.AleaDEType:
                case Expression.SupportedOperators.AleaDimIx:
                case Expression.SupportedOperators.AleaDimNm:
                case Expression.SupportedOperators.AleaTDimName:
                case Expression.SupportedOperators.AleaDELeafChildrenCount:
                case Expression.SupportedOperators.AleaDEDescendantCount:
                case Expression.SupportedOperators.AleaDELeafDescendantCount:
                    // Pop in reverse order of the parameters 
                    opVal2 = this._opStack.Pop();
                    opVal = this._opStack.Pop();
                    sbResult.Append(eo.Label);
                    sbResult.Append("(");
                    sbResult.Append(opVal);
                    sbResult.Append(",");
                    sbResult.Append(opVal2);
                    sbResult.Append(")");
                    break;

                // One-parameter functions 
                case Expression.SupportedOperators.AleaDECount:
                case Expression.SupportedOperators.AleaDEFirst:
                case Expression.SupportedOperators.AleaDimSz:
                case Expression.SupportedOperators.AleaDimTopLevel:
                    opVal = this._opStack.Pop();
                    sbResult.Append(eo.Label);
                    sbResult.Append("(");
                    sbResult.Append(opVal);
                    sbResult.Append(")");
                    break;

                // Four operands are popped, and the function name is written as GETATTR whatever
                // the label holds.
                case Expression.SupportedOperators.AleaGetAttr:
                    // Pop in reverse order of the parameters 
                    opVal4 = this._opStack.Pop();
                    opVal3 = this._opStack.Pop();
                    opVal2 = this._opStack.Pop();
                    opVal = this._opStack.Pop();
                    sbResult.Append("GETATTR(");
                    sbResult.Append(opVal);
                    sbResult.Append(",");
                    sbResult.Append(opVal2);
                    sbResult.Append(",");
                    sbResult.Append(opVal3);
                    sbResult.Append(",");
                    sbResult.Append(opVal4);
                    sbResult.Append(")");
                    break;

                // STET and Missing pop nothing and emit fixed text.
                case Expression.SupportedOperators.AleaSTET:
                    sbResult.Append("STET");
                    break;

                case Expression.SupportedOperators.Missing:
                    sbResult.Append("#NA");
                    break;

                // The single operand is a reference such as "[Geography:'3FL']" or a "{n}"
                // placeholder. Its dimension is used both quoted and as the variable !Geography.
                // If the reference cannot be split, the helpers return null, and
                // StringBuilder.Append(string) writes nothing for null, leaving empty quotes.
                case Expression.SupportedOperators.MemberIs:
                    //DE.INDEX(‘Geography’,!Geography) = DE.INDEX(‘Geography’, ‘3FL')
                    opVal = this._opStack.Pop();
                    opVal2 = GetDimFromReference(opVal);
                    opVal3 = GetMemFromReference(opVal);
                    sbResult.Append("DE.INDEX('");
                    sbResult.Append(opVal2);
                    sbResult.Append("',!");
                    sbResult.Append(opVal2);
                    sbResult.Append(") = DE.INDEX('");
                    sbResult.Append(opVal2);
                    sbResult.Append("', '");
                    sbResult.Append(opVal3);
                    sbResult.Append("')"); 
                    break;

                // Two operands: the first names the kind of count as a variable, the second is the
                // reference. Given "!Children" and "Geography:'3FL'", RemoveVariableFlag and
                // ToLower give "children", so the output is DE.CHILDRENCOUNT('Geography', '3FL').
                // An unrecognised kind returns an empty string.
                case Expression.SupportedOperators.CountOf:
                    //DE.CHILDRENCOUNT('Geography', '3FL')
                    opVal2 = this._opStack.Pop();
                    opVal = this.RemoveVariableFlag(this._opStack.Pop()).ToLower();
                    opVal3 = GetDimFromReference(opVal2);
                    opVal4 = GetMemFromReference(opVal2);
                    switch (opVal)
                    {
                        case "children":
                            sbResult.Append("DE.CHILDRENCOUNT('");
                            sbResult.Append(opVal3);
                            sbResult.Append("', '");
                            sbResult.Append(opVal4);
                            sbResult.Append("')");
                            break;
                        case "leafchildren":
                            sbResult.Append("DE.LEAFCHILDRENCOUNT('");
                            sbResult.Append(opVal3);
                            sbResult.Append("', '");
                            sbResult.Append(opVal4);
                            sbResult.Append("')");
                            break;
                        case "descendants":
                            sbResult.Append("DE.DESCENDANTSCOUNT('");
                            sbResult.Append(opVal3);
                            sbResult.Append("', '");
                            sbResult.Append(opVal4);
                            sbResult.Append("')");
                            break;
                        case "leafdescendants":
                            sbResult.Append("DE.LEAFDESCENDANTSCOUNT('");
                            sbResult.Append(opVal3);
                            sbResult.Append("', '");
                            sbResult.Append(opVal4);
                            sbResult.Append("')");
                            break;
                        default:
                            break;
                    }
                    break;

                // The current member !Dim is placed before the given member, which is the reverse
                // of the order DescendantOf uses.
                case Expression.SupportedOperators.AncestorOf:
                    //DE.ISDESCENDANT('Geography',!Geography, '3FL')
                    opVal = this._opStack.Pop();
                    opVal2 = GetDimFromReference(opVal);
                    opVal3 = GetMemFromReference(opVal);
                    sbResult.Append("DE.ISDESCENDANT('");
                    sbResult.Append(opVal2);
                    sbResult.Append("',!");
                    sbResult.Append(opVal2);
                    sbResult.Append(", '");
                    sbResult.Append(opVal3);
                    sbResult.Append("')");
                    break;

                // The given member is placed before the current member !Dim.
                case Expression.SupportedOperators.DescendantOf:
                    //DE.ISDESCENDANT('Geography', '3FL',!Geography)
                    opVal = this._opStack.Pop();
                    opVal2 = GetDimFromReference(opVal);
                    opVal3 = GetMemFromReference(opVal);
                    sbResult.Append("DE.ISDESCENDANT('");
                    sbResult.Append(opVal2);
                    sbResult.Append("', '");
                    sbResult.Append(opVal3);
                    sbResult.Append("',!");
                    sbResult.Append(opVal2);
                    sbResult.Append(")");
                    break;

                // ChildOf puts the given member before !Dim, and ParentOf below swaps the two.
                case Expression.SupportedOperators.ChildOf:
                    //DE.ISCHILD('Geography', '3FL',!Geography)
                    opVal = this._opStack.Pop();
                    opVal2 = GetDimFromReference(opVal);
                    opVal3 = GetMemFromReference(opVal);
                    sbResult.Append("DE.ISCHILD('");
                    sbResult.Append(opVal2);
                    sbResult.Append("', '");
                    sbResult.Append(opVal3);
                    sbResult.Append("',!");
                    sbResult.Append(opVal2);
                    sbResult.Append(")");
                    break;

                // The current member !Dim comes before the given member, mirroring ChildOf.
                case Expression.SupportedOperators.ParentOf:
                    //DE.ISCHILD('Geography',!Geography, '3FL')
                    opVal = this._opStack.Pop();
                    opVal2 = GetDimFromReference(opVal);
                    opVal3 = GetMemFromReference(opVal);
                    sbResult.Append("DE.ISCHILD('");
                    sbResult.Append(opVal2);
                    sbResult.Append("',!");
                    sbResult.Append(opVal2);
                    sbResult.Append(", '");
                    sbResult.Append(opVal3);
                    sbResult.Append("')");
                    break;

                // The inclusive form ORs the descendant test with an equality of indexes, so the
                // given member itself also matches.
                case Expression.SupportedOperators.IDescendantOf:
                    //(DE.ISDESCENDANT('Geography', '3FL',!Geography) OR (DE.INDEX('Geography',!Geography) = DE.INDEX('Geography', '3FL')))
                    opVal = this._opStack.Pop();
                    opVal2 = GetDimFromReference(opVal);
                    opVal3 = GetMemFromReference(opVal);
                    sbResult.Append("(DE.ISDESCENDANT('");
                    sbResult.Append(opVal2);
                    sbResult.Append("', '");
                    sbResult.Append(opVal3);
                    sbResult.Append("',!");
                    sbResult.Append(opVal2);
                    sbResult.Append(") OR ");
                    sbResult.Append("(DE.INDEX('");
                    sbResult.Append(opVal2);
                    sbResult.Append("',!");
                    sbResult.Append(opVal2);
                    sbResult.Append(") = DE.INDEX('");
                    sbResult.Append(opVal2);
                    sbResult.Append("', '");
                    sbResult.Append(opVal3);
                    sbResult.Append("')))");
                    break;

                // Like IDescendantOf, but the hierarchy test is ISCHILD.
                case Expression.SupportedOperators.IChildOf:
                    //(DE.ISCHILD('Geography', '3FL',!Geography) OR (DE.INDEX('Geography',!Geography) = DE.INDEX('Geography', '3FL')))
                    opVal = this._opStack.Pop();
                    opVal2 = GetDimFromReference(opVal);
                    opVal3 = GetMemFromReference(opVal);
                    sbResult.Append("(DE.ISCHILD('");
                    sbResult.Append(opVal2);
                    sbResult.Append("', '");
                    sbResult.Append(opVal3);
                    sbResult.Append("',!");
                    sbResult.Append(opVal2);
                    sbResult.Append(") OR ");
                    sbResult.Append("(DE.INDEX('");
                    sbResult.Append(opVal2);
                    sbResult.Append("',!");
                    sbResult.Append(opVal2);
                    sbResult.Append(") = DE.INDEX('");
                    sbResult.Append(opVal2);
                    sbResult.Append("', '");
                    sbResult.Append(opVal3);
                    sbResult.Append("')))");
                    break;

                // This is the ParentOf test ORed with the same-member index check.
                case Expression.SupportedOperators.IParentOf:
                    //(DE.ISCHILD('Geography',!Geography, '3FL') OR(DE.INDEX('Geography',!Geography)= DE.INDEX('Geography', '3FL')))
                    opVal = this._opStack.Pop();
                    opVal2 = GetDimFromReference(opVal);
                    opVal3 = GetMemFromReference(opVal);
                    sbResult.Append("(DE.ISCHILD('");
                    sbResult.Append(opVal2);
                    sbResult.Append("',!");
                    sbResult.Append(opVal2);
                    sbResult.Append(", '");
                    sbResult.Append(opVal3);
                    sbResult.Append("') OR");
                    sbResult.Append("(DE.INDEX('");
                    sbResult.Append(opVal2);
                    sbResult.Append("',!");
                    sbResult.Append(opVal2);
                    sbResult.Append(") = DE.INDEX('");
                    sbResult.Append(opVal2);
                    sbResult.Append("', '");
                    sbResult.Append(opVal3);
                    sbResult.Append("')))");
                    break;

                // The child test is combined with DE.LEVEL equal to 0, which restricts matches to
                // level-zero members.
                case Expression.SupportedOperators.LeafChildOf:
                    // (DE.ISCHILD('Geography', '3FL',!Geography) AND (DE.LEVEL('Geography',!Geography) = 0))
                    opVal = this._opStack.Pop();
                    opVal2 = GetDimFromReference(opVal);
                    opVal3 = GetMemFromReference(opVal);
                    sbResult.Append("(DE.ISCHILD('");
                    sbResult.Append(opVal2);
                    sbResult.Append("', '");
                    sbResult.Append(opVal3);
                    sbResult.Append("',!");
                    sbResult.Append(opVal2);
                    sbResult.Append(") AND ");
                    sbResult.Append("(DE.LEVEL('");
                    sbResult.Append(opVal2);
                    sbResult.Append("', !");
                    sbResult.Append(opVal2);
                    sbResult.Append(") = 0))");
                    break;
                // The descendant test is combined with the same level-zero condition as
                // LeafChildOf.
                case Expression.SupportedOperators.LeafDescendantOf:
                    // (DE.ISDESCENDANT('Geography', '3FL',!Geography) AND (DE.LEVEL('Geography',!Geography) = 0))
                    opVal = this._opStack.Pop();
                    opVal2 = GetDimFromReference(opVal);
                    opVal3 = GetMemFromReference(opVal);
                    sbResult.Append("(DE.ISDESCENDANT('");
                    sbResult.Append(opVal2);
                    sbResult.Append("', '");
                    sbResult.Append(opVal3);
                    sbResult.Append("',!");
                    sbResult.Append(opVal2);
                    sbResult.Append(") AND ");
                    sbResult.Append("(DE.LEVEL('");
                    sbResult.Append(opVal2);
                    sbResult.Append("', !");
                    sbResult.Append(opVal2);
                    sbResult.Append(") = 0))");
                    break;

                // The operands are joined with "+", except where an operand already starts with
                // "-". So "a", "-5", "c" give "(a-5+c)". Every operand after the first must be
                // non-empty, because its first character is read.
                case Expression.SupportedOperators.Sum:
                    // Pop in reverse order of the parameters 
                    opVals = new string[eo.ParameterCount];
                    for (i = 0; i < eo.ParameterCount; i++)
                    {
                        opVals[eo.ParameterCount - i - 1] = this._opStack.Pop();
                    }

                    sbResult.Append('(');
                    for (i = 0; i < eo.ParameterCount; i++)
                    {
                        if (i > 0 && opVals[i][0] != '-')
                        {
                            sbResult.Append('+');
                        }
                        sbResult.Append(opVals[i]);
                    }
                    sbResult.Append(')');
                    break;

                // Symbols
                case Expression.SupportedOperators.LeftParen:
                case Expression.SupportedOperators.RightParen:
                case Expression.SupportedOperators.ArgSeparator:
                case Expression.SupportedOperators.RangeSeparator:
                case Expression.SupportedOperators.Assignment:

                // Axis Formula Operators
                case Expression.SupportedOperators.Unknown:

                // SQL Predicates
                case Expression.SupportedOperators.IsNull:
                case Expression.SupportedOperators.IsNotNull:
                case Expression.SupportedOperators.IsTrue:
                case Expression.SupportedOperators.Between:
                case Expression.SupportedOperators.BetweenNonInclusive:
                case Expression.SupportedOperators.NotBetween:
                case Expression.SupportedOperators.NotBetweenNonInclusive:
                case Expression.SupportedOperators.InList:
                case Expression.SupportedOperators.NotInList:
                case Expression.SupportedOperators.Like:
                case Expression.SupportedOperators.StartsWith:
                case Expression.SupportedOperators.EndsWith:

                // Unary operators (next slot in the RPN table available for one)
                case Expression.SupportedOperators.Includes:
                case Expression.SupportedOperators.Asc:
                case Expression.SupportedOperators.Desc:

                // No parameter operators 
                case Expression.SupportedOperators.List:
                case Expression.SupportedOperators.Select:
                case Expression.SupportedOperators.Columns: 
                case Expression.SupportedOperators.From: 
                case Expression.SupportedOperators.Where: 
                case Expression.SupportedOperators.Paging: 
                case Expression.SupportedOperators.OrderBy:

                // Duplicate entries - same as non-'I' versions
                case Expression.SupportedOperators.HierarchyIs:         // MemberIs
                case Expression.SupportedOperators.IAncestorOf:         // AncestorOf
                case Expression.SupportedOperators.PassCount:           // CountOf
                    break;
            }
            // Cases that append nothing return an empty string, which later Or, And, NOT and IF
            // handling treats as an absent operand.
            return sbResult.ToString();
        }

        /// <summary>
        /// Writes a variable as "!" followed by its name, so Account becomes "!Account".
        /// RemoveVariableFlag reverses this, and CountOf depends on the prefix being there.
        /// </summary>
        protected override string ConvertVariableToString(ExpressionVariable ev)
        {
            //DE.INDEX('Account', !Account)
            string sResult = string.Empty;
            sResult = '!' + ev.Name; // wrap vars with '!'
            return sResult;
        } 
        
        /// <summary>
        /// Wraps the reference value in single quotes after escaping any quote characters inside
        /// it, e.g. 3FL becomes '3FL'. RemoveReferenceQuotes removes this outer pair again.
        /// </summary>
        protected override string ConvertReferenceConstantToString(ExpressionReferenceConstant eRefCons)
        {
            StringBuilder sbResult = new StringBuilder();
            string sRefCons = eRefCons.Value.ToString();

            sbResult.Append(this.OpenReferenceQuoteChar);
            sbResult.Append(this.EscapeString(
                sRefCons,
                this.OpenReferenceQuoteChar,
                this.CloseReferenceQuoteChar));
            sbResult.Append(this.CloseReferenceQuoteChar);

            return sbResult.ToString();
        }

        /// <summary>
        /// Accepts a token whose first character is "-" and whose remaining characters are all
        /// digits, so "-2" and "-12" pass. "12" fails because its first character is not "-", and
        /// "-" on its own passes.
        /// </summary>
        protected bool IsNegativeNumber(string token)
        {
            for (int i = 0; i < token.Length; i++)
            {
                if ((i == 0 && token[i] != '-') || (i > 0 && !Char.IsDigit(token[i])))
                {
                    return false;
                }
            }
            return true;
        }

        #region Formatting methods

        /// <summary>
        /// Every converted expression ends with a semicolon.
        /// </summary>
        protected override string TerminateExpression(string inString)
        {
            return inString + ";";
        }
        
        #region ReferenceSep

        /// <summary>
        /// Strips the quotes from both parts before testing them. A negative member offset such as
        /// dimension 'Period' with member "-1" gives DE.NAME('Period',
        /// DE.INDEX('Period',!Period)-1), the member that many positions before the current one.
        /// Anything else, including positive numbers, takes the dim:mem path with the original
        /// quoted parts.
        /// </summary>
        protected string DoRefSeparatorFormatting(string dimPart, string memPart)
        {
            StringBuilder sbResult = new StringBuilder();
            string sDim = this.RemoveReferenceQuotes(dimPart);
            string sMem = this.RemoveReferenceQuotes(memPart);

            // Is this a number|index for the member?
            if (IsNegativeNumber(sMem))
            {
                // dimName only substitution
                sbResult.Append("DE.NAME('");
                sbResult.Append(sDim);
                sbResult.Append("', DE.INDEX('");
                sbResult.Append(sDim);
                sbResult.Append("',!");
                sbResult.Append(sDim);
                sbResult.Append(")"); // should be variable
                sbResult.Append(sMem);
                sbResult.Append(")"); 
                return sbResult.ToString();
            }
            else
            {
                // dimName:memName
                return this.ConcatenateReferenceConstantParts(dimPart, memPart);
            }
        }

        /// <summary>
        /// The dimension is written without quotes, but the member keeps its quotes, so
        /// "'Geography'" and "'3FL'" give Geography:'3FL'. GetMemFromReference finds the member by
        /// exactly this ":'" sequence.
        /// </summary>
        protected override string ConcatenateReferenceConstantParts(string dimPart, string memPart)
        {
            StringBuilder sbResult = new StringBuilder();
            string sDim = this.RemoveReferenceQuotes(dimPart);
            // The return value is not kept, so memPart is appended below exactly as received.
            this.RemoveReferenceQuotes(memPart); // Just to clean.

            // dimName:memName
            sbResult.Append(sDim);
            sbResult.Append(this.ReferenceSepChar);
            sbResult.Append(memPart);
            return sbResult.ToString();
        }

        #endregion ReferenceSep

        /// <summary>
        /// Removes a single outer pair, and only when both ends hold the quote characters and the
        /// length exceeds one. So "'a'" becomes "a" and "''" becomes empty.
        /// </summary>
        protected string RemoveReferenceQuotes(string inString)
        {
            if (inString.Length > 1 &&
                inString[0] == this.OpenReferenceQuoteChar &&
                inString[inString.Length - 1] == this.CloseReferenceQuoteChar)
            {
                return inString.Substring(1, inString.Length - 2);
            }

            return inString;
        }

        /// <summary>
        /// Removes the outer square brackets that Tuple output adds, e.g. "[Geography:'3FL']"
        /// becomes "Geography:'3FL'". Only the outermost pair is removed, so "[a,b]" becomes "a,b".
        /// </summary>
        protected string RemoveRangeBrackets(string inString)
        {
            if (inString.Length > 1 &&
                inString[0] == '[' &&
                inString[inString.Length - 1] == ']')
            {
                return inString.Substring(1, inString.Length - 2);
            }

            return inString;
        }

        /// <summary>
        /// Removes the "!" that ConvertVariableToString adds. A lone "!" is returned unchanged
        /// because the length must exceed one.
        /// </summary>
        protected string RemoveVariableFlag(string inString)
        {
            if (inString.Length > 1 &&
                inString[0] == '!')
            {
                return inString.Substring(1, inString.Length - 1);
            }

            return inString;
        }

        #endregion Formatting methods


        #region MPC & Aleaspecific RPN Stuff

        /// <summary>
        /// Helper method to ascertain if a datastring (item or value in an
        /// expression) makes reference to one of three MPC Constant values for  
        /// shifting the context of a Pass expression. 
        /// </summary>
        /// <param name="dataString"></param>
        /// <returns></returns>
        protected bool ContainsMPCPassConstant(string dataString)
        {
            // Lowercasing makes the match case-insensitive. Each word is then checked only at its
            // first occurrence, and that occurrence must be bounded by spaces or string ends. So
            // "x rpt" matches, while "xrpt rpt" does not match rpt, because the first hit is
            // preceded by "x".
            dataString = dataString.ToLower();

            int startPos = dataString.IndexOf("rpt");
            if (startPos >= 0)
            {
                if (startPos == 0 || dataString[startPos - 1] == ' ')
                {
                    if (startPos + "rpt".Length == dataString.Length ||
                        dataString[startPos + "rpt".Length] == ' ')
                    {
                        return true;
                    }
                }
            }

            startPos = dataString.IndexOf("cons");
            if (startPos >= 0)
            {
                if (startPos == 0 || dataString[startPos - 1] == ' ')
                {
                    if (startPos + "cons".Length == dataString.Length ||
                        dataString[startPos + "cons".Length] == ' ')
                    {
                        return true;
                    }
                }
            }

            startPos = dataString.IndexOf("xlt");
            if (startPos >= 0)
            {
                if (startPos == 0 || dataString[startPos - 1] == ' ')
                {
                    if (startPos + "xlt".Length == dataString.Length ||
                        dataString[startPos + "xlt".Length] == ' ')
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// For "Geography:'3FL'" the text before the last colon, "Geography", is returned. A "{n}"
        /// placeholder is resolved through _paramList[n], and the result is registered as a new
        /// substitution entry. Any other text without a colon yields null.
        /// </summary>
        protected string GetDimFromReference(string dataString)
        {
            dataString = RemoveRangeBrackets(dataString);
            // Ensure member indicator to prevent overlaps
            int startPos = dataString.LastIndexOf(":");
            if (startPos < 0)
            {
                if (dataString.Length >= 3 && dataString[0] == '{' && dataString[dataString.Length - 1] == '}')
                {
                    // The text between the braces must be an integer, or Convert.ToInt32 throws a
                    // FormatException. It must also be a valid index into _paramList.
                    int i = Convert.ToInt32(dataString.Substring(1, dataString.Length - 2));
                    dataString = RemoveRangeBrackets(this._paramList[i].ToString());
                    startPos = dataString.LastIndexOf(":");
                    if (startPos < 0) return null;
                    // The substitution entry is "D:", then the end token, then the dimension.
                    // Callers receive whatever AddToSubstitutionParamList returns in place of the
                    // plain name.
                    dataString = AleaDimensionOnlyToken + AleaMemberInfoEndToken + dataString.Substring(0, startPos);
                    return AddToSubstitutionParamList(dataString);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return dataString.Substring(0, startPos);
            }
        }

        /// <summary>
        /// Finds the first ":'" and returns the text between it and the final character, which is
        /// taken to be the closing quote. For "Geography:'3FL'" (length 15, colon at 9) this is
        /// Substring(11, 3), giving "3FL".
        /// </summary>
        protected string GetMemFromReference(string dataString)
        {
            // Get the last bit of 'x' real quick  
            dataString = RemoveRangeBrackets(dataString);
            
            // Ensure member indicator to prevent overlaps
            int startPos = dataString.IndexOf(":'");
            if (startPos < 0)
            {
                if (dataString.Length >= 3 && dataString[0] == '{' && dataString[dataString.Length - 1] == '}')
                {
                    int i = Convert.ToInt32(dataString.Substring(1, dataString.Length - 2));
                    dataString = RemoveRangeBrackets(this._paramList[i].ToString());
                    startPos = dataString.IndexOf(":'");
                    if (startPos < 0) return null;
                    // The entry is "M:", then the dimension, then the end token, then the unquoted
                    // member. So a parameter "Geography:'3FL'" yields M:, Geography, the end token
                    // and 3FL.
                    dataString = AleaMemberOnlyToken + dataString.Substring(0, startPos) + AleaMemberInfoEndToken + dataString.Substring(startPos + 2, dataString.Length - startPos - 3);
                    return AddToSubstitutionParamList(dataString);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // Get rid of ":'" and "'"
                return dataString.Substring(startPos + 2, dataString.Length - startPos - 3);
            }
        }

        /// <summary>
        /// Handling MPC Pass expressions that assume a Consolidation/Base-only context. 
        /// If the underlying system can support alternative contexts, they will be wrapped
        /// into the expression. 
        /// </summary>
        /// <returns></returns>
        protected bool ConvertMPCConsolidationPassExpressions()
        {
            // Rewrites tests on the rpt, cons and xlt variables. When the last RPN element is a
            // two-parameter IF whose condition is one of these variables, possibly under a single
            // NOT, the variable is replaced by a Null operator and a B: or C: operator is appended
            // over the IF. Trace: IIF(cons, x) is [cons, x, IF], which becomes [Null, x, IF, C:]
            // and converts to "C: x".
            bool rpnChanged = false;

            // first check for existnace of transformed dual-pass expressions 
            // as RPT functions can be pushed to either side of an IIF statement
            ExpressionElement firstTestElement = this._rpnList[this._rpnList.Count - 1];
            // The last element is the root of the RPN expression, so only a top-level IF is
            // considered here.
            if (firstTestElement.Type == ExpressionElement.ElementTypes.Operator)
            {
                ExpressionOperator eo = (ExpressionOperator)firstTestElement;
                // A three-parameter IF is not rewritten here; only the loop below nulls its
                // variables.
                if (eo.ID == Expression.SupportedOperators.IfThenElse && eo.ParameterCount == 2)
                {
                    firstTestElement = eo.GetParameterObject(0);
                    bool negated = false;

                    // Only one level of NOT is looked through. The NOT operator stays in the list,
                    // and it will emit an empty string once its variable is nulled.
                    if (firstTestElement.Type == ExpressionElement.ElementTypes.Operator
                        && ((ExpressionOperator)firstTestElement).ID == Expression.SupportedOperators.UnaryNot)
                    {
                        negated = true;
                        firstTestElement = ((ExpressionOperator)firstTestElement).GetParameterObject(0);
                    }

                    if (firstTestElement.Type == ExpressionElement.ElementTypes.Variable)
                    {
                        string firstTestString = ((ExpressionVariable)firstTestElement).Name.ToLower();
                        if (firstTestString == "xlt" || 
                            firstTestString == "cons"||
                            firstTestString == "rpt")
                        {
                            // wipe out the variable expression
                            ExpressionOperator xlt = new ExpressionOperator();
                            xlt.ID = Expression.SupportedOperators.Null;
                            xlt.ParameterCount = 0;
                            // The variable's slot is located with IndexOf on the list, and the new
                            // Null operator takes its place.
                            int pos = this._rpnList.IndexOf(firstTestElement);
                            this._rpnList[pos] = xlt;

                            ExpressionOperator consolidatedOperator = 
                                new ExpressionOperator();
                            // Only an un-negated cons produces C:. A negated cons, and rpt or xlt
                            // in any form, produce B:.
                            if (firstTestString == "cons" && !negated) 
                            {
                                consolidatedOperator.ID = Expression.SupportedOperators.AleaConsolidatedOnly;
                                consolidatedOperator.Label = "C:";
                            }
                            else
                            {
                                consolidatedOperator.ID = Expression.SupportedOperators.AleaBaseOnly;
                                consolidatedOperator.Label = "B:";
                            }
                            consolidatedOperator.ParameterCount = 1;
                            // The IF is recorded as the new operator's parameter. Being appended
                            // after the IF in the flat list, it pops the IF's text during
                            // conversion.
                            consolidatedOperator.AddParameterObject(eo);
                            this._rpnList.Add(consolidatedOperator);
                            rpnChanged = true;
                        }
                    }
                }
            }

            // next check for any other MPC Variables that might have nulled out parameters for an IF statement
            for (var i = 0; i < this._rpnList.Count; i++)
            {
                firstTestElement = this._rpnList[i];
                if (firstTestElement.Type == ExpressionElement.ElementTypes.Variable)
                {
                    string firstTestString = ((ExpressionVariable)firstTestElement).Name.ToLower();
                    if (firstTestString == "xlt" || 
                        firstTestString == "cons" ||
                        firstTestString == "rpt")
                    {
                        // wipe out the variable expression
                        ExpressionOperator consolidatedOperatorNullOut = new ExpressionOperator();
                        consolidatedOperatorNullOut.ID = Expression.SupportedOperators.Null;
                        consolidatedOperatorNullOut.ParameterCount = 0;
                        this._rpnList[i] = consolidatedOperatorNullOut;
                        rpnChanged = true;
                    }
                }
            }

            // ROADMAP DE107225: stop undercutting protection of lock/unlock 
            // formulae by not allowing ourcode write some Alea specific logic 
            // into them (which would overrride the logic population by 
            // webmpc when the tcl is serialized). 
            if (rpnChanged == true && 
                this._allowLogicModification == false)
            {
                // Set rpn len/cleared for debounce check. 
                this._rpnList.Clear(); 
                // The result is still reported as changed, so the caller sees the cleared list as
                // a modification.
                rpnChanged = true;
            }

            // Returns false only when no variable was replaced and no operator was appended.
            return rpnChanged;
        }
        #endregion
    }
}
