/*
 * Turns a parsed token list into MDX text. PreProcessRPNList first removes the MPC consolidation
 * pass expressions, then empties the RPN list outright if any unsupported operator remains, so
 * such an expression produces no MDX at all. ConvertOperatorToString is handed one operator at a
 * time. It pops that operator's already-converted operands from _opStack and returns the MDX
 * fragment for them. ConvertReferenceConstantToString supplies the operand text for references.
 * GetDimFromReference derives the dimension prefix that the hierarchy tests compare against the
 * current member, resolving "{n}" parameter placeholders through _paramList.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Dorveren.Reporting.ExpressionParser
{
    /// <summary>
    /// Support the conversion of a set of tokens into a valid MDX string.
    /// </summary>
    public class OutputMDX : OutputBase
    {
        #region Constructor
        /// <summary>
        /// Constructor for OutputMDX class.
        /// </summary>
        /// 
        /// <param name="elementList">
        ///     The List&lt; ExpressionElement &gt; of tokens in infix order.
        /// </param>
        /// <param name="currentDimension">
        ///     The name of the dimension on which the axis is being generated.
        /// </param>
        /// <param name="currentMember">
        ///     The member at which to evaluate the MDX function.
        /// </param>
        ///
        public OutputMDX( List<ExpressionElement> elementList, String currentDimension, String currentMember )
            : base( elementList, currentDimension, currentMember )
        {
            // References are wrapped in square brackets and strings in double quotes, and
            // reference parts are joined with '.'. ConvertReferenceConstantToString and the
            // RefSeparator case read these values rather than literal characters.
            OpenReferenceQuoteChar = '[';
            CloseReferenceQuoteChar = ']';
            OpenStringQuoteChar = '"';
            CloseStringQuoteChar = '"';
            ReferenceSepChar = '.';
        } // OutputMDXClass()
        #endregion Constructor

        /// <summary>
        /// Handling pre-processing of the RPN list.
        /// 
        /// See baseclass notes for framework for this method.
        /// </summary>
        ///
        /// <returns>
        /// Returns true if the list was modified.
        /// </returns>
        ///
        protected override Boolean PreProcessRPNList()
        {
            // The result of the MPC pass removal seeds the flag, so a removal is still reported
            // when the unsupported-operator check finds nothing.
            bool listModified = RemoveMPCConsolidationPassExpressions();

            // Unlike the Excel output, there is no _allowLogicModification check here. Any
            // unsupported operator always discards the expression.
            if ( ContainsUnsupportedOperators() )
            {
                // Clearing the list makes the whole expression produce no output rather than a
                // partially translated one.
                _rpnList.Clear(); // empty out the whole sorted array
                listModified = true;
            } // if 

            return listModified;
        } // PreProcessRPNList()


        /// <summary>
        /// Convert an operator and the elements on its operand stack into a 
        /// string suitable for inclusion in an MDX function.
        /// </summary>
        ///
        /// <param name="eo">
        ///     The operator ExpressionElement that will be used to generate 
        ///     the string.
        /// </param>
        /// <param name="mode">
        ///     Indicates how to handle the parameters of the expression.
        /// </param>
        ///
        /// <returns>
        ///     Returns the converted operator string.
        /// </returns>
        ///
        /// <remarks>
        /// The first value popped off the operator stack is the rhs parameter.
        /// eg. For the expression
        ///             "TOTAL_QTDMTH < PRIOR_QTDMTH"
        ///     TOTAL_QTDMTH is the lhs and PRIOR_QTDMTH is the rhs parameter.
        /// </remarks>
        /// 
        protected override String ConvertOperatorToString( ExpressionOperator eo, Expression.SubstitutionModes mode )
        {
            // Operands sit on _opStack as finished strings, and the first pop is always the
            // rightmost operand. Operators that take operands pop them here; the keyword-only
            // cases such as Children pop nothing. The returned fragment is what the caller treats
            // as this operator's result.
            StringBuilder str = new StringBuilder();
            String lhs = string.Empty;
            String rhs = string.Empty;
            String third = string.Empty;
            String[] args = null;

            switch ( eo.ID )
            {
                // Null consumes its parameters and yields an empty string. The And, Or, UnaryNot
                // and IfThenElse cases treat an empty operand as absent, so a Null branch simply
                // disappears from the output.
                case Expression.SupportedOperators.Null:
                    for ( int i = 0; i < eo.ParameterCount; i++ )
                    {
                        _opStack.Pop();
                    }
                    break;

                // Binary operators are written with spaces around eo.Label and wrapped in
                // parentheses, so MDX precedence never regroups them. For example, lhs "[A]", rhs
                // "[B]" and label "+" give "([A] + [B])". Nested operands keep their own
                // parentheses, because RemoveOuterParens is not applied here.
                case Expression.SupportedOperators.Plus: 
                case Expression.SupportedOperators.Minus: 
                case Expression.SupportedOperators.Multiply: 
                case Expression.SupportedOperators.Divide:
                case Expression.SupportedOperators.LessThan:
                case Expression.SupportedOperators.LessThanOrEqual:
                case Expression.SupportedOperators.GreaterThanOrEqual:
                case Expression.SupportedOperators.GreaterThan:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( "(" );
                    str.Append( lhs );
                    str.Append( " " );
                    str.Append( eo.Label );
                    str.Append( " " );
                    str.Append( rhs );
                    str.Append( ")" );
                    break;

                // Equal writes a literal " = " rather than eo.Label, so the output does not depend
                // on how the source spelled equality.
                case Expression.SupportedOperators.Equal:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( "(" );
                    str.Append( lhs );
                    str.Append( " = " );
                    str.Append( rhs );
                    str.Append( ")" );
                    break;

                // NotEqual is always written as MDX's "<>", whatever label the token carried.
                case Expression.SupportedOperators.NotEqual:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( "(" );
                    str.Append( lhs );
                    str.Append( " <> " );
                    str.Append( rhs );
                    str.Append( ")" );
                    break;

                // If one side is empty, only the other side is emitted, without an OR. For
                // example, lhs "" and rhs "([A] > 0)" give just "([A] > 0)". When both sides are
                // empty the first branch appends the empty rhs, so the result stays empty.
                case Expression.SupportedOperators.Or:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();

                    if ( lhs == string.Empty )
                    {
                        str.Append( rhs );
                    }
                    else if ( rhs == string.Empty )
                    {
                        str.Append( lhs );
                    }
                    else
                    {
                        str.Append( "(" );
                        str.Append( lhs );
                        str.Append( " OR " );
                        str.Append( rhs );
                        str.Append( ")" );
                    }
                    break;

                // And follows the same empty-operand rules as Or, joining two non-empty sides as
                // "(lhs AND rhs)".
                case Expression.SupportedOperators.And:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();

                    if ( lhs == string.Empty )
                    {
                        str.Append( rhs );
                    }
                    else if ( rhs == string.Empty )
                    {
                        str.Append( lhs );
                    }
                    else
                    {
                        str.Append( "(" );
                        str.Append( lhs );
                        str.Append( " AND " );
                        str.Append( rhs );
                        str.Append( ")" );
                    }
                    break;

                // The sign is prefixed directly, with no space or parentheses. For example, label
                // "-" and operand "[A]" give "-[A]".
                case Expression.SupportedOperators.UnaryMinus:
                    lhs = _opStack.Pop();
                    str.Append( eo.Label );
                    str.Append( lhs );
                    break;

                // An empty operand yields an empty result rather than a bare " NOT ", so a removed
                // condition stays removed.
                case Expression.SupportedOperators.UnaryNot:
                    lhs = _opStack.Pop();
                    if ( lhs != string.Empty )
                    {
                        str.Append( " NOT " );
                        str.Append( lhs );
                    }
                    break;

                // RefSeparator joins two parts with ReferenceSepChar. For example, "[Account]" and
                // "[Sales]" give "[Account].[Sales]", and "[Account].[Sales]" and "Children" give
                // "[Account].[Sales].Children".
                case Expression.SupportedOperators.RefSeparator:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( lhs );
                    str.Append( ReferenceSepChar );
                    str.Append( rhs );
                    break;
                // RangeSeparator emits an MDX range, e.g. "[Jan]" and "[Mar]" give "[Jan]:[Mar]".
                case Expression.SupportedOperators.RangeSeparator:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( lhs );
                    str.Append( ':' );
                    str.Append( rhs );
                    break;

                // String concatenation is written with '+' in MDX.
                case Expression.SupportedOperators.StringConcat:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( lhs );
                    str.Append( "+" );
                    str.Append( rhs );
                    break;

                // Operands are popped in reverse order: third (only when there are three), then
                // rhs, then lhs.
                case Expression.SupportedOperators.IfThenElse:
                    // if parameter count = 3, the first is the condition, 
                    // the second and the third are the true and false returns respectively.
                    // if param count = 2, it is a partial if, the first is the condition,
                    // and the second is the true return.  the false is the value of the prior calculation pass.
                    if ( eo.ParameterCount == 3 )
                    {
                        third = _opStack.Pop();
                    }
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    // An empty condition collapses the If. With two parameters the true branch is
                    // returned alone; with three, nothing is emitted at all.
                    if ( lhs == string.Empty )
                    {
                        if ( eo.ParameterCount != 3 )
                        {
                            str.Append( rhs );
                        }
                    }
                    else
                    {
                        // For example, condition "([A] > 0)", true branch "[B]" and false branch
                        // "[C]" give " Iif(([A] > 0),[B],[C])".
                        str.Append( " Iif(" );
                        str.Append( lhs );
                        str.Append( "," );
                        str.Append( rhs );
                        str.Append( "," );

                        if ( eo.ParameterCount == 3 )
                        {
                            str.Append( third );
                        }
                        else
                        {
                            // With no else part, the false branch is the current dimension's value
                            // from the previous calculation pass. For example, a _currentDimension
                            // of "Time" produces
                            // "CalculationPassValue([Time].CurrentMember.Datamember,-1,RELATIVE)".
                            third = "[" + _currentDimension + "]";
                            // In MemberReferences mode the bracketed dimension is passed to
                            // AddToSubstitutionParamList, and the string it returns is emitted in
                            // place of the literal name.
                            if ( mode == Expression.SubstitutionModes.MemberReferences )
                            {
                                third = AddToSubstitutionParamList( third );
                            }
                            str.Append( "CalculationPassValue(" );
                            str.Append( third );
                            str.Append( ".CurrentMember.Datamember,-1,RELATIVE)" );
                        }
                        str.Append( ")" );
                    }
                    break;

                // Arguments are stored back to front, so args[0] is the first parameter and the
                // original order is restored. For example, with ParameterCount 3, the pops c, b, a
                // fill args as [a, b, c] and the output is "Label(a,b,c)". Zero parameters give
                // "Label()".
                case Expression.SupportedOperators.UnknownFunction:
                    str.Append( eo.Label );
                    str.Append( '(' );
                    args = new string[eo.ParameterCount];
                    for ( int i = 0; i < eo.ParameterCount; i++ )
                    {
                        args[eo.ParameterCount - i - 1] = _opStack.Pop();
                    }
                    for ( int i = 0; i < eo.ParameterCount; i++ )
                    {
                        if ( i > 0 )
                        {
                            str.Append( ',' );
                        }
                        str.Append( args[i] );
                    }
                    str.Append( ")" );

                    break;

                // A Tuple uses the same reordering as UnknownFunction but wraps the members in
                // parentheses, e.g. "([Time].[Jan],[Account].[Sales])".
                case Expression.SupportedOperators.Tuple:
                    str.Append( '(' );
                    args = new string[eo.ParameterCount];
                    for ( int i = 0; i < eo.ParameterCount; i++ )
                    {
                        args[eo.ParameterCount - i - 1] = _opStack.Pop();
                    }
                    for ( int i = 0; i < eo.ParameterCount; i++ )
                    {
                        if ( i > 0 )
                        {
                            str.Append( ',' );
                        }
                        str.Append( args[i] );
                    }
                    str.Append( ")" );
                    break;

                // A Set uses the same reordering but wraps the members in braces, e.g.
                // "{[Jan],[Feb]}".
                case Expression.SupportedOperators.Set:
                    str.Append( '{' );
                    args = new string[eo.ParameterCount];
                    for ( int i = 0; i < eo.ParameterCount; i++ )
                    {
                        args[eo.ParameterCount - i - 1] = _opStack.Pop();
                    }
                    for ( int i = 0; i < eo.ParameterCount; i++ )
                    {
                        if ( i > 0 )
                        {
                            str.Append( ',' );
                        }
                        str.Append( args[i] );
                    }
                    str.Append( "}" );
                    break;

                // Emits MDX IsAncestor with lhs as the candidate ancestor and rhs as the member
                // tested.
                case Expression.SupportedOperators.IsAncestor:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( " IsAncestor(" );
                    str.Append( lhs );
                    str.Append( "," );
                    str.Append( rhs );
                    str.Append( ")" );
                    break;

                case Expression.SupportedOperators.IsLeaf:
                    lhs = _opStack.Pop();
                    str.Append( " IsLeaf(" );
                    str.Append( lhs );
                    str.Append( ")" );
                    break;

                // The keyword-only operators pop nothing and return just their MDX property name.
                // A following RefSeparator then attaches the name to the member string beneath it
                // on the stack.
                case Expression.SupportedOperators.Children:
                    str.Append( "Children" );
                    break;

                case Expression.SupportedOperators.Siblings:
                    str.Append( "Siblings" );
                    break;

                case Expression.SupportedOperators.Parent:
                    str.Append( "Parent" );
                    break;

                case Expression.SupportedOperators.Hierarchy:
                    str.Append( "Hierarchy" );
                    break;

                case Expression.SupportedOperators.CurrentMember:
                    str.Append( "CurrentMember" );
                    break;

                case Expression.SupportedOperators.DataMember:
                    str.Append( "DataMember" );
                    break;

                // Descendants takes one to three parameters, and the pops run from the last
                // parameter back to the first. An empty second argument still writes its comma, so
                // a three-parameter call with an empty middle gives " Descendants(x,,y)".
                case Expression.SupportedOperators.Descendants:
                    if ( eo.ParameterCount == 3 )
                    {
                        third = _opStack.Pop();
                    }
                    if ( eo.ParameterCount > 1 )
                    {
                        rhs = _opStack.Pop();
                    }
                    lhs = _opStack.Pop();
                    str.Append( " Descendants(" );
                    str.Append( lhs );
                    if ( eo.ParameterCount > 1 )
                    {
                        str.Append( "," );
                        if ( rhs != string.Empty )
                        {
                            str.Append( rhs );
                        }
                    }
                    if ( eo.ParameterCount == 3 )
                    {
                        str.Append( "," );
                        str.Append( third );
                    }
                    str.Append( ")" );
                    break;

                // Except takes two sets plus an optional third argument, which is popped first and
                // written last.
                case Expression.SupportedOperators.Except:
                    if ( eo.ParameterCount == 3 )
                    {
                        third = _opStack.Pop();
                    }
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( " Except(" );
                    str.Append( lhs );
                    str.Append( "," );
                    str.Append( rhs );
                    if ( eo.ParameterCount == 3 )
                    {
                        str.Append( "," );
                        str.Append( third );
                    }
                    str.Append( ")" );
                    break;

                case Expression.SupportedOperators.CrossJoin:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( " CrossJoin(" );
                    str.Append( lhs );
                    str.Append( "," );
                    str.Append( rhs );
                    str.Append( ")" );
                    break;

                // Is writes an MDX identity comparison, e.g. "[Time].CurrentMember is
                // [Time].[Jan]".
                case Expression.SupportedOperators.Is:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( lhs );
                    str.Append( " is " );
                    str.Append( rhs );
                    break;

                // Count has an optional second argument, which is popped first and written after
                // the set.
                case Expression.SupportedOperators.Count:
                    if ( eo.ParameterCount == 2 )
                    {
                        rhs = _opStack.Pop();
                    }
                    lhs = _opStack.Pop();
                    str.Append( " Count(" );
                    str.Append( lhs );
                    if ( eo.ParameterCount == 2 )
                    {
                        str.Append( "," );
                        str.Append( rhs );
                    }
                    str.Append( ")" );
                    break;

                // MemberIs takes one member reference and compares it with the current member of
                // that member's dimension. For example, "[Account].[Sales]" gives
                // "[Account].CurrentMember is [Account].[Sales]".
                case Expression.SupportedOperators.MemberIs:
                    lhs = _opStack.Pop();
                    rhs = GetDimFromReference( lhs );
                    str.Append( rhs );
                    str.Append( ".CurrentMember is " );
                    str.Append( lhs );
                    break;

                // The member is popped first and the lowercased kind keyword second. The keyword
                // selects which set is counted around the member.
                case Expression.SupportedOperators.CountOf:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop().ToLower();
                    str.Append( "Count(" );
                    switch ( lhs )
                    {
                        case "children":
                            str.Append( rhs );
                            str.Append( ".Children" );
                            break;

                        // Leaf children are the member's children filtered by IsLeaf on their
                        // dimension's current member. GetDimFromReference supplies that dimension.
                        case "leafchildren":
                            str.Append( "Filter(" );
                            str.Append( rhs );
                            str.Append( ".Children,IsLeaf(" );
                            third = GetDimFromReference( rhs );
                            str.Append( third );
                            str.Append( ".CurrentMember))" );
                            break;

                        // Both the descendants and leafdescendants forms pass the member, a
                        // numeric depth and an MDX flag to Descendants; the depth and flag differ
                        // between the two cases.
                        case "descendants":
                            str.Append( "Descendants(" );
                            str.Append( rhs );
                            str.Append( ",0,AFTER)" );
                            break;

                        case "leafdescendants":
                            str.Append( "Descendants(" );
                            str.Append( rhs );
                            str.Append( ",999999,LEAVES)" );
                            break;
                    }
                    str.Append( ")" );
                    break;

                // AncestorOf is true when the dimension's current member is an ancestor of the
                // referenced member. For example, "[Time].[Q1]" gives
                // "IsAncestor([Time].CurrentMember,[Time].[Q1])".
                case Expression.SupportedOperators.AncestorOf:
                    lhs = _opStack.Pop();
                    rhs = GetDimFromReference( lhs );
                    str.Append( "IsAncestor(" );
                    str.Append( rhs );
                    str.Append( ".CurrentMember," );
                    str.Append( lhs );
                    str.Append( ")" );
                    break;

                // DescendantOf swaps the IsAncestor arguments, so the test is whether the
                // referenced member is an ancestor of the current member.
                case Expression.SupportedOperators.DescendantOf:
                    lhs = _opStack.Pop();
                    rhs = GetDimFromReference( lhs );
                    str.Append( "IsAncestor(" );
                    str.Append( lhs );
                    str.Append( "," );
                    str.Append( rhs );
                    str.Append( ".CurrentMember)" );
                    break;

                // ChildOf tests whether the current member's parent is the referenced member.
                case Expression.SupportedOperators.ChildOf:
                    lhs = _opStack.Pop();
                    rhs = GetDimFromReference( lhs );
                    str.Append( "(" );
                    str.Append( rhs );
                    str.Append( ".CurrentMember.Parent IS " );
                    str.Append( lhs );
                    str.Append( ")" );
                    break;

                // ParentOf tests whether the referenced member's parent is the current member.
                case Expression.SupportedOperators.ParentOf:
                    lhs = _opStack.Pop();
                    rhs = GetDimFromReference( lhs );
                    str.Append( "(" );
                    str.Append( lhs );
                    str.Append( ".Parent IS " );
                    str.Append( rhs );
                    str.Append( ".CurrentMember)" );
                    break;

                // The "I" variants add an identity test joined with OR, so the referenced member
                // itself also matches. For example, "[Time].[Q1]" gives "(([Time].CurrentMember IS
                // [Time].[Q1]) OR IsAncestor([Time].[Q1],[Time].CurrentMember))".
                case Expression.SupportedOperators.IDescendantOf:
                    lhs = _opStack.Pop();
                    rhs = GetDimFromReference( lhs );
                    str.Append( "((" );
                    str.Append( rhs );
                    str.Append( ".CurrentMember" );
                    str.Append( " IS " );
                    str.Append( lhs );
                    str.Append( ") OR " );
                    str.Append( "IsAncestor(" );
                    str.Append( lhs );
                    str.Append( "," );
                    str.Append( rhs );
                    str.Append( ".CurrentMember))" );
                    break;

                case Expression.SupportedOperators.IChildOf:
                    lhs = _opStack.Pop();
                    rhs = GetDimFromReference( lhs );
                    str.Append( "((" );
                    str.Append( rhs );
                    str.Append( ".CurrentMember" );
                    str.Append( " IS " );
                    str.Append( lhs );
                    str.Append( ") OR (" );
                    str.Append( rhs );
                    str.Append( ".CurrentMember.Parent IS " );
                    str.Append( lhs );
                    str.Append( "))" );
                    break;

                case Expression.SupportedOperators.IParentOf:
                    lhs = _opStack.Pop();
                    rhs = GetDimFromReference( lhs );
                    str.Append( "((" );
                    str.Append( rhs );
                    str.Append( ".CurrentMember" );
                    str.Append( " IS " );
                    str.Append( lhs );
                    str.Append( ") OR (" );
                    str.Append( lhs );
                    str.Append( ".Parent IS " );
                    str.Append( rhs );
                    str.Append( ".CurrentMember))" );
                    break;

                // LeafChildOf matches a direct child of the referenced member only if that child
                // is also a leaf.
                case Expression.SupportedOperators.LeafChildOf:
                    lhs = _opStack.Pop();
                    rhs = GetDimFromReference( lhs );
                    str.Append( "((" );
                    str.Append( rhs );
                    str.Append( ".CurrentMember.Parent IS " );
                    str.Append( lhs );
                    str.Append( ") AND IsLeaf(" );
                    str.Append( rhs );
                    str.Append( ".CurrentMember))" );
                    break;

                // LeafDescendantOf matches any descendant of the referenced member only if it is
                // also a leaf.
                case Expression.SupportedOperators.LeafDescendantOf:
                    lhs = _opStack.Pop();
                    rhs = GetDimFromReference( lhs );
                    str.Append( "(IsAncestor(" );
                    str.Append( lhs );
                    str.Append( "," );
                    str.Append( rhs );
                    str.Append( ".CurrentMember)" );
                    str.Append( " AND IsLeaf(" );
                    str.Append( rhs );
                    str.Append( ".CurrentMember))" );
                    break;

                // Arguments are restored to source order, then joined with '+'. No '+' is added
                // before an argument that starts with '-', so its own sign acts as the operator.
                // For example, ["[A]", "-[B]", "[C]"] gives "([A]-[B]+[C])".
                case Expression.SupportedOperators.Sum:
                    args = new string[eo.ParameterCount];
                    for ( int i = 0; i < eo.ParameterCount; i++ )
                    {
                        args[eo.ParameterCount - i - 1] = _opStack.Pop();
                    }
                    str.Append( '(' );
                    for ( int i = 0; i < eo.ParameterCount; i++ )
                    {
                        if ( ( i > 0 ) && ( args[i][0] != '-' ) )
                        {
                            str.Append( '+' );
                        }
                        str.Append( args[i] );
                    }
                    str.Append( ')' );
                    break;
            } // switch

            return str.ToString();
        } // ConvertOperatorToString()


        /// <summary>
        /// Converts an ExpressionReferenceConstant into a string suitable for 
        /// an MDX function.
        /// </summary>
        ///
        /// <param name="eRefCons">
        ///     The ExpressionReferenceConstant to be converted to a string.
        /// </param>
        ///
        /// <returns>
        ///     Returns the converted string.
        /// </returns>
        ///
        /// <remarks>
        /// If the reference is a negative offset, convert it to a relative
        /// member reference.
        /// 
        /// Otherwise generate it as a quoted member reference.
        /// </remarks>
        /// 
        protected override String ConvertReferenceConstantToString( ExpressionReferenceConstant eRefCons )
        {
            // The reference's text value decides the form: a negative number becomes a relative
            // offset, and anything else becomes a quoted name.
            StringBuilder str = new StringBuilder();
            String refstr = eRefCons.Value.ToString();
            
            // A negative offset becomes a relative member reference. For example, "-1" gives
            // "CurrentMember.Lead(-1)".
            if ( IsNegativeNumber( refstr ) )
            {
                str.Append( "CurrentMember.Lead(" );
                str.Append( refstr );
                str.Append( ")" );
            }
            else
            {
                // Unique names get MDX's '&' key prefix, e.g. "&[123]". Plain names get brackets
                // only, and EscapeString handles any bracket characters inside the name.
                if (eRefCons.IsUniqueName)
                {
                    str.Append("&");
                }
                str.Append( OpenReferenceQuoteChar );
                str.Append( EscapeString( refstr, OpenReferenceQuoteChar, CloseReferenceQuoteChar ) );
                str.Append( CloseReferenceQuoteChar );
            }

            return str.ToString();
        } // ConvertReferenceConstantToString()


        /// <summary>
        /// Determines if the string contains only digits with 
        /// a leading '-' character.
        /// </summary>
        ///
        /// <param name="token">
        ///     The string to be inspected.
        /// </param>
        ///
        /// <returns>
        ///     Returns true if the string contains a leading '-' 
        ///     followed only by digits.
        /// </returns>
        ///
        protected Boolean IsNegativeNumber( String token )
        {
            // The first character must be '-' and every later character a digit (Char.IsDigit).
            // For example, "-12" passes; "12" fails at position 0 and "-1a" fails at position 2.
            for ( int c = 0; c < token.Length; ++c )
            {
                if ( ( ( c == 0 ) && ( token[c] != '-' ) ) ||
                    ( ( c > 0 ) && ( !Char.IsDigit( token[c] ) ) ) )
                {
                    return false;
                } // if
            } // for

            return true;
        } // IsNegativeNumber()



        /// <summary>
        /// Outer parens are left in place for MDX output.
        /// </summary>
        ///
        /// <param name="inString">
        ///     The string to be returned.
        /// </param>
        ///
        /// <returns>
        ///     Returns the string unchanged.
        /// </returns>
        /// 
        protected override String RemoveOuterParens( String inString )
        {
            // The input is returned as is, so MDX output keeps every parenthesis the operator
            // cases add.
            return inString;
        }

        /// <summary>
        /// Determines if the an MPC passcount constant is found in a string.
        /// </summary>
        ///
        /// <param name="dataString">
        ///     The String to be check for the presense of an MPC 
        ///     pass count constant.
        /// </param>
        ///
        /// <returns>
        ///     Returns true if the string contained an MPC pass count constant.
        /// </returns>
        ///
        protected Boolean ContainsMPCPassConstant( String dataString )
        {
            int constRpt;
            int constCons;
            int constXlt;

            // Matching is case-insensitive because the whole string is lowercased before
            // searching.
            dataString = dataString.ToLower();


            // Each keyword ("rpt", "cons", "xlt") counts only as a whole word bounded by the
            // string ends or by spaces. For example, "calc rpt" matches, while "rpts" does not,
            // because the character after the keyword is 's'.
            constRpt = dataString.IndexOf( "rpt" );
            if ( constRpt >= 0 )
            {
                if ( ( constRpt == 0 ) || dataString[constRpt - 1] == ' ' )
                {
                    if (( constRpt + 3 == dataString.Length ) || ( dataString[constRpt + 3] == ' ' ))
                    {
                        return true;
                    }
                }
            }

            // The same whole-word test applied to "cons", with an offset of 4 for its length.
            constCons = dataString.IndexOf( "cons" );
            if ( constCons >= 0 )
            {
                if ( ( constCons == 0 ) || ( dataString[constCons - 1] == ' ' ) )
                {
                    if ( ( constCons + 4 == dataString.Length ) || ( dataString[constCons + 4] == ' ' ) )
                    {
                        return true;
                    }
                }
            }

            // The same whole-word test applied to "xlt", with an offset of 3 for its length.
            constXlt = dataString.IndexOf( "xlt" );
            if ( constXlt >= 0 )
            {
                if ( ( constXlt == 0 ) || ( dataString[constXlt - 1] == ' ' ) )
                {
                    if ( ( constXlt + 3 == dataString.Length ) || ( dataString[constXlt + 3] == ' ' ) )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Parses a string to determine its dimension, removes the 
        /// final accessor and returns the qualified name of the dimension.
        /// </summary>
        ///
        /// <param name="dataString">
        ///     The String from which to extract the dimension.
        /// </param>
        ///
        /// <returns>
        ///     Returns the referenced dimenstion's qualified name, or null
        ///     if no dimension can be determined.
        /// </returns>
        ///
        protected String GetDimFromReference( String dataString )
        {
            // The last "]." marks where the final accessor begins, and everything up to and
            // including its ']' is the dimension part. For example, "[Account].[Sales]" finds "]."
            // at 8 and returns "[Account]"; "[A].[B].[C]" returns "[A].[B]".
            int index = dataString.LastIndexOf( "]." );

            if ( index < 0 )
            {
                //check if reference to parameter, do not break that.
                if ( dataString.Length < 3 || dataString[0] != '{' || dataString[dataString.Length - 1] != '}' )
                {
                    return null;
                }

                // The text between the braces is parsed as an index into _paramList. For example,
                // "{2}" reads entry 2. Non-numeric contents such as "{a}" make Convert.ToInt32
                // throw a FormatException.
                index = Convert.ToInt32( dataString.Substring( 1, dataString.Length - 2 ) );
                dataString = _paramList[index].ToString();

                index = dataString.LastIndexOf( "]." );

                if ( index < 0 )
                {
                    return null;
                }

                // A resolved parameter's dimension part goes back through
                // AddToSubstitutionParamList, so the output keeps using substitution references
                // instead of the literal name.
                return AddToSubstitutionParamList( dataString.Substring( 0, index + 1 ) );
            }
            else
            {
                // A direct reference returns its dimension prefix unchanged.
                return dataString.Substring( 0, index + 1 );
            }
        }
    }
}
