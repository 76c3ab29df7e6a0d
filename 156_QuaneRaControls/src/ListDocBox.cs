/*
 * A list-box document that keeps an ordered list of integer column IDs, a list of registered list
 * views, and two indexes into that view list, one for data access and one for drawing. Adding or
 * removing columns or registered views is passed on to every node, so that per-node column text
 * and per-view flags stay aligned with the document's lists. Changes to the sort column and sort
 * order go through the event callback when it implements IEventCallbackExt; the callback may veto
 * a change and is told when it is done. Node trees are loaded from a flat, level-ordered array by
 * a recursive walk under the root.
 */
namespace QuaneRaControls {
    using System;
    using System.Windows.Forms;
    using System.Collections;
    using QuaneRaControls.Common;
    using System.Text;
    using System.ComponentModel;
    using QuateTo.Controls;

    public class ListDocBox : ListDocBase, IListBoxDocument {
        /// <summary>
        /// Registered ListViewBox instances. Their positions are the indexes stored in
        /// _dataCurrentView, _drawCurrentView and the per-node flags, so removing one shifts every
        /// later index.
        /// </summary>
        readonly ArrayList _viewRegistered;
        /// <summary>
        /// Column IDs in insertion order. A column's position in this list is the index used for
        /// the ColumnTexts and ColumnInheritation arrays and passed to RemoveColumn.
        /// </summary>
        readonly ArrayList _columnIDs;
        /// <summary>
        /// Index into _viewRegistered, or -1 for none.
        /// </summary>
        int _dataCurrentView;
        int _drawCurrentView;
        int _sortColumnID;
        bool _autoColumnID;
        //
        public ListDocBox()
            : this(DocDataMode.Internal, 0) {
        }
        /// <summary>
        /// A negative count throws. A count of 3 gives IDs 1, 2, 3, so auto-generation continues
        /// with 4.
        /// </summary>
        public ListDocBox(DocDataMode docMode, int columnCount)
            : base(docMode) {
            if (columnCount < 0) {
                throw new ArgumentOutOfRangeException();
            }
            _viewRegistered = new ArrayList(0);
            _dataCurrentView = -1;
            _drawCurrentView = -1;
            _sortColumnID = -1;
            _autoColumnID = true;
            _columnIDs = new ArrayList(columnCount);
            for (int idx = 1; idx <= columnCount; ++idx) {
                _columnIDs.Add(idx);
            }
        }
        #region ListDocBase
        protected override void CreateRoot() {
            TreeNodeExt rootNode = new TreeNodeExt(this);

            // The root is created already flagged as a parent, visible and open.
            rootNode.SetFlags(NodeStateBits.bitParent | NodeStateBits.bitVisible | NodeStateBits.bitOpen, 0);
            RootNode=rootNode;
        }
        [DefaultValue(SortOrder.None)]
        [Description("Determines the sorting order used by the document to sort the nodes.")]
        [Browsable(true)]
        public override SortOrder SortingOrder {
            get {
                return base.SortingOrder;
            }
            set {
                // While Update is set, the extended callback can veto the new order. customSort
                // starts true, so the change goes through when no such callback exists. The
                // callback gets the current sort column, not a new one.
                if (Update) {
                    bool customSort = true;
                    if (EventCallback is IEventCallbackExt) {
                        ((IEventCallbackExt)EventCallback).ColumnSorting(_sortColumnID, out customSort);
                    }
                    if (customSort) {
                        base.SortingOrder = value;
                        //
                        if (EventCallback is IEventCallbackExt) {
                            ((IEventCallbackExt)EventCallback).ColumnSorted(_sortColumnID, value);
                        }
                    }
                } else {
                    base.SortingOrder = value;
                }
            }
        }
        #endregion
        #region ListDocBox
        [Browsable(true)]
        [Description("Indicates the ID of the column used to sort the nodes.")]
        [DefaultValue(-1)]
        public int SortColumnID {
            get {
                return _sortColumnID;
            }
            set {
                // Setting the same ID again does nothing, and the callback is not called.
                if (_sortColumnID == value) {
                    return;
                }
                //
                if (-1 == value) {
                    _sortColumnID = value;
                    SortingOrder = SortOrder.None;
                    return;
                }
                // ID 0 is accepted without being in _columnIDs. Any other ID must be a known
                // column.
                if (0 != value && !_columnIDs.Contains(value)) {
                    throw new ArgumentOutOfRangeException("value", String.Format("Sort failed. There is no such a column id:{0} in the document", value));
                }
                IEventCallbackExt eventCallback = EventCallback as IEventCallbackExt;
                bool customSort = true;
                if (eventCallback != null) {
                    eventCallback.ColumnSorting(value, out customSort);
                }
                // On a veto nothing changes. Otherwise the nodes are re-sorted only when Update is
                // on and an order is set; in other cases only Dirty is raised.
                if (customSort) {
                    _sortColumnID = value;
                    Dirty = true;
                    if (Update && SortingOrder != SortOrder.None) {
                        RootNode.SortChildNodes(true, true);
                        DirtyOrder = true;
                        UpdateAllViews();
                    }
                    if (eventCallback != null) {
                        eventCallback.ColumnSorted(_sortColumnID, SortingOrder);
                    }
                }
            }
        }
        [Description("Indicates the number of data columns that are currently held by the document.")]
        [Browsable(true)]
        public int ColumnCount {
            get {
                return _columnIDs.Count;
            }
        }
        [DefaultValue(null)]
        [Description("Not supported yet")]
        [Browsable(false)]
        public ListViewBox CurrentView {
            get {
                // Returns null when no registered view is selected for data.
                return (-1 != _dataCurrentView) ? _viewRegistered[_dataCurrentView] as ListViewBox : null;
            }
            set {
                if (null == value) {
                    _dataCurrentView = -1;
                    return;
                }
                // A registered view gives its index. A view found only in Views gives -1. A view
                // in neither list throws.
                int view = _viewRegistered.IndexOf(value);
                if (-1 == view) {
                    view = Views.IndexOf(value);
                    if (-1 == view) {
                        throw new ArgumentOutOfRangeException();
                    }
                    view = -1;
                }
                _dataCurrentView = view;
            }
        }
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Determines whether the document generates ids for data columns automatically.")]
        public bool GenerateColumnID {
            get {
                return _autoColumnID;
            }
            set {
                _autoColumnID = value;
            }
        }
        /// <summary>
        /// Throws if listView is already registered, or if initialView claims to be registered but
        /// is not in this list. Each node receives a flag source: -2 with no initial view, the
        /// initial view's index when it is registered, otherwise -1. listView is appended first, so
        /// it sits at the last index and the initial view's index does not change.
        /// </summary>
        public void RegisterView(ListViewBox listView, ListViewBox initialView) {
            if (_viewRegistered.Contains(listView)) {
                throw new InvalidOperationException();
            }
            if (initialView != null && initialView.DocumentUsage == DocViewRelation.ViewIsRegistered && !_viewRegistered.Contains(initialView)) {
                throw new InvalidOperationException();
            }
            _viewRegistered.Add(listView);
            int data;
            if (initialView == null) {
                data = -2;
            } else if (initialView.DocumentUsage == DocViewRelation.ViewIsRegistered) {
                data = _viewRegistered.IndexOf(initialView);
            } else {
                data = -1;
            }
            //
            foreach (TreeNodeExt node in Nodes) {
                node.AddNodeFlags(data);
            }
        }
        /// <summary>
        /// An unknown view is ignored. Later indexes shift down by one. For example, with views [A,
        /// B, C], a data index of 2 and a draw index of 1, removing B leaves the data index at 1,
        /// still C, and sets the draw index to -1.
        /// </summary>
        public void UnregisterView(ListViewBox listView) {
            int view = _viewRegistered.IndexOf(listView);
            if (-1 == view) {
                return;
            }
            _viewRegistered.Remove(listView);
            if (_dataCurrentView == view) {
                _dataCurrentView = -1;
            } else if (_dataCurrentView > view) {
                --_dataCurrentView;
            }
            if (_drawCurrentView == view) {
                _drawCurrentView = -1;
            } else if (_drawCurrentView > view) {
                --_drawCurrentView;
            }
            foreach (TreeNodeExt node in Nodes) {
                node.RemoveNodeFlags(view);
            }
        }
        /// <summary>
        /// With auto IDs the argument is ignored and the new ID is the last ID plus one, so IDs 1,
        /// 2, 3 give 4. With manual IDs a duplicate throws. Every node gets the new column.
        /// </summary>
        public int AddDataColumn(int id) {
            if (_autoColumnID) {
                if (0 == _columnIDs.Count) {
                    id = 1;
                } else {
                    id = (int)_columnIDs[_columnIDs.Count - 1] + 1;
                }
            } else {
                if (_columnIDs.Contains(id)) {
                    throw new ArgumentOutOfRangeException("id", String.Format("Column with id {0} already exists", id));
                }
            }
            _columnIDs.Add(id);
            foreach (TreeNodeExt node in Nodes) {
                node.AddColumn(id);
            }
            return id;
        }
        /// <summary>
        /// An unknown ID throws. Nodes get both the ID and its position before the ID leaves the
        /// list, so that position still refers to the column being removed.
        /// </summary>
        public void RemoveDataColumn(int columnId) {
            int index = _columnIDs.IndexOf(columnId);
            if (0 > index) {
                throw new ArgumentOutOfRangeException();
            }
            foreach (TreeNodeExt node in Nodes) {
                node.RemoveColumn(columnId, index);
            }
            _columnIDs.RemoveAt(index);
        }
        /// <summary>
        /// The plain TreeItemData overload always throws; trees are loaded through the
        /// TreeItemDataExt overload.
        /// </summary>
        public override bool AddNodesStructure(TreeItemData[] items) {
            throw new InvalidOperationException();
        }
        /// <summary>
        /// Items arrive depth-first with levels. An item at parent.Level + 1 becomes a child. A
        /// deeper item recurses under the last child created, and throws if there is none yet. An
        /// item at or above the parent's level returns to the caller. Because pos is shared by ref,
        /// recursion advances it. For example, with levels L+1, L+2, L+2, L+1 under a parent at
        /// level L, the second and third items become grandchildren, and the fourth is added back
        /// at the parent.
        /// </summary>
        void AddChilds(TreeItemDataExt[] items, ITreeNodeExt parent, ref int pos) {
            TreeItemExt newItem;
            ITreeNodeExt node = null;
            while (pos < items.GetLength(0)) {
                if (items[pos].Level == parent.Level + 1) {
                    // child
                    newItem = new TreeItemExt(items[pos], _columnIDs.Count);
                    node = parent.AddChild(newItem, items[pos].Level) as ITreeNodeExt;
                    // With null texts every column inherits. With texts but no flags, all texts
                    // are set. With both, every column inherits first, and then each column
                    // flagged false stops inheriting and takes its own text.
                    if (items[pos].ColumnTexts == null) {
                        node.SetColumnInheritation(true);
                    } else if (items[pos].ColumnInheritation == null) {
                        node.SetColumnsText(items[pos].ColumnTexts);
                    } else {
                        node.SetColumnInheritation(true);
                        for (int idx = 0; idx < _columnIDs.Count; ++idx) {
                            if (!items[pos].ColumnInheritation[idx]) {
                                int columnId = (int)_columnIDs[idx];
                                node.SetColumnInheritation(columnId, false);
                                //
                                newItem.SetColumnText(columnId, items[pos].ColumnTexts[idx]);
                            }
                        }
                    }
                    // An Id of -1 asks for a generated ID.
                    node.ID = (items[pos].Id == -1) ? GenerateId() : items[pos].Id;
                    ++pos;
                } else if (items[pos].Level > parent.Level + 1) {
                    // subtree
                    if (node == null) {
                        throw new InvalidOperationException();
                    }
                    AddChilds(items, node, ref pos);
                } else if (items[pos].Level <= parent.Level) {
                    // done
                    return;
                }
            }
        }
        /// <summary>
        /// Works only in internal data mode; a null or empty array throws ArgumentNullException.
        /// Existing nodes are removed with updates disabled. Any exception during the build clears
        /// the root's children and returns false, so neither the old tree nor a partial new one
        /// remains.
        /// </summary>
        public virtual bool AddNodesStructure(TreeItemDataExt[] items) {
            // data mode should be internal
            if (DocDataMode.Internal != DocMode) {
                throw new InvalidOperationException();
            }
            if (null == items || 0 == items.Length) {
                throw new ArgumentNullException();
            }
            using (new DocumentUpdateDisabler(this)) {
                RemoveAll();
                try {
                    int pos = 0;
                    AddChilds(items, RootNode as ITreeNodeExt, ref pos);
                } catch (Exception) {
                    RootNode.RemoveChilds(true);
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region DocInternal
        /// <summary>
        /// Returns the document's own list, not a copy.
        /// </summary>
        internal ArrayList ColumnIDs {
            get {
                return _columnIDs;
            }
        }
        internal int RegisteredViewCount {
            get {
                return _viewRegistered.Count;
            }
        }
        /// <summary>
        /// Resolves the view the same way as the CurrentView setter, but sets the draw index.
        /// </summary>
        internal ListViewBox DrawView {
            set {
                _drawCurrentView = _viewRegistered.IndexOf(value);
                if (-1 == _drawCurrentView) {
                    _drawCurrentView = Views.IndexOf(value);
                    if (-1 == _drawCurrentView) {
                        throw new ArgumentOutOfRangeException();
                    }
                    _drawCurrentView = -1;
                }
            }
        }
        internal int ViewIndexForData {
            get {
                return _dataCurrentView;
            }
        }
        internal int ViewIndexForDraw {
            get {
                return _drawCurrentView;
            }
        }
        internal CommonImages GetSortImage(ColumnNode column) {
            CommonImages image = CommonImages.None;
            // Only a sortable column whose ID matches SortColumnID gets an image. Ascending shows
            // SortDown, descending shows SortUp, and no order shows none.
            if (column.IsSortable && column.ID == SortColumnID) {
                switch (SortingOrder) {
                case SortOrder.Ascending:
                    image=CommonImages.SortDown;
                    break;
                case SortOrder.Descending:
                    image=CommonImages.SortUp;
                    break;
                }
            }
            return image;
        }
        internal override void UpdateAllViews() {
            // Registered views are marked dirty before the base class updates its views.
            foreach (ListViewBase view in _viewRegistered) {
                view.DirtyView = true;
            }
            base.UpdateAllViews();
        }
        internal override string GetDefaultDropData(ITreeNodeCollection nodes) {
            // With full-row select on the first view, each node becomes one line: its text, then a
            // tab before each column text. Lines are joined by a newline, so a node "A" with
            // columns "x" and "y" yields "A\tx\ty".
            if (Views.First.FullRowSelect) {
                StringBuilder builder = new StringBuilder();
                foreach (ITreeNodeExt node in nodes) {
                    builder.Append(node.Text);
                    //
                    string[] columnsText = node.GetColumnsText();
                    foreach (string text in columnsText) {
                        builder.AppendFormat("\t{0}", text);
                    }
                    builder.Append("\n");
                }
                //
                builder.Remove(builder.Length - 1, 1);   // remove trailing \n
                return builder.ToString();
            } else {
                return base.GetDefaultDropData(nodes);
            }
        }
        /// <summary>
        /// Resizing is allowed unless an extended callback sets resize to false.
        /// </summary>
        internal bool OnColumnSizing(int id) {
            bool resize = true;
            //
            if (EventCallback is IEventCallbackExt) {
                ((IEventCallbackExt)EventCallback).ColumnSizing(id, out resize);
            }
            return resize;
        }
        internal void OnColumnSized(int id) {
            if (EventCallback is IEventCallbackExt) {
                ((IEventCallbackExt)EventCallback).ColumnSized(id);
            }
        }
        #endregion
    }
}
