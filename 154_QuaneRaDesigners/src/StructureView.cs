/*
 * A member browser that adds its own nodes to the hierarchy tree: folders for project and report
 * variables at the root, and levels, sets and variables that are filled in lazily when their
 * folder is entered. Every custom node carries a CustomBrowserItem in UserData, and ordinary
 * member nodes are turned into Element items on demand, so all selection queries and check events
 * speak in one item type. Selection is single, while checkboxes allow many nodes, and a new
 * selection is cancelled when its item type does not mix with what is already selected. Callers
 * supply variables, the formula parser and flags through properties before a reload, because
 * CustomReload and the expand logic read them at that time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AlnoLix.ObjectModel;
using QuaneRa.Designers.Resources;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using QuaneRaControls;

namespace QuaneRa.Designers
{
    internal class StructureView: EltaNor.Controls.MemberBrowser, EltaNor.Controls.ICustomNodesSupport
    {
        /// <summary>
        /// The wrapper lets both kinds of variable be tested for emptiness and enumerated the same
        /// way; it stays null until the matching setter runs, and CustomReload skips a null
        /// wrapper.
        /// </summary>
        private VariablesWrapper<IReportVariable> _reportVariables;
        private VariablesWrapper<QuateTo.ObjectModel.IVariable> _projectVariables;
        /// <summary>
        /// When false, CustomReload adds no variable folders at all, whatever variables were
        /// supplied.
        /// </summary>
        private bool _allowVariables;
        /// <summary>
        /// GetVariableUserData uses this to build unique names, so it must be set before a
        /// variables folder is expanded.
        /// </summary>
        private IFormulaParser _formulaParser;
        /// <summary>
        /// Only Reload reads this; when it is true, root members are opened after loading.
        /// </summary>
        private bool _expandRootLevel;

        #region Properties
        [System.ComponentModel.Browsable(false)]
        public QuateTo.ObjectModel.IVariables ProjectVariables
        {
            // Write-only: each assignment builds a fresh wrapper and replaces the previous one,
            // and the tree reflects it only on the next reload.
            set { _projectVariables = new VariablesWrapper<QuateTo.ObjectModel.IVariable>(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public IReportVariables ReportVariables
        {
            set { _reportVariables = new VariablesWrapper<IReportVariable>(value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool AllowVariables
        {
            get { return _allowVariables; }
            set { _allowVariables = value;}
        }

        [System.ComponentModel.Browsable(false)]
        public IFormulaParser FormulaParser
        {
            get { return _formulaParser; }
            set { _formulaParser = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool ExpandRootLevel
        {
            get { return _expandRootLevel; }
            set { _expandRootLevel = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool SupressEmptyElements
        {
            // Passes through to the browser document rather than keeping a separate copy.
            get { return Document.SupressEmptyElements; }
            set { Document.SupressEmptyElements = value;}
        }

        #endregion Properties

        /// <summary>
        /// Uses the same image for the closed and the opened state.
        /// </summary>
        private static void SetNodeIcon(ITreeNode node, EltaNor.Common.Images icon)
        {
            SetNodeIcon(node, icon, icon);
        }

        /// <summary>
        /// The highlighted images reuse the normal ones, so selection does not change a node's
        /// icon, only opening does.
        /// </summary>
        private static void SetNodeIcon(ITreeNode node, EltaNor.Common.Images closedIcon, EltaNor.Common.Images openedIcon)
        {
            node.StandardIcon = (int)closedIcon;
            node.OpenedIcon = (int)openedIcon;
            node.HighlightIcon = (int)closedIcon;
            node.OpenedHighlightIcon = (int)openedIcon;
        }

        /// <summary>
        /// Fills a levels folder with one checkable node per level of the current hierarchy,
        /// captioned with the display name and cardinality, for example "Month (12)". Nothing is
        /// added when Hierarchy is not an IHierarchy.
        /// </summary>
        private void AddLevels(ITreeNode parent)
        {
            var hierarchy = Hierarchy as IHierarchy;
            if (hierarchy != null)
            {
                foreach (var level in hierarchy.Levels)
                {
                    var node = parent.AddChild(String.Format("{0} ({1})", level.DisplayName, level.Cardinality), false, 1);
                    SetNodeIcon(node, EltaNor.Controls.ImagesHelper.GetLevelImage(level));
                    node.UserData = new CustomBrowserItem(CustomBrowserItemType.Level, level.DisplayName, level.UniqueName);
                    node.HasCheckBox = true;
                    bool disableCheckbox;
                    // The document decides whether a level starts checked and whether that check
                    // is locked; a level that is not checked is never disabled here.
                    if (Document.IsLazilyCheckecked(level.UniqueName, out disableCheckbox))
                    {
                        node.CheckState = CheckboxState.Checked;
                        if (disableCheckbox)
                        {
                            node.CheckBoxDisabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as AddLevels for the hierarchy's sets, with a fixed set icon
        /// and no cardinality in the caption.
        /// </summary>
        private void AddSets(ITreeNode parent)
        {
            var hierarchy = Hierarchy as IHierarchy;
            if (hierarchy != null)
            {
                foreach (var level in hierarchy.Sets)
                {
                    var node = parent.AddChild(level.DisplayName, false, 1);
                    SetNodeIcon(node, EltaNor.Common.Images.Set);
                    node.UserData = new CustomBrowserItem(CustomBrowserItemType.Set, level.DisplayName, level.UniqueName);
                    node.HasCheckBox = true;
                    bool disableCheckbox;
                    if (Document.IsLazilyCheckecked(level.UniqueName, out disableCheckbox))
                    {
                        node.CheckState = CheckboxState.Checked;
                        if (disableCheckbox)
                        {
                            node.CheckBoxDisabled = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds variables in the order given by VariableComparer, captioned by unique name, with
        /// separate icons for system and user variables; each node's UserData holds the formula
        /// form built by GetVariableUserData.
        /// </summary>
        private void AddVariables(ITreeNode parent, IEnumerable<QuateTo.ObjectModel.IVariableBase> variables)
        {
            ITreeNode node;
            foreach (var variable in new SortedList<QuateTo.ObjectModel.IVariableBase>(variables, new VariableComparer()).Items)
            {
               node = parent.AddChild(variable.UniqueName, false, 1);
               SetNodeIcon(node, variable.IsSystemVariable ? EltaNor.Common.Images.SystemReportVariable : EltaNor.Common.Images.UserReportVariable);
               node.UserData = GetVariableUserData(variable);
            }
        }

        /// <summary>
        /// Builds a formula such as "=GlobalVariables.X.Text" for a project variable or
        /// "=ReportVariables.X.Text" for a report variable, and asks the parser for its unique name
        /// in the variable's context. A variable of neither kind gets a default item whose type and
        /// names are left unset.
        /// </summary>
        private CustomBrowserItem GetVariableUserData(QuateTo.ObjectModel.IVariableBase variable)
        {
            var result = new CustomBrowserItem();
            // IVariable is tested first, so a type that implements both interfaces is treated as a
            // project variable.
            if (variable is QuateTo.ObjectModel.IVariable)
            {
                result.Type = CustomBrowserItemType.ProjectVariable;
                result.Name = String.Format("=GlobalVariables.{0}.Text", variable.UniqueName);
                result.UniqueName = _formulaParser.ToUniqueName(result.Name, variable.ContextObject);
            }
            else if (variable is IReportVariable)
            {
                result.Type = CustomBrowserItemType.ReportVariable;
                result.Name = String.Format("=ReportVariables.{0}.Text", variable.UniqueName);
                result.UniqueName = _formulaParser.ToUniqueName(result.Name, variable.ContextObject);
            }
            return result;
        }

        #region ICustomNodesSupport Members
   
        /// <summary>
        /// Adds one folder for each variable collection that exists and is not empty; the children
        /// are created only when the folder is entered, through CustomEnterBranch.
        /// </summary>
        public void CustomReload(ITreeNode rootNode)
        {
            if (rootNode != null && _allowVariables)
            {
                ITreeNode node;
                if ((_projectVariables != null) && !_projectVariables.IsEmpty())
                {
                    node = rootNode.AddChild(Strings.STRUCTURE_SELECTION_COMBOBOX_VARIABLES, true, 0);
                    SetNodeIcon(node, EltaNor.Common.Images.FolderClosed, EltaNor.Common.Images.FolderOpened);
                    node.UserData = new CustomBrowserItem(CustomBrowserItemType.ProjectVariablesFolder);
                }

                if ((_reportVariables != null) && !_reportVariables.IsEmpty())
                {
                    node = rootNode.AddChild(Strings.STRUCTURE_SELECTION_CAPTION_REPORT_VARIABLES, true, 0);
                    SetNodeIcon(node, EltaNor.Common.Images.FolderClosed, EltaNor.Common.Images.FolderOpened);
                    node.UserData = new CustomBrowserItem(CustomBrowserItemType.ReportVariablesFolder);
                }
            }
        }

        /// <summary>
        /// Folders, levels, sets and variables all count as custom because they all carry a
        /// CustomBrowserItem, while member nodes carry a different UserData type.
        /// </summary>
        public bool IsCustomNode(ITreeNode node)
        {
            return node.UserData is CustomBrowserItem;
        }

        /// <summary>
        /// Fills folder nodes lazily, choosing the content by the folder's item type. Any other
        /// item type throws, and nodes without a CustomBrowserItem are ignored.
        /// </summary>
        public void CustomEnterBranch(ITreeNode node)
        {
            var customItem = node.UserData as CustomBrowserItem;
            if (customItem != null)
            {
                switch (customItem.Type)
                {
                    case CustomBrowserItemType.SetsFolder:
                        AddSets(node);
                        break;
                    case CustomBrowserItemType.ProjectVariablesFolder:
                        // This folder exists only when its wrapper was non-null and non-empty at
                        // reload, so the wrapper is used here without a check.
                        AddVariables(node, _projectVariables.Items);
                        break;
                    case CustomBrowserItemType.ReportVariablesFolder:
                        AddVariables(node, _reportVariables.Items);
                        break;
                    case CustomBrowserItemType.LevelsFolder:
                        AddLevels(node);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        #endregion

        /// <summary>
        /// Registers itself with the document as the custom-node handler so that the hooks above
        /// get called, turns on multi-select checkboxes with single plain selection, and stops
        /// nodes from being dragged out of the tree.
        /// </summary>
        public StructureView()
        {
            Document.CustomNodesSupport = this;
            Document.CheckboxSelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            CheckboxSelectionMode = true;
            SelectionMode = System.Windows.Forms.SelectionMode.One;
            Document.ListViewDocument.AllowNodeDraggingOut = false;
        }

        public event EventHandler<CheckedCustomBrowserItemEventArgs> StructureItemCheckStateChanged;

        /// <summary>
        /// The handler is copied first so that an unsubscribe between the check and the call cannot
        /// lead to invoking null.
        /// </summary>
        private void RaiseCheckStateChanged(CheckedCustomBrowserItemEventArgs csi)
        {
            var handler = StructureItemCheckStateChanged;
            if (handler != null)
                handler(this, csi);
        }

        /// <summary>
        /// Custom nodes return their own item, member nodes get a new Element item built from the
        /// member's name and unique name, and a null node or any other UserData yields null.
        /// </summary>
        private static CustomBrowserItem GetStructureItem(ITreeNode node)
        {
            if (node != null)
            {
                var result = node.UserData as CustomBrowserItem;
                if (result != null)
                {
                    return result;
                }

                var member = node.UserData as EltaNor.Controls.MemberBrowserDocumentBase.Member;
                if (member != null)
                {
                    return new CustomBrowserItem(CustomBrowserItemType.Element, member.Name, member.UniqueName);
                }
            }
            return null;
        }

        /// <summary>
        /// Sets a flag for each category present among the selected nodes; all flags stay false for
        /// an empty or absent selection.
        /// </summary>
        public void AnalyzeCurrentSelection(out bool containsElements, out bool containsLevels,
            out bool containsVariables, out bool containsSets, out bool containsFolders)
        {
            containsElements = false;
            containsLevels = false;
            containsVariables = false;
            containsSets = false;
            containsFolders = false;

            var selectedNodes = SelectedNodes;
            if ((selectedNodes == null) || (selectedNodes.Count == 0))
                return;

            foreach (ITreeNode node in selectedNodes)
            {
                var csi = GetStructureItem(node);
                // Element, Level, both variable types and Set each set their own flag; any other
                // type, such as a folder, sets containsFolders.
                if (csi.Type == CustomBrowserItemType.Element)
                    containsElements = true;
                else if (csi.Type == CustomBrowserItemType.Level)
                    containsLevels = true;
                else if (csi.Type == CustomBrowserItemType.ProjectVariable || csi.Type == CustomBrowserItemType.ReportVariable)
                    containsVariables = true;
                else if (csi.Type == CustomBrowserItemType.Set)
                    containsSets = true;
                else 
                    containsFolders = true;
            }
        }

        /// <summary>
        /// Decides whether a node of the given type may join the current selection. Elements and
        /// levels each mix only with their own kind and with variables; variables mix with elements
        /// and levels; sets mix only with sets; any other type needs an empty selection. For
        /// example, with one level and one variable already selected, an Element is refused because
        /// containsLevels is true.
        /// </summary>
        private bool IsCurrentSelectionCompatibleWith(CustomBrowserItemType sit)
        {
            bool containsElements, containsLevels, containsVariables, containsSets, containsFolders;
            AnalyzeCurrentSelection(out containsElements, out containsLevels, out containsVariables, out containsSets, out containsFolders);
            switch (sit)
            {
                case CustomBrowserItemType.Element:
                    if (containsFolders || containsLevels || containsSets)
                        return false;
                    break;
                case CustomBrowserItemType.Level:
                    if (containsFolders || containsElements || containsSets)
                        return false;
                    break;
                case CustomBrowserItemType.Set:
                    if (containsFolders || containsElements || containsLevels || containsVariables)
                        return false;
                    break;
                case CustomBrowserItemType.ProjectVariable:
                case CustomBrowserItemType.ReportVariable:
                    if (containsFolders || containsSets)
                        return false;
                    break;
                default:
                    if (containsFolders || containsElements || containsLevels || containsSets || containsVariables)
                        return false;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Looks only at the active node: a node without a CustomBrowserItem, including one with
        /// null UserData, reports Element, and no active node gives NotAvailable.
        /// </summary>
        public CustomBrowserItemType GetSelectedType()
        {
            var selectedNode = GetSelectedNode();
            if (selectedNode != null)
            {
                var item = selectedNode.UserData as CustomBrowserItem;
                return item == null ? CustomBrowserItemType.Element : item.Type;
            }
            return CustomBrowserItemType.NotAvailable;
        }

        /// <summary>
        /// Returns each distinct type once, in the order first seen. Unlike GetSelectedType, this
        /// skips nodes with null UserData, while any other non-custom UserData counts as Element.
        /// </summary>
        public ICollection<CustomBrowserItemType> GetSelectedTypes()
        {
            var result = new Collection<CustomBrowserItemType>();
            var selectedNodes = SelectedNodes;
            if (selectedNodes != null)
            {
                foreach (ITreeNode node in selectedNodes)
                {
                    if (node.UserData != null)
                    {
                        var item = node.UserData as CustomBrowserItem;
                        var type = CustomBrowserItemType.Element;
                        if (item != null)
                        {
                            type = item.Type;
                        }
                        if (!result.Contains(type))
                        {
                            result.Add(type);
                        }
                    }
                }
            }
            return result;
        }

        public CustomBrowserItem GetSelectedStructureItem()
        {
            return GetStructureItem(GetSelectedNode());
        }

        /// <summary>
        /// The enumeration is lazy, so the selection is read only when iteration starts, and an
        /// item is null for a node that GetStructureItem cannot map.
        /// </summary>
        public IEnumerable<CustomBrowserItem> GetSelectedStructureItems()
        {
            foreach (ITreeNode node in SelectedNodes)
            {
                yield return GetStructureItem(node);
            }
        }

        public CustomBrowserItemType GetSelectedStructureItemsType()
        {
            var selectedNodes = SelectedNodes;
            if ((selectedNodes != null) && (selectedNodes.Count > 0))
            {
                // Only the first selected node is examined, so in a mixed selection of elements
                // and variables the result depends on which of them was selected first.
                return GetStructureItem(selectedNodes[0]).Type;
            }
            return CustomBrowserItemType.NotAvailable;
        }

        /// <summary>
        /// Returns null when there is no selection or when the selection has no active node.
        /// </summary>
        public ITreeNode GetSelectedNode()
        {
            var nodes = SelectedNodes;
            ITreeNode node = null;
            if (nodes != null && nodes.ActiveNode != null)
                node = nodes.ActiveNode;
            return node;
        }


        /// <summary>
        /// Subscribers are notified before the base handler runs; Item is null for a node that is
        /// neither custom nor a member.
        /// </summary>
        protected override void OnCheckStateChanged(ListControlEventArgs e)
        {
            var csi = new CheckedCustomBrowserItemEventArgs();
            csi.Item = GetStructureItem(e.Node);
            csi.Checked = e.Node.CheckState == CheckboxState.Checked;
            RaiseCheckStateChanged(csi);
            base.OnCheckStateChanged(e);
        }

        /// <summary>
        /// The base handler runs first. Then, if anything is already selected, selecting this node
        /// is cancelled when its type does not mix with the current selection according to
        /// IsCurrentSelectionCompatibleWith.
        /// </summary>
        protected override void OnSelectionChanging(object sender, ListControlCancelEventArgs e)
        {
            base.OnSelectionChanging(sender, e);

            //Equalize Types
            var selectedNodes = SelectedNodes;
            if ((selectedNodes != null) && (selectedNodes.Count > 0))
            {
                CustomBrowserItem csi = GetStructureItem(e.Node);
                if (!IsCurrentSelectionCompatibleWith(csi.Type))
                {
                    e.CancelAction = true;
                }
            }
        }


        /// <summary>
        /// After the base reload, root members are opened in order while the running total of their
        /// values stays at 10 or less, and the first member that would go past 10 stops the loop.
        /// For values 4, 5 and 3, the first two open (total 9) and the third would make 12, so the
        /// loop stops. The checked block makes an overflowing sum throw instead of wrapping.
        /// </summary>
        public override void Reload()
        {
            base.Reload();
            if (_expandRootLevel)
            {
                var rootNodes = GetRootLevelMembers();
                var count = 0;
                foreach (var rootNode in rootNodes )
                {
                    checked
                    {
                        if ((rootNode.Value + count) > 10)
                            break;
                        rootNode.Key.Opened = true;
                        count += rootNode.Value;
                    }
                }
            }
        }
    }
}
