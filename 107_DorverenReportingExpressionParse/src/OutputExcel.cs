using System;
using System.Collections.Generic;
using System.Text;

namespace Dorveren.Reporting.ExpressionParser
{
    /// <summary>
    /// Allows for the conversion of a set of tokens from Financial Report 
    /// Designer expression syntax format to an Excel style string.
    /// </summary>
    ///
    public class OutputExcel : OutputBase
    {
        /// <summary>
        /// The output object constructor.
        /// Stores the arguments and registers the operators that Excel
        /// does not support.
        /// </summary>
        ///
        /// <param name="elementList">
        ///     The list of tokens in infix order.
        /// </param>
        /// 
        /// <param name="currentDimension">
        ///     The name of the dimension on which the axis is being generated.
        ///     Used to calculate relativity in MDX.
        /// </param>
        ///
        /// <param name="currentMember">
        ///     The member at which to evaluate the MDX function.
        /// </param>
        public OutputExcel( List<ExpressionElement> elementList, String currentDimension, String currentMember )
            : base( elementList, currentDimension, currentMember )
        {
            OpenReferenceQuoteChar = '[';
            CloseReferenceQuoteChar = ']';
            OpenStringQuoteChar = '"';
            CloseStringQuoteChar = '"';
            ReferenceSepChar = '.';

            //
            // UNSUPPORTED MDX functions added here to force them to be converted.
            //

            _unsupportedOperators.Add( Expression.SupportedOperators.AncestorOf, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.ChildOf, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.Children, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.Count, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.CountOf, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.CrossJoin, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.CurrentMember, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.DescendantOf, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.Descendants, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.Except, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.Hierarchy, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.HierarchyIs, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.IAncestorOf, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.IChildOf, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.IDescendantOf, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.IParentOf, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.IsAncestor, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.IsLeaf, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.LeafChildOf, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.LeafDescendantOf, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.MemberIs, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.Parent, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.ParentOf, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.PassCount, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.Set, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.Siblings, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.Tuple, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.Undefined, null );

            // The Alea* functions cannot be expressed in a spreadsheet formula and are treated the
            // same way.
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaChild, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDB, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDEChildname, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDEChildrenCount, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDECount, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDEFirst, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDEIndex, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDEIsChild, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDELevel, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDEName, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDENext, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDEParentName, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDEParentsCount, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDEPrev, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDESibling, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDEType, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDEWeight, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDimIx, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDimNm, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDimSz, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaDimTopLevel, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaGetAttr, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaIsNull, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaParent, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaTDimName, null );
            _unsupportedOperators.Add( Expression.SupportedOperators.AleaSTET, null );
        } // OutputExcelClass()


        /// <summary>
        /// Top-level method that converts the expression to a string of the 
        /// specified output language.
        /// </summary>
        ///
        /// <param name="mode">
        ///     Indicates how to handle the parameters of the expression.
        /// </param>
        ///
        /// <param name="paramList">
        ///     When the mode is set to return uniquenames in a list, this 
        ///     parameter references the list of member unique names.  If the
        ///     mode is not set to this value, then this value is null.
        /// </param>
        ///
        /// <param name="logicModified">
        ///     Indicates that the string was modified from the actual logic in
        ///     the report to support the output language.
        /// </param>
        ///
        /// <returns>
        ///     Returns the generated output string.
        /// </returns>
        ///
        public override String GenerateOutputString( Expression.SubstitutionModes mode, ref String[] paramList, out Boolean logicModified )
        {
            String outputString = base.GenerateOutputString( mode, ref paramList, out logicModified );

            // Empty or null output is returned unchanged, so a cleared expression does not turn
            // into a lone "=".
            if ( ( outputString != null ) && ( outputString != String.Empty ) )
            {
                outputString = "=" + outputString.Trim(); // excel needs leading '=' 
            }

            return outputString;
        } // GenerateOutputString()



        /// <summary>
        /// Determines if the expression contains one or more functions or 
        /// operators that are not supported in the current output language.
        /// </summary>
        ///
        /// <returns>
        ///     Returns true if unsupported operators are encountered.
        /// </returns>
        ///
        protected override Boolean ContainsUnsupportedOperators()
        {
            ExpressionElement e;

            for ( int i = 0; i < _rpnList.Count; ++i )
            {
                e = _rpnList[i];

                if ( e.Type == ExpressionElement.ElementTypes.Operator )
                {
                    ExpressionOperator eo = (ExpressionOperator)e;

                    // The replaced with a function reference MPC pass constant causes an 
                    // Unknown operator in excel which confuses our expression pattern matching
                    // give it a similar treatment as we will for MPC Passcount expressions.
                    if ( ( eo.ID == Expression.SupportedOperators.Unknown ) ||
                        ( eo.ID == Expression.SupportedOperators.UnknownFunction ) )
                    {
                        return true;
                    } // if
                } // if
            } // for

            return base.ContainsUnsupportedOperators();
        } // ContainsUnsupportedOperators()



        // 1. Remove MPC Consolidation Pass ExpressionElements
        // 2. Remove aleaDimTopLevel rules
        // 3. Remove MemberIs expressions.
        // 4. Convert tuples containing a single member into a single member.
        //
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
            // These steps run in a fixed order. Consolidation-pass, Alea modifier and MemberIs
            // removals go first, so their operators never reach the unsupported check. Tuple
            // flattening is not counted as a modification.
            bool listModified = RemoveMPCConsolidationPassExpressions();
            listModified |= RemoveAleaRuleModifiers();
            listModified |= RemoveMemberIsExpressions();
            ReplaceSingleMemberTuples();

            if ( ContainsUnsupportedOperators() )
            {
                // With logic modification allowed, the list is kept and unsupported operators
                // simply produce no text. Either way the result is reported as modified.
                if ( !_allowLogicModification )
                {
                    _rpnList.Clear(); // empty out the whole sorted array
                } // if
                listModified = true;
            } // if 

            return listModified;
        } // PreProcessRPNList()


        /// <summary>
        /// Converts an ExpressionReferenceConstant into a string suitable for 
        /// an Excel MDX function.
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
        protected override String ConvertReferenceConstantToString( ExpressionReferenceConstant eRefCons )
        {
            StringBuilder str = new StringBuilder();
            
            // Relative negative offsets get no special handling here; every reference is
            // bracket-quoted.
            if ( eRefCons.IsUniqueName )
            {
                str.Append( "&" );
            }
            str.Append( OpenReferenceQuoteChar );
            str.Append( EscapeString( eRefCons.Value.ToString(), OpenReferenceQuoteChar, CloseReferenceQuoteChar ) );
            str.Append( CloseReferenceQuoteChar );

            return str.ToString();
        }


        /// <summary>
        /// Convert an operator and the elements on its operand stack into a 
        /// string suitable for inclusion in an Excel function.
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
            StringBuilder str = new StringBuilder();
            String[] args = null;
            String lhs = string.Empty;
            String rhs = string.Empty;
            String third = string.Empty;


            switch ( eo.ID )
            {
                case Expression.SupportedOperators.Null:
                case Expression.SupportedOperators.IsNull:
                case Expression.SupportedOperators.IsNotNull:
                case Expression.SupportedOperators.IsTrue:
                    for ( int i = 0; i < eo.ParameterCount; i++ )
                    {
                        _opStack.Pop();
                    }
                    break;

                case Expression.SupportedOperators.Plus: 
                case Expression.SupportedOperators.Minus:
                    // Plus and Minus remove their operands' outer parentheses before wrapping the
                    // whole in one pair, so nested sums do not pile up redundant brackets.
                    // The right operand of a subtraction keeps its parentheses.
                    rhs = ( eo.ID == Expression.SupportedOperators.Minus ) ? _opStack.Pop() : RemoveOuterParens( _opStack.Pop() );
                    lhs = RemoveOuterParens( _opStack.Pop() );
                    str.Append( "(" );
                    str.Append( lhs );
                    str.Append( eo.Label );
                    str.Append( rhs );
                    str.Append( ")" );
                    break;

                case Expression.SupportedOperators.Multiply: 
                case Expression.SupportedOperators.Divide:
                case Expression.SupportedOperators.LessThan:
                case Expression.SupportedOperators.LessThanOrEqual:
                // NotEqual uses eo.Label here, unlike the MDX output, so the label must already be
                // valid spreadsheet syntax.
                case Expression.SupportedOperators.NotEqual:
                case Expression.SupportedOperators.GreaterThanOrEqual:
                case Expression.SupportedOperators.GreaterThan:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append("(");
                    str.Append(lhs);
                    str.Append(eo.Label);
                    str.Append(rhs);
                    str.Append(")");
                    break;

                case Expression.SupportedOperators.Equal:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( "(" );
                    str.Append( lhs );
                    str.Append( "=" );
                    str.Append( rhs );
                    str.Append( ")" );
                    break;

                case Expression.SupportedOperators.Or:
                    // AND and OR become spreadsheet functions, AND(a,b) and OR(a,b). The operands'
                    // own parentheses are removed because the function call already delimits them.
                    rhs = RemoveOuterParens( _opStack.Pop() );
                    lhs = RemoveOuterParens( _opStack.Pop() );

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
                        str.Append( " OR(" );
                        str.Append( lhs );
                        str.Append( "," );
                        str.Append( rhs );
                        str.Append( ")" );
                    }
                    break;

                case Expression.SupportedOperators.And:
                    rhs = RemoveOuterParens( _opStack.Pop() );
                    lhs = RemoveOuterParens( _opStack.Pop() );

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
                        str.Append( " AND(" );
                        str.Append( lhs );
                        str.Append( "," );
                        str.Append( rhs );
                        str.Append( ")" );
                    }
                    break;

                case Expression.SupportedOperators.UnaryMinus:
                    rhs = _opStack.Pop();
                    str.Append( eo.Label );
                    str.Append( rhs );
                    break;

                case Expression.SupportedOperators.UnaryNot:
                    rhs = RemoveOuterParens(_opStack.Pop());
                    if ( rhs != String.Empty )
                    {
                        str.Append(" NOT(");
                        str.Append(rhs);
                        str.Append(")");
                    }
                    break;

                case Expression.SupportedOperators.RefSeparator:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( lhs );
                    str.Append( ReferenceSepChar );
                    str.Append( rhs );
                    break;
                case Expression.SupportedOperators.RangeSeparator:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( lhs );
                    str.Append( ':' );
                    str.Append( rhs );
                    break;

                case Expression.SupportedOperators.StringConcat:
                    rhs = _opStack.Pop();
                    lhs = _opStack.Pop();
                    str.Append( lhs );
                    // The spreadsheet concatenates strings with '&'.
                    str.Append( "&" );
                    str.Append( rhs );
                    break;

                case Expression.SupportedOperators.IfThenElse:
                    // if parameter count = 3, the first is the condition, 
                    // the second and the third are the true and false returns respectively.
                    // if parameter count = 2, it is a partial if, the first is the condition,
                    // and the second is the true return.  the false is assumed to be MPT.
                    if ( eo.ParameterCount == 3 )
                    {
                        third = RemoveOuterParens( _opStack.Pop() );
                    }
                    rhs = RemoveOuterParens( _opStack.Pop() );
                    lhs = RemoveOuterParens( _opStack.Pop() );
                    if ( lhs == string.Empty )
                    {
                        if ( eo.ParameterCount != 3 )
                        {
                            str.Append( rhs );
                        }
                    }
                    else
                    {
                        str.Append( " if(" );
                        str.Append( lhs );
                        str.Append( "," );
                        str.Append( rhs );
                        str.Append( "," );

                        if ( eo.ParameterCount == 3 )
                        {
                            // Actual RDL defined else condition.
                            str.Append( third ); 
                        }
                        else
                        {
                            // MPT condition
                            str.Append( "0" );
                        }
                        str.Append( ")" );
                    }
                    break;

                case Expression.SupportedOperators.UnknownFunction:
                    // The leading space keeps the function name from running into the preceding
                    // text.
                    str.Append(' ');
                    str.Append(eo.Label);
                    str.Append('(');
                    args = new string[eo.ParameterCount];
                    for ( int i = 0; i < eo.ParameterCount; i++ )
                    {
                        args[eo.ParameterCount - i - 1] = _opStack.Pop();
                    }
                    for ( int i = 0; i < eo.ParameterCount; i++ )
                    {
                        if ( i > 0 )
                        {
                            str.Append(',');
                        }
                        str.Append( args[i] );
                    }
                    str.Append(")");

                    break;

                case Expression.SupportedOperators.Sum:
                    // Sum arguments are comma-separated inside SUM(), so negative terms need no
                    // special handling as they do in the MDX form.
                    str.Append(" SUM(");
                    args = new string[eo.ParameterCount];
                    for (int i = 0; i < eo.ParameterCount; i++)
                    {
                        args[eo.ParameterCount - i - 1] = _opStack.Pop();
                    }
                    for (int i = 0; i < eo.ParameterCount; i++)
                    {
                        if (i > 0)
                        {
                            str.Append(',');
                        }
                        str.Append(args[i]);
                    }
                    str.Append(")");
                    break;

                // These operators emit nothing and pop nothing; with a nonzero ParameterCount
                // their operands stay on the stack.
                case Expression.SupportedOperators.LeftParen:
                case Expression.SupportedOperators.RightParen:
                case Expression.SupportedOperators.Missing: // empty parens are for arguments that are not used.
                case Expression.SupportedOperators.ArgSeparator:
                case Expression.SupportedOperators.Assignment:
                case Expression.SupportedOperators.Unknown:
                    break;
            } // switch

            return str.ToString();
        }
    }
}
