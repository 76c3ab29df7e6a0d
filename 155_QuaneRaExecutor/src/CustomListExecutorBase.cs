/*
 * Runs a custom list model through fixed stages: optional variable fixing, then member selection
 * by the subclass, complex filters, sorting, and finally trimming to root members, a number of
 * levels, or one expanded parent. Filtering removes members from the collection it is given.
 * Sorting builds a new collection in depth-first order, parents before their children. The
 * trimming loop depends on that order. ValidateMember and ValidateMembers reuse Calculate with
 * default parameters and keep the requested names that appear in its output.
 */
using System;
using System.Collections.Generic;

using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Custom;
using AlnoLix.Tools;
using EltaNor.Common;

namespace QuaneRa.Executor
{
    using ListObjectModel;

    internal abstract class CustomListExecutorBase : IListExecutor
    {
        /// <summary>
        /// Supplies the FormulaEvaluator used to fix variables in the list model.
        /// </summary>
        private IObjectModelRoot m_root;
        /// <summary>
        /// Only checked against null: variable fixing happens only when a callback was supplied.
        /// </summary>
        private IListExecutorCallback m_callback;

        /// <summary>
        /// Subclasses return the initial member set. Filtering and sorting below work on that
        /// collection.
        /// </summary>
        protected abstract MemberBaseCollection DoStructureSelection(CustomListModel listModel);

        public CustomListExecutorBase(IObjectModelRoot root, IListExecutorCallback callback)
        {
            m_root = root;
            m_callback = callback;
        }

        public IMemberDataReader Calculate(ListModel list, CalculationParameters parameters, IContextObject context)
        {
            // Fixing variables needs a context. A null context with FixVariables set throws, even
            // when no callback is present and no fixing would happen.
            if (context == null && parameters.FixVariables)
            {
                throw new DWCoreException("ListExecutor: Context is null");
            }
            if (parameters.FixVariables && m_callback != null)
            {
                // The evaluator returns a list model that replaces the incoming one for the rest
                // of the call.
                list = (ListModel)m_root.FormulaEvaluator.FixVariablesInList(list, context);
            }

            MemberBaseCollection mems = null;
            // Only custom list models go through selection, filtering and sorting.
            CustomListModel listModel = list as CustomListModel;
            if (listModel != null)
            {
                mems = DoStructureSelection(listModel);

                if (listModel.ComplexFilter != null &&
                    FilterHelpers.IsEnabled(listModel.ComplexFilter))
                {
                    // Members that fail the filter are removed from the collection, which is then
                    // returned.
                    mems = DoFilters(listModel.ComplexFilter, mems);
                }

                if (listModel.Sorting != null &&
                    listModel.Sorting.Enable.Value)
                {
                    mems = DoSorting(listModel.Sorting, mems);
                }
            }

            // With no root-only flag, no level expansion and no parent to expand, the whole
            // processed collection is returned untrimmed.
            if (
                (parameters.RootMembers == false) &&
                (parameters.LevelsToExpand == 0) &&
                (parameters.ParentToExpand == null))
            {
                return CustomHierarchyFactory.MemberCollectionToMemberDataReader(mems);
            }

            MemberBaseCollection resMems = new MemberBaseCollection();
            IMember expandedMember = null;
            // Single pass in collection order. Once the member whose unique name equals
            // ParentToExpand (culture-sensitive CompareTo) is met, each later member whose visible
            // parent is that member is added and skips the remaining checks. Children are
            // therefore picked up only when they follow their parent.
            foreach (IMember member in mems)
            {
                if (expandedMember != null)
                {
                    if (mems.VisibleParent(member) == expandedMember)
                    {
                        resMems.Add(member);
                        continue;
                    }
                }
                else if ((parameters.ParentToExpand != null) &&
                    (member.UniqueName.CompareTo(parameters.ParentToExpand) == 0))
                {
                    expandedMember = member;
                }

                // When RootMembers is set, members with no visible parent are kept. A member that
                // has a parent still falls through to the level check.
                if (parameters.RootMembers == true && mems.VisibleParent(member) == null)
                {
                    resMems.Add(member);
                }
                else
                {
                    // Depth is the number of visible ancestors. A member is kept when its depth is
                    // at most LevelsToExpand. Example: with LevelsToExpand 1, roots (depth 0) and
                    // their children (depth 1) stay and grandchildren (depth 2) are dropped.
                    if (parameters.LevelsToExpand > 0)
                    {
                        int cnt = 0;
                        IMember mem = mems.VisibleParent(member);
                        while (mem != null)
                        {
                            cnt++;
                            mem = mems.VisibleParent(mem);
                        }
                        if (parameters.LevelsToExpand >= cnt)
                        {
                            resMems.Add(member);
                        }
                    }
                }
            }
            return CustomHierarchyFactory.MemberCollectionToMemberDataReader(resMems);
        }

        /// <summary>
        /// Indexes are collected first because removing inside the foreach would invalidate the
        /// enumerator. Removal then runs from the last index back so earlier indexes stay valid.
        /// Example: misses at 1 and 3 remove index 3 first, then index 1.
        /// </summary>
        private MemberBaseCollection DoFilters(ComplexFilter complexFilter, MemberBaseCollection members)
        {
            int count = 0;
            List<Int32> deleteIndexes = new List<int>();
            foreach (IMember member in members)
            {
                if (! this.FitsToFilter(complexFilter, member))
                {
                    deleteIndexes.Add(count);
                }
                count++;
            }
            for (int i = deleteIndexes.Count - 1; i >= 0; i--)
            {
                members.RemoveAt(deleteIndexes[i]);
            }
            return members;
        }

        /// <summary>
        /// Combines the enabled child filters with the group's And, Or or Not. Disabled filters are
        /// skipped, and a group with no enabled filter yields false. And stops at the first miss,
        /// Or at the first hit, and Not returns true at the first miss. Otherwise the result is the
        /// outcome of the last filter checked, negated for Not.
        /// </summary>
        private bool FitsToFilter(ComplexFilter complexFilter, IMember member)
        {
            bool ret = false;
            foreach (FilterBase filterBase in complexFilter.Filters)
            {
                if (!filterBase.Enable.Value)
                {
                    continue;
                }

                bool fits = false;
                // complex
                if (filterBase is ComplexFilter)
                {
                    // Nested groups are evaluated recursively and count as a single filter in this
                    // group.
                    fits = FitsToFilter((ComplexFilter)filterBase, member);
                }
                else if (filterBase is Filter)
                {
                    Filter filter = (Filter)filterBase;

                    string val1 = "";
                    // The member is matched on its caption or its unique name, as the filter
                    // chooses.
                    if (filter.FilterBy == FilterBy.Caption)
                    {
                        val1 = member.Caption;
                    }
                    else if (filter.FilterBy == FilterBy.UName)
                    {
                        val1 = member.UniqueName;
                    }
                    string val2 = "";
                    if (filter.Value1 != null)
                    {
                        val2 = (string)filter.Value1;
                    }
                    // String comparisons lowercase both sides with the current culture and use
                    // culture-sensitive CompareTo. None behaves like Equals.
                    if (filter.Type == (TypedEnum)CompareType.String)
                    {
                        string val3 = "";
                        if (filter.Value2 != null)
                        {
                            val3 = (string)filter.Value2;
                            val3 = val3.ToLower();
                        }
                        val1 = val1.ToLower();
                        val2 = val2.ToLower();
                        ComparisonOperator op = (ComparisonOperator)filter.Operator1.Value;
                        switch (op)
                        {
                            case ComparisonOperator.None:
                            case ComparisonOperator.Equals:
                                fits = val1.CompareTo(val2) == 0;
                                break;
                            case ComparisonOperator.NotEquals:
                                fits = val1.CompareTo(val2) != 0;
                                break;
                            case ComparisonOperator.GreaterThan:
                                fits = val1.CompareTo(val2) > 0;
                                break;
                            case ComparisonOperator.LessThan:
                                fits = val1.CompareTo(val2) < 0;
                                break;
                            case ComparisonOperator.GreaterOrEqual:
                                fits = val1.CompareTo(val2) >= 0;
                                break;
                            case ComparisonOperator.LessOrEqual:
                                fits = val1.CompareTo(val2) <= 0;
                                break;
                            // Between excludes both bounds and NotBetween is its exact complement.
                            // Example: bounds "b" and "d" let "c" fit, while "b" and "d"
                            // themselves do not.
                            case ComparisonOperator.Between:
                                fits = (val1.CompareTo(val2) > 0) && (val1.CompareTo(val3) < 0);
                                break;
                            case ComparisonOperator.NotBetween:
                                fits = (val1.CompareTo(val2) <= 0) || (val1.CompareTo(val3) >= 0);
                                break;
                            case ComparisonOperator.Contains:
                                fits = val1.Contains(val2);
                                break;
                            case ComparisonOperator.ContainsNot:
                                fits = !val1.Contains(val2);
                                break;
                        }
                    }
                    else if (filter.Type == (TypedEnum)CompareType.WildCard)
                    {
                        // For wildcard and regular-expression filters, NotEquals is the only
                        // operator that changes the result, by negating the match. Every other
                        // operator takes the match as is.
                        fits = this.FitsWildCard(val1, val2);
                        if ((ComparisonOperator)filter.Operator1.Value == ComparisonOperator.NotEquals) fits = !fits;
                    }
                    else if (filter.Type == (TypedEnum)CompareType.RegularExpression)
                    {
                        fits = this.FitsRegularExpression(val1, val2);
                        if ((ComparisonOperator)filter.Operator1.Value == ComparisonOperator.NotEquals) fits = !fits;
                    }
                    else
                    {
                        // Any other compare type never fits.
                        fits = false;
                    }
                }

                // Example for Not over two enabled filters: hit then hit gives false, while hit
                // then miss stops at the miss and gives true.
                if (!fits)
                {
                    if (complexFilter.Function == (TypedEnum)LogicalOperator.And)
                    {
                        ret = false;
                        break;
                    }
                    else if (complexFilter.Function == (TypedEnum)LogicalOperator.Not)
                    {
                        ret = true;
                        break;
                    }
                    ret = fits;
                }
                else
                {
                    if (complexFilter.Function == (TypedEnum)LogicalOperator.Or)
                    {
                        ret = true;
                        break;
                    }
                    ret = fits;
                    if (complexFilter.Function == (TypedEnum)LogicalOperator.Not)
                    {
                        ret = false;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// A mask with more than one '*' never matches. Matching is case-insensitive by uppercasing
        /// each character. '?' consumes exactly one value character, and '*' jumps ahead so that
        /// the remaining mask characters line up with the end of the value.
        /// </summary>
        private bool FitsWildCard(string value, string mask)
        {
            bool asteriskPresent = false;

            for (int c = 0; c < mask.Length; c++)
            {
                if (mask[c] == '*')
                {
                    if (asteriskPresent)
                    {
                        return false;
                    }
                    else
                    {
                        asteriskPresent = true;
                    }
                }
            }

            int vP = 0;
            int mP = 0;
            while ((mP < mask.Length) && (vP < value.Length))
            {
                char chM = mask.ToUpper()[mP];
                mP++;
                switch (chM)
                {
                    case '*':
                        {
                            // Skip count is the value characters left minus the mask characters
                            // left. Example: value "abbc" with mask "A*C" reaches '*' with vP 1
                            // and mP 2, so the skip is 4-1-1 = 2. vP becomes 3, 'C' then matches
                            // the final 'c', and the call returns true.
                            int howManyCharsSkips = value.Length - vP - (mask.Length - mP);
                            // A zero or negative skip lets '*' match nothing and leaves vP
                            // unchanged.
                            if (howManyCharsSkips <= 0) continue;
                            vP += howManyCharsSkips;
                            break;
                        }
                    case '?':
                        vP++;
                        continue;
                    default:
                        int rez = (value.ToUpper()[vP] - chM);
                        vP++;
                        if (rez != 0) return false;
                        break;
                }
            }
            
            // Mask left over after the value ran out passes only if it is exactly "*", so a
            // trailing star may match an empty tail.
            if ((mP != mask.Length)
                && (mask.Substring(mP).CompareTo("*") != 0))
            {
                return false;
            }

            // The whole value must be consumed. A mask shorter than the value without a star fails
            // here.
            if(vP != value.Length)
            {
                return false;
            }
            return true;
        }

        

        /// <summary>
        /// The pattern is compiled for every member checked. Matching is case-sensitive, unlike the
        /// string and wildcard comparisons. A pattern that fails to parse throws ArgumentException,
        /// which is caught and counts as no match.
        /// </summary>
        private bool FitsRegularExpression(string value, string expression)
        {
            bool rezult = false;
            try
            {
                System.Text.RegularExpressions.Regex regExp = new System.Text.RegularExpressions.Regex(expression);
                rezult = regExp.IsMatch(value);
            }
            catch (System.ArgumentException)
            {
            }
            return rezult;
        }

        /// <summary>
        /// Starts the recursive sort from the members that have no visible parent.
        /// </summary>
        private MemberBaseCollection DoSorting(Sorting sorting, MemberBaseCollection members)
        {
            MemberBaseCollection received = new MemberBaseCollection();
            received = Sort(sorting, null, received, members);
            return received;
        }

        /// <summary>
        /// Selects the members whose visible parent is the given parent and sorts them once per
        /// criterion, last criterion first. Each one is appended and then followed at once by its
        /// own sorted subtree. Each level scans the whole input collection, and recursion depth
        /// equals tree depth.
        /// </summary>
        private MemberBaseCollection Sort(Sorting sorting, IMember parent, MemberBaseCollection result, MemberBaseCollection members)
        {
            List<IMember> mems = new List<IMember>();
            foreach(IMember member in members)
            {
                if (members.VisibleParent(member) == parent)
                {
                    mems.Add(member);
                }
            }
            for (int i = sorting.Criterias.Count; i > 0; i--)
            {
                mems.Sort(new MemberBaseComparer(sorting.Criterias[i - 1]));
            }
            foreach(IMember member in mems)
            {
                result.Add(member);
                result = Sort(sorting, member, result, members);
            }
            return result;
        }

        public IMemberDataReader GetDefaultMember(ListModel list, IContextObject context)
        {
            return null;
        }

        /// <summary>
        /// Wraps ValidateMembers for a single name. The result is true only when the list is
        /// non-null and that name is the first one returned.
        /// </summary>
        public bool ValidateMember(ListModel list, String memberUniqueName, IContextObject context)
        {
            bool retVal = false;
            List<String> validateMembers = new List<String>(1);
            validateMembers.Add(memberUniqueName);
            List<String> vm = ValidateMembers(list, validateMembers, context);
            if (list != null)
            {
                if ((vm.Count > 0) && (vm[0] == memberUniqueName))
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Runs Calculate with freshly constructed CalculationParameters and returns the requested
        /// names that occur in the result, in reader order. The dictionary serves only as a lookup
        /// set. A name listed twice in validatedMembers makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public List<String> ValidateMembers(ListModel list, List<String> validatedMembers, IContextObject context)
        {
            CalculationParameters parameters = new CalculationParameters();
            Dictionary<string, string> valids = new Dictionary<string, string>();
            foreach (var str in validatedMembers)
            {
                valids.Add(str, null);
            }
            IMemberDataReader vmReader = this.Calculate(list, parameters, context);
            List<String> validMembers = new List<String>();
            if (vmReader != null)
            {
                while (vmReader.Read())
                {
                    if (valids.ContainsKey(vmReader.MEMBER_UNIQUE_NAME))
                    {
                        validMembers.Add(vmReader.MEMBER_UNIQUE_NAME);
                    }
                }
            }

            return validMembers;
        }

        public String GetAttributeForUniqueName(ListModel list, IContextObject context, String uniqueName, String attributeName)
        {
            return null;
        }

        public List<string> GetExpandAllDrillPath(ListModel list, string expandedMember, IContextObject context)
        {
            return null;
        }

        public List<string> FixDrillPath(ListModel list, FixDrillPathParameters parameters, IContextObject context)
        {
            return null;
        }
        public string GetMDXForList(ListModel list, bool onlyStructureSelection)
        {
            return null;
        }
    }
}
