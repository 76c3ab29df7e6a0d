/*
 * Turns a ComplexFilter tree from the list object model into an MDX expression that filters an
 * input set. Transform first stores the ListTransformer that every helper reads, then tries one of
 * two Alea routes: FilterXX functions for a lone value filter, or a chained or Distinct-unioned
 * FilterXX tree that CanWeOptimizeAleaFilters checks and DoOptimizedFiltersForAlea builds.
 * Otherwise it writes Filter(input, condition), where DoFilters recurses through the tree and
 * hands leaves to DoValueFilter or DoOtherFilter. The output is either a Set definition in Result,
 * or, in dynamic mode, a StrToSet(CStr(...)) expression in NamedSet. Along the way it sets flags
 * on the shared ListTransformer, such as DependsOnData, UsesFormula and DynamicCalculationError.
 */
using System;
using System.Collections.Generic;
using System.Text;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.DatabaseInterfaces;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Executor.ListToMdx
{
    /// <summary>
    /// Holds the output of the most recent Transform call. Result and NamedSet only mean something
    /// after Transform has returned, and a second call overwrites both, together with the stored
    /// ListTransformer.
    /// </summary>
    internal class FiltersTransformer
    {
        //
        // MEMBERS
        //

        private ListTransformer m_listTransformer;
        /// <summary>
        /// Text of the Set definition built by Transform. It is left empty in dynamic mode, where
        /// the whole expression moves into m_strNamedSet, and also when no filter condition was
        /// produced.
        /// </summary>
        private string m_strMdx;
        /// <summary>
        /// Name the caller uses to reference the filtered set. It is the given output name, a
        /// generated [__&lt;PartOfSetName&gt;_filters] name, or, in dynamic mode, a
        /// StrToSet(CStr("...")) expression that holds the whole set text.
        /// </summary>
        private string m_strNamedSet;

        public string Result { get { return m_strMdx; } }
        public string NamedSet { get { return m_strNamedSet; } }
        
        //
        // METHODS
        //

        public bool Transform(ListTransformer listTransformer, QuaneRa.Executor.ListObjectModel.ComplexFilter complexFilter, String strInputSet,String strNameForOutpuSet)
        {
            // Stored first because DoFilters, DoValueFilter, DoOtherFilter and the Alea helpers
            // read the provider, database and list settings through this field.
            m_listTransformer = listTransformer;

            // Chooses the output set name. Outside dynamic mode a null or empty name becomes a
            // generated one; for example, PartOfSetName "Products" gives [__Products_filters]. In
            // dynamic mode the name starts empty and is later replaced by the StrToSet(CStr(...))
            // wrapper.
            if ((strNameForOutpuSet == null) || (strNameForOutpuSet.Length == 0))
                if (listTransformer.DynamicMode)
                    m_strNamedSet = "";
                else
                    m_strNamedSet = "[__" + m_listTransformer.PartOfSetName + "_filters]";
            else
            {
                if (listTransformer.DynamicMode)
                    m_strNamedSet = "";
                else
                    m_strNamedSet = strNameForOutpuSet;
            }

            StringBuilder mdx = new StringBuilder(4096);

            // With MakeOneSet no prefix or closing quote is written, so the result is a bare set
            // expression that the caller embeds itself. Otherwise the text opens either as a
            // quoted Set definition or as a string literal meant for StrToSet.
            if (!listTransformer.MakeOneSet)
            {
                // In dynamic mode with DoubleQuotes the input set ends up inside a double-quoted
                // literal, so each double quote in it is doubled to keep the literal intact; a set
                // containing "x" becomes ""x"".
                if (listTransformer.DynamicMode && listTransformer.DoubleQuotes)
                    strInputSet = strInputSet.Replace("\"", "\"\"");

                if (!listTransformer.DynamicMode)
                {
                    // Non-dynamic output has the form  Set <name> as   '<expression>' . The single
                    // quote opened here is closed with "' " (or "'" on the pass-through paths)
                    // before returning.
                    mdx.Append("  Set ");
                    mdx.Append(m_strNamedSet);
                    mdx.Append(" as   '");
                }
                else
                    mdx.Append("\"");
            }

            // The Alea routes are tried only when the provider reports some filter-function
            // support. Whenever none of them returns, control falls through to the generic
            // Filter() expression at the end, which reuses the prefix already in mdx.
            if (m_listTransformer.DbDescriptor.Provider == ProviderType.Alea && m_listTransformer.IsNewFilterFunctionSupported() != FilterFunctionSupport.NoFilter)
            {
                // Optimization for a Filter(Set,Filter(Value)) filter set
                if (complexFilter.Filters != null && complexFilter.Filters.Count == 1 && complexFilter.Filters[0] is QuaneRa.Executor.ListObjectModel.Filter)
                {
                    // The lone child is a plain Filter. Only a value filter without custom MDX can
                    // be expressed with the FilterXX functions below.
                    QuaneRa.Executor.ListObjectModel.Filter filter = (QuaneRa.Executor.ListObjectModel.Filter)complexFilter.Filters[0];
                    if (filter.FilterBy ==FilterBy.Value && filter.CustomMDX == null)
                    {
                        // If data filters are ignored, or this only filter is disabled, the input
                        // set is emitted unchanged, wrapped only in the usual quotes, and
                        // Transform still returns true.
                        if (m_listTransformer.IgnoreDatafilters || !filter.Enable.Value)
                        {
                            mdx.Append(strInputSet);

                            if (!listTransformer.MakeOneSet)
                            {
                                mdx.Append(listTransformer.DynamicMode ? "\"" : "'");
                                if (listTransformer.DynamicMode)
                                {
                                    // Dynamic result: the closed literal is handed to StrToSet so
                                    // the set is built at query time. Result stays empty because
                                    // no named definition exists.
                                    m_strNamedSet = "StrToSet(CStr(" + mdx + "))";
                                    m_strMdx = "";
                                    return true;
                                }
                            }

                            m_strMdx = mdx.ToString();
                            return true;
                        }

                        // A missing dataspace counts as Sum. The optimize flag given to
                        // DataSpaceTransformer is true only for Sum aggregation with
                        // ExtendedFilter support; its provider test repeats the outer condition.
                        AggregationFunction aggregationFunction = filter.Dataspace == null ? AggregationFunction.Sum : filter.Dataspace.AggregationFunction;
                        bool optimize = (m_listTransformer.DbDescriptor.Provider == ProviderType.Alea && m_listTransformer.IsNewFilterFunctionSupported() == FilterFunctionSupport.ExtendedFilter && aggregationFunction == AggregationFunction.Sum);
                        
                        // Let's ignore current member if needed
                        DataSpaceTransformer dataspaceTransformer = new DataSpaceTransformer(m_listTransformer, filter.Dataspace, filter.FilterBy == FilterBy.HasCellNote, false, optimize);
                        dataspaceTransformer.Transform();

                        // Set before any text is built, so it stays set even if this route is
                        // abandoned later for the generic one.
                        m_listTransformer.DependsOnData = true;

                        // The FilterXX route is used only when Database.CheckForCalculatedMembers
                        // returns true for the dataspace's single members and no crossjoin was
                        // used. Otherwise, or when the operator check below fails, nothing returns
                        // here and the generic Filter() route is built on the same mdx prefix.
                        if (m_listTransformer.Database.CheckForCalculatedMembers(dataspaceTransformer.SingleMembers, m_listTransformer.CubeName) && !dataspaceTransformer.CrossjoinUsed)
                        {

                            // isNull is written by Operators.Transform. This route needs a real
                            // comparison operator (non-empty strOp) with isNull 0, so null-type
                            // operators fall back to the generic route.
                            int isNull = 0;

                            string strOp = "";
                            if (filter.Operator1 != null)
                                strOp = Operators.Transform((ComparisonOperator)filter.Operator1.Value, out isNull);

                            if (strOp.Length > 0 && isNull == 0)
                            {
                                string other = "";
                                if (filter.Value1 != null)
                                {
                                    // Value1 is cast to its string form and inserted verbatim as
                                    // the comparison value. A Formula value flags the list through
                                    // UsesFormula.
                                    other = (string)filter.Value1;
                                    if (filter.Value1.Type == ValueType.Formula)
                                        m_listTransformer.UsesFormula = true;
                                }

                                // Opens the braces that hold the FilterXX call and, when present,
                                // the calculated-members part added further down.
                                mdx.Append("{");

                                // isEquals records a comparison with the literal null, in any
                                // letter case: 1 for Equals null, 2 for NotEquals null, 0 for a
                                // normal comparison. Both null tests use FilterNS. Equals null is
                                // written as Except(S,FilterNS(S, ds)), which keeps the members
                                // that FilterNS does not return.
                                int isEquals = 0;
                                if (other.ToLower().CompareTo("null") == 0)
                                {
                                    if ((ComparisonOperator)filter.Operator1.Value == ComparisonOperator.Equals)
                                    {
                                        mdx.Append("Except(");
                                        mdx.Append(strInputSet);
                                        mdx.Append(",");
                                        mdx.Append("FilterNS(");
                                        isEquals = 1;
                                    }
                                    else if ((ComparisonOperator)filter.Operator1.Value == ComparisonOperator.NotEquals)
                                    {
                                        mdx.Append("FilterNS(");
                                        isEquals = 2;
                                    }
                                }

                                if (isEquals == 0)
                                {
                                    // Maps the operator to the Alea filter function name. For
                                    // example, GreaterThan with value 100, input {S} and dataspace
                                    // [M] yields FilterGT({S}, 100, [M]). Operators outside these
                                    // six add no function name.
                                    switch ((ComparisonOperator)filter.Operator1.Value)
                                    {
                                        case ComparisonOperator.Equals:
                                            mdx.Append("FilterEQ(");
                                            break;
                                        case ComparisonOperator.GreaterOrEqual:
                                            mdx.Append("FilterGE(");
                                            break;
                                        case ComparisonOperator.GreaterThan:
                                            mdx.Append("FilterGT(");
                                            break;
                                        case ComparisonOperator.LessOrEqual:
                                            mdx.Append("FilterLE(");
                                            break;
                                        case ComparisonOperator.LessThan:
                                            mdx.Append("FilterLT(");
                                            break;
                                        case ComparisonOperator.NotEquals:
                                            mdx.Append("FilterNE(");
                                            break;
                                    }
                                }

                                // Null tests take no comparison value, so only the set is passed
                                // here, plus the dataspace below.
                                mdx.Append(strInputSet);
                                if (isEquals == 0)
                                {
                                    mdx.Append(", ");
                                    mdx.Append(other);
                                }

                                // The dataspace argument is left out when DataSpaceTransformer
                                // produced no text. With DoubleQuotes, single quotes in it are
                                // always doubled, and in dynamic mode double quotes are doubled as
                                // well, matching the literal the expression sits in.
                                if (dataspaceTransformer.Result.Length > 0)
                                {
                                    mdx.Append(", ");

                                    if (m_listTransformer.DoubleQuotes)
                                    {
                                        if (m_listTransformer.DynamicMode)
                                            mdx.Append(dataspaceTransformer.Result.Replace("'", "''").Replace("\"", "\"\""));
                                        else
                                            mdx.Append(dataspaceTransformer.Result.Replace("'", "''"));
                                    }
                                    else
                                        mdx.Append(dataspaceTransformer.Result);
                                }

                                mdx.Append(")");

                                // This extra parenthesis closes the Except( opened for Equals
                                // null.
                                if (isEquals == 1)
                                    mdx.Append(")");

                                // When the list has calculations, a second part covers calculated
                                // members only. Except(S,StripCalculatedMembers(S)) leaves just
                                // those members, and they are tested with the standard MDX Filter
                                // rather than FilterXX. Continuing the example, the result is
                                // {FilterGT({S}, 100,
                                // [M]),Filter(Except({S},StripCalculatedMembers({S})),[M]<strOp>100)}.
                                if (listTransformer.Parameters.HasCalculations)
                                {
                                    mdx.Append(",");
                                    mdx.Append("Filter(");
                                    mdx.Append("Except(");
                                    mdx.Append(strInputSet);
                                    mdx.Append(",StripCalculatedMembers(");
                                    mdx.Append(strInputSet);
                                    mdx.Append(")),");

                                    // For null tests the condition becomes IsEmpty(expr), or Not
                                    // IsEmpty(expr) for NotEquals null, instead of a comparison
                                    // with a value.
                                    if (isEquals != 0)
                                    {
                                        if (isEquals == 2)
                                            mdx.Append("Not ");
                                        mdx.Append("IsEmpty(");
                                    }

                                    // If the first transform used the new Alea filter functions,
                                    // the dataspace is rebuilt with optimize set to false. The
                                    // expression placed inside the plain Filter condition then
                                    // comes from the non-optimized form.
                                    if (dataspaceTransformer.NewAleaFilterFunctionsUsed)
                                    {
                                        dataspaceTransformer = new DataSpaceTransformer(m_listTransformer, filter.Dataspace, filter.FilterBy == FilterBy.HasCellNote, false, false);
                                        dataspaceTransformer.Transform();
                                    }

                                    if (dataspaceTransformer.Result != null && dataspaceTransformer.Result.Length > 0)
                                    {
                                        if (m_listTransformer.DoubleQuotes)
                                        {
                                            if (m_listTransformer.DynamicMode)
                                                mdx.Append(dataspaceTransformer.Result.Replace("'", "''").Replace("\"", "\"\""));
                                            else
                                                mdx.Append(dataspaceTransformer.Result.Replace("'", "''"));
                                        }
                                        else
                                            mdx.Append(dataspaceTransformer.Result);
                                    }
                                    else
                                    {
                                        // Without a dataspace expression, the hierarchy's current
                                        // member itself is the compared value.
                                        mdx.Append("(");
                                        mdx.Append(m_listTransformer.OlapList.HierarchyUName.Value);
                                        mdx.Append(".CurrentMember");
                                        mdx.Append(")");
                                    }

                                    // Not (....) filter
                                    if (isEquals != 0)
                                        mdx.Append(")");
                                    else
                                    {
                                        mdx.Append(strOp);
                                        mdx.Append(other);
                                    }

                                    mdx.Append(")");
                                }

                                // Closes the set braces opened before the FilterXX call.
                                mdx.Append("}");

                                if (!listTransformer.MakeOneSet)
                                {
                                    mdx.Append(listTransformer.DynamicMode ? "\"" : "' ");
                                    if (listTransformer.DynamicMode)
                                    {
                                        // In dynamic mode the whole text goes into
                                        // StrToSet(CStr(...)). When it is longer than 32000
                                        // characters, DynamicCalculationError is set on the
                                        // ListTransformer, but the expression is still stored and
                                        // true is returned.
                                        if (mdx.Length > 32000)
                                            listTransformer.DynamicCalculationError = true;

                                        m_strNamedSet = "StrToSet(CStr(" + mdx + "))";
                                        m_strMdx = "";
                                        return true;
                                    }
                                }

                                m_strMdx = mdx.ToString();
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    // Check for alea filter optimization:
                    // we do only value (no other), only one set filter -> calculations can be optimized
                    bool andUsed = false;
                    bool orUsed = false;
                    // CanWeOptimizeAleaFilters walks the whole tree and reports, through andUsed
                    // and orUsed, whether any level combines several children with And or Or. A
                    // false result sends control to the generic route.
                    if (CanWeOptimizeAleaFilters(complexFilter, ref andUsed, ref orUsed))
                    {
                        // IgnoreDatafilters is checked only after the tree qualified. Every
                        // enabled leaf of such a tree is a value filter, so ignoring data filters
                        // leaves the input set unchanged.
                        if (m_listTransformer.IgnoreDatafilters)
                        {
                            mdx.Append(strInputSet);

                            if (!listTransformer.MakeOneSet)
                            {
                                mdx.Append(listTransformer.DynamicMode ? "\"" : "'");
                                if (listTransformer.DynamicMode)
                                {
                                    m_strNamedSet = "StrToSet(CStr(" + mdx + "))";
                                    m_strMdx = "";
                                    return true;
                                }
                            }

                            m_strMdx = mdx.ToString();
                            return true;
                        }

                        // An Or combination is written as Distinct({part1,part2,...}), whose
                        // member order follows the parts rather than the input set. This route
                        // accepts that only when the list is flagged both Hierarchized and
                        // Distinct. Trees using only And nest the filters one inside the other
                        // instead.
                        if (!orUsed || (listTransformer.OlapList.Hierarchized == true && listTransformer.OlapList.Distinct == true))
                        {
                            // We try the optimized version
                            mdx.Append("{");
                            // The first pass covers the input set with FilterXX functions. With
                            // calculations present, a second pass over the calculated members
                            // alone, Except(S,StripCalculatedMembers(S)), uses plain Filter
                            // conditions, mirroring the single-filter route.
                            mdx.Append(DoOptimizedFiltersForAlea(complexFilter, strInputSet, false));
                            if (listTransformer.Parameters.HasCalculations)
                            {
                                mdx.Append(",");
                                string newStrInputSet = "Except(";
                                newStrInputSet += strInputSet;
                                newStrInputSet += ",StripCalculatedMembers(";
                                newStrInputSet += strInputSet;
                                newStrInputSet += "))";
                                mdx.Append(DoOptimizedFiltersForAlea(complexFilter, newStrInputSet, true));
                            }
                            mdx.Append("}");

                            if (!listTransformer.MakeOneSet)
                            {
                                mdx.Append(listTransformer.DynamicMode ? "\"" : "' ");

                                if (listTransformer.DynamicMode)
                                {
                                    if (mdx.Length > 32000)
                                        listTransformer.DynamicCalculationError = true;

                                    m_strNamedSet = "StrToSet(CStr(" + mdx + "))";
                                    m_strMdx = "";
                                    return true;
                                }
                            }

                            m_strMdx = mdx.ToString();
                            return true;
                        }
                    }
                }
            }

            // Generic route: Filter(input, condition), with the Boolean condition built
            // recursively by DoFilters. It is reached when the provider is not Alea, when filter
            // functions are unsupported, or when the Alea routes declined the filter.
            mdx.Append("{ Filter(");
            mdx.Append(strInputSet);
            mdx.Append(", ");

            String condition;
            DoFilters(complexFilter, out condition);

            // An empty condition means no enabled filter produced any text. Transform then clears
            // both outputs and returns false, discarding the prefix already written to mdx, so the
            // caller gets neither a definition nor a set name.
            if (condition.Length > 0)
            {
                // Optimization only works with empty filters
                m_listTransformer.UsePossibleOptimization = ListTransformer.PossibleOptimization.NoOptimization;

                // Quotes are doubled for the enclosing literal: single quotes whenever
                // DoubleQuotes is set, double quotes only in dynamic mode. For example, a caption
                // test against "O'Neil" becomes "O''Neil".
                if (listTransformer.DoubleQuotes)
                {
                    condition = condition.Replace("'", "''");

                    if (listTransformer.DynamicMode)
                        condition = condition.Replace("\"", "\"\"");
                }

                mdx.Append(condition);
                mdx.Append(") }");

                // Non-dynamic definitions end with "' ". Dynamic ones end with a double quote and
                // are wrapped in StrToSet(CStr(...)) after the same 32000-character check as the
                // other routes.
                if (!listTransformer.MakeOneSet)
                {
                    if (listTransformer.DynamicMode)
                        mdx.Append("\"");
                    else
                        mdx.Append("' ");

                    if (listTransformer.DynamicMode)
                    {
                        if (mdx.Length > 32000)
                            listTransformer.DynamicCalculationError = true;

                        m_strNamedSet = "StrToSet(CStr(" + mdx.ToString() + "))";
                        m_strMdx = "";
                        return true;
                    }
                }

                m_strMdx = mdx.ToString();
                return true;
            }

            // Reached only when DoFilters returned an empty string.
            m_strNamedSet = "";
            m_strMdx = "";
            return false;
        }

        #region Optimized Versions of Calculated members

        /// <summary>
        /// Returns true only if every enabled node can be expressed with Alea FilterXX functions.
        /// Each multi-child level must be And or Or. Each enabled leaf must be a value Filter
        /// without custom MDX whose dataspace passes CheckForCalculatedMembers without a crossjoin.
        /// Disabled nodes are skipped, so an empty or all-disabled child list still qualifies. The
        /// ref flags are shared across recursion, so an Or at any depth sets orUsed.
        /// </summary>
        private bool CanWeOptimizeAleaFilters(ComplexFilter complexFilter, ref bool andUsed, ref bool orUsed)
        {
            bool ok = true;

            if (complexFilter.Filters == null)
                return false;

            // A level with a single child has no logical function applied and sets neither flag.
            // With two or more children, any function other than And or Or, such as Not, rules the
            // whole tree out.
            if (complexFilter.Filters.Count > 1)
            {
                if (complexFilter.Function == LogicalOperator.And)
                    andUsed = true;
                else if (complexFilter.Function == LogicalOperator.Or)
                    orUsed = true;
                else
                    return false;
            }

            foreach (FilterBase filterBase in complexFilter.Filters)
            {
                if (filterBase.Enable.Value)
                {
                    if (filterBase is ComplexFilter)
                    {
                        ok = CanWeOptimizeAleaFilters((ComplexFilter)filterBase, ref andUsed, ref orUsed);

                        if (!ok)
                            return false;
                    }
                    else if (filterBase is Filter)
                    {
                        // Only FilterBy.Value leaves qualify. Caption, unique-name, property,
                        // aggregation-level and cell-note filters need the generic route.
                        if (((Filter)filterBase).FilterBy != QuaneRa.Executor.ListObjectModel.FilterBy.Value)
                            return false;

                        if (((Filter)filterBase).CustomMDX != null)
                            return false;

                        // Each leaf's dataspace is transformed here only to test it.
                        // DoOptimizedFiltersForAlea transforms it again when it generates the
                        // text.
                        DataSpaceTransformer dataspaceTransformer = new DataSpaceTransformer(m_listTransformer, ((Filter)filterBase).Dataspace, false, false, false);
                        dataspaceTransformer.Transform();

                        if (!m_listTransformer.Database.CheckForCalculatedMembers(dataspaceTransformer.SingleMembers, m_listTransformer.CubeName) || dataspaceTransformer.CrossjoinUsed)
                            return false;
                    }
                    else
                        return false;
                }
            }

            return ok;
        }

        /// <summary>
        /// Builds the FilterXX expression, or the plain Filter form when doCalculatedMembers is
        /// set, for a tree that CanWeOptimizeAleaFilters accepted. And levels chain: each enabled
        /// child takes the previous child's expression as its input set, so children f1 and f2 on S
        /// give f2(f1(S)). Or levels become Distinct({f1(S),f2(S)}). A level with one child behaves
        /// like And. Nested ComplexFilters recurse with the current input set.
        /// </summary>
        private string DoOptimizedFiltersForAlea(ComplexFilter complexFilter, String strInputSet, bool doCalculatedMembers)
        {
            if (complexFilter.Filters == null)
                return "";

            bool firstTime = true;

            // true means chaining (And, or a single child); false means union (Or).
            bool result = true;

            StringBuilder strResult = new StringBuilder();

            if (complexFilter.Filters.Count > 1)
            {
                if (complexFilter.Function == LogicalOperator.And)
                    result = true;
                else if (complexFilter.Function == LogicalOperator.Or)
                {
                    strResult.Append("Distinct({");
                    result = false;
                }
                else
                    return "";
            }

            foreach (FilterBase filterBase in complexFilter.Filters)
            {
                if (filterBase.Enable.Value)
                {
                    // A leaf that yields no text stays "{}". In an And chain it replaces the
                    // running input set with an empty set; in an Or it adds an empty part to the
                    // union.
                    string strPart = "{}";
                    if (filterBase is ComplexFilter)
                    {
                        strPart = DoOptimizedFiltersForAlea((ComplexFilter)filterBase, strInputSet, doCalculatedMembers);
                    }
                    else if (filterBase is Filter)
                    {
                        Filter filter = (Filter)filterBase;

                        DataSpaceTransformer dataspaceTransformer = new DataSpaceTransformer(m_listTransformer, filter.Dataspace, filter.FilterBy == FilterBy.HasCellNote, false, false);
                        dataspaceTransformer.Transform();

                        int isNull = 0;

                        string strOp = "";
                        if (filter.Operator1 != null)
                        {
                            strOp = Operators.Transform((ComparisonOperator)filter.Operator1.Value, out isNull);
                        }

                        if (strOp.Length > 0 && isNull == 0)
                        {
                            string other = "";
                            if (filter.Value1 != null)
                            {
                                other = (string)filter.Value1;
                                if (filter.Value1.Type == ValueType.Formula)
                                    m_listTransformer.UsesFormula = true;
                            }

                            StringBuilder strTmp = new StringBuilder();

                            // Same null handling as in Transform: 1 for Equals null, 2 for
                            // NotEquals null, 0 otherwise, with null matched in any letter case.
                            int isEquals = 0;
                            if (other.ToLower().CompareTo("null") == 0)
                            {
                                if ((ComparisonOperator)filter.Operator1.Value == ComparisonOperator.Equals)
                                    isEquals = 1;
                                else if ((ComparisonOperator)filter.Operator1.Value == ComparisonOperator.NotEquals)
                                    isEquals = 2;
                            }

                            // First pass: Alea filter functions, built exactly as in Transform's
                            // single-filter route. For example, GreaterThan 10 on S with dataspace
                            // [A] gives FilterGT(S, 10, [A]), and Equals null gives
                            // Except(S,FilterNS(S, [A])).
                            if (!doCalculatedMembers)
                            {
                                if (isEquals == 1)
                                {
                                    strTmp.Append("Except(");
                                    strTmp.Append(strInputSet);
                                    strTmp.Append(",");
                                    strTmp.Append("FilterNS(");
                                }
                                else if (isEquals == 2)
                                {
                                    strTmp.Append("FilterNS(");
                                }

                                if (isEquals == 0)
                                {
                                    switch ((ComparisonOperator)filter.Operator1.Value)
                                    {
                                        case ComparisonOperator.Equals:
                                            strTmp.Append("FilterEQ(");
                                            break;
                                        case ComparisonOperator.GreaterOrEqual:
                                            strTmp.Append("FilterGE(");
                                            break;
                                        case ComparisonOperator.GreaterThan:
                                            strTmp.Append("FilterGT(");
                                            break;
                                        case ComparisonOperator.LessOrEqual:
                                            strTmp.Append("FilterLE(");
                                            break;
                                        case ComparisonOperator.LessThan:
                                            strTmp.Append("FilterLT(");
                                            break;
                                        case ComparisonOperator.NotEquals:
                                            strTmp.Append("FilterNE(");
                                            break;
                                    }
                                }

                                strTmp.Append(strInputSet);
                                if (isEquals == 0)
                                {
                                    strTmp.Append(", ");
                                    strTmp.Append(other);
                                }
                                if (dataspaceTransformer.Result.Length > 0)
                                {
                                    strTmp.Append(", ");
                                    if (m_listTransformer.DoubleQuotes)
                                    {
                                        if (m_listTransformer.DynamicMode)
                                            strTmp.Append(dataspaceTransformer.Result.Replace("'", "''").Replace("\"", "\"\""));
                                        else
                                            strTmp.Append(dataspaceTransformer.Result.Replace("'", "''"));
                                    }
                                    else
                                        strTmp.Append(dataspaceTransformer.Result);
                                }

                                strTmp.Append(")");

                                if (isEquals == 1)
                                    strTmp.Append(")");
                            }
                            else
                            {
                                // Calculated-member pass: standard Filter(S,expr<op>value). For
                                // null tests it is Filter(S,IsEmpty(expr)) or Filter(S,Not
                                // IsEmpty(expr)).
                                strTmp.Append("Filter(");
                                strTmp.Append(strInputSet);
                                strTmp.Append(",");

                                if (isEquals != 0)
                                {
                                    if (isEquals == 2)
                                        strTmp.Append("Not ");
                                    strTmp.Append("IsEmpty(");
                                }

                                if (dataspaceTransformer.Result != null && dataspaceTransformer.Result.Length > 0)
                                {
                                    if (m_listTransformer.DoubleQuotes)
                                    {
                                        if (m_listTransformer.DynamicMode)
                                            strTmp.Append(dataspaceTransformer.Result.Replace("'", "''").Replace("\"", "\"\""));
                                        else
                                            strTmp.Append(dataspaceTransformer.Result.Replace("'", "''"));
                                    }
                                    else
                                        strTmp.Append(dataspaceTransformer.Result);
                                }
                                else
                                {
                                    strTmp.Append("(");
                                    strTmp.Append(m_listTransformer.OlapList.HierarchyUName.Value);
                                    strTmp.Append(".CurrentMember");
                                    strTmp.Append(")");
                                }

                                // Not (....) filter
                                if (isEquals != 0)
                                    strTmp.Append(")");
                                else
                                {
                                    strTmp.Append(strOp);
                                    strTmp.Append(other);
                                }

                                strTmp.Append(")");
                            }

                            strPart = strTmp.ToString();
                        }
                    }

                    // For And the part becomes the input of the next child and nothing is written
                    // yet. For Or the parts are separated by commas inside Distinct({...}).
                    if (result)
                    {
                        strInputSet = strPart;
                    }
                    else
                    {
                        if (firstTime)
                            firstTime = false;
                        else
                            strResult.Append(",");

                        strResult.Append(strPart);
                    }
                }
            }

            // An And level returns the last chained expression, or the unchanged input set if no
            // child was enabled. An Or level closes the Distinct opened above.
            if (result)
            {
                strResult.Append(strInputSet);
            }
            else
            {
                strResult.Append("})");
            }

            return strResult.ToString();
        }

        #endregion

        /// <summary>
        /// Builds the Boolean condition for a ComplexFilter and wraps the joined child conditions
        /// in " (...)". Enabled children are converted recursively for nested ComplexFilters, via
        /// DoValueFilter for value and cell-note filters, and via DoOtherFilter otherwise. Returns
        /// an empty string when Filters is null or no child produced text, which lets the parent
        /// level and Transform skip this one.
        /// </summary>
        private void DoFilters(ComplexFilter complexFilter,out String strConditions)
        {
            StringBuilder sb = new StringBuilder(4096);

            if (complexFilter.Filters != null)
            {
                sb.Append(" (");

                // firstTime turns true once a condition has been written, so the logical function
                // name goes before every later condition but not before the first.
                bool firstTime = false;
                bool wasSomethingAdded = false;
                foreach (FilterBase filterBase in complexFilter.Filters)
                {
                    if (filterBase.Enable.Value)
                    {
                        String condition = "";

                        if (filterBase is ComplexFilter)
                        {
                            DoFilters((ComplexFilter)filterBase,out condition);
                        }
                        else if (filterBase is Filter)
                        {
                            // When data filters are ignored, value filters become "1=1", a term
                            // that is always true and keeps the And/Or expression well formed;
                            // cell-note filters are still generated. For example, with
                            // IgnoreDatafilters an And over a value filter and a caption filter
                            // gives " (1=1 And <caption condition>)".
                            if (((Filter)filterBase).FilterBy == QuaneRa.Executor.ListObjectModel.FilterBy.Value || ((Filter)filterBase).FilterBy == QuaneRa.Executor.ListObjectModel.FilterBy.HasCellNote)
                                if (!m_listTransformer.IgnoreDatafilters || ((Filter)filterBase).FilterBy == QuaneRa.Executor.ListObjectModel.FilterBy.HasCellNote)
                                    DoValueFilter((Filter)filterBase, out condition);
                                else
                                    condition = "1=1";
                            else
                                DoOtherFilter((Filter)filterBase, out condition);
                        }

                        // Children that produced no text are skipped entirely: they add no
                        // operator and do not count towards wasSomethingAdded.
                        if (condition.Length > 0)
                        {
                            wasSomethingAdded = true;

                            if (firstTime)
                            {
                                sb.Append(" ");
                                // The enum name of Function is written as the MDX keyword; for
                                // example, LogicalOperator.Or writes " Or ".
                                sb.Append(complexFilter.Function.Value.ToString());
                                sb.Append(" ");
                            }
                            else
                            {
                                firstTime = true;

                                // For a Not level, only the first condition written is wrapped as
                                // Not(...).
                                if (complexFilter.Function==LogicalOperator.Not)
                                    condition = "Not(" + condition + ")";
                            }

                            sb.Append(condition);
                        }
                    }
                }

                sb.Append(")");

                // With no child written, the builder is cleared, so " ()" is never returned.
                if (!wasSomethingAdded)
                    sb.Length = 0;
            }

            strConditions = sb.ToString();
        }

        /// <summary>
        /// Builds the condition for a value or cell-note filter. This is either the dataspace
        /// expression compared with Value1 and optionally Value2, or the filter's custom MDX used
        /// verbatim. It returns an empty string when neither a comparison operator nor a null-type
        /// operator is set.
        /// </summary>
        private void DoValueFilter(Filter valueFilter,out String strConditions)
        {
            StringBuilder sb = new StringBuilder(4096);

            string strOp1 = "";
            string strOp2 = "";
            // isNull is written by each Operators.Transform call, so when Operator2 is present its
            // result replaces the one from Operator1.
            int isNull = 0;

            // Let's set this member for mdx cache mechanism
            m_listTransformer.DependsOnData = true;

            if (valueFilter.Operator1 != null)
                strOp1 = Operators.Transform((ComparisonOperator)valueFilter.Operator1.Value, out isNull);

            if (valueFilter.Operator2 != null)
                strOp2 = Operators.Transform((ComparisonOperator)valueFilter.Operator2.Value, out isNull);

            if (valueFilter.CustomMDX == null)
            {
                if (strOp1.Length > 0 || isNull > 0)
                {
                    string strOther1 = "";
                    string strOther2 = "";

                    if (valueFilter.Value1!=null)
                    {
                        strOther1 = (string)valueFilter.Value1;
                        if (valueFilter.Value1.Type == ValueType.Formula)
                            m_listTransformer.UsesFormula = true;
                    }

                    if (valueFilter.Value2!=null)
                    {
                        strOther2 = (string)valueFilter.Value2;
                        if (valueFilter.Value2.Type == ValueType.Formula)
                            m_listTransformer.UsesFormula = true;
                    }

                    // Null-type operators become a two-sided test. isNull 1 sets " > " and " < ",
                    // giving (expr > v1 And expr < v2) when Value2 is set. isNull 2 sets " <= "
                    // and " >= ", giving (expr <= v1 And expr >= v2).
                    if (isNull == 1)
                    {
                        strOp1 = " > ";
                        strOp2 = " < ";
                    }

                    if (isNull == 2)
                    {
                        strOp1 = " <= ";
                        strOp2 = " >= ";
                    }

                    sb.Append("(");

                    // isEquals and isNot mark comparisons with the literal null, in any case, for
                    // the first and second value: 1 for Equals, 2 for NotEquals. Such tests become
                    // IsEmpty(expr) or Not IsEmpty(expr) instead of a comparison.
                    int isEquals = 0;
                    if (strOther1.ToLower().CompareTo("null") == 0)
                    {
                        if ((ComparisonOperator)valueFilter.Operator1.Value == ComparisonOperator.Equals)
                            isEquals = 1;
                        else if ((ComparisonOperator)valueFilter.Operator1.Value == ComparisonOperator.NotEquals)
                            isEquals = 2;
                    }

                    int isNot = 0;
                    if (strOp2.Length>0 && strOther2!=null && strOther2.Length>0 && strOther2.ToLower().CompareTo("null") == 0)
                    {
                        if ((ComparisonOperator)valueFilter.Operator2.Value == ComparisonOperator.Equals)
                            isNot = 1;
                        else if ((ComparisonOperator)valueFilter.Operator2.Value == ComparisonOperator.NotEquals)
                            isNot = 2;
                    }

                    // Here we use all specified member or all the siblings if only one is specified
                    DataSpaceTransformer dataspaceTransformer = new DataSpaceTransformer(m_listTransformer, valueFilter.Dataspace, valueFilter.FilterBy == FilterBy.HasCellNote, true, false);
                    dataspaceTransformer.Transform();
    
                    List<string> strValues = null;
                    bool aggregated = false;
                    // Defaults to a single expression. Only All or Any aggregation with a non-null
                    // Results list switches to one term per value.
                    AggregationFunction aggregationFunction = AggregationFunction.Sum;

                    if (valueFilter.Dataspace != null && (valueFilter.Dataspace.AggregationFunction == AggregationFunction.All || valueFilter.Dataspace.AggregationFunction == AggregationFunction.Any))
                    {
                        // All or Any..., we need to use the full comma separated list of values to aggregate by All or Any
                        if (dataspaceTransformer.Results != null)
                        {
                            strValues = dataspaceTransformer.Results;
                            aggregated = true;
                            aggregationFunction = valueFilter.Dataspace.AggregationFunction;
                        }
                    }

                    // In other cases, we just use the single value of the dataspaceTransformer
                    if (strValues == null)
                    {
                        strValues = new List<string>();
                        strValues.Add(dataspaceTransformer.Result);
                    }

                    // Each value expression gets its own test. Aggregated terms are put in
                    // parentheses and joined with Or for Any and And for All. For example, Any
                    // with Results [a, b], strOp1 " > " and value 5 gives ((a > 5) Or (b > 5)).
                    // Without aggregation the single expression gives (a > 5).
                    for (int i = 0; i < strValues.Count; i++)
                    {
                        if (aggregated)
                        {
                            if (i != 0)
                                sb.Append(aggregationFunction == AggregationFunction.Any ? " Or " : " And ");

                            sb.Append("(");
                        }

                        if (isEquals != 0)
                        {
                            if (isEquals == 2)
                                sb.Append("Not ");
                            sb.Append("IsEmpty(");
                        }

                        // For AS2000 databases each value expression is wrapped as
                        // CalculationPassValue(expr,1000), on both sides of a two-value test.
                        if (m_listTransformer.DbDescriptor.IsAS2000)
                            sb.Append("CalculationPassValue(");

                        sb.Append(strValues[i]);

                        if (m_listTransformer.DbDescriptor.IsAS2000)
                            sb.Append(",1000)");

                        // A cell-note filter without a null test writes no operator or value, so
                        // the dataspace expression alone is the condition.
                        if (isEquals != 0)
                            sb.Append(")");
                        else if (valueFilter.FilterBy != FilterBy.HasCellNote)
                        {
                            sb.Append(strOp1);
                            sb.Append(strOther1);
                        }

                        // The second comparison is added only when Operator2 produced text and
                        // Value2 is non-empty. It reuses the same value expression and is joined
                        // with And, including inside aggregated terms.
                        if (strOp2.Length>0 && strOther2!=null && strOther2.Length>0)
                        {
                            sb.Append(" And ");

                            if (isNot != 0)
                            {
                                if (isNot == 2)
                                    sb.Append("Not ");
                                sb.Append("IsEmpty(");
                            }

                            if (m_listTransformer.DbDescriptor.IsAS2000)
                                sb.Append("CalculationPassValue(");

                            sb.Append(strValues[i]);

                            if (m_listTransformer.DbDescriptor.IsAS2000)
                                sb.Append(",1000)");

                            if (isNot != 0)
                                sb.Append(")");
                            else if (valueFilter.FilterBy != FilterBy.HasCellNote)
                            {
                                sb.Append(strOp2);
                                sb.Append(strOther2);
                            }
                        }

                        if (aggregated)
                        {
                            sb.Append(")");
                        }
                    }

                    sb.Append(")");
                }
            }
            else
            {
                // Custom MDX replaces the generated condition entirely; the operator strings
                // computed above go unused.
                sb.Append(valueFilter.CustomMDX.Value);

                if (valueFilter.CustomMDX.Type == ValueType.Formula)
                    m_listTransformer.UsesFormula = true;
            }

            strConditions = sb.ToString();
        }

        /// <summary>
        /// Builds the condition for non-value filters (caption, unique name, name, member property,
        /// aggregation level) or returns the filter's custom MDX. strLevelFeet holds the left-hand
        /// expression and strOther1/strOther2 the values. strCheckLevel, strSwitchValues,
        /// strAddValueCheckToIIF and strEndIIF are wrappers that only property filters fill in.
        /// Operator1 must be set, because its value is read without a null check.
        /// </summary>
        private void DoOtherFilter(Filter otherFilter,out String strConditions)
        {
            StringBuilder sb = new StringBuilder(4096);

            string strLevelFeet;
            int isNull = 0;
            string strValueOp = " = ";

            // Caption filters read Name when IsSAP is set and the Caption property otherwise.
            // Property filters get a placeholder that the property code below always replaces.
            // Every other FilterBy, including AggregationLevel, starts from the member Name.
            if (otherFilter.FilterBy == FilterBy.Caption)
            {
                strLevelFeet = m_listTransformer.OlapList.HierarchyUName.Value;

                if (m_listTransformer.DbDescriptor.IsSAP)
                    strLevelFeet += ".CurrentMember.Name";
                else
                    strLevelFeet += ".CurrentMember.Properties(\"Caption\")";
            }
            else if (otherFilter.FilterBy == FilterBy.UName)
            {
                strLevelFeet = m_listTransformer.OlapList.HierarchyUName.Value;
                strLevelFeet += ".CurrentMember.UniqueName";
            }
            else if (otherFilter.FilterBy == FilterBy.Property)
            {
                strLevelFeet = "Property";
            }
            else
            {
                strLevelFeet = m_listTransformer.OlapList.HierarchyUName.Value;
                strLevelFeet += ".CurrentMember.Name";
            }

            QuaneRa.Executor.ListObjectModel.TypedCompareType filterType = otherFilter.Type;

            bool needReplacedValue = false;

            // The operator text comes from Operators.Transform. A non-zero isNull selects the
            // two-sided test near the end of the method.
            strValueOp = Operators.Transform((ComparisonOperator)otherFilter.Operator1.Value, out isNull);

            // On ProviderType.AS, Contains and ContainsNot become a substring test through
            // needReplacedValue, which later produces Instr(expr, "value") > 0 for Contains and
            // Instr(expr, "value") <= 0 for ContainsNot.
            if (m_listTransformer.DbDescriptor.Provider == ProviderType.AS)
            {
                // Sql Server Analysis Server doesn't support the Contains filter in where clauses,
                // so we use regular expression.
                if (otherFilter.Operator1 == ComparisonOperator.Contains)
                {
                    filterType = QuaneRa.Executor.ListObjectModel.CompareType.RegularExpression;
                    strValueOp = " > ";
                    needReplacedValue = true;
                }
                else if (otherFilter.Operator1 == ComparisonOperator.ContainsNot)
                {
                    filterType = QuaneRa.Executor.ListObjectModel.CompareType.RegularExpression;
                    strValueOp = " <= ";
                    needReplacedValue = true;
                }
            }
            else
            {
                // Other providers turn Contains into a regular-expression match that must succeed
                // (" = ") and ContainsNot into one that must fail (" <> "). The value is escaped
                // below so it matches literally.
                if (otherFilter.Operator1 == ComparisonOperator.Contains)
                {
                    filterType = QuaneRa.Executor.ListObjectModel.CompareType.RegularExpression;
                    strValueOp = " = ";
                }
                else if (otherFilter.Operator1 == ComparisonOperator.ContainsNot)
                {
                    filterType = QuaneRa.Executor.ListObjectModel.CompareType.RegularExpression;
                    strValueOp = " <> ";
                }
            }

            if (otherFilter.CustomMDX == null)
            {
                string strOther1 = "";
                string strOther2 = "";
                if (otherFilter.Value1 != null)
                {
                    strOther1 = otherFilter.Value1.Value;
                    if (otherFilter.Value1.Type == ValueType.Formula)
                        m_listTransformer.UsesFormula = true;
                }

                if (otherFilter.Value2 != null)
                {
                    strOther2 = otherFilter.Value2.Value;
                    if (otherFilter.Value2.Type == ValueType.Formula)
                        m_listTransformer.UsesFormula = true;
                }

                // Escaping applies only on the regular-expression path, because Instr compares
                // text literally. For example, a.b(1) becomes a\.b\(1\).
                if (otherFilter.Operator1 == ComparisonOperator.Contains || otherFilter.Operator1 == ComparisonOperator.ContainsNot)
                {
                    if (!needReplacedValue)
                    {
                        strOther1 = HandleSpecialRegExpSymbol(strOther1);
                        strOther2 = HandleSpecialRegExpSymbol(strOther2);
                    }
                }

                // Double quotes in values are doubled so they can sit inside an MDX double-quoted
                // string; for example, 5" Disk becomes 5"" Disk.
                strOther1 = strOther1.Replace("\"", "\"\"");
                strOther2 = strOther2.Replace("\"", "\"\"");

                // String comparisons put their values in quotes, except Alea property filters on
                // boolean properties and on the ID property, which compare unquoted.
                if (filterType == CompareType.String)
                {
                    // Goliath 16647 - Bit properties are in fact string properties.
                    bool isBool = (this.m_listTransformer.DbDescriptor.Provider == ProviderType.Alea && otherFilter.FilterBy == FilterBy.Property && otherFilter.MemberProperty != null)
                        && ServerListExecutor.IsPropertyBoolean(this.m_listTransformer.Database, this.m_listTransformer.OlapList.CubeUName.Value, this.m_listTransformer.OlapList.DimensionUName.Value, this.m_listTransformer.OlapList.HierarchyUName.Value, (string)otherFilter.MemberProperty.Value);

                    if (!isBool)
                        if (!(this.m_listTransformer.DbDescriptor.Provider == ProviderType.Alea && otherFilter.FilterBy == FilterBy.Property && (otherFilter.MemberProperty.Value.Value.CompareTo("ID") == 0)))
                        {
                            strOther1 = "\"" + strOther1 + "\"";
                            strOther2 = "\"" + strOther2 + "\"";
                        }
                }

                string strCheckLevel = "";
                string strSwitchValues = "";
                string strAddValueCheckToIIF = "";
                string strEndIIF = "";

                if (otherFilter.FilterBy == FilterBy.Property)
                {
                    // Built-in properties map to MDX member functions on the list's hierarchy. A
                    // built-in name not listed in the switch leaves just the hierarchy name as the
                    // expression.
                    if (otherFilter.MemberProperty.Type == EltaNor.DatabaseObjectModel.Olap.MemberPropertyType.BuiltIn)
                    {
                        strLevelFeet = m_listTransformer.OlapList.HierarchyUName.Value;

                        switch (otherFilter.MemberProperty.Value.Value)
                        {
                            // CHILDREN_CARDINALITY: Essbase counts the children with Count(...)
                            // and takes the values unquoted. PowerOlap only distinguishes 0 (no
                            // children) from 1 (some children). Other providers use
                            // Children.Count.
                            case "CHILDREN_CARDINALITY":
                                if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.Essbase)
                                {
                                    strLevelFeet = "Count(" + strLevelFeet + ".CurrentMember.Children)";
                                    // Strips the surrounding quotes added above, so "3" (quotes
                                    // included) becomes 3. It takes the value to end with a quote
                                    // as well.
                                    if (strOther1.Length > 0 && strOther1[0] == '"')
                                        strOther1 = strOther1.Substring(1, strOther1.Length - 2);

                                    if (strOther2.Length > 0 && strOther2[0] == '"')
                                        strOther2 = strOther2.Substring(1, strOther2.Length - 2);
                                }
                                else if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.PowerOlap)
                                {
                                    strLevelFeet = "Iif(" + strLevelFeet + ".CurrentMember.Children.Count = 0,0,1)";
                                }
                                else
                                {
                                    strLevelFeet += ".CurrentMember.Children.Count";
                                }
                                break;
                            case "DESCRIPTION":
                                strLevelFeet += ".CurrentMember.Name";
                                break;
                            case "LEVEL_NUMBER":
                                // 16350 : Pour Essbase, on ne met pas de double quotes autour des parametres.
                                if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.Essbase)
                                {
                                    if (strOther1.Length > 0 && strOther1[0] == '"')
                                        strOther1 = strOther1.Substring(1, strOther1.Length - 2);
                                    if (strOther2.Length > 0 && strOther2[0] == '"')
                                        strOther2 = strOther2.Substring(1, strOther2.Length - 2);
                                }
                                strLevelFeet += ".CurrentMember.Level.Ordinal";
                                break;
                            case "LEVEL_UNIQUE_NAME":
                                strLevelFeet += ".CurrentMember.Level.UniqueName";
                                break;
                            case "MEMBER_CAPTION":
                                strLevelFeet += ".CurrentMember.Properties(\"Caption\")";
                                break;
                            case "MEMBER_NAME":
                                strLevelFeet += ".CurrentMember.Name";
                                break;
                            case "MEMBER_TYPE":
                                // 16350 : Pour Essbase, on ne met pas de double quotes autour des parametres.
                                if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.Essbase)
                                {
                                    if (strOther1.Length > 0 && strOther1[0] == '"')
                                        strOther1 = strOther1.Substring(1, strOther1.Length - 2);
                                    if (strOther2.Length > 0 && strOther2[0] == '"')
                                        strOther2 = strOther2.Substring(1, strOther2.Length - 2);
                                }
                                strLevelFeet = "0"; // Goliath 15352 - Ne trouvant pas les bons nombres dans la doc, passage en mode numerique.
                                break;
                            case "MEMBER_UNIQUE_NAME":
                                strLevelFeet += ".CurrentMember.UniqueName";
                                break;
                            // PARENT_LEVEL: Essbase subtracts one from the member's level ordinal.
                            // Other providers return 0 for a member without a parent and the
                            // parent's level ordinal otherwise, so a member on ordinal 2 gives 1.
                            // AS2000 detects a missing parent by an empty parent unique name;
                            // others compare Parent with null.
                            case "PARENT_LEVEL":
                                // 16350 : Pour Essbase, on ne met pas de double quotes autour des parametres.
                                if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.Essbase)
                                {
                                    strLevelFeet += ".CurrentMember.Level.Ordinal-1";

                                    if (strOther1.Length > 0 && strOther1[0] == '"')
                                        strOther1 = strOther1.Substring(1, strOther1.Length - 2);

                                    if (strOther2.Length > 0 && strOther2[0] == '"')
                                        strOther2 = strOther2.Substring(1, strOther2.Length - 2);
                                }
                                else
                                {
                                    strLevelFeet = "Iif(";
                                    strLevelFeet += m_listTransformer.OlapList.HierarchyUName.Value;
                                    if (m_listTransformer.DbDescriptor.IsAS2000)
                                        strLevelFeet += ".CurrentMember.Parent.UniqueName = \"\",0,";
                                    else
                                        strLevelFeet += ".CurrentMember.Parent = null,0,";

                                    strLevelFeet += m_listTransformer.OlapList.HierarchyUName.Value;
                                    strLevelFeet += ".CurrentMember";
                                    strLevelFeet += ".Parent.Level.Ordinal";
                                    strLevelFeet += ")";
                                }
                                break;
                            case "PARENT_UNIQUE_NAME":
                                strLevelFeet += ".CurrentMember.Parent.UniqueName";
                                break;
                        }
                    }
                    else
                    {
                        // Custom properties are read through Properties("name"). GetPropertyLevels
                        // lists the levels that carry the property, and nb stays 0 when it returns
                        // null.
                        strLevelFeet = m_listTransformer.OlapList.HierarchyUName.Value;
                        strLevelFeet = strLevelFeet + ".CurrentMember.Properties(\"" + (string)otherFilter.MemberProperty.Value + "\")";

                        List<string> levels = ServerListExecutor.GetPropertyLevels(this.m_listTransformer.Database, this.m_listTransformer.OlapList.CubeUName.Value, this.m_listTransformer.OlapList.DimensionUName.Value, this.m_listTransformer.OlapList.HierarchyUName.Value, (string)otherFilter.MemberProperty.Value);
                        if (otherFilter.MemberProperty.Value.Type == ValueType.Formula)
                            m_listTransformer.UsesFormula = true;

                        int nb = 0;
                        if (levels != null)
                            nb = levels.Count;

                        // On ProviderType.AS the property test is guarded by Iif(<level is one of
                        // those levels>, ..., 0), and the closing ", 0)" is appended at the end of
                        // the method. With levels L1 and L2 the guard reads
                        // Iif(H.CurrentMember.Level.UniqueName = "L1" Or
                        // H.CurrentMember.Level.UniqueName = "L2", . With no levels it is Iif(1=0,
                        // , so every member gets 0.
                        if (m_listTransformer.DbDescriptor.Provider == ProviderType.AS)
                        {
                            strCheckLevel = "Iif(";
                            // 14546
                            if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.Alea)
                                strCheckLevel = "1 = " + strCheckLevel;

                            for (int curLevel = 0; curLevel < nb; )
                            {
                                strCheckLevel += m_listTransformer.OlapList.HierarchyUName.Value + ".CurrentMember.Level.UniqueName = \"" + levels[curLevel] + "\"";

                                if (++curLevel < nb)
                                    strCheckLevel += " Or ";
                            }
                            if (nb == 0)
                                strCheckLevel += "1=0";
                            strCheckLevel += ", ";
                        }

                        // Date comparisons convert Value1 with CDate; in the plain comparison
                        // branch the member side is wrapped in CDate(...) as well.
                        if (filterType == CompareType.Date)
                            strOther1 = "CDate(\"" + strOther1 + "\")";

                        // Numeric custom properties on non-Alea providers treat an empty property
                        // as 0 and convert other values before comparing. For AS with property P,
                        // operator " > " and value 5, the full condition becomes Iif(<level
                        // guard>, Iif(P = "",0 > 5,Val(CStr(P)) > 5), 0). Other providers get
                        // Iif(P = "",0 > 5,StrToValue(P) > 5).
                        if (filterType == CompareType.Number)
                        {
                            // 14546
                            if (this.m_listTransformer.DbDescriptor.Provider != ProviderType.Alea)
                            {
                                strSwitchValues = "Iif(";
                                strSwitchValues += strLevelFeet;
                                strSwitchValues += " = \"\",0";
                                strCheckLevel += strSwitchValues;

                                if (isNull == 0)
                                    strCheckLevel += strValueOp;
                                else if (isNull == 1)
                                    strCheckLevel += " > ";
                                else
                                    strCheckLevel += " <= ";

                                strCheckLevel += strOther1;
                                strCheckLevel += ",";

                                // strEndIIF closes the inner Iif after the comparison.
                                // strAddValueCheckToIIF keeps the conversion prefix so the
                                // two-sided test can repeat it for its second half.
                                strEndIIF = ")";

                                // Goliath 14495
                                if (m_listTransformer.DbDescriptor.Provider == ProviderType.AS)
                                    strAddValueCheckToIIF = "Val(CStr(";
                                else
                                    strAddValueCheckToIIF = "StrToValue(";

                                strCheckLevel += strAddValueCheckToIIF;

                                if (m_listTransformer.DbDescriptor.Provider == ProviderType.AS)
                                    strLevelFeet += "))";
                                else
                                    strLevelFeet += ")";
                            }
                        }
                    }
                }

                // Empty unless the property code above filled in a level guard or an empty-value
                // Iif.
                sb.Append(strCheckLevel);

                // isNull 0 means a single comparison; any other value produces the two-sided test
                // in the else branch.
                if (isNull == 0)
                {
                    string strValueFilter = "";

                    // Wildcard and regular-expression matching need provider-specific functions.
                    // When none applies, strValueFilter stays empty and a plain comparison is
                    // written instead.
                    if (filterType == QuaneRa.Executor.ListObjectModel.CompareType.WildCard)
                    {
                        if (m_listTransformer.DbDescriptor.IsAS2000)
                        {
                            strValueFilter = "IMISWildcardSearch!";
                        }
                        else if (m_listTransformer.DbDescriptor.Provider == ProviderType.AS && m_listTransformer.DbDescriptor.IsCompatible(ServerVersion.AS2005))
                        {
                            strValueFilter = "TorvodexOlapYukonExtension.WildcardSearch.";
                        }
                        else if (m_listTransformer.DbDescriptor.Provider == ProviderType.Alea || m_listTransformer.DbDescriptor.Provider == ProviderType.PowerOlap)
                        {
                            strValueFilter = "Wildcard";
                        }
                    }
                    else if (filterType == QuaneRa.Executor.ListObjectModel.CompareType.RegularExpression)
                    {
                        if (needReplacedValue)
                        {
                            strValueFilter = "Instr";
                        }
                        else if (m_listTransformer.DbDescriptor.IsAS2000)
                        {
                            strValueFilter = "IMISRegularExpressionEvaluator!";
                        }
                        else if (m_listTransformer.DbDescriptor.Provider == ProviderType.AS && m_listTransformer.DbDescriptor.IsCompatible(ServerVersion.AS2005))
                        {
                            strValueFilter = "TorvodexOlapYukonExtension.RegularExpressionEvaluator.";
                        }
                        else if (m_listTransformer.DbDescriptor.Provider == ProviderType.Alea || m_listTransformer.DbDescriptor.Provider == ProviderType.PowerOlap)
                        {
                            strValueFilter = "RegExp";
                        }
                    }

                    if (strValueFilter.Length > 0)
                    {
                        if (needReplacedValue)
                        {
                            sb.Append(strValueFilter);
                            sb.Append("(");
                        }
                        else
                        {
                            // A match must fail when the operator is " <> ": AS puts Not before
                            // the function, while Alea and PowerOlap compare its result with 0. A
                            // match that must succeed is compared with 1 on Alea and PowerOlap.
                            // For example, ContainsNot "ab" on Alea gives 0 =
                            // RegExp(H.CurrentMember.Name, "ab").
                            if (strValueOp == " <> ")
                            {
                                if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.AS)
                                    strValueFilter = "Not " + strValueFilter;
                                else if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.Alea || this.m_listTransformer.DbDescriptor.Provider == ProviderType.PowerOlap)
                                    strValueFilter = "0 = " + strValueFilter;
                            }
                            else
                            {
                                if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.Alea || this.m_listTransformer.DbDescriptor.Provider == ProviderType.PowerOlap)
                                    strValueFilter = "1 = " + strValueFilter;
                            }

                            sb.Append(strValueFilter);

                            // AS functions are called through their FitsToFilter member; Alea and
                            // PowerOlap call the function directly.
                            if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.AS)
                            {
                                sb.Append("FitsToFilter(");
                            }
                            else if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.Alea || this.m_listTransformer.DbDescriptor.Provider == ProviderType.PowerOlap)
                            {
                                sb.Append("(");
                            }
                        }

                        // Numeric built-in properties and Alea double properties are converted
                        // with CStr before string matching, except on Essbase.
                        bool numericIfMember = false;

                        if (otherFilter.MemberProperty != null)
                        {
                            if (otherFilter.MemberProperty.Type == EltaNor.DatabaseObjectModel.Olap.MemberPropertyType.BuiltIn)
                            {
                                // 16350
                                if (otherFilter.MemberProperty.Value.Value.CompareTo("CHILDREN_CARDINALITY") == 0 || otherFilter.MemberProperty.Value.Value.CompareTo("LEVEL_NUMBER") == 0 || otherFilter.MemberProperty.Value.Value.CompareTo("PARENT_LEVEL") == 0 || otherFilter.MemberProperty.Value.Value.CompareTo("MEMBER_TYPE") == 0)
                                    numericIfMember = true;
                            }
                            else
                            {
                                if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.Alea && otherFilter.FilterBy == FilterBy.Property && ServerListExecutor.IsPropertyDouble(this.m_listTransformer.Database, this.m_listTransformer.OlapList.CubeUName.Value, this.m_listTransformer.OlapList.DimensionUName.Value, this.m_listTransformer.OlapList.HierarchyUName.Value, (string)otherFilter.MemberProperty.Value))
                                    numericIfMember = true;
                            }
                        }

                        if (numericIfMember && this.m_listTransformer.DbDescriptor.Provider != ProviderType.Essbase)
                            sb.Append("CStr(");

                        sb.Append(strLevelFeet);

                        if (numericIfMember && this.m_listTransformer.DbDescriptor.Provider != ProviderType.Essbase)
                            sb.Append(")");

                        // The pattern is always passed as a quoted string. For the Instr form its
                        // result is then compared with 0 using the operator chosen for Contains or
                        // ContainsNot.
                        sb.Append(", \"");
                        sb.Append(strOther1);
                        sb.Append("\")");

                        if (needReplacedValue)
                        {
                            sb.Append(strValueOp);
                            sb.Append("0");
                        }
                    }
                    else
                    {
                        bool numericIfMember = false;
                        bool boolIfMember = false;

                        if (otherFilter.MemberProperty != null)
                        {
                            if (otherFilter.MemberProperty.Type == EltaNor.DatabaseObjectModel.Olap.MemberPropertyType.BuiltIn)
                            {
                                if (otherFilter.MemberProperty.Value.Value.CompareTo("CHILDREN_CARDINALITY") == 0 || otherFilter.MemberProperty.Value.Value.CompareTo("LEVEL_NUMBER") == 0 || otherFilter.MemberProperty.Value.Value.CompareTo("PARENT_LEVEL") == 0 || otherFilter.MemberProperty.Value.Value.CompareTo("MEMBER_TYPE") == 0)
                                    numericIfMember = true;
                            }
                            else
                            {
                                if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.Alea && otherFilter.FilterBy == FilterBy.Property && ServerListExecutor.IsPropertyDouble(this.m_listTransformer.Database, this.m_listTransformer.OlapList.CubeUName.Value, this.m_listTransformer.OlapList.DimensionUName.Value, this.m_listTransformer.OlapList.HierarchyUName.Value, (string)otherFilter.MemberProperty.Value))
                                    numericIfMember = true;
                                else if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.Alea && otherFilter.FilterBy == FilterBy.Property && ServerListExecutor.IsPropertyBoolean(this.m_listTransformer.Database, this.m_listTransformer.OlapList.CubeUName.Value, this.m_listTransformer.OlapList.DimensionUName.Value, this.m_listTransformer.OlapList.HierarchyUName.Value, (string)otherFilter.MemberProperty.Value))
                                    boolIfMember = true;
                            }
                        }

                        // On Alea with optimized MDX functions, numeric comparisons of non-numeric
                        // properties go through StrToValue, and zero or empty values are mapped to
                        // "0" by an Iif. Boolean properties skip StrToValue and map to 0. Built-in
                        // properties and caption or unique-name filters get StrToValue without the
                        // Iif. For property P, " > " and 5 this gives StrToValue(Iif(P = 0 OR P =
                        // "","0",P)) > 5.
                        if (!numericIfMember && this.m_listTransformer.DbDescriptor.Provider == ProviderType.Alea &&
                            m_listTransformer.Database.CanExecuteOptimizedMDXFunctions()
                            &&
                            filterType == CompareType.Number)
                        {
                            // 14546
                            if (!boolIfMember)
                                sb.Append("StrToValue(");

                            if (otherFilter.MemberProperty == null || otherFilter.MemberProperty.Type != EltaNor.DatabaseObjectModel.Olap.MemberPropertyType.BuiltIn)
                                if (otherFilter.FilterBy != FilterBy.Caption && otherFilter.FilterBy != FilterBy.UName)
                                {
                                    sb.Append("Iif(");
                                    sb.Append(strLevelFeet);
                                    sb.Append(" = 0 OR ");
                                    sb.Append(strLevelFeet);

                                    if (boolIfMember)
                                        sb.Append(" = \"\",0,");
                                    else
                                        sb.Append(" = \"\",\"0\",");
                                }
                        }

                        // Numeric values compared as strings are converted with CStr, except on
                        // Essbase.
                        if (numericIfMember && filterType == CompareType.String)
                        {
                            // 16350
                            if (m_listTransformer.DbDescriptor.Provider != ProviderType.Essbase)
                                sb.Append("CStr(");
                        }


                        // AggregationLevel filters ignore the operator and value. Level 0 keeps
                        // members that are not leaves, Not IsLeaf(H.CurrentMember); any other
                        // level keeps leaves.
                        if (otherFilter.FilterBy != FilterBy.AggregationLevel)
                        {
                            if (filterType == CompareType.Date)
                                sb.Append("CDate(");

                            sb.Append(strLevelFeet);

                            if (filterType == CompareType.Date)
                                sb.Append(")");
                        }
                        else
                        {
                            if (otherFilter.AggregationLevel==0)
                                sb.Append("Not ");
                            sb.Append("IsLeaf(");
                            sb.Append(m_listTransformer.OlapList.HierarchyUName.Value);
                            sb.Append(".CurrentMember");
                            sb.Append(")");
                        }

                        if (numericIfMember && filterType == CompareType.String)
                        {
                            // 16350
                            if (m_listTransformer.DbDescriptor.Provider != ProviderType.Essbase)
                                sb.Append(")");
                        }


                        if (!numericIfMember && this.m_listTransformer.DbDescriptor.Provider == ProviderType.Alea &&
                            m_listTransformer.Database.CanExecuteOptimizedMDXFunctions()
                            &&
                            filterType == CompareType.Number)
                        {
                            // 14546
                            if (otherFilter.MemberProperty == null || otherFilter.MemberProperty.Type != EltaNor.DatabaseObjectModel.Olap.MemberPropertyType.BuiltIn)
                                if (otherFilter.FilterBy != FilterBy.Caption && otherFilter.FilterBy != FilterBy.UName)
                                    sb.Append(")");

                            if (!boolIfMember)
                                sb.Append(")");
                        }

                        if (otherFilter.FilterBy != FilterBy.AggregationLevel)
                        {
                            sb.Append(strValueOp);
                            sb.Append(strOther1);
                            sb.Append(strEndIIF);
                        }
                    }
                }
                else
                {
                    // Two-sided test for null-type operators: isNull 1 gives expr > v1 And expr <
                    // v2, and isNull 2 gives expr <= v1 And expr >= v2. For numeric custom
                    // properties the second half repeats the empty-value Iif and the conversion
                    // prefix, and each half is closed with strEndIIF.
                    sb.Append(strLevelFeet);

                    if (isNull == 1)
                        sb.Append(" > ");
                    else
                        sb.Append(" <= ");

                    sb.Append(strOther1);
                    sb.Append(strEndIIF);
                    sb.Append(" And ");
                    if (strSwitchValues.Length > 0)
                    {
                        sb.Append(strSwitchValues);

                        if (isNull == 1)
                            sb.Append(" < ");
                        else
                            sb.Append(" >= ");

                        sb.Append(strOther2);

                        sb.Append(",");
                    }

                    sb.Append(strAddValueCheckToIIF);
                    sb.Append(strLevelFeet);

                    if (isNull == 1)
                        sb.Append(" < ");
                    else
                        sb.Append(" >= ");

                    sb.Append(strOther2);
                    sb.Append(strEndIIF);
                }

                // Closes the AS level guard opened in strCheckLevel, so members on levels without
                // the property evaluate to 0.
                if (this.m_listTransformer.DbDescriptor.Provider == ProviderType.AS)
                {
                    if (strCheckLevel.Length > 0)
                        sb.Append(", 0)");
                }
            }
            else
            {
                // Custom MDX is used verbatim and marks the list as data-dependent whatever the
                // expression contains.
                m_listTransformer.DependsOnData = true;
                sb.Append(otherFilter.CustomMDX.Value);

                if (otherFilter.CustomMDX.Type == ValueType.Formula)
                    m_listTransformer.UsesFormula = true;
            }

            strConditions = sb.ToString();
        }

        /// <summary>
        /// Puts a backslash before characters that have a meaning in regular expressions, so the
        /// value is matched literally. Backslashes are escaped first; escaping them later would
        /// double the backslashes just inserted. For example, a.b(1)* becomes a\.b\(1\)\*.
        /// </summary>
        private string HandleSpecialRegExpSymbol(string text)
        {
            string s;
            s = text.Replace("\\", "\\\\");
            s = s.Replace("[", "\\[");
            s = s.Replace("^", "\\^");
            s = s.Replace("$", "\\$");
            s = s.Replace(".", "\\.");
            s = s.Replace("|", "\\|");
            s = s.Replace("?", "\\?");
            s = s.Replace("*", "\\*");
            s = s.Replace("+", "\\+");
            s = s.Replace("(", "\\(");
            s = s.Replace(")", "\\)");
            s = s.Replace("{", "\\{");
            s = s.Replace("}", "\\}");
            return s;
        }
    }
}
