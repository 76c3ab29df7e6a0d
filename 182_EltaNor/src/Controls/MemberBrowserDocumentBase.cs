/*
 * Fills a tree document with OLAP members taken from one source at a time: a list, a hierarchy, a
 * level, or a cube together with MDX text or an object name. Reload clears the tree and calls
 * Calculate, which picks the source, reads its hierarchy flags, builds the column attributes and
 * returns a member reader. Reload then matches the tree columns to those attributes and adds
 * custom nodes, extra items and members in the order set by CustomNodesPosition. LoadMembers
 * places each row under its parent by parent unique name, holding rows whose parent has not
 * arrived yet until it does. When just-in-time loading is on, LoadChildMembers later fetches the
 * children of one node. Members listed in ItemsToCheckLazily are checked as their nodes are
 * created and are then removed from that set, and every calculation failure empties the tree
 * before CalculationError is raised.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using WF = System.Windows.Forms;

using EltaNor.Controls.Resources;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using IHierarchyBase = Torvodex.Olap.ObjectModel.IHierarchyBase;
using IHierarchy = Torvodex.Olap.ObjectModel.IHierarchy;
using ICube = Torvodex.Olap.ObjectModel.ICube;
using IDimensions = Torvodex.Olap.ObjectModel.IDimensions;
using IDimension = Torvodex.Olap.ObjectModel.IDimension;
using ILevel = Torvodex.Olap.ObjectModel.ILevel;
using IMemberProperty = Torvodex.Olap.ObjectModel.IMemberProperty;
using EltaNor.Common;
using EltaNor.CommonObjectModel;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.OlapObjectModel;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;

using SortOrder = QuaneRaControls.SortOrder;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

#endregion

namespace EltaNor.Controls
{
    public class MemberBrowserDocumentBase     : IDisposable
    {

        /// <summary>
        /// Raised by Reload after the tree columns are matched to the attributes and before any
        /// custom node, extra item or member is added.
        /// </summary>
        public event EventHandler Loading;
        /// <summary>
        /// Raised at the very end of Reload, after updating is switched back on; it is not raised
        /// if an exception leaves Reload early.
        /// </summary>
        public event EventHandler Loaded;
        /// <summary>
        /// Raised only after the tree has been emptied, so handlers always see an empty document.
        /// </summary>
        public event EventHandler<CalcErrorEventArgs> CalculationError;
        /// <summary>
        /// Raised at the end of Calculate, after LoadChildMembers adds children, and by Clear;
        /// Calculate also raises it when the level or cube branch gives no reader, or when no
        /// source is set.
        /// </summary>
        public event EventHandler CalculationSuccess;

        #region Variables

        /// <summary>
        /// Attribute values for the two default columns. Every attribute loader skips these names
        /// so they never appear twice, and LoadMember fills them from the reader's caption and
        /// unique-name fields rather than from member properties.
        /// </summary>
        protected const string CaptionAttributeName = "MEMBER_CAPTION";
        protected const string UniqueNameAttributeName = "MEMBER_UNIQUE_NAME";
        /// <summary>
        /// Built lazily by the first LoadDefaultMemberAttributes call and then shared by every
        /// instance, so each caption is translated only once per process.
        /// </summary>
        private static TypedString _captionAttribute;
        private static TypedString _unameAttribute;

        /// <summary>
        /// Both are used only to resolve formula-typed values (hierarchy flags, sort MDX, list
        /// columns); they must be set before a server list with formula settings is calculated.
        /// </summary>
        private IFormulaEvaluator _formulaEvaluator;
        private IFormulaParser _formulaParser;

        /// <summary>
        /// The setters keep at most one of these three sources non-null, and Calculate tests them
        /// in the order list, hierarchy, level.
        /// </summary>
        private IHierarchyBase _hierarchy;
        private IList _list;
        private ILevel _level;

        /// <summary>
        /// Column definitions from the last Calculate. Entry 0 becomes the node text, and entries 1
        /// and up fill tree columns 1 and up; after LoadDefaultMemberAttributes the first two
        /// entries are always the caption and unique-name attributes.
        /// </summary>
        private List<TypedString> _memberAttributes;
        /// <summary>
        /// Null until PickedMemberAttributes is first read; HasPickedMemberAttributes treats null
        /// as "has picked attributes".
        /// </summary>
        private List<string> _pickedMemberAttributes;

        /// <summary>
        /// Bit flags; LoadExtraItems adds one root node for each set flag.
        /// </summary>
        private MemberBrowserExtraItems _extraItems;
        private bool _showExtraItems;

        private bool _showIcons = true;
        private bool _showUniqueNames;
        /// <summary>
        /// Name of an attribute whose value replaces the caption column; null keeps the caption.
        /// </summary>
        private string _captionAliasAttribute;
        private SelectionMode _checkboxSelectionMode;
        /// <summary>
        /// Copied to CheckBoxDisabled on each node created by LoadMember; a lazily checked
        /// read-only entry can also disable a box, but never enable one.
        /// </summary>
        private bool _readOnlySelect;
        private bool _expandLoadedBranches;

        /// <summary>
        /// Set by Calculate. When true, nodes are never parents, LoadMembers skips all parent
        /// matching and LoadChildMembers does nothing.
        /// </summary>
        private bool _linearMode;
        /// <summary>
        /// Set by Calculate; when true, child order is reversed after each load.
        /// </summary>
        private bool _invertedHierarchy;

        /// <summary>
        /// When true, only top members are read and each branch is fetched on demand; when false,
        /// the whole hierarchy comes from one reader and parents are tracked for orphan repair.
        /// </summary>
        private bool _justInTimeLoading;

        /// <summary>
        /// Lowest member level found by AdjustBaseLevel, or 0. LoadMember subtracts it from reader
        /// levels so children loaded later line up with the shifted top nodes.
        /// </summary>
        private int _baseLevel;
        private bool _zeroBaseLevelIndentation = true;

        private readonly ListDocTree _listViewDoc;

        /// <summary>
        /// Members to check when their nodes are created. Each match is removed from the set, so
        /// the set shrinks as branches load.
        /// </summary>
        private ItemsToCheck _itemsToCheckLazily;
        private CustomNodesPosition _customNodesPosition = CustomNodesPosition.End;
        /// <summary>
        /// Passed to every reader request so the source can drop empty members.
        /// </summary>
        private bool _supressEmptyElements;
        private bool _forceFlatHierarchy;
        /// <summary>
        /// Optional hook for nodes that do not come from the member reader; when it is null, all
        /// custom-node calls do nothing.
        /// </summary>
        private ICustomNodesSupport _customNodesSupport;
        private ICube _cube;
        /// <summary>
        /// Either an MDX set expression or the unique name of a dimension or hierarchy. It is used
        /// with _cube only when no list, hierarchy or level is set.
        /// </summary>
        private string _mdxStatement = String.Empty;

        #endregion


        #region CheckedMember class

        /// <summary>
        /// Snapshot entry built by GetAllCheckedMembers. Lazy entries come from ItemsToCheckLazily
        /// and carry only the unique name and read-only flag; loaded entries also carry caption,
        /// level and child count.
        /// </summary>
        public class CheckedMember
        {
             private string _caption;
            private string _uniqueName;
            private bool _readOnly;
            /// <summary>
            /// True for a member that is checked but whose node has not been loaded yet.
            /// </summary>
            private bool _lazy;
             private int _levelNumber;
            /// <summary>
            /// Child count reported by the source for the member, copied from
            /// Member.ChildrenCardinality.
            /// </summary>
            private int _childrenCardinality;

            public string Caption
            {
                get { return _caption; }
                set { _caption = value; }
            }

            public string UniqueName
            {
                get { return _uniqueName; }
                set { _uniqueName = value; }
            }

            public bool ReadOnly
            {
                get { return _readOnly; }
                set { _readOnly = value; }
            }

            public bool Lazy
            {
                get { return _lazy; }
                set { _lazy = value; }
            }
            public int LevelNumber
            {
                get { return _levelNumber; }
                set { _levelNumber = value; }
            }

            public int ChildrenCardinality
            {
                get { return _childrenCardinality; }
                set { _childrenCardinality = value; }
            }
        }

        #endregion


        #region Properties

        /// <summary>
        /// Chooses when Reload inserts custom nodes: before the extra items, between extra items
        /// and members, or after the members.
        /// </summary>
        public CustomNodesPosition CustomNodesPosition
        {
            get
            {
                return _customNodesPosition;
            }
            set
            {
                _customNodesPosition = value;
            }
        }

        public ICustomNodesSupport CustomNodesSupport
        {
            get
            {
                return _customNodesSupport;
            }
            set
            {
                _customNodesSupport = value;
            }
        }

        /// <summary>
        /// Same text LoadExtraItems uses for the CustomData node.
        /// </summary>
        public static string CustomDataCaption
        {
            get { return Strings.Browsers_Item_CustomData; }
        }


        public IFormulaEvaluator FormulaEvaluator
        {
            get { return _formulaEvaluator; }
            set { _formulaEvaluator = value; }
        }

        public IFormulaParser FormulaParser
        {
            get { return _formulaParser; }
            set { _formulaParser = value; }
        }

        /// <summary>
        /// Makes the hierarchy the only source and turns just-in-time loading on; the tree does not
        /// change until Reload.
        /// </summary>
        public IHierarchyBase Hierarchy
        {
            get
            {
                return _hierarchy;
            }
            set
            {
                _hierarchy = value;

                // Clearing the other sources matters because Calculate tests the list first, so a
                // leftover list would hide the new hierarchy.
                _list = null;
                _level = null;

                _justInTimeLoading = true;
            }
        }

        /// <summary>
        /// Makes the list the only source. Just-in-time loading stays on except for lists flagged
        /// both Olap and Client, which are read in one pass: Olap|Client gives false, while
        /// Olap|Server or a synthetic list gives true.
        /// </summary>
        public IList List
        {
            get
            {
                return _list;
            }
            set
            {
                _list = value;

                _hierarchy = null;
                _level = null;

                _justInTimeLoading = true;

                if (_list != null)
                {
                    if ((_list.Type & ListType.Olap) == ListType.Olap)
                    {
                        if ((_list.Type & ListType.Client) == ListType.Client)
                        {
                            _justInTimeLoading = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes the level the only source. Level members are always loaded flat, so just-in-time
        /// loading is true only when the level is cleared to null.
        /// </summary>
        public ILevel Level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;

                _hierarchy = null;
                _list = null;

                _justInTimeLoading = _level == null;
            }
        }

        /// <summary>
        /// True both when the list was never created and when it holds at least one name; only an
        /// empty, already created list gives false.
        /// </summary>
        public bool HasPickedMemberAttributes
        {
            get { return _pickedMemberAttributes == null || _pickedMemberAttributes.Count > 0; }
        }

        /// <summary>
        /// Created on first read. Calculate loads picked attributes only when this list exists, and
        /// only for a hierarchy source that is an IHierarchy.
        /// </summary>
        public IList<string> PickedMemberAttributes
        {
            get
            {
                if (_pickedMemberAttributes == null)
                {
                    _pickedMemberAttributes = new List<string>(4);
                }

                return _pickedMemberAttributes;
            }
        }

        /// <summary>
        /// Captions in column order from the last Calculate; index 0 is the node text column.
        /// </summary>
        public string[] MemberAttributes
        {
            get
            {
                string[] attributesName = new string[_memberAttributes.Count];
                for (int i = 0; i < _memberAttributes.Count; i++)
                {
                    attributesName[i] = _memberAttributes[i].Caption;
                }

                return attributesName;
            }
        }

        /// <summary>
        /// Returns the live list, so changes to it affect the next LoadMember and GetAttributeIndex
        /// calls without a Reload.
        /// </summary>
        public List<TypedString> RealMemberAttributes
        {
            get
            {
                return _memberAttributes;
            }
        }

        public MemberBrowserExtraItems ExtraItems
        {
            get { return _extraItems; }
            set { _extraItems = value; }
        }

        /// <summary>
        /// When the tree already has nodes, existing extra-item nodes are shown or hidden at once;
        /// otherwise the value is used when LoadExtraItems next runs.
        /// </summary>
        public bool ShowExtraItems
        {
            get
            {
                return _showExtraItems;
            }
            set
            {
                if (_showExtraItems != value)
                {
                    _showExtraItems = value;

                    if (_listViewDoc.Count > 0)
                    {
                        UpdateExtraItemsVisible();
                    }
                }
            }
        }

        /// <summary>
        /// Read only when a member node is created, so a change shows after Reload or on newly
        /// loaded branches.
        /// </summary>
        public bool ShowIcons
        {
            get
            {
                return _showIcons;
            }
            set
            {
                _showIcons = value;
            }
        }

        /// <summary>
        /// Decides the column order in LoadDefaultMemberAttributes, and so whether node text is the
        /// unique name or the caption; it takes effect at the next Calculate.
        /// </summary>
        public bool ShowUniqueNames
        {
            get { return _showUniqueNames; }
            set { _showUniqueNames = value; }
        }

        /// <summary>
        /// When the alias attribute gives an empty value for a member, LoadMember falls back to the
        /// caption.
        /// </summary>
        public string CaptionAliasAttribute
        {
            get { return _captionAliasAttribute; }
            set { _captionAliasAttribute = value; }
        }

        public bool SupressEmptyElements
        {
            get { return _supressEmptyElements; }
            set { _supressEmptyElements = value; }
        }

        /// <summary>
        /// A changed mode at once updates checkboxes on loaded member nodes through
        /// RefreshSelection; setting the same value does nothing.
        /// </summary>
        public SelectionMode CheckboxSelectionMode
        {
            get
            {
                return _checkboxSelectionMode;
            }
            set
            {
                if (_checkboxSelectionMode != value)
                {
                    // RefreshSelection needs both modes, because the nodes to change depend on the
                    // transition.
                    SelectionMode previousSelectionMode = _checkboxSelectionMode;
                    _checkboxSelectionMode = value;
                    RefreshSelection(previousSelectionMode);
                }
            }
        }

        public bool ReadOnlySelect
        {
            get { return _readOnlySelect; }
            set { _readOnlySelect = value; }
        }

        /// <summary>
        /// Applied by Reload only when the whole tree was loaded at once (just-in-time loading
        /// off).
        /// </summary>
        public bool ExpandLoadedBranches
        {
            get { return _expandLoadedBranches; }
            set { _expandLoadedBranches = value; }
        }

        public bool InvertedHierarchy
        {
            get { return _invertedHierarchy; }
        }

        public bool LinearMode
        {
            get { return _linearMode; }
        }

        /// <summary>
        /// Default true. Reload applies it only to non-client lists whose hierarchy is not broken.
        /// </summary>
        public bool ZeroBaseLevelIndentation
        {
            get { return _zeroBaseLevelIndentation; }
            set { _zeroBaseLevelIndentation = value; }
        }

        public int BaseLevel
        {
            get { return _baseLevel; }
        }

        /// <summary>
        /// The List, Hierarchy and Level setters overwrite this, so a custom value must be set
        /// after the source is assigned.
        /// </summary>
        public bool JustInTimeLoading
        {
            get { return _justInTimeLoading; }
            set { _justInTimeLoading = value; }
        }

        /// <summary>
        /// Makes Calculate start with hierarchized false and breakHierarchy true; for server OLAP
        /// lists GetHierarchyProperties may still overwrite both values.
        /// </summary>
        public bool ForceFlatHierarchy
        {
            get { return _forceFlatHierarchy; }
            set { _forceFlatHierarchy = value; }
        }

        /// <summary>
        /// Exposes the same tree document this class fills, so UI code and this class share its
        /// nodes, columns and check states.
        /// </summary>
        public IListBoxDocument ListViewDocument
        {
            get { return _listViewDoc; }
        }

        /// <summary>
        /// Reload sets this to null before calculating. A set assigned before Reload is therefore
        /// discarded, while one assigned afterwards applies to nodes created later, such as
        /// branches fetched by LoadChildMembers.
        /// </summary>
        public ItemsToCheck ItemsToCheckLazily
        {
            get
            {
                return _itemsToCheckLazily;
            }
            set
            {
                _itemsToCheckLazily = value;
            }
        }

        /// <summary>
        /// Any text other than the empty string clears the list and hierarchy, so the cube branch
        /// of Calculate can run. The empty string instead calls Clear, which empties the tree and
        /// drops extra attribute columns; the level source is left in place.
        /// </summary>
        public string MDXStatement
        {
            get { return _mdxStatement; }
            set
            {
                _mdxStatement = value;
                if (_mdxStatement != "")
                {
                    _list = null;
                    _hierarchy = null;
                }
                else
                {
                    this.Clear();
                }
            }
        }

        /// <summary>
        /// Mirrors MDXStatement: a cube clears the list and hierarchy, and null clears the tree.
        /// Calculate uses the cube only when MDXStatement is also non-empty.
        /// </summary>
        public ICube Cube
        {
            get { return _cube; }
            set
            {
                _cube = value;
                if (_cube != null)
                {
                    _list = null;
                    _hierarchy = null;
                }
                else
                {
                    this.Clear();
                }
            }
        }
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// Only the attribute list and tree document are built here; tree data columns are added
        /// later by Reload once the attribute count is known.
        /// </summary>
        public MemberBrowserDocumentBase()
        {
            _memberAttributes = new List<TypedString>(4);

           

            // The document allows node adding, deleting and sub-controls, and sorts ascending with
            // the default sort mode.
            _listViewDoc = new ListDocTree();
            _listViewDoc.GenerateColumnID = false;
            _listViewDoc.DataBufferSize = -1;
            _listViewDoc.SortingMode = SortMode.Default;
            _listViewDoc.SortingOrder = SortOrder.Ascending;
            _listViewDoc.AllowNodeAdding = true;
            _listViewDoc.AllowNodeDeleting = true;
            _listViewDoc.AllowSubControls = true;
            _listViewDoc.NodeEditMode = EditMode.ColumnEdit;
        }


        /// <summary>
        /// Releases the tree document; the instance is not usable afterwards.
        /// </summary>
        public void Dispose()
        {
            _listViewDoc.Dispose();
        }

        #endregion

        #region Getters / Setters

        /// <summary>
        /// Matches one exact enum value. CustomData, None and any combination of flags fall through
        /// and return the empty string.
        /// </summary>
        public static string GetExtraItemText(MemberBrowserExtraItems extraItem)
        {
            string text = String.Empty;

            switch (extraItem)
            {
                case MemberBrowserExtraItems.NoValue:
                    text =Strings.Browsers_Item_NoValue;
                    break;
                case MemberBrowserExtraItems.Inherit:
                    text = Strings.MemberBrowser_Item_Inherit;
                    break;
                case MemberBrowserExtraItems.CurrentValue:
                    text =Strings.Browsers_Item_CurrentValue;
                    break;
                case MemberBrowserExtraItems.AllElements:
                    text = Strings.MemberBrowser_Item_AllElements;
                    break;
                case MemberBrowserExtraItems.FirstElement:
                    text = Strings.MemberBrowser_Item_FirstElement;
                    break;
            }

            return text;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Reads hierarchy flags from a server list model into the caller's variables. Each ref
        /// value keeps its incoming value when the model is not a ServerListModel, or when a
        /// formula result does not parse as a boolean (for example "True" sets true while "yes"
        /// leaves it unchanged). breakHierarchy is only touched when sorting is enabled.
        /// </summary>
        protected static void GetHierarchyProperties(IServerOlapList list, IFormulaEvaluator formulaEvaluator, ref bool hierarchized, ref bool breakHierarchy, ref bool invertHierarchy)
        {

            ServerListModel serverListModel = list.Model as ServerListModel;
            if (serverListModel == null)
            {
                return;
            }

            // Hierarchy-breaking comes only from the sort of the simple set; with no set or a
            // disabled sort, the caller's value stands.
            Set set = serverListModel.SimpleSet;
            if (set != null)
            {
                Sorting sort = set.Sorting;
                if (sort != null && sort.Enable == true)
                {
                    if (sort.BreakHierarchy)
                    {
                        breakHierarchy = true;
                    }
                    else if (sort.Criterias.Count > 0)
                    {
                        // Even without the BreakHierarchy flag, a custom MDX sort can break the
                        // hierarchy, and that result (true or false) replaces the incoming value.
                        breakHierarchy = GetBreakHierarchyFromCustomMDX(sort, formulaEvaluator, list.ContextObject);
                    }
                }
            }

            // Formula values are evaluated against the list's context object; plain values are
            // read directly.
            if (serverListModel.InvertHierarchy.Type == ValueType.Formula)
            {
                string res = formulaEvaluator.Calculate(serverListModel.InvertHierarchy.StringValue, list.ContextObject);
                bool resBool = false;
                if (Boolean.TryParse(res, out resBool))
                {
                    invertHierarchy = resBool;
                }
            }
            else
            {
                invertHierarchy = serverListModel.InvertHierarchy.Value;
            }

            if (serverListModel.Hierarchized.Type == ValueType.Formula)
            {
                string res = formulaEvaluator.Calculate(serverListModel.Hierarchized.StringValue, list.ContextObject);
                bool resBool = false;
                if (Boolean.TryParse(res, out resBool))
                {
                    hierarchized = resBool;
                }
            }
            else
            {
                // The cast converts the stored setting straight to a boolean, unlike the formula
                // path, which parses text.
                hierarchized = (bool)serverListModel.Hierarchized;
            }
        }

        /// <summary>
        /// Scans custom sort criteria and returns true at the first whose MDX text contains "basc"
        /// or "bdesc", the MDX Order options that sort across the whole hierarchy. For example,
        /// "Order([X].Members, [Measures].[M], BDESC)" becomes lowercase text that contains
        /// "bdesc", so the result is true. Criteria with an empty caption are skipped, even when
        /// they are formulas.
        /// </summary>
        private static bool GetBreakHierarchyFromCustomMDX(Sorting sort, IFormulaEvaluator formulaEvaluator, IContextObject contextObject)
        {
            bool breakHierarchy = false;
            foreach (Criteria c in sort.Criterias)
            {
                if (c.SortBy == SortBy.Custom && c.CustomMDX != null && !String.IsNullOrEmpty(c.CustomMDX.Caption))
                {
                    string resultFormula = null;
                    if (c.CustomMDX.Type == ValueType.Formula)
                    {
                        // A formula is evaluated from its FormulaUName, while a plain value uses
                        // the caption text as the MDX.
                        resultFormula = formulaEvaluator.Calculate(c.CustomMDX.FormulaUName, contextObject);
                    }
                    else if (c.CustomMDX.Type == ValueType.Value)
                    {
                        resultFormula = c.CustomMDX.Caption;
                    }

                    if (resultFormula != null)
                    {
                        // Lowercasing makes the keyword test case-insensitive; it is a plain
                        // substring test, so the keyword can appear anywhere in the text.
                        resultFormula = resultFormula.Trim().ToLower();
                    }

                    if (!String.IsNullOrEmpty(resultFormula))
                    {
                        if (resultFormula.Contains("basc") || resultFormula.Contains("bdesc"))
                        {
                            breakHierarchy = true;
                            break;
                        }
                    }
                }
            }

            return breakHierarchy;
        }


        /// <summary>
        /// Searches levels in hierarchy order and returns the first property with the given unique
        /// name, or null when no level has it.
        /// </summary>
        private IMemberProperty GetHierarchyMemberAttribute(IHierarchy hierarchy, string attributeUName)
        {
            foreach (ILevel hierarchyLevel in hierarchy.Levels)
            {
                foreach (IMemberProperty memberAttribute in hierarchyLevel.MemberProperties)
                {
                    if (memberAttribute.UniqueName == attributeUName)
                    {
                        return memberAttribute;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Lowercases only the text, so patterns must already be lowercase, as ParseFilterText
        /// returns them. A leading "*" means the text must end with the rest, a trailing "*" means
        /// it must start with it, and any other pattern is a substring test. For "finland",
        /// "*land", "fin*" and "nla" all match; an empty pattern array returns false.
        /// </summary>
        public static bool MatchesWildcardFilter(string text, string[] patterns)
        {
            string lowerText = text.ToLower();

            foreach (string filter in patterns)
            {
                // The leading-star rule is checked first, so a pattern with stars at both ends is
                // treated as a suffix test that keeps its last star.
                if (filter.StartsWith("*"))
                {
                    if (lowerText.EndsWith(filter.Substring(1)))
                    {
                        return true;
                    }
                    continue;
                }
                if (filter.EndsWith("*"))
                {
                    if (lowerText.StartsWith(filter.Substring(0, filter.Length - 1)))
                    {
                        return true;
                    }
                    continue;
                }

                if (lowerText.Contains(filter))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Column 0 is matched against the member name rather than the node text, which may be an
        /// alias or unique name; other indexes read the node's column text. Nodes without a Member,
        /// columns out of range and empty text never match.
        /// </summary>
        protected static bool MatchesFilter(ITreeNode node, string[] filter, int attributeIdx)
        {
            string text = null;
            if (attributeIdx == 0)
            {
                Member member = node.UserData as Member;
                if (member != null)
                {
                    text = member.Name;
                }
            }
            else
            {
                ITreeNodeExt2 nodeOlap = node as ITreeNodeExt2;
                if (nodeOlap != null)
                {
                    if (attributeIdx < nodeOlap.ColumnCount)
                        text = nodeOlap.GetColumnText(attributeIdx);
                }
            }


            if (String.IsNullOrEmpty(text)) return false;

            return MatchesWildcardFilter(text, filter);
        }

        /// <summary>
        /// Splits, trims, drops empty parts and lowercases. For example, "Fin*, *LAND,, " with ','
        /// gives ["fin*", "*land"].
        /// </summary>
        public static string[] ParseFilterText(string filterText, char separator)
        {
            string[] splittedFilter = filterText.Split(separator);
            List<string> filters = new List<string>(splittedFilter.Length);
            for (int i = 0; i < splittedFilter.Length; ++i)
            {
                string filter = splittedFilter[i];
                // This check only skips empty parts; parts that are only spaces are caught after
                // trimming.
                if (filter.Length <= 0) continue;
                filter = filter.Trim();
                if (filter.Length <= 0) continue;
                filters.Add(filter.ToLower());
            }
            return filters.ToArray();
        }

        /// <summary>
        /// Compares display captions, not unique names, and returns the first matching column index
        /// or -1.
        /// </summary>
        public int GetAttributeIndex(string attributeName)
        {
            for (int i = 0; i < _memberAttributes.Count; i++)
            {
                if (_memberAttributes[i].Caption == attributeName)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Both outputs stay false when no node is active.
        /// </summary>
        public void GetActiveMemberInfo(out bool isParent, out bool isOpened)
        {
            isParent = false;
            isOpened = false;
            ITreeNode activeNode = ListViewDocument.GetSelection().ActiveNode;
            if (activeNode != null)
            {
                isParent = activeNode.IsParent;
                isOpened = activeNode.Opened;
            }
        }

        /// <summary>
        /// Returns the live set, so later loading keeps removing entries from what the caller
        /// holds.
        /// </summary>
        public ItemsToCheck GetLazilyCheckedMembers()
        {
            if (_itemsToCheckLazily != null)
            {
                return _itemsToCheckLazily;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lazy entries come first, then checked loaded nodes in the document's order; checked
        /// nodes whose UserData is not a Member (extra items, custom nodes) are skipped. A lazy
        /// entry is removed as its node loads, so that entry is not listed twice.
        /// </summary>
        public IEnumerable<CheckedMember> GetAllCheckedMembers()
        {

            List<CheckedMember> checkedMembers = new List<CheckedMember>();

            if (_itemsToCheckLazily != null)
            {
                foreach (ItemToCheck itemToCheck in _itemsToCheckLazily)
                {
                    CheckedMember member = new CheckedMember();
                    member.UniqueName = itemToCheck.UniqueName;
                    member.ReadOnly = itemToCheck.ReadOnly;
                    member.Lazy = true;
                    checkedMembers.Add(member);
                }
            }

            ITreeNodeCollection listChecked = ListViewDocument.GetCheckedNodes();
            foreach (ITreeNode node in listChecked)
            {
                Member memberData = node.UserData as Member;
                if (memberData != null)
                {
                    CheckedMember checkedMember = new CheckedMember();
                    checkedMember.UniqueName = memberData.UniqueName;
                    checkedMember.Caption = memberData.Name;
                    checkedMember.Lazy = false;
                    // A loaded member counts as read-only when its checkbox is disabled, whether
                    // through ReadOnlySelect or through a read-only lazy entry.
                    checkedMember.ReadOnly = node.CheckBoxDisabled;
                    checkedMember.ChildrenCardinality = memberData.ChildrenCardinality;
                    checkedMember.LevelNumber = memberData.LevelNumber;
                    checkedMembers.Add(checkedMember);
                }
            }

            return checkedMembers;
        }

        /// <summary>
        /// Matches only plain-value attributes. Formula columns that LoadMemberAttributes resolved
        /// have become plain values holding the evaluated name, so they can be found by that name.
        /// </summary>
        public int GetAttributeIndexByUniqueName(string attributeUniqueName)
        {
            for (int i = 0; i < _memberAttributes.Count; i++)
            {
                TypedString attribute = _memberAttributes[i];
                if (attribute.Type == ValueType.Value && attribute.Value == attributeUniqueName)
                {
                    return i;
                }
            }

            return -1;
        }


        /// <summary>
        /// Adds one root node per set flag in a fixed order: custom data, no value, inherit,
        /// current value, all elements, first element. Each node stores its flag in UserData, which
        /// is how ShowExtraItem, UpdateExtraItemsVisible and MatchesFilter tell it apart from
        /// members.
        /// </summary>
        private void LoadExtraItems()
        {
            ITreeNode root = _listViewDoc.RootNode;

            if ((_extraItems & MemberBrowserExtraItems.CustomData) == MemberBrowserExtraItems.CustomData)
            {
                ITreeNode dele1 = root.AddChild(Strings.Browsers_Item_CustomData);
                dele1.UserData = MemberBrowserExtraItems.CustomData;
                dele1.IsParent = false;
                dele1.HasCheckBox = false;
                // Nodes are added even while hidden, so ShowExtraItems can show them later without
                // a reload.
                dele1.Visible = _showExtraItems;
            }

            if ((_extraItems & MemberBrowserExtraItems.NoValue) == MemberBrowserExtraItems.NoValue)
            {
                ITreeNode dele1 = root.AddChild(Strings.Browsers_Item_NoValue);
                dele1.UserData = MemberBrowserExtraItems.NoValue;
                dele1.IsParent = false;
                dele1.HasCheckBox = false;
                dele1.Visible = _showExtraItems;
            }

            if ((_extraItems & MemberBrowserExtraItems.Inherit) == MemberBrowserExtraItems.Inherit)
            {
                ITreeNode dele1 = root.AddChild(Strings.MemberBrowser_Item_Inherit);
                dele1.UserData = MemberBrowserExtraItems.Inherit;
                dele1.IsParent = false;
                dele1.HasCheckBox = false;
                dele1.Visible = _showExtraItems;
            }

            if ((_extraItems & MemberBrowserExtraItems.CurrentValue) == MemberBrowserExtraItems.CurrentValue)
            {
                ITreeNode dele1 = root.AddChild(Strings.Browsers_Item_CurrentValue);
                dele1.UserData = MemberBrowserExtraItems.CurrentValue;
                dele1.IsParent = false;
                dele1.HasCheckBox = false;
                dele1.Visible = _showExtraItems;
            }

            if ((_extraItems & MemberBrowserExtraItems.AllElements) == MemberBrowserExtraItems.AllElements)
            {
                ITreeNode dele1 = root.AddChild(Strings.MemberBrowser_Item_AllElements);
                dele1.UserData = MemberBrowserExtraItems.AllElements;
                dele1.IsParent = false;
                dele1.HasCheckBox = false;
                dele1.Visible = _showExtraItems;
            }

            if ((_extraItems & MemberBrowserExtraItems.FirstElement) == MemberBrowserExtraItems.FirstElement)
            {
                ITreeNode dele1 = root.AddChild(Strings.MemberBrowser_Item_FirstElement);
                dele1.UserData = MemberBrowserExtraItems.FirstElement;
                dele1.IsParent = false;
                dele1.HasCheckBox = false;
                dele1.Visible = _showExtraItems;
            }
        }

        public static string GetTextAllElements()
        {
            return Strings.MemberBrowser_Item_AllElements;
        }

        public static string GetTextCurrentValue()
        {
            return Strings.Browsers_Item_CurrentValue; 
        }

        /// <summary>
        /// Resets the attribute list to exactly the two default columns. With ShowUniqueNames the
        /// unique name comes first, so it becomes the node text and the caption becomes column 1;
        /// otherwise it is the other way round.
        /// </summary>
        private void LoadDefaultMemberAttributes()
        {
            _memberAttributes.Clear();
            _memberAttributes.Capacity = 8;

            // The shared attribute objects are built once and added to the list by reference.
            if (_captionAttribute == null)
            {
                _captionAttribute = new TypedString();
                _captionAttribute.Type = ValueType.Value;
                _captionAttribute.Value = CaptionAttributeName;
                _captionAttribute.Caption = MemberPropertiesTranslator.Instance.GetCaption(CaptionAttributeName);
            }

            if (_unameAttribute == null)
            {
                _unameAttribute = new TypedString();
                _unameAttribute.Type = ValueType.Value;
                _unameAttribute.Value = UniqueNameAttributeName;
                _unameAttribute.Caption = MemberPropertiesTranslator.Instance.GetCaption(UniqueNameAttributeName);
            }

            if (_showUniqueNames)
            {
                _memberAttributes.Add(_unameAttribute);
                _memberAttributes.Add(_captionAttribute);
            }
            else
            {
                _memberAttributes.Add(_captionAttribute);
                _memberAttributes.Add(_unameAttribute);
            }
        }

        //used for PTS attributes which don't have corresponding IMemberDataReader.GetDatabaseMemberAttribute items
        private void LoadMemberAttributes(IEnumerable<string> attributes)
        {

            foreach (string attribute in attributes)
            {
                // The default columns are already present, so they are skipped to keep each
                // attribute in one column.
                if (attribute == CaptionAttributeName || attribute == UniqueNameAttributeName) continue;

                TypedString typeString = new TypedString();
                typeString.Type = ValueType.Value;
                typeString.Value = attribute;
                typeString.Caption = MemberPropertiesTranslator.Instance.GetCaption(attribute);

                _memberAttributes.Add(typeString);
            }
        }

        //used for PTS-free attributes which have a corresponding IMemberDataReader.GetDatabaseMemberAttribute item
        private void LoadMemberAttributes(IEnumerable<TypedString> attributes)
        {

            // Adds the list's column attributes after the defaults. Formula attributes are
            // evaluated to a property name with a readable caption; if the result is empty, the
            // attribute stays formula-typed, and LoadMember then asks the reader for a property
            // named by its formula text. Plain attributes take a translated caption when the
            // translator has one.
            ListAttributesTranslator listAttributesTranslator = new ListAttributesTranslator(_list);

            foreach (TypedString attribute in attributes)
            {
                if (attribute.Value == CaptionAttributeName || attribute.Value == UniqueNameAttributeName) continue;

                TypedString dbAttributeTyped = attribute.DeepCopy();
                // The formula is evaluated against the list's context object, so _formulaEvaluator
                // and _formulaParser must be set for lists with formula columns.
                if (dbAttributeTyped.Type == ValueType.Formula)
                {
                    string dbAttribute = _formulaEvaluator.Calculate(dbAttributeTyped.Value, _list.ContextObject);
                    if (!String.IsNullOrEmpty(dbAttribute))
                    {
                        dbAttributeTyped.Caption = _formulaParser.ToCaption(dbAttributeTyped.Value, _list.ContextObject);
                        dbAttributeTyped.Value = dbAttribute;
                        dbAttributeTyped.Type = ValueType.Value;
                    }
                }
                else
                {
                    string translatedAttribute = listAttributesTranslator[dbAttributeTyped.Value];
                    if (!string.IsNullOrEmpty(translatedAttribute))
                    {
                        dbAttributeTyped.Caption = translatedAttribute;
                    }
                }

                _memberAttributes.Add(dbAttributeTyped);

            }
        }

        /// <summary>
        /// Names not found on any level are skipped. User-defined properties keep their display name; the
        /// others use the translated caption.
        /// </summary>
        private void LoadPickedMemberAttributes(IHierarchy hierarchy)
        {
            // Adds picked attributes after the two defaults, in the order they were picked.
            foreach (string attributeUName in _pickedMemberAttributes)
            {
                IMemberProperty memberAttribute = GetHierarchyMemberAttribute(hierarchy, attributeUName);
                if (memberAttribute != null)
                {
                    if (memberAttribute.UniqueName == CaptionAttributeName || memberAttribute.UniqueName == UniqueNameAttributeName) continue;

                    TypedString pickedAttribute = new TypedString();
                    pickedAttribute.Type = ValueType.Value;
                    pickedAttribute.Value = memberAttribute.UniqueName;
                    if (memberAttribute.PropertyType != MemberPropertyType.UserDefined)
                    {
                        pickedAttribute.Caption = MemberPropertiesTranslator.Instance.GetCaption(memberAttribute.UniqueName);
                    }
                    else
                    {
                        pickedAttribute.Caption = memberAttribute.DisplayName;
                    }

                    _memberAttributes.Add(pickedAttribute);
                }
            }
        }

        /// <summary>
        /// Chooses the source and returns its member reader, or null after raising
        /// CalculationError. It also rebuilds the attribute columns and sets _linearMode and
        /// _invertedHierarchy. Defaults are hierarchized = !ForceFlatHierarchy, breakHierarchy =
        /// ForceFlatHierarchy and invert = false, and each source may change them. On a failed list
        /// or hierarchy read it returns early, leaving the previous linear and inverted flags in
        /// place.
        /// </summary>
        private IMemberDataReader Calculate(out bool breakHierarchy)
        {

            IMemberDataReader reader = null;

            bool hierarchized = (!_forceFlatHierarchy);
            bool invertHierarchy = false;
            breakHierarchy = _forceFlatHierarchy;


            StringBuilder errorBuilder = new StringBuilder();


            if (_list != null)
            {
                if ((_list.Type & ListType.Olap) == ListType.Olap)
                {
                    // Server OLAP lists take their flags from the server model; client OLAP lists
                    // only supply the inversion flag.
                    if ((_list.Type & ListType.Server) == ListType.Server)
                    {
                        IServerOlapList serverList = _list as IServerOlapList;

                        if (serverList != null)
                        {
                            GetHierarchyProperties(serverList, _formulaEvaluator, ref hierarchized, ref breakHierarchy, ref invertHierarchy);
                        }
                    }
                    else if ((_list.Type & ListType.Client) == ListType.Client)
                    {
                        ClientListModel cm = _list.Model as ClientListModel;
                        if (cm != null)
                        {
                            invertHierarchy = cm.InvertedHierarchy;
                        }
                    }
                }
                else if ((_list.Type & ListType.Synthetic) == ListType.Synthetic)
                {
                    // Synthetic lists are always loaded flat.
                    hierarchized = false;
                }

                try
                {
                    // The list is asked for a hierarchical, top-level-only read only when it is
                    // both hierarchized and loaded just in time; otherwise it returns all members
                    // in one reader.
                    reader = _list.Calculate(hierarchized && _justInTimeLoading, _supressEmptyElements);
                }
                catch (ExceptionFormulaInList)
                {
                    errorBuilder.Append(Strings.MemberBrowser_Error_FormulaInList);
                }
                catch (OutOfMemoryException)
                {
                    errorBuilder.Append(Strings.MemberBrowser_Error_OutOfMemory);
                }
                catch (Exception)
                {
                    errorBuilder.Append(Strings.MemberBrowser_Error_CalculatingList);
                }
                
                // A null reader with no exception still gets the generic list error, so handlers
                // always receive a message.
                if (reader == null)
                {
                    if (errorBuilder.Length == 0)
                    {
                        errorBuilder.Append(Strings.MemberBrowser_Error_CalculatingList);
                    }

                    OnCalculationError(errorBuilder.ToString());
                    return null;
                }

                // Synthetic and table-native lists describe their columns through the reader;
                // other lists take them from their own column definitions.
                if ((_list.Type & ListType.Synthetic) == ListType.Synthetic || (_list.Type & ListType.TableNative) == ListType.TableNative)
                {
                    LoadDefaultMemberAttributes();
                    LoadMemberAttributes(reader.Columns);
                }
                else
                {
                    LoadDefaultMemberAttributes();
                    LoadMemberAttributes(_list.Columns);
                }
            }
            else if (_hierarchy != null)
            {
                // Only an IHierarchy can supply picked attributes and property values; a string
                // hierarchy gets just the two default columns.
                IHierarchy concreteHierarchy = _hierarchy as IHierarchy;

                LoadDefaultMemberAttributes();
                if (concreteHierarchy != null && _pickedMemberAttributes != null)
                {
                    LoadPickedMemberAttributes(concreteHierarchy);
                }

                try
                {
                    if (concreteHierarchy != null)
                    {
                        // The default names are left out of the request because the reader already
                        // returns caption and unique name as fields.
                        List<string> attributeList = new List<string>(_memberAttributes.Count);
                        foreach (TypedString attribute in _memberAttributes)
                        {
                            if (attribute.Value != CaptionAttributeName && attribute.Value != UniqueNameAttributeName)
                            {
                                attributeList.Add(attribute.Value);
                            }
                        }

                        // In just-in-time mode, members are requested with a null parent and with
                        // the attribute values; otherwise the hierarchy's Members reader is used
                        // as it is.
                        reader = _justInTimeLoading ? concreteHierarchy.GetMembersAndAttributes(null, true, true, attributeList, _supressEmptyElements)
                                                    : concreteHierarchy.Members;
                    }
                    else
                    {
                        IStringHierarchy stringHierarchy = _hierarchy as IStringHierarchy;
                        if (stringHierarchy != null)
                        {
                            reader = _justInTimeLoading ? stringHierarchy.GetMembersFromParent(null, true)
                                                        : stringHierarchy.Members;
                        }
                    }
                }
                catch (Exception)
                {
                    errorBuilder.Append(Strings.MemberBrowser_Error_CalculatingHierarchy);
                }

                if (reader == null)
                {
                    if (errorBuilder.Length == 0)
                    {
                        errorBuilder.Append(Strings.MemberBrowser_Error_CalculatingHierarchy);
                    }

                    OnCalculationError(errorBuilder.ToString());

                    return null;
                }
            }
            else if (_level != null)
            {
                // A level is always shown flat, with no inversion.
                hierarchized = false;
                breakHierarchy = true;
                invertHierarchy = false;

                reader = _level.Members;

                LoadDefaultMemberAttributes();
            }

            else if ((_cube != null) && (!string.IsNullOrEmpty(_mdxStatement)))
            {
                // This may store a hierarchy found in the cube into _hierarchy, so later calls
                // take the hierarchy branch above.
                ProcessCubeAndMdx(_cube, _mdxStatement, ref reader);
                LoadDefaultMemberAttributes();
            }

            // Linear means flat. For example, hierarchized true and breakHierarchy false gives a
            // tree, while hierarchized true with a BDESC custom sort gives a flat list.
            _linearMode = (!hierarchized) || breakHierarchy;
            _invertedHierarchy = invertHierarchy;

            OnCalculationSuccess();

            return reader;
        }

        /// <summary>
        /// Loads the children of one expanded node. It returns true at once in linear mode, and
        /// false for nodes without a Member (extra items, custom nodes) or when the read fails.
        /// Only list and hierarchy sources are handled; a hierarchy found by ProcessCubeAndMdx is
        /// stored in _hierarchy, so cube sources also take that branch.
        /// </summary>
        protected bool LoadChildMembers(ITreeNodeExt2 parentNode)
        {
            if (_linearMode) return true;

            Member parentMemberData = parentNode.UserData as Member;
            if (parentMemberData == null) return false;


            IMemberDataReader reader = null;
            StringBuilder errorBuilder = new StringBuilder();


            if (_list != null)
            {
                try
                {
                    // The list is asked for the members under this unique name.
                    reader = _list.Calculate(parentMemberData.UniqueName, _supressEmptyElements);
                }
                catch (Exception)
                {
                    errorBuilder.Append(Strings.MemberBrowser_Error_CalculatingList);
                }
                if (reader == null)
                {
                    if (errorBuilder.Length == 0)
                    {
                        errorBuilder.Append(Strings.MemberBrowser_Error_CalculatingHierarchy);
                    }

                    OnCalculationError(errorBuilder.ToString());

                    return false;
                }
            }
            else if (_hierarchy != null)
            {
                try
                {
                    IHierarchy concreteHierarchy = _hierarchy as IHierarchy;
                    if (concreteHierarchy != null)
                    {
                        // Attribute values are requested only when columns are defined; without
                        // them, children are read with default fields only.
                        if (_memberAttributes.Count > 0)
                        {
                            List<string> attributeList = new List<string>(_memberAttributes.Count);
                            foreach (TypedString attribute in _memberAttributes)
                            {
                                if (attribute.Value != CaptionAttributeName && attribute.Value != UniqueNameAttributeName)
                                {
                                    attributeList.Add(attribute.Value);
                                }
                            }

                            reader = concreteHierarchy.GetMembersAndAttributes(parentMemberData.UniqueName, true, true, attributeList, _supressEmptyElements);
                        }
                        else
                        {
                            reader = concreteHierarchy.GetMembersFromParent(parentMemberData.UniqueName, true, true, _supressEmptyElements);
                        }
                    }
                    else
                    {
                        IStringHierarchy stringHierarchy = _hierarchy as IStringHierarchy;
                        if (stringHierarchy != null)
                        {
                            reader = stringHierarchy.GetMembersFromParent(parentMemberData.UniqueName, true);
                        }
                    }
                }
                catch (Exception)
                {
                    errorBuilder.Append(Strings.MemberBrowser_Error_CalculatingHierarchy);
                }
                if (reader == null)
                {
                    if (errorBuilder.Length == 0)
                    {
                        errorBuilder.Append(Strings.MemberBrowser_Error_CalculatingHierarchy);
                    }

                    OnCalculationError(errorBuilder.ToString());

                    return false;
                }
            }

            // Rows are added directly under the node by the reader-based overload, which does not
            // do orphan matching.
            if (reader != null)
            {
                LoadChildMembers(reader, false, parentNode);
                OnCalculationSuccess();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates one tree node from the reader's current row, under parentNode. The attribute
        /// values are computed in column order: the caption column uses the alias attribute when
        /// set and falls back to the caption, the unique-name column uses the unique name, and any
        /// other column reads a member property. The node is then given its level, icons and
        /// checkbox state.
        /// </summary>
        private ITreeNodeExt2 LoadMember(IMemberDataReader reader, bool breakHierarchy, ITreeNodeExt2 parentNode)
        {

            // The Member kept in UserData is what the filters, GetAllCheckedMembers and the
            // ancestor walk in LoadMembers read later.
            Member memberData = new Member(reader.MEMBER_CAPTION, reader.MEMBER_UNIQUE_NAME,
                                            reader.CHILDREN_CARDINALITY, reader.MEMBER_TYPE, reader.LEVEL_NUMBER);

            string mainAttribute = null;

            string[] attributes = null;
            if (_memberAttributes.Count > 0)
            {
                attributes = new string[_memberAttributes.Count];
                for (int i = 0; i < _memberAttributes.Count; i++)
                {
                    TypedString attributeTyped = _memberAttributes[i];
                    string value = null;
                    // Formula-typed attributes skip this block and are read as member properties
                    // in the step below.
                    if ((attributeTyped.Type == ValueType.Value))
                    {
                        if (attributeTyped.Value == CaptionAttributeName)
                        {
                            if (_captionAliasAttribute != null)
                            {
                                if (_captionAliasAttribute == CaptionAttributeName)
                                {
                                    value = reader.MEMBER_CAPTION;
                                }
                                else if (_captionAliasAttribute == UniqueNameAttributeName)
                                {
                                    value = reader.MEMBER_UNIQUE_NAME;
                                }
                                else
                                {
                                    // Any attribute can serve as the alias; an empty result falls
                                    // back to the caption just below.
                                    MemberPropertyValue capAttributeValue = reader.GetMemberPropertyValue(_captionAliasAttribute);
                                    value = capAttributeValue.String;
                                }
                            }
                            if (string.IsNullOrEmpty(value))
                            {
                                value = reader.MEMBER_CAPTION;
                            }
                        }
                        else if (attributeTyped.Value == UniqueNameAttributeName)
                        {
                            value = reader.MEMBER_UNIQUE_NAME;
                        }
                    }
                    // Every column not set above, including formula-typed ones, is read from the
                    // reader by its Value as a property name.
                    if (value == null)
                    {
                        MemberPropertyValue attributeValue = reader.GetMemberPropertyValue(attributeTyped.Value);
                        value =  attributeValue.String;
                    }

                    attributes[i] = value;
                }

                // Value 0 becomes the node text; the loop further down writes only values 1 and up
                // into columns.
                mainAttribute = attributes[0];
            }

            // A child is never shallower than one below its parent; a negative parent level gives
            // 0.
            int parentLevel = parentNode.Level >= 0 ? (parentNode.Level + 1) : (0);
            // When breaking the hierarchy, every row is level 0; otherwise the reader level is
            // shifted by the base level. For example, with base level 2, a level-3 row under a
            // parent at level -1 gets max(1, 0) = 1, and a level-2 row under a level-1 parent gets
            // max(0, 2) = 2.
            int level = breakHierarchy ? (0) : (reader.LEVEL_NUMBER - _baseLevel);

            // Without attributes, the node text falls back to the unique name or caption,
            // depending on ShowUniqueNames.
            ITreeNodeExt2 node = parentNode.AddChild(mainAttribute != null ? mainAttribute : (_showUniqueNames ? reader.MEMBER_UNIQUE_NAME : reader.MEMBER_CAPTION)) as ITreeNodeExt2;
            // The expand state comes from the reported child count, so a node can show as a parent
            // before any child is loaded.
            node.IsParent = (!_linearMode) && (reader.CHILDREN_CARDINALITY > 0);
            node.Level = level >= parentLevel ? level : parentLevel;
            node.UserData = memberData;

            if (_showIcons)
            {
                // Uses one icon index for members of type All and another for all other members.
                int stdIcon = reader.MEMBER_TYPE == MemberType.All ? 142 : 192;
                node.StandardIcon = node.OpenedIcon = stdIcon;
                node.HighlightIcon = node.OpenedHighlightIcon = stdIcon;
            }

            // Checkboxes exist only when a selection mode is active.
            node.HasCheckBox = (_checkboxSelectionMode != SelectionMode.None);
            node.CheckBoxDisabled = _readOnlySelect;

            bool readOnly;
            // IsLazilyCheckecked removes the matching entry, so each lazy name checks at most one
            // node created after that point.
            if (node.HasCheckBox && IsLazilyCheckecked(reader.MEMBER_UNIQUE_NAME, out readOnly))
            {
                node.CheckState = CheckboxState.Checked;
                // A read-only entry only disables the box; a non-read-only entry leaves the
                // ReadOnlySelect setting as it is.
                if (readOnly)
                    node.CheckBoxDisabled = readOnly;
            }

            if (attributes != null)
            {
                for (int i = 1; i < attributes.Length; i++)
                {
                    string text = attributes[i];

                    node.SetColumnType(i, ColumnType.Text);
                    node.SetColumnText(i, text != null ? text : String.Empty);
                }
            }

            return node;
        }
        
        /// <summary>
        /// Has a side effect: a match is removed from the set, so a second call for the same name
        /// returns false. Matching is exact and case-sensitive, and the first entry found wins.
        /// </summary>
        public bool IsLazilyCheckecked(string uniqueName, out bool readOnly)
        {
            if (_itemsToCheckLazily != null)
            {
                ItemToCheck itemToCheck = _itemsToCheckLazily.Find(uniqueName);
                if (itemToCheck != null)
                {
                    _itemsToCheckLazily.Remove(itemToCheck);

                    readOnly = itemToCheck.ReadOnly;
                    return true;
                }
            }

            readOnly = false;
            return false;
        }

        /// <summary>
        /// Removes only the first entry with the name, using the same case-sensitive comparison as
        /// Find.
        /// </summary>
        public void RemoveLazilyCheckedItem(string uniqueName)
        {
            if (_itemsToCheckLazily != null)
            {
                foreach (ItemToCheck itemToCheck in _itemsToCheckLazily)
                {
                    if (String.Compare(itemToCheck.UniqueName, uniqueName, false) == 0)
                    {
                        _itemsToCheckLazily.Remove(itemToCheck);
                        // Leaving the loop right after Remove is required, because continuing to
                        // enumerate a List that has just changed would throw.
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Builds a subtree under parentNode from a reader whose rows give a parent unique name.
        /// Each row goes under the last loaded member when it is that row's parent; otherwise the
        /// code walks up from the current parent node looking for a match. A row whose parent is
        /// not found goes directly under parentNode and waits in nodesCache until its parent
        /// arrives, and any still waiting at the end are repaired by FixParentNodes.
        /// </summary>
        private void LoadMembers(IMemberDataReader reader, bool breakHierarchy, ITreeNodeExt2 parentNode)
        {
            // The last row's parent name, and the node rows are currently attached to.
            string lastParentMemberUName = null;
            string lastMemberUName = null;

            // The node and unique name of the last loaded row, which lets a row whose parent was
            // just loaded attach without a search.
            ITreeNodeExt2 parentNodeCache = null;
            ITreeNodeExt2 lastNodeCache = null;

            // Rows waiting for their parent, keyed by the parent's unique name.
            Dictionary<string, List<ITreeNodeExt2>> nodesCache = null;

            Dictionary<string, ITreeNodeExt2> parents = null;
            // Parent candidates are tracked only when the whole tree comes from one reader, since
            // FixParentNodes needs them to repair orphans.
            if (!_linearMode && !_justInTimeLoading)
            {
                parents = new Dictionary<string, ITreeNodeExt2>();
            }

            try
            {
                // For example, for rows A, A1 (parent A), A11 (parent A1) and A2 (parent A): A
                // goes to the root; A1 and A11 each attach to the row before them; for A2, the
                // walk moves up from A1 to A, whose unique name matches.
                while (reader.Read())
                {
                    // Rows without a unique name cannot be placed or matched, so they are skipped.
                    if (reader.MEMBER_UNIQUE_NAME == null)
                    {
                        continue;
                    }

                    string memberParentUname = null;
                    if (!_linearMode)
                    {
                        memberParentUname = reader.PARENT_UNIQUE_NAME;
                        if (memberParentUname != null)
                        {
                            // Trailing NUL characters are trimmed so the name compares equal to
                            // the parent's unique name.
                            memberParentUname = memberParentUname.TrimEnd('\0');
                        }

                        // A row with no parent starts a new top-level branch and resets the
                        // placement cache.
                        if (String.IsNullOrEmpty(memberParentUname))
                        {
                            parentNodeCache = null;
                            lastParentMemberUName = null;
                        }
                        else
                        {
                            // Siblings that share the last row's parent reuse the cached parent
                            // node without any search.
                            if (parentNodeCache == null || memberParentUname != lastParentMemberUName)
                            {
                                if (lastNodeCache != null && memberParentUname == lastMemberUName)
                                {
                                    parentNodeCache = lastNodeCache;
                                    lastParentMemberUName = lastMemberUName;
                                }
                                else if (parentNodeCache != null)
                                {
                                    // The walk stops at a direct child of parentNode, so a cached
                                    // node that is already top level is never searched and the row
                                    // becomes an orphan.
                                    bool found = false;

                                    while (parentNodeCache.Parent != parentNode)
                                    {
                                        parentNodeCache = parentNodeCache.Parent as ITreeNodeExt2;

                                        // Member.ToString returns the unique name, which makes
                                        // this comparison work for member nodes.
                                        lastParentMemberUName = parentNodeCache.UserData.ToString();

                                        if (memberParentUname == lastParentMemberUName)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }

                                    if (!found)
                                    {
                                        parentNodeCache = null;
                                        lastParentMemberUName = null;
                                    }
                                }
                            }
                        }
                    }

                    // Null parentNodeCache means top level or orphan; both go directly under
                    // parentNode.
                    ITreeNodeExt2 node = LoadMember(reader, breakHierarchy, parentNodeCache != null ? parentNodeCache : parentNode);

                    if (!_linearMode)
                    {
                        lastMemberUName = reader.MEMBER_UNIQUE_NAME;
                        lastNodeCache = node;

                        // Only the first node with a given unique name is recorded as a parent
                        // candidate.
                        if (parents != null && reader.CHILDREN_CARDINALITY > 0 && !parents.ContainsKey(lastMemberUName))
                        {
                            parents.Add(lastMemberUName, node);
                        }

                        // Store node in the parent cache
                        if (parentNodeCache == null && !String.IsNullOrEmpty(memberParentUname))
                        {
                            // The row was placed at top level even though it names a parent, so it
                            // is kept to be moved when that parent appears.
                            if (nodesCache == null)
                            {
                                nodesCache = new Dictionary<string, List<ITreeNodeExt2>>();
                            }

                            List<ITreeNodeExt2> listNodes = null;
                            if (nodesCache.Count == 0 || !nodesCache.TryGetValue(memberParentUname, out listNodes))
                            {
                                listNodes = new List<ITreeNodeExt2>(8);
                                nodesCache.Add(memberParentUname, listNodes);
                            }
                            listNodes.Add(node);
                        }
                    
                        // Move nodes stored in the parent cache
                        if (nodesCache != null && nodesCache.Count > 0)
                        {
                            List<ITreeNodeExt2> listNodes = null;

                            // When the row just loaded is a parent some orphans were waiting for,
                            // they move under it.
                            if (nodesCache.TryGetValue(lastMemberUName, out listNodes))
                            {
                                int idx = 0;
                                foreach (ITreeNodeExt2 childNode in listNodes)
                                {
                                    // Orphans move to positions 0, 1, … under their parent, in
                                    // arrival order.
                                    childNode.MoveNode(node, idx);
                                    idx++;
                                }
                                listNodes.Clear();
                                // The entry is dropped once its nodes are moved, so at the end
                                // nodesCache holds only parents never seen in the reader.
                                nodesCache.Remove(lastMemberUName);
                            }
                        }
                    }
                }
            }
            finally
            {
                // The reader is closed even when reading or node creation throws.
                reader.Close();
            }

            if (nodesCache != null)
            {
                // Orphans are repaired only in full-load tree mode; otherwise they stay directly
                // under parentNode.
                if (nodesCache.Count > 0 && parents != null)
                {
                    FixParentNodes(nodesCache, parents);
                }

                nodesCache.Clear();
            }

            // Inversion is applied to the whole tree from the root, not just to parentNode.
            if (_invertedHierarchy)
            {
                FixMembersOrderForInvertHierarchy(_listViewDoc.RootNode);
            }
        }

        /// <summary>
        /// Assigns each child the index mirrored from its current position, then does the same
        /// under every child that has children. For example, children at positions 0, 1, 2 of a
        /// three-child node get indexes 2, 1, 0.
        /// </summary>
        public void FixMembersOrderForInvertHierarchy(ITreeNode parentNode)
        {
            if (parentNode != null)
            {
                INodeCollection childs = parentNode.GetChilds(false);
                if (childs != null && childs.Count > 0)
                {
                    for (int ichild = 0; ichild < childs.Count; ++ichild)
                    {
                        childs[ichild].Index = parentNode.ChildCount - 1 - ichild;
                        if (childs[ichild].HasChildren)
                        {
                            this.FixMembersOrderForInvertHierarchy(childs[ichild] as ITreeNode);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Attaches orphans whose parent never appeared to the closest loaded ancestor found in
        /// parents. The ancestor path is read from the hierarchy, so nothing is done when the
        /// source gives no IHierarchy, and those orphans stay where they are.
        /// </summary>
        private void FixParentNodes(IEnumerable<KeyValuePair<string, List<ITreeNodeExt2>>> nodeChache, IDictionary<string, ITreeNodeExt2> parents)
        {

            IHierarchy hierarchy = null;
            if (_list != null)
            {
                if ((_list.Type & ListType.Olap) == ListType.Olap)
                {
                    hierarchy = (_list as IOlapList).Hierarchy;
                }
            }
            else if (_hierarchy != null)
            {
                hierarchy = _hierarchy as IHierarchy;
            }

            if (hierarchy == null) return;

            foreach (KeyValuePair<string, List<ITreeNodeExt2>> nodeCache in nodeChache)
            {
                // An empty key has no path to look up.
                if (String.IsNullOrEmpty(nodeCache.Key))
                {
                    continue;
                }

                // Asks the hierarchy for the ancestors of the missing parent and gets their unique
                // names as a path.
                var ascendants = hierarchy.GetAscendants(new[] { nodeCache.Key });
                var path = ascendants.GetPath(nodeCache.Key, true);
                // The path entries are tried in reversed order, and the first one that was loaded
                // as a parent receives the nodes.
                path.Reverse();
                foreach (var item in path)
                {
                    if (parents.ContainsKey(item))
                    {
                        ITreeNodeExt2 parent = parents[item];
                        // Orphans are added after the ancestor's existing children, keeping their
                        // arrival order.
                        int idx = parent.ChildCount;
                        //Move the list of nodes to the parent
                        foreach (ITreeNodeExt2 newParentNode in nodeCache.Value)
                        {
                            newParentNode.MoveNode(parent, idx++);
                        }
                        // Once one ancestor takes the nodes, the rest of the path is skipped.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds every reader row directly under parentNode, with screen updates held off; the
        /// previous Update value is restored afterwards.
        /// </summary>
        private void LoadChildMembers(IMemberDataReader reader, bool breakHierarchy, ITreeNodeExt2 parentNode)
        {
            bool update = _listViewDoc.Update;

            try
            {
                _listViewDoc.Update = false;

                while (reader.Read())
                {
                    if (reader.MEMBER_UNIQUE_NAME == null)
                    {
                        continue;
                    }

                    // A row is kept if its member type is known, or if its reader level is greater
                    // than the parent node's level; rows of unknown type at or above that level
                    // are dropped.
                    if (reader.MEMBER_TYPE != MemberType.Unknown || reader.LEVEL_NUMBER > parentNode.Level)
                    {
                        LoadMember(reader, breakHierarchy, parentNode);
                    }
                }
            }
            finally
            {
                reader.Close();
                // The reader is closed and updating restored even when loading throws.
                _listViewDoc.Update = update;
            }
            // Only the expanded node's subtree is reordered.
            if (_invertedHierarchy)
            {
                FixMembersOrderForInvertHierarchy(parentNode);
            }
            
        }

        /// <summary>
        /// Finds the lowest level among member nodes returned by GetChilds(true) and shifts those
        /// nodes up by it, so the shallowest members show at level 0. For example, levels 2, 3 and
        /// 3 become 0, 1 and 1, and _baseLevel becomes 2. When the lowest level is already 0,
        /// nothing changes and _baseLevel stays 0.
        /// </summary>
        private void AdjustBaseLevel()
        {
            int baseLevel = 0;

            INodeCollection childNodes = _listViewDoc.RootNode.GetChilds(true);
            bool first = true;
            foreach (INode node in childNodes)
            {
                // Extra items and custom nodes keep their level and do not count toward the
                // minimum.
                if (((ITreeNode)node).UserData is Member)
                {
                    if (first)
                    {
                        first = false;
                        baseLevel = node.Level;
                    }
                    else if (node.Level < baseLevel)
                    {
                        baseLevel = node.Level;
                    }
                }
            }

            // The base level is stored so later LoadMember calls subtract it from reader levels.
            if (baseLevel > 0)
            {
                _baseLevel = baseLevel;

                foreach (INode node in childNodes)
                {
                    if (((ITreeNode)node).UserData is Member)
                    {
                        node.Level -= baseLevel;
                    }
                }
            }
        }

        /// <summary>
        /// Turns on showing children of hidden nodes, so a filter can hide a parent and still show
        /// matching children; Reload turns it off.
        /// </summary>
        protected void SetFilterMode(bool filterMode)
        {
            _listViewDoc.ShowChildrensOfInvisibleNode = filterMode;
        }

        /// <summary>
        /// Does nothing unless the node is custom. The wait cursor is restored in finally, even
        /// when the hook throws.
        /// </summary>
        public void CustomEnterBranch(ITreeNode node)
        {
            if (!IsCustomNode(node))
            {
                return;
            }

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                _customNodesSupport.CustomEnterBranch(node);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Without a custom-node hook, no node is custom.
        /// </summary>
        public bool IsCustomNode(ITreeNode node)
        {
            if (_customNodesSupport == null)
            {
                return false;
            }
            return _customNodesSupport.IsCustomNode(node);
        }

        public void CustomReload(ITreeNode rootNode)
        {
            if (_customNodesSupport != null)
            {
                _customNodesSupport.CustomReload(rootNode);
            }
        }


        /// <summary>
        /// Rebuilds the whole tree. It clears nodes, the base level and lazy checks, calculates the
        /// source, matches the column count, raises Loading, and adds custom nodes, extra items and
        /// members in the configured order. Updating is switched off for the rebuild and always
        /// switched back on in finally, whatever its state before.
        /// </summary>
        public void Reload()
        {
            _listViewDoc.Update = false;
            try
            {
                _listViewDoc.RemoveAll();

                _linearMode = false;
                _baseLevel = 0;
                // Lazy checks are dropped here, so a set assigned before Reload does not apply to
                // this load.
                _itemsToCheckLazily = null;

                SetFilterMode(false);

                bool breakHierarchy;
                // A failed calculation returns null after emptying the tree, yet custom nodes and
                // extra items below are still added.
                IMemberDataReader reader = Calculate(out breakHierarchy);


                // Surplus columns are removed from the end, or missing ones are appended. For
                // example, with 2 attributes and 4 columns, columns 3 and 2 are removed.
                if (_memberAttributes.Count != _listViewDoc.ColumnCount)
                {
                    if (_memberAttributes.Count < _listViewDoc.ColumnCount)
                    {
                        for (int i = _listViewDoc.ColumnCount - 1; i >= _memberAttributes.Count; i--)
                        {
                            _listViewDoc.RemoveDataColumn(i);
                        }
                    }
                    else if (_memberAttributes.Count > _listViewDoc.ColumnCount)
                    {
                        for (int i = _listViewDoc.ColumnCount; i < _memberAttributes.Count; i++)
                        {
                            _listViewDoc.AddDataColumn(i);
                        }
                    }
                }

                OnLoading(EventArgs.Empty);

                if (_customNodesPosition == CustomNodesPosition.First)
                {
                    CustomReload(_listViewDoc.RootNode);
                }

                if (_extraItems != MemberBrowserExtraItems.None)
                {
                    LoadExtraItems();
                }

                if (_customNodesPosition == CustomNodesPosition.AfterExtraItems)
                {
                    CustomReload(_listViewDoc.RootNode);
                }


                if (reader != null)
                {
                    LoadMembers(reader, breakHierarchy, (ITreeNodeExt2)_listViewDoc.RootNode);


                    // Expanding is possible only after a full load, because in just-in-time mode
                    // the branches are still empty.
                    if (!_justInTimeLoading && _expandLoadedBranches)
                    {
                        INodeCollection children = _listViewDoc.RootNode.GetChilds(true);
                        foreach (ITreeNode node in children)
                        {
                            if (node.IsParent && node.ChildCount > 0)
                            {
                                node.Opened = true;
                            }
                        }
                    }
                    // Base-level shifting applies only to non-client list sources whose hierarchy
                    // is not broken; hierarchy and level sources keep their reader levels.
                    if (_zeroBaseLevelIndentation && _list != null && (_list.Type & ListType.Client) != ListType.Client && !breakHierarchy)
                    {
                        AdjustBaseLevel();
                    }
                }

                if (_customNodesPosition == CustomNodesPosition.End)
                {
                    CustomReload(_listViewDoc.RootNode);
                }
            }
            finally
            {
                _listViewDoc.Update = true;
            }

            // Runs after updating is back on, and only when no exception escaped.
            OnLoaded(EventArgs.Empty);
        }

        /// <summary>
        /// Empties the tree and drops every attribute beyond the first two together with its
        /// column. For example, with five attributes it removes 4, 3 and 2. The source and flags
        /// are kept, and CalculationSuccess is raised.
        /// </summary>
        public void Clear()
        {
            _listViewDoc.RemoveAll();

            for (int i = _memberAttributes.Count - 1; i > 1; i--)
            {
                _memberAttributes.RemoveAt(i);

                if (i < _listViewDoc.ColumnCount)
                {
                    _listViewDoc.RemoveDataColumn(i);
                }
            }

            OnCalculationSuccess();
        }

        /// <summary>
        /// Looks only at top-level nodes and changes those whose stored flag equals extraItem
        /// exactly.
        /// </summary>
        public void ShowExtraItem(MemberBrowserExtraItems extraItem, bool show)
        {
            foreach (ITreeNode node in _listViewDoc.RootNode.GetChilds(false))
            {
                if (node.UserData is MemberBrowserExtraItems)
                {
                    MemberBrowserExtraItems item = (MemberBrowserExtraItems)node.UserData;
                    if (item == extraItem)
                    {
                        node.Visible = show;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the ShowExtraItems value to every top-level extra-item node.
        /// </summary>
        private void UpdateExtraItemsVisible()
        {
            foreach (ITreeNode node2 in _listViewDoc.RootNode.GetChilds(false))
            {
                if (node2.UserData is MemberBrowserExtraItems)
                {
                    node2.Visible = _showExtraItems;
                }
            }
        }


        /// <summary>
        /// Updates checkboxes of loaded member nodes for a mode change. Switching to None removes
        /// the boxes and clears their checks; switching from None adds unchecked boxes. MultiSimple
        /// to any mode, or MultiExtended to One, keeps only the first checked node; other changes
        /// leave the checks as they are.
        /// </summary>
        private void RefreshSelection(SelectionMode previousSelectionMode)
        {
            if (_checkboxSelectionMode == SelectionMode.None)
            {
                foreach (ITreeNode memberNode in _listViewDoc.RootNode.GetChilds(true))
                {
                    if (memberNode.UserData is Member)
                    {
                        memberNode.HasCheckBox = false;
                        memberNode.CheckState = CheckboxState.Unchecked;
                    }
                }

                return;
            }

            if (previousSelectionMode == SelectionMode.None)
            {
                foreach (ITreeNode memberNode in _listViewDoc.RootNode.GetChilds(true))
                {
                    if (memberNode.UserData is Member)
                    {
                        memberNode.HasCheckBox = true;
                        memberNode.CheckState = CheckboxState.Unchecked;
                    }
                }

                return;
            }

            if (previousSelectionMode == SelectionMode.MultiSimple ||
               (previousSelectionMode == SelectionMode.MultiExtended && _checkboxSelectionMode == SelectionMode.One))
            {
                bool first = true;
                foreach (ITreeNode node in _listViewDoc.GetCheckedNodes())
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        node.CheckState = CheckboxState.Unchecked;
                    }
                }
            }
        }

        /// <summary>
        /// Turns the cube and MDX text into a member reader. It first looks for a measure group or
        /// dimension, then a hierarchy, whose unique name equals the text (ignoring case); a
        /// matched dimension is replaced by its default or first hierarchy. If no hierarchy is
        /// found, the text is run as an MDX query; if one is found, it is stored in _hierarchy and
        /// its top members are read.
        /// </summary>
        private void ProcessCubeAndMdx(ICube cube, string mdxStatement, ref IMemberDataReader reader)
        {
            ITreeNodeExt2 root = (ITreeNodeExt2)_listViewDoc.RootNode;
            LinkedList<Member> membersList = new LinkedList<Member>();

            // Runs only when no hierarchy is set; the Cube and MDXStatement setters clear it.
            if (_hierarchy == null)
            {
                if (cube != null && !string.IsNullOrEmpty(mdxStatement))
                {
                    if ((cube != null) && ((mdxStatement != "")))
                    {
                        try
                        {
                            // Pass 0 searches cube.Measures and pass 1 searches cube.Dimensions.
                            for (int i = 0; i < 2; i++)
                            {
                                IDimensions objects = null;
                                if (i == 0)
                                {
                                    objects = cube.Measures;
                                }
                                else
                                {
                                    objects = cube.Dimensions;
                                }
                                foreach (IDimension dim in objects)
                                {
                                    if (String.Compare(dim.UniqueName, mdxStatement, true) == 0)
                                    {
                                        // A dimension name is swapped for its default hierarchy,
                                        // or for the first hierarchy when no default is named, and
                                        // that hierarchy is searched for in the same dimension.
                                        if ((dim.DefaultHierarchyUniqueName != null) && (dim.DefaultHierarchyUniqueName != string.Empty))
                                        {
                                            mdxStatement = dim.DefaultHierarchyUniqueName;
                                        }
                                        else
                                        {
                                            mdxStatement = dim.Hierarchies[0].UniqueName;
                                        }
                                    }
                                    foreach (IHierarchy hie in dim.Hierarchies)
                                    {
                                        if (String.Compare(hie.UniqueName, mdxStatement, true) == 0)
                                        {
                                            _hierarchy = hie;
                                            break;
                                        }
                                    }
                                    // Stops scanning once a hierarchy is stored.
                                    if (_hierarchy != null)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }

                        // Any text that names no hierarchy is treated as an MDX set expression.
                        if (_hierarchy == null && cube != null && ((mdxStatement != "")))
                        {
                    
                            try
                            {
                                IDatabaseAlias database = cube.Parent;

                                IOlapDatabase olapDatabase = (IOlapDatabase)database.Service<IDatabase>();

                                string query = "select ";
                                // The set is wrapped in braces unless the text already starts with
                                // one. For example, "[Geo].[City].Members" gives "select
                                // {[Geo].[City].Members} dimension properties MEMBER_TYPE,
                                // CHILDREN_CARDINALITY, PARENT_UNIQUE_NAME, PARENT_LEVEL on
                                // columns from [cube]".
                                if (mdxStatement[0] != '{')
                                {
                                    query += '{';
                                    query += mdxStatement;
                                    query += '}';
                                }
                                else
                                {
                                    query += mdxStatement;
                                }
                                // Parent name and type are requested so LoadMembers can place rows
                                // in the tree and LoadMember can read the type.
                                query += " dimension properties MEMBER_TYPE, CHILDREN_CARDINALITY, PARENT_UNIQUE_NAME, PARENT_LEVEL on columns from [" + cube.UniqueName + "]";


                                // For the provider type tested here, each "allmembers" in any case
                                // is replaced by "members"; 10 is the length of "allmembers".
                                if (olapDatabase.Descriptor.Provider == ProviderType.Oracle)
                                {
                                    int index = query.IndexOf("allmembers", 0, StringComparison.InvariantCultureIgnoreCase);
                                    while (index >= 0)
                                    {
                                        query = query.Remove(index, 10);
                                        query = query.Insert(index, "members");
                                        index = query.IndexOf("allmembers", index, StringComparison.InvariantCultureIgnoreCase);
                                    }
                                }

                                reader = olapDatabase.ExecuteQuery(query);
                            }
                            catch (Exception ex)
                            {
                                // The reader is closed and set to null, so Calculate gets no
                                // reader.
                                if (reader != null)
                                {
                                    reader.Close();
                                }
                                reader = null;

                                string error = "";
                                OnCalculationError(error);


                                // After the error event has emptied the tree, two nodes are added
                                // to the root, the second holding the exception message.
                                _listViewDoc.RemoveAll();

                                _listViewDoc.Update = true;
                                root.AddChild(error);
                                root.AddChild(ex.Message);

                                return;
                            }
                        }

                        // A hierarchy found above, or a query-free match, is read from its top
                        // members.
                        if (_hierarchy != null)
                        {
                            try
                            {
                                // String hierarchies take a two-argument call; other hierarchies
                                // are read as IHierarchy.
                                bool isConcreteHierarchy = _hierarchy is IStringHierarchy;
                                if (isConcreteHierarchy)
                                {
                                    reader = (_hierarchy as IStringHierarchy).GetMembersFromParent(null, true);
                                }
                                else
                                {
                                    reader = (_hierarchy as IHierarchy).GetMembersFromParent(null, true, true);
                                }
                                // Returning here skips the error handling below; _hierarchy stays
                                // set, so later Calculate and LoadChildMembers calls use the
                                // hierarchy branch.
                                return;
                            }
                            catch (Exception ex)
                            {
                                if (reader != null)
                                {
                                    reader.Close();
                                }
                                reader = null;

                                string error = "";
                                OnCalculationError(error);


                                _listViewDoc.RemoveAll();
                                root.AddChild(error);
                                root.AddChild(ex.Message);

                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Events
         
        /// <summary>
        /// Derived classes can override the raise methods to act before or instead of the event.
        /// </summary>
        protected virtual void OnLoading(EventArgs e)
        {
            if (Loading != null)
                Loading(this, e);
        }

        protected virtual void OnLoaded(EventArgs e)
        {
            if (Loaded != null)
                Loaded(this, e);
        }

        /// <summary>
        /// Every calculation error passes through here, so the tree is always emptied before
        /// handlers run.
        /// </summary>
        void OnCalculationError(string error)
        {
            _listViewDoc.RemoveAll();
            OnCalculationError(new CalcErrorEventArgs(error));
        }

        protected virtual void OnCalculationError(CalcErrorEventArgs e)
        {
            if (CalculationError != null)
                CalculationError(this, e);
        }

        void OnCalculationSuccess()
        {
           OnCalculationSuccess(EventArgs.Empty);
        }

        protected virtual void OnCalculationSuccess(EventArgs e)
        {
            if (CalculationSuccess != null)
                CalculationSuccess(this, e);
        }
        #endregion

        #region Member class
        /// <summary>
        /// Data stored in each member node's UserData. ToString returns the unique name, which the
        /// ancestor walk in LoadMembers compares against parent names.
        /// </summary>
        public class Member : IComparable<string>
        {
            /// <summary>
            /// All fields are set once in the constructor and never change.
            /// </summary>
            private readonly string _name;
            private readonly string _uniqueName;
            private readonly int _childrenCardinality;
            private readonly MemberType _memberType;
            private readonly int _levelNumber;

            public string Name { get { return _name; } }
            public string UniqueName { get { return _uniqueName; } }
            public int ChildrenCardinality { get { return _childrenCardinality; } }
            public MemberType MemberType { get { return _memberType; } }
            public int LevelNumber { get { return _levelNumber; } }

            public Member(string name, string uniqueName, int childrenCardinality, MemberType memberType, int levelNumber)
            {
                _name = name;
                _childrenCardinality = childrenCardinality;
                _uniqueName = uniqueName;
                _memberType = memberType;
                _levelNumber = levelNumber;
            }

            public override string ToString()
            {
                return _uniqueName;
            }

            /// <summary>
            /// Compares the unique name ignoring case, using the current UI culture, with negative,
            /// zero or positive results as in String.Compare.
            /// </summary>
            public int CompareTo(string other)
            {
                return String.Compare(_uniqueName, other, true, Thread.CurrentThread.CurrentUICulture); //cross-client-tier compatibility issue
            }

            /// <summary>
            /// Copies unique name, name, level and child count; the member type is not passed on.
            /// </summary>
            public MemberData ConvertToMemberData()
            {
                return new MemberData(_uniqueName, _name, _levelNumber, _childrenCardinality);
            }
        }
        #endregion    

        /// <summary>
        /// List of members to check lazily. Duplicates are allowed, lookups are linear, and
        /// enumeration follows insertion order.
        /// </summary>
        public class ItemsToCheck : IEnumerable<ItemToCheck>
        {
            private List<ItemToCheck> items = new List<ItemToCheck>();

            #region Public methods
            public void Add(IEnumerable<ItemToCheck> itemsToCheck)
            {
                items.AddRange(itemsToCheck);
            }

            public void Add(ItemsToCheck itemsToCheck)
            {
                items.AddRange(itemsToCheck);
            }

            public void Add(ItemToCheck itemToCheck)
            {
                items.Add(itemToCheck);
            }

            /// <summary>
            /// Every name gets the same read-only flag.
            /// </summary>
            public void Add(string[] uniqueNames, bool readOnly)
            {
                // Slow but not used frequently.
                foreach (string uniqueName in uniqueNames)
                {
                    items.Add(new ItemToCheck(uniqueName, readOnly));
                }
            }

            public void Remove(ItemToCheck itemToCheck)
            {
                // Slow but not used frequently.
                items.Remove(itemToCheck);
            }

            /// <summary>
            /// Exact, case-sensitive match; returns the first entry with the name, or null.
            /// </summary>
            public ItemToCheck Find(string uniqueName)
            {
                foreach (ItemToCheck item in items)
                {
                    if (String.Compare(item.UniqueName, uniqueName, false) == 0)
                    {
                        return item; // Found
                    }
                }

                return null;
            }
            #endregion

            #region Public properties

            /// <summary>
            /// Builds a new array on each call, in insertion order.
            /// </summary>
            public string[] UniqueNames
            {
                get
                {
                    string[] names = new string[items.Count];
                    for (int i = 0; i < items.Count; ++i)
                    {
                        names[i] = items[i].UniqueName;
                    }

                    return names;
                }
            }

            public int Count
            {
                get
                {
                    return items.Count;
                }
            }
            #endregion

            #region IEnumerable<ItemToCheck> Members

            public IEnumerator<ItemToCheck> GetEnumerator()
            {
                return items.GetEnumerator();
            }
            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return items.GetEnumerator();
            }

            #endregion

        }

        /// <summary>
        /// One name to check, and whether its checkbox should be disabled once checked.
        /// </summary>
        public class ItemToCheck
        {
            private string _uniqueName;

            private bool _readOnly;

            public ItemToCheck(string uniqueName, bool readOnly)
            {
                this._uniqueName = uniqueName;
                this._readOnly = readOnly;
            }


            public string UniqueName
            {
                get
                {
                    return _uniqueName;
                }
                set
                {
                    _uniqueName = value;
                }
            }

            public bool ReadOnly
            {
                get
                {
                    return _readOnly;
                }
                set
                {
                    _readOnly = value;
                }
            }
        }
    }
}
