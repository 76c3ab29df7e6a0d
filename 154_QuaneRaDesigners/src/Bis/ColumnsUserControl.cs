/*
 * Lets the user choose and order a list's columns in a checkbox tree that holds the export
 * service's output columns plus formula columns the user adds. The tree in _docColumns mirrors the
 * data provider's ListModelColumns: checked nodes are the list's columns, and node order is column
 * order. A node's UserData is either an IOutputColumn (an export column the user can check or
 * uncheck) or a TypedString (a formula column that stays checked). SetDataProvider must be called
 * before Reload, UpdateToolbar or any handler, since they all read _dataProvider. Reload builds
 * the tree from the provider, and the check, move, add, remove, delete and double-click handlers
 * then edit ListModelColumns and call RaiseChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using QuaneRaControls;
using EltaNor.Controls;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Designers.Bis
{
    public partial class ColumnsUserControl : ListDesignerPaneUserControl
    {
        /// <summary>
        /// Created once for the control's lifetime; Unload and Reload only replace the children of
        /// its root, which are the column nodes in display order.
        /// </summary>
        private readonly ListDocTree _docColumns;
        /// <summary>
        /// Null until SetDataProvider is called; every method that reads the provider depends on
        /// this.
        /// </summary>
        private DataProvider _dataProvider;
        
        public ColumnsUserControl()
        {
            InitializeComponent();
            // The image indexes set below refer to the shared image list assigned here.
            ToolStripImageListAssigner.AssignImageListSingleton(tsTop);

            bUp.ImageIndex = 17;
            bDown.ImageIndex = 14;

            bAddVar.ImageIndex = 386;
            bRemoveVar.ImageIndex = 28;
            
            _docColumns = new ListDocTree();
            _docColumns.NodeEditMode = EditMode.NodeEdit;
            lvColumns.UsedDocument = _docColumns;
            lvColumns.CheckBoxes = true;
            lvColumns.FitLastColumn = true;
            lvColumns.TreeLinesForRootItem = false;
            lvColumns.InitialIndent = 5;
        }

        public void SetDataProvider(DataProvider dataProvider)
        {
            _dataProvider = dataProvider;
        }

        public void Unload()
        {
            // Removes every column node from the tree but leaves the provider's column list as it
            // is.
            _docColumns.RootNode.RemoveChilds(true);
        }

        public void Reload()
        {
            // Clears the tree first, so calling Reload again does not duplicate nodes.
            Unload();

            // Value entries that no longer match an export column are gathered here and removed in
            // a second pass, so the list is not changed while it is being enumerated; formula
            // entries are kept.
            List<TypedString> invalidColumn = new List<TypedString>();
            foreach (TypedString current in _dataProvider.ListModelColumns)
            {
                if (current.Type == ValueType.Value)
                {
                    if (_dataProvider.ExportService.Columns[current.Value] == null)
                    {
                        invalidColumn.Add(current);
                    }
                }
            }
            foreach (TypedString current in invalidColumn)
            {
                _dataProvider.ListModelColumns.Remove(current);
            }

            // Maps each list entry to its node, so the last pass can put the nodes in list order.
            Dictionary<TypedString, ITreeNode> columnNodes = new Dictionary<TypedString, ITreeNode>();

            // Every export column gets a node in export order, and the node is checked only when a
            // Value entry in the list matches it.
            foreach (IOutputColumn outColumn in _dataProvider.ExportService.Columns)
            {
                ITreeNode node = _docColumns.RootNode.AddChild(outColumn.DisplayName);
                node.UserData = outColumn;
                node.HasCheckBox = true;

                TypedString tdColumn = GetListColumn(outColumn);
                if (tdColumn != null)
                {
                    node.CheckState = CheckboxState.Checked;
                    columnNodes.Add(tdColumn, node);
                }
            }

            // Formula entries have no export column, so they get their own nodes after the export
            // nodes.
            foreach (TypedString tdColumn in _dataProvider.ListModelColumns)
            {
                if (tdColumn.Type == ValueType.Formula)
                {
                    columnNodes.Add(tdColumn, AddVariableColumn(tdColumn));
                }
            }

            // Puts the nodes in list order; for example, the list [B, F, A] sets B's index to 0,
            // F's to 1 and A's to 2. The earlier cleanup means every entry has a node here.
            int index = 0;
            foreach (TypedString tdColumn in _dataProvider.ListModelColumns)
            {
                columnNodes[tdColumn].Index = index++;
            }

            UpdateToolbar();
        }

        /// <summary>
        /// A formula node is checked and its checkbox is disabled, so it can't be unchecked; it
        /// goes away only through the remove button or a tree deletion. It is validated at once, so
        /// an invalid definition is marked on the node.
        /// </summary>
        private ITreeNode AddVariableColumn(TypedBase columnOnList)
        {
            ITreeNode node = _docColumns.RootNode.AddChild(columnOnList.Caption);
            node.UserData = columnOnList;
            node.HasCheckBox = true;
            node.CheckState = CheckboxState.Checked;
            node.CheckBoxDisabled = true;
            ValdiateVariableColumn(node as ITreeNodeExt2);

            return node;
        }

        private void OnNodeCheckStateChanged(object sender, ListControlEventArgs e)
        {
            // Keeps ListModelColumns in step with the checkbox; column is the node's current list
            // entry, or null when it has none.
            TypedString column = GetListColumn(e.Node);
            if (e.Node.CheckState == CheckboxState.Checked)
            {
                // добавление колонки в docModelColumns
                if (column != null)
                {
                    // The column is already in the list (for example a formula node), so nothing
                    // is added and no change is raised.
                    return;
                }

                IOutputColumn outColumn = e.Node.UserData as IOutputColumn;
                if (outColumn != null)
                {
                    TypedString newColumn = new TypedString();
                    newColumn.Type = ValueType.Value;
                    newColumn.Value = outColumn.UniqueName;
                    newColumn.Caption = outColumn.DisplayName;
                    
                    // inserting for checkboxed
                    int index = 0;
                    // The new entry's position is the number of checked nodes above it; with nodes
                    // [A checked, B, C checked, D], checking D inserts it at 2.
                    foreach (ITreeNode node in _docColumns.RootNode.GetChilds(false))
                    {
                        if (node == e.Node)
                        {
                            break;
                        }

                        if (node.CheckState == CheckboxState.Checked)
                        {
                            index++;
                        }
                    }

                    _dataProvider.ListModelColumns.Insert(index, newColumn);
                }
            }
            else
            {
                // удаление из docModelColumns
                if (column == null)
                {
                    return;
                }
                // Unchecking removes the entry; a node with no entry returns above without raising
                // a change.
                _dataProvider.ListModelColumns.Remove(column);
            }

            RaiseChanged();
        }

        private void OnSelectionChanged(object sender, ListControlEventArgs e)
        {
            UpdateToolbar();
        }

        private void OnButtonUpClick(object sender, EventArgs e)
        {
            MoveSelectedNode(-1);
        }

        private void OnButtonDownClick(object sender, EventArgs e)
        {
            MoveSelectedNode(+1);
        }

        private void OnAddVarClick(object sender, EventArgs e)
        {
            string moniker;
            // Opens the provider's value prompt with empty starting text; a false result leaves
            // the list and the tree unchanged.
            if (!_dataProvider.GetCustomValue(string.Empty, out moniker, true))
            {
                return;
            }

            // Only a formula value can become an added column; any other type throws.
            TypedString tdVariable = _dataProvider.GetTypedString(moniker);
            if (tdVariable.Type != ValueType.Formula)
            {
                throw new NotSupportedException();
            }

            // The new column goes at the end of both the list and the tree, so their order stays
            // the same.
            _dataProvider.ListModelColumns.Add(tdVariable);
            AddVariableColumn(tdVariable);

            RaiseChanged();
        }

        private void OnRemoveVarClick(object sender, EventArgs e)
        {
            // Relies on UpdateToolbar enabling this button only when a single formula node is
            // selected.
            ITreeNodeExt2 node = GetSelectedNode();
            _docColumns.RemoveNode(node.ID, false);

            _dataProvider.ListModelColumns.Remove(node.UserData as TypedString);

            RaiseChanged();
        }

        private void OnColumnsNodeDeleting(object sender, ListControlDeletingEventArgs e)
        {
            TypedString tdColumn = e.Node.UserData as TypedString;
            // The tree may delete only formula nodes; deleting an export-column node is cancelled,
            // because those columns are only checked or unchecked.
            e.CancelAction = tdColumn == null || tdColumn.Type != ValueType.Formula;
        }

        private void OnColumnsNodeDeleted(object sender, ListControlEventArgs e)
        {
            TypedString tdColumn = e.Node.UserData as TypedString;

            if (tdColumn != null)
            {
                // Export-column nodes can't reach this point, since their deletion is cancelled in
                // OnColumnsNodeDeleting.
                _dataProvider.ListModelColumns.Remove(tdColumn);
            }

            RaiseChanged();
        }

        private void OnColumnsNodeDoubleClicked(object sender, ListControlEventArgs e)
        {
            // Only a formula node can be edited; any other node throws.
            ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
            if (node == null)
            {
                throw new InvalidOperationException();
            }

            TypedString tdColumn = node.UserData as TypedString;
            if (tdColumn == null || tdColumn.Type != ValueType.Formula)
            {
                throw new InvalidOperationException();
            }

            string moniker;
            // The formula's current caption is the starting text of the prompt.
            if (!_dataProvider.GetCustomValue(tdColumn.Caption, out moniker, true))
            {
                return;
            }

            TypedString newColumn = _dataProvider.GetTypedString(moniker);
            if (newColumn.Type != ValueType.Formula)
            {
                throw new InvalidOperationException();
            }

            // The existing TypedString is changed in place; it is the same object held in
            // ListModelColumns and in node.UserData, so the list needs no edit.
            tdColumn.Value = newColumn.Value;
            tdColumn.Caption = newColumn.Caption;
            node.Text = tdColumn.Caption;

            // The new value is checked again, and the error mark is set or cleared to match it.
            ValdiateVariableColumn(node);

            RaiseChanged();
        }

        private void MoveSelectedNode(int offset)
        {
            // A move needs exactly one selected node; otherwise it does nothing.
            ITreeNodeCollection selection = _docColumns.GetSelection();
            if (selection == null || selection.Count != 1)
            {
                return;
            }

            // column ordering is changed only if being moved node is checked, i.e. is "visible"
            bool structureChanged = _docColumns.RootNode[selection[0].Index + offset].CheckState == CheckboxState.Checked;

            // The neighbour's check state was read before this line, while it still sat at the
            // target index.
            selection[0].Index += offset;

            // Rebuilds the whole list from tree order instead of swapping two entries; for
            // example, moving checked B above checked A yields [B, A]. An empty list has nothing
            // to reorder.
            if (structureChanged && _dataProvider.ListModelColumns.Count > 0)
            {
                ClearAndSetListModelColumns();
                RaiseChanged();
            }

            UpdateToolbar();
        }

        /// <summary>
        /// Rebuilds the list from the checked nodes, top to bottom; an export node gets a new
        /// TypedString, and a formula node adds its own object. A checked node with any other
        /// UserData throws.
        /// </summary>
        private void ClearAndSetListModelColumns()
        {
            _dataProvider.ListModelColumns.Clear();
            foreach (ITreeNode node in _docColumns.RootNode.GetChilds(false))
            {
                if (node.CheckState == CheckboxState.Checked)
                {
                    IOutputColumn outColumn = node.UserData as IOutputColumn;
                    TypedString tdColumn = node.UserData as TypedString;

                    if (outColumn != null)
                    {
                        TypedString newColumn = new TypedString();
                        newColumn.Value = outColumn.UniqueName;
                        newColumn.Caption = outColumn.DisplayName;

                        _dataProvider.ListModelColumns.Add(newColumn);
                    }
                    else if (tdColumn != null)
                    {
                        _dataProvider.ListModelColumns.Add(tdColumn);
                    }
                    else
                    {
                        throw new InvalidOperationException();
                    }
                }
            }
        }

        /// <summary>
        /// Matches only Value entries, comparing unique names case-insensitively; the first match
        /// wins.
        /// </summary>
        private TypedString GetListColumn(IOutputColumn outputColumn)
        {
            if (outputColumn == null)
            {
                return null;
            }

            foreach (TypedString typedString in _dataProvider.ListModelColumns)
            {
                if (typedString.Type == ValueType.Value
                    && string.Compare(typedString.Value, outputColumn.UniqueName, true) == 0)
                {
                    return typedString;
                }
            }

            return null;
        }

        /// <summary>
        /// A formula node holds its list entry directly, and an export node's entry is looked up;
        /// any other UserData throws.
        /// </summary>
        private TypedString GetListColumn(ITreeNode node)
        {
            if (node == null)
            {
                return null;
            }

            TypedString tString = node.UserData as TypedString;
            if (tString != null)
            {
                return tString;
            }

            IOutputColumn outputColumn = node.UserData as IOutputColumn;
            if (outputColumn != null)
            {
                 return GetListColumn(outputColumn);
            }

            throw new InvalidOperationException();
        }

        #region Controls management

        #region ToolBar

        /// <summary>
        /// With a single node selected, Up is enabled unless it is the first node, Down unless it
        /// is the last, and Remove only for a formula node; with no single selection all three stay
        /// disabled.
        /// </summary>
        private void UpdateToolbar()
        {
            bool enableUp = false;
            bool enableDown = false;
            bool enableRemoveVar = false;

            ITreeNodeCollection treeNodeCollection = _docColumns.GetSelection();
            if (treeNodeCollection != null && treeNodeCollection.Count == 1)
            {
                ITreeNode selectedNode = treeNodeCollection[0];

                if (selectedNode.Index > 0)
                {
                    enableUp = true;
                }
                if (selectedNode.Index < _docColumns.RootNode.GetChilds(false).Count - 1)
                {
                    enableDown = true;
                }

                TypedString userDataAsTypedString = selectedNode.UserData as TypedString;
                if (userDataAsTypedString != null)
                {
                    enableRemoveVar = userDataAsTypedString.Type == ValueType.Formula;
                }
            }

            // The formula buttons and their separator are shown only when the provider allows
            // formulas.
            toolStripSeparator1.Visible = bRemoveVar.Visible = bAddVar.Visible = _dataProvider.AllowFormulas;
            if (_dataProvider.AllowFormulas)
            {
                // A hidden remove button keeps its old Enabled state.
                bRemoveVar.Enabled = enableRemoveVar;
            }
            bDown.Enabled = enableDown;
            bUp.Enabled = enableUp;
        }

        #endregion

        /// <summary>
        /// Returns the first selected node, or null when nothing is selected or the node isn't an
        /// ITreeNodeExt2.
        /// </summary>
        private ITreeNodeExt2 GetSelectedNode()
        {
            ITreeNodeCollection selection = _docColumns.GetSelection();
            return selection == null || selection.Count <= 0 ? null : selection[0] as ITreeNodeExt2;
        }

        /// <summary>
        /// Error slot 0 follows the provider's name check, so the mark always reflects the latest
        /// value.
        /// </summary>
        private void ValdiateVariableColumn(ITreeNodeExt2 node)
        {
            TypedString tdColumn = node.UserData as TypedString;
            if (tdColumn == null)
            {
                throw new InvalidOperationException();
            }

            if (!_dataProvider.IsValidVariableUniqueName(tdColumn.Value))
            {
                node.AddError(0, QuaneRa.Designers.Resources.Strings.InvalidColumnDefinition);
            }
            else
            {
                node.RemoveError(0);
            }
        }
        #endregion

        #region Base user control implementation

        /// <summary>
        /// Invalid formula columns are marked on their nodes but never make this control report
        /// errors.
        /// </summary>
        public override bool HasErrors
        {
            get { return false; }
        }

        #endregion
    }
}
