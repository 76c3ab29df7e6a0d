/*
 * Turns a list's sorting criteria into MDX. Each enabled criterion becomes an Order call or a
 * cut-off function over the current input set, and each step's result becomes the next step's
 * input. Transform walks the criteria in two passes: first forward over those with a cut-off, then
 * backward over the rest, so the earliest criterion without a cut-off is applied last. Unless the
 * ListTransformer asks for a single set, each step is emitted as its own named set, or as a hidden
 * calculated member in dynamic mode, and later steps refer to it by name. DoSorting builds the
 * expression for one criterion and updates shared flags on the ListTransformer, such as the
 * optimization mode, DependsOnData and UsesFormula.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using QuateTo.Tools;
using QuaneRa.Executor.ListObjectModel;
using QuaneRa.Executor.Resources;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel.Olap;

#endregion

namespace QuaneRa.Executor.ListToMdx
{
    /// <summary>
    /// Transform list's criterias into MDX
    /// </summary>
    internal class SortingTransformer
    {
        /// <summary>
        /// The ListTransformer of the latest Transform call; DoSorting reads provider details and
        /// sets shared flags through this field, so Transform must assign it before DoSorting runs.
        /// </summary>
        private ListTransformer m_listTransformer;
        /// <summary>
        /// Text of the named set or member definitions, or the bare expression in single-set mode;
        /// empty when no criterion produced output.
        /// </summary>
        private string m_strMdx = null;
        /// <summary>
        /// Name that later steps use as their input; in dynamic mode it is wrapped in
        /// StrToSet(CStr(...)), and it is the unchanged input set when nothing was generated.
        /// </summary>
        private string m_strNamedSet = null;

        /// <value>Result of Transform</value>
        public string Result { get { return m_strMdx; } }
        /// <value>Complety qualified subset name</value>
        public string NamedSet { get { return m_strNamedSet; } }

        /// <summary>Transforms a sorting into MDX</summary>
        /// <param name="listTransformer">Current ListTransformer instance</param>
        /// <param name="sorting">sorting to transform</param>
        /// <param name="strInputSet">Pre-criterias set by MDX expression</param>
        /// <param name="strAdditionalText">Additionnal text for named sets</param>
        public void Transform(ListTransformer listTransformer, Sorting sorting, string strInputSet,
            string strAdditionalText)
        {
            // Stored first because DoSorting uses the field, not a parameter.
            m_listTransformer = listTransformer;
            StringBuilder builder = new StringBuilder(4096);
            // Separates "criteria exist but none was processed" from real output, and decides at
            // the end whether the input passes through unchanged.
            bool bSomethingWasDone = false;

            // Null or empty criteria go straight to the branch that wraps or passes on the input
            // set.
            if (sorting.Criterias != null && sorting.Criterias.Count != 0)
            {
                // Suffix letter that keeps generated set names distinct: the first processed
                // criterion gets _sorting_A, the next _sorting_B, and so on.
                char cLetter = 'A';

                // i is the criterion index; iCriteriaStage 1 is the forward pass over cut-off
                // criteria, 0 the backward pass over the others.
                int i = 0;
                int iCriteriaStage = 1;

                // Ends once the backward pass steps below index 0. Example with three criteria
                // where only index 1 keeps a cut-off: the forward pass visits 0, 1, 2 and
                // processes 1; the backward pass visits 2, 1, 0 and processes 2, then 0.
                while (i >= 0)
                {
                    bool bProcessSortingForCriteria = false;

                    // A cut-off limits which members survive, so it rules out every optimization;
                    // such criteria are handled only in the forward pass.
                    if (sorting.Criterias[i].CutOffType != null &&
                        sorting.Criterias[i].CutOffType != (TypedEnum) CutOffType.None)
                    {
                        m_listTransformer.UsePossibleOptimization = ListTransformer.PossibleOptimization.NoOptimization;

                        if (iCriteriaStage == 1)
                            bProcessSortingForCriteria = true;
                    }
                    else
                    {
                        // A plain sort downgrades FullList to HierarchyIsInverted and leaves any
                        // other mode as it is.
                        if (m_listTransformer.UsePossibleOptimization ==
                            ListTransformer.PossibleOptimization.FullList)
                            m_listTransformer.UsePossibleOptimization =
                                ListTransformer.PossibleOptimization.HierarchyIsInverted;

                        if (iCriteriaStage == 0)
                            bProcessSortingForCriteria = true;
                    }

                    // Disabled criteria are still visited and still change the optimization mode
                    // above, but produce no MDX.
                    if (bProcessSortingForCriteria && sorting.Criterias[i].Enable.Value)
                    {
                        // Separate-set mode opens a definition. Example in static mode with
                        // PartOfSetName "L1", letter A and empty additional text: "  Set
                        // [__L1_sorting_A] as   ' {". Dynamic mode opens a Member under
                        // MeasureDimension instead, whose value is the set text in double quotes.
                        if (!listTransformer.MakeOneSet)
                        {
                            if (listTransformer.DynamicMode)
                                m_strNamedSet = listTransformer.MeasureDimension + ".[__" +
                                    listTransformer.PartOfSetName + "_sorting_" + cLetter + strAdditionalText + "]";
                            else
                                m_strNamedSet = "[__" + m_listTransformer.PartOfSetName + "_sorting_" +
                                    cLetter + strAdditionalText + "]";

                            if (listTransformer.DynamicMode)
                                builder.Append("  Member ");
                            else
                                builder.Append("  Set ");

                            builder.Append(m_strNamedSet);
                            builder.Append(" as   ' ");

                            if (listTransformer.DynamicMode)
                                builder.Append("\"");

                            builder.Append("{");
                        }
                        else
                            builder = new StringBuilder(4096);

                        // Advanced after the name is built, so the next processed criterion gets
                        // the next letter.
                        cLetter++;
                        // Sorts the current input set: the original set for the first processed
                        // criterion, the previous step's result afterwards.
                        string bTempNamedSet = DoSorting(sorting.Criterias[i], strInputSet, sorting.BreakHierarchy.Value);

                        // In dynamic mode the expression sits inside a double-quoted string, so
                        // embedded double quotes are doubled to stay literal.
                        if (listTransformer.DynamicMode)
                            bTempNamedSet = bTempNamedSet.Replace("\"", "\"\"");

                        builder.Append(bTempNamedSet);
                        bSomethingWasDone = true;

                        // Once any processed criterion breaks the hierarchy, the flag on the
                        // ListTransformer is set; nothing here clears it.
                        if (sorting.BreakHierarchy.Value)
                        {
                            listTransformer.BreakHierarchy = true;
                        }

                        // Closes the definition in the reverse order it was opened: brace,
                        // optional double quote, single quote; dynamic members are hidden with
                        // visible=0.
                        if (!listTransformer.MakeOneSet)
                        {
                            builder.Append(" }");

                            if (listTransformer.DynamicMode)
                                builder.Append("\"");

                            builder.Append("' ");

                            if (listTransformer.DynamicMode)
                                builder.Append(",visible=0 ");

                            // The next step reads this step's result, directly by set name or, in
                            // dynamic mode, by turning the member's string value back into a set.
                            if (listTransformer.DynamicMode)
                                strInputSet = "StrToSet(CStr(" + m_strNamedSet + "))";
                            else
                                strInputSet = m_strNamedSet;
                        }
                        else
                        {
                            // Example: after "Order(S, x, BASC)" the next step builds
                            // "Order(Order(S, x, BASC), ...)".
                            strInputSet = builder.ToString();
                        }
                    }

                    // The forward pass advances; on running past the end it switches to the
                    // backward pass and steps back to the last index, so the last criterion is
                    // visited once in each pass.
                    if (iCriteriaStage == 1)
                    {
                        i++;

                        if (i >= sorting.Criterias.Count)
                        {
                            iCriteriaStage = 0;
                            i--;
                        }
                    }
                    else
                        i--;
                }
            }
            else
            {
                // With no criteria the input is still wrapped in a named set so callers get a name
                // to refer to; in single-set mode the input text itself is the result.
                if (!listTransformer.MakeOneSet)
                {
                    // Example: [__L1_sorting] for PartOfSetName "L1" and empty additional text;
                    // there is no letter because only one set is made.
                    m_strNamedSet = "[__" + m_listTransformer.PartOfSetName + "_sorting" + strAdditionalText + "]";

                    builder.Append("  Set ");
                    builder.Append(m_strNamedSet);
                    builder.Append(" as   '{ ");
                    builder.Append(strInputSet);
                    builder.Append(" }' ");
                    bSomethingWasDone = true;
                }
                else
                {
                    builder.Append(strInputSet);
                    bSomethingWasDone = true;
                }
            }

            // In dynamic mode callers receive StrToSet(CStr(name)) so the member's string value
            // can be used as a set.
            if (bSomethingWasDone)
            {
                if (listTransformer.DynamicMode)
                    m_strNamedSet = "StrToSet(CStr(" + m_strNamedSet + "))";

                m_strMdx = builder.ToString();
            }
            else
            {
                // No output: Result is empty and NamedSet is the input set, so the next
                // transformer can chain on it directly.
                m_strMdx = "";
                m_strNamedSet = strInputSet;
            }

        }

        /// <summary>
        /// Builds the MDX for one criterion over strInputSet. Custom sorts give Order(set,
        /// customMDX); the other sorts give Order or a cut-off function with (set, [cut-off value,]
        /// key[, order]). It also sets DependsOnData, UsesFormula and the optimization mode on the
        /// shared ListTransformer, and may change criteria.CutOffType, so later reads of that
        /// criterion see the new value.
        /// </summary>
        private string DoSorting(Criteria criteria, string strInputSet, bool bBreakHierarchy)
        {
            StringBuilder builder = new StringBuilder();

            string strFormula = "";

            bool bParseDataspaceCalculation = true;

            // Essbase dataspaces are transformed without parsing their calculation.
            if (m_listTransformer.DbDescriptor.Provider == ProviderType.Essbase)
                bParseDataspaceCalculation = false;

            DataSpaceTransformer dataspaceTransformer =
                new DataSpaceTransformer(m_listTransformer, criteria.Dataspace, false, bParseDataspaceCalculation, false);
            // Transform must run before Result is read.
            dataspaceTransformer.Transform();

            strFormula = dataspaceTransformer.Result;

            // The formula ends up inside a single-quoted definition, so single quotes are doubled.
            if (m_listTransformer.DoubleQuotes)
                strFormula = strFormula.Replace("'", "''");

            // A Count cut-off becomes a plain sort. The criterion object itself is set to None, so
            // everything below, and any later read of this criterion, treats it as having no
            // cut-off.
            if (criteria.CutOffType != null && ((CutOffType) criteria.CutOffType.Value) == CutOffType.Count)
                criteria.CutOffType = (TypedCutOffType) CutOffType.None;

            // Custom sorts pass the user's MDX to Order as given, apart from the
            // hierarchy-breaking rewrite below.
            if (criteria.SortBy == SortBy.Custom)
            {
                string strCustomMdx = criteria.CustomMDX.Value;

                if (criteria.CustomMDX.Type == ListObjectModel.ValueType.Formula)
                    m_listTransformer.UsesFormula = true;

                // When the hierarchy is broken, ASC/DESC must become BASC/BDESC; text that already
                // contains a B form, in any case, is left alone.
                if (bBreakHierarchy)
                {
                    int iDescIndex = strCustomMdx.ToLower().IndexOf("bdesc");
                    int iAscIndex = strCustomMdx.ToLower().IndexOf("basc");

                    if (iDescIndex < 0 && iAscIndex < 0)
                    {
                        // Falls back to plain desc/asc, searched case-insensitively; these first
                        // hits may sit inside other words, so the loops below check the
                        // boundaries.
                        iDescIndex = strCustomMdx.ToLower().IndexOf("desc");
                        iAscIndex = strCustomMdx.ToLower().IndexOf("asc");

                        bool bFound = false;

                        // Accepts a match only if it is preceded by a space or comma and followed
                        // by the end of text, a space, a comma or ')'; otherwise it searches again
                        // after that match. It stops at the accepted index or when IndexOf finds
                        // nothing more. Example: in "[M].[Descr], desc" the first hit is inside
                        // "Descr", preceded by '[', so it is rejected; the next hit, after ", ",
                        // is accepted.
                        while (!bFound)
                        {
                            if (iDescIndex > 0)
                            {
                                if (strCustomMdx[iDescIndex - 1] == ' ' || strCustomMdx[iDescIndex - 1] == ',')
                                {
                                    if (iDescIndex + 4 >= strCustomMdx.Length || strCustomMdx[iDescIndex + 4] == ' ' ||
                                        strCustomMdx[iDescIndex + 4] == ',' || strCustomMdx[iDescIndex + 4] == ')')
                                        bFound = true;
                                    else
                                        iDescIndex = strCustomMdx.ToLower().IndexOf("desc", iDescIndex + 1);
                                }
                                else
                                    iDescIndex = strCustomMdx.ToLower().IndexOf("desc", iDescIndex + 1);
                            }
                            else
                                bFound = true;
                        }

                        bFound = false;

                        // Same boundary test for asc, whose token is three characters long.
                        while (!bFound)
                        {
                            if (iAscIndex > 0)
                            {
                                if (strCustomMdx[iAscIndex - 1] == ' ' || strCustomMdx[iAscIndex - 1] == ',')
                                {
                                    if (iAscIndex + 3 >= strCustomMdx.Length || strCustomMdx[iAscIndex + 3] == ' ' ||
                                        strCustomMdx[iAscIndex + 3] == ',' || strCustomMdx[iAscIndex + 3] == ')')
                                        bFound = true;
                                    else
                                        iAscIndex = strCustomMdx.ToLower().IndexOf("asc", iAscIndex + 1);
                                }
                                else
                                    iAscIndex = strCustomMdx.ToLower().IndexOf("asc", iAscIndex + 1);
                            }
                            else
                                bFound = true;
                        }

                        // DESC is prefixed before ASC. If ASC comes after DESC, its index is
                        // shifted by one to account for the inserted "B".
                        if (iDescIndex > 0)
                            strCustomMdx = strCustomMdx.Insert(iDescIndex, "B");
                        // Example: "x, desc" becomes "x, Bdesc"; a text containing both tokens
                        // gets a B before each.
                        if (iAscIndex > 0)
                            strCustomMdx = strCustomMdx.Insert(
                                iAscIndex + ((iDescIndex > 0 && iDescIndex < iAscIndex) ? 1 : 0), "B");

                        // If neither token is found, the sort breaks the hierarchy in ascending
                        // order by default, so "x" becomes "x, BASC".
                        if (iDescIndex < 0 && iAscIndex < 0)
                            strCustomMdx = strCustomMdx + ", BASC";
                    }
                }


                // Custom sort expressions always count as data-dependent, whatever they contain.
                m_listTransformer.DependsOnData = true;

                builder.Append("Order(");
                builder.Append(strInputSet);
                builder.Append(", ");
                builder.Append(strCustomMdx);
                builder.Append(")");
            }
            else
            {
                // Non-custom sorts use Order, or the cut-off type's string value as the MDX
                // function name; a cut-off also disables optimization.
                if (criteria.CutOffType == null || criteria.CutOffType == (TypedEnum) CutOffType.None)
                {
                    builder.Append("Order");
                }
                else
                {
                    m_listTransformer.UsePossibleOptimization = ListTransformer.PossibleOptimization.NoOptimization;
                    builder.Append(criteria.CutOffType.StringValue);
                }

                builder.Append("(");
                builder.Append(strInputSet);
                builder.Append(", ");

                // On Essbase an empty tuple "()" from the dataspace means there is no value
                // expression, so it is dropped.
                if (m_listTransformer.DbDescriptor.Provider == ProviderType.Essbase &&
                    strFormula != null && strFormula.CompareTo("()") == 0)
                    strFormula = null;

                // Cut-off functions take the limit right after the set, and a missing value falls
                // back to 0. The comma before the sort key is skipped only on Essbase when there
                // is no formula.
                if (criteria.CutOffType != null && criteria.CutOffType != (TypedEnum) CutOffType.None)
                {
                    if (criteria.CutOffValue != null && criteria.CutOffValue.Value != null)
                        builder.Append(criteria.CutOffValue.Value);
                    else
                        builder.Append("0");
                    if (m_listTransformer.DbDescriptor.Provider != ProviderType.Essbase ||
                        (strFormula != null && strFormula.Length > 0))
                        builder.Append(", ");
                }

                // Caption sorts use the member Name on SAP and the Caption property on other
                // providers.
                if (criteria.SortBy == (int) SortBy.Caption)
                {
                    builder.Append(m_listTransformer.HierarchyForMDX);

                    if (m_listTransformer.DbDescriptor.IsSAP)
                        builder.Append(".CurrentMember.Name");
                    else
                        builder.Append(".CurrentMember.Properties(\"Caption\")");
                }
                else
                {
                    // Unique-name sorts use the member's UniqueName on every provider.
                    if (criteria.SortBy == SortBy.UName)
                    {
                        builder.Append(m_listTransformer.HierarchyForMDX);
                        builder.Append(".CurrentMember.UniqueName");
                    }
                    else
                    {
                        // Value sorts use the dataspace formula; on AS2000 it is wrapped as
                        // CalculationPassValue(formula,1000).
                        if (criteria.SortBy == SortBy.Value)
                        {
                            m_listTransformer.DependsOnData = true;

                            if (m_listTransformer.DbDescriptor.IsAS2000)
                                builder.Append("CalculationPassValue(");

                            builder.Append(strFormula);

                            if (m_listTransformer.DbDescriptor.IsAS2000)
                                builder.Append(",1000)");
                        }
                        else
                        {
                            // Property sorts map calculated properties with known intrinsic names
                            // to equivalent MDX. Other properties are read through
                            // Properties("name") with provider-specific conversions.
                            if (criteria.SortBy == SortBy.Property)
                            {
                                int cbCounter = 0;
                                bool bStrToValueDone = false;

                                if (criteria.MemberProperty.Type == MemberPropertyType.Calculate)
                                {
                                    if (criteria.MemberProperty.Value != null &&
                                        criteria.MemberProperty.Value.Value.Length > 0)
                                    {
                                        // An unrecognized name appends nothing, which leaves the
                                        // key position empty.
                                        switch (criteria.MemberProperty.Value.Value)
                                        {
                                            // AnalysisServices counts children with
                                            // Count(...Children); other providers use
                                            // ...Children.Count.
                                            case "CHILDREN_CARDINALITY":
                                                if (m_listTransformer.DbDescriptor.Provider ==
                                                    ProviderType.AnalysisServices)
                                                {
                                                    builder.Append("Count(");
                                                    builder.Append(m_listTransformer.HierarchyForMDX);
                                                    builder.Append(".CurrentMember");
                                                    builder.Append(".Children)");
                                                }
                                                else
                                                {
                                                    builder.Append(m_listTransformer.HierarchyForMDX);
                                                    builder.Append(".CurrentMember");
                                                    builder.Append(".Children.Count");
                                                }
                                                break;

                                            case "DESCRIPTION":
                                                builder.Append(m_listTransformer.HierarchyForMDX);
                                                builder.Append(".CurrentMember");
                                                builder.Append(".Name");
                                                break;

                                            case "LEVEL_NUMBER":
                                                builder.Append(m_listTransformer.HierarchyForMDX);
                                                builder.Append(".CurrentMember");
                                                builder.Append(".Level.Ordinal");
                                                break;

                                            case "LEVEL_UNIQUE_NAME":
                                                builder.Append(m_listTransformer.HierarchyForMDX);
                                                builder.Append(".CurrentMember");
                                                builder.Append(".Level.UniqueName");
                                                break;

                                            case "MEMBER_CAPTION":
                                                builder.Append(m_listTransformer.HierarchyForMDX);
                                                builder.Append(".CurrentMember");
                                                builder.Append(".Properties(\"Caption\")");
                                                break;

                                            case "MEMBER_NAME":
                                                builder.Append(m_listTransformer.HierarchyForMDX);
                                                builder.Append(".CurrentMember");
                                                builder.Append(".Name");
                                                break;

                                            // A constant key gives every member the same value.
                                            case "MEMBER_TYPE":
                                                builder.Append("0");
                                                break;

                                            case "MEMBER_UNIQUE_NAME":
                                                builder.Append(m_listTransformer.HierarchyForMDX);
                                                builder.Append(".CurrentMember");
                                                builder.Append(".UniqueName");
                                                break;

                                            // AnalysisServices takes the member's level ordinal
                                            // minus one. Other providers test for a missing
                                            // parent, on AS2000 by an empty unique name, and
                                            // return 0 for a root member.
                                            case "PARENT_LEVEL":
                                                if (m_listTransformer.DbDescriptor.Provider ==
                                                    ProviderType.AnalysisServices)
                                                {
                                                    builder.Append(m_listTransformer.HierarchyForMDX);
                                                    builder.Append(".CurrentMember.Level.Ordinal-1");
                                                }
                                                else
                                                {
                                                    builder.Append("Iif(");
                                                    builder.Append(m_listTransformer.HierarchyForMDX);

                                                    if (m_listTransformer.DbDescriptor.IsAS2000)
                                                        builder.Append(
                                                            ".CurrentMember.Parent.UniqueName = \"\",0,");
                                                    else
                                                        builder.Append(".CurrentMember.Parent = null,0,");

                                                    builder.Append(m_listTransformer.HierarchyForMDX);
                                                    builder.Append(".CurrentMember");
                                                    builder.Append(".Parent.Level.Ordinal");
                                                    builder.Append(")");
                                                }
                                                break;

                                            case "PARENT_UNIQUE_NAME":
                                                builder.Append(m_listTransformer.HierarchyForMDX);
                                                builder.Append(".CurrentMember");
                                                builder.Append(".Parent.UniqueName");
                                                break;

                                            default:
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    if (criteria.MemberProperty.Value != null &&
                                        criteria.MemberProperty.Value.Value.Length > 0)
                                    {
                                        // bIsNumeric is set only for OleDb, when IsPropertyDouble
                                        // reports the property as a double; other providers treat
                                        // the property as non-numeric.
                                        bool bIsNumeric = false;

                                        if (m_listTransformer.DbDescriptor.Provider == ProviderType.OleDb &&
                                            ServerListExecutor.IsPropertyDouble(m_listTransformer.Database,
                                                m_listTransformer.OlapList.CubeUName.Value,
                                                m_listTransformer.OlapList.DimensionUName.Value,
                                                m_listTransformer.OlapList.HierarchyUName.Value,
                                                (string) criteria.MemberProperty.Value))
                                        {
                                            bIsNumeric = true;
                                        }


                                        if (criteria.MemberProperty.Value.Type ==
                                            ListObjectModel.ValueType.Formula)
                                            m_listTransformer.UsesFormula = true;

                                        // A Number sort on a property not known to be numeric
                                        // converts the string value with StrToValue, which is
                                        // closed at the very end.
                                        if (((DataType) ((object) criteria.Type.Value)) == ListObjectModel.DataType.Number
                                            && (bIsNumeric == false))
                                        {
                                            builder.Append("StrToValue(");
                                            bStrToValueDone = true;
                                        }

                                        // On AnalysisManager the key is read only on the levels
                                        // GetPropertyLevels returns, through Iif(level test, key,
                                        // default). With no levels the test is 1=0, so every
                                        // member gets the default.
                                        if (m_listTransformer.DbDescriptor.Provider == ProviderType.AnalysisManager)
                                        {
                                            List<string> propertyLevels = ServerListExecutor.GetPropertyLevels
                                                (m_listTransformer.Database,
                                                    m_listTransformer.OlapList.CubeUName.Value,
                                                    m_listTransformer.OlapList.DimensionUName.Value,
                                                    m_listTransformer.OlapList.HierarchyUName.Value,
                                                    (string) criteria.MemberProperty.Value);

                                            int iLevelCount;

                                            if (propertyLevels != null)
                                                iLevelCount = propertyLevels.Count;
                                            else
                                                iLevelCount = 0;

                                            builder.Append("Iif(");

                                            // Joins one equality test per level with Or; levels L1
                                            // and L2 give ...Level.UniqueName = "L1" Or
                                            // ...Level.UniqueName = "L2".
                                            for (int j = 0; j < iLevelCount; )
                                            {
                                                builder.Append(m_listTransformer.HierarchyForMDX);
                                                builder.Append(".CurrentMember.Level.UniqueName = \"");
                                                builder.Append(propertyLevels[j]);
                                                builder.Append("\"");

                                                if (++j < iLevelCount)
                                                    builder.Append(" Or ");
                                            }

                                            if (iLevelCount == 0)
                                                builder.Append("1=0");

                                            builder.Append(", ");
                                        }

                                        string property = (string) criteria.MemberProperty.Value;

                                        // The property name lands inside the single-quoted
                                        // definition, so single quotes are doubled.
                                        if (m_listTransformer.DoubleQuotes)
                                            property = property.Replace("'", "''");


                                        // Before StrToValue sees it, an empty property value, and
                                        // on OleDb also a value equal to 0, is replaced by "0"
                                        // through an inner Iif.
                                        if (bStrToValueDone)
                                        {
                                            if (m_listTransformer.DbDescriptor.Provider == ProviderType.OleDb ||
                                                m_listTransformer.DbDescriptor.Provider == ProviderType.AnalysisManager)
                                            {
                                                builder.Append("Iif(");
                                                builder.Append(m_listTransformer.HierarchyForMDX);
                                                builder.Append(".CurrentMember");
                                                builder.Append(".Properties(\"");
                                                builder.Append(property);

                                                if (m_listTransformer.DbDescriptor.Provider == ProviderType.OleDb)
                                                {
                                                    builder.Append("\") = 0 OR ");
                                                    builder.Append(m_listTransformer.HierarchyForMDX);
                                                    builder.Append(".CurrentMember");
                                                    builder.Append(".Properties(\"");
                                                    builder.Append(property);
                                                    builder.Append("\") = \"\",\"0\",");
                                                }
                                                else
                                                    builder.Append("\") = \"\",\"0\",");
                                            }
                                        }

                                        // Date sorts wrap the property in CDate. A property whose
                                        // type is known and is not DateTime only adds a warning,
                                        // and the CDate is still emitted.
                                        if (((DataType) ((object) criteria.Type.Value)) == ListObjectModel.DataType.Date)
                                        {
                                            // GetPropertyType may return null; in that case no
                                            // warning is given.
                                            System.Type propertyType = ServerListExecutor.GetPropertyType(
                                                m_listTransformer.Database,
                                                m_listTransformer.OlapList.CubeUName.Value,
                                                m_listTransformer.OlapList.DimensionUName.Value,
                                                m_listTransformer.OlapList.HierarchyUName.Value,
                                                (string) criteria.MemberProperty.Value);

                                            if (propertyType != null &&
                                                propertyType.FullName.CompareTo("System.DateTime") != 0)
                                            {
                                                m_listTransformer.Root.MessageStack.Add(MessageLevel.Warning,
                                                    Strings.ERROR_PROPERTY_IS_NOT_DATE,
                                                    criteria.MemberProperty.Value, propertyType.Name);
                                            }

                                            builder.Append("CDate(");
                                        }

                                        // A numeric property sorted as a number is used as is;
                                        // sorted any other way, it is turned into a string with
                                        // CStr.
                                        if (bIsNumeric)
                                        {
                                            if (((DataType) ((object) criteria.Type.Value)) == ListObjectModel.DataType.Number)
                                                bIsNumeric = false;
                                            else
                                                builder.Append("CStr(");
                                        }



                                        // The property value itself, inside any wrappers opened
                                        // above; the closings below run in reverse order.
                                        builder.Append(m_listTransformer.HierarchyForMDX);
                                        builder.Append(".CurrentMember");
                                        builder.Append(".Properties(\"");
                                        builder.Append(property);
                                        builder.Append("\")");

                                        if (bIsNumeric)
                                            builder.Append(")");

                                        if (((DataType) ((object) criteria.Type.Value)) == ListObjectModel.DataType.Date)
                                            builder.Append(")");

                                        if (bStrToValueDone)
                                        {
                                            if (m_listTransformer.DbDescriptor.Provider == ProviderType.OleDb ||
                                                m_listTransformer.DbDescriptor.Provider == ProviderType.AnalysisManager)
                                                builder.Append(")");
                                        }

                                        // Moves to the false branch of the level-guard Iif;
                                        // cbCounter counts the Iifs still to close.
                                        if (m_listTransformer.DbDescriptor.Provider == ProviderType.AnalysisManager)
                                        {
                                            builder.Append(", ");
                                            cbCounter++;
                                        }
                                    }

                                    // The AnalysisManager default for members outside the property
                                    // levels is "0" when converting to a number, otherwise an
                                    // empty string; it is also appended when the property name is
                                    // empty. Full example for a Number sort of non-numeric
                                    // property p on levels L1, L2, with H for HierarchyForMDX:
                                    // StrToValue(Iif(H.CurrentMember.Level.UniqueName = "L1" Or
                                    // H.CurrentMember.Level.UniqueName = "L2",
                                    // Iif(H.CurrentMember.Properties("p") =
                                    // "","0",H.CurrentMember.Properties("p")), "0")).
                                    if (m_listTransformer.DbDescriptor.Provider == ProviderType.AnalysisManager)
                                    {
                                        if (bStrToValueDone)
                                            builder.Append("\"0\"");
                                        else
                                            builder.Append("\"\"");

                                    }

                                    // Closes each AnalysisManager Iif, then the StrToValue wrapper
                                    // if one was opened.
                                    while (cbCounter-- > 0)
                                        builder.Append(")");

                                    if (bStrToValueDone)
                                        builder.Append(")");
                                }
                            }
                        }
                    }
                }

                // The direction argument is added only to plain Order calls, never to cut-off
                // functions.
                if (criteria.Order.Value != null)
                {
                    if ((criteria.CutOffType == null) || (criteria.CutOffType == (TypedEnum) CutOffType.None))
                    {
                        if (criteria.Order.Type ==
                            ListObjectModel.ValueType.Formula)
                            m_listTransformer.UsesFormula = true;

                        string orderToken = criteria.Order.Value.ToString();

                        builder.Append(", ");

                        // Breaking the hierarchy needs the B form, so DESC becomes BDESC; a token
                        // that already starts with an uppercase B is kept as it is.
                        if (bBreakHierarchy)
                        {
                            if (orderToken.Length == 0 || orderToken[0] != 'B')
                                builder.Append("B");
                        }

                        builder.Append(orderToken);
                    }
                }
                // Closes the Order or cut-off call opened above.
                builder.Append(")");
            }

            return builder.ToString();
        }
    }
}
