using System;
using System.Collections.Generic;
using System.Collections;
using Ixritra.PM.Database;

namespace Ixritra.PM
{
    public partial class MDXEvaluator : Evaluator
    {
        ///<summary>
        ///This function will evaluate a MDX '.Children' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateChildren(ExpressionOperator eo)
        {
            object variableAsParam = this.SetupForDotSomethingOperators();
            MDXMember m = (MDXMember)variableAsParam;
            if (m == null)
            {
                throw new ArgumentException(".Children applies to an MDXMember object only.", "p1");
            }
            // Calculated members have no children, so an empty set is returned without asking the
            // requester.
            if (m is MDXCalculatedMember)
                return new MDXSet();
            // The children are the descendants one level below the member, with the member itself
            // left out.
            MDXMemberCollection mc = _requester.GetDescendants(m, 1, DescendantsFlags.SELF, SelectionType.ALL);
            return CreateSetFromMemberCollection(mc);
        }
        ///<summary>
        ///This function will evaluate a MDX '.firstchild' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateFirstChild(ExpressionOperator eo)
        {
            object variableAsParam = this.SetupForDotSomethingOperators();
            MDXMember m = (MDXMember)variableAsParam;
            if (m == null)
            {
                throw new ArgumentException(".FirstChild applies to an MDXMember object only.", "p1");
            }
            // Calculated members have no children, so there is no first child. The same holds in
            // EvaluateLastChild.
            if (m is MDXCalculatedMember)
                return null;
            // Only the first child is requested. An empty result means the member is a leaf, and
            // null is returned.
            MDXMemberCollection mc = _requester.GetDescendants(m, 1, DescendantsFlags.SELF, SelectionType.FIRST);
            if (mc.Count > 0)
                return mc[0];
            return null;
        }

        ///<summary>
        ///This function will evaluate a MDX '.lastchild' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateLastChild(ExpressionOperator eo)
        {
            object variableAsParam = this.SetupForDotSomethingOperators();
            MDXMember m = (MDXMember)variableAsParam;
            if (m == null)
            {
                throw new ArgumentException(".LastChild applies to an MDXMember object only.", "p1");
            }
            if (m is MDXCalculatedMember)
                return null;
            // Only the last child is requested. An empty result means the member is a leaf, and
            // null is returned.
            MDXMemberCollection mc = _requester.GetDescendants(m, 1, DescendantsFlags.SELF, SelectionType.LAST);
            if (mc.Count > 0)
                return mc[0];
            return null;
        }

        ///<summary>
        ///This function will evaluate a MDX '.Siblings' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateSiblings(ExpressionOperator eo)
        {
            object variableAsParam = this.SetupForDotSomethingOperators();

            MDXMember m = variableAsParam as MDXMember;
            if (m == null)
            {
                throw new ArgumentException(".Siblings only works on an MDXMember.");
            }
            MDXMemberCollection mc;
            // A calculated member is not known to the requester, so its siblings are found through
            // its parent: the parent's children, or the hierarchy's root members when there is no
            // parent. The same pattern is used in FirstSibling and LastSibling.
            if (m is MDXCalculatedMember)
            {
                if (m.Parent == null)
                    mc = _requester.GetRootHierarchyMembers(m.ParentLevel.ParentHierarchy, SelectionType.ALL);
                else
                    mc = _requester.GetDescendants(m.Parent, 1, DescendantsFlags.SELF, SelectionType.ALL);
            }
            else
                mc = _requester.GetSiblings(m, SelectionType.ALL);
            return CreateSetFromMemberCollection(mc);
        }

        ///<summary>
        ///This function will evaluate a MDX '.FirstSibling' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateFirstSibling(ExpressionOperator eo)
        {
            object variableAsParam = this.SetupForDotSomethingOperators();

            MDXMember m = variableAsParam as MDXMember;
            if (m == null)
            {
                throw new ArgumentException(".FirstSibling only works on an MDXMember.");
            }
            MDXMemberCollection mc;
            if (m is MDXCalculatedMember)
            {
                if (m.Parent == null)
                    mc = _requester.GetRootHierarchyMembers(m.ParentLevel.ParentHierarchy, SelectionType.FIRST);
                else
                    mc = _requester.GetDescendants(m.Parent, 1, DescendantsFlags.SELF, SelectionType.FIRST);
            }
            else
                mc = _requester.GetSiblings(m, SelectionType.FIRST);
            // mc is checked for null as well as for being empty. Both cases give a null result.
            if ((mc != null) && (mc.Count > 0))
                return mc[0];
            return null;
        }

        ///<summary>
        ///This function will evaluate a MDX '.LastSibling' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateLastSibling(ExpressionOperator eo)
        {
            object variableAsParam = this.SetupForDotSomethingOperators();

            MDXMember m = variableAsParam as MDXMember;
            if (m == null)
            {
                throw new ArgumentException(".LastSibling only works on an MDXMember.");
            }
            MDXMemberCollection mc;
            if (m is MDXCalculatedMember)
            {
                if (m.Parent == null)
                    mc = _requester.GetRootHierarchyMembers(m.ParentLevel.ParentHierarchy, SelectionType.LAST);
                else
                    mc = _requester.GetDescendants(m.Parent, 1, DescendantsFlags.SELF, SelectionType.LAST);
            }
            else
                mc = _requester.GetSiblings(m, SelectionType.LAST);
            if ((mc != null) && (mc.Count > 0))
                return mc[0];
            return null;
        }

        ///<summary>
        ///This function will evaluate a MDX '.CurrentMember' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateCurrentMember(ExpressionOperator eo)
        {
            object variableAsParam = this.SetupForDotSomethingOperators();

            MDXMember m = null;
            // For a dimension, no hierarchy is passed, so the dimension's current member is
            // returned. For a hierarchy, the member is looked up within its parent dimension.
            if (variableAsParam is MDXDimension)
                m = GetCurrentMember(variableAsParam as MDXDimension, null);
            else if (variableAsParam is MDXHierarchy)
                m = GetCurrentMember((variableAsParam as MDXHierarchy).ParentDimension,
                    variableAsParam as MDXHierarchy);
            else
                throw new ArgumentException("Argument to CurrentMember must be a Dimension or Hierarchy", "p1");
            return m;
        }

        ///<summary>
        ///This function will evaluate a MDX '.DataMember' call and return the member represented by it.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateDataMember(ExpressionOperator eo)
        {
            object variableAsParam = this.SetupForDotSomethingOperators();
            MDXMember m = variableAsParam as MDXMember;
            if (m == null)
                throw new ArgumentException("DataMember only works on a member.", "p1");
            // The DataMember flag is set on the member object itself, not on a copy. Every later
            // use of this same instance will carry the flag.
            m.SpecialHandling |= MDXMember.SpecialHandlingCodes.DataMember;
            return m;
        }

        ///<summary>
        /// This function will evaluate a MDX '.DefaultMember' call and return the member represented by it.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateDefaultMember(ExpressionOperator eo)
        {
            object variableAsParam = this.SetupForDotSomethingOperators();
            MDXDimension dim = null;
            MDXHierarchy hier = null;
            if (variableAsParam is MDXDimension)
            {
                dim = variableAsParam as MDXDimension;
            }
            else if (variableAsParam is MDXHierarchy)
            {
                // A level resolves to the default member of the hierarchy that owns it.
                hier = variableAsParam as MDXHierarchy;
                dim = hier.ParentDimension;
            }
            else if (variableAsParam is MDXLevel)
            {
                MDXLevel level = variableAsParam as MDXLevel;
                dim = level.ParentHierarchy.ParentDimension;
                hier = level.ParentHierarchy;
            }
            else
            {
                throw new ArgumentException("Argument to CurrentMember must be a Dimension, Hierarchy or Level", "p1");
            }
            MDXMember m = _requester.GetDefaultMember(dim, hier);
            return m;
        }


        ///<summary>
        ///This function will evaluate a MDX '.Levels' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateLevels(ExpressionOperator eo)
        {
            // The level selector (the second argument) is on top of the stack, so it is popped
            // before the hierarchy it applies to.
            object iposLevelParam = _evalStack.Pop();
            int iposLevel = -1;
            string sposLevel = null;
            // A number selects a level by position and a string selects it by name. The unused one
            // stays at -1 or null for the requester.
            if (iposLevelParam is ExpressionNumericConstant)
                iposLevel = Convert.ToInt32(((ExpressionNumericConstant)iposLevelParam).Value);
            else if (iposLevelParam is ExpressionStringConstant)
            {
                sposLevel = ((ExpressionStringConstant)iposLevelParam).Value.ToString();
                // With EQL-style names, the reference quotes are stripped from the level name
                // before lookup.
                if (_memberNameType == UniqueMemberNameTypes.EQL)
                    sposLevel = this.StripReferenceQuotes(sposLevel);
            }
            else
                throw new ArgumentException("Expected an number or string for p2 and found something else.", "p2");
            object variableAsParam = this.SetupForDotSomethingOperators();
            // A dimension stands for its first hierarchy. This also holds in EvaluateHLevels.
            if (variableAsParam is MDXDimension)
                variableAsParam = ((MDXDimension)variableAsParam).Hierarchies[0];
            if (!(variableAsParam is MDXHierarchy))
            {
                throw new ArgumentException(".Levels expected a hierarchy and found something else.", "p1");
            }
            MDXHierarchy h = variableAsParam as MDXHierarchy;

            MDXLevel l = _requester.GetLevel(h.UniqueName, iposLevel, sposLevel);
            return l;
        }

        ///<summary>
        ///This function will evaluate a MDX '.Hierarchy(x)..Levels' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateHLevels(ExpressionOperator eo)
        {
            object variableAsParam = this.SetupForDotSomethingOperators();

            if (variableAsParam is MDXDimension)
                variableAsParam = ((MDXDimension)variableAsParam).Hierarchies[0];
            if (!(variableAsParam is MDXHierarchy))
            {
                throw new ArgumentException(".Levels expected a hierarchy and found something else.", "p1");
            }
            MDXHierarchy h = variableAsParam as MDXHierarchy;
            MDXLevelCollection lc = h.Levels;
            return lc;
        }



        ///<summary>
        ///This function will evaluate a MDX '.Members' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateMembers(ExpressionOperator eo)
        {
            object variableAsParam = this._evalStack.Pop();
            // The only argument is a string naming the members. It is resolved from the string
            // itself, not from an object on the stack.
            ExpressionStringConstant pstr = (ExpressionStringConstant)variableAsParam;
            if (pstr == null || pstr.Value == null)
                throw new ArgumentException("The argument to the Members function must be a string.");
            return this.CreateMemberFromString(pstr, false);
        }


        ///<summary>
        ///This function will evaluate a MDX '.Hierarchy(X).Members' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateHMembers(ExpressionOperator eo)
        {
            object variableAsParam = this.SetupForDotSomethingOperators();
            MDXElement element = (MDXElement)variableAsParam;
            if (element == null)
                throw new ArgumentNullException("Evaluate Members cannot take a null parameter");
            MDXMemberCollection mc = _requester.GetAllHierarchyMembers(element);
            return CreateSetFromMemberCollection(mc);
        }

        /// <summary>
        /// This function will evaluate a MDX '[member]:[member]' call.
        /// </summary>
        /// <param name="eo">The operator to be evaluated.</param>
        /// <returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateRange(ExpressionOperator eo)
        {
            object variableAsParam2 = this._evalStack.Pop();
            object variableAsParam1 = this._evalStack.Pop();
            MDXMember m1 = variableAsParam1 as MDXMember;
            MDXMember m2 = variableAsParam2 as MDXMember;
            if ((m1 == null) || (m2 == null))
                throw new ArgumentException("The parameters to ':' must be Members.");
            // A range needs positions in the hierarchy, and calculated members have none, so they
            // are rejected here.
            if ((m1 is MDXCalculatedMember) || (m2 is MDXCalculatedMember))
            {
                throw new ArgumentException("The ':' operator does not support calculated members");
            }
            MDXMemberCollection tuples = _requester.GetRange(m1, m2);
            return CreateSetFromMemberCollection(tuples);
        }

        /// <summary>
        /// Fills a set object from a member collection.
        /// </summary>
        /// <param name="members">The member collection that will contains the members that will be added to the set.</param>
        /// <returns>A set object that contains the members from the collection.</returns>
        private MDXSet CreateSetFromMemberCollection(MDXMemberCollection members)
        {

            MDXSet s = new MDXSet();
            // An empty collection gives an empty set with no hierarchies filled in.
            if (members.Count < 1)
                return s;

            // The capacity is set up front because the final count is known, which avoids the list
            // growing over and over while tuples are added.
            s.Tuples.Capacity = members.Count;
            bool hierFilled = false;
            for (int i = 0; i < members.Count; i++)
            {
                MDXMember m = members[i];
                MDXTuple t = new MDXTuple();
                t.Members.Add(m);
                s.Tuples.Add(t);
                // Each member becomes a one-member tuple. The set's hierarchies are filled once,
                // from the first tuple only.
                if (!hierFilled && s.Tuples.Count > 0)
                {
                    FillHierarchyFromTuple(s.Hierarchies, s.Tuples[0]);
                    hierFilled = true;
                }
            }
            return s;
        }

        /// <summary>
        /// This function will evaluate a MDX '.AllMembers' call and return the set of members represented.
        /// </summary>
        /// <param name="eo">The operator to be evaluated.</param>
        /// <returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateAllMembers(ExpressionOperator eo)
        {
            object variableAsParam = this.SetupForDotSomethingOperators();

            MDXElement element = (MDXElement)variableAsParam;
            if (element == null)
                throw new ArgumentNullException("Evaluate AllMembers cannot take a null parameter");
            MDXMemberCollection mc = _requester.GetAllHierarchyMembers(element);
            MDXSet s = CreateSetFromMemberCollection(mc);
            // Calculated members replace matching ones only when the argument is a dimension or
            // hierarchy. For other elements they are only added.
            bool addReplace = false;
            if ((variableAsParam is MDXDimension) || (variableAsParam is MDXHierarchy))
            {
                addReplace = true;
            }
            AddCalculatedMembers(s, addReplace);
            return s;
        }

        /// <summary>
        /// This function will evaluate a MDX '.RootMembers' call.
        /// </summary>
        /// <param name="eo">The operator to be evaluated.</param>
        /// <returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateRootMembers(ExpressionOperator eo)
        {
            object variableAsParam = this.SetupForDotSomethingOperators();

            MDXHierarchy h = (MDXHierarchy)variableAsParam;
            if (h == null)
            {
                throw new ArgumentException(".Rootmembers only applies to a hierarchy.");
            }
            MDXMemberCollection mc = _requester.GetRootHierarchyMembers(h, SelectionType.ALL);
            return CreateSetFromMemberCollection(mc);
        }




        /// <summary>
        /// This function will evaluate a MDX 'Descendent()' call.
        /// </summary>
        /// <param name="eo">The operator to be evaluated.</param>
        /// <returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateDescendants(ExpressionOperator eo)
        {
            // check the number of params passed in.
            if (eo.ParameterCount < 1 || eo.ParameterCount > 3)
                throw new ArgumentException("Descendants function must have between 1 and 3 parameters.", "eo");

            int numparams = eo.ParameterCount;

            // set up the defaults
            DescendantsFlags flag = DescendantsFlags.SELF;
            int howManyLevelsDeep = 0;
            MDXLevel l = null;

            // Parameters come off the stack in reverse order. The flag (third) is popped first,
            // then the level or depth (second), then the member (first).
            if (numparams == 3)
            {
                object param3 = _evalStack.Pop();
                if (!(param3 is ExpressionStringConstant))
                    throw new ArgumentException("Third parameter to Descendants must be the flags.");
                // The flag text is matched to a DescendantsFlags name ignoring case. Text that
                // matches no name makes Enum.Parse throw.
                flag = (DescendantsFlags)Enum.Parse(typeof(DescendantsFlags), ((ExpressionStringConstant)param3).Value.ToString(), true);
            }
            if (numparams >= 2)
            {
                object param2 = _evalStack.Pop();
                if (param2 is MDXLevel)
                    l = param2 as MDXLevel;
                else if (param2 is ExpressionNumericConstant)
                    howManyLevelsDeep = Convert.ToInt32(((ExpressionNumericConstant)param2).Value);
                else if (param2 == null && flag == DescendantsFlags.SELF_AND_AFTER)
                    howManyLevelsDeep = 999999;
            }

            object param1 = _evalStack.Pop();

            MDXMember m = (MDXMember)param1;
            if (m == null)
            {
                throw new ArgumentException("First parameter to Descendants must be an MDXMember");
            }
            // Calculated members have no stored descendants, so an empty set is returned without
            // asking the requester.
            if (m is MDXCalculatedMember)
                return new MDXSet();
            // With only the member given, the defaults above are replaced by depth 0 with AFTER,
            // so the flag set earlier has no effect in this case.
            if (numparams == 1)
            {
                howManyLevelsDeep = 0;
                flag = DescendantsFlags.AFTER;
            }
            MDXMemberCollection mc = null;
            // When a level was given, it takes the place of a numeric depth. howManyLevelsDeep is
            // then ignored.
            if (l == null)
                mc = _requester.GetDescendants(m, howManyLevelsDeep, flag, SelectionType.ALL);
            else
                mc = _requester.GetDescendants(m, l, flag, SelectionType.ALL);

            return CreateSetFromMemberCollection(mc);

        }

        ///<summary>
        ///This function will evaluate a MDX 'Distinct()' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateDistinct(ExpressionOperator eo)
        {
            object param1 = _evalStack.Pop();

            MDXSet ms = param1 as MDXSet;
            if (ms == null)
                throw new ArgumentException("The argument to Distinct must be a set.", "p1");

            // Duplicates are removed from the argument set in place, and that same set is
            // returned.
            ms.Tuples.RemoveAllDuplicates();

            return ms;
        }

        ///<summary>
        ///This function will evaluate a MDX 'Except()' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateExcept(ExpressionOperator eo)
        {
            if (eo.ParameterCount < 2 || eo.ParameterCount > 3)
                throw new ArgumentException("Except requires 2 or 3 parameters.");
            bool removeAll = false;
            if (eo.ParameterCount == 3)
            {
                object param3 = _evalStack.Pop();
                ExpressionStringConstant p = (ExpressionStringConstant)param3;
                // The only optional third argument allowed is ALL, compared ignoring case. When it
                // is given, duplicates are removed too.
                if (p == null || string.Compare(p.Value.ToString(), "ALL", StringComparison.OrdinalIgnoreCase) != 0)
                    throw new ArgumentException("Third parameter to Except can only be ALL", "p2");
                removeAll = true;
            }
            // The set to subtract is on top of the stack, so it is popped before the set it is
            // taken from.
            object param2 = _evalStack.Pop();
            object param1 = _evalStack.Pop();


            MDXSet p1 = (MDXSet)param1;
            MDXSet p2 = (MDXSet)param2;
            if (p1 == null || p2 == null)
                throw new ArgumentException("First two parameters to Except must be MDXSets.");
            p1 = p1.Except(p2, removeAll);
            return p1;
        }

        ///<summary>
        ///This function will evaluate a MDX 'Hierarchize()' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateHierarchize(ExpressionOperator eo)
        {
            object param1 = _evalStack.Pop();

            bool postparam = false;
            // With two arguments, the POST flag is on top of the stack and the set lies underneath
            // it, so param1 is read again.
            if (eo.ParameterCount == 2)
            {
                ExpressionStringConstant p = (ExpressionStringConstant)param1;
                if (p == null || string.Compare(p.Value.ToString(), "POST", StringComparison.OrdinalIgnoreCase) != 0)
                    throw new ArgumentException("Second parameter to Hierarchize can only be POST", "p2");
                param1 = _evalStack.Pop();
                postparam = true;
            }

            MDXSet ms = (MDXSet)param1;
            if (ms == null)
                throw new ArgumentException("Argument to Hierarchize must be a set.", "p1");

            Dictionary<MDXTuple, List<MDXTuple>> hMapper = new Dictionary<MDXTuple, List<MDXTuple>>();

            for (int i = 0; i < ms.Tuples.Count; i++)
            {
                MDXTuple tuple = ms.Tuples[i];
                bool changedMembers = false;

                MDXTuple newTuple = null;

                // Only calculated members are replaced, because the requester orders the set by
                // its hierarchy and calculated members have no position there of their own. Each
                // one takes the position of a real member from its own hierarchy.
                for (int j = 0; j < tuple.Members.Count; j++)
                {
                    if (tuple.Members[j] is MDXCalculatedMember)
                    {
                        MDXCalculatedMember calc = tuple.Members[j] as MDXCalculatedMember;

                        MDXMember newMember; 

                        // A calculated member with no parent is placed after the last member of
                        // its whole hierarchy. With a parent, it is placed after that parent's
                        // last child (calculated children included), so it sorts at the end of its
                        // sibling group.
                        if (calc.Parent == null)
                        {
                            MDXMemberCollection mc = _requester.GetAllHierarchyMembers(calc.ParentLevel.ParentHierarchy);
                            newMember = mc[mc.Count - 1];
                        }
                        else
                        {
                            MDXMemberCollection mc = _requester.GetDescendants(calc.Parent, 1, DescendantsFlags.INCLUDECALCULATED
                                | DescendantsFlags.SELF_AND_AFTER, SelectionType.LAST);
                            newMember = mc[0];

                        }
                        // The copy is made only when the first calculated member turns up, so
                        // tuples with no calculated members keep their original reference and
                        // never go into the map.
                        if (!changedMembers)
                        {
                            newTuple = new MDXTuple();
                            newTuple.Members.AddRange(tuple.Members);
                            changedMembers = true;
                        }
                        newTuple.Members[j] = newMember;
                    }
                }
                if (changedMembers)
                {
                    if (hMapper.ContainsKey(newTuple))
                    {
                        List<MDXTuple> oldTuples = hMapper[newTuple];
                        oldTuples.Add(ms.Tuples[i]);
                        ms.Tuples[i] = newTuple;
                    }
                    else
                    {
                        List<MDXTuple> tl = new List<MDXTuple>();
                        tl.Add(ms.Tuples[i]);
                        hMapper.Add(newTuple, tl);
                        ms.Tuples[i] = newTuple;
                    }
                }
                
            }
            _requester.Hierarchize(ms, postparam);
            if (hMapper.Count > 0)
            {
                if (!postparam)
                {
                    for (int i = ms.Tuples.Count - 1; i >= 0; i--)
                    {
                        List<MDXTuple> tl;
                        if (hMapper.TryGetValue(ms.Tuples[i], out tl))
                        {
                            MDXTuple tp = tl[tl.Count - 1];
                            tl.RemoveAt(tl.Count - 1);
                            if (tl.Count == 0)
                                hMapper.Remove(ms.Tuples[i]);
                            ms.Tuples[i] = tp;

                        }
                    }
                }
                else
                {
                    for (int i = 0; i < ms.Tuples.Count; i++)
                    {
                        List<MDXTuple> tl;
                        if (hMapper.TryGetValue(ms.Tuples[i], out tl))
                        {
                            MDXTuple tp = tl[0];
                            tl.RemoveAt(0);
                            if (tl.Count == 0)
                                hMapper.Remove(ms.Tuples[i]);
                            ms.Tuples[i] = tp;
                        }
                    }
                }
            }


            return ms;
        }

        ///<summary>
        ///This function will evaluate a MDX 'CrossJoin()' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateCrossJoin(ExpressionOperator eo)
        {
            // The second set is on top of the stack, so it is popped first. The order of the sets
            // passed to CrossJoin follows the order they were written in.
            object param2 = _evalStack.Pop();
            object param1 = _evalStack.Pop();

            MDXSet s1 = (MDXSet)param1;
            MDXSet s2 = (MDXSet)param2;
            if (s1 == null || s2 == null)
                throw new ArgumentException("CrossJoin requires two MDXSets as parameters.");
            return MDXSet.CrossJoin(s1, s2);
        }

        ///<summary>
        ///This function will evaluate a MDX 'Count()' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateCount(ExpressionOperator eo)
        {
            ExpressionNumericConstant e = new ExpressionNumericConstant();
            // Only INCLUDEEMPTY is accepted, compared ignoring case. It does not change the
            // result, because every tuple is counted.
            if (eo.ParameterCount == 2)
            {
                object no = _evalStack.Pop();
                ExpressionStringConstant esc = no as ExpressionStringConstant;

                if (esc == null)
                    throw new ArgumentException("Count expected a string constant for the second parameter and found something else.", "p2");

                string s = esc.Value.ToString();
                if (string.Compare(s, "includeempty", StringComparison.InvariantCultureIgnoreCase) != 0)
                    throw new ArgumentException("Only the INCLUDEEMPTY flag is currently supported.", "p2");

            }

            object param1 = _evalStack.Pop();
            MDXSet s1 = (MDXSet)param1;
            if (s1 != null)
                e.Value = s1.Tuples.Count;
            else
                throw new ArgumentException("Count expected a set.", "p1");
            return e;

        }

        ///<summary>
        ///This function will evaluate a MDX '.Count' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateDotCount(ExpressionOperator eo)
        {
            ExpressionNumericConstant e = new ExpressionNumericConstant();
            object target = this.SetupForDotSomethingOperators();


            // A set counts its tuples and a tuple counts its members. Any other collection reports
            // its own Count.
            if (target is MDXSet)
                e.Value = (target as MDXSet).Tuples.Count;
            else if (target is MDXTuple)
                e.Value = (target as MDXTuple).Members.Count;
            else if (target is CollectionBase)
                e.Value = (target as CollectionBase).Count;
            else
                throw new ArgumentException("Count expected either a collection, a tuple or a set.", "p1");

            return e;
        }



        ///<summary>
        ///This function will evaluate a MDX '{ }' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateSet(ExpressionOperator eo)
        {
            MDXSet s = new MDXSet();
            int numparams = eo.ParameterCount;
            if (numparams == 0)
                return s;
            object[] o = new object[numparams];

            // Arguments are popped in reverse and stored by index, so o keeps the order they were
            // written in. Example: for {a, b, c}, c is popped first and stored in o[2].
            for (int i = numparams - 1; i >= 0; i--)
            {
                object param = _evalStack.Pop();
                if (param is MDXMember)
                {
                    MDXTuple t = new MDXTuple();
                    t.Members.Add((MDXMember)param);
                    param = t;
                    // A bare member is wrapped in a one-member tuple so the set only ever holds
                    // tuples.
                    o[i] = param;
                }
                else if (param is MDXTuple || param is MDXSet)
                {
                    o[i] = param;
                }
                else if (param == null)
                {
                    // Null arguments are kept as empty slots and skipped by the loop below. They
                    // add nothing to the set.
                    o[i] = null;
                }
                else
                {
                    throw new ArgumentException("Expected a tuple or set and found something else.", "param");
                }
            }

            bool hierFilled = false;
            for (int i = 0; i < eo.ParameterCount; i++)
            {

                if (o[i] is MDXTuple)
                {
                    s.Tuples.Add(o[i] as MDXTuple);
                }
                else if (o[i] is MDXSet)
                {
                    // A nested set is merged with Union, which returns a new set and brings that
                    // set's hierarchies with it. For this reason the hierarchy fill below is
                    // marked as done.
                    s = s.Union(o[i] as MDXSet, true);
                    hierFilled = true;
                }
                // The set's hierarchies are taken once, from its first tuple. Tuples added later
                // are assumed to have the same shape.
                if (!hierFilled && s.Tuples.Count > 0)
                {
                    FillHierarchyFromTuple(s.Hierarchies, s.Tuples[0]);
                    hierFilled = true;
                }

            }

            return s;
        }

        ///<summary>
        ///This function will evaluate a MDX '( )' tuple call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateTuple(ExpressionOperator eo)
        {
            MDXTuple tuple = new MDXTuple();
            int numparams = eo.ParameterCount;
            if (numparams == 0)
                return tuple;
            MDXMember[] members = new MDXMember[numparams];

            // Members are popped in reverse so the tuple keeps the order they were written in.
            for (int i = numparams - 1; i >= 0; i--)
            {
                object param = _evalStack.Pop();

                members[i] = (MDXMember)param;
                if (members[i] == null)
                    throw new ArgumentException("Expected a member and found something else.", "param");

            }
            MDXMember current = null;
            for (int i = 0; i < numparams; i++)
            {
                current = members[i];

                tuple.Members.Add(current);
            }

            return tuple;
        }

        /// <summary>
        /// This function will evaluate a MDX '.UniqueName.Format()' call.
        /// THIS IS NOT GENERAL PURPOSE!
        /// </summary>
        /// <param name="eo">The operator to be evaluated.</param>
        /// <returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateUniqueNameFmt(ExpressionOperator eo)
        {
            object o = null;
            return o;
        }

        ///<summary>
        ///This function will evaluate a MDX 'UniqueName' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateUniqueNameOper(ExpressionOperator eo)
        {
            ExpressionStringConstant uniqueName = new ExpressionStringConstant();

            object main = this.SetupForDotSomethingOperators();

            // A calculated member's unique name is returned as it is stored, without formatting it
            // for the client. The same holds in MemberToStr.
            if (main is MDXCalculatedMember)
            {
                uniqueName.Value = (main as MDXCalculatedMember).UniqueName;
                return uniqueName;
            }


            string mdxUniqueName = string.Empty;
            // A null argument gives an empty name rather than an error. The same holds in
            // MemberToStr and Name.
            if (main == null)
                mdxUniqueName = string.Empty;
            else if (main is MDXMember)
            {
                mdxUniqueName = (main as MDXMember).UniqueName;
            }
            else if (main is MDXLevel)
            {
                mdxUniqueName = (main as MDXLevel).UniqueName;
            }
            else if (main is MDXHierarchy)
            {
                mdxUniqueName = (main as MDXHierarchy).UniqueName;
            }
            else if (main is MDXDimension)
            {
                mdxUniqueName = (main as MDXDimension).UniqueName;
            }
            else
            {
                throw new ArgumentException(".UniqueName expected a member, level, hierarchy, or dimension.", "p1");
            }
            // Every other unique name is put into the client's format before it is returned.
            uniqueName.Value = _requester.FormatUniquenameForClient(mdxUniqueName);
            return uniqueName;
        }

        ///<summary>
        ///This function will evaluate a MDX 'MemberToStr' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateMemberToStr(ExpressionOperator eo)
        {
            ExpressionStringConstant uniqueName = new ExpressionStringConstant();

            object main = this._evalStack.Pop();

            if (main is MDXCalculatedMember)
            {
                uniqueName.Value = (main as MDXCalculatedMember).UniqueName;
                return uniqueName;
            }


            string mdxUniqueName = string.Empty;
            if (main == null)
                mdxUniqueName = string.Empty;
            else if (main is MDXMember)
            {
                mdxUniqueName = (main as MDXMember).UniqueName;
            }
            else
            {
                throw new ArgumentException("MemberToStr expected a member.", "p1");
            }
            uniqueName.Value = _requester.FormatUniquenameForClient(mdxUniqueName);
            return uniqueName;
        }


        /// <summary>
        /// Evaluates a '.Name' call. For members and levels, their details are loaded first so that
        /// Name is filled in. For hierarchies and dimensions, the name is read directly.
        /// </summary>
        private object EvaluateName(ExpressionOperator eo)
        {
            ExpressionStringConstant name = new ExpressionStringConstant();
            object main = this.SetupForDotSomethingOperators();
            if (main == null)
                name.Value = string.Empty;
            else if (main is MDXMember)
            {
                RetrieveMemberInfo(main as MDXMember);
                name.Value = (main as MDXMember).Name;
            }
            else if (main is MDXLevel)
            {
                _requester.RetrieveLevelInfo(main as MDXLevel);
                name.Value = (main as MDXLevel).Name;
            }
            else if (main is MDXHierarchy)
            {

                name.Value = (main as MDXHierarchy).Name;
            }
            else if (main is MDXDimension)
            {

                name.Value = (main as MDXDimension).Name;
            }
            else
            {
                throw new ArgumentException(".Name expected a member, level, hierarchy, or dimension.", "p1");
            }
            return name;
        }

        ///<summary>
        /// This function will evaluate a MDX '.Level' call.
        ///</summary>
        ///<param name="eo">The operator to be evaluated.</param>
        ///<returns>An object that represents the result of the evaluation.</returns>
        private object EvaluateLevel(ExpressionOperator eo)
        {
            MDXLevel ml = null;
            object main = this.SetupForDotSomethingOperators();
            MDXMember m = main as MDXMember;
            if (m != null)
            {
                // The member's details are loaded first so that ParentLevel is filled in before it
                // is read.
                RetrieveMemberInfo(m);
                ml = m.ParentLevel;
            }
            else
            {
                throw new ArgumentException(".Level expected a member.", "p1");
            }
            return ml;
        }
    }


}
