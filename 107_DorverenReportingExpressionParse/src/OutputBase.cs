using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

namespace Dorveren.Reporting.ExpressionParser
{
    public class OutputBase
	{
        public OutputBase( List<ExpressionElement> elementList, string currentDimension, string currentMember)
        {
            this._rpnList = elementList;
            this._currentDimension = currentDimension;
            this._currentMember = currentMember;

            this.OpenReferenceQuoteChar = '[';
            this.CloseReferenceQuoteChar = ']';
            this.OpenStringQuoteChar = '"';
            this.CloseStringQuoteChar = '"';

            this.ReferenceSepChar = ':';

            this._opStack = new Stack<string>();
        }

        [System.CLSCompliant(false)]
        protected string _currentMember;
        [System.CLSCompliant(false)]
        protected string _currentDimension;
        [System.CLSCompliant(false)]
        protected List<ExpressionElement> _rpnList;
        [System.CLSCompliant(false)]
        protected Stack<string> _opStack;
        [System.CLSCompliant(false)]
        protected bool _allowLogicModification;
        [System.CLSCompliant(false)]
        protected ArrayList _paramList;

        /// <summary>
        /// Used for testing
        /// </summary>
        public bool AllowLogicModification
        {
            get { return _allowLogicModification; }
            set { _allowLogicModification = value; }
        }

        #region Character Quote Members

        protected char OpenStringQuoteChar; // commonly this is '"'
        protected char CloseStringQuoteChar;// commonly this is '"'
        protected char OpenReferenceQuoteChar; // commonly this is '[' or '<'
        protected char CloseReferenceQuoteChar;// commonly this is ']' or '>'
        protected char ReferenceSepChar;	// common this is ':'

        #endregion	//Character Quote Members

        #region Unsupported Operators

        [System.CLSCompliant(false)]
        protected Hashtable _unsupportedOperators = new Hashtable();

        #endregion	//Unsupported Operators
        #region Methods

        #region String & Value Conversion Methods

        /// <summary>
        /// Converts the RPN list to a string for testing
        /// </summary>
        /// <returns></returns>
        public string OutputRPNString()
        {
            StringBuilder retVal = new StringBuilder();
            for (int i = 0; i < _rpnList.Count; i++)
            {
                ExpressionElement elem = _rpnList[i];

                retVal.Append(this.ConvertElementToString(elem, Expression.SubstitutionModes.None));
                retVal.Append(" ");
            }
            return RemoveOuterParens(retVal.ToString());
        }

        /// <summary>
        /// Generates the output string without any substitution
        /// </summary>
        /// <returns></returns>
        public string GenerateOutputString()
        {
            string[] paramList = null;
            bool logicModified = false;
            return GenerateOutputString(Expression.SubstitutionModes.None, ref paramList, out logicModified);
        }

        public string GenerateOutputString(out bool logicModified)
        {
            string[] paramList = null;
            return GenerateOutputString(Expression.SubstitutionModes.None, ref paramList, out logicModified);
        }


        public virtual string GenerateOutputString(Expression.SubstitutionModes mode, ref string[] paramList)
        {
            bool logicModified = false;
            return GenerateOutputString(mode, ref paramList, out logicModified);
        }

        public virtual string GenerateOutputString(Expression.SubstitutionModes mode, ref string[] paramList, out bool logicModified)
        {
            logicModified = false;
            if (this._rpnList == null)
            {
                throw new ArgumentNullException("_rpnList");
            }
            // The pre-pass may empty the list; an empty list then yields an empty string rather
            // than a stack underflow.
            logicModified = PreProcessRPNList();
            if (this._rpnList.Count == 0)
            {
                return string.Empty;
            }

            List<ExpressionElement> localRPNList;
            localRPNList = this._rpnList;
            // Both pre-passes fold operators into constants before the walk, so one joined
            // reference or one concatenated string becomes a single placeholder rather than
            // several.
            if (mode == Expression.SubstitutionModes.MemberReferences)
            {
                localRPNList = EvaluateReferenceConstants();
            }
            else if (
                (mode == Expression.SubstitutionModes.VariablesAfterStringConcat) ||
                (mode == Expression.SubstitutionModes.ParametersAfterStringConcat)
                )
            {
                localRPNList = EvaluateStringConcatenations();
            }


            // _paramList stays null in None mode, and every substitution branch below would throw
            // on it, so those branches are only reached when a mode is set.
            _paramList = null;
            if (mode != Expression.SubstitutionModes.None)
            {
                _paramList = new ArrayList();
            }

            this._opStack.Clear();
            string outPart = string.Empty;

            for (int i = 0; i < localRPNList.Count; i++)
            {
                ExpressionElement elem = localRPNList[i];
                // handle the simple case first
                if (
                    (mode == Expression.SubstitutionModes.MemberReferences) &&
                    (elem.Type == ExpressionElement.ElementTypes.ReferenceConstant)
                    )
                {
                    outPart = AddToSubstitutionParamList(((ExpressionReferenceConstant)elem).Value);
                }
                else if (
                    (
                    (mode == Expression.SubstitutionModes.Variables) ||
                    (mode == Expression.SubstitutionModes.VariablesAfterStringConcat)
                    ) &&
                    (elem.Type == ExpressionElement.ElementTypes.Variable)
                    )

                {
                    outPart = AddToSubstitutionParamList(((ExpressionVariable)elem).Name);
                }
                else if (
                    (
                    (mode == Expression.SubstitutionModes.Parameters) ||
                    (mode == Expression.SubstitutionModes.ParametersAfterStringConcat)
                    ) &&
                    (elem.Type != ExpressionElement.ElementTypes.Operator)
                    )

                {
                    outPart = AddToSubstitutionParamList(elem.Value);
                }
                else
                {
                    outPart = ConvertElementToString(elem, mode);
                }
                this._opStack.Push(outPart);
            }

            // Every element pushes exactly one string and each operator pops its operands and
            // pushes its result, so after the loop the top of the stack holds the whole
            // expression. An empty list never gets here because of the early return above.
            outPart = RemoveOuterParens(this._opStack.Pop());
            outPart = TerminateExpression(outPart);

            // Placeholders can vanish when an operator drops an operand or yields an empty string,
            // so the list is compacted and the indices renumbered after the text is final.
            outPart = CleanupParameterList(outPart);

            if (mode != Expression.SubstitutionModes.None)
            {
                // paramList is only replaced when at least one parameter is left; otherwise the
                // caller's array is returned as it came in.
                if (this._paramList.Count > 0)
                {
                    paramList = new string[this._paramList.Count];
                    for (int i = 0; i < this._paramList.Count; i++)
                    {
                        paramList[i] = this._paramList[i].ToString();
                    }
                }
            }

            return outPart;
        }

        protected virtual bool PreProcessRPNList()
        {
            // One unsupported operator anywhere discards the whole expression rather than only
            // part of it, and the caller is told the logic changed.
            if (ContainsUnsupportedOperators())
            {
                _rpnList.Clear();
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method returns true if the current RPN list contains any
        /// operators that are unsupported.  Each specialized version of this class
        /// can define whatever set of operators that they wish to disallow by placing
        /// the disallowed operators into the _unsupportedOperators hash table.
        /// The presense of anu operator in the hash means that it is not allowed in the output string.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ContainsUnsupportedOperators()
        {
            for (int i = 0; i < this._rpnList.Count; i++)
            {
                ExpressionElement elem = _rpnList[i];
                if (elem.Type == ExpressionElement.ElementTypes.Operator)
                {
                    ExpressionOperator op = (ExpressionOperator)elem;
                    if (this._unsupportedOperators.Contains(op.ID) == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        protected virtual List<ExpressionElement> EvaluateReferenceConstants()
        {
            List<ExpressionElement> resultElements = new List<ExpressionElement>();
            for (int i = 0; i < this._rpnList.Count; i++)
            {
                ExpressionElement elem = _rpnList[i];
                if ((elem.Type == ExpressionElement.ElementTypes.Operator) && ((ExpressionOperator)elem).ID == Expression.SupportedOperators.RefSeparator)
                {
                    // RPN puts the dimension part two slots back and the member part on top; both
                    // must already be reference constants or the cast throws. A RefSeparator with
                    // fewer than two prior results throws on the index.
                    ExpressionReferenceConstant oldEvenBefore = (ExpressionReferenceConstant)resultElements[resultElements.Count - 2];
                    ExpressionReferenceConstant oldOdd = (ExpressionReferenceConstant)resultElements[resultElements.Count - 1];

                    string newValue = ConcatenateReferenceConstantParts(oldEvenBefore.Value.ToString(), oldOdd.Value.ToString());
                    // remove two items and append the newValue in a new element
                    resultElements.RemoveAt(resultElements.Count - 1);
                    resultElements.RemoveAt(resultElements.Count - 1);
                    ExpressionReferenceConstant newItem = new ExpressionReferenceConstant(newValue);
                    // The joined reference counts as a unique name if either part was one.
                    if (oldEvenBefore.IsUniqueName || oldOdd.IsUniqueName)
                    {
                        newItem.IsUniqueName = true;
                    }
                    resultElements.Add(newItem);
                }
                else if (elem.Type == ExpressionElement.ElementTypes.ReferenceConstant)
                {
                    ExpressionReferenceConstant refElem = (ExpressionReferenceConstant)elem;
                    // The reference constant is overwritten in place with its quoted form, so the
                    // shared element in _rpnList is changed too, and the parts joined later are
                    // already bracketed, as in [Dim]:[Mem].
                    refElem.Value = ConvertReferenceConstantToString(refElem);
                    resultElements.Add(refElem);
                }
                else
                {
                    resultElements.Add(elem);
                }
            }

            return resultElements;
        }

        protected virtual List<ExpressionElement> EvaluateStringConcatenations()
        {
            List<ExpressionElement> resultElements = new List<ExpressionElement>();
            for (int i = 0; i < this._rpnList.Count; i++)
            {
                ExpressionElement elem = _rpnList[i];
                if (
                    (elem.Type == ExpressionElement.ElementTypes.Operator) &&
                    (((ExpressionOperator)elem).ID == Expression.SupportedOperators.StringConcat)
                    )
                {
                    StringBuilder newValue = new StringBuilder();
                    // The two operands may be any element type; only their raw Value text is
                    // joined, so quoting and escaping are applied once, to the new string
                    // constant.
                    ExpressionElement oldEvenBefore = resultElements[resultElements.Count - 2];
                    ExpressionElement oldOdd = resultElements[resultElements.Count - 1];

                    newValue.Append(oldEvenBefore.Value.ToString());
                    newValue.Append(oldOdd.Value.ToString());

                    // remove two items and append the newValue in a new element
                    resultElements.RemoveAt(resultElements.Count - 1);
                    resultElements.RemoveAt(resultElements.Count - 1);
                    ExpressionStringConstant newItem = new ExpressionStringConstant(newValue.ToString());
                    resultElements.Add(newItem);
                }
                else
                {
                    resultElements.Add(elem);
                }
            }
            return resultElements;
        }

        protected virtual string ConvertElementToString(ExpressionElement ee, Expression.SubstitutionModes mode)
        {
            string retVal = null;

            switch (ee.Type)
            {
                case ExpressionElement.ElementTypes.NumericConstant:
                    // make sure we convert all numeric constants so that they are always
                    // in the US format but don't lose any precision.
                    ExpressionNumericConstant enConst = (ExpressionNumericConstant)ee;
                    // Formatting with en-US keeps '.' as the decimal mark whatever the thread
                    // culture; going through decimal keeps the digits of the stored value as long
                    // as it fits in a decimal.
                    decimal temp = Convert.ToDecimal(enConst.Value);
                    System.Globalization.CultureInfo defCul = new System.Globalization.CultureInfo("en-US");
                    retVal = temp.ToString(defCul.NumberFormat);
                    break;
                case ExpressionElement.ElementTypes.StringConstant:
                    retVal = ConvertStringConstantToString((ExpressionStringConstant)ee);
                    break;
                case ExpressionElement.ElementTypes.ReferenceConstant:
                    retVal = ConvertReferenceConstantToString((ExpressionReferenceConstant)ee);
                    break;
                case ExpressionElement.ElementTypes.Variable:
                    retVal = ConvertVariableToString((ExpressionVariable)ee);
                    break;
                case ExpressionElement.ElementTypes.Operator:
                    ExpressionOperator op = (ExpressionOperator)ee;
                    retVal = ConvertOperatorToString(op, mode);
                    break;
            }

            // A type without a case leaves retVal null, and ToString() then throws.
            return retVal.ToString();
        }

        protected virtual string ConvertOperatorToString(ExpressionOperator eo, Expression.SubstitutionModes mode)
        {
            string retVal = string.Empty;
            retVal = eo.Label;
            return retVal;
        }

        protected virtual string ConvertVariableToString(ExpressionVariable ev)
        {
            string retVal = string.Empty;
            retVal = ev.Name;
            return retVal;
        }

        protected virtual string ConvertReferenceConstantToString(ExpressionReferenceConstant eRefCons)
        {
            StringBuilder sb = new StringBuilder();

            if (eRefCons.IsUniqueName)
            {
                // Unique-name references are written with a "un" prefix in front of the opening
                // quote.
                sb.Append("un");
            }
            sb.Append(this.OpenReferenceQuoteChar);
            sb.Append(EscapeString(eRefCons.Value.ToString(), this.OpenReferenceQuoteChar, this.CloseReferenceQuoteChar));
            sb.Append(this.CloseReferenceQuoteChar);
            return sb.ToString();
        }

        protected virtual string ConcatenateReferenceConstantParts(string dimPart, string memPart)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(dimPart);
            sb.Append(ReferenceSepChar);
            sb.Append(memPart);
            return sb.ToString();
        }

        protected virtual string ConvertStringConstantToString(ExpressionStringConstant eStrCons)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.OpenStringQuoteChar);
            sb.Append(EscapeString(eStrCons.Value.ToString(), this.OpenStringQuoteChar, this.CloseStringQuoteChar));
            sb.Append(this.CloseStringQuoteChar);
            return sb.ToString();
        }

        protected string EscapeString(string inString, char openEscapeChar, char closeEscapeChar)
        {
            // Quote characters inside the text are escaped by doubling; when open and close are
            // the same character, doubling twice would quadruple them, so the second pass runs
            // only when they differ.
            string retVal = inString.Replace(openEscapeChar.ToString(), (openEscapeChar.ToString()) + (openEscapeChar.ToString()));
            if (openEscapeChar != closeEscapeChar)
            {
                retVal = retVal.Replace(closeEscapeChar.ToString(), (closeEscapeChar.ToString()) + (closeEscapeChar.ToString()));
            }
            return retVal;
        }

        #endregion	//String & Value Conversion Methods

        #region Post-Processing Methods

        /// <summary>
        /// Removes the parens on the ends of the string, if they are present
        /// </summary>
        /// <param name="inString"></param>
        /// <returns></returns>
        protected virtual string RemoveOuterParens(string inString)
        {
            // Only one pair is stripped and the two ends are not checked to match each other, so
            // "(a)+(b)" becomes "a)+(b".
            if ((inString.Length > 1) && (inString[0] == '(') && (inString[inString.Length - 1] == ')'))
            {
                return inString.Substring(1, inString.Length - 2);
            }
            return inString;
        }

        /// <summary>
        /// this is a helper function for OutputString() that can be
        /// overwritted for those cases where you have to add in
        /// extra terminating characters to the output string
        /// </summary>
        /// <param name="inString"></param>
        /// <returns></returns>
        protected virtual string TerminateExpression(string inString)
        {
            return inString;
        }

        /// <summary>
        /// Removes the unused paramters from the list and calculates their new index
        /// Example { {4}:ACTUAL} function evaluator can't handle the {4} so must be
        /// changed to {1} since there are only 2 entries in the array (0 and 1)
        /// </summary>
        /// <param name="inString"></param>
        /// <returns></returns>
        protected string CleanupParameterList(string inString)
        {
            if ((inString == null) || (inString == string.Empty) || this._paramList == null || this._paramList.Count == 0)
            {
                return inString;
            }
            int paramCount = this._paramList.Count;

            //First remove params that are not longer in the string being passed back
            int[] okparam = new int[paramCount];
            int decrementOffset = 0;
            for (int i = 0; i < paramCount; i++)
            {
                // A parameter counts as used only if its exact "{i}" placeholder is still in the
                // text.
                string idx = "{" + i.ToString() + "}";
                int found = inString.IndexOf(idx);
                if (found < 0)
                {
                    // The list shrinks as entries go, so the original index i is shifted down by
                    // the count already removed. With params 0..3 and only {0} and {3} in the
                    // text, i=1 removes at 1, then i=2 removes at 1 again.
                    this._paramList.RemoveAt(i - decrementOffset);
                    decrementOffset++;
                }
                // okparam[i] records how far slot i moves down; in that example okparam ends as
                // {0,1,2,2}, so {3} becomes {1}.
                okparam[i] = decrementOffset;
            }

            if (decrementOffset == 0)
            {
                // no params were removed
                return inString;
            }

            //Now that the params have been removed, the index needs to be recalulated into the new _paramList
            for (int i = 0; i < okparam.GetLength(0); i++)
            {
                if (okparam[i] != 0)
                {
                    // Renumbering runs in ascending order and each new index is never above the
                    // old one, so a rename can only target an index that was already handled. A
                    // string replace also rewrites every copy of the same placeholder.
                    inString = inString.Replace("{" + i.ToString() + "}", "{" + (i - okparam[i]).ToString() + "}");
                }
            }
            return inString;
        }

        /// <summary>
        /// Replaces the consolidation pass variables (xlt, cons and rpt) with null operators
        /// </summary>
        /// <returns></returns>
        protected bool RemoveMPCConsolidationPassExpressions()
        {
            bool logicWasModified = false;
            for (int i = 0; i < this._rpnList.Count; i++)
            {
                ExpressionElement elem = this._rpnList[i];
                if (elem.Type == ExpressionElement.ElementTypes.Variable)
                {
                    // The match ignores case.
                    string varName = ((ExpressionVariable)elem).Name.ToLower();
                    if ((varName == "xlt") || (varName == "cons") || (varName == "rpt"))
                    {
                        ExpressionOperator nullOp = new ExpressionOperator();
                        nullOp.ID = Expression.SupportedOperators.Null;
                        nullOp.ParameterCount = 0;
                        // The variable is swapped for a zero-parameter Null operator, so the list
                        // keeps the same length and positions.
                        this._rpnList[i] = nullOp;
                        logicWasModified = true;
                    }
                }
            }

            // When modification is not allowed, any change wipes the list so no partly rewritten
            // rule is written out.
            if (logicWasModified && this._allowLogicModification == false)
            {
                this._rpnList.Clear();
                logicWasModified = true;
            }
            return logicWasModified;
        }

        /// <summary>
        /// This function is useful during the rule scrubbing process to remove the effects of
        /// the AleaBaseOnly() and AleaConsolidatedOnly() operations from a set of Financial Aggregation Rules
        /// </summary>
        /// <returns></returns>
        protected bool RemoveAleaRuleModifiers()
        {
            bool logicWasModified = false;
            for (int i = 0; i < this._rpnList.Count; i++)
            {
                ExpressionElement elem = this._rpnList[i];
                if (elem.Type == ExpressionElement.ElementTypes.Operator)
                {
                    ExpressionOperator eOp = (ExpressionOperator)elem;
                    if ((eOp.ID == Expression.SupportedOperators.AleaBaseOnly) ||
                        (eOp.ID == Expression.SupportedOperators.AleaConsolidatedOnly)
                        )
                    {
                        this._rpnList.RemoveAt(i);
                        // Going back one step makes the element that slid into slot i get checked
                        // next.
                        i--;// back up so that we correctly look at the one after what was 
                        // just removed by using the same i value next time around the loop
                        logicWasModified = true;
                    }
                }
            }

            if (logicWasModified && this._allowLogicModification == false)
            {
                this._rpnList.Clear();
                logicWasModified = true;
            }
            return logicWasModified;
        }

        /// <summary>
        /// This function is useful during the rule scrubbing process to remove the effects of
        /// the "member is" and "is" operations from a set of Financial Aggregation Rules
        /// </summary>
        /// <returns></returns>
        protected bool RemoveMemberIsExpressions()
        {
            bool logicWasModified = false;
            for (int i = 0; i < this._rpnList.Count; i++)
            {
                ExpressionElement elem = this._rpnList[i];
                if (elem.Type == ExpressionElement.ElementTypes.Operator)
                {
                    ExpressionOperator eOp = (ExpressionOperator)elem;
                    if ((eOp.ID == Expression.SupportedOperators.MemberIs) ||
                        (eOp.ID == Expression.SupportedOperators.Is))
                    {
                        // The operator is relabelled Null in place, so its operands stay in the
                        // list.
                        eOp.ID = Expression.SupportedOperators.Null;
                        logicWasModified = true;
                    }
                }
            }

            if (logicWasModified && this._allowLogicModification == false)
            {
                this._rpnList.Clear();
                logicWasModified = true;
            }
            return logicWasModified;
        }

        protected bool ReplaceSingleMemberTuples()
        {
            bool logicWasModified = false;
            for (int i = 0; i < this._rpnList.Count; i++)
            {
                ExpressionElement elem = this._rpnList[i];
                if (elem.Type == ExpressionElement.ElementTypes.Operator)
                {
                    ExpressionOperator eOp = (ExpressionOperator)elem;
                    // Only one-parameter tuples are removed; their operand is left as the result.
                    if ((eOp.ID == Expression.SupportedOperators.Tuple) && (eOp.ParameterCount == 1))
                    {
                        this._rpnList.RemoveAt(i);
                        i--;// back up so that we correctly look at the one after what was 
                        // just removed by using the same i value next time around the loop
                        logicWasModified = true;
                    }
                }
            }

            return logicWasModified;
        }

        protected bool ConvertStandaloneRefSepsToTuples()
        {
            bool logicWasModified = false;
            for (int i = 0; i < this._rpnList.Count; i++)
            {
                ExpressionElement elem = this._rpnList[i];
                if (elem.Type == ExpressionElement.ElementTypes.Operator)
                {
                    ExpressionOperator refSepOp = (ExpressionOperator)elem;
                    if (
                        (refSepOp.ID == Expression.SupportedOperators.RefSeparator)
                        && (i == this._rpnList.Count - 1)//if it is the last item
                        )
                    {
                        //if _expressionRPNList ends with a RefSep then this means that we need to 
                        //  create a Tuple as the last operator
                        AddNewTuple(null, 0, refSepOp);
                        // The new tuple sits right after the current element, so i is moved on to
                        // skip it.
                        i++;
                    }
                    else if (
                        (refSepOp.ID != Expression.SupportedOperators.Tuple) &&
                        (refSepOp.ID != Expression.SupportedOperators.RefSeparator)
                        )
                    {
                        // any other operator (not a Tuple or a RefSep, just check each of its parameters
                        for (int j = 0; j < refSepOp.ParameterCount; j++)
                        {
                            ExpressionElement paramElem = refSepOp.GetParameterObject(j);
                            if (paramElem.Type == ExpressionElement.ElementTypes.Operator)
                            {
                                ExpressionOperator paramOp = (ExpressionOperator)paramElem;
                                if (paramOp.ID == Expression.SupportedOperators.RefSeparator)
                                {
                                    AddNewTuple(refSepOp, j, paramOp);
                                    // Each insert moves the following elements down, so i is moved
                                    // on; the new tuple lands right after the RefSeparator it
                                    // wraps.
                                    i++;
                                    logicWasModified = true;
                                }
                            }
                        }
                    }

                }
            }
            return logicWasModified;
        }

        protected void AddNewTuple(ExpressionOperator parentOperator, int paramIndex, ExpressionOperator refSepOperator)
        {
            // The position is read before the insert because Insert shifts every later element.
            int refIndex = this._rpnList.IndexOf(refSepOperator);// cache it before the insert because the first thing we can do now is the insert

            //1) create a new Tuple Operator with one param
            ExpressionOperator newOp = new ExpressionOperator();
            newOp.ID = Expression.SupportedOperators.Tuple;
            newOp.ParameterCount = 1;
            // 2) populate it with the RefSep Operator
            newOp.AddParameterObject(refSepOperator);
            // 3) insert it into the _rpnList after the RefSep Operator
            this._rpnList.Insert(refIndex + 1, newOp);

            // if we were given parentOp and paramIndex then 
            // 4) change the reference to use the new tuple
            if (parentOperator != null)
            {
                parentOperator.SetParameterObject(paramIndex, newOp);
            }
        }

        #region String Parameter Handling

        /// <summary>
        /// Adds the value - whatever it is to the list of replacement parameters and returns
        /// the string representation of the parameter that should go in the place of the value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string AddToSubstitutionParamList(object value)
        {
            // The placeholder index is the slot the value is about to take, so {n} always points
            // to _paramList[n].
            string retVal = "{" + this._paramList.Count.ToString() + "}";
            this._paramList.Add(value);
            return retVal;
        }

        #endregion	//String Parameter Handling

        #endregion	//Post-Processing Methods

        #endregion	//Methods
    }
}
