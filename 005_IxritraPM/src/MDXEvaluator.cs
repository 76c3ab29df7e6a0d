/*
 * Implements the MDX operators and functions of an RPN evaluator. Each Evaluate method pops its
 * operands from the evaluation stack, last operand first, checks their types and returns a new
 * element for the caller to push. Scalar results are wrapped in ExpressionNumericConstant or
 * ExpressionStringConstant, and booleans are stored as numeric constants holding true or false.
 * Sub-expressions that must run lazily, such as axis sets, Iif branches and CoalesceEmpty
 * fallbacks, arrive as nested MDXEvaluator objects and run through BlockEvaluate against the
 * shared data cache after receiving this evaluator's cube name. The select, axis, slicer and
 * cube-name operators together build the MDXAxisCollection handed to ExecuteMDXSelect, while
 * member tests and navigation go through _requester.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Collections;
using Ixritra.PM.Database;

#endregion

namespace Ixritra.PM
{
    /// <summary>
    /// Evaluates MDX formulas: select statements, axes, slicers and the operators and functions used in them.
    /// </summary>
    public partial class MDXEvaluator : Evaluator
    {
        #region Private Members
        private Dictionary<string, List<ExpressionElement>> _setRPNLists;
        private Dictionary<string, object> _setEvalResults;
        private Dictionary<string, ParsedMDXCalculation> _parsedMdxCalculations;
        private Dictionary<string, Ixritra.PM.Database.MDXCalculatedMember> _calculatedMembers;
        /// <summary>
        /// Source of the metadata lookups made in this code: property objects, ascendants,
        /// generations and members resolved from a unique name.
        /// </summary>
        private Ixritra.PM.Database.IOLAPRequester _requester;

        /// <summary>
        /// Filled by EvaluateSlicer with one entry per slicer member, keyed by the unique name of
        /// that member's dimension.
        /// </summary>
        private Dictionary<string, Ixritra.PM.Database.MDXMember> _slicerMap;
        // local contexts, created by processing the WITH keyword.
        private Dictionary<MDXDimension, MDXMember> _localContextCurrentMemberMap;
        private UniqueMemberNameTypes _memberNameType;
        /// <summary>
        /// Shared with every nested evaluator run from here; EvaluateAxis fills it through
        /// GetRequiredData before each BlockEvaluate pass.
        /// </summary>
        private MDXDataCache _dataCache;
        private bool _blocksRemoved;
        private Stack<Ixritra.PM.Database.MDXCell> _calculatedCellStack;

        #region Evaluate operators

        /// <summary>
        /// Expects the cube name as a string constant, then the slicer tuple or null, then one
        /// entry per axis. A null axis entry is skipped, and fewer than three operands is rejected
        /// before anything is popped.
        /// </summary>
        private object EvaluateSelect(ExpressionOperator eo)
        {
            MDXAxisCollection mdxAxes = new MDXAxisCollection();
            int paramCount = eo.ParameterCount;

            // this can either be an empty string or a tuple.  We'll convert
            // the empty string or tuple to a one dimensional mdxset.
            if (paramCount < 3)
            {
                throw new ArgumentException("EvaluateSelect: Expected at least three parameters.", "paramCount");
            }

            object[] parameters = new object[paramCount];
            // The stack holds operands in push order, so filling the array from the last index
            // down puts the first operand at parameters[0]; for a select with a cube, a slicer and
            // two axes, the first value popped lands in parameters[3].
            for (int i = paramCount - 1; i >= 0; i--)
            {
                parameters[i] = _evalStack.Pop();
            }
            if (!(parameters[0] is ExpressionStringConstant))
            {
                throw new ArgumentException("EvaluateSelect: Expected a string for cube name but found something else.", "parameters[0]");
            }
            // The cube name is read from the constant as produced by EvaluateCubeName, which has
            // already stripped its reference quotes.
            string cubeName = ((ExpressionStringConstant)parameters[0]).Value.ToString();
            if (parameters[1] is Ixritra.PM.Database.MDXTuple)
            {
                // this handles the where clause.  We're going to store the where clause in the MDXAxisCollection for the moment so
                // we can easily process it in the query.
                Ixritra.PM.Database.MDXSet where = new MDXSet();
                where.Tuples.Add((Ixritra.PM.Database.MDXTuple)parameters[1]);
                Ixritra.PM.Database.MDXAxis slicer = new MDXAxis();
                // Position -1 marks this entry as the WHERE clause so it travels in the same
                // collection as the axes but cannot be mistaken for a numbered axis, which start
                // at 0.
                slicer.Position = -1;
                slicer.Set = where;
                mdxAxes.Add(slicer);
            }
            else if (parameters[1] != null)
            {
                throw new ArgumentException("EvaluateSelect: Expected an MDXTuple or null for slicer but found something else.", "parameters[1]");
            }

            // Axis slots begin at index 2; null slots leave no entry in mdxAxes, so the collection
            // can hold fewer axes than there were slots.
            for (int i = 2; i < paramCount; i++)
            {
                if (parameters[i] != null)
                {
                    // sure hope this is an axis
                    if (!(parameters[i] is Ixritra.PM.Database.MDXAxis))
                    {
                        throw new ArgumentException("EvaluateSelect: Expected an MDXAxis but found something else.", "parameters[i]");
                    }
                    mdxAxes.Add((Ixritra.PM.Database.MDXAxis)parameters[i]);
                }
            }
            // kick off the request with the collected pieces.
            string name = ExecuteMDXSelect(cubeName, mdxAxes);
            return name;
        }

        /// <summary>
        /// Builds one MDXAxis from its position number, a non-empty flag held as a number, the
        /// unevaluated set expression and any trailing MDXProperty operands.
        /// </summary>
        private object EvaluateAxis(ExpressionOperator eo)
        {
            Ixritra.PM.Database.MDXAxis axis = new MDXAxis();
            int paramCount = eo.ParameterCount;

            // the first parameter is the axis number (position) and the second is the non-empty flag
            // after that, we should have a set and then optionally a group of properties
            if (paramCount < 3)
            {
                throw new ArgumentException("EvaluateAxis: Expected at least three parameters.", "paramCount");
            }

            object[] parameters = new object[paramCount];
            for (int i = paramCount - 1; i >= 0; i--)
            {
                parameters[i] = _evalStack.Pop();
            }
            if (!(parameters[0] is ExpressionNumericConstant))
            {
                throw new ArgumentException("EvaluateAxis: Expected an number but found something else.", "parameters[0]");
            }
            // Position is taken from the numeric constant, so an axis operand of 1 produces
            // Position 1.
            axis.Position = Convert.ToInt32(((ExpressionNumericConstant)parameters[0]).Value);
            if (!(parameters[1] is ExpressionNumericConstant))
            {
                throw new ArgumentException("EvaluateAxis: Expected an number but found something else.", "parameters[1]");
            }
            axis.NonEmpty = Convert.ToBoolean(((ExpressionNumericConstant)parameters[1]).Value);
            // The set comes as a nested evaluator rather than a value so that it can be run again
            // and again inside the data-fetching loop below.
            if (!(parameters[2] is MDXEvaluator))
            {
                throw new ArgumentException("The third parameter to Axis must be an expression.");
            }
            MDXEvaluator mdxEvaluator = (parameters[2] as MDXEvaluator);
            Object result = null;
            // The nested evaluator needs this cube name, so EvaluateCubeName must have run on this
            // evaluator before any axis is evaluated.
            mdxEvaluator._cubeName = _cubeName;
            // need to loop until we finish collecting data
            do
            {
                // Each pass first fetches whatever the cache has recorded as required and then
                // re-evaluates the set; the loop repeats while the evaluation leaves the cache
                // needing more data, so a set that depends on values not yet loaded is evaluated
                // once more after they arrive.
                _dataCache.GetRequiredData(_cubeName);
                result = mdxEvaluator.BlockEvaluate(_dataCache);
            } while (_dataCache.DataRequired);

            axis.Set = (Ixritra.PM.Database.MDXSet)result;
            if (axis.Set == null)
            {
                throw new ArgumentException("EvaluateAxis: Expected a set but found something else.", "parameters[2]");
            }
            // there could be a group of properties
            for (int i = 3; i < paramCount; i++)
            {
                if (!(parameters[i] is Ixritra.PM.Database.MDXProperty))
                {
                    throw new ArgumentException("EvaluateAxis: Expected an MDXProperty but found something else.", "parameters[i]");
                }
                // The property collection is created only when a fourth or later operand exists,
                // so an axis without properties keeps Properties null.
                if (axis.Properties == null)
                {
                    axis.Properties = new Ixritra.PM.Database.MDXPropertyCollection();
                }
                axis.Properties.Add((parameters[i] as Ixritra.PM.Database.MDXProperty));
            }
            return axis;
        }

        /// <summary>
        /// Accepts a tuple, a single member or null; a lone member is wrapped in a one-member
        /// tuple, so the caller receives either a tuple or null.
        /// </summary>
        private object EvaluateSlicer(ExpressionOperator eo)
        {
            object tuple = _evalStack.Pop();
            if (tuple != null && !(tuple is Ixritra.PM.Database.MDXTuple) && !(tuple is Ixritra.PM.Database.MDXMember)) // may be a MDXMember...we simply assign it to a tuple
            {
                throw new ArgumentException("EvaluateSlicer: Expected a tuple or null but found something else.", "p1");
            }
            if (tuple is Ixritra.PM.Database.MDXMember)
            {
                Ixritra.PM.Database.MDXTuple tempTuple = new MDXTuple();
                tempTuple.Members.Add((tuple as Ixritra.PM.Database.MDXMember));
                tuple = tempTuple;
            }

            Ixritra.PM.Database.MDXTuple slicerTuple = (Ixritra.PM.Database.MDXTuple)tuple;
            if (slicerTuple != null)
            {
                // Each member is registered under its dimension's unique name. Dictionary.Add
                // throws on a duplicate key, so two slicer members from the same dimension raise
                // an ArgumentException here.
                for (int index = 0; index < slicerTuple.Members.Count; index++)
                {
                    _slicerMap.Add((slicerTuple.Members[index].ParentLevel.ParentHierarchy.ParentDimension).UniqueName, slicerTuple.Members[index]);
                }
            }
            return slicerTuple;
        }

        /// <summary>
        /// Resolves a dimension property by its name string through _requester and returns whatever
        /// object the requester gives back.
        /// </summary>
        private object EvaluateDimProp(ExpressionOperator eo)
        {
            object p1 = _evalStack.Pop();
            ExpressionStringConstant s1 = (ExpressionStringConstant)(p1);
            if (s1 == null)
            {
                throw new ArgumentException("EvaluateDimProp: Expected a string but found something else.", "p1");
            }

            return _requester.GetPropertyObject(s1.Value.ToString());
        }

        private object EvaluateCubeName(ExpressionOperator eo)
        {
            object p1 = _evalStack.Pop();
            ExpressionStringConstant s1 = (ExpressionStringConstant)(p1);
            if (s1 == null)
            {
                throw new ArgumentException("EvaluateCubeName: Expected a string but found something else.", "p1");
            }
            string cubeName = s1.Value.ToString();
            if (String.IsNullOrEmpty(cubeName))
            {
                throw new ArgumentException("EvaluateCubeName: Cube name can't be missing or empty.", "cubeName");
            }
            // The stripped name is both kept in _cubeName, which EvaluateAxis, Iif and
            // CoalesceEmpty copy into their nested evaluators, and written back into the popped
            // constant, so the returned element carries the stripped name rather than the
            // original.
            _cubeName = StripReferenceQuotes(cubeName);
            s1.Value = _cubeName;
            return s1;
        }

        /// <summary>
        /// Answers whether the first operand is a proper ancestor of the second. A member is never
        /// its own ancestor and a calculated member is never anyone's ancestor; a calculated second
        /// operand is replaced by its parent before the search, or gives false if it has none.
        /// </summary>
        private object EvaluateIsAncestor(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();
            Ixritra.PM.Database.MDXMember memberP1 = (p1 as Ixritra.PM.Database.MDXMember);
            Ixritra.PM.Database.MDXMember memberP2 = (p2 as Ixritra.PM.Database.MDXMember);
            if (memberP1 == null || memberP2 == null)
            {
                throw new ArgumentException("Both parameters to IsAncestor must be MDXMembers.");
            }
            ExpressionNumericConstant result = new ExpressionNumericConstant();
            // we're special casing for matching up members...believe it is not actually called by MDX.
            if (memberP1.UniqueName == memberP2.UniqueName)
            {
                result.Value = false;
            }
            else if (memberP1 is Ixritra.PM.Database.MDXCalculatedMember)
            {
                result.Value = false;
            }
            else // if it is not itself and it is not calculated, we have a chance.
            {
                if (memberP2 is Ixritra.PM.Database.MDXCalculatedMember)
                {
                    // if the calculated member has a parent, we treat it slightly differently.  calculated members can't be the children to anything since
                    // they are calculated.
                    if (memberP2.Parent == null)
                    {
                        result.Value = false;
                        return result;
                    }
                    memberP2 = memberP2.Parent;
                }
                result.Value = true;
                // Example: with p1 [Geo].[Europe] and p2 [Geo].[Paris], the ascendants of Paris
                // are fetched; if Europe's unique name is among them the preset true is returned
                // early, otherwise the value is reset to false.
                Ixritra.PM.Database.MDXMemberCollection ascendants = _requester.GetAscendants(memberP2);
                if (ascendants.Contains(memberP1.UniqueName))
                {
                    return result;
                }
                result.Value = false;
            }
            return result;
        }

        /// <summary>
        /// Operands arrive as member then generation number. A calculated member counts only as
        /// generation 0, with no requester lookup; any other member is compared with the generation
        /// _requester reports, so IsGeneration(m, 2) is true only when GetGeneration(m) returns 2.
        /// </summary>
        private object EvaluateIsGeneration(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();
            ExpressionNumericConstant enc = (ExpressionNumericConstant)(p2);
            if (enc == null)
            {
                throw new ArgumentException("The second argument to IsGeneration must be a number");
            }
            int generation = Convert.ToInt32(enc.Value, -1);
            Ixritra.PM.Database.MDXMember member = (Ixritra.PM.Database.MDXMember)(p1);
            if (member == null)
            {
                throw new ArgumentException("The first argument to IsGeneration must be an MDXMember");
            }
            bool isGen = false;

            if (member is Ixritra.PM.Database.MDXCalculatedMember)
            {
                if (generation == 0)
                {
                    isGen = true;
                }
            }
            else
            {
                int memGen = _requester.GetGeneration(member);
                if (memGen == generation)
                {
                    isGen = true;
                }
            }

            ExpressionNumericConstant retVal = new ExpressionNumericConstant();
            retVal.Value = isGen;
            return retVal;
        }

        /// <summary>
        /// Treats a member as a leaf when it is calculated or when _requester reports generation 0,
        /// the same test IsGeneration applies for 0.
        /// </summary>
        private object EvaluateIsLeaf(ExpressionOperator eo)
        {
            object p1 = _evalStack.Pop();
            Ixritra.PM.Database.MDXMember member = (Ixritra.PM.Database.MDXMember)(p1);
            if (member == null)
            {
                throw new ArgumentException("The argument to IsLeaf must be an MDXMember");
            }
            bool isLeaf = false;
            if (member is Ixritra.PM.Database.MDXCalculatedMember)
            {
                isLeaf = true;
            }
            else
            {
                int memGen = _requester.GetGeneration(member);
                if (memGen == 0)
                {
                    isLeaf = true;
                }
            }

            ExpressionNumericConstant retVal = new ExpressionNumericConstant();
            retVal.Value = isLeaf;
            return retVal;
        }

        /// <summary>
        /// Only the branch chosen by the test is evaluated. Both branches arrive as nested
        /// evaluators, so the branch not taken is never run and its type is not checked.
        /// </summary>
        private object EvaluateIif(ExpressionOperator eo)
        {
            if (eo.ParameterCount != 3)
            {
                throw new ArgumentException("Iif requires exactly three parameters.");
            }
            object p3 = _evalStack.Pop();
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();
            ExpressionNumericConstant testExpr = p1 as ExpressionNumericConstant;
            if (testExpr == null)
            {
                throw new ArgumentException("The first parameter to Iif must evaluate to true or false.");
            }
            bool bValue = Convert.ToBoolean(testExpr.Value);
            MDXEvaluator choiceExpr;
            if (bValue)
            {
                if (!(p2 is MDXEvaluator))
                {
                    throw new ArgumentException("The second parameter to Iif must be an expression.");
                }
                choiceExpr = p2 as MDXEvaluator;
            }
            else
            {
                if (!(p3 is MDXEvaluator))
                {
                    throw new ArgumentException("The third parameter to Iif must be an expression.");
                }
                choiceExpr = p3 as MDXEvaluator;
            }
            // The chosen branch inherits the cube name and this evaluator's local current-member
            // context, so current members fixed here apply inside it too.
            choiceExpr._cubeName = this._cubeName;
            choiceExpr.UpdateCurrentMemberContext(_localContextCurrentMemberMap);
            Object result = choiceExpr.BlockEvaluate(_dataCache);
            // The branch result is passed through GetConstantValue before being returned, as the
            // comparison and arithmetic operators do with their operands.
            ExpressionElement retVal = GetConstantValue(result);
            return retVal;
        }

        /// <summary>
        /// Unlike EvaluateEqual, the popped objects go to CompareObjects as they are, with no
        /// conversion of members or tuples into cell values.
        /// </summary>
        private object EvaluateIs(ExpressionOperator eo)
        {
            object p3 = _evalStack.Pop();
            object p2 = _evalStack.Pop();
            ExpressionNumericConstant retVal = new ExpressionNumericConstant();
            retVal.Value = CompareObjects(p2, p3);
            return retVal;
        }

        /// <summary>
        /// Decides equality for IS, = and &lt;&gt;. A right-hand string constant spelled NULL in
        /// any case makes this a null test, true only when the left side is the Null operator or a
        /// null reference. Otherwise both sides must have exactly the same runtime type, and that
        /// type picks the test: elements by case-insensitive unique name, tuples by hash code,
        /// numbers as decimals, strings case-insensitively, anything else by reference.
        /// </summary>
        private static bool CompareObjects(object p1, object p2)
        {
            // this suffers from the same problem in EvaluateEqual: comparing objects for equality based on types.
            if (p2 is ExpressionStringConstant && String.Compare(((ExpressionStringConstant)p2).Value.ToString(), "NULL", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                if (p1 is ExpressionOperator && ((ExpressionOperator)p1).ID == Expression.SupportedOperators.Null)
                {
                    return true;
                }
                else if (p1 == null)
                {
                    return true;
                }
                return false;
            }
            // A null reference becomes a numeric constant with a null Value, so comparing null
            // with a numeric constant goes through the decimal branch instead of failing the type
            // check.
            if (p1 == null)
            {
                p1 = new ExpressionNumericConstant();
                (p1 as ExpressionNumericConstant).Value = null;
            }
            if (p2 == null)
            {
                p2 = new ExpressionNumericConstant();
                (p2 as ExpressionNumericConstant).Value = null;
            }
            // The types must match exactly, so comparing a numeric constant with a string constant
            // throws rather than returning false.
            if (p1.GetType() != p2.GetType())
            {
                throw new ArgumentException("Parameters to Compare must be of the same type");
            }
            bool isEqual = false;
            if (p1 is Ixritra.PM.Database.MDXElement)
            {
                isEqual = String.Compare((p1 as Ixritra.PM.Database.MDXElement).UniqueName, (p2 as Ixritra.PM.Database.MDXElement).UniqueName, true) == 0;
            }
            else if (p1 is Ixritra.PM.Database.MDXTuple)
            {
                // Two tuples count as equal whenever their GetHashCode values match.
                isEqual = (p1 as Ixritra.PM.Database.MDXTuple).GetHashCode() == (p2 as Ixritra.PM.Database.MDXTuple).GetHashCode();
            }
            else if (p1 is ExpressionNumericConstant)
            {
                isEqual = (Convert.ToDecimal(((ExpressionNumericConstant)p1).Value, 0M) == Convert.ToDecimal(((ExpressionNumericConstant)p2).Value, 0M));
            }
            else if (p1 is ExpressionStringConstant)
            {
                isEqual = (String.Compare(((ExpressionStringConstant)p1).Value.ToString(), ((ExpressionStringConstant)p2).Value.ToString(), true) == 0);
            }
            else
            {
                isEqual = (p1 == p2);
            }
            return isEqual;
        }

        /// <summary>
        /// For =, members are first wrapped into one-member tuples and tuples are then replaced by
        /// their cell values through GetCellValue, so [Measures].[Sales] = 100 compares the cell's
        /// value with 100, not the member itself. The wrapping comes first so that members, too,
        /// reach the cell lookup.
        /// </summary>
        private object EvaluateEqual(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();

            if (p1 is Ixritra.PM.Database.MDXMember)
            {
                Ixritra.PM.Database.MDXTuple workTuple = new MDXTuple();
                workTuple.Members.Add((p1 as Ixritra.PM.Database.MDXMember));
                p1 = workTuple;
            }
            if (p2 is Ixritra.PM.Database.MDXMember)
            {
                Ixritra.PM.Database.MDXTuple workTuple = new MDXTuple();
                workTuple.Members.Add((p2 as Ixritra.PM.Database.MDXMember));
                p2 = workTuple;
            }

            ExpressionNumericConstant retVal = new ExpressionNumericConstant();

            if (p1 is Ixritra.PM.Database.MDXTuple)
            {
                ExpressionElement newValue = GetCellValue(p1 as Ixritra.PM.Database.MDXTuple);
                p1 = newValue;
            }
            if (p2 is Ixritra.PM.Database.MDXTuple)
            {
                ExpressionElement newValue = GetCellValue(p2 as Ixritra.PM.Database.MDXTuple);
                p2 = newValue;
            }
            retVal.Value = CompareObjects(p1, p2);
            return retVal;
        }

        /// <summary>
        /// Same conversions as EvaluateEqual with the CompareObjects result negated, so a NULL on
        /// the right turns into a not-null test.
        /// </summary>
        private object EvaluateNotEqual(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();
            if (p1 is Ixritra.PM.Database.MDXMember)
            {
                Ixritra.PM.Database.MDXTuple workTuple = new MDXTuple();
                workTuple.Members.Add((p1 as Ixritra.PM.Database.MDXMember));
                p1 = workTuple;
            }

            if (p2 is Ixritra.PM.Database.MDXMember)
            {
                Ixritra.PM.Database.MDXTuple workTuple = new MDXTuple();
                workTuple.Members.Add((p2 as Ixritra.PM.Database.MDXMember));
                p2 = workTuple;
            }

            ExpressionNumericConstant retVal = new ExpressionNumericConstant();

            if (p1 is Ixritra.PM.Database.MDXTuple)
            {
                ExpressionElement newValue = GetCellValue(p1 as Ixritra.PM.Database.MDXTuple);
                p1 = newValue;
            }
            if (p2 is Ixritra.PM.Database.MDXTuple)
            {
                ExpressionElement newValue = GetCellValue(p2 as Ixritra.PM.Database.MDXTuple);
                p2 = newValue;
            }
            retVal.Value = !CompareObjects(p1, p2);
            return retVal;
        }

        /// <summary>
        /// Both operands go through GetConstantValue first. Two numbers compare as decimals and two
        /// strings case-insensitively, so "apple" &lt; "Banana" is true, while any mix of types
        /// throws. The result starts false and turns true only when the comparison holds.
        /// </summary>
        private object EvaluateLessThan(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();
            ExpressionNumericConstant retVal = new ExpressionNumericConstant();
            retVal.Value = false;

            p1 = GetConstantValue(p1);
            p2 = GetConstantValue(p2);

            if ((p1 is ExpressionNumericConstant) && (p2 is ExpressionNumericConstant))
            {
                if (Convert.ToDecimal(((ExpressionNumericConstant)p1).Value, 0M) < Convert.ToDecimal(((ExpressionNumericConstant)p2).Value, 0M))
                {
                    retVal.Value = true;
                }
            }
            else if ((p1 is ExpressionStringConstant) && (p2 is ExpressionStringConstant))
            {
                if (String.Compare(((ExpressionStringConstant)p1).Value.ToString(), ((ExpressionStringConstant)p2).Value.ToString(), true) < 0)
                {
                    retVal.Value = true;
                }
            }
            else
            {
                throw new ArgumentException("LessThan requires two strings or two numbers as parameters.");
            }
            return retVal;
        }

        /// <summary>
        /// Same rules as EvaluateLessThan using &lt;=, so two strings that differ only in case,
        /// such as "abc" and "ABC", give true.
        /// </summary>
        private object EvaluateLessThanOrEqual(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();
            p1 = GetConstantValue(p1);
            p2 = GetConstantValue(p2);
            ExpressionNumericConstant retVal = new ExpressionNumericConstant();
            retVal.Value = false;
            if ((p1 is ExpressionNumericConstant) && (p2 is ExpressionNumericConstant))
            {
                if (Convert.ToDecimal(((ExpressionNumericConstant)p1).Value, 0M) <= Convert.ToDecimal(((ExpressionNumericConstant)p2).Value, 0M))
                {
                    retVal.Value = true;
                }
            }
            else if ((p1 is ExpressionStringConstant) && (p2 is ExpressionStringConstant))
            {
                if (String.Compare(((ExpressionStringConstant)p1).Value.ToString(), ((ExpressionStringConstant)p2).Value.ToString(), true) <= 0)
                {
                    retVal.Value = true;
                }
            }
            else
            {
                throw new ArgumentException("LessThanOrEqual requires two strings or two numbers as parameters.");
            }
            return retVal;
        }

        /// <summary>
        /// Mirror of EvaluateLessThan using &gt;; equal values, including strings that differ only
        /// in case, give false.
        /// </summary>
        private object EvaluateGreaterThan(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();
            p1 = GetConstantValue(p1);
            p2 = GetConstantValue(p2);
            ExpressionNumericConstant retVal = new ExpressionNumericConstant();
            retVal.Value = false;
            if ((p1 is ExpressionNumericConstant) && (p2 is ExpressionNumericConstant))
            {
                if (Convert.ToDecimal(((ExpressionNumericConstant)p1).Value, 0M) > Convert.ToDecimal(((ExpressionNumericConstant)p2).Value, 0M))
                {
                    retVal.Value = true;
                }
            }
            else if ((p1 is ExpressionStringConstant) && (p2 is ExpressionStringConstant))
            {
                if (String.Compare(((ExpressionStringConstant)p1).Value.ToString(), ((ExpressionStringConstant)p2).Value.ToString(), true) > 0)
                {
                    retVal.Value = true;
                }
            }
            else
            {
                throw new ArgumentException("GreaterThan requires two strings or two numbers as parameters.");
            }
            return retVal;
        }

        /// <summary>
        /// Mirror of EvaluateLessThanOrEqual using &gt;=, so "ABC" &gt;= "abc" gives true.
        /// </summary>
        private object EvaluateGreaterThanOrEqual(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();
            p1 = GetConstantValue(p1);
            p2 = GetConstantValue(p2);
            ExpressionNumericConstant retVal = new ExpressionNumericConstant();
            retVal.Value = false;
            if ((p1 is ExpressionNumericConstant) && (p2 is ExpressionNumericConstant))
            {
                if (Convert.ToDecimal(((ExpressionNumericConstant)p1).Value, 0M) >= Convert.ToDecimal(((ExpressionNumericConstant)p2).Value, 0M))
                {
                    retVal.Value = true;
                }
            }
            else if ((p1 is ExpressionStringConstant) && (p2 is ExpressionStringConstant))
            {
                if (String.Compare(((ExpressionStringConstant)p1).Value.ToString(), ((ExpressionStringConstant)p2).Value.ToString(), true) >= 0)
                {
                    retVal.Value = true;
                }
            }
            else
            {
                throw new ArgumentException("GreaterThanOrEqual requires two strings or two numbers as parameters.");
            }
            return retVal;
        }

        /// <summary>
        /// Both operands were evaluated before being popped, so there is no short-circuit: the
        /// right side has been computed even when the left is false. Each side is converted to a
        /// boolean with false passed as second argument, and string operands are rejected.
        /// </summary>
        private object EvaluateAnd(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();
            p1 = GetConstantValue(p1);
            p2 = GetConstantValue(p2);
            ExpressionNumericConstant retVal = new ExpressionNumericConstant();
            retVal.Value = false;
            if ((p1 is ExpressionNumericConstant) && (p2 is ExpressionNumericConstant))
            {
                if (Convert.ToBoolean(((ExpressionNumericConstant)p1).Value, false) && Convert.ToBoolean(((ExpressionNumericConstant)p2).Value, false))
                {
                    retVal.Value = true;
                }
            }
            else
            {
                throw new ArgumentException("AND requires two numbers as parameters.");
            }
            return retVal;
        }

        /// <summary>
        /// Same operand handling as EvaluateAnd; the result is true when either converted value is
        /// true.
        /// </summary>
        private object EvaluateOr(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();
            p1 = GetConstantValue(p1);
            p2 = GetConstantValue(p2);
            ExpressionNumericConstant retVal = new ExpressionNumericConstant();
            retVal.Value = false;
            if ((p1 is ExpressionNumericConstant) && (p2 is ExpressionNumericConstant))
            {
                if (Convert.ToBoolean(((ExpressionNumericConstant)p1).Value, false) || Convert.ToBoolean(((ExpressionNumericConstant)p2).Value, false))
                {
                    retVal.Value = true;
                }
            }
            else
            {
                throw new ArgumentException("OR requires two numbers as parameters.");
            }
            return retVal;
        }

        /// <summary>
        /// True when exactly one of the two converted values is true, so true XOR true gives false.
        /// </summary>
        private object EvaluateXor(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();
            p1 = GetConstantValue(p1);
            p2 = GetConstantValue(p2);
            ExpressionNumericConstant retVal = new ExpressionNumericConstant();
            retVal.Value = false;
            if ((p1 is ExpressionNumericConstant) && (p2 is ExpressionNumericConstant))
            {
                if (Convert.ToBoolean(((ExpressionNumericConstant)p1).Value, false) ^ Convert.ToBoolean(((ExpressionNumericConstant)p2).Value, false))
                {
                    retVal.Value = true;
                }
            }
            else
            {
                throw new ArgumentException("XOR requires two numbers as parameters.");
            }
            return retVal;
        }

        /// <summary>
        /// Negates the boolean conversion of a single numeric operand and returns it in a new
        /// constant.
        /// </summary>
        private object EvaluateUnaryNot(ExpressionOperator eo)
        {
            object p1 = _evalStack.Pop();
            p1 = GetConstantValue(p1);
            ExpressionNumericConstant retVal = new ExpressionNumericConstant();
            retVal.Value = false;
            ExpressionNumericConstant enc = (ExpressionNumericConstant)(p1);
            if (enc != null)
            {
                retVal.Value = !Convert.ToBoolean(enc.Value, false);
            }
            else
            {
                throw new ArgumentException("NOT requires a number as a parameter.");
            }
            return retVal;
        }

        /// <summary>
        /// The operand comes from SetupForDotSomethingOperators and must be a member. Null is
        /// returned when the member has no parent or the parent's unique name is empty; otherwise
        /// the parent is fetched again by unique name through _requester rather than returning
        /// member.Parent directly.
        /// </summary>
        private object EvaluateParent(ExpressionOperator eo)
        {
            object result = SetupForDotSomethingOperators();
            Ixritra.PM.Database.MDXMember member = (result as Ixritra.PM.Database.MDXMember);
            if (member == null)
            {
                throw new ArgumentException(".Parent only applies to a member.");
            }
            // We are only ensuring that the unique name and MDXMemberCaption is set, nothing else
            RetrieveMemberInfo(member);
            if (member.Parent == null || String.IsNullOrEmpty(member.Parent.UniqueName))
            {
                return null;
            }
            return _requester.GetObjectFromUniquename(member.Parent.UniqueName);
        }

        /// <summary>
        /// Walks up one step from a level, or two from a member through its level, to the owning
        /// hierarchy; any other operand, including a hierarchy or dimension, is rejected.
        /// </summary>
        private object EvaluateHierarchy(ExpressionOperator eo)
        {
            object result = SetupForDotSomethingOperators();
            Ixritra.PM.Database.MDXHierarchy hier = null;
            if (result is Ixritra.PM.Database.MDXLevel)
            {
                hier = (result as Ixritra.PM.Database.MDXLevel).ParentHierarchy;
            }
            else if (result is Ixritra.PM.Database.MDXMember)
            {
                hier = (result as Ixritra.PM.Database.MDXMember).ParentLevel.ParentHierarchy;
            }
            else
            {
                throw new ArgumentException("Parameter to Hierarchy function must be a member or level");
            }
            return hier;
        }

        /// <summary>
        /// Walks up to the owning dimension from a hierarchy, a level or a member, following the
        /// parent chain one step per level.
        /// </summary>
        private object EvaluateDimension(ExpressionOperator eo)
        {
            object result = SetupForDotSomethingOperators();
            Ixritra.PM.Database.MDXDimension dim = null;
            if (result is Ixritra.PM.Database.MDXHierarchy)
            {
                dim = (result as Ixritra.PM.Database.MDXHierarchy).ParentDimension;
            }
            else if (result is Ixritra.PM.Database.MDXLevel)
            {
                dim = (result as Ixritra.PM.Database.MDXLevel).ParentHierarchy.ParentDimension;
            }
            else if (result is Ixritra.PM.Database.MDXMember)
            {
                dim = (result as Ixritra.PM.Database.MDXMember).ParentLevel.ParentHierarchy.ParentDimension;
            }
            else
            {
                throw new ArgumentException("Parameter to Dimension function must be a level, hierarchy or member");
            }
            return dim;
        }

        /// <summary>
        /// A null Value stays null, so negating an empty cell gives an empty cell rather than zero;
        /// any other value is converted to decimal and negated on the constant returned by
        /// GetConstantValue.
        /// </summary>
        private object EvaluateUnaryMinus(ExpressionOperator eo)
        {
            object p1 = _evalStack.Pop();
            p1 = GetConstantValue(p1);

            ExpressionNumericConstant result = (ExpressionNumericConstant)(p1);

            if (result == null)
            {
                throw new ArgumentException("Unary minus applies only to ExpressionNumericConstant", "p1");
            }
            if (result.Value != null)
            {
                result.Value = -Convert.ToDecimal(result.Value);
            }
            return result;
        }

        /// <summary>
        /// Two sets are combined with Union. Otherwise both operands are reduced to constants and
        /// either added as decimals or, for two strings, concatenated; any other pairing raises
        /// MDXEvaluationException.
        /// </summary>
        private object EvaluatePlus(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();

            if ((p1 is Ixritra.PM.Database.MDXSet) && (p2 is Ixritra.PM.Database.MDXSet))
            {
                Ixritra.PM.Database.MDXSet result = ((Ixritra.PM.Database.MDXSet)p1).Union(p2 as Ixritra.PM.Database.MDXSet, false);
                return result;
            }

            p1 = GetConstantValue(p1);
            p2 = GetConstantValue(p2);

            if ((p1 is ExpressionNumericConstant) && (p2 is ExpressionNumericConstant))
            {
                ExpressionNumericConstant result = new ExpressionNumericConstant();
                ExpressionNumericConstant en1 = (ExpressionNumericConstant)(p1);
                ExpressionNumericConstant en2 = (ExpressionNumericConstant)(p2);
                // The sum is empty only when both sides are empty; with one empty side the
                // arithmetic still runs through the conversion with 0M, so the result is a decimal
                // and never null. For example, 2 + 3 gives 5.
                if (en1.Value == null && en2.Value == null)
                {
                    result.Value = null;
                }
                else
                {
                    decimal value = Convert.ToDecimal(en1.Value, 0M) + Convert.ToDecimal(en2.Value, 0M);
                    result.Value = value;
                }
                return result;
            }
            else if ((p1 is ExpressionStringConstant) && (p2 is ExpressionStringConstant))
            {
                // Strings are joined with no separator, so "ab" + "cd" gives "abcd".
                string concat = ((ExpressionStringConstant)p1).Value.ToString() + ((ExpressionStringConstant)p2).Value.ToString();
                ExpressionStringConstant result = new ExpressionStringConstant();
                result.Value = concat;
                return result;
            }
            throw new MDXEvaluationException("The Plus operator requires the types of operators to match and be either sets, numerics or strings");
        }

        /// <summary>
        /// Two sets give their difference through Except; otherwise both operands must reduce to
        /// numeric constants.
        /// </summary>
        private object EvaluateMinus(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();

            if ((p1 is Ixritra.PM.Database.MDXSet) && (p2 is Ixritra.PM.Database.MDXSet))
            {
                Ixritra.PM.Database.MDXSet result = ((Ixritra.PM.Database.MDXSet)p1).Except(p2 as Ixritra.PM.Database.MDXSet, true);
                return result;
            }

            p1 = GetConstantValue(p1);
            p2 = GetConstantValue(p2);

            if (!(p1 is ExpressionNumericConstant))
            {
                throw new ArgumentException("Minus applies only to ExpressionNumericConstant", "p1");
            }
            if (!(p2 is ExpressionNumericConstant))
            {
                throw new ArgumentException("Minus applies only to ExpressionNumericConstant", "p2");
            }
            ExpressionNumericConstant result1 = new ExpressionNumericConstant();
            ExpressionNumericConstant en1 = (ExpressionNumericConstant)(p1);
            ExpressionNumericConstant en2 = (ExpressionNumericConstant)(p2);

            // As with Plus, only two empty operands give an empty result; 7 - 2 gives 5.
            if (en1.Value == null && en2.Value == null)
            {
                result1.Value = null;
            }
            else
            {
                decimal value = Convert.ToDecimal(en1.Value, 0M) - Convert.ToDecimal(en2.Value, 0M);
                result1.Value = value;
            }
            return result1;
        }

        /// <summary>
        /// When either operand is a set, the pair is cross-joined; because of the as cast, the side
        /// that is not a set is passed as null.
        /// </summary>
        private object EvaluateMultiply(ExpressionOperator eo)
        {
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();

            if ((p1 is Ixritra.PM.Database.MDXSet) || (p2 is Ixritra.PM.Database.MDXSet))
            {
                return Ixritra.PM.Database.MDXSet.CrossJoin(p1 as Ixritra.PM.Database.MDXSet, p2 as Ixritra.PM.Database.MDXSet);
            }

            p1 = GetConstantValue(p1);
            p2 = GetConstantValue(p2);

            if (!(p1 is ExpressionNumericConstant))
            {
                throw new ArgumentException("Multiply applies only to ExpressionNumericConstant", "p1");
            }
            if (!(p2 is ExpressionNumericConstant))
            {
                throw new ArgumentException("Multiply applies only to ExpressionNumericConstant", "p2");
            }
            ExpressionNumericConstant result = new ExpressionNumericConstant();
            ExpressionNumericConstant en1 = (ExpressionNumericConstant)(p1);
            ExpressionNumericConstant en2 = (ExpressionNumericConstant)(p2);

            // Unlike Plus and Minus, a single empty operand makes the product empty, so 4 * empty
            // is empty while 4 * 2.5 gives 10.
            if (en1.Value == null || en2.Value == null)
            {
                result.Value = null;
            }
            else
            {
                decimal value = Convert.ToDecimal(en1.Value, 0M) * Convert.ToDecimal(en2.Value, 0M);
                result.Value = value;
            }
            return result;
        }

        private object EvaluateDivide(ExpressionOperator eo)
        {
            // In this case, these should be scalar numbers.  If they are cells or sets, we'll need to handle this differently.
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();

            p1 = GetConstantValue(p1);
            p2 = GetConstantValue(p2);

            if (!(p1 is ExpressionNumericConstant))
            {
                throw new ArgumentException("Divide applies only to ExpressionNumericConstant", "p1");
            }
            if (!(p2 is ExpressionNumericConstant))
            {
                throw new ArgumentException("Divide applies only to ExpressionNumericConstant", "p2");
            }
            ExpressionNumericConstant result = new ExpressionNumericConstant();
            ExpressionNumericConstant en1 = (ExpressionNumericConstant)(p1);
            ExpressionNumericConstant en2 = (ExpressionNumericConstant)(p2);
            // The quotient is empty when the dividend is empty or the divisor converts to zero, so
            // 10 / 0 gives an empty result instead of a division exception, while 10 / 4 gives
            // 2.5.
            if (en1.Value == null || Convert.ToDecimal(en2.Value, 0M) == 0M)
            {
                result.Value = null;
            }
            else
            {
                decimal value = Convert.ToDecimal(en1.Value, 0M) / Convert.ToDecimal(en2.Value, 0M);
                result.Value = value;
            }
            return result;
        }

        /// <summary>
        /// As with unary minus, an empty value stays empty and any other value becomes the absolute
        /// value of its decimal conversion, so -3.5 becomes 3.5.
        /// </summary>
        private object EvaluateAbs(ExpressionOperator eo)
        {
            object p1 = _evalStack.Pop();
            p1 = GetConstantValue(p1);

            ExpressionNumericConstant result = (ExpressionNumericConstant)(p1);

            if (result == null)
            {
                throw new ArgumentException("Abs applies only to ExpressionNumericConstant", "p1");
            }
            if (result.Value != null)
            {
                result.Value = System.Math.Abs(Convert.ToDecimal(result.Value));
            }
            return result;
        }

        /// <summary>
        /// The first operand arrives already evaluated; each later one is a nested evaluator run
        /// only if everything before it was empty. Evaluation stops at the first non-empty value,
        /// and if all are empty the last evaluated constant, with its null Value, is returned. With
        /// one operand its constant is returned whatever its value.
        /// </summary>
        private object EvaluateCoalesceEmpty(ExpressionOperator eo)
        {
            int paramCount = eo.ParameterCount;
            object[] parameters = new object[paramCount];
            for (int i = paramCount - 1; i >= 0; i--)
            {
                parameters[i] = _evalStack.Pop();
            }
            ExpressionElement retVal = GetConstantValue(parameters[0]);
            if (retVal.Value != null)
            {
                return retVal;
            }
            for (int i = 1; i < paramCount; i++)
            {
                if (!(parameters[i] is MDXEvaluator))
                {
                    throw new ArgumentException("The parameters to CoalesceEmpty must be expressions.");
                }
                MDXEvaluator eval = (parameters[i] as MDXEvaluator);
                eval._cubeName = this._cubeName;
                // Each fallback inherits the cube name and the local current-member context, just
                // as the Iif branches do.
                eval.UpdateCurrentMemberContext(_localContextCurrentMemberMap);
                retVal = GetConstantValue(eval.BlockEvaluate(_dataCache));
                if (retVal.Value != null)
                {
                    // we found a non-empty
                    break;
                }
            }
            return retVal;
        }

        private object EvaluateInStr(ExpressionOperator eo)
        {
            // This is different from other functions in that it can have 2 or 3 parameters.  
            // The first match is returned if there are more than one match.
            int paramCount = eo.ParameterCount;
            if (paramCount < 2 || paramCount > 3)
            {
                throw new ArgumentException("InStr requires two or three parameters.");
            }
            // With two operands the stack top is the string to find and the one below it the
            // string to search. With three, those two are popped first and the starting position,
            // which was the first MDX argument, is popped last.
            object p2 = _evalStack.Pop();
            object p1 = _evalStack.Pop();

            p1 = GetConstantValue(p1);
            p2 = GetConstantValue(p2);

            if (!(p1 is ExpressionStringConstant))
            {
                throw new ArgumentException("InStr applies only to ExpressionStringConstant", "p1");
            }
            if (!(p2 is ExpressionStringConstant))
            {
                throw new ArgumentException("InStr applies only to ExpressionStringConstant", "p2");
            }

            string s1 = (p1 as ExpressionStringConstant).Value.ToString();
            string s2 = (p2 as ExpressionStringConstant).Value.ToString();
            int offset = 1;  // this offset is 1 based when it comes from MDX and we're converting it to a C#-compatible 0 based counter.
            
            if (paramCount == 3)
            {
                object p3 = _evalStack.Pop();
                p3 = GetConstantValue(p3);
                if (!(p3 is ExpressionNumericConstant))
                {
                    throw new ArgumentException("InStr requires a numeric constant as the first argument when it has 3 parameters", "p1");
                }
                offset = Convert.ToInt32((p3 as ExpressionNumericConstant).Value, 1);
            }
            // A start below 1 is rejected; the default of 1 searches from the beginning of the
            // string.
            if (offset < 1)
            {
                throw new ArgumentException("InStr requires the starting index to be greater than zero");
            }

            ExpressionNumericConstant result = new ExpressionNumericConstant();
            // IndexOf works with a 0-based index, so the 1-based start is lowered by one and the
            // 0-based hit raised by one: InStr(3, "abcabc", "c") searches from index 2, finds
            // index 2 and returns 3, while a miss gives -1 + 1 = 0. A start more than one past the
            // string's length makes String.IndexOf throw ArgumentOutOfRangeException.
            result.Value = s1.IndexOf(s2, offset - 1) + 1;
            return result;
        }
        #endregion
        #endregion
    }
}
