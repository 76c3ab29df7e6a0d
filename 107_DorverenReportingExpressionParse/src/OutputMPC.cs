/*
 * Turns an RPN element list into rule text that uses bracketed references, a ':' reference
 * separator and quoted strings. The base GenerateOutputString walks the list and pushes each
 * converted element onto _opStack. ConvertOperatorToString here pops an operator's operands from
 * that stack and returns the combined text, which the base loop pushes back, so the last item left
 * is the whole expression. The override of GenerateOutputString then adds an assignment to the
 * current member. In substitution modes, GetMemFromMPCPair reads and extends the _paramList that
 * the base method creates before its loop.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Dorveren.Reporting.ExpressionParser
{
    #region OutputMPC

    public class OutputMPC : OutputBase
    {
        public OutputMPC(List<ExpressionElement> elementList, string currentDimension, string currentMember) : base(elementList, currentDimension, currentMember)
        {
            // These equal the base constructor's defaults; changing them alters the quoting of
            // references and strings and the text that RefSeparator emits.
            this.OpenReferenceQuoteChar = '[';
            this.CloseReferenceQuoteChar = ']';
            this.OpenStringQuoteChar = '"';
            this.CloseStringQuoteChar = '"';

            this.ReferenceSepChar = ':';
        }

        /// <summary>
        /// Prefixes "[member] = " to the base result when _currentMember is set. For example, with
        /// member Sales and RPN "a b Plus", the base yields "a+b" because the outer parens are
        /// stripped, so the result is "[Sales] = a+b". Output starting with " if " is left alone
        /// because the IfThenElse case already assigns inside each branch. The Length &lt;= 3 test
        /// keeps Substring(0, 4) from throwing on short results.
        /// </summary>
        public override string GenerateOutputString(Expression.SubstitutionModes mode, ref string[] paramList, out bool logicModified)
        {
            string retVal = base.GenerateOutputString(mode, ref paramList, out logicModified);

            // prepend the assignment to the current member IFF it is defined AND the expression is not and IF statement
            if (
                ((_currentMember != null) && _currentMember != string.Empty) &&
                ((retVal.Length <= 3) || retVal.Substring(0, 4).CompareTo(" if ") != 0)
                )
            {
                // The brackets here are literal characters and do not come from
                // OpenReferenceQuoteChar.
                retVal = "[" + _currentMember + "] = " + retVal;
            }

            return retVal;
        }

        /// <summary>
        /// Skips the base check against _unsupportedOperators, so the RPN list is never cleared
        /// here and logicModified stays false from this step.
        /// </summary>
        protected override bool PreProcessRPNList()
        {
            return false;
        }

        /// <summary>
        /// Builds an operator's text from operands already pushed onto _opStack and returns it for
        /// the caller to push. Operands come off in reverse order: for "a b Minus", arg2 is "b" and
        /// arg1 is "a", giving "(a-b)". Each binary result is wrapped in parens so that nesting
        /// keeps its grouping.
        /// </summary>
        protected override string ConvertOperatorToString(ExpressionOperator eo, Expression.SubstitutionModes mode)
        {
            string retVal;
            retVal = string.Empty;
            StringBuilder sBuilder;

            sBuilder = new StringBuilder();
            string arg1 = string.Empty;
            string arg2 = string.Empty;
            string arg3 = string.Empty;

            switch (eo.ID)
            {
                case Expression.SupportedOperators.Plus:
                case Expression.SupportedOperators.Minus:
                case Expression.SupportedOperators.Multiply:
                case Expression.SupportedOperators.Divide:
                case Expression.SupportedOperators.LessThan:
                case Expression.SupportedOperators.LessThanOrEqual:
                case Expression.SupportedOperators.Equal:
                case Expression.SupportedOperators.NotEqual:
                case Expression.SupportedOperators.GreaterThanOrEqual:
                case Expression.SupportedOperators.GreaterThan:
                    {
                        // The right operand is on top of the stack, so it must be popped first.
                        arg2 = this._opStack.Pop();
                        arg1 = _opStack.Pop();
                        sBuilder.Append("(");
                        sBuilder.Append(arg1); sBuilder.Append(eo.Label); sBuilder.Append(arg2);
                        sBuilder.Append(")");
                        break;
                    }
                // Or and And write the words " or " and " and " instead of eo.Label.
                case Expression.SupportedOperators.Or:
                    arg2 = _opStack.Pop();
                    arg1 = _opStack.Pop();
                    sBuilder.Append("(");
                    sBuilder.Append(arg1); sBuilder.Append(" or "); sBuilder.Append(arg2);
                    sBuilder.Append(")");
                    break;

                case Expression.SupportedOperators.And:
                    arg2 = _opStack.Pop();
                    arg1 = _opStack.Pop();
                    sBuilder.Append("(");
                    sBuilder.Append(arg1); sBuilder.Append(" and "); sBuilder.Append(arg2);
                    sBuilder.Append(")");
                    break;

                // Unary minus adds no parens; its operand keeps any parens it already carries.
                case Expression.SupportedOperators.UnaryMinus:
                    arg1 = _opStack.Pop();
                    sBuilder.Append(eo.Label);
                    sBuilder.Append(arg1);
                    break;

                case Expression.SupportedOperators.UnaryNot:
                    arg1 = _opStack.Pop();
                    sBuilder.Append(" not ");
                    sBuilder.Append(arg1);
                    break;

                // Both operands are already bracketed by ConvertReferenceConstantToString, so
                // "[Acct]" and "[Cash]" join as "[Acct]:[Cash]".
                case Expression.SupportedOperators.RefSeparator:
                    arg2 = _opStack.Pop();
                    arg1 = _opStack.Pop();

                    sBuilder.Append(arg1);
                    sBuilder.Append(ReferenceSepChar);
                    sBuilder.Append(arg2);
                    break;

                // Fills args from the end so that args[0] holds the earliest pushed operand. Only
                // the first operand is reduced to its member part; the rest follow after " of ".
                // For example, "[Acct]:[Cash]" and "[Actual]" become "[Cash] of [Actual]".
                case Expression.SupportedOperators.Tuple:
                    string[] args = new string[eo.ParameterCount];
                    for (int index = 0; index < eo.ParameterCount; index++)
                    {
                        args[(eo.ParameterCount - 1) - index] = this._opStack.Pop();
                    }

                    for (int index = 0; index < eo.ParameterCount; index++)
                    {
                        if (index > 0)
                        {
                            sBuilder.Append(" of ");
                        }
                        else
                        {
                            // convert the variable to a "tuple"
                            args[index] = GetMemFromMPCPair(args[index]);
                        }
                        sBuilder.Append(args[index]);
                    }
                    break;

                // With two parameters there is no else branch, and only two values are popped.
                // Parens are stripped from the condition and from each branch. With member Sales,
                // "(a>b)", "1" and "2" give " if a>b then [Sales] = 1; else [Sales] = 2; endif".
                case Expression.SupportedOperators.IfThenElse:
                    if (eo.ParameterCount == 3)
                    {
                        arg3 = RemoveOuterParens(_opStack.Pop());
                    }
                    arg2 = RemoveOuterParens(_opStack.Pop());
                    arg1 = RemoveOuterParens(_opStack.Pop());

                    sBuilder.Append(" if ");
                    sBuilder.Append(arg1);
                    sBuilder.Append(" then ");
                    // prepend the assignment to the current member IFF it is defined AND this if expression is not
                    // an ElseIf expression
                    if (
                        ((_currentMember != null) && _currentMember != string.Empty) &&
                        ((arg2.Length <= 3) || (arg2.Substring(0, 4).CompareTo(" if ") != 0))
                        )
                    {
                        sBuilder.Append("[");
                        sBuilder.Append(this._currentMember);
                        sBuilder.Append("] = ");
                        sBuilder.Append(arg2);
                        sBuilder.Append(";");
                    }
                    else
                    {
                        sBuilder.Append(arg2);
                    }
                    if (eo.ParameterCount == 3)
                    {
                        sBuilder.Append(" else ");

                        // prepend the assignment to the current member IFF it is defined AND this if expression is not
                        // an ElseIf expression
                        if (
                            ((_currentMember != null) && _currentMember != string.Empty) &&
                            ((arg3.Length <= 3) || (arg3.Substring(0, 4).CompareTo(" if ") != 0))
                            )
                        {
                            sBuilder.Append("[");
                            sBuilder.Append(this._currentMember);
                            sBuilder.Append("] = ");
                            sBuilder.Append(arg3);
                            sBuilder.Append(";");
                        }
                        else
                        {
                            sBuilder.Append(arg3);
                        }
                    }

                    sBuilder.Append(" endif"); //no trailing space, we want ExpressionExt to know that this is a fin rules output
                    break;

                // Each of these takes one operand and renders as " Label(arg) ", padded with
                // spaces on both sides.
                case Expression.SupportedOperators.DescendantOf:
                case Expression.SupportedOperators.ChildOf:
                case Expression.SupportedOperators.ParentOf:
                case Expression.SupportedOperators.AncestorOf:
                case Expression.SupportedOperators.HierarchyIs:
                case Expression.SupportedOperators.MemberIs:
                case Expression.SupportedOperators.IDescendantOf:
                case Expression.SupportedOperators.IChildOf:
                case Expression.SupportedOperators.IParentOf:
                case Expression.SupportedOperators.IAncestorOf:
                case Expression.SupportedOperators.LeafChildOf:
                case Expression.SupportedOperators.LeafDescendantOf:
                    // single parameter functions that look like MemberIs([Account].[Level1].[Dimension Code], 43)
                    arg1 = _opStack.Pop();
                    sBuilder.Append(' ');
                    sBuilder.Append(eo.Label);
                    sBuilder.Append('(');
                    sBuilder.Append(arg1);
                    sBuilder.Append(") ");
                    break;
                // The first operand pushed becomes the first argument inside the parens.
                case Expression.SupportedOperators.CountOf:
                    // double parameter functions that look like CountOf([Account].[Level1].[Children], "Plan")
                    arg2 = _opStack.Pop();
                    arg1 = _opStack.Pop();
                    sBuilder.Append(' ');
                    sBuilder.Append(eo.Label);
                    sBuilder.Append('(');
                    sBuilder.Append(arg1);
                    sBuilder.Append(',');
                    sBuilder.Append(arg2);
                    sBuilder.Append(") ");
                    break;
                // Pops ParameterCount operands in the same way as Tuple and joins them with commas
                // under the operator's own label.
                case Expression.SupportedOperators.UnknownFunction:
                    sBuilder.Append(' ');
                    sBuilder.Append(eo.Label);
                    sBuilder.Append('(');

                    args = new string[eo.ParameterCount];
                    for (int index = 0; index < eo.ParameterCount; index++)
                    {
                        args[(eo.ParameterCount - 1) - index] = this._opStack.Pop();
                    }

                    for (int index = 0; index < eo.ParameterCount; index++)
                    {
                        if (index > 0)
                        {
                            sBuilder.Append(',');
                        }
                        sBuilder.Append(args[index]);
                    }

                    sBuilder.Append(")");
                    break;

                // No '+' is inserted before an argument that starts with '-', so "a" and "-b" give
                // "(a-b)" rather than "(a+-b)".
                case Expression.SupportedOperators.Sum:
                    // handle multiple parameters in a special case
                    args = new string[eo.ParameterCount];
                    for (int index = 0; index < eo.ParameterCount; index++)
                    {
                        args[(eo.ParameterCount - 1) - index] = this._opStack.Pop();
                    }

                    sBuilder.Append('(');
                    for (int index = 0; index < eo.ParameterCount; index++)
                    {
                        if ((index > 0) && (args[index][0] != '-'))
                        {
                            sBuilder.Append('+');
                        }
                        sBuilder.Append(args[index]);
                    }
                    sBuilder.Append(')');
                    break;

                // These, and any operator not listed, pop nothing and return an empty string,
                // which the base loop still pushes onto the stack.
                case Expression.SupportedOperators.LeftParen:
                case Expression.SupportedOperators.RightParen:
                case Expression.SupportedOperators.Null:
                case Expression.SupportedOperators.Missing:
                case Expression.SupportedOperators.ArgSeparator:
                case Expression.SupportedOperators.RangeSeparator:
                case Expression.SupportedOperators.StringConcat:
                case Expression.SupportedOperators.Assignment:
                case Expression.SupportedOperators.Unknown:
                case Expression.SupportedOperators.IsNull:
                case Expression.SupportedOperators.IsNotNull:
                case Expression.SupportedOperators.IsTrue:
                case Expression.SupportedOperators.PassCount:
                default:
                    break;
            }

            // return all that is left on the stack (which should
            // just be the result of this operator)
            retVal = sBuilder.ToString();
            return retVal;
        }

        /// <summary>
        /// Returns the text after the last "]:", which is the member part of a dimension:member
        /// pair. A "{n}" placeholder from substitution mode is resolved through _paramList, and the
        /// member part is added as a new parameter whose placeholder is returned. For example,
        /// "{2}" holding "[Acct]:[Cash]" adds "[Cash]" and returns "{3}" if three entries already
        /// exist. Once "{2}" no longer appears in the output, CleanupParameterList drops that entry
        /// and renumbers the rest. Null is returned when no pair is found, and StringBuilder
        /// appends nothing for it.
        /// </summary>
        protected string GetMemFromMPCPair(string dataString)
        {
            int iFind = dataString.LastIndexOf("]:");
            if (iFind < 0)
            {
                if ((dataString.Length < 3) || (dataString[0] != '{') || (dataString[dataString.Length - 1] != '}'))
                {
                    return null;
                }
                else
                {
                    // The text between the braces must parse as an index into _paramList.
                    iFind = Convert.ToInt32(dataString.Substring(1, dataString.Length - 2));
                    dataString = this._paramList[iFind].ToString();

                    iFind = dataString.LastIndexOf("]:");
                    if (iFind < 0)
                    {
                        return null;
                    }
                    else
                    {
                        return AddToSubstitutionParamList(dataString.Substring(iFind + 2));
                    }
                }
            }
            else
            {
                // The offset of 2 skips the "]" and ":" so that the returned member keeps its
                // opening bracket.
                return dataString.Substring(iFind + 2);
            }
        }
    }
    #endregion // OutputMPC
}
