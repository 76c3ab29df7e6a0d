/*
 * A tree-document node that adds typed per-column values, sub-control settings, column-level
 * selection and per-column error markers on top of TreeNodeExt, and routes add, delete, edit,
 * drag-drop and clipboard actions through veto and notification hooks. Columns can be inherited:
 * while a column's InheritFlags bit is set, reads climb to the nearest ancestor that owns the
 * column, and the value setters first copy that ancestor's column into this node's TreeItemExt2
 * and clear the bit. Setters for values, types and sub-control settings throw in external data
 * mode and end by marking the container dirty. Hooks are the item-data interfaces cached by
 * ChangeProvider or SetExtMembers, the document's IEventCallbackExt2 callback and the ListViewTree
 * sender's events, asked in an order fixed per action.
 */
namespace QuaneRaControls {
    using QuaneRaControls.Common;
    using QuaneRaControls.Data;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Represent single tree node in tree-document
    /// </summary>
    internal class TreeNodeExt2 : TreeNodeExt, ITreeNodeExt2 {

        /// <summary>
        /// The tree document this node belongs to. Column IDs, column count, data mode, sorting and
        /// event callbacks are all read from it, and drag-drop compares it to tell nodes of this
        /// document from foreign ones.
        /// </summary>
        private readonly ListDocTree _document;

        /// <summary>
        /// Item data seen as ITreeItemSubControlData, or null. In external data mode GetControlData
        /// returns it, with its ColumnID set, in place of the document's shared SubControls object.
        /// </summary>
        private ITreeItemSubControlData _controlData;

        /// <summary>
        /// Item data seen as ITreeItemUIData, or null. The font, colour and background getters fall
        /// back to defaults while it is null, and the node style adapter is built from it.
        /// </summary>
        private ITreeItemUIData _uidata;

        /// <summary>
        /// Item-level edit hooks, or null. When present they are asked before the document callback
        /// in most actions, and in CanEditColumn, FireNodeEdited and the drop notifications they
        /// replace the document callback entirely.
        /// </summary>
        private ITreeItemEditEvents _itemEditEvents;

        /// <summary>
        /// Item-level copy, cut and paste hooks, or null; consulted by GetNodeData, PasteData and
        /// the cut path of CanDelete.
        /// </summary>
        private ITreeItemCopyPasteEvents _itemCopyEvents;

        /// <summary>
        /// Column IDs selected within this node. The list is emptied whenever the node is
        /// deselected, so a non-empty list only ever goes with a selected node.
        /// </summary>
        private readonly ColumnIdList _selectedColumns;

        /// <summary>
        /// Column IDs that IsEnabled reports as disabled for this node, on top of whatever the base
        /// class disables; callers change it through DisabledColumns.
        /// </summary>
        private readonly ColumnIdList _disabledColumns;

        /// <summary>
        /// Error or info entries keyed by column ID, kept in ascending ID order. It stays null
        /// while there are no entries, and HasErrors relies on that: RemoveError and RemoveErrors
        /// set it back to null once it empties.
        /// </summary>
        private SortedList<int, ErrorDescription> _errors;

        // ***************************** public methods - TreeNode *****************************

        public TreeNodeExt2(ListDocTree document, TreeNodeExt2 parent) 
            : base(document, parent) {
            // No item data is attached yet, so the cached interface fields start null until
            // ChangeProvider or SetExtMembers fills them from the item.
            _document = document;
            _uidata = null;
            _controlData = null;
            _itemEditEvents = null;
            _selectedColumns = new ColumnIdList();
            _disabledColumns = new ColumnIdList();
            _errors = null;
        }

        /// <summary>
        /// Builds a node without a parent; its state starts the same way as in the constructor that
        /// takes a parent.
        /// </summary>
        internal TreeNodeExt2(ListDocTree document)
            : base(document) {
            _document = document;
            _uidata = null;
            _controlData = null;
            _itemEditEvents = null;
            _selectedColumns = new ColumnIdList();
            _disabledColumns = new ColumnIdList();
            _errors = null;
        }

        public override bool Selected {
            get {
                return base.Selected;
            }
            set {
                // Deselecting drops all column selections before the base flag changes, which
                // keeps the column list empty for any unselected node. Selecting leaves the list
                // as it is, so SelectNode adds the columns afterwards.
                if (!value) {
                    _selectedColumns.Clear();
                }
                base.Selected = value;
            }
        }

        /// <summary>
        /// After the base refresh, a node whose select bit is set also asks the document to update
        /// all of its views.
        /// </summary>
        public override void Refresh() {
            base.Refresh();
            if (GetFlag(NodeStateBits.bitSelect)) {
                _document.UpdateAllViews();
            }
        }

        // ***************************** public methods - TreeNodeExt - get *****************************

        public new ITreeNodeExt2 Parent {
            // Hides the base Parent to return the extended interface; the cast expects every
            // parent reached here to be an ITreeNodeExt2.
            get {
                return (ITreeNodeExt2)base.Parent;
            }
        }

        /// <summary>
        /// Reads fall back to Regular without UI data. The setter throws in external mode and only
        /// takes effect when the UI data is a TreeItemExt2; any other UI data leaves the value
        /// unapplied and nothing marked dirty.
        /// </summary>
        public FontStyle ItemFontStyle {
            get {
                return (_uidata != null) ? _uidata.ItemFontStyle : FontStyle.Regular;
            }
            set {
                if (_document.DataMode == DocDataMode.External) {
                    throw new InvalidOperationException();
                }
                TreeItemExt2 item = _uidata as TreeItemExt2;
                if (item != null) {
                    item.SetFont(value);
                    this.Container.Dirty = true;
                }
            }
        }

        /// <summary>
        /// Color.Empty is returned when there is no UI data. This setter, like those of
        /// SelectedItemColor and BackgroundStyle, casts the UI data to TreeItemExt2 directly, so in
        /// internal mode that data must be a TreeItemExt2 or the cast throws.
        /// </summary>
        public Color ItemColor {
            get {
                return (_uidata != null) ? _uidata.ItemFontColor : Color.Empty;
            }
            set {
                if (_document.DataMode == DocDataMode.External) {
                    throw new InvalidOperationException();
                }
                ((TreeItemExt2)_uidata).SetFontColor(value);
                this.Container.Dirty = true;
            }
        }

        /// <summary>
        /// Without UI data the system highlight-text colour is returned.
        /// </summary>
        public Color SelectedItemColor {
            get {
                return (_uidata != null) ? _uidata.SelectedItemFontColor : SystemColors.HighlightText;
            }
            set {
                if (_document.DataMode == DocDataMode.External) {
                    throw new InvalidOperationException();
                }
                ((TreeItemExt2)_uidata).SetSelectionFontColor(value);
                this.Container.Dirty = true;
            }
        }

        /// <summary>
        /// Returns null when there is no UI data.
        /// </summary>
        public Brush BackgroundStyle {
            get {
                return (_uidata != null) ? _uidata.BackgroundStyle : null;
            }
            set {
                if (_document.DataMode == DocDataMode.External) {
                    throw new InvalidOperationException();
                }
                ((TreeItemExt2)_uidata).SetBackground(value);
                this.Container.Dirty = true;
            }
        }

        /// <summary>
        /// Returns the list held by the selected-column set; selection changes go through
        /// SelectNode, DeselectColumn and the Selected setter.
        /// </summary>
        public override IList<int> SelectedColumns {
            get {
                return _selectedColumns.List;
            }
        }

        public IList<int> DisabledColumns {
            get {
                return _disabledColumns.List;
            }
        }

        /// <summary>
        /// Writes one column's text on this node. Column 0 is the node name; any other ID must be
        /// one of the document's column IDs or GetColumnData throws ArgumentOutOfRangeException.
        /// </summary>
        public override void SetColumnText(int columnId, string text) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException("Not allowed in External document data-mode");
            }

            // The name is stored on the item itself rather than in a column cell, so no
            // inheritance handling is needed.
            if (columnId == 0) {
                ((TreeItem)this.ItemData).Name = text;
            }
            else {
                // GetColumnData finds the ancestor that currently owns the column. If this node
                // inherits it, that column is copied in with InheritColumn before the bit is
                // cleared, so later reads stop climbing and see this node's data.
                int index;
                ColumnType type;
                TreeItemExt2 columnData = (TreeItemExt2)this.ColumnData;
                TreeItemExt2 columnDataParent = (TreeItemExt2)this.GetColumnData(columnId, out index, out type);
                if (this.InheritFlags[index]) {
                    columnData.InheritColumn(columnId, columnDataParent);
                }
                this.InheritFlags.Set(index, false);
                // Null or empty text takes the plain SetColumnText path and stores an empty
                // string; any other text goes through UpdateColumnText with the flags true and
                // false.
                if (string.IsNullOrEmpty(text)) {
                    columnData.SetColumnText(columnId, string.Empty);
                }
                else {
                    columnData.UpdateColumnText(columnId, text, true, false);
                }
            }

            // Only a change to the sort column forces a re-sort: the parent re-sorts its children
            // and the container's order is marked dirty. Column 0 counts too, so renaming a node
            // re-sorts when the name column is the sort column.
            if (_document.SortColumnID == columnId && _document.SortingOrder != SortOrder.None) {
                ((Node)this.Parent).SortChildNodes(false, true);
                this.Container.DirtyOrder = true;
            }

            this.Container.Dirty = true;
        }

        /// <summary>
        /// Writes every column at once; texts needs exactly one entry per document column, in
        /// ColumnIDs order, or InvalidOperationException is thrown before anything changes.
        /// </summary>
        public override void SetColumnsText(string[] texts) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException("Method is not valid in DocDataMode.External");
            }
            if (texts.GetLength(0) != _document.ColumnCount) {
                throw new InvalidOperationException(string.Format("Expected array length {0}, got: {1}", _document.ColumnCount, texts.Length));
            }

            // i is the position in ColumnIDs, which is both the index into texts and the bit in
            // InheritFlags for that column.
            int i = 0;
            TreeItemExt2 columnData = (TreeItemExt2)this.ColumnData;
            foreach (int id in _document.ColumnIDs) {
                // Inherited columns are copied in from their owning ancestor before being
                // overwritten; the bits themselves are all cleared together after the loop.
                if (this.InheritFlags[i]) {
                    int index;
                    ColumnType type;
                    TreeItemExt2 columnDataParent = this.GetColumnData(id, out index, out type) as TreeItemExt2;
                    columnData.InheritColumn(id, columnDataParent);
                }
                // A null or empty entry is handed to SetColumnText as it is; any other entry goes
                // through UpdateColumnText.
                if (texts[i] == null || texts[i].Length == 0) {
                    columnData.SetColumnText(id, texts[i]);
                }
                else {
                    columnData.UpdateColumnText(id, texts[i], true);
                }
                ++i;
            }
            this.InheritFlags.SetAll(false);

            // Unlike SetColumnText, any active sorting re-sorts the siblings here, because every
            // column, the sort column included, may have changed.
            if (_document.SortingOrder != SortOrder.None) {
                ((Node)this.Parent).SortChildNodes(false, true);
                this.Container.DirtyOrder = true;
            }

            this.Container.Dirty = true;
        }

        /// <summary>
        /// Column 0, the name, always reports EditBox. Other columns report the type stored on
        /// whichever ancestor owns them after the climb in GetColumnData; unknown IDs throw
        /// ArgumentOutOfRangeException there.
        /// </summary>
        public ColumnType GetColumnType(int colId) {
            if(colId == 0) {
                return ColumnType.EditBox;
            }
            int index;
            ColumnType type;
            this.GetColumnData(colId, out index, out type);
            return type;
        }

        /// <summary>
        /// Needs internal mode and sub-controls enabled. The inherit bit is cleared and the type
        /// written to this node's own data; unlike the value setters, no InheritColumn copy from
        /// the ancestor is made first.
        /// </summary>
        public void SetColumnType(int colId, ColumnType type) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException("Not allowed in External document data-mode");
            }
            if (!_document.AllowSubControls) {
                throw new InvalidOperationException("Sub-controls aren't allowed");
            }

            this.InheritFlags.Set(_document.ColumnIDs.IndexOf(colId), false);
            ((TreeItemExt2)this.ColumnData).SetColumnType(colId, type);

            this.Container.Dirty = true;
        }

        /// <summary>
        /// Returns one type per column in ColumnIDs order. When this node has no column data, the
        /// document's shared SubControls object is pointed at this node's ID before the per-column
        /// lookups.
        /// </summary>
        public ColumnType[] GetColumnsType() {
            ColumnType[] types = new ColumnType[_document.ColumnCount];
            if(ColumnData == null) {
                _document.SubControls.NodeID = this.ID;
            }
            int i = 0;
            foreach (int id in _document.ColumnIDs) {
                int index;
                ColumnType type;
                this.GetColumnData(id, out index, out type);
                types[i] = type;
                ++i;
            }
            return types;
        }

        /// <summary>
        /// types needs one entry per column in ColumnIDs order. All inherit bits are cleared first,
        /// so after this call the node owns every column and no read climbs to an ancestor.
        /// </summary>
        public void SetColumnsType(ColumnType[] types) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException("Not allowed in External document data-mode");
            }
            if (types.GetLength(0) != _document.ColumnCount) {
                throw new InvalidOperationException("Columns count doesn't match");
            }
            if (!_document.AllowSubControls) {
                throw new InvalidOperationException("Sub-controls aren't allowed");
            }

            this.InheritFlags.SetAll(false);
            TreeItemExt2 columnData = (TreeItemExt2)this.ColumnData;
            int i = 0;
            foreach (int id in _document.ColumnIDs) {
                columnData.SetColumnType(id, types[i++]);
            }
            this.Container.Dirty = true;
        }

        /// <summary>
        /// An inherited column is read from its owning ancestor. The stored selection is an int
        /// with 1 meaning checked, so 0 or any other value reads as unchecked; non-checkbox columns
        /// throw InvalidOperationException.
        /// </summary>
        public bool IsCheckBoxChecked(int colId) {
            int index;
            ColumnType type;
            ITreeItemColumnDataExt columnData = this.GetColumnData(colId, out index, out type);
            if (type != ColumnType.CheckBox) {
                throw new InvalidOperationException();
            }
            return (int)columnData.GetSelection(colId) == 1;
        }

        /// <summary>
        /// Follows the pattern every value setter below shares: find the owning data, check the
        /// column type, copy an inherited column in and clear its bit, then store the value on this
        /// node and mark the container dirty. Checked is stored as 1 and unchecked as 0, matching
        /// IsCheckBoxChecked.
        /// </summary>
        public void SetCheckBoxCheck(int colId, bool check) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException("Not allowed in External document data-mode");
            }
            int index;
            ColumnType type;
            ITreeItemColumnDataExt columnData = this.GetColumnData(colId, out index, out type);
            if (type != ColumnType.CheckBox) {
                throw new InvalidOperationException();
            }
            TreeItemExt2 itemData = (TreeItemExt2)this.ColumnData;
            if (this.InheritFlags[index]) {
                itemData.InheritColumn(colId, columnData as TreeItemExt2);
            }
            this.InheritFlags.Set(index, false);
            itemData.SetControlValue(colId, check ? 1 : 0);
            this.Container.Dirty = true;
        }

        /// <summary>
        /// Accepts the four combo kinds but not ColorSelector, whose selection is a Color and is
        /// read with GetColorComboSelection. The result is the stored item index; -1 means no
        /// selection, as SetComboItems sets it.
        /// </summary>
        public int GetComboSelection(int colId) {
            int index;
            ColumnType type;
            ITreeItemColumnDataExt columnData = this.GetColumnData(colId, out index, out type);
            if (type != ColumnType.ComboBox && type != ColumnType.ExtendedComboBox && type != ColumnType.ComboBoxWithButton && type != ColumnType.ExtendedComboBoxWithButton) {
                throw new InvalidOperationException();
            }

            return (int)columnData.GetSelection(colId);
        }

        /// <summary>
        /// Maps the stored index to the item itself. A negative index returns null without touching
        /// the sub-control data; otherwise the item at that position is returned, so index 2 of [a,
        /// b, c] gives c.
        /// </summary>
        public object GetComboSelectedItem(int colId) {
            int index;
            ColumnType type;
            ITreeItemColumnDataExt columnData = this.GetColumnData(colId, out index, out type);
            if (type != ColumnType.ComboBox && type != ColumnType.ExtendedComboBox && type != ColumnType.ComboBoxWithButton && type != ColumnType.ExtendedComboBoxWithButton) {
                throw new InvalidOperationException();
            }

            int selection = (int)columnData.GetSelection(colId);
            if (selection < 0) {
                return null;
            }

            ISubControlData controlData = this.GetControlData(colId, false);
            return controlData[selection];
        }

        /// <summary>
        /// Unlike the combo getters this also accepts ColorSelector columns. The index is stored as
        /// given, and -1 leaves the column with no selection.
        /// </summary>
        public void SetComboSelection(int colId, int selection) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException("Not allowed in External document data-mode");
            }
            int index;
            ColumnType type;
            ITreeItemColumnDataExt columnData = this.GetColumnData(colId, out index, out type);
            if (type != ColumnType.ComboBox && type != ColumnType.ColorSelector && type != ColumnType.ExtendedComboBox && type != ColumnType.ComboBoxWithButton && type != ColumnType.ExtendedComboBoxWithButton) {
                throw new InvalidOperationException(string.Format("Column id:{0} doesn't support combo selection", colId));
            }
            TreeItemExt2 itemData = (TreeItemExt2)this.ColumnData;
            if (this.InheritFlags[index]) {
                itemData.InheritColumn(colId, columnData as TreeItemExt2);
            }
            this.InheritFlags.Set(index, false);
            itemData.SetControlValue(colId, selection);
            this.Container.Dirty = true;
        }

        public void SetComboSelectedItem(int colId, object selection) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException();
            }
            int index;
            ColumnType type;
            ITreeItemColumnDataExt columnData = this.GetColumnData(colId, out index, out type);
            if (type != ColumnType.ComboBox && type != ColumnType.ColorSelector && type != ColumnType.ExtendedComboBox && type != ColumnType.ComboBoxWithButton && type != ColumnType.ExtendedComboBoxWithButton) {
                throw new InvalidOperationException();
            }
            TreeItemExt2 itemData = (TreeItemExt2)this.ColumnData;
            if (this.InheritFlags[index]) {
                itemData.InheritColumn(colId, columnData as TreeItemExt2);
            }
            this.InheritFlags.Set(index, false);

            ISubControlData controlData = this.GetControlData(colId, false);
            ArrayList items = controlData.GetItems();
            // Finds the position by counting the items before the first one equal to selection:
            // for [a, b, c] and b, TakeWhile yields only a and the count is 1. When nothing
            // matches the count equals items.Count and ArgumentException is thrown.
            index = items.Cast<object>().TakeWhile(item => !item.Equals(selection)).Count();
            if (index >= items.Count) {
                throw new ArgumentException("Specified item does not exist in the combobox item list.");
            }

            itemData.SetControlValue(colId, index);
            this.Container.Dirty = true;
        }

        /// <summary>
        /// A ColorSelector column stores the chosen Color itself rather than an index, so the
        /// selection is unboxed as Color.
        /// </summary>
        public Color GetColorComboSelection(int colId) {
            int index;
            ColumnType type;
            ITreeItemColumnDataExt columnData = this.GetColumnData(colId, out index, out type);
            if (type != ColumnType.ColorSelector) {
                throw new InvalidOperationException();
            }
            return (Color)columnData.GetSelection(colId);
        }

        /// <summary>
        /// Same setter pattern as SetCheckBoxCheck, storing the Color itself as the control value.
        /// </summary>
        public void SetColorComboSelection(int colId, Color selection) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException();
            }
            int index;
            ColumnType type;
            ITreeItemColumnDataExt columnData = this.GetColumnData(colId, out index, out type);
            if (type != ColumnType.ColorSelector) {
                throw new InvalidOperationException();
            }
            TreeItemExt2 itemData = (TreeItemExt2)this.ColumnData;
            if (this.InheritFlags[index]) {
                itemData.InheritColumn(colId, columnData as TreeItemExt2);
            }
            this.InheritFlags.Set(index, false);
            itemData.SetControlValue(colId, selection);
            this.Container.Dirty = true;
        }

        /// <summary>
        /// NumericUpDown columns store their value as a decimal, read here from the owning ancestor
        /// for an inherited column.
        /// </summary>
        public decimal GetNumericSelection(int colId) {
            int index;
            ColumnType type;
            ITreeItemColumnDataExt columnData = this.GetColumnData(colId, out index, out type);
            if (type != ColumnType.NumericUpDown) {
                throw new InvalidOperationException();
            }
            return (decimal)columnData.GetSelection(colId);
        }

        /// <summary>
        /// Same setter pattern as SetCheckBoxCheck, storing the decimal as the control value on
        /// this node.
        /// </summary>
        public void SetNumericSelection(int colId, decimal selection) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException();
            }
            int index;
            ColumnType type;
            ITreeItemColumnDataExt columnData = this.GetColumnData(colId, out index, out type);
            if (type != ColumnType.NumericUpDown) {
                throw new InvalidOperationException();
            }
            TreeItemExt2 itemData = (TreeItemExt2)this.ColumnData;
            if (this.InheritFlags[index]) {
                itemData.InheritColumn(colId, columnData as TreeItemExt2);
            }
            this.InheritFlags.Set(index, false);
            itemData.SetControlValue(colId, selection);
            this.Container.Dirty = true;
        }

        /// <summary>
        /// DateTimeSelector columns store a DateTime, read here from the owning ancestor for an
        /// inherited column.
        /// </summary>
        public DateTime GetDateTimeSelection(int colId) {
            int index;
            ColumnType type;
            ITreeItemColumnDataExt columnData = this.GetColumnData(colId, out index, out type);
            if (type != ColumnType.DateTimeSelector) {
                throw new InvalidOperationException();
            }
            return (DateTime)columnData.GetSelection(colId);
        }

        /// <summary>
        /// Same setter pattern as SetCheckBoxCheck, storing the DateTime as the control value on
        /// this node.
        /// </summary>
        public void SetDateTimeSelection(int colId, DateTime selection) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException();
            }
            int index;
            ColumnType type;
            ITreeItemColumnDataExt columnData = this.GetColumnData(colId, out index, out type);
            if (type != ColumnType.DateTimeSelector) {
                throw new InvalidOperationException();
            }
            TreeItemExt2 itemData = (TreeItemExt2)this.ColumnData;
            if (this.InheritFlags[index]) {
                itemData.InheritColumn(colId, columnData as TreeItemExt2);
            }
            this.InheritFlags.Set(index, false);
            itemData.SetControlValue(colId, selection);
            this.Container.Dirty = true;
        }

        /// <summary>
        /// Copies the control's items into a new object array, so changing the returned array
        /// leaves the control's list untouched. GetControlData is called with false, so an
        /// inherited column is read from its owner without being detached.
        /// </summary>
        public System.Array GetComboItems(int colId) {
            ISubControlData controlData = this.GetControlData(colId, false);
            ArrayList items = controlData.GetItems();
            object[] ret = new object[items.Count];
            items.CopyTo(ret);
            return ret;
        }

        /// <summary>
        /// A null collection throws ArgumentOutOfRangeException. Passing true to GetControlData
        /// detaches an inherited column first, so the new list is set on this node's own
        /// sub-control data.
        /// </summary>
        public void SetComboItems(int colId, ICollection items) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException();
            }
            if (items == null) {
                throw new ArgumentOutOfRangeException();
            }

            ISubControlData controlData = this.GetControlData(colId, true);
            controlData.SetItems(items);
            TreeItemExt2 itemData = (TreeItemExt2)this.ColumnData;
            // After the items change, the text is blanked and the selection reset to -1, which
            // leaves no index from the old list pointing into the new one; the column must be a
            // type SetComboSelection accepts or that call throws. The resulting text is then run
            // through UpdateColumnText again.
            SetColumnText(colId, string.Empty);
            SetComboSelection(colId, -1);
            string text = itemData[colId];
            itemData.UpdateColumnText(colId, text, false);
            this.Container.Dirty = true;
        }

        /// <summary>
        /// Reads the extended combo settings from the owning sub-control data without detaching an
        /// inherited column.
        /// </summary>
        public void GetComboBoxExtControlData(int colId, out IListBaseDocument document, out bool allowRename, out bool allowAdd) {
            ISubControlData controlData = this.GetControlData(colId, false);
            document = controlData.ComboBoxDocument;
            allowRename = controlData.ComboBoxAllowRename;
            allowAdd = controlData.ComboBoxAllowAdd;
        }

        /// <summary>
        /// A null document throws ArgumentNullException. After the settings change, the stored
        /// column text is run through UpdateColumnText again with the new settings in place.
        /// </summary>
        public void SetComboBoxExtControlData(int colId, IListBaseDocument document, bool allowRename, bool allowAdd) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException();
            }
            if (document == null) {
                throw new ArgumentNullException();
            }
            ISubControlData controlData = this.GetControlData(colId, true);
            controlData.ComboBoxDocument = document;
            controlData.ComboBoxAllowRename = allowRename;
            controlData.ComboBoxAllowAdd = allowAdd;
            TreeItemExt2 itemData = (TreeItemExt2)this.ColumnData;
            itemData.UpdateColumnText(colId, itemData[colId], false);
            this.Container.Dirty = true;
        }

        /// <summary>
        /// With neither colour set requested the method returns before touching anything.
        /// </summary>
        public void GenerateColorPickerItems(int colId, bool sysColors, bool webColors) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException();
            }
            if (!sysColors && !webColors) {
                return;
            }

            // Walks every KnownColor value: system colours are kept only when their alpha is above
            // zero, and the web set is every known colour that is not a system colour. Asking for
            // both gives the union, in KnownColor enumeration order.
            Array colors = Enum.GetValues(typeof(KnownColor));
            ArrayList items = new ArrayList(0);
            Color color;
            foreach (KnownColor kc in colors) {
                color = Color.FromKnownColor(kc);
                if (sysColors && color.IsSystemColor && color.A > 0) {
                    items.Add(color);
                }
                else if (webColors && color.IsKnownColor && !color.IsSystemColor) {
                    items.Add(color);
                }
            }
            // The generated list replaces the items on this node's own sub-control data, after any
            // inherited column is detached.
            ISubControlData controlData = this.GetControlData(colId, true);
            controlData.SetItems(items);
            TreeItemExt2 itemData = (TreeItemExt2)this.ColumnData;
            itemData.UpdateColumnText(colId, itemData[colId], false);
        }

        /// <summary>
        /// Reads minimum, maximum and step from the owning sub-control data without detaching an
        /// inherited column.
        /// </summary>
        public void GetNumericControlData(int colId, out decimal minimum, out decimal maximum, out decimal step) {
            ISubControlData controlData = this.GetControlData(colId, false);
            minimum = controlData.NumericMinimum;
            maximum = controlData.NumericMaximum;
            step = controlData.NumericStep;
        }

        /// <summary>
        /// minimum may equal maximum; only minimum greater than maximum throws
        /// ArgumentOutOfRangeException. The step is stored as given, and the column text is run
        /// through UpdateColumnText again afterwards.
        /// </summary>
        public void SetNumericControlData(int colId, decimal minimum, decimal maximum, decimal step) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException();
            }
            if (minimum > maximum) {
                throw new ArgumentOutOfRangeException();
            }
            ISubControlData controlData = this.GetControlData(colId, true);
            controlData.NumericMinimum = minimum;
            controlData.NumericMaximum = maximum;
            controlData.NumericStep = step;
            TreeItemExt2 itemData = (TreeItemExt2)this.ColumnData;
            itemData.UpdateColumnText(colId, itemData[colId], false);
            this.Container.Dirty = true;
        }

        /// <summary>
        /// Reads the date range and picker format from the owning sub-control data without
        /// detaching an inherited column.
        /// </summary>
        public void GetDateTimeControlData(int colId,
            out DateTime start,
            out DateTime end,
            out DateTimePickerFormat format) {
            ISubControlData controlData = this.GetControlData(colId, false);
            start = controlData.DateTimeStart;
            end = controlData.DateTimeEnd;
            format = controlData.DateTimeFormat;
        }

        /// <summary>
        /// start may equal end; only start later than end throws ArgumentOutOfRangeException. The
        /// settings go to this node's own sub-control data and the column text is run through
        /// UpdateColumnText again.
        /// </summary>
        public void SetDateTimeControlData(int colId,
            DateTime start,
            DateTime end,
            DateTimePickerFormat format) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException();
            }
            if (start > end) {
                throw new ArgumentOutOfRangeException();
            }
            ISubControlData controlData = this.GetControlData(colId, true);
            controlData.DateTimeStart = start;
            controlData.DateTimeEnd = end;
            controlData.DateTimeFormat = format;
            TreeItemExt2 itemData = (TreeItemExt2)this.ColumnData;
            itemData.UpdateColumnText(colId, itemData[colId], false);
            this.Container.Dirty = true;
        }

        /// <summary>
        /// Returns the custom control and its show-always flag from the owning sub-control data.
        /// </summary>
        public void GetCustomSubControl(int colId, out Control subControl, out bool showAlways) {
            ISubControlData controlData = this.GetControlData(colId, false);
            showAlways = controlData.CustomControlShowAlways;
            subControl = controlData.CustomControl;
        }

        /// <summary>
        /// A null control throws ArgumentNullException; the control is stored on this node's own
        /// sub-control data after any inherited column is detached.
        /// </summary>
        public void SetCustomSubControl(int colId, Control subControl, bool showAlways) {
            if (_document.DataMode == DocDataMode.External) {
                throw new InvalidOperationException();
            }
            if (subControl == null) {
                throw new ArgumentNullException();
            }
            ISubControlData controlData = this.GetControlData(colId, true);
            controlData.CustomControl = subControl;
            controlData.CustomControlShowAlways = showAlways;
            this.Container.Dirty = true;
        }

        /// <summary>
        /// True exactly when at least one entry exists, because the list is set back to null
        /// whenever it empties.
        /// </summary>
        public bool HasErrors {
            get {
                return _errors != null;
            }
        }

        /// <summary>
        /// An error is an info entry without an icon.
        /// </summary>
        public void AddError(int columnID, string errorText) {
            AddInfo(columnID, errorText, null);
        }

        /// <summary>
        /// Null or empty text throws ArgumentNullException, and the column must be 0 or one of the
        /// document's column IDs. One entry is kept per column: a second call for the same column
        /// replaces text and icon in place, and only a newly added entry marks the container dirty.
        /// </summary>
        public void AddInfo(int columnID, string infoText, Icon icon) {
            if(string.IsNullOrEmpty(infoText)) {
                throw new ArgumentNullException("infoText", "Error text cannot be empty.");
            }
            if(!_document.ColumnIDs.Contains(columnID) && columnID != 0) {
                throw new ArgumentOutOfRangeException("columnID", "Column id is not valid.");
            }
            if(_errors == null) {
                _errors = new SortedList<int, ErrorDescription>();
            }
            ErrorDescription error;
            if(_errors.TryGetValue(columnID, out error)) {
                error.Text = infoText;
                error.Icon = icon;
            }
            else {
                _errors.Add(columnID, new ErrorDescription(columnID, infoText, icon));
                this.Container.Dirty = true;
            }
        }

        /// <summary>
        /// Does nothing for a column without an entry. Removing the last entry sets the list back
        /// to null so HasErrors turns false.
        /// </summary>
        public void RemoveError(int columnID) {
            if(_errors != null && _errors.Remove(columnID)) {
                if(_errors.Count == 0) {
                    _errors = null;
                }
                this.Container.Dirty = true;
            }
        }

        /// <summary>
        /// Info and error entries live in the same list, so removing either is the same operation.
        /// </summary>
        public void RemoveInfo(int columnID) {
            RemoveError(columnID);
        }

        /// <summary>
        /// Clears every entry; the container is marked dirty only when a list existed.
        /// </summary>
        public void RemoveErrors() {
            if(_errors != null) {
                _errors.Clear();
                _errors = null;
                this.Container.Dirty = true;
            }
        }

        /// <summary>
        /// Yields entries in ascending column order, or an empty sequence when there are none, so
        /// callers never get null.
        /// </summary>
        internal IEnumerable<ErrorDescription> Errors {
            get {
                if(_errors == null) {
                    IEnumerable<ErrorDescription> empty = new EmptyEnumerable<ErrorDescription>();
                    return empty;
                }
                return _errors.Values;
            }
        }

        // ***************************** public methods - TreeNodeExt.AddChild *****************************

        public ITreeNodeExt2 AddChild(string name,
            string[] columnsText,
            ColumnType[] columnsType) {
            // Both arrays need one entry per column. Types are set before texts because SetTexts
            // chooses how to parse each text from the column's type; a ComboBox column, for
            // example, turns "2" into selection index 2.
            if (columnsType.Length != _document.ColumnCount ||
                columnsText.Length != _document.ColumnCount) {
                throw new ArgumentOutOfRangeException();
            }
            TreeNodeExt2 newTreeNode = (TreeNodeExt2)this.AddChild(name);
            newTreeNode.SetColumnsType(columnsType);
            newTreeNode.SetTexts(columnsText);
            return newTreeNode;
        }

        public ITreeNodeExt2 AddChild(string name,
            string[] columnsText,
            int[] subControlIDs) {
            // Builds columns from the document's shared controls: -1 makes a plain Text column,
            // and any other value picks the shared entry whose type and settings are attached to
            // the column. SharedControls must exist, and an entry that is not SubControlData
            // throws ArgumentOutOfRangeException.
            if (subControlIDs.Length != _document.ColumnCount) {
                throw new ArgumentOutOfRangeException();
            }
            if (_document.SharedControls == null) {
                throw new InvalidOperationException();
            }
            TreeNodeExt2 newTreeNode = (TreeNodeExt2)this.AddChild(name);
            TreeItemExt2 columnData = (TreeItemExt2)newTreeNode.ColumnData;
            int i = 0;
            SubControlData subControl;
            // Types and sub-controls are set directly on the new node's data, and texts are parsed
            // against them afterwards.
            foreach (int id in _document.ColumnIDs) {
                if (subControlIDs[i] == -1) {
                    columnData.SetColumnType(id, ColumnType.Text);
                }
                else {
                    subControl = _document.SharedControls[subControlIDs[i]] as SubControlData;
                    if (subControl == null) {
                        throw new ArgumentOutOfRangeException();
                    }
                    columnData.SetColumnType(id, subControl.Type);
                    columnData.SetSubControl(id, subControl);
                }
                ++i;
            }

            newTreeNode.SetTexts(columnsText);
            return newTreeNode;
        }

        // ***************************** public methods - TreeNodeExt.AddChild for cloning *****************************

        public ITreeNodeExt2 AddChild(string name,
            string[] columnsText,
            ColumnType[] columnsType,
            bool[] inheritation) {
            // Recreates a node with a given inheritance layout. SetColumnsType clears every
            // inherit bit, so the bits from inheritation are restored after it; inheritation needs
            // at least ColumnCount entries.
            if (columnsType.Length != _document.ColumnCount) {
                throw new ArgumentOutOfRangeException();
            }
            TreeNodeExt2 newTreeNode = (TreeNodeExt2)this.AddChild(name);
            newTreeNode.SetColumnsType(columnsType);
            for (int i = 0; i < _document.ColumnCount; ++i) {
                newTreeNode.InheritFlags[i] = inheritation[i];
                // Inherited columns still get a column slot in this node's data through AddColumn.
                if (inheritation[i]) {
                    ((TreeItemExt)newTreeNode.ColumnData).AddColumn((int)_document.ColumnIDs[i]);
                }
            }
            newTreeNode.SetTexts(columnsText);
            return newTreeNode;
        }

        // ***************************** public methods - TreeItem.AddChild *****************************

        public new ITreeNodeExt2 AddChild(string name,
            string[] columnsText,
            ColumnType[] columnsType,
            bool isParent,
            int level) {
            // The TreeItem-style overloads let the base create the node with its parent flag,
            // level, tooltip, user data or icons, then apply types and texts in the same order as
            // the overloads above.
            if (columnsType.Length != _document.ColumnCount) {
                throw new ArgumentOutOfRangeException();
            }
            TreeNodeExt2 newTreeNode = (TreeNodeExt2)base.AddChild(name, isParent, level);
            newTreeNode.SetColumnsType(columnsType);
            newTreeNode.SetTexts(columnsText);
            return newTreeNode;
        }

        public new ITreeNodeExt2 AddChild(string name,
            string[] columnsText,
            ColumnType[] columnsType,
            bool isParent,
            int level,
            object userData) {
            if (columnsType.Length != _document.ColumnCount) {
                throw new ArgumentOutOfRangeException();
            }
            TreeNodeExt2 newTreeNode = (TreeNodeExt2)base.AddChild(name, isParent, level, userData);
            newTreeNode.SetColumnsType(columnsType);
            newTreeNode.SetTexts(columnsText);
            return newTreeNode;
        }

        public new ITreeNodeExt2 AddChild(string name,
            string[] columnsText,
            ColumnType[] columnsType,
            string tooltipText,
            bool isParent,
            int level) {
            if (columnsType.Length != _document.ColumnCount) {
                throw new ArgumentOutOfRangeException();
            }
            TreeNodeExt2 newTreeNode = (TreeNodeExt2)base.AddChild(name, tooltipText, isParent, level);
            newTreeNode.SetColumnsType(columnsType);
            newTreeNode.SetTexts(columnsText);
            return newTreeNode;
        }

        // ***************************** public methods - TreeItem.AddChild with icons *****************************

        public new ITreeNodeExt2 AddChild(string name,
            string[] columnsText,
            ColumnType[] columnsType,
            int[] icons,
            bool iconCheckBox) {
            if (columnsType.Length != _document.ColumnCount) {
                throw new ArgumentOutOfRangeException();
            }
            TreeNodeExt2 newTreeNode = (TreeNodeExt2)base.AddChild(name, icons, iconCheckBox);
            newTreeNode.SetColumnsType(columnsType);
            newTreeNode.SetTexts(columnsText);
            return newTreeNode;
        }

        public new ITreeNodeExt2 AddChild(string name,
            string[] columnsText,
            ColumnType[] columnsType,
            int[] icons,
            bool iconCheckBox,
            bool isParent,
            int level) {
            if (columnsType.Length != _document.ColumnCount) {
                throw new ArgumentOutOfRangeException();
            }
            TreeNodeExt2 newTreeNode = (TreeNodeExt2)base.AddChild(name, icons, iconCheckBox, isParent, level);
            newTreeNode.SetColumnsType(columnsType);
            newTreeNode.SetTexts(columnsText);
            return newTreeNode;
        }

        // ***************************** private methods *****************************

        protected ITreeItemColumnDataExt GetColumnData(int id, out int index, out ColumnType type) {
            // Resolves inheritance for one column. The column's position in ColumnIDs selects the
            // InheritFlags bit, and the loop climbs while that bit is set, stopping at the nearest
            // ancestor that owns the column. With IDs [3, 7, 9], column 7 uses bit 1; if this node
            // and its parent have bit 1 set and the grandparent does not, the grandparent's data
            // and type are returned.
            index = _document.ColumnIDs.IndexOf(id);
            if(index == -1) {
                throw new ArgumentOutOfRangeException();
            }
            TreeNodeExt2 parent = this;
            while (parent.InheritFlags[index]) {
                parent = (TreeNodeExt2)parent.Parent;
            }
            type = ((ITreeItemColumnDataExt)parent.ColumnData).GetColumnType(id);
            return parent.ColumnData as ITreeItemColumnDataExt;
        }

        /// <summary>
        /// Finds the sub-control data for a column on its owning ancestor. With inheritCol true, an
        /// inherited column is first copied into this node's data and its bit cleared; the setters
        /// pass true before writing settings.
        /// </summary>
        protected ISubControlData GetControlData(int colId, bool inheritCol) {
            int index = _document.ColumnIDs.IndexOf(colId);
            if (index == -1) {
                throw new ArgumentOutOfRangeException();
            }
            TreeNodeExt2 parent = this;
            while (parent.InheritFlags[index]) {
                parent = (TreeNodeExt2)parent.Parent;
            }
            if (inheritCol) {
                TreeItemExt2 itemData = (TreeItemExt2)this.ColumnData;
                if (this.InheritFlags[index]) {
                    itemData.InheritColumn(colId, parent.ColumnData as TreeItemExt2);
                }
                this.InheritFlags.Set(index, false);
            }
            // Internal mode keeps sub-control data inside the TreeItemExt2 of the node found by
            // the climb.
            if (_document.DataMode == DocDataMode.Internal) {
                return ((TreeItemExt2)parent.ColumnData).GetSubControl(colId);
            }
            // In external mode the item's own sub-control interface is used when present, with its
            // ColumnID set so the following reads target this column.
            if(parent._controlData != null) {
                parent._controlData.ColumnID = colId;
                return parent._controlData;
            }
            // Otherwise the document's single shared SubControls object is aimed at this node and
            // column and returned. Every node shares that object, so the result is only valid
            // until the next call aims it elsewhere.
            this._document.SubControls.NodeID = this.ID;
            this._document.SubControls.ColumnID = colId;
            return this._document.SubControls;
        }

        // ***************************** overridden methods *****************************

        /// <summary>
        /// Create child of calling class.
        /// </summary>
        protected override Node CreateChild(Node child) {
            // A null child is replaced by a new TreeNodeExt2 so the base builds nodes of this type
            // under this parent.
            if (child == null) {
                child = new TreeNodeExt2(_document, this);
            }
            return base.CreateChild(child);
        }

        /// <summary>
        /// Supplies this node type and a TreeItemExt2 sized to the document's column count whenever
        /// the caller passes none.
        /// </summary>
        protected override TreeNode CreateItem(string name, TreeNode child, TreeItem item) {
            if (child == null) {
                child = new TreeNodeExt2(_document, this);
            }
            if (item == null) {
                item = new TreeItemExt2(name, _document.ColumnCount);
            }
            return base.CreateItem(name, child, item);
        }

        /// <summary>
        /// After the base swaps the item data, the cached interface references are rebuilt from it.
        /// With sub-controls allowed the data must implement ITreeItemColumnDataExt, and in
        /// external mode GetControlData needs a source: either the data implements
        /// ITreeItemSubControlData or the document has a shared SubControls object, otherwise
        /// InvalidOperationException is thrown.
        /// </summary>
        protected override void ChangeProvider(ITreeItemData data) {
            base.ChangeProvider(data);

            if (_document.AllowSubControls) {
                if(!(this.ItemData is ITreeItemColumnDataExt)) {
                    throw new InvalidOperationException();
                }

                _controlData = this.ItemData as ITreeItemSubControlData;
                if(_controlData == null && _document.DataMode == DocDataMode.External && _document.SubControls == null) {
                    throw new InvalidOperationException();
                }
            }

            _uidata = this.ItemData as ITreeItemUIData;
            _itemEditEvents = this.ItemData as ITreeItemEditEvents;
            _itemCopyEvents = this.ItemData as ITreeItemCopyPasteEvents;
        }

        /// <summary>
        /// Runs the same checks and caching as ChangeProvider; in internal mode it also creates one
        /// column per document column ID in the TreeItemExt2. The node style is wired to the UI
        /// data before the base step runs.
        /// </summary>
        protected override void SetExtMembers() {
            if (_document.AllowSubControls) {
                if (!(ItemData is ITreeItemColumnDataExt)) {
                    throw new InvalidOperationException();
                }
                _controlData = ItemData as ITreeItemSubControlData;
                if (_controlData == null && _document.DataMode == DocDataMode.External && _document.SubControls == null) {
                    throw new InvalidOperationException();
                }
            }
            _uidata = ItemData as ITreeItemUIData;
            _itemEditEvents = ItemData as ITreeItemEditEvents;
            _itemCopyEvents = ItemData as ITreeItemCopyPasteEvents;

            if(_document.DataMode == DocDataMode.Internal) {
                ((TreeItemExt2)ItemData).CreateColumns(_document.ColumnIDs);
            }

            this.Style.SetStyle(new NodeStyles.TreeItemStyleAdapter(_uidata));

            base.SetExtMembers();
        }

        /// <summary>
        /// Parses one text per column in ColumnIDs order according to each column's type; empty
        /// texts are skipped and leave the column as it is. Every entry must be non-null, since its
        /// Length is read outside the try block.
        /// </summary>
        protected override void SetTexts(string[] texts) {
            TreeItemExt2 column = this.ColumnData as TreeItemExt2;
            int i = -1;
            foreach (int id in _document.ColumnIDs) {
                ++i;
                if (texts[i].Length != 0) {
                    try {
                        // Any parse or lookup failure inside this block comes out as
                        // ArgumentOutOfRangeException.
                        switch (column.GetColumnType(id)) {
                            // Plain combos and colour selectors take the text as an item index, so
                            // "1" selects the second item. When the control already has items,
                            // UpdateColumnText is called with an empty string for the column.
                            case ColumnType.ComboBox:
                            case ColumnType.ComboBoxWithButton:
                            case ColumnType.ColorSelector:
                                column.SetControlValue(id, int.Parse(texts[i]));
                                ArrayList items = column.GetSubControl(id).GetItems();
                                if (items != null && items.Count != 0) {
                                    column.UpdateColumnText(id, string.Empty, true);
                                }
                                break;
                            // Extended combos store the index the same way but call
                            // UpdateColumnText only when a combo document is attached.
                            case ColumnType.ExtendedComboBox:
                            case ColumnType.ExtendedComboBoxWithButton:
                                column.SetControlValue(id, int.Parse(texts[i]));
                                IListBaseDocument document = column.GetSubControl(id).ComboBoxDocument;
                                if (document != null) {
                                    column.UpdateColumnText(id, string.Empty, true);
                                }
                                break;
                            // A checkbox accepts text that bool.Parse reads, such as "true" or
                            // "False", and stores 1 or 0; any other text is stored as plain column
                            // text instead of failing.
                            case ColumnType.CheckBox:
                                try {
                                    column.SetControlValue(id, bool.Parse(texts[i]) ? 1 : 0);
                                }
                                catch (FormatException ) {
                                    column.SetColumnText(id, texts[i]);
                                }
                                break;
                            // Dates and numbers are parsed only to validate them; the original
                            // text is what gets stored, so "1.50" stays "1.50".
                            case ColumnType.DateTimeSelector: {
                                DateTime.Parse(texts[i]);
                                column.SetColumnText(id, texts[i]);
                            }
                            break;
                            case ColumnType.NumericUpDown: {
                                decimal.Parse(texts[i]);
                                column.SetColumnText(id, texts[i]);
                            }
                            break;
                            default:
                                column.SetColumnText(id, texts[i]);
                                break;
                        }
                    }
                    catch (Exception) {
                        throw new ArgumentOutOfRangeException();
                    }
                    // Each non-empty column triggers a re-sort of the siblings while sorting is
                    // on.
                    if (_document.SortingOrder != SortOrder.None) {
                        ((Node)Parent).SortChildNodes(false, true);
                        Container.DirtyOrder = true;
                    }
                }
            }

        }

        /// <summary>
        /// In internal mode, fresh item data is built with the document's columns and the source
        /// item clones into it, then every error entry is copied as a new ErrorDescription so the
        /// two nodes' entries change independently. External mode goes straight to the base clone.
        /// </summary>
        protected override void Clone(Node node) {
            if (_document.DataMode == DocDataMode.Internal) {
                TreeNodeExt2 originNode = (TreeNodeExt2)node;
                TreeItemExt2 originNodeData = (TreeItemExt2)originNode.ItemData;
                TreeItemExt2 itemData = new TreeItemExt2(((TreeNode)node).Text, _document.ColumnCount);
                itemData.CreateColumns(_document.ColumnIDs);
                this.ItemData = originNodeData.Clone(itemData);

                if(originNode.HasErrors) {
                    _errors = new SortedList<int, ErrorDescription>();
                    foreach(var error in originNode._errors.Values) {
                        _errors.Add(error.ColumnID, new ErrorDescription(error.ColumnID, error.Text, error.Icon));
                    }
                }
            }

            base.Clone(node);
        }

        /// <summary>
        /// Builds a child from one tab-separated line: the first field is the name and the
        /// following fields fill the columns in order. Fields past ColumnCount are dropped and
        /// missing ones stay null; "Item\tA\tB" with three columns gives name "Item" and values A,
        /// B, null.
        /// </summary>
        private TreeNodeExt2 AddChildInternal(string text) {
            string[] columns = text.Split('\t');
            if (columns.Length > 0) {
                string name = columns[0];
                string[] values = new string[this.ColumnCount];
                for (int i = 1; i < columns.Length && i <= ColumnCount; ++i) {
                    values[i - 1] = columns[i];
                }
                return AddChild(name, values) as TreeNodeExt2;
            }
            return null;
        }

        /// <summary>
        /// Null when the item data does not provide a local menu.
        /// </summary>
        public ITreeItemLocalMenu LocalMenu {
            get {
                return ItemData as ITreeItemLocalMenu;
            }
        }

        /// <summary>
        /// Null when the item data does not provide a toolbar.
        /// </summary>
        public ITreeItemToolbar Toolbar {
            get {
                return ItemData as ITreeItemToolbar;
            }
        }

        /// <summary>
        /// An unselected node never matches. Otherwise allSelected asks for every listed column and
        /// false for any one, and exclusive also requires the selection to hold exactly as many
        /// columns as were asked. With columns {1, 2} selected, [1, 2] exclusive matches but [1]
        /// exclusive does not.
        /// </summary>
        internal override bool IsSelected(int[] columnIds, bool allSelected, bool exclusive) {
            if(!GetFlag(NodeStateBits.bitSelect)) {
                return false;
            }

            bool ret = allSelected ? _selectedColumns.ContainsAll(columnIds) : _selectedColumns.ContainsAny(columnIds);
            if (ret) {
                if (exclusive) {
                    ret = _selectedColumns.Count == columnIds.Length;
                }
            }
            return ret;
        }

        /// <summary>
        /// A column is enabled only when the base allows it and it is not listed among this node's
        /// disabled columns.
        /// </summary>
        internal override bool IsEnabled(int column) {
            if(!base.IsEnabled(column)) {
                return false;
            }
            return !_disabledColumns.Contains(column);
        }

        /// <summary>
        /// Selecting marks the node selected, optionally clears earlier columns, then adds the
        /// given ones. Deselecting with -1 as the first ID drops the whole node and the Selected
        /// setter empties the list; otherwise only the listed columns go, and the node is
        /// deselected once none remain.
        /// </summary>
        protected override void SelectNode(bool select, bool deselectCols, int[] columnIds) {
            if(select) {
                this.Selected = true;
                if(deselectCols) {
                    _selectedColumns.Clear();
                }
                _selectedColumns.Add(columnIds);
            }
            else {
                if(columnIds[0] == -1) {
                    this.Selected = false;
                    return;
                }

                _selectedColumns.Remove(columnIds);
                if(_selectedColumns.Count == 0) {
                    this.Selected = false;
                }
            }
        }

        /// <summary>
        /// Removes columns as SelectNode does; with a sender, its view is also marked dirty and a
        /// selection-changed event fired.
        /// </summary>
        internal override void DeselectColumn(int[] columnIds, ListViewBase sender) {
            _selectedColumns.Remove(columnIds);
            if(_selectedColumns.Count == 0) {
                this.Selected = false;
            }

            if(sender != null) {
                sender.DirtyView = true;
                FireSelectionChanged(sender);
            }
        }

        /// <summary>
        /// Read-only nodes and the document's edit switches veto first, column 0 using
        /// AllowNodeEdit and other columns AllowColumnEdit. Past that, an item edit handler decides
        /// alone, and without one the document callback decides.
        /// </summary>
        public bool CanEditColumn(int columnId) {
            if (GetFlag(NodeStateBits.bitReadOnly) || 
               (columnId == 0 && !_document.AllowNodeEdit) || 
               (columnId != 0 && !_document.AllowColumnEdit)) {
                return false;
            }

            if (_itemEditEvents != null) {
                return _itemEditEvents.NodeEditing(columnId);
            }

            if (_document.Events is IEventCallbackExt2) {
                _document.Events.Sender = _document;
                return ((IEventCallbackExt2)_document.Events).NodeEditing(this, columnId);
            }

            // Here column ID 0 is treated as the name-edit case, and other ids fall back to
            // AllowColumnEdit.
            if (columnId != 0) {
                return _document.AllowColumnEdit;
            }
            return _document.AllowNodeEdit;
        }

        /// <summary>
        /// Chooses where a new node goes and, unless adding is external, creates and selects it.
        /// The target is this node when adding as child or at top level; otherwise it is the
        /// parent, so the new node becomes a sibling.
        /// </summary>
        internal bool CanAddNode(ListViewTree sender, int activeColumnId) {
            object userObject = null;
            ITreeItemData itemData = null;
            TreeNodeExt2 node;
            IListTreeDocument document = _document;
            bool success;
            if (document.AddNodeAsChild || this.Parent == null) {
                node = this;
            }
            else {
                node = (TreeNodeExt2)this.Parent;
            }
            if (!document.AllowNodeAdding) {
                return false;
            }
            // Adding as a child opens the target first.
            if(document.AddNodeAsChild && !node.Opened) {
                node.Opened = true;
            }

            bool newParent;
            ITreeNodeExt2 newNode;
            // Handlers run in turn: the current target's item edit hooks, the document callback,
            // then the sender's adding event. Any of them can refuse, or name another target node,
            // which restarts the loop with that node's hooks; itemData and userObject carry what
            // the handlers supply into the creation step.
            do {
                newParent = false;
                newNode = null;
                if(node._itemEditEvents != null) {
                    success = node._itemEditEvents.NodeAdding(out itemData, out newNode);
                    if(newNode != null) {
                        newParent = true;
                    }
                    else if (!success) {
                        return false;
                    }
                }
                if (!newParent && _document.Events is IEventCallbackExt2) {
                    _document.Events.Sender = _document;
                    success = ((IEventCallbackExt2)_document.Events).NodeAdding(this, out itemData, out newNode);
                    if(newNode != null) {
                        newParent = true;
                    }
                    else if (!success) {
                        return false;
                    }
                }
                if(!newParent && sender != null) {
                    ListControlAddingEventArgs ea = new ListControlAddingEventArgs(node, itemData);
                    sender.FireNewNodeAdding(ea);
                    itemData = ea.ItemDataNode;
                    userObject = ea.UserData ?? userObject;
                    if(ea.Node != node) {
                        newParent = true;
                    }
                    else if(ea.CancelAction) {
                        return false;
                    }
                }

                if(newParent) {
                    node = (TreeNodeExt2)newNode;
                }
            } while(newParent);

            // The target is opened by setting its flag directly, and a dynamic container fills the
            // target's buffer with int.MaxValue as the limit before the new child is added.
            if(!node.Opened) {
                node.SetFlag(NodeStateBits.bitOpen, true);
            }
            if (((INodeContainer)_document).IsDynamic) {
                node.FillBuffer(int.MaxValue);
            }

            // With AddNodeExternal, success is reported without creating a node here.
            if(document.AddNodeExternal) {
                return true;
            }
            ITreeNodeExt2 addedNode;
            if (_document.DataMode == DocDataMode.Internal) {
                // Internal mode either creates a child that inherits its columns or one with empty
                // Text columns; only the second path applies handler user data, and only when the
                // new node has none.
                if(document.AddNodeInheritColumns) {
                    addedNode = node.AddChild(document.DefaultAddedNodeName, true) as ITreeNodeExt2;
                }
                else {
                    string[] colText = new string[_document.ColumnCount];
                    ColumnType[] colType = new ColumnType[_document.ColumnCount];
                    for (int i = 0; i < _document.ColumnCount; ++i) {
                        colText[i] = string.Empty;
                        colType[i] = ColumnType.Text;
                    }
                    addedNode = node.AddChild(document.DefaultAddedNodeName, colText, colType);
                    addedNode.UserData = addedNode.UserData ?? userObject;
                }
            }
            else {
                // External mode needs item data from a handler; without it ArgumentNullException
                // is thrown.
                if (itemData == null) {
                    throw new ArgumentNullException();
                }
                addedNode = (ITreeNodeExt2)node.AddChild(itemData);
            }
            // Added notifications go to the item hooks, the document callback, then the sender.
            if (node._itemEditEvents != null) {
                node._itemEditEvents.NodeAdded(addedNode);
            }

            if (_document.Events is IEventCallbackExt2) {
                _document.Events.Sender = _document;
                ((IEventCallbackExt2)_document.Events).NodeAdded(addedNode);
            }
            if (sender != null) {
                sender.FireNewNodeAdded(new ListControlEventArgs(addedNode));
            }

            // Every selected node is deselected so the new node becomes the only selection, with
            // the active column selected in it.
            ITreeNodeCollection selection = _document.GetSelection();
            foreach (TreeNode t in selection) {
                t.DeselectNode(true, -1);
            }
            ((TreeNodeExt2)addedNode).SelectNode(true, true, true, activeColumnId, sender);
            return true;
        }

        /// <summary>
        /// sender is used without a null check below, so it must not be null. recursive starts true
        /// and any handler in CanDelete may change it before removal.
        /// </summary>
        public bool Delete(ListViewTree sender) {
            bool recursive = true;
            if (!CanDelete(sender, ref recursive, false)) {
                return false;
            }

            // An editor open on this node is closed as if Escape were pressed, and a selected
            // active node hides all sub-controls.
            if (sender.CurrentEditNode != null && sender.CurrentEditNode == this) {
                sender.HideEditingSubControl(Keys.Escape);
            }
            if (this.GetFlag(NodeStateBits.bitSelect) && this.GetFlag(NodeStateBits.bitActive)) {
                sender.HideAllSubControl();
            }
            // The replacement node and the first selected column are taken while this node is
            // still in the tree, and are used to restore a selection after removal.
            TreeNodeExt2 next = GetAnyNodeForSelect();
            int selectedColumn = _selectedColumns.FirstOrDefault;
            DeleteInternal(sender, recursive);

            if(next != null) {
                next.SelectNode(true, true, true, selectedColumn, sender);
            }
            return true;
        }

        /// <summary>
        /// Any handler can veto: the document switch, the item hooks, the document callback, then
        /// the sender. A cut asks NodeCutting only when copy hooks exist, a delete asks
        /// NodeDeleting, and both then ask NodeDataDeleting; recursive passes by ref through the
        /// whole chain.
        /// </summary>
        private bool CanDelete(ListViewTree sender, ref bool recursive, bool fromCut) {
            if (!_document.AllowNodeDeleting) {
                return false;
            }
            if (_itemEditEvents != null) {
                if (fromCut) {
                    if (_itemCopyEvents != null && !_itemCopyEvents.NodeCutting(ref recursive)) {
                        return false;
                    }
                }
                else {
                    if (!_itemEditEvents.NodeDeleting(ref recursive)) {
                        return false;
                    }
                }
                if (!_itemEditEvents.NodeDataDeleting(ref recursive)) {
                    return false;
                }
            }
            if (_document.Events is IEventCallbackExt2) {
                _document.Events.Sender = _document;
                if (!((IEventCallbackExt2)_document.Events).NodeDeleting(this, ref recursive)) {
                    return false;
                }
            }
            if (sender != null && !sender.FireNodeDeleting(this, ref recursive)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes this node from its parent by ID first, then notifies the item hooks, the
        /// document callback and the sender.
        /// </summary>
        private void DeleteInternal(ListViewTree sender, bool recursive) {
            ((Node)this.Parent).RemoveChildByID(this.ID, recursive);

            if (_itemEditEvents != null) {
                _itemEditEvents.NodeDeleted();
            }

            if (_document.Events is IEventCallbackExt2) {
                _document.Events.Sender = _document;
                ((IEventCallbackExt2)_document.Events).NodeDeleted(this);
            }
            if(sender != null) {
                sender.FireNodeDeleted(this);
            }
        }

        /// <summary>
        /// Runs the sender's validate event, then the item hooks, then the document callback; each
        /// may cancel, and each may replace newValue, so every stage sees the value left by the one
        /// before.
        /// </summary>
        internal bool ValidateChange(ListViewTree sender, int id, ref object newValue) {
            if(sender != null) {
                ListControlValidateEventArgs ea = new ListControlValidateEventArgs(this, id, newValue);
                sender.FireValidateNodeChange(ea);
                if (ea.CancelAction) {
                    return false;
                }
                newValue = ea.NewObject;
            }
            if (_itemEditEvents != null) {
                bool success = _itemEditEvents.ValidateNodeChange(id, ref newValue);
                if (!success) {
                    return false;
                }
            }
            if (_document.Events is IEventCallbackExt2) {
                _document.Events.Sender = _document;
                bool success = ((IEventCallbackExt2)_document.Events).ValidateNodeChange(this, id, ref newValue);
                if (!success) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies an edited value through the typed setter for the column's type; external mode
        /// does nothing here. newValue must already be of that type, such as int for combos and
        /// bool for checkboxes, or the cast throws; other columns store ToString, with null as
        /// empty.
        /// </summary>
        internal void SetNewValue(int columnID, object newValue) {
            if (_document.DataMode == DocDataMode.Internal) {
                ColumnType type = GetColumnType(columnID);
                switch(type) {
                    case ColumnType.ComboBox:
                    case ColumnType.ComboBoxWithButton:
                    case ColumnType.ExtendedComboBox:
                    case ColumnType.ExtendedComboBoxWithButton:
                        this.SetComboSelection(columnID, (int)newValue);
                        break;
                    case ColumnType.ColorSelector:
                        this.SetColorComboSelection(columnID, (Color)newValue);
                        break;
                    case ColumnType.CheckBox:
                        this.SetCheckBoxCheck(columnID, (bool)newValue);
                        break;
                    case ColumnType.DateTimeSelector:
                        this.SetDateTimeSelection(columnID, (DateTime)newValue);
                        break;
                    case ColumnType.NumericUpDown:
                        this.SetNumericSelection(columnID, (decimal)newValue);
                        break;
                    default:
                        this.SetColumnText(columnID, newValue == null ? string.Empty : newValue.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// The sender event always fires; item edit hooks, when present, take the place of the
        /// document callback.
        /// </summary>
        internal void FireNodeEdited(ListViewTree sender, int columnID) {
            if (sender != null) {
                sender.FireNodeEdited(new ListControlTreeEventArgs(this, columnID, ClickArea.None));
            }
            if (_itemEditEvents != null) {
                _itemEditEvents.NodeEdited(columnID);
                return;
            }
            if (_document.Events is IEventCallbackExt2) {
                _document.Events.Sender = _document;
                ((IEventCallbackExt2)_document.Events).NodeEdited(this, columnID);
            }
        }

        /// <summary>
        /// Item data that handles sub-control button clicks takes the click; otherwise it goes to
        /// the document callback.
        /// </summary>
        public void SubControlClick(int id) {
            ITreeItemEventExt itemData = ItemData as ITreeItemEventExt;
            if (itemData != null) {
                itemData.ButtonSubControlClick(id);
                return;
            }
            if (_document.Events is IEventCallbackExt2) {
                _document.Events.Sender = _document;
                ((IEventCallbackExt2)_document.Events).ButtonSubControlClick(this, id);
            }
        }

        /// <summary>
        /// Outside data is acceptable when dragging in is allowed. With moving allowed, node arrays
        /// or single nodes from this same document are accepted too and collected for the
        /// NodeMoving checks.
        /// </summary>
        public bool CanDropNodes(IDataObject data) {
            bool result = false;
            TreeNodeCollection foundNodes = null;
            if (_document.AllowNodeDraggingIn) {
                result = true;
            }
            if (_document.AllowNodeMoving) {
                if (data.GetDataPresent(typeof(ITreeNodeExt2[]))) {
                    ITreeNodeExt2[] selection = (ITreeNodeExt2[])data.GetData(typeof(ITreeNodeExt2[]));
                    if (selection != null && selection.Length > 0 && ((TreeNodeExt2)selection[0])._document == _document) {
                        result = true;
                        foundNodes = new TreeNodeCollection(_document, CollectionType.FoundNodes);
                        foreach (ITreeNodeExt2 n in selection) {
                            TreeNodeExt2 node = (TreeNodeExt2)n;
                            foundNodes.AddNode(node);
                        }
                    }
                }
                else if (data.GetDataPresent(typeof(ITreeNodeExt2))) {
                    TreeNodeExt2 selection = (TreeNodeExt2)data.GetData(typeof(ITreeNodeExt2));
                    if (selection != null && selection._document == _document) {
                        result = true;
                        foundNodes = new TreeNodeCollection(_document, CollectionType.FoundNodes);
                        foundNodes.AddNode(selection);
                    }
                }
            }

            // parentNode is null when this is the document root, whose Level is -1. Each collected
            // node is asked in turn and the first refusal stops the loop; other data is checked
            // once through NodeDropping.
            if (result) {
                ITreeNodeExt2 parentNode = this.Level != -1 ? this : null;
                if (foundNodes != null) {
                    foreach (TreeNodeExt2 node in foundNodes) {
                        if (node._itemEditEvents != null) {
                            result = node._itemEditEvents.NodeMoving(parentNode);
                        }
                        else if (_document.Events is IEventCallbackExt2) {
                            result = ((IEventCallbackExt2)_document.Events).NodeMoving(node, parentNode);
                        }
                        if (!result) {
                            break;
                        }
                    }
                }
                else if (_document.Events is IEventCallbackExt2) {
                    _document.Events.Sender = _document;
                    result = ((IEventCallbackExt2)_document.Events).NodeDropping(parentNode, data);
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts dropped data either as children of this node or as siblings at this node's
        /// position. Document updates are switched off for the whole insert and restored to their
        /// earlier state at the end.
        /// </summary>
        public void DropNodes(IDataObject data, bool dropAsChild, bool moveSource, bool dropAfter) {
            if (!_document.AllowNodeDraggingIn && !_document.AllowNodeMoving) {
                return;
            }

            bool result = true;
            TreeNodeCollection foundNodes = TreeNodeCollection.Empty;
            ITreeNodeExt2 parentNode = this;
            TreeNodeExt2 parent = this;
            // For a sibling drop the parent is this node's parent, and parentNode is null when
            // that parent is the root.
            if (!dropAsChild) {
                parentNode = Parent.Level != -1 ? Parent : null;
                parent = (TreeNodeExt2)Parent;
            }
            if (_document.Events is IEventCallbackExt2) {
                _document.Events.Sender = _document;
                result = ((IEventCallbackExt2)_document.Events).DataDropping(parentNode, data);
            }

            if (result) {
                TreeNodeExt2 childNode;
                bool enableSort = _document.Update;
                _document.Update = false;
                // Sibling drops insert at this node's index, or one after it with dropAfter,
                // counting up for each node: index 3 with dropAfter places three nodes at 4, 5 and
                // 6. Child drops keep the position CreateChild gives.
                int index = this.Index;
                if (dropAfter) {
                    ++index;
                }
                if (data.GetDataPresent(typeof(ITreeNodeExt2[]))) {
                    ITreeNodeExt2[] selection = data.GetData(typeof(ITreeNodeExt2[])) as ITreeNodeExt2[];
                    if (selection == null || selection.Length == 0) {
                        throw new ArgumentNullException("data", "Data aren't of expected type or no data were passed.");
                    }
                    // FilterChildren keeps only the outermost nodes so a subtree dropped along
                    // with its own children is copied once.
                    IEnumerable<ITreeNodeExt2> droppedNodes = FilterChildren(selection);
                    // Only nodes from this document are collected for NodeMoved notifications;
                    // foreign nodes leave foundNodes as the empty collection.
                    if ((selection[0] as TreeNodeExt2)._document == _document) {
                        foundNodes = new TreeNodeCollection(_document, CollectionType.FoundNodes);
                    }
                    foreach (ITreeNodeExt2 node in droppedNodes) {
                        TreeNodeExt2 draggedNode = (TreeNodeExt2)node;
                        // Each dropped node is cloned into a hidden new child. The item hooks can
                        // refuse, which reattaches the item data to the dragged node and removes
                        // the clone, or supply other item data, which replaces the clone's
                        // provider.
                        childNode = (TreeNodeExt2)parent.CreateChild(null);
                        childNode.Clone(draggedNode);
                        childNode.Visible = false;
                        if (parent != this) {
                            childNode.Index = index++;
                        }

                        if (childNode._itemEditEvents != null) {
                            ITreeItemData data2 = childNode.ItemData;
                            if (!childNode._itemEditEvents.NodeDataMoving(parent, childNode.Index, ref data2)) {
                                draggedNode.ItemData.SetTreeNode(draggedNode);
                                parent.RemoveChild(childNode.Index, true);
                                continue;
                            }
                            if (!object.ReferenceEquals(data2, childNode.ItemData)) {
                                childNode.ChangeProvider(data2);
                            }
                        }

                        foundNodes.AddNode(childNode);

                        // The source node is removed when moving, or whenever the document does
                        // not allow copy-and-move.
                        childNode.Visible = true;
                        if (moveSource || !_document.AllowNodeCopyAndMove) {
                            ((Node)draggedNode.Parent).RemoveChild(draggedNode.Index, true);
                        }
                    }
                }
                else if (data.GetDataPresent(typeof(ITreeNodeExt2))) {
                    // A single dragged node goes through the same steps, and a refusal also keeps
                    // its source in place.
                    TreeNodeExt2 node = (TreeNodeExt2)data.GetData(typeof(ITreeNodeExt2));
                    if (node == null) {
                        throw new ArgumentNullException();
                    }
                    childNode = (TreeNodeExt2)parent.CreateChild(null);
                    childNode.Clone(node);
                    childNode.Visible = false;
                    if (parent != this) {
                        childNode.Index = index++;
                    }
                    bool refused = false;
                    if (node._document == _document) {
                        foundNodes = new TreeNodeCollection(_document, CollectionType.FoundNodes);
                        if (childNode._itemEditEvents != null) {
                            ITreeItemData data2 = childNode.ItemData;
                            if(!childNode._itemEditEvents.NodeDataMoving(parent, childNode.Index, ref data2)) {
                                node.ItemData.SetTreeNode(node);
                                parent.RemoveChild(childNode.Index, true);
                                refused = true;
                            }
                            else {
                                if(!object.ReferenceEquals(data2, childNode.ItemData)) {
                                    childNode.ChangeProvider(data2);
                                }
                                foundNodes.AddNode(childNode);
                            }
                        }
                        else {
                            foundNodes.AddNode(childNode);
                        }
                    }
                    childNode.Visible = true;
                    if (!refused && (moveSource || !_document.AllowNodeCopyAndMove)) {
                        ((Node)node.Parent).RemoveChild(node.Index, true);
                    }
                }
                else if (_document.DataMode == DocDataMode.External) {
                    // External mode adds item data objects directly as children.
                    if (data.GetDataPresent(typeof(ITreeItemData[]))) {
                        ITreeItemData[] newNodes = (ITreeItemData[])data.GetData(typeof(ITreeItemData[]));
                        foreach (ITreeItemData txt in newNodes) {
                            childNode = parent.AddChild(txt) as TreeNodeExt2;
                            if (parent != this) {
                                childNode.Index = index++;
                            }
                        }
                    }
                    else if (data.GetDataPresent(typeof(ITreeItemData))) {
                        ITreeItemData newNode = (ITreeItemData)data.GetData(typeof(ITreeItemData));
                        childNode = parent.AddChild(newNode) as TreeNodeExt2;
                        if (parent != this) {
                            childNode.Index = index++;
                        }
                    }
                }
                else {
                    // Internal mode accepts text: each string of an array, or each
                    // newline-separated line of a single string, becomes a child through
                    // AddChildInternal.
                    if (data.GetDataPresent(typeof(string[]))) {
                        string[] selection = (string[])data.GetData(typeof(string[]));
                        foreach (string text in selection) {
                            childNode = parent.AddChildInternal(text);
                            if (parent != this) {
                                childNode.Index = index++;
                            }
                        }
                    }
                    else if (data.GetDataPresent(typeof(string))) {
                        string selection = (string)data.GetData(typeof(string));
                        string[] items = selection.Split('\n');
                        if (items.Length > 1) {
                            foreach (string text in items) {
                                childNode = parent.AddChildInternal(text);
                                if (parent != this) {
                                    childNode.Index = index++;
                                }
                            }
                        }
                        else {
                            childNode = parent.AddChildInternal(selection);
                            if (parent != this) {
                                childNode.Index = index++;
                            }
                        }
                    }
                }
                ((INodeContainer)_document).DirtyOrder = true;
                _document.Update = enableSort;
            }
            // Moved nodes get NodeMoved from their item hooks or the document callback; other
            // dropped data gets one NodeDropped for the target parent.
            if (foundNodes != TreeNodeCollection.Empty) {
                foreach (TreeNodeExt2 node in foundNodes) {
                    if (node._itemEditEvents != null) {
                        node._itemEditEvents.NodeMoved();
                    }
                    else if (_document.Events is IEventCallbackExt2) {
                        ((IEventCallbackExt2)_document.Events).NodeMoved(node);
                    }
                }
            }
            else if (_document.Events is IEventCallbackExt2) {
                _document.Events.Sender = _document;
                ((IEventCallbackExt2)_document.Events).NodeDropped(parentNode);
            }
        }

        /// <summary>
        /// Builds the clipboard data. Each source overwrites the one before, so item copy hooks win
        /// over the document callback, which wins over the sender.
        /// </summary>
        internal IDataObject GetNodeData(ListViewTree sender, bool cut) {
            IDataObject source = null;
            if (sender != null) {
                source = sender.FireNodeCopying(this);
            }
            if (_document.Events is IEventCallbackExt2) {
                _document.Events.Sender = _document;
                source = ((IEventCallbackExt2)_document.Events).NodeCopying(this);
            }
            if (_itemCopyEvents != null) {
                source = _itemCopyEvents.NodeCopying();
            }
            if (source != null) {
                // Cutting deletes the node once data exists, with the same reselection as Delete;
                // a vetoed cut returns null and nothing goes to the clipboard.
                if (cut) {
                    TreeNodeExt2 next = GetAnyNodeForSelect();
                    bool recursive = true;
                    if (!CanDelete(sender, ref recursive, true)) {
                        return null;
                    }
                    int selectedColumn = _selectedColumns.FirstOrDefault;
                    DeleteInternal(sender, recursive);
                    if (next != null) {
                        next.SelectNode(true, true, true, selectedColumn, sender);
                    }
                }
                return source;
            }
            // When no handler produced data, the base builds it.
            return base.GetNodeData(sender, cut);
        }

        /// <summary>
        /// Paste is refused by the first handler that returns false: item hooks, document callback,
        /// then sender.
        /// </summary>
        internal bool PasteData(ListViewTree sender, IDataObject data) {
            if (_itemCopyEvents != null && !_itemCopyEvents.DataPasting(data)) {
                return false;
            }
            if (_document.Events is IEventCallbackExt2) {
                _document.Events.Sender = _document;
                if(!((IEventCallbackExt2)_document.Events).DataPasting(this, data)) {
                    return false;
                }
            }
            if(sender != null && !sender.FireDataPasting(this, data)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Double-click edits the node unless the item hooks choose another command.
        /// </summary>
        internal ListViewCommands OnDoubleClick() {
            ListViewCommands command = ListViewCommands.EditNode;
            if (_itemEditEvents != null) {
                _itemEditEvents.NodeDoubleClicked(out command);
            }
            return command;
        }

        /// <summary>
        /// Keeps only the outermost nodes of a drop. A node with the same ID as a kept one, or
        /// related to it through IsChildNode, is skipped; when a kept node is related to the new
        /// one through IsParentNode, that kept node is removed and the new one added in its place.
        /// </summary>
        private static IEnumerable<ITreeNodeExt2> FilterChildren(IEnumerable<ITreeNodeExt2> nodes) {
            List<ITreeNodeExt2> result = new List<ITreeNodeExt2>();
            bool alreadyContained;
            foreach (ITreeNodeExt2 droppedNode in nodes) {
                alreadyContained = false;
                foreach (TreeNodeExt2 addedNode in result) {
                    if (addedNode.ID == droppedNode.ID || addedNode.IsChildNode(droppedNode)) {
                        alreadyContained = true;
                        break;
                    }
                    if (addedNode.IsParentNode(droppedNode)) {
                        result.Remove(addedNode);
                        break;
                    }
                }
                if (!alreadyContained) {
                    result.Add(droppedNode);
                }
            }
            return result;
        }

        /// <summary>
        /// Picks a node to select after this one is removed, only when this node is the sole
        /// selection; otherwise null. The previous node is preferred, and failing that the search
        /// continues after this node's last child so nothing inside the removed subtree is chosen.
        /// </summary>
        private TreeNodeExt2 GetAnyNodeForSelect() {
            TreeNodeExt2 next = null;
            ITreeNodeCollection selected = _document.GetSelection();
            if (selected.Count == 1 && selected[0] == this) {
                next = GetPreviousNode(true, true) as TreeNodeExt2;
                if (next == null) {
                    Node node = this;
                    if (this.Children.Count > 0) {
                        node = GetLastChildNode();
                    }
                    next = node.GetNextNode(true, true) as TreeNodeExt2;
                }
            }
            return next;
        }
    }
}
