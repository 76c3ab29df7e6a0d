/*
 * Turns a list's structure selection into an MDX set expression and tells the shared
 * ListTransformer which execution shortcut is still possible. Transform records the transformer
 * and decides whether calculated members are included. It then either emits the hierarchy's whole
 * member set, or classifies the selections to set UsePossibleOptimization, OneDescendants or
 * FirstNamedLevel and joins one MDX fragment per selection. Transform and the private helpers
 * Descendants, PeriodsToDate and LastPeriods raise UsesFormula on that transformer when a
 * formula-typed value is used. Read Result and NamedSet after Transform; in dynamic mode the
 * expression goes to NamedSet and Result is empty.
 */
using System;
using System.Collections.Generic;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.DatabaseInterfaces;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Executor.ListToMdx
{
    /// <summary>
    /// Structure selection transformer
    /// </summary>
    internal class StructureSelectionTransformer
    {
        /// <summary>
        /// Transformer passed to the most recent Transform call; the private helpers set
        /// UsesFormula on it, so they rely on Transform having stored it first.
        /// </summary>
        private ListTransformer m_listTransformer = null;
        /// <summary>
        /// Set definition built by Transform, for example "  Set [__P_selection] as   '...' "; left
        /// empty in dynamic mode.
        /// </summary>
        private string m_strMdx = null;
        /// <summary>
        /// In static mode the set name, and in dynamic mode the complete set expression itself.
        /// </summary>
        private string m_strNamedSet = null;
        /// <summary>
        /// True when level and hierarchy members are requested with calculated members included;
        /// decided again on each Transform call from the provider.
        /// </summary>
        private bool bAddCalculatedMembers = false;

        /// <summary>
        ///   Result of the transformation as an MDX string used for execution of the list.
        /// </summary>
        public string Result
        {
            get { return this.m_strMdx; }
        }

        /// <summary>
        ///   Name of the named set computed from the structure selection.
        /// </summary>
        public string NamedSet
        {
            get { return this.m_strNamedSet; }
        }

        /// <summary>
        /// Reads the provider, DynamicMode, MakeOneSet, RootMembers and the list's Hierarchized
        /// flag from listTransformer. Besides filling Result and NamedSet, it writes
        /// UsePossibleOptimization, OneDescendants, FirstNamedLevel, UsesFormula and
        /// DynamicCalculationError back to it. UsePossibleOptimization is only assigned on some
        /// paths, so on the others it keeps whatever value it had before the call.
        /// </summary>
        public void Transform(ListTransformer listTransformer, StructureSelection structureSelection)
        {
            this.m_listTransformer = listTransformer;
            // Dynamic mode uses no named set at all; otherwise the name is built from
            // PartOfSetName, so "P" gives [__P_selection].
            if (listTransformer.DynamicMode)
            {
                this.m_strNamedSet = "";
            }
            else
            {
                this.m_strNamedSet = "[__" + listTransformer.PartOfSetName + "_selection]";
            }
            // Collects the whole output; in dynamic mode it ends up in NamedSet, wrapped or as is,
            // instead of in Result.
            System.Text.StringBuilder _strMdx = new System.Text.StringBuilder(4096);
            this.bAddCalculatedMembers = false;
            // Calculated members are added for the three SQL Server Analysis Services providers,
            // and for Essbase only when the transformer allows it; every other provider gets plain
            // .Members.
            if (listTransformer.DbDescriptor.Provider == ProviderType.SQLServer2000AS 
                || listTransformer.DbDescriptor.Provider == ProviderType.SQLServer2005SSAS 
                || listTransformer.DbDescriptor.Provider == ProviderType.Ssas2008
                || (listTransformer.DbDescriptor.Provider == ProviderType.Essbase && listTransformer.CanAddCalculatedMembers))
            {
                this.bAddCalculatedMembers = true;
            }

            // Stays true until the output has been split into StrToSet chunks or the selection
            // branch completes; at the end it decides whether the dynamic-mode text still needs
            // its own StrToSet(CStr(...)) wrapper.
            bool bNewNamedSet = true;
            // No selection, or one whose Enable value is false, yields all members of the
            // hierarchy.
            if ((structureSelection == null) || !structureSelection.Enable.Value)
            {
                // With MakeOneSet the bare member expression is emitted without any wrapper;
                // otherwise static mode opens a named-set definition and dynamic mode opens a
                // double-quoted literal.
                if (!listTransformer.MakeOneSet)
                {
                    if (!listTransformer.DynamicMode)
                    {
                        _strMdx.Append("  Set ");
                        _strMdx.Append(this.m_strNamedSet);
                        _strMdx.Append(" as   '");
                    }
                    else
                    {
                        _strMdx.Append("\"");
                    }
                }
                // Essbase gives AddCalculatedMembers([H].Members), the other calculated-member
                // providers give [H].AllMembers, and the rest give [H].Members, where [H] is
                // HierarchyForMDX.
                if (this.bAddCalculatedMembers)
                {
                    if(listTransformer.DbDescriptor.Provider == ProviderType.Essbase)
                    {
                        _strMdx.Append("AddCalculatedMembers(");
                        _strMdx.Append(listTransformer.HierarchyForMDX);
                        _strMdx.Append(".Members)");
                    }
                    else
                    {
                        _strMdx.Append(listTransformer.HierarchyForMDX);
                        _strMdx.Append(".AllMembers");
                    }
                }
                else
                {
                    _strMdx.Append(listTransformer.HierarchyForMDX);
                    _strMdx.Append(".Members");
                }
                if (!listTransformer.MakeOneSet)
                {
                    if (listTransformer.DynamicMode)
                    {
                        _strMdx.Append("\"");
                    }
                    else
                    {
                        _strMdx.Append("' ");
                    }
                    // The FullList shortcut is only claimed when a separate set is built; with
                    // MakeOneSet the optimization setting is left as it was.
                    listTransformer.UsePossibleOptimization = ListTransformer.PossibleOptimization.FullList;
                }
            }
            else
            {
                // Classifies the selections to pick an optimization before any MDX is written. A
                // single selection is handled here, while zero, several or a null list fall to the
                // level check below.
                if (structureSelection.Selections != null && structureSelection.Selections.Count == 1)
                {
                    if (typeof(Descendants).IsInstanceOfType(structureSelection.Selections[0]))
                    {
                        // A single Descendants selection qualifies unless it is Below with
                        // SelfAndAfter or the provider is Essbase; in those cases the optimization
                        // setting and OneDescendants are left untouched.
                        if (!(((Descendants)structureSelection.Selections[0]).Type == DescendantsType.Below
                            && ((Descendants)structureSelection.Selections[0]).Flag == (TypedEnum)DescendantsFlag.SelfAndAfter)
                            && listTransformer.DbDescriptor.Provider != ProviderType.Essbase)
                        {
                            listTransformer.OneDescendants =
                                (Descendants)structureSelection.Selections[0];
                            listTransformer.UsePossibleOptimization =
                                ListTransformer.PossibleOptimization.JustOneStructureSelection;
                            // When the list does not start from root members, the level must be
                            // written as the member's own .Level expression for the shortcut to
                            // stay. An empty level name also keeps it.
                            if (!listTransformer.RootMembers)
                            {
                                if (listTransformer.OneDescendants.LevelUName != null)
                                {
                                    if (listTransformer.OneDescendants.LevelUName.Value.Length > 0)
                                    {
                                        // The comparison ignores case, so member [Geo].[Europe]
                                        // with level [geo].[europe].LEVEL matches and keeps the
                                        // shortcut, while a level name such as [Geo].[Country]
                                        // cancels it.
                                        string strTemp = listTransformer.OneDescendants.MemberUName.Value + ".Level";
                                        if (listTransformer.OneDescendants.LevelUName.Value.ToLower().CompareTo(strTemp.ToLower()) != 0)
                                        {
                                            listTransformer.OneDescendants = null;
                                            listTransformer.UsePossibleOptimization =
                                                ListTransformer.PossibleOptimization.NoOptimization;
                                        }
                                        else
                                        {
                                            // Even with a matching level, these six flags cancel
                                            // the shortcut; flags outside the list, such as After
                                            // or SelfAndAfter, keep it.
                                            switch ((DescendantsFlag)listTransformer.OneDescendants.Flag.Value)
                                            {
                                                case DescendantsFlag.Self:
                                                case DescendantsFlag.Before:
                                                case DescendantsFlag.Leaves:
                                                case DescendantsFlag.BeforeAndAfter:
                                                case DescendantsFlag.SelfAndBefore:
                                                case DescendantsFlag.SelfBeforeAfter:
                                                    listTransformer.OneDescendants = null;
                                                    listTransformer.UsePossibleOptimization =
                                                        ListTransformer.PossibleOptimization.NoOptimization;
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                    }
                                }
                                else if (listTransformer.OneDescendants.LevelDistance != null)
                                {
                                    // A level distance given in place of a level name cancels the
                                    // shortcut.
                                    listTransformer.OneDescendants = null;
                                    listTransformer.UsePossibleOptimization =
                                        ListTransformer.PossibleOptimization.NoOptimization;
                                }
                            }
                        }
                    }
                    else if (typeof(MemberSelection).IsInstanceOfType(structureSelection.Selections[0]))
                    {
                        // A single member keeps the current optimization setting unless its name
                        // is a formula, which cancels any shortcut.
                        if (((MemberSelection)structureSelection.Selections[0]).MemberUName.Type == ValueType.Formula)
                        {
                            listTransformer.UsePossibleOptimization =
                                ListTransformer.PossibleOptimization.NoOptimization;
                        }
                    }
                    else
                    {
                        // Any other single selection, such as Children or a level, gets the
                        // shortcut only when the list starts from root members; a named set never
                        // does.
                        if (!listTransformer.RootMembers || typeof(SetSelection).IsInstanceOfType(structureSelection.Selections[0]))
                        {
                            listTransformer.UsePossibleOptimization =
                                ListTransformer.PossibleOptimization.NoOptimization;
                        }
                        else
                        {
                            listTransformer.UsePossibleOptimization =
                                ListTransformer.PossibleOptimization.JustOneStructureSelection;
                        }
                    }
                }
                else 
                {
                    // Zero or several selections can be optimized only when every one is a
                    // LevelSelection; a null or empty list does not count as all levels.
                    bool bAllSelectionAreLevels = true;
                    if (structureSelection.Selections != null && structureSelection.Selections.Count > 0)
                    {
                        foreach (Selection selection in structureSelection.Selections)
                        {
                            if (!typeof(LevelSelection).IsInstanceOfType(selection))
                            {
                                bAllSelectionAreLevels = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        bAllSelectionAreLevels = false;
                    }

                    if (bAllSelectionAreLevels)
                    {
                        // Level names of the list's hierarchy are fetched from the database, and
                        // the shortcut records the selected level that comes first in this list.
                        List<string> names = ServerListExecutor.GetLevels(listTransformer.Database,
                            listTransformer.OlapList.CubeUName.Value,
                            listTransformer.OlapList.DimensionUName.Value,
                            listTransformer.OlapList.HierarchyUName.Value);

                        if (names != null && names.Count > 0)
                        {
                            listTransformer.UsePossibleOptimization =
                                ListTransformer.PossibleOptimization.OnlyNamedLevelsInStructureSelection;
                            // m starts at the last index and drops to the lowest index that
                            // matches by exact, case-sensitive comparison. For levels [A, B, C]
                            // and selections C and B, m ends at 1 and FirstNamedLevel is B; if
                            // nothing matches, it stays at C.
                            int m = names.Count - 1;
                            foreach (LevelSelection levelSelection in structureSelection.Selections)
                            {
                                string strLevelUName = levelSelection.LevelUName.Value;
                                for(int i = 0; i < names.Count; i++)
                                {
                                    if (names[i].CompareTo(strLevelUName) == 0 )
                                    {
                                        if(i < m)
                                        {
                                            m = i;
                                        }
                                        break;
                                    } 
                                }
                            }
                            listTransformer.FirstNamedLevel = names[m];
                        }
                        else
                        {
                            listTransformer.UsePossibleOptimization =
                                ListTransformer.PossibleOptimization.NoOptimization;
                        }
                    }
                    else
                    {
                        listTransformer.UsePossibleOptimization =
                            ListTransformer.PossibleOptimization.NoOptimization;
                    }
                }
                // The named-set wrapper for the selection branch is opened only here; in dynamic
                // mode the text is instead wrapped at the end or split into StrToSet chunks.
                if (!listTransformer.MakeOneSet && !listTransformer.DynamicMode)
                {
                    _strMdx.Append("  Set ");
                    _strMdx.Append(this.m_strNamedSet);
                    _strMdx.Append(" as   '");
                }
                _strMdx.Append("{ ");
                bool bSetAppended = false;
                // With Hierarchized, two passes run. Pass j = 0 emits members, parents,
                // descendants, ranges and sets, and pass j = 1 emits levels, children, siblings
                // and period functions, so the first group comes before the second. Without
                // Hierarchized, a single pass at j = 1 emits every type in list order. A null list
                // runs no pass and leaves "{  }".
                for (int j = (structureSelection.Selections == null || listTransformer.OlapList.Hierarchized.Value) ? 0 : 1;
                    (structureSelection.Selections != null) && (j < 2); j++)
                {
                    // Comma-separated fragments of the current pass; they are emitted as one
                    // braced group after the pass, or flushed early in dynamic mode.
                    System.Text.StringBuilder sbU = new System.Text.StringBuilder(4096);
                    bool bU = false;
                    foreach (Selection selection in structureSelection.Selections)
                    {
                        // Stays true for levels, children, siblings and period functions, which
                        // may be wrapped in AddCalculatedMembers later; it is cleared for members,
                        // parents, descendants, ranges and sets.
                        bool bSetNotFormula = true;
                        string exp = "";
                        if (j == 0 || !listTransformer.OlapList.Hierarchized.Value)
                        {
                            if (typeof(MemberSelection).IsInstanceOfType(selection))
                            {
                                if (((MemberSelection)selection).MemberUName != null
                                    && ((MemberSelection)selection).MemberUName.Value != null
                                    && ((MemberSelection)selection).MemberUName.Value.Length > 0)
                                {
                                    exp = (String)((MemberSelection)selection).MemberUName;
                                    bSetNotFormula = false;
                                    if (((MemberSelection)selection).MemberUName.Type == ValueType.Formula)
                                    {
                                        listTransformer.UsesFormula = true;
                                    }
                                }
                            }
                            else if (typeof(Parent).IsInstanceOfType(selection))
                            {
                                if (((Parent)selection).MemberUName != null
                                    && ((Parent)selection).MemberUName.Value != null
                                    && ((Parent)selection).MemberUName.Value.Length > 0)
                                {
                                    exp = (String)((Parent)selection).MemberUName + ".Parent";
                                    bSetNotFormula = false;
                                    if (((Parent)selection).MemberUName.Type == ValueType.Formula)
                                    {
                                        listTransformer.UsesFormula = true;
                                    }
                                }
                            }
                            else if (typeof(Descendants).IsInstanceOfType(selection))
                            {
                                // Descendants returns null when the member name is missing, and
                                // the check below then skips the selection.
                                exp = Descendants((Descendants)selection);
                                bSetNotFormula = false;
                            }
                            else if (typeof(Range).IsInstanceOfType(selection))
                            {
                                if (((Range)selection).From.MemberUName != null
                                    && ((Range)selection).From.MemberUName.Value != null
                                    && ((Range)selection).From.MemberUName.Value.Length > 0
                                    && ((Range)selection).To.MemberUName != null
                                    && ((Range)selection).To.MemberUName.Value != null
                                    && ((Range)selection).To.MemberUName.Value.Length > 0)
                                {
                                    // From [T].[A] to [T].[C] gives {[T].[A] : [T].[C]}; both ends
                                    // must be non-empty, or the range contributes nothing.
                                    exp = "{" + (String)((Range)selection).From.MemberUName
                                                 + " : " + (String)((Range)selection).To.MemberUName + "}";
                                    bSetNotFormula = false;
                                    if (((Range)selection).From.MemberUName.Type == ValueType.Formula)
                                    {
                                        listTransformer.UsesFormula = true;
                                    }
                                    if (((Range)selection).To.MemberUName.Type == ValueType.Formula)
                                    {
                                        listTransformer.UsesFormula = true;
                                    }
                                }
                            }
                            else if (typeof(SetSelection).IsInstanceOfType(selection))
                            {
                                // The set name is taken as is; a null or empty value adds no
                                // fragment, though a formula type still sets UsesFormula.
                                exp = ((SetSelection)selection).SetUName.Value;
                                bSetNotFormula = false;
                                if (((SetSelection)selection).SetUName.Type == ValueType.Formula)
                                {
                                    listTransformer.UsesFormula = true;
                                }
                            }
                        }
                        if (j == 1 || !listTransformer.OlapList.Hierarchized.Value)
                        {
                            if (typeof(LevelSelection).IsInstanceOfType(selection))
                            {
                                if (((LevelSelection)selection).LevelUName != null
                                    && ((LevelSelection)selection).LevelUName.Value != null
                                    && ((LevelSelection)selection).LevelUName.Value.Length > 0)
                                {
                                    // Level members follow the same provider rule as the
                                    // whole-hierarchy case: AddCalculatedMembers(level.Members) on
                                    // Essbase and level.AllMembers on the other calculated-member
                                    // providers.
                                    if(this.bAddCalculatedMembers)
                                    {
                                        if (listTransformer.DbDescriptor.Provider == ProviderType.Essbase)
                                        {
                                            exp = "AddCalculatedMembers(" + (String)((LevelSelection)selection).LevelUName + ".Members)";
                                        }
                                        else
                                        {
                                            exp = (String)((LevelSelection)selection).LevelUName + ".AllMembers";
                                        }
                                    }
                                    else
                                    {
                                        exp = (String)((LevelSelection)selection).LevelUName + ".Members";
                                    }
                                    if (((LevelSelection)selection).LevelUName.Type == ValueType.Formula)
                                    {
                                        listTransformer.UsesFormula = true;
                                    }
                                }
                            }
                            else if (typeof(Children).IsInstanceOfType(selection))
                            {
                                if (((Children)selection).MemberUName != null
                                    && ((Children)selection).MemberUName.Value != null
                                    && ((Children)selection).MemberUName.Value.Length > 0)
                                {
                                    exp = (String)((Children)selection).MemberUName + ".Children";
                                    if (((Children)selection).MemberUName.Type == ValueType.Formula)
                                    {
                                        listTransformer.UsesFormula = true;
                                    }
                                }
                            }
                            else if (typeof(Siblings).IsInstanceOfType(selection))
                            {
                                if (((Siblings)selection).MemberUName != null
                                    && ((Siblings)selection).MemberUName.Value != null
                                    && ((Siblings)selection).MemberUName.Value.Length > 0)
                                {
                                    exp = (String)((Siblings)selection).MemberUName + ".Siblings";
                                    if (((Siblings)selection).MemberUName.Type == ValueType.Formula)
                                    {
                                        listTransformer.UsesFormula = true;
                                    }
                                }
                            }
                            else if (typeof(PeriodsToDate).IsInstanceOfType(selection))
                            {
                                // PeriodsToDate always returns non-empty text, so this selection
                                // always contributes, even as "PeriodsToDate()" when no level is
                                // set.
                                exp = this.PeriodsToDate((PeriodsToDate)selection);
                            }
                            else if (typeof(LastPeriods).IsInstanceOfType(selection))
                            {
                                // LastPeriods returns null without an index, and the selection is
                                // then skipped.
                                exp = this.LastPeriods((LastPeriods)selection);
                            }
                        }
                        // Only non-empty fragments are appended, with commas between them and
                        // never before the first.
                        if (exp != null && exp.Length > 0)
                        {
                            if (bU)
                            {
                                sbU.Append(", ");
                            }
                            else
                            {
                                bU = true;
                            }
                            // In a single non-hierarchized pass, each fragment of the second group
                            // is wrapped on its own. In hierarchized mode the whole j = 1 group is
                            // wrapped once after the loop instead.
                            if(this.bAddCalculatedMembers)
                            {
                                if (bSetNotFormula && !(listTransformer.OlapList.Hierarchized.Value))
                                {
                                    exp = "AddCalculatedMembers({" + exp + "})";
                                }
                            }
                            // Quotes inside names are doubled so they do not end the surrounding
                            // quoted literal; double quotes only matter in dynamic mode, where
                            // fragments sit inside StrToSet(CStr("...")).
                            if (listTransformer.DoubleQuotes)
                            {
                                exp = exp.Replace("'", "''");
                                if (listTransformer.DynamicMode)
                                {
                                    exp = exp.Replace("\"", "\"\"");
                                }
                            }
                            sbU.Append(exp);
                        }
                        // In dynamic mode, once the pending fragments exceed 32000 characters they
                        // are flushed as their own StrToSet(CStr("{...}")) piece and collecting
                        // starts over, so each literal stays near that size. Three selections of
                        // 15000 characters each reach 45004 characters and are flushed after the
                        // third.
                        if (listTransformer.DynamicMode)
                        {
                            if (sbU.Length > 32000)
                            {
                                bU = false;
                                // The first flush adds a comma only if an earlier pass already
                                // wrote fragments; later flushes always follow an earlier piece.
                                if (bNewNamedSet)
                                {
                                    bNewNamedSet = false;
                                    if (bSetAppended)
                                        _strMdx.Append(",");
                                }
                                else
                                {
                                    _strMdx.Append(",");
                                }
                                _strMdx.Append("StrToSet(CStr(\"{");
                                if (j == 0 || !listTransformer.OlapList.Hierarchized.Value)
                                {
                                    _strMdx.Append(sbU.ToString());
                                    if (sbU.Length > 0)
                                    {
                                        bSetAppended = true;
                                    }
                                }
                                else
                                {
                                    // A flushed second-pass group in hierarchized mode is wrapped
                                    // in AddCalculatedMembers only when the last selection read
                                    // left bSetNotFormula true.
                                    if (sbU.Length > 0)
                                    {
                                        if (bAddCalculatedMembers && bSetNotFormula)
                                        {
                                            _strMdx.Append("AddCalculatedMembers({");
                                        }
                                        _strMdx.Append(sbU.ToString());
                                        if (bAddCalculatedMembers && bSetNotFormula)
                                        {
                                            _strMdx.Append("})");
                                        }
                                    }
                                }
                                _strMdx.Append("}\"))");
                                sbU = new System.Text.StringBuilder(4096);
                            }
                        }
                    }
                    // Opens the pass's group: a comma first when something comes before it, then a
                    // StrToSet(CStr("{ literal in dynamic mode or a plain brace otherwise.
                    if (sbU.Length > 0)
                    {
                        if (!bNewNamedSet || bSetAppended)
                            _strMdx.Append(",");
                        if (listTransformer.DynamicMode)
                        {
                            if (sbU.Length > 32000)
                            {
                                // DynamicCalculationError tells the transformer that a chunk is
                                // longer than 32000 characters.
                                listTransformer.DynamicCalculationError = true;
                            }
                            _strMdx.Append("StrToSet(CStr(\"{");
                        }
                        else
                        {
                            _strMdx.Append("{");
                        }
                    }
                    if (j == 0 || !listTransformer.OlapList.Hierarchized.Value)
                    {
                        _strMdx.Append(sbU.ToString());
                        if (sbU.Length > 0)
                        {
                            bSetAppended = true;
                        }
                    }
                    else
                    {
                        if (sbU.Length > 0)
                        {
                            if (bAddCalculatedMembers)
                            {
                                _strMdx.Append("AddCalculatedMembers({");
                            }
                            _strMdx.Append(sbU.ToString());
                            if (bAddCalculatedMembers)
                            {
                                _strMdx.Append("})");
                            }
                        }
                    }
                    if (sbU.Length > 0)
                    {
                        if (listTransformer.DynamicMode)
                        {
                            _strMdx.Append("}\"))");
                        }
                        else
                        {
                            _strMdx.Append("}");
                        }
                    }
                }
                // Closes the outer braces. Clearing bNewNamedSet makes the dynamic-mode result
                // below use the text as is, because its pieces already carry their own StrToSet
                // wrappers.
                _strMdx.Append(" }");
                bNewNamedSet = false;
                if (!listTransformer.MakeOneSet && !listTransformer.DynamicMode)
                {
                    _strMdx.Append("' ");
                }
            }
            // Dynamic mode has no set definition: the expression goes into NamedSet and Result
            // becomes empty.
            if (listTransformer.DynamicMode)
            {
                if (!bNewNamedSet)
                {
                    this.m_strNamedSet = _strMdx.ToString();
                }
                else
                {
                    // Only the whole-hierarchy path gets here with bNewNamedSet still true. Its
                    // text, for example "[H].Members" with the quotes unless MakeOneSet is set, is
                    // wrapped as StrToSet(CStr("[H].Members")); more than 32000 characters sets
                    // DynamicCalculationError.
                    if (_strMdx.Length > 32000)
                    {
                        listTransformer.DynamicCalculationError = true;
                    }
                    this.m_strNamedSet = "StrToSet(CStr(" + _strMdx.ToString() + "))";
                }
                this.m_strMdx = "";
            }
            else
                this.m_strMdx = _strMdx.ToString();
        }

        /// <summary>
        ///   Transform descendant to MDX query
        /// </summary>
        /// <param name="descendants"></param>
        /// <returns></returns>
        private string Descendants(Descendants descendants)
        {
            // Builds Descendants(member[, level or distance][, flag]); member [G].[E], level
            // [G].[City] and flag Leaves give Descendants([G].[E], [G].[City], Leaves). noParams
            // records that neither a non-empty level nor a distance is present, in which case the
            // flag is left out too.
            bool noParams = false;
            if (descendants.MemberUName == null
                || descendants.MemberUName.Value == null)
            {
                return null;
            }
            string descs = "";
            // Below with SelfAndAfter is written as the member itself plus its descendants using
            // After, giving {m,Descendants(m, level, After)}; the closing brace is added at the
            // end.
            if (descendants.Type == DescendantsType.Below
                && descendants.Flag == (TypedEnum)DescendantsFlag.SelfAndAfter)
            {
                descs = descs + "{" + (String)descendants.MemberUName + ",";
            }
            // With calculated members, AddCalculatedMembers(...) wraps the Descendants call,
            // inside the braces added above.
            if (this.bAddCalculatedMembers)
            {
                descs = descs + "AddCalculatedMembers(";
            }
            descs = descs + "Descendants(" + (String)descendants.MemberUName;
            // A level name takes precedence over a distance; an empty level name produces
            // Descendants(member) with no further arguments, even if a distance is set.
            if (descendants.LevelUName != null
                && descendants.LevelUName.Value != null)
            {
                if (descendants.LevelUName.Value.Length > 0)
                {
                    descs = descs + ", " + (String)descendants.LevelUName;
                    if (descendants.LevelUName.Type == ValueType.Formula)
                    {
                        m_listTransformer.UsesFormula = true;
                    }
                }
                else
                {
                    noParams = true;
                }
            }
            else if (descendants.LevelDistance != null)
            {
                descs = descs + ", " + (String)descendants.LevelDistance;
                if (descendants.LevelDistance.Type == ValueType.Formula)
                {
                    m_listTransformer.UsesFormula = true;
                }
            }
            else
            {
                noParams = true;
            }
            if (!noParams)
            {
                if (descendants.Flag != null)
                {
                    if (descendants.Type == DescendantsType.Below
                        && descendants.Flag == (TypedEnum)DescendantsFlag.SelfAndAfter)
                    {
                        descs = descs + ", After";
                    }
                    else
                    {
                        descs = descs + ", " + TransformDescendantsFlag((DescendantsFlag)descendants.Flag.Value);
                    }
                    if (descendants.Flag.Type == ValueType.Formula)
                    {
                        m_listTransformer.UsesFormula = true;
                    }
                }
            }
            descs = descs + ")";
            if (this.bAddCalculatedMembers)
            {
                descs = descs + ")";
            }
            if (descendants.Type == DescendantsType.Below
                && descendants.Flag == (TypedEnum)DescendantsFlag.SelfAndAfter)
            {
                descs = descs + "}";
            }
            return descs;
        }

        /// <summary>
        /// Maps each flag to its MDX keyword with underscores, so BeforeAndAfter becomes
        /// Before_And_After; a value not listed maps to an empty string.
        /// </summary>
        private static string TransformDescendantsFlag(DescendantsFlag flag)
        {
            string result = "";
            switch (flag)
            {
                case DescendantsFlag.After:
                    result = "After";
                    break;
                case DescendantsFlag.Before:
                    result = "Before";
                    break;
                case DescendantsFlag.BeforeAndAfter:
                    result = "Before_And_After";
                    break;
                case DescendantsFlag.Leaves:
                    result = "Leaves";
                    break;
                case DescendantsFlag.Self:
                    result = "Self";
                    break;
                case DescendantsFlag.SelfAndAfter:
                    result = "Self_And_After";
                    break;
                case DescendantsFlag.SelfAndBefore:
                    result = "Self_And_Before";
                    break;
                case DescendantsFlag.SelfBeforeAfter:
                    result = "Self_Before_After";
                    break;
            }
            return result;
        }

        /// <summary>
        ///   Transform periods to date to MDX query
        /// </summary>
        /// <param name="periodsToDate"></param>
        /// <returns></returns>
        private string PeriodsToDate(PeriodsToDate periodsToDate)
        {
            // Builds PeriodsToDate(level[, member]). The member is only added after a non-empty
            // level, and without a level the result is PeriodsToDate().
            string descs = "PeriodsToDate(";
            if (periodsToDate.LevelUName != null
                && periodsToDate.LevelUName.Value != null
                && periodsToDate.LevelUName.Value.Length > 0)
            {
                descs = descs + (String)periodsToDate.LevelUName;
                if (periodsToDate.MemberUName != null
                    && periodsToDate.MemberUName.Value != null
                    && periodsToDate.MemberUName.Value.Length > 0)
                {
                    descs = descs + ", " + (String)periodsToDate.MemberUName;
                    if (periodsToDate.MemberUName.Type == ValueType.Formula)
                    {
                        m_listTransformer.UsesFormula = true;
                    }
                }
                if (periodsToDate.LevelUName.Type == ValueType.Formula)
                {
                    m_listTransformer.UsesFormula = true;
                }
            }
            descs = descs + ")";
            return descs;
        }

        /// <summary>
        ///   Transform last periods to MDX query
        /// </summary>
        /// <param name="lastPeriods"></param>
        /// <returns></returns>
        private string LastPeriods(LastPeriods lastPeriods)
        {
            // Builds LastPeriods(index[, member]), for example LastPeriods(3, [T].[M]); it returns
            // null when the index is null or empty, so Transform skips the selection.
            string descs = null;
            if (lastPeriods.Index != null
                && lastPeriods.Index.Value != null
                && lastPeriods.Index.Value.Length > 0)
            {
                descs = "LastPeriods(" + (String)lastPeriods.Index;
                if (lastPeriods.MemberUName != null
                    && lastPeriods.MemberUName.Value != null
                    && lastPeriods.MemberUName.Value.Length > 0)
                {
                    descs = descs + ", " + (String)lastPeriods.MemberUName;
                    if (lastPeriods.MemberUName.Type == ValueType.Formula)
                    {
                        m_listTransformer.UsesFormula = true;
                    }
                }
                descs = descs + ")";
                if (lastPeriods.Index.Type == ValueType.Formula)
                {
                    m_listTransformer.UsesFormula = true;
                }
            }
            return descs;
        }
    }
}
