/*
 * Turns one list set definition into MDX text. SetTransformer runs its stages in a fixed order:
 * structure selection, an intersection with ascendants or validated members, filters, hierarchize
 * and distinct wrapping, sorting, subset, then custom MDX. Each stage takes the current set
 * reference in m_strNamedSet as input and replaces it with its own. When MakeOneSet is false, each
 * stage appends a named "Set" definition, or in dynamic mode a hidden "Member" definition, and
 * passes its name on. When MakeOneSet is true, each stage's expression is nested into the next
 * stage. Both classes read and set flags on the shared ListTransformer, and Transform must run
 * before any result property is read.
 */
namespace QuaneRa.Executor.ListToMdx
{
    using AlnoLix.Tools;
    using QuaneRa.Executor.ListObjectModel;
    using EltaNor.Common;
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Wraps the user's custom MDX text in braces, either inside a standalone set or member
    /// definition or as a bare expression. The caller combines the output with the rest of the
    /// list.
    /// </summary>
    internal class CustomMDXTransformer
    {
        private string m_strMdx;
        private string m_strNamedSet;

        public string Result
        {
            get
            {
                return this.m_strMdx;
            }
        }

        public string NamedSet
        {
            get
            {
                return this.m_strNamedSet;
            }
        }

        /// <summary>
        /// Builds the name of the custom set first, so that the definition text and NamedSet agree.
        /// DependsOnData is set on every call, whether or not any MDX text is present.
        /// </summary>
        public void Transform(ListTransformer listTransformer, CustomMDX customMDX)
        {
            if (listTransformer.DynamicMode)
            {
                // In dynamic mode the set is defined as a calculated member under the measure
                // dimension. For example, PartOfSetName "L1" gives MeasureDimension +
                // ".[__L1_customMDX]". In static mode it gives "[__L1_customMDX]".
                this.m_strNamedSet = (listTransformer.MeasureDimension + ".[__") + listTransformer.PartOfSetName + "_customMDX]";
            }
            else
            {
                this.m_strNamedSet = "[__" + listTransformer.PartOfSetName + "_customMDX]";
            }
            StringBuilder builder = new StringBuilder(0x1000);
            listTransformer.DependsOnData = true;
            // Only separate-set mode writes a definition header. Dynamic mode adds an opening
            // double quote inside the single quotes, so the member's value is a string literal
            // that holds the set text.
            if (!listTransformer.MakeOneSet)
            {
                if (listTransformer.DynamicMode)
                {
                    builder.Append("  Member ");
                }
                else
                {
                    builder.Append("  Set ");
                }
                builder.Append(this.m_strNamedSet);
                builder.Append(" as   '");
                if (listTransformer.DynamicMode)
                {
                    builder.Append("\"");
                }
            }
            builder.Append("{ ");
            // A null MDX object or a null value yields the empty set text "{  }" rather than an
            // error.
            if ((customMDX.MDX != null) && (customMDX.MDX.Value != null))
            {
                // Single quotes are doubled because the definition is enclosed in single quotes.
                // For example, [A's] becomes [A''s]. In dynamic mode double quotes are doubled as
                // well, because the text also sits inside a double-quoted string. This escaping
                // runs in one-set mode too.
                string str = customMDX.MDX.Value.Replace("'", "''");
                if (listTransformer.DynamicMode)
                {
                    str = str.Replace("\"", "\"\"");
                }
                builder.Append(str);
                // A Formula-typed MDX value marks the whole list as using formulas on the shared
                // transformer.
                if (customMDX.MDX.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula)
                {
                    listTransformer.UsesFormula = true;
                }
            }
            builder.Append(" }");
            if (!listTransformer.MakeOneSet)
            {
                if (listTransformer.DynamicMode)
                {
                    builder.Append("\"");
                }
                builder.Append("' ");
                if (listTransformer.DynamicMode)
                {
                    builder.Append(",visible=0 ");
                }
                if (listTransformer.DynamicMode)
                {
                    // In dynamic mode, a definition longer than 32000 characters sets
                    // DynamicCalculationError. SetTransformer.Transform checks this flag after its
                    // pass and reruns without dynamic mode.
                    if (builder.Length > 0x7d00)
                    {
                        listTransformer.DynamicCalculationError = true;
                    }
                    // Because the dynamic member holds the set as a string, the name passed on
                    // becomes StrToSet(CStr(member)). The MDX StrToSet function turns that string
                    // back into a set where the name is used.
                    this.m_strNamedSet = "StrToSet(CStr(" + this.m_strNamedSet + "))";
                }
            }
            this.m_strMdx = builder.ToString();
        }
    }

    /// <summary>
    /// Produces the MDX for one list set. The shared ListTransformer and the set are kept in fields
    /// so that Transform can call InternalTransform a second time on the same input.
    /// </summary>
    internal class SetTransformer
    {
        private ListTransformer m_listTransformer;
        private ListObjectModel.Set m_simpleSet;
        /// <summary>
        /// Set from the set's SetUName during InternalTransform. It stays null when Transform is
        /// given a null set.
        /// </summary>
        private string m_strUName;
        private string m_strMdx;
        /// <summary>
        /// The current set reference that each stage consumes and replaces. In one-set mode it
        /// holds a full MDX expression instead of a name.
        /// </summary>
        private string m_strNamedSet;

        public string UniqueName
        {
            get
            {
                return this.m_strUName;
            }
        }

        public string Result
        {
            get
            {
                return this.m_strMdx;
            }
        }

        public string NamedSet
        {
            get
            {
                return this.m_strNamedSet;
            }
        }

        /// <summary>
        /// A null set produces the whole hierarchy, with optional Distinct applied. Otherwise
        /// InternalTransform runs, and it runs a second time without dynamic mode if the first pass
        /// made a string too long for StrToSet.
        /// </summary>
        public void Transform(ListTransformer listTransformer, ListObjectModel.Set simpleSet)
        {
            this.m_listTransformer = listTransformer;
            this.m_simpleSet = simpleSet;
            if (this.m_simpleSet == null)
            {
                StringBuilder builder = new StringBuilder(0x1000);
                // Listing every member of the hierarchy records FullList as the possible
                // optimization on the shared transformer.
                this.m_listTransformer.UsePossibleOptimization = ListTransformer.PossibleOptimization.FullList;
                if (!this.m_listTransformer.MakeOneSet)
                {
                    if (this.m_listTransformer.DynamicMode)
                    {
                        // This uses the same naming scheme as the other stages, with the suffix
                        // "_noset". For example, PartOfSetName "L1" gives "[__L1_noset]", prefixed
                        // by the measure dimension in dynamic mode.
                        this.m_strNamedSet = (listTransformer.MeasureDimension + ".[__") + this.m_listTransformer.PartOfSetName + "_noset]";
                        builder.Append("  Member ");
                    }
                    else
                    {
                        this.m_strNamedSet = "[__" + this.m_listTransformer.PartOfSetName + "_noset]";
                        builder.Append("  Set ");
                    }
                    builder.Append(this.m_strNamedSet);
                    builder.Append(" as   '");
                    if (this.m_listTransformer.DynamicMode)
                    {
                        builder.Append("\"");
                    }
                }
                // No Hierarchize call is emitted on this path, so HierarchizeUsed is cleared for
                // hierarchized or inverted lists.
                if (((bool)this.m_listTransformer.OlapList.Hierarchized) || ((bool)this.m_listTransformer.OlapList.InvertHierarchy))
                {
                    this.m_listTransformer.HierarchizeUsed = false;
                }
                if ((bool)this.m_listTransformer.OlapList.Distinct)
                {
                    builder.Append("Distinct(");
                }
                // The member function depends on the provider. SQL Server AS 2000, SSAS 2005 and
                // SSAS 2008 use .AllMembers, except that Ssas2008 with CanAddCalculatedMembers
                // uses AddCalculatedMembers(h.Members). Essbase always uses AddCalculatedMembers.
                // Any other provider uses plain .Members. For example, HierarchyForMDX "[Product]"
                // on Essbase gives "AddCalculatedMembers([Product].Members)".
                if (((this.m_listTransformer.DbDescriptor.Provider == EltaNor.DatabaseInterfaces.ProviderType.SQLServer2000AS) || (this.m_listTransformer.DbDescriptor.Provider == EltaNor.DatabaseInterfaces.ProviderType.SQLServer2005SSAS)) || (this.m_listTransformer.DbDescriptor.Provider == EltaNor.DatabaseInterfaces.ProviderType.Ssas2008))
                {
                    if ((this.m_listTransformer.DbDescriptor.Provider == EltaNor.DatabaseInterfaces.ProviderType.Ssas2008) && this.m_listTransformer.CanAddCalculatedMembers)
                    {
                        builder.Append("AddCalculatedMembers(");
                        builder.Append(this.m_listTransformer.HierarchyForMDX);
                        builder.Append(".Members)");
                    }
                    else
                    {
                        builder.Append(this.m_listTransformer.HierarchyForMDX);
                        builder.Append(".AllMembers");
                    }
                }
                else if (this.m_listTransformer.DbDescriptor.Provider == EltaNor.DatabaseInterfaces.ProviderType.Essbase)
                {
                    builder.Append("AddCalculatedMembers(");
                    builder.Append(this.m_listTransformer.HierarchyForMDX);
                    builder.Append(".Members)");
                }
                else
                {
                    builder.Append(this.m_listTransformer.HierarchyForMDX);
                    builder.Append(".Members");
                }
                if ((bool)this.m_listTransformer.OlapList.Distinct)
                {
                    builder.Append(")");
                }
                // This closes the definition in the same way as CustomMDXTransformer: the closing
                // double quote and single quote, ",visible=0" for a hidden member, and the length
                // check with StrToSet wrapping in dynamic mode.
                if (!this.m_listTransformer.MakeOneSet)
                {
                    if (this.m_listTransformer.DynamicMode)
                    {
                        builder.Append("\"");
                    }
                    builder.Append("' ");
                    if (this.m_listTransformer.DynamicMode)
                    {
                        builder.Append(",visible=0 ");
                    }
                    if (this.m_listTransformer.DynamicMode)
                    {
                        if (builder.Length > 0x7d00)
                        {
                            this.m_listTransformer.DynamicCalculationError = true;
                        }
                        this.m_strNamedSet = "StrToSet(CStr(" + this.m_strNamedSet + "))";
                    }
                }
                this.m_strMdx = builder.ToString();
            }
            else
            {
                // The error flag is cleared before the pass, so only an overflow raised during
                // this pass triggers the retry.
                this.m_listTransformer.DynamicCalculationError = false;
                this.InternalTransform();
                // On overflow the error is logged and DynamicMode is switched off on the shared
                // ListTransformer itself, not only for this call. The second InternalTransform
                // then reassigns m_strMdx and m_strNamedSet, replacing the first pass's output.
                if (this.m_listTransformer.DynamicCalculationError)
                {
                    this.m_listTransformer.Root.ApplicationLog.Error(LogId.ListCalculation, "There was too long MDX statement generated in function StrToSet. Dynamic calculation was not used.");
                    this.m_listTransformer.DynamicCalculationError = false;
                    this.m_listTransformer.DynamicMode = false;
                    this.InternalTransform();
                }
            }
        }

        /// <summary>
        /// Runs the stages in a fixed order. Each stage reads m_strNamedSet and overwrites it. In
        /// separate-set mode the definitions build up in mdx; in one-set mode the nested expression
        /// builds up in m_strNamedSet. The order matters because each later stage wraps the earlier
        /// result.
        /// </summary>
        private void InternalTransform()
        {
            this.m_strUName = this.m_simpleSet.SetUName;
            StringBuilder mdx = new StringBuilder(0x1000);
            // While true, the list definition stages (structure selection, filters, hierarchize
            // and distinct, sorting, subset) are emitted. It is cleared when CustomMDX is present
            // with type UseMDX, because the custom MDX then replaces the list definition. Types
            // are compared as their string forms.
            bool flag = true;
            if ((this.m_simpleSet.CustomMDX != null) && (this.m_simpleSet.CustomMDX.Type.ToString().CompareTo(CustomMDXType.UseListDefinition.ToString()) != 0))
            {
                if (((this.m_simpleSet.CustomMDX.Type == null) || (this.m_simpleSet.CustomMDX.Type.ToString().CompareTo(CustomMDXType.UseMDX.ToString()) == 0)))
                {
                    flag = false;
                }
            }
            if (flag)
            {
                StructureSelectionTransformer transformer = new StructureSelectionTransformer();
                transformer.Transform(this.m_listTransformer, this.m_simpleSet.StructureSelection);
                // The structure selection is the base set. In one-set mode its expression becomes
                // the current set. Otherwise its definition is appended and its name is carried
                // forward.
                if (this.m_listTransformer.MakeOneSet)
                {
                    this.m_strNamedSet = transformer.Result;
                }
                else
                {
                    mdx.Append(transformer.Result);
                    this.m_strNamedSet = transformer.NamedSet;
                }
            }
            // When ascendants are being calculated, or a non-empty list of validated members
            // exists, the current set is intersected with those members. This restricts the output
            // to members that are actually requested.
            if ((this.m_listTransformer.CalculatingAscendants || ((this.m_listTransformer.ValiadatedMembers != null) && (this.m_listTransformer.ValiadatedMembers.Count > 0))))
            {
                // The intersection is skipped when enabled sorting has any criterion that sorts by
                // Custom or has a cut-off other than None. Sorting that is disabled or has no
                // criteria leaves the intersection in place.
                bool flag2 = true;
                if (((this.m_simpleSet.Sorting != null) && (this.m_simpleSet.Sorting.Enable.Value && (this.m_simpleSet.Sorting.Criterias != null))) && (this.m_simpleSet.Sorting.Criterias.Count != 0))
                {
                    foreach (Criteria criteria in this.m_simpleSet.Sorting.Criterias)
                    {
                        if (((criteria.SortBy == QuaneRa.Executor.ListObjectModel.SortBy.Custom) || ((criteria.CutOffType != null) && (criteria.CutOffType != ((ListObjectModel.TypedEnum)CutOffType.None)))))
                        {
                            flag2 = false;
                            break;
                        }
                    }
                }
                if (flag2)
                {
                    StringBuilder builder2 = new StringBuilder(0x1000);
                    string str = null;
                    if (!this.m_listTransformer.MakeOneSet)
                    {
                        // Builds the separate-set name. For example, PartOfSetName "L1" gives
                        // "[__L1_PreAscendants]" when calculating ascendants and
                        // "[__L1_ValidatedMember]" otherwise.
                        str = "[__" + this.m_listTransformer.PartOfSetName;
                        if (this.m_listTransformer.CalculatingAscendants)
                        {
                            str = str + "_PreAscendants]";
                        }
                        else
                        {
                            str = str + "_ValidatedMember]";
                        }
                        builder2.Append("  SET ");
                        builder2.Append(str);
                        builder2.Append(" As   '");
                    }
                    builder2.Append("Intersect(");
                    if (this.m_listTransformer.CalculatingAscendants)
                    {
                        // Generate runs over each picked member and collects the ascendants of the
                        // hierarchy's current member.
                        builder2.Append("Generate(");
                        builder2.Append(this.m_listTransformer.PickedMembersNameForAscendants);
                        builder2.Append(",");
                        // On Ssas2008 the ascendants are built explicitly from the hierarchy's
                        // levels, taken from the last level to the first. For example, levels
                        // [A,B,C] give
                        // {Ancestor(h.CurrentMember,C),Ancestor(h.CurrentMember,B),Ancestor(h.CurrentMember,A)}.
                        // A comma comes before every item except the first, where i equals Count.
                        if (this.m_listTransformer.DbDescriptor.Provider == EltaNor.DatabaseInterfaces.ProviderType.Ssas2008)
                        {
                            List<string> levels = null;
                            levels = ServerListExecutor.GetLevels(this.m_listTransformer.Database, this.m_listTransformer.OlapList.CubeUName.Value, this.m_listTransformer.OlapList.DimensionUName.Value, this.m_listTransformer.OlapList.HierarchyUName.Value);
                            if (levels != null)
                            {
                                builder2.Append("{");
                                for (int i = levels.Count; i > 0; i--)
                                {
                                    if (i < levels.Count)
                                    {
                                        builder2.Append(",");
                                    }
                                    builder2.Append("Ancestor(");
                                    builder2.Append(this.m_listTransformer.HierarchyForMDX);
                                    builder2.Append(".CurrentMember,");
                                    builder2.Append(levels[i - 1]);
                                    builder2.Append(")");
                                }
                                builder2.Append("}");
                            }
                            else
                            {
                                // Without level information, only the current member and its
                                // parent are used.
                                builder2.Append("{");
                                builder2.Append(this.m_listTransformer.HierarchyForMDX);
                                builder2.Append(".CurrentMember,");
                                builder2.Append(this.m_listTransformer.HierarchyForMDX);
                                builder2.Append(".CurrentMember.Parent}");
                            }
                        }
                        else
                        {
                            builder2.Append("Ascendants(");
                            builder2.Append(this.m_listTransformer.HierarchyForMDX);
                            builder2.Append(".CurrentMember)");
                        }
                        builder2.Append(")");
                    }
                    else
                    {
                        // The validated members are joined into a literal set. For example,
                        // ["[a]","[b]"] gives "{[a],[b]}".
                        builder2.Append("{");
                        for (int j = 0; j < this.m_listTransformer.ValiadatedMembers.Count; j++)
                        {
                            if (j > 0)
                            {
                                builder2.Append(",");
                            }
                            builder2.Append(this.m_listTransformer.ValiadatedMembers[j]);
                        }
                        builder2.Append("}");
                    }
                    builder2.Append(",");
                    builder2.Append(this.m_strNamedSet);
                    builder2.Append(")");
                    // In separate-set mode the definition is appended and its name becomes the
                    // current set. In one-set mode the whole Intersect expression becomes the
                    // current set.
                    if (!this.m_listTransformer.MakeOneSet)
                    {
                        builder2.Append("'");
                        mdx.Append(builder2.ToString());
                        this.m_strNamedSet = str;
                    }
                    else
                    {
                        this.m_strNamedSet = builder2.ToString();
                    }
                }
            }
            // Records whether this set applied enabled sorting. The custom MDX stage reads it to
            // decide whether HierarchizeUsed must be cleared.
            bool hierarchized = false;
            if (flag)
            {
                FiltersTransformer transformer2;
                bool flag3;
                SortingTransformer transformer3;
                SubsetTransformer transformer4;
                // The filter output is used only when the filter is enabled and
                // FiltersTransformer.Transform returns true. Otherwise the current set passes
                // through unfiltered.
                if (((this.m_simpleSet.ComplexFilter != null) && ListObjectModel.FilterHelpers.IsEnabled(this.m_simpleSet.ComplexFilter)))
                {
                    transformer2 = new FiltersTransformer();
                    if (transformer2.Transform(this.m_listTransformer, this.m_simpleSet.ComplexFilter, this.m_strNamedSet, null))
                    {
                        // Three cases are handled. In one-set mode the filter expression is always
                        // used and optimization is disabled. In separate-set mode it is used
                        // without optimization when the provider is not Ssas2008,
                        // DoNotOptimizeFilters is set, sorting is enabled, a subset exists, or the
                        // list is not hierarchized. Otherwise it is used only while FullList
                        // optimization is still recorded, and in any other case the filter result
                        // is not applied.
                        if (this.m_listTransformer.MakeOneSet)
                        {
                            this.m_strNamedSet = transformer2.Result;
                            this.m_listTransformer.UsePossibleOptimization = ListTransformer.PossibleOptimization.NoOptimization;
                        }
                        else if (((((this.m_listTransformer.DbDescriptor.Provider != EltaNor.DatabaseInterfaces.ProviderType.Ssas2008) || this.m_listTransformer.DoNotOptimizeFilters) || (this.m_simpleSet.Sorting != null) && this.m_simpleSet.Sorting.Enable.Value) || (this.m_simpleSet.Subset != null) || (this.m_listTransformer.OlapList.Hierarchized == false)))
                        {
                            this.m_listTransformer.UsePossibleOptimization = ListTransformer.PossibleOptimization.NoOptimization;
                            mdx.Append(transformer2.Result);
                            this.m_strNamedSet = transformer2.NamedSet;
                        }
                        else if ((this.m_listTransformer.DbDescriptor.Provider == EltaNor.DatabaseInterfaces.ProviderType.Ssas2008) && (this.m_listTransformer.UsePossibleOptimization == ListTransformer.PossibleOptimization.FullList))
                        {
                            mdx.Append(transformer2.Result);
                            this.m_strNamedSet = transformer2.NamedSet;
                        }
                    }
                }
                // A hierarchized, inverted or distinct list wraps the current set in a
                // "[__L1_main]" set. For example, hierarchized with sorting and distinct, on set
                // [__L1_x], gives "{ Hierarchize(Distinct([__L1_x])) }".
                if ((((bool)this.m_listTransformer.OlapList.Hierarchized || ((bool)this.m_listTransformer.OlapList.InvertHierarchy)) || ((bool)this.m_listTransformer.OlapList.Distinct)))
                {
                    if (!this.m_listTransformer.MakeOneSet)
                    {
                        mdx.Append("  Set ");
                        mdx.Append("[__");
                        mdx.Append(this.m_listTransformer.PartOfSetName);
                        mdx.Append("_main] as   '");
                        mdx.Append("{ ");
                    }
                    if ((bool)this.m_listTransformer.OlapList.Hierarchized || (bool)this.m_listTransformer.OlapList.InvertHierarchy)
                    {
                        // Hierarchize is emitted only when sorting is enabled, and HierarchizeUsed
                        // records whether it was emitted.
                        if (((this.m_simpleSet.Sorting != null) && this.m_simpleSet.Sorting.Enable.Value))
                        {
                            this.m_listTransformer.HierarchizeUsed = true;
                            mdx.Append("Hierarchize(");
                        }
                        else
                        {
                            this.m_listTransformer.HierarchizeUsed = false;
                        }
                    }
                    if ((bool)this.m_listTransformer.OlapList.Distinct)
                    {
                        mdx.Append("Distinct(");
                    }
                    mdx.Append(this.m_strNamedSet);
                    if ((bool)this.m_listTransformer.OlapList.Distinct)
                    {
                        mdx.Append(")");
                    }
                    if ((bool)this.m_listTransformer.OlapList.Hierarchized || (bool)this.m_listTransformer.OlapList.InvertHierarchy)
                    {
                        if (((this.m_simpleSet.Sorting != null) && this.m_simpleSet.Sorting.Enable.Value))
                        {
                            mdx.Append(")");
                        }
                    }
                    if (!this.m_listTransformer.MakeOneSet)
                    {
                        mdx.Append(" }");
                        mdx.Append("' ");
                        this.m_strNamedSet = "[__" + this.m_listTransformer.PartOfSetName + "_main]";
                    }
                    else
                    {
                        // In one-set mode, mdx holds only this wrapper expression at this point,
                        // because earlier stages do not append to it in that mode. It is moved
                        // into the current set and the builder is replaced so the expression is
                        // not emitted twice.
                        this.m_strNamedSet = mdx.ToString();
                        mdx = new StringBuilder(0x1000);
                    }
                }
                // Enabled sorting always marks the set as hierarchized and sets HierarchizeUsed.
                // flag3 decides whether the sort is deferred to LateSorting instead of being
                // emitted here.
                if ((this.m_simpleSet.Sorting != null) && (this.m_simpleSet.Sorting.Enable.Value))
                {
                    hierarchized = true;
                    flag3 = false;
                    this.m_listTransformer.HierarchizeUsed = true;
                    // With sorting at the end, or with the SortLater state, the sorting is stored
                    // in SortingAtEnd. When criteria exist, the SortLater state sets flag3 to
                    // defer the sort. The first criterion that is not Custom and has a cut-off
                    // other than None turns off UseSortingAtEnd. In the SortLater state that
                    // criterion also cancels the deferral and moves the state to CutOffSortDone.
                    if (this.m_listTransformer.UseSortingAtEnd || (this.m_listTransformer.DoNotSortYetState == ListTransformer.DoNotSortYet.DoNotSortYet_SortLater))
                    {
                        this.m_listTransformer.SortingAtEnd = this.m_simpleSet.Sorting;
                        if ((this.m_simpleSet.Sorting.Criterias != null) && (this.m_simpleSet.Sorting.Criterias.Count != 0))
                        {
                            if ((this.m_listTransformer.DoNotSortYetState == ListTransformer.DoNotSortYet.DoNotSortYet_SortLater) && (this.m_simpleSet.Sorting.Criterias != null))
                            {
                                flag3 = true;
                            }
                            foreach (Criteria criteria2 in this.m_simpleSet.Sorting.Criterias)
                            {
                                if ((criteria2.SortBy != QuaneRa.Executor.ListObjectModel.SortBy.Custom) && (((criteria2.CutOffType != null) && (criteria2.CutOffType != ((ListObjectModel.TypedEnum)CutOffType.None)))))
                                {
                                    if (this.m_listTransformer.UseSortingAtEnd)
                                    {
                                        this.m_listTransformer.UseSortingAtEnd = false;
                                    }
                                    if (this.m_listTransformer.DoNotSortYetState != ListTransformer.DoNotSortYet.DoNotSortYet_SortLater)
                                    {
                                        break;
                                    }
                                    flag3 = false;
                                    this.m_listTransformer.DoNotSortYetState = ListTransformer.DoNotSortYet.DoNotSortYet_CutOffSortDone;
                                    break;
                                }
                            }
                        }
                        else if (this.m_listTransformer.DoNotSortYetState == ListTransformer.DoNotSortYet.DoNotSortYet_SortLater)
                        {
                            this.m_listTransformer.DoNotSortYetState = ListTransformer.DoNotSortYet.DoNotSortYet_None;
                        }
                    }
                    // A subset is applied to the current set just below, so sorting-at-end is
                    // turned off and the sort is emitted here, before the subset.
                    if (this.m_simpleSet.Subset != null)
                    {
                        this.m_listTransformer.UseSortingAtEnd = false;
                    }
                    if (!this.m_listTransformer.UseSortingAtEnd)
                    {
                        if (flag3)
                        {
                            this.m_listTransformer.LateSorting = this.m_simpleSet.Sorting;
                        }
                        else
                        {
                            // SortingTransformer receives the suffix "_1" for its set names. An
                            // empty result leaves the current set unchanged.
                            transformer3 = new SortingTransformer();
                            transformer3.Transform(this.m_listTransformer, this.m_simpleSet.Sorting, this.m_strNamedSet, "_1");
                            if (transformer3.Result.Length > 0)
                            {
                                if (this.m_listTransformer.MakeOneSet)
                                {
                                    this.m_strNamedSet = transformer3.Result;
                                }
                                else
                                {
                                    mdx.Append(transformer3.Result);
                                    this.m_strNamedSet = transformer3.NamedSet;
                                }
                            }
                        }
                    }
                }
                else if (this.m_listTransformer.DoNotSortYetState == ListTransformer.DoNotSortYet.DoNotSortYet_SortLater)
                {
                    this.m_listTransformer.DoNotSortYetState = ListTransformer.DoNotSortYet.DoNotSortYet_None;
                }
                if (this.m_simpleSet.Subset != null)
                {
                    // The subset is applied last among the list definition stages and takes the
                    // sorted set, if any, as input.
                    transformer4 = new SubsetTransformer();
                    transformer4.Transform(this.m_listTransformer, this.m_simpleSet.Subset, this.m_strNamedSet);
                    if (this.m_listTransformer.MakeOneSet)
                    {
                        this.m_strNamedSet = transformer4.Result;
                    }
                    else
                    {
                        mdx.Append(transformer4.Result);
                        this.m_strNamedSet = transformer4.NamedSet;
                    }
                }
            }
            // Custom MDX is always transformed when present with a type other than
            // UseListDefinition, and it disables optimization. In separate-set mode its definition
            // is appended before the combining set, which refers to it by name.
            if ((this.m_simpleSet.CustomMDX != null) && (this.m_simpleSet.CustomMDX.Type.ToString().CompareTo(CustomMDXType.UseListDefinition.ToString()) != 0))
            {
                CustomMDXTransformer transformer5 = new CustomMDXTransformer();
                transformer5.Transform(this.m_listTransformer, this.m_simpleSet.CustomMDX);
                this.m_listTransformer.UsePossibleOptimization = ListTransformer.PossibleOptimization.NoOptimization;
                if (!this.m_listTransformer.MakeOneSet)
                {
                    mdx.Append(transformer5.Result);
                }
                // With type UseMDX or a null type, the custom set replaces whatever the list
                // definition produced, wrapped in Distinct if the list is distinct. In one-set
                // mode the custom expression is inlined; otherwise its name is used.
                if (((this.m_simpleSet.CustomMDX.Type == null) || (this.m_simpleSet.CustomMDX.Type.ToString().CompareTo(CustomMDXType.UseMDX.ToString()) == 0)))
                {
                    this.m_strNamedSet = "";
                    // A hierarchized list whose set applied no sorting has no Hierarchize around
                    // the custom set, so HierarchizeUsed is cleared.
                    if ((bool)this.m_listTransformer.OlapList.Hierarchized && !hierarchized)
                    {
                        this.m_listTransformer.HierarchizeUsed = false;
                    }
                    if ((bool)this.m_listTransformer.OlapList.Distinct)
                    {
                        this.m_strNamedSet += "Distinct(";
                    }
                    if (this.m_listTransformer.MakeOneSet)
                    {
                        this.m_strNamedSet += transformer5.Result;
                    }
                    else
                    {
                        this.m_strNamedSet += transformer5.NamedSet;
                    }
                    if ((bool)this.m_listTransformer.OlapList.Distinct)
                    {
                        this.m_strNamedSet += ")";
                    }
                    flag = false;
                }
                else if (this.m_simpleSet.CustomMDX.Type.ToString().CompareTo(CustomMDXType.UseListDefinition.ToString()) != 0)
                {
                    if (!this.m_listTransformer.MakeOneSet)
                    {
                        mdx.Append("  Set ");
                        mdx.Append("[__");
                        mdx.Append(this.m_listTransformer.PartOfSetName);
                        mdx.Append("_CustomMDX_");
                        mdx.Append(this.m_simpleSet.CustomMDX.Type.Value.ToString());
                        mdx.Append("] As   '");
                    }
                    if (((bool)this.m_listTransformer.OlapList.Hierarchized) && (hierarchized == false))
                    {
                        this.m_listTransformer.HierarchizeUsed = false;
                    }
                    if ((bool)this.m_listTransformer.OlapList.Distinct)
                    {
                        mdx.Append("Distinct(");
                    }
                    mdx.Append(this.m_simpleSet.CustomMDX.Type.Value.ToString());
                    mdx.Append("(");
                    mdx.Append(this.m_strNamedSet);
                    mdx.Append(",");
                    if (!this.m_listTransformer.MakeOneSet)
                    {
                        mdx.Append(transformer5.NamedSet);
                    }
                    else
                    {
                        mdx.Append(transformer5.Result);
                    }
                    mdx.Append(")");
                    if (this.m_simpleSet.CustomMDX.Type == ((ListObjectModel.TypedEnum)ListObjectModel.ValueType.Formula))
                    {
                        this.m_listTransformer.UsesFormula = true;
                    }
                    if ((bool)this.m_listTransformer.OlapList.Distinct)
                    {
                        mdx.Append(")");
                    }
                    if (!this.m_listTransformer.MakeOneSet)
                    {
                        mdx.Append("' ");
                        this.m_strNamedSet = (("[__" + this.m_listTransformer.PartOfSetName + "_CustomMDX_") + this.m_simpleSet.CustomMDX.Type.Value.ToString()) + "]";
                    }
                    else
                    {
                        this.m_strNamedSet = mdx.ToString();
                    }
                }
            }
            // In one-set mode the result is the single nested expression. Otherwise it is the
            // concatenated set and member definitions, and NamedSet names the final set.
            if (this.m_listTransformer.MakeOneSet)
            {
                this.m_strMdx = this.m_strNamedSet;
            }
            else
            {
                this.m_strMdx = mdx.ToString();
            }
        }
    }
}
