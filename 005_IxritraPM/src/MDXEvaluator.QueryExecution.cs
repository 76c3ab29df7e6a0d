/*
 * Runs an MDX SELECT for the evaluator: each cell coordinate is decoded from the axis tuples, and
 * its value comes either from the data cache or from a calculated member's own evaluator. NON
 * EMPTY axes are then trimmed, and the result is serialized as an XML for Analysis cellset string.
 * The remaining helpers serve the expression evaluator: they turn strings into tuples, sets or
 * members through child evaluators, implement TopCount-style selection and set aggregation, and
 * register calculated members and place them into sets. Child evaluators receive the same
 * requester, cube name, slicer map, set caches, calculated-member dictionary and calculated-cell
 * stack, so a circular calculation is detected across nested evaluations. Parameters popped from
 * _evalStack come off in reverse order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Xml;

using Ixritra.PM.Database;

namespace Ixritra.PM
{
    /// <summary>
    /// A class that extends the base Evaluator class to evaluate OLAP queries
    /// </summary>
    public partial class MDXEvaluator : Ixritra.PM.Evaluator
    {
        #region MDX Query Execution Functionality
        /// <summary>
        /// Builds one MDXCell per combination of axis positions and fills each through the data
        /// cache, repeating while the cache still needs data. It then trims NON EMPTY axes and
        /// returns the cellset XML. With neither a populated axis nor a slicer, the XML is written
        /// with no cell values.
        /// </summary>
        private string ExecuteMDXSelect(string cubeName, MDXAxisCollection axisCollection)
        {
            string cellset = null;

            // look at axes
            bool haveSlicer = false;
            int numAxes = 0;
            int numCells = 1;
            for (int axis = 0; axis < axisCollection.Count; ++axis)
            {
                // A Position of -1 marks the slicer axis; it sets haveSlicer but never multiplies
                // numCells.
                if (axisCollection[axis].Position == -1)
                    haveSlicer = true;
                else
                {
                    // Skipping axes with no tuples keeps the product from collapsing to zero; axes
                    // of 3, 0 and 4 tuples give numAxes 2 and numCells 12.
                    if (axisCollection[axis].Set.Tuples.Count > 0)      // don't count empty axes
                    {
                        ++numAxes;
                        numCells *= axisCollection[axis].Set.Tuples.Count;
                    }
                }
            }

            // set up the list of expression elements that represent cell values
            List<ExpressionElement> cellValueList = new List<ExpressionElement>(numCells);

            // Cell values are fetched only when there is at least one populated axis or a slicer.
            // Otherwise cellValueList stays empty and only the axes are written.
            if (numAxes > 0 || haveSlicer)
            {
                // need to retrieve data

                // set up the list of cells to retrieve
                List<MDXCell> cells = new List<MDXCell>(numCells);
                // Unlike the counting loop above, every axis, the slicer included, goes into these
                // arrays, so slicer members are also set on every cell.
                int numAxesToProcess = axisCollection.Count;
                int[] tupleCounts = new int[numAxesToProcess];
                MDXTupleCollection[] tupleCollections = new MDXTupleCollection[numAxesToProcess];
                for (int i = 0; i < numAxesToProcess; ++i)
                {
                    // include members from all axes in tuple, including slicer
                    tupleCounts[i] = axisCollection[i].Set.Tuples.Count;
                    tupleCollections[i] = axisCollection[i].Set.Tuples;
                }

                // determine the dimensions and dim index map that correspond to this cube
                MDXDimensionCollection dimensions = _requester.GetDimensions(_cubeName);
                int[] dimIndexMap = _requester.GetDimensionIndexMap(_cubeName);
                int numDimensions = dimensions.Count;

                // create a map of each cell position to its location in space (array of cell values)
                // each cell has a default member set
                for (int cellindex = 0; cellindex < numCells; ++cellindex)
                {
                    MDXCell cell = new MDXCell(numDimensions, dimIndexMap);
                    // cellindex is decoded as a mixed-radix number with the first axis varying
                    // fastest. With axes of 3 and 2 tuples, cellindex 4 gives 4 % 3 = 1 on axis 0,
                    // then runner 1 gives 1 % 2 = 1 on axis 1. RemoveEmptyPositions decodes
                    // indices the same way, so both must keep this axis order.
                    int runner = cellindex;
                    for (int axis = 0; axis < numAxesToProcess; ++axis)
                    {
                        // Empty axes are skipped here exactly as in the count, so they add no
                        // radix; a slicer with one tuple always resolves to position 0 because
                        // runner % 1 is 0.
                        if (tupleCounts[axis] > 0)
                        {
                            int div = runner % tupleCounts[axis];
                            runner /= tupleCounts[axis];
                            List<MDXMember> members = tupleCollections[axis][div].Members;
                            foreach (MDXMember member in members)
                                cell.SetMember(member);
                        }
                    }
                    // The same cell objects are reused on every retrieval pass; GetCellValue fills
                    // missing dimensions directly on them.
                    cells.Add(cell);
                }

                // loop through cell retrieval until all data has been retrieved from the server
                do
                {
                    // Each pass rebuilds the whole list, so clearing keeps values from an earlier
                    // pass from being appended twice. The loop repeats until the cache no longer
                    // reports DataRequired after a pass.
                    cellValueList.Clear();
                    _dataCache.GetRequiredData(_cubeName);
                    for (int cellindex = 0; cellindex < numCells; ++cellindex)
                    {
                        MDXCell underlying = cells[cellindex];
                        ExpressionElement element = GetCellValue(underlying);
                        cellValueList.Add(element);
                    }
                } while (_dataCache.DataRequired);

                // Trimming replaces the Set of each NON EMPTY axis inside axisCollection, so
                // CreateCellsetXML writes the trimmed axes together with the matching shorter
                // value list.
                cellValueList = RemoveEmptyPositions(cellValueList, ref axisCollection);
            }

            // create the cellset xml that was requested
            cellset = CreateCellsetXML(axisCollection, cellValueList);

            return cellset;
        }

        /// <summary>
        /// Drops positions on NON EMPTY axes whose cells are all null, and removes the cells lying
        /// on those positions. Cell indices are decoded in the same first-axis-fastest order used
        /// by ExecuteMDXSelect. Axis sets are replaced in place; the returned list is either the
        /// input list itself or a new one.
        /// </summary>
        private List<ExpressionElement> RemoveEmptyPositions(List<ExpressionElement> cellValueList,
            ref MDXAxisCollection axisCollection)
        {
            bool needCleanup = false;
            int numAxes = axisCollection.Count;
            int[] axisCounts = new int[numAxes];
            bool[] nonEmptyAxis = new bool[numAxes];
            bool[][] memberSurvived = new bool[numAxes][];
            for (int i = 0; i < numAxes; ++i)
            {
                axisCounts[i] = axisCollection[i].Set.Tuples.Count;
                memberSurvived[i] = new bool[axisCounts[i]];//if "new" is not specified because of the [][]. memberSurvived[i] element wasn't initialised
                if (axisCollection[i].NonEmpty)
                {
                    nonEmptyAxis[i] = true;
                    needCleanup = true;
                }
            }

            // quick exit, no need to move memory or copy arrays
            if (needCleanup == false)
                return cellValueList;

            // determine the members that survive
            int numCells = cellValueList.Count;
            // A position survives when at least one non-null cell lies on it. For example, with
            // two axes of 2 tuples and values [v, null, null, null], only position 0 of each axis
            // survives.
            for (int cellIndex = 0; cellIndex < numCells; ++cellIndex)
            {
                ExpressionElement cellValue = cellValueList[cellIndex];
                if (cellValue.Value != null)
                {
                    int div = cellIndex;
                    for (int axisIndex = 0; axisIndex < numAxes; ++axisIndex)
                    {
                        if (axisCounts[axisIndex] > 0)
                        {
                            int mod = div % axisCounts[axisIndex];
                            div /= axisCounts[axisIndex];
                            memberSurvived[axisIndex][mod] = true;
                        }
                    }
                }
            }

            // clean up axes
            bool needCellCleanup = false;
            // Only axes flagged NonEmpty are rebuilt; other axes keep every tuple even if all
            // their cells are null.
            for (int axisIndex = 0; axisIndex < numAxes; ++axisIndex)
            {
                if (nonEmptyAxis[axisIndex])
                {
                    List<MDXTuple> newTuples = new List<MDXTuple>();
                    for (int positionIndex = 0; positionIndex < axisCounts[axisIndex]; positionIndex++)
                    {
                        if (memberSurvived[axisIndex][positionIndex])
                            newTuples.Add(axisCollection[axisIndex].Set.Tuples[positionIndex]);
                        else
                            needCellCleanup = true;
                    }
                    MDXSet newSet = null;
                    // An axis whose positions all drop gets an empty MDXSet rather than null.
                    if (newTuples.Count > 0)
                        newSet = new MDXSet(newTuples);
                    else
                        newSet = new MDXSet();
                    axisCollection[axisIndex].Set = newSet;
                }
            }

            // quick exit, no need to move memory or copy arrays
            if (needCellCleanup == false)
                return cellValueList;

            // clean up cell values
            List<ExpressionElement> newCellValueList = new List<ExpressionElement>(cellValueList.Capacity);
            // Non-null cells are always kept, since every position they lie on survived. A null
            // cell is kept only if none of its positions on a NON EMPTY axis was dropped.
            // Continuing the example, cells 1, 2 and 3 each touch a dropped position, so the
            // result is [v].
            for (int cellIndex = 0; cellIndex < numCells; ++cellIndex)
            {
                ExpressionElement cellValue = cellValueList[cellIndex];
                if (cellValue.Value != null)
                    newCellValueList.Add(cellValue);
                else
                {
                    // find which cells are dirty
                    int div = cellIndex;
                    bool newCell = true;
                    for (int axisIndex = 0; axisIndex < numAxes; ++axisIndex)
                    {
                        if (axisCounts[axisIndex] > 0)
                        {
                            int mod = div % axisCounts[axisIndex];
                            div /= axisCounts[axisIndex];
                            if (nonEmptyAxis[axisIndex] && memberSurvived[axisIndex][mod] == false)
                                newCell = false;
                        }
                    }
                    if (newCell)
                        newCellValueList.Add(cellValue);
                }
            }

            return newCellValueList;
        }

        /// <summary>
        /// Appends the hierarchy of each member of firstTuple to hierarchies in member order. Each
        /// member's details are retrieved first so its ParentLevel can be read. Null arguments
        /// throw ArgumentNullException.
        /// </summary>
        private void FillHierarchyFromTuple(MDXHierarchyCollection hierarchies, MDXTuple firstTuple)
        {
            if (hierarchies == null)
                throw new ArgumentNullException("hierarchies");

            if (firstTuple == null)
                throw new ArgumentNullException("firstTuple");

            for (int memberIndex = 0; memberIndex < firstTuple.Members.Count; ++memberIndex)
            {
                RetrieveMemberInfo(firstTuple.Members[memberIndex]);
                hierarchies.Add(firstTuple.Members[memberIndex].ParentLevel.ParentHierarchy);
            }
        }
        #endregion

        #region Utility Functions
        /// <summary>
        /// Remove the leading [ and the last character of tokens that start with [.
        /// </summary>
        protected string StripReferenceQuotes(string token)
        {
            string tempToken = token;

            // Only the first character is checked and the last one is removed whatever it is. So
            // "[Time]" becomes "Time" and "[]" becomes an empty string, while null, one-character
            // and unbracketed tokens come back unchanged.
            if (token != null && token.Length > 1 &&
                token[0] == '[')
            {
                tempToken = (token.Substring(1, token.Length - 2));
            }

            return tempToken;
        }

        /// <summary>
        /// Wrap tokens with [ at the beginning and ] at the end unless they already start with [.
        /// </summary>
        protected static string AddReferenceQuotes(string token)
        {
            string tempToken = token;
            // Null and empty tokens are returned as they are; "Time" becomes "[Time]" and "[Time]"
            // stays the same.
            if (!string.IsNullOrEmpty(token) && token[0] != '[')
            {
                tempToken = "[" + token + "]";
            }

            return tempToken;
        }

        /// <summary>
        /// Pops the operand of a dot operator and pushes a zero-parameter Null operator in its
        /// place, which closes any tuple being assembled on the stack; the popped operand is
        /// returned.
        /// </summary>
        private object SetupForDotSomethingOperators()
        {
            // will always be a member, but can be a tuple or member
            object evalObject = _evalStack.Pop();

            // need to inject an empty operator to force closure of tuple
            ExpressionOperator eo = new ExpressionOperator();
            eo.ID = Expression.SupportedOperators.Null;
            eo.ParameterCount = 0;
            _evalStack.Push(eo);

            return evalObject;
        }

        /// <summary>
        /// Parses tupleString as MDX and evaluates it in a child evaluator that shares this
        /// evaluator's state. The result is returned as a tuple or, when returnAsSet is true, as a
        /// set. Null or empty input throws ArgumentNullException.
        /// </summary>
        private object CreateTupleOrSetFromString(string tupleString,
            bool constrained, bool returnAsSet)
        {
            // sanity checks
            if (string.IsNullOrEmpty(tupleString))
                throw new ArgumentNullException("tupleString");

            Expression tempEx = new Expression();
            tempEx.LoadExpression(tupleString, Expression.SyntaxTypes.MDX);
            List<ExpressionElement> expressionElements = tempEx.GetExpressionElements();
            // When constrained, the string may hold only reference constants joined by the
            // reference-separator and tuple operators; any other element throws ArgumentException
            // before anything is evaluated.
            if (constrained)
            {
                for (int elementIndex = 0; elementIndex < expressionElements.Count; ++elementIndex)
                {
                    object element = expressionElements[elementIndex];
                    if (!(element is ExpressionReferenceConstant) &&
                        (!(element is ExpressionOperator) ||
                        ((((element as ExpressionOperator).ID != Expression.SupportedOperators.RefSeparator)) &&
                        (((element as ExpressionOperator).ID != Expression.SupportedOperators.Tuple)))))
                    {
                        throw new ArgumentException("The restrictions imposed by the CONSTRAINED flag in the" +
                            " CreateTupleFromString function were violated.", "tupleString");
                    }
                }
            }

            MDXEvaluator eval = new MDXEvaluator(expressionElements, _requester, _cubeName,
                _slicerMap, _setRPNLists, _setEvalResults, _calculatedMembers);
            eval.MemberNameType = _memberNameType;
            // Sharing the calculated-cell stack lets GetCellValue detect a circular reference that
            // runs through this nested evaluation. The current-member context starts fresh, built
            // from no tuple.
            eval.CalculatedCellStack = _calculatedCellStack;
            eval.UpdateCurrentMemberContext(GetNewCurrentMemberContext(null));
            object evalObject = eval.BlockEvaluate(_dataCache);

            // A single member, or a null result, is wrapped into a one-member tuple so the checks
            // below treat both shapes alike.
            if (evalObject == null || evalObject is MDXMember)
            {
                MDXTuple tempTuple = new MDXTuple();
                tempTuple.Members.Add(evalObject as MDXMember);
                evalObject = tempTuple;
            }

            if (returnAsSet == false)
            {
                if (evalObject is MDXTuple == false)
                {
                    throw new ArgumentException("The string did not evaluate to a tuple.", "tupleString");
                }
                return (evalObject as MDXTuple);
            }

            // A tuple becomes a one-tuple set whose hierarchies follow its members in order.
            if (evalObject is MDXTuple)
            {
                MDXTuple tempTuple = evalObject as MDXTuple;
                MDXSet tempSet = new MDXSet();
                tempSet.Tuples.Add(tempTuple);
                foreach (MDXMember member in tempTuple.Members)
                {
                    tempSet.Hierarchies.Add(member.ParentLevel.ParentHierarchy);
                }
                evalObject = tempSet;
            }

            if (evalObject is MDXSet == false)
            {
                throw new ArgumentException("The string did not evaluate to a set.", "tupleString");
            }

            return (evalObject as MDXSet);
        }

        /// <summary>
        /// Resolves a string constant to a member. Unconstrained strings are parsed and evaluated
        /// as full MDX in a child evaluator; constrained ones are taken as a single reference.
        /// Anything that does not yield an MDXMember throws ArgumentException.
        /// </summary>
        private MDXMember CreateMemberFromString(ExpressionStringConstant stringConstant,
            bool constrained)
        {
            string dummyString = stringConstant.Value.ToString();
            object obj = stringConstant;

            if (constrained == false)
            {
                Expression tempEx = new Expression();
                tempEx.LoadExpression(dummyString, Expression.SyntaxTypes.MDX);
                List<ExpressionElement> expressionElements = tempEx.GetExpressionElements();
                MDXEvaluator eval = new MDXEvaluator(expressionElements, _requester, _cubeName,
                    _slicerMap, _setRPNLists, _setEvalResults, _calculatedMembers);
                eval.MemberNameType = _memberNameType;
                eval.CalculatedCellStack = _calculatedCellStack;
                eval.UpdateCurrentMemberContext(GetNewCurrentMemberContext(null));
                obj = eval.BlockEvaluate(_dataCache);
            }
            else
            {
                ExpressionReferenceConstant refConst = new ExpressionReferenceConstant(
                    stringConstant.Value.ToString());

                // The constrained path resolves the text directly as one reference, with no
                // parsing or evaluation of an expression.
                obj = EvaluateReferenceConstant(refConst);
            }

            MDXMember member = obj as MDXMember;

            if (member == null)
                throw new ArgumentException("The string " + stringConstant.Value + 
                    " does not resolve to a member");
            
            return member;
        }

        /// <summary>
        /// Selects tuples from a set ordered by OrderSet until a target is met. The target is a
        /// number of tuples for Count, a running sum of tuple values for Sum, or a share of the set
        /// total for Percent. top selects the BDESC ordering, otherwise BASC is used.
        /// </summary>
        private MDXSet DoTopCount(ExpressionOperator eo, bool top, MDXEvaluator.CountType type)
        {
            // before any steps, make sure the proper number of parameters exist
            if (eo.ParameterCount < 2 || eo.ParameterCount > 3)
                throw new ArgumentException("TopCount requires two or three parameters.");

            // get the parameters
            MDXEvaluator subEval = null;
            // Parameters come off the stack in reverse: the optional sub-expression used to value
            // each tuple first, then the count, then the set.
            if (eo.ParameterCount == 3)
            {
                object obj = _evalStack.Pop();
                subEval = obj as MDXEvaluator;
                if (subEval == null)
                    throw new ArgumentException("Third parameter to TopCount expected an MDX sub-expression.");
            }

            object obj2 = _evalStack.Pop();
            ExpressionNumericConstant count = obj2 as ExpressionNumericConstant;
            if (count == null)
                throw new ArgumentException("The second parameter to TopCount must be a number.");
            // A fractional count is kept. With Count and 2.5, the running total goes 1, 2, 3
            // before reaching the target, so three tuples are returned.
            decimal countValue = Convert.ToDecimal(count.Value);

            object obj3 = _evalStack.Pop();
            MDXSet set = obj3 as MDXSet;
            if (set == null)
                throw new ArgumentException("The first parameter to TopCount must be a set.");

            MDXSet retVal = new MDXSet();
            // The result starts with the input set's hierarchies, so an empty selection still
            // carries them.
            for (int hierarchyIndex = 0; hierarchyIndex < set.Hierarchies.Count; ++hierarchyIndex)
                retVal.Hierarchies.Add(set.Hierarchies[hierarchyIndex]);

            // order set by tuple aggregation
            decimal? total = new decimal?(0);
            MDXEvaluator.SortType sort = MDXEvaluator.SortType.BASC;
            if (top)
                sort = MDXEvaluator.SortType.BDESC;
            // OrderSet groups tuples under their aggregated value and reports the sum over the set
            // in total; tuples with equal values share one key.
            SortedDictionary<decimal, List<MDXTuple>> orderedSet = OrderSet(set, subEval, sort,
                MDXEvaluator.AggregationType.Sum, out total);

            // number of tuples matching query
            decimal returnNumber = countValue;
            // For Percent the target becomes a value: with a total of 200 and a count of 25, the
            // loop stops once the selected values reach 50.
            if (type == MDXEvaluator.CountType.Percent)
                returnNumber = (total ?? 0) * (countValue / 100);

            // process by retrieving tuples and copying
            decimal runningTotal = 0;
            IEnumerator<KeyValuePair<decimal, List<MDXTuple>>> collectionEnumerator = orderedSet.GetEnumerator();
            // The target is checked before each tuple is added, so the tuple that crosses it is
            // included. With Sum, values visited as 50, 30, 20 and a target of 60, the first two
            // are returned for a running total of 80.
            while ((runningTotal < returnNumber) && collectionEnumerator.MoveNext())
            {
                decimal thisTotal = collectionEnumerator.Current.Key;
                List<MDXTuple> tuples = orderedSet[thisTotal];
                for (int dupeCnt = 0; (dupeCnt < tuples.Count) &&
                    (runningTotal < returnNumber); ++dupeCnt)
                {
                    retVal.Tuples.Add(tuples[dupeCnt].Copy());
                    if (type == MDXEvaluator.CountType.Count)
                        ++runningTotal;
                    else
                    {
                        runningTotal += thisTotal;
                        // When the set total is zero, setting runningTotal above returnNumber
                        // stops both loops after the current tuple.
                        if ((total ?? 0) == 0)
                        {
                            if (type == MDXEvaluator.CountType.Percent ||
                                (type == MDXEvaluator.CountType.Sum && returnNumber == 0))
                                runningTotal = returnNumber + 1;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Pops an optional sub-expression and a set, and has OrderSet compute the requested
        /// aggregate without sorting. The aggregate is returned as a numeric constant; a null
        /// aggregate yields a constant whose Value is null.
        /// </summary>
        private ExpressionNumericConstant DoAggregation(ExpressionOperator eo, MDXEvaluator.AggregationType type)
        {
            // before any steps, make sure the proper number of parameters exist
            if (eo.ParameterCount < 1 || eo.ParameterCount > 2)
                throw new ArgumentException(string.Format("{0} requires one or two parameters.",
                    Enum.GetName(typeof(MDXEvaluator.AggregationType), type)));

            // get the parameters
            MDXEvaluator subEval = null;
            object obj;
            if (eo.ParameterCount == 2)
            {
                obj = _evalStack.Pop();
                if ((obj is MDXEvaluator) == false)
                    throw new ArgumentException(string.Format("Second parameter to {0}" +
                        " must be a sub-expression.", Enum.GetName(typeof(MDXEvaluator.AggregationType), type)));
                subEval = obj as MDXEvaluator;
            }

            obj = _evalStack.Pop();
            MDXSet set = obj as MDXSet;
            if (set == null)
                throw new ArgumentException(String.Format("The first parameter to {0} must be a set.",
                    Enum.GetName(typeof(MDXEvaluator.AggregationType), type)));

            // order set, calc aggregates, etc
            decimal? total = new decimal?(0);
            SortedDictionary<decimal, List<MDXTuple>> orderedSet = OrderSet(set, subEval,
                MDXEvaluator.SortType.None, type, out total);

            // format return
            ExpressionNumericConstant retVal = new ExpressionNumericConstant();
            if (total == null)
                retVal.Value = null;
            else
                retVal.Value = total.Value;

            return retVal;
        }

        /// <summary>
        /// Builds a cell with the tuple's members set and resolves it through the MDXCell overload.
        /// A null tuple yields a cell with no members, so every dimension falls back to its current
        /// member.
        /// </summary>
        private ExpressionElement GetCellValue(MDXTuple valueTuple)
        {
            // get the number of dimensions in this context
            MDXDimensionCollection dimensions = _requester.GetDimensions(_cubeName);
            int[] dimIndexMap = _requester.GetDimensionIndexMap(_cubeName);
            int dimCount = dimensions.Count;
            MDXCell cell = new MDXCell(dimCount, dimIndexMap);
            // add the member injection
            if (valueTuple != null)
            {
                List<MDXMember> members = valueTuple.Members;
                for (int memberIndex = 0, memberCount = members.Count; memberIndex < memberCount; ++memberIndex)
                {
                    MDXMember member = members[memberIndex];
                    cell.SetMember(member);
                }
            }

            ExpressionElement retVal = GetCellValue(cell);

            return retVal;
        }

        /// <summary>
        /// A cell already marked DataRetrieved returns its stored Data. Otherwise empty dimensions
        /// are filled with their current members. The cell is then evaluated through its highest
        /// solve-order calculated member, or read from the data cache when it holds none.
        /// </summary>
        private ExpressionElement GetCellValue(MDXCell cell)
        {
            // check if cell has been retrieved already
            if (cell.DataRetrieved)
            {
                ExpressionNumericConstant enc = new ExpressionNumericConstant();
                enc.Value = cell.Data;
                return enc;
            }

            MDXDimensionCollection dimensions = _requester.GetDimensions(_cubeName);
            int dimCount = dimensions.Count;

            // some fixups and prep
            bool haveCalc = false;
            // The fill writes into the caller's cell, so a later lookup of the same cell finds
            // these dimensions already set.
            for (int i = 0; i < dimCount; ++i)
            {
                // populate missing dims with the default members
                if (cell[i] == null)
                    cell[i] = GetCurrentMember(dimensions[i], null);
                // see if we have a calc member so we don't do a stream of string comparisons
                if (cell[i] is MDXCalculatedMember == true)
                    haveCalc = true;
            }

            ExpressionElement retVal;
            if (haveCalc == true)
            {
                MDXTuple calcContext;
                MDXCalculatedMember calcMember = GetHighestPriorityCalculation(cell, out calcContext);

                // check for circular reference
                if (_calculatedCellStack.Contains(cell))
                    throw new MDXEvaluationException("Encountered a circular reference evaluating calculated member: " +
                        calcMember.UniqueName);

                // The stack holds the cells whose calculation is in progress; meeting the same
                // cell again while evaluating it means the calculation depends on itself. Push and
                // Pop bracket the evaluation so the stack reflects only the current chain.
                _calculatedCellStack.Push(cell);
                retVal = GetCalculatedValue(calcMember, calcContext);
                _calculatedCellStack.Pop();
            }
            else
            {
                retVal = new ExpressionNumericConstant();
                retVal.Value = _dataCache.GetCellValue(cell);
            }

            return retVal;
        }

        /// <summary>
        /// Picks the calculated member with the highest SolveOrder from the cell's tuple. The tuple
        /// without that member is returned as the context for evaluating the calculation.
        /// </summary>
        private MDXCalculatedMember GetHighestPriorityCalculation(MDXCell cell,
            out MDXTuple calculationContext)
        {
            calculationContext = cell.GetTuple();

            int numMembersInTuple = calculationContext.Members.Count;
            int highestSolveOrder = -1;
            int memberIndex = -1;
            MDXCalculatedMember retVal = null;

            // find member with highest solve order
            for (int currentIndex = 0; currentIndex < numMembersInTuple; ++currentIndex)
            {
                MDXCalculatedMember calcMember = calculationContext.Members[currentIndex] as MDXCalculatedMember;
                if (calcMember != null)
                {
                    // The comparison is strict, so on a tie the earliest member in tuple order
                    // wins, and only members with a SolveOrder above -1 can be chosen.
                    if (calcMember.SolveOrder > highestSolveOrder)
                    {
                        highestSolveOrder = calcMember.SolveOrder;
                        memberIndex = currentIndex;
                        retVal = calcMember;
                    }
                }
            }

            // remove that member from the context
            if (memberIndex > -1)
            {
                // Removing the chosen member leaves the coordinates that the calculation is
                // evaluated against.
                calculationContext.Members.RemoveAt(memberIndex);
            }

            return retVal;
        }

        private ExpressionElement GetCalculatedValue(MDXCalculatedMember calcMember,
            MDXTuple calculationContext)
        {
            // Every call overwrites the current-member context of the calculated member's single
            // evaluator before evaluating it with the shared data cache.
            calcMember.Evaluator.UpdateCurrentMemberContext(GetNewCurrentMemberContext(calculationContext));
            ExpressionElement retVal = calcMember.Evaluator.CalcEvaluate(_dataCache);

            return retVal;
        }

        /// <summary>
        /// Turns parsed calculations into MDXCalculatedMember objects keyed by unique name,
        /// deriving name, parent and level from the key. Each gets its own evaluator over the
        /// calculation's RPN list. Keys already registered are left untouched, and a null
        /// dictionary does nothing.
        /// </summary>
        private void InitializeCalculatedMembers(Dictionary<string, ParsedMDXCalculation> parsedCalculations)
        {
            if (parsedCalculations == null)
                return;

            foreach (string key in parsedCalculations.Keys)
            {
                // avoid duplicating, but no need to update caption, etc.
                if (_calculatedMembers.ContainsKey(key) == false)
                {
                    ParsedMDXCalculation pmc = parsedCalculations[key];

                    MDXCalculatedMember cm = new MDXCalculatedMember();
                    cm.UniqueName = key;
                    cm.SolveOrder = pmc.SolveOrder;

                    // collect info in plain text
                    int lastPeriod;
                    // The split point is the last ".[" for bracketed keys and the last '.'
                    // otherwise. "[Measures].[Profit]" gives "[Measures]" and "Profit";
                    // "Measures.Profit" gives "Measures" and "Profit". A key with no split point
                    // makes Substring throw ArgumentOutOfRangeException.
                    if (key.EndsWith("]"))
                        lastPeriod = key.LastIndexOf(".[");
                    else
                        lastPeriod = key.LastIndexOf('.');

                    string objUniqueName = key.Substring(0, lastPeriod);
                    // Outside AnalysisServices naming, the parent name is looked up without
                    // brackets, so "[Measures]" is requested as "Measures".
                    if (_memberNameType != UniqueMemberNameTypes.AnalysisServices)
                        objUniqueName = StripReferenceQuotes(objUniqueName);

                    string name = key.Substring(lastPeriod + 1);
                    name = StripReferenceQuotes(name);
                    cm.Name = name;
                    cm.Caption = name;

                    cm.Type = MDXMember.MemberTypeEnum.Regular;

                    // collect info from requester						
                    object objFromRequester = _requester.GetObjectFromUniquename(objUniqueName);
                    // Under a parent member, the calculation sits one level below it, and a parent
                    // on the hierarchy's last level throws. Under a hierarchy, or a dimension's
                    // first hierarchy, it sits on level 0. Any other result leaves Parent,
                    // ParentLevel and LevelDepth unset.
                    if (objFromRequester is MDXMember)
                    {
                        MDXMember parent = (MDXMember)objFromRequester;
                        RetrieveMemberInfo(parent);
                        MDXHierarchy pHier = parent.ParentLevel.ParentHierarchy;
                        cm.Parent = parent;
                        if (parent.LevelDepth == pHier.Levels.Count - 1)
                            throw new Exception("Exceeds maximim depth");
                        cm.ParentLevel = pHier.Levels[parent.LevelDepth + 1];
                        cm.LevelDepth = parent.LevelDepth + 1;
                    }
                    else if (objFromRequester is MDXHierarchy)
                    {
                        MDXHierarchy hier = (MDXHierarchy)objFromRequester;
                        cm.ParentLevel = hier.Levels[0];
                        cm.LevelDepth = 0;
                    }
                    else if (objFromRequester is MDXDimension)
                    {
                        MDXDimension dimension = (MDXDimension)objFromRequester;
                        MDXHierarchy defHier = dimension.Hierarchies[0];
                        cm.ParentLevel = defHier.Levels[0];
                        cm.LevelDepth = 0;
                    }

                    // Set up the evaluator
                    MDXEvaluator eval = new MDXEvaluator(pmc.RpnList, _requester, _cubeName,
                        _slicerMap, _setRPNLists, _setEvalResults, _calculatedMembers);
                    eval.MemberNameType = _memberNameType;
                    eval.CalculatedCellStack = _calculatedCellStack;
                    cm.Evaluator = eval;
                    _calculatedMembers[key] = cm;
                }
            }
        }

        /// <summary>
        /// Inserts each registered calculated member belonging to the set's only hierarchy, placing
        /// it after its siblings or its parent along with their descendants. A set with more than
        /// one hierarchy throws ArgumentOutOfRangeException.
        /// </summary>
        private void AddCalculatedMembers(MDXSet set, bool entireHierarchy)
        {
            if (set.Hierarchies.Count > 1)
                throw new ArgumentOutOfRangeException("The set can reference only one hierarchy");

            foreach (MDXCalculatedMember calcMember in _calculatedMembers.Values)
            {
                if (calcMember.ParentLevel.ParentHierarchy.UniqueName == set.Hierarchies[0].UniqueName)
                {
                    int targetIndex = -1;

                    // Tuples are scanned from the end; a tuple that already holds the calculated
                    // member cancels its insertion.
                    for (int i = set.Tuples.Count - 1; i >= 0; --i)
                    {
                        if (set.Tuples[i].Members[0].UniqueName == calcMember.UniqueName)
                        {
                            targetIndex = -1;
                            break;
                        }

                        // if a calculated member has no parent, put at end of hierarchy
                        if (calcMember.Parent == null)
                        {
                            // Inside the parentless branch, every path continues or breaks, so the
                            // later checks run only with a non-null Parent. A parentless
                            // calculation is placed after the last parentless tuple.
                            if (set.Tuples[i].Members[0].Parent != null)
                                continue;
                            targetIndex = i;
                            break;
                        }

                        // assumes a sorted hierarchy
                        if (set.Tuples[i].Members[0].Parent != null &&
                            set.Tuples[i].Members[0].Parent.UniqueName == calcMember.Parent.UniqueName)
                        {
                            targetIndex = i;
                            break;
                        }

                        // if a calculated member hasn't been assigned a target yet,
                        // use the hit on the parent as a placeholder.  This takes
                        // care of the case where the parent of the calc member is
                        // excluded from the set.  If a true hit is found, the placeholder
                        // is overwritten.
                        if (entireHierarchy && set.Tuples[i].Members[0].UniqueName == calcMember.Parent.UniqueName)
                        {
                            if (targetIndex == -1)
                                targetIndex = i;
                        }
                    }

                    // The forward scan moves the target past each following tuple whose ancestor
                    // at the target's level is the target member. The calculated member thus lands
                    // after that member's descendants rather than between them.
                    if (targetIndex > -1)
                    {
                        // look forward to see if this member is the parent of
                        // a child in the set
                        MDXMember parent = set.Tuples[targetIndex].Members[0];
                        for (int i = targetIndex + 1; i < set.Tuples.Count; ++i)
                        {
                            MDXMember ancestor = _requester.GetAncestor(set.Tuples[i].Members[0],
                                parent.ParentLevel);
                            if (ancestor != parent)
                                break;
                            targetIndex = i;
                        }

                        MDXTuple tuple = new MDXTuple();
                        tuple.Members.Add(calcMember);
                        set.Tuples.Insert(targetIndex + 1, tuple);
                    }
                }
            }
        }

        /// <summary>
        /// Reduces an operand to a numeric or string constant. Null becomes a numeric constant with
        /// a null Value, a member or tuple is resolved to its cell value, and any other type throws
        /// ArgumentException.
        /// </summary>
        private ExpressionElement GetConstantValue(object operand)
        {
            if (operand == null)
            {
                ExpressionNumericConstant enc = new ExpressionNumericConstant();
                enc.Value = null;
                return enc;
            }

            // convert a single member to a single member tuple
            if (operand is MDXMember)
            {
                MDXTuple tuple = new MDXTuple();
                tuple.Members.Add(operand as MDXMember);
                operand = tuple;
            }

            // tuples need to be converted into numbers
            if (operand is MDXTuple)
            {
                ExpressionElement resolvedValue = GetCellValue(operand as MDXTuple);
                operand = resolvedValue;
            }

            if (operand is ExpressionNumericConstant)
                return (operand as ExpressionNumericConstant);
            else if (operand is ExpressionStringConstant)
                return (operand as ExpressionStringConstant);
            else
                throw new ArgumentException("Parameter must evaluate to either a string or numeric constant.");
        }
        #endregion

        #region MDXMember Pull-Down
        // test to see if a member is a fully populated member or a 
        // placeholder built from some information
        private bool MemberNeedsFilling(MDXMember member)
        {
            if (member == null)
                throw new ArgumentNullException("member", "The member cannot be null.");
            if (string.IsNullOrEmpty(member.UniqueName))
                throw new ArgumentNullException("member", "The member unique name cannot be null or missing.");

            bool returnNeedFill = false;
            // A member counts as a placeholder when it lacks a parent level with a unique name,
            // lacks a caption, or has a LevelDepth of -1.
            if (member.ParentLevel == null || string.IsNullOrEmpty(member.ParentLevel.UniqueName))
            {
                returnNeedFill = true;
            }
            else if (string.IsNullOrEmpty(member.Caption))
            {
                returnNeedFill = true;
            }
            else if (member.LevelDepth == -1)
            {
                returnNeedFill = true;
            }

            return returnNeedFill;
        }

        /// <summary>
        /// Only non-calculated members go to the requester; calculated members get their details in
        /// InitializeCalculatedMembers.
        /// </summary>
        private void RetrieveMemberInfo(MDXMember member)
        {
            if ((member is MDXCalculatedMember) == false)
                _requester.RetrieveMemberInfo(member);
        }
        #endregion

        #region Cellset XML Writers/Readers
        /// <summary>
        /// Writes the cellset into a UTF-8 memory stream, reads it back as a string, and inserts
        /// the schema after the root start tag. The OlapInfo and Axes sections come from
        /// OutputOlapInfoSection and are followed by the cell data.
        /// </summary>
        public string CreateCellsetXML(MDXAxisCollection axisCollection,
            List<ExpressionElement> cellList)
        {
            MemoryStream ms = new MemoryStream();
            System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(ms, Encoding.UTF8);
            writer.Formatting = System.Xml.Formatting.Indented;

            writer.WriteStartElement("root");
            writer.WriteAttributeString("xmlns", "urn:schemas-microsoft-com:xml-analysis:mddataset");
            writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            writer.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            writer.WriteAttributeString("xmlns:EX", "urn:schemas-microsoft-com:xml-analysis:exception");

            OutputOlapInfoSection(writer, axisCollection);
            OutputCellDataSection(writer, cellList);

            writer.WriteEndElement();
            writer.Flush();

            ms.Position = 0;
            StreamReader sr = new StreamReader(ms);
            string cellset = sr.ReadToEnd();
            sr.Close();

            // No XML declaration is written, so the first '>' in the text closes the root start
            // tag.
            cellset = InsertSchema(cellset);

            return cellset;
        }

        /// <summary>
        /// Loads the cellset schema text from the string resources of the assembly defining
        /// IOLAPRequester, matching the key case-insensitively. The text is inserted right after
        /// the root start tag. A missing resource throws InvalidOperationException.
        /// </summary>
        private string InsertSchema(string cellset)
        {
            // load the xml schema from a string
            ResourceManager resMgr = new ResourceManager("OLAPRequester.Resources",
                Assembly.GetAssembly(typeof(IOLAPRequester)));
            resMgr.IgnoreCase = true;
            string xmlSchema = resMgr.GetString("cellsetXmlSchema");
            if (xmlSchema == null)
                throw new InvalidOperationException("Unable to retrieve cellset xml schema" +
                    " from string resource.");

            // stick at front
            int firstClose = cellset.IndexOf('>');
            cellset = cellset.Insert(firstClose + 1, xmlSchema);

            return cellset;
        }

        /// <summary>
        /// Writes OlapInfo, which holds the axis descriptions and the VALUE, FORMATTED_VALUE and
        /// CELL_ORDINAL cell properties, and then the Axes section. Each section has one entry per
        /// regular axis, named by its Position, followed by a SlicerAxis entry that is always
        /// written.
        /// </summary>
        private void OutputOlapInfoSection(XmlTextWriter writer, MDXAxisCollection axisCollection)
        {

            writer.WriteStartElement("OlapInfo");

            writer.WriteStartElement("AxesInfo");
            int axisWhereSlicerIs = -1;
            for (int axisIndex = 0; axisIndex < axisCollection.Count; ++axisIndex)
            {
                MDXAxis ma = axisCollection[axisIndex];
                if (ma.Position == -1)
                {
                    // If several axes have Position -1, only the last one is written as the
                    // slicer.
                    axisWhereSlicerIs = axisIndex;
                    continue;
                }
                writer.WriteStartElement("AxisInfo");

                writer.WriteAttributeString("name", "Axis" + ma.Position.ToString());
                WriteAxisInfoToCellset(writer, ma);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("AxisInfo");
            writer.WriteAttributeString("name", "SlicerAxis");
            // Without a slicer, the SlicerAxis info element is written empty.
            if (axisWhereSlicerIs >= 0)
                WriteAxisInfoToCellset(writer, axisCollection[axisWhereSlicerIs]);
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("CellInfo");
            writer.WriteStartElement("Value");
            writer.WriteAttributeString("name", "VALUE");
            writer.WriteEndElement();

            writer.WriteStartElement("FmtValue");
            writer.WriteAttributeString("name", "FORMATTED_VALUE");
            writer.WriteEndElement();

            writer.WriteStartElement("CellOrdinal");
            writer.WriteAttributeString("name", "CELL_ORDINAL");
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteStartElement("Axes");
            for (int axisIndex = 0; axisIndex < axisCollection.Count; ++axisIndex)
            {
                MDXAxis ma = axisCollection[axisIndex];
                if (ma.Position == -1)
                {
                    continue;
                }
                writer.WriteStartElement("Axis");

                writer.WriteAttributeString("name", "Axis" + ma.Position.ToString());
                WriteAxisTuplesToCellset(writer, ma);

                writer.WriteEndElement();
            }

            writer.WriteStartElement("Axis");
            writer.WriteAttributeString("name", "SlicerAxis");
            if (axisWhereSlicerIs >= 0)
                WriteAxisTuplesToCellset(writer, axisCollection[axisWhereSlicerIs]);
            else
            {
                // Without a slicer, an empty Tuples element stands in for the slicer axis content.
                writer.WriteStartElement("Tuples");
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        #endregion
    }
}
