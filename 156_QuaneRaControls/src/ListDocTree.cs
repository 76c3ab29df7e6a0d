/*
 * Extends ListDocBox into a tree document whose nodes carry per-column values, and those columns
 * can hold sub-controls such as combo boxes, numeric spinners, colour selectors and date-time
 * pickers. All editing and drag permissions live as EditMode bits in one field; each boolean
 * property flips a single bit. In internal mode with sharing on, the class itself acts as the
 * ISubControlCollection over a sorted list keyed by sub-control id. AddNodesStructure then builds
 * the tree from a flat, depth-ordered item array and resolves each column's sub-control id against
 * that list, so sub-controls must be registered before the nodes that refer to them. In external
 * mode a caller-supplied ISubControl is attached instead, and the selection and drag overrides
 * refresh the views and toolbar.
 */
namespace QuaneRaControls {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.ComponentModel;
	using System.Windows.Forms;
	using QuaneRaControls.Common;
	using QuaneRaControls.Data;

	/// <summary>
	/// Implements both the tree-document interface and ISubControlCollection, which is why
	/// GetSharedControls can hand back this same object as the collection.
	/// </summary>
	public class ListDocTree : ListDocBox, IListTreeDocument, ISubControlCollection {

		/// <summary>
		/// Keyed by integer sub-control id. It is null unless sharing is on, and ShareSubControls
		/// reports sharing purely from whether it is null. The explicit interface members further
		/// down dereference it without a null check.
		/// </summary>
		private SortedList				_sharedControls;
		/// <summary>
		/// Sub-control source for external mode, set only through AttachSubControlData and read
		/// back through SubControls.
		/// </summary>
		private ISubControl				_controlData;

		/// <summary>
		/// When true, ids come from _controlCounter and any id a caller passes is replaced. When
		/// false, the AddSubControl overloads that take no id throw.
		/// </summary>
		private bool					_autoControlID;
		/// <summary>
		/// Next automatic id. It is only ever incremented, and neither RemoveSubControl nor
		/// RemoveAll lowers it, so an automatic id is not handed out twice.
		/// </summary>
		private int						_controlCounter;

		private bool					_useSubControls;
		private EditMode				_editMode;
		private string					_defaultNodeName;


		public ListDocTree() : this(DocDataMode.Internal, 0) { }

		public ListDocTree(DocDataMode docMode, int columnCount) : base(docMode, columnCount) {
			_sharedControls = null;
			_autoControlID = true;
			_controlCounter = 0;
			_controlData = null;
			_useSubControls = false;
			// Starts with drag-out and keep-editing-on-invalid-name enabled, and every other edit
			// permission off.
			_editMode = EditMode.NodeDragOut | EditMode.ContinueEditWhenInvalidate;
			_defaultNodeName = "New item";
		}

		protected override void CreateRoot() {
			TreeNodeExt2 root = new TreeNodeExt2(this);
			// The root node is created already flagged as a parent, visible and open.
			root.SetFlags(NodeStateBits.bitParent | NodeStateBits.bitVisible | NodeStateBits.bitOpen, 0);
			RootNode = root;
		}

		[Browsable(true), DefaultValue(false), Description("Determines whether the data columns in the document can contain sub-controls.")]
		public bool AllowSubControls {
			get { return _useSubControls; }
			// Turning this off discards the shared list. Turning it on does not create one;
			// ShareSubControls must be set afterwards.
			set {
				_useSubControls = value;
				if(value == false && _sharedControls != null) {
					_sharedControls.Clear();
					_sharedControls = null;
				}
			}
		}			
		
		[Browsable(true), DefaultValue(EditMode.None), Description("Specifies the mode of editing the nodes in the attached view(s).")]
		public EditMode NodeEditMode {
			get { return _editMode; }
			set { _editMode = value; }
		}

		[Browsable(true), DefaultValue(false), Description("Determines whether the user can edit node text in the attached view control.")]
		public bool AllowNodeEdit {
			// Like each boolean property below, this tests or sets one EditMode bit and leaves the
			// rest alone. For example, from NodeDragOut|ContinueEditWhenInvalidate, setting true
			// gives NodeDragOut|ContinueEditWhenInvalidate|NodeEdit.
			get { return (_editMode & EditMode.NodeEdit) != 0; }
			set { 
				if(value == true) {
					_editMode |= EditMode.NodeEdit;
				} else {
					_editMode &= ~EditMode.NodeEdit;
				}
			}
		}
		[Browsable(true), DefaultValue(false), Description("Determines whether the user can edit text of node columns in the attached view control.")]
		public bool AllowColumnEdit {
			get { return (_editMode & EditMode.ColumnEdit) != 0; }
			set {
				if(value == true) {
					_editMode |= EditMode.ColumnEdit;
				} else {
					_editMode &= ~EditMode.ColumnEdit;
				}
			}
		}
		[Browsable(true), DefaultValue(false), Description("Determines whether the user can add a new node in the attached view control.")]
		public bool AllowNodeAdding {
			get { return (_editMode & EditMode.NodeAdd) != 0; }
			set {
				if(value == true) {
					_editMode |= EditMode.NodeAdd;
				} else {
					_editMode &= ~EditMode.NodeAdd;
				}
			}
		}
		[Browsable(true), DefaultValue(false), Description("Determines whether the user can delete a node in the attached view control.")]
		public bool AllowNodeDeleting {
			get { return (_editMode & EditMode.NodeDelete) != 0; }
			set {
				if(value == true) {
					_editMode |= EditMode.NodeDelete;
				} else {
					_editMode &= ~EditMode.NodeDelete;
				}
			}
		}
		[Browsable(true), DefaultValue(false), Description("Specifies whether the node added by the user will be generated externally or automatically by the document.")]
		public bool AddNodeExternal {
			get { return (_editMode & EditMode.AddExternal) != 0; }
			set {
				if(value == true) {
					_editMode |= EditMode.AddExternal;
				} else {
					_editMode &= ~EditMode.AddExternal;
				}
			}
		}
		[Browsable(true), DefaultValue(false), Description("Specifies whether the node added by the user will be added as a child node to the node where the adding operation took place.")]
		public bool AddNodeAsChild {
			get { return (_editMode & EditMode.AddAsChild) != 0; }
			set {
				if(value == true) {
					_editMode |= EditMode.AddAsChild;
				} else {
					_editMode &= ~EditMode.AddAsChild;
				}
			}
		}
		[Browsable(true), DefaultValue(false), Description("Specifies whether the newly added node will inherit column data from its parent node.")]
		public bool AddNodeInheritColumns {
			get { return (_editMode & EditMode.AddParentInherit) != 0; }
			set { 
				if(value == true) {
					_editMode |= EditMode.AddParentInherit;
				} else {
					_editMode &= ~EditMode.AddParentInherit;
				}
			}
		}

		[Browsable(true), DefaultValue(false), Description("Specifies whether the edit mode will be set for the newly added node.")]
		public bool AddNodeAndEdit {
			get { return (_editMode & EditMode.AddAndEdit) != 0; }
			set {
				if(value == true) {
					_editMode |= EditMode.AddAndEdit;
				} else {
					_editMode &= ~EditMode.AddAndEdit;
				}
			}
		}

		[Browsable(true), DefaultValue("New item"), Description("Determines the default name used for the newly added node when no node name was specified by the user.")]
		public string DefaultAddedNodeName {
			get { return _defaultNodeName; }
			set {
				// Null and the empty string are both rejected, and both with
				// ArgumentNullException.
				if(String.IsNullOrEmpty (value)) {
					throw new ArgumentNullException();
				}
				_defaultNodeName = value;
			}
		}

		[Browsable(true), DefaultValue(false), Description("Specifies whether the nodes can be dragged and dropped into the list view control.")]
		public bool AllowNodeDraggingIn {
			get { return (_editMode & EditMode.NodeDragIn) != 0; }
			set {
				if(value == true) {
					_editMode |= EditMode.NodeDragIn;
				} else {
					_editMode &= ~EditMode.NodeDragIn;
				}
			}
		}

		[Browsable(true), DefaultValue(true), Description("Specifies whether the nodes can be dragged out from the list view control.")]
		public override bool AllowNodeDraggingOut {
			get { return (_editMode & EditMode.NodeDragOut) != 0; }
			set { 
				// The base DragOut property is updated along with the flag bit.
				DragOut = value;
				if(value == true) {
					_editMode |= EditMode.NodeDragOut;
				} else {
					_editMode &= ~EditMode.NodeDragOut;
				}
			}
		}

		[Browsable(true), DefaultValue(false), Description("Specifies whether the nodes can be moved by drag&drop operations within the list view control.")]
		public bool AllowNodeMoving {
			get { return (_editMode & EditMode.NodeMove) != 0; }
			set {
				if(value == true) {
					_editMode |= EditMode.NodeMove;
				} else {
					_editMode &= ~EditMode.NodeMove;
				}
			}
		}

		[Browsable(true), DefaultValue(false), Description("Specifies whether the nodes can be copied when moved within the list view control.")]
		public bool AllowNodeCopyAndMove {
			get { return (_editMode & EditMode.NodeCopyAndMove) != 0; }
			set {
				if(value == true) {
					_editMode |= EditMode.NodeCopyAndMove;
				} else {
					_editMode &= ~EditMode.NodeCopyAndMove;
				}
			}
		}

		[Browsable(true), DefaultValue(true), Description("Specifies whether control remains in edit mode when new name is not valid.")]
		public bool ContinueEditWhenInvalidate {
			get { return (_editMode & EditMode.ContinueEditWhenInvalidate) != 0; }
			set {
				if(value == true) {
					_editMode |= EditMode.ContinueEditWhenInvalidate;
				} else {
					_editMode &= ~EditMode.ContinueEditWhenInvalidate;
				}
			}
		}

		[Browsable(true), DefaultValue(false), Description("Tells the document whether to use the shared sub-controls data in internal data mode.")]
		public bool ShareSubControls {
			get { return (_sharedControls != null); }
			set {
				// Only allowed in internal mode once AllowSubControls is true; otherwise it
				// throws, even when switching sharing off. Switching on while a list already
				// exists keeps its entries.
				if(this.DocMode != DocDataMode.Internal || !_useSubControls)
					throw new InvalidOperationException();
				if(value == true && _sharedControls == null)
					_sharedControls = new SortedList();
				if(value == false && _sharedControls != null) {
					_sharedControls.Clear();
					_sharedControls = null;
				}
			}
		}
		[Browsable(true), DefaultValue(true), Description("Determines whether the document generates ids for shared sub-controls automatically.")]
		public bool GenerateSubControlID {
			get { return _autoControlID; }
			set { _autoControlID = value; }
		}

		[Browsable(false)]
		public bool HasErrors {
			// True if any element of Nodes reports errors. Cast throws if an element is not a
			// TreeNodeExt2.
			get { return Nodes.Cast<TreeNodeExt2>().Any(node => node.HasErrors); }
		}
		
		public ISubControlCollection GetSharedControls() {
			// Returns null outside internal mode or while sharing is off, so callers must check
			// for null before using the collection.
			if(this.DocMode != DocDataMode.Internal || _sharedControls == null)
				return null;
            return this;
		}

		public void AttachSubControlData(ISubControl controlData) {
			// Only valid in external mode with AllowSubControls set; a null argument is rejected.
			if(DocMode != DocDataMode.External || !_useSubControls)
				throw new InvalidOperationException();
			if(controlData == null)
				throw new ArgumentNullException();
			_controlData = controlData;
		}

		// be careful! do not call base method
		// in document with local sub-controls!
		public override bool AddNodesStructure(TreeItemDataExt[] items) {
			// Always throws, so loading must go through the TreeItemDataExt2 overload, which
			// resolves sub-control ids.
			throw new InvalidOperationException();
		}


		/// <summary>
		/// Recursive descent over a pre-ordered flat array, with pos shared by reference across
		/// calls. For a parent at level L, an item at L+1 becomes its child, a deeper item recurses
		/// under the most recently added child, and an item at L or shallower ends this call.
		/// Example with parent level 0 and item levels 1,2,2,1: item 0 is added, items 1 and 2 are
		/// added by the recursive call under item 0, which then stops at item 3, and the outer loop
		/// adds item 3.
		/// </summary>
		private void AddChilds(TreeItemDataExt2[] items, ITreeNodeExt2 parent, ref int pos) {
			TreeItemExt2 newItem;
			ITreeNodeExt2 newParent = null;
			while(pos < items.GetLength(0)) {
				if(items[pos].Level == (parent.Level + 1)) {
					newItem = new TreeItemExt2(items[pos], ColumnIDs.Count);
					newParent = (ITreeNodeExt2)parent.AddChild(newItem,
					items[pos].Level);
					// A node without column texts inherits every column from its parent.
					if(items[pos].ColumnTexts == null) {
						newParent.SetColumnInheritation(true);
					} else {
						// With an inheritance mask, the node starts by inheriting all columns and
						// then takes its own data only where the mask is false. The arrays are
						// indexed by column position i, which ColumnIDs maps to a column id.
						if(items[pos].ColumnInheritation != null) {
							newParent.SetColumnInheritation(true);
							int columnID;
							if(items[pos].SubControlIDs == null) {
								for(int i = 0; i < ColumnIDs.Count; i++) {
									if(!items[pos].ColumnInheritation[i]) {
										columnID = (int)ColumnIDs[i];
										newParent.SetColumnInheritation(columnID, false);
										newItem.SetColumnText(columnID,
										items[pos].ColumnTexts[i]);
									}
								}
							} else {
								for(int i = 0; i < ColumnIDs.Count; i++) {
									if(!items[pos].ColumnInheritation[i]) {
										columnID = (int)ColumnIDs[i];
										newParent.SetColumnInheritation(columnID, false);
										// A value of -1 marks a plain text column; any other value
										// is a key into _sharedControls.
										if(items[pos].SubControlIDs[i] == -1) {
											newItem.SetColumnType(columnID, ColumnType.Text);
											newItem.SetColumnText(columnID,
											items[pos].ColumnTexts[i]);
										} else {
											SubControlData subControl;
											// The SortedList indexer yields null for a missing
											// key, so an unknown id throws
											// ArgumentOutOfRangeException. That is an
											// ArgumentException, which AddNodesStructure catches.
											if((subControl = _sharedControls[items[pos].SubControlIDs[i]] as SubControlData) == null)
												throw new ArgumentOutOfRangeException();
											newItem.SetColumnType(columnID, subControl.Type);
											newItem.SetSubControl(columnID, subControl);
											newParent.SetColumnText(columnID, items[pos].ColumnTexts[i]);
										}
									}
								}
							}
						} else {
							// Without a mask every column is set explicitly, and SubControlIDs is
							// required; texts alone raise ArgumentException.
							if(items[pos].SubControlIDs != null) {
								for(int i = 0; i < ColumnIDs.Count; i++) {
									int columnID = (int)ColumnIDs[i];
									if(items[pos].SubControlIDs[i] == -1) {
										newItem.SetColumnType(columnID, ColumnType.Text);
										newItem.SetColumnText(columnID,
										items[pos].ColumnTexts[i]);
									} else {
										SubControlData subControl;
										if((subControl = _sharedControls[items[pos].SubControlIDs[i]] as SubControlData) == null)
											throw new ArgumentOutOfRangeException();
										newItem.SetColumnType(columnID, subControl.Type);
										newItem.SetSubControl(columnID, subControl);
										newParent.SetColumnText(columnID, items[pos].ColumnTexts[i]);
									}
								}
							} else {
								throw new ArgumentException();
							}
						}
					}
					// An item id of -1 asks the document to generate one.
					newParent.ID = (items[pos].Id == -1) ? GenerateId() :
					items[pos].Id;
					// pos advances only when an item is consumed here; recursive calls advance it
					// through the shared reference.
					pos++;
				} else if(items[pos].Level > (parent.Level + 1)) {
					// A level jump with no preceding sibling to hang it under, for example levels
					// 1,3 or a first item at level 2, has no parent node.
					if(newParent == null)
						throw new ArgumentException();
					AddChilds(items, newParent, ref pos);
				} else if(items[pos].Level <= parent.Level) {
					// pos is left on this item so a shallower caller can place it.
					break;
				}
			}
		}
		/// <summary>
		/// Requires internal mode with sharing on. A null or empty array throws
		/// ArgumentNullException.
		/// </summary>
		public bool AddNodesStructure(TreeItemDataExt2[] items) {
			if(this.DocMode != DocDataMode.Internal || _sharedControls == null)
				throw new InvalidOperationException();
			if(items == null || items.Length == 0)
				throw new ArgumentNullException();

			// The rebuild runs inside a DocumentUpdateDisabler scope, which is disposed on every
			// exit path, including the early returns.
			using(new DocumentUpdateDisabler(this)) {
				// Existing nodes are removed before loading and are not restored. On an argument
				// or operation error the partly built children are removed, leaving an empty tree
				// and a false result; other exception types propagate.
				RemoveAll();
				try {
					int i = 0;
					AddChilds(items, RootNode as ITreeNodeExt2, ref i);
				} catch(InvalidOperationException) {
					RootNode.RemoveChilds(true);
					return false;
				} catch(ArgumentException) {
					RootNode.RemoveChilds(true);
					return false;
				}
			}
			return true;
		}

		System.Collections.IEnumerator ISubControlCollection.GetEnumerator() {
			// These explicit members are reached through GetSharedControls, which only returns
			// this object while _sharedControls is non-null.
			return (_sharedControls.GetEnumerator ());
		}
		int ISubControlCollection.Count {
			get { return _sharedControls.Count; }
		}
		ISubControlData ISubControlCollection.this[int id] {
			get {
				// A missing id gives ArgumentOutOfRangeException rather than null.
				if(!_sharedControls.Contains(id))
					throw new ArgumentOutOfRangeException();
				return (_sharedControls[id] as ISubControlData);
			}
		}
		ISubControlData ISubControlCollection.AddSubControl(ColumnType type) {
			if(!_autoControlID)
				throw new InvalidOperationException();
			// Text columns are rejected here. Ids start at 0, because the counter is
			// post-incremented.
			if(type == ColumnType.Text)
				throw new ArgumentOutOfRangeException();
			SubControlData subControl;
			subControl = new SubControlData(_controlCounter++, type) ;
			_sharedControls.Add(subControl.ID, subControl);
			return (subControl);
		}
		ISubControlData ISubControlCollection.AddSubControl(ColumnType type,
				ICollection items) {
			if(!_autoControlID)
				throw new InvalidOperationException();
			// Only ComboBox and ColorSelector take item lists, and the list needs at least one
			// item.
			if(type != ColumnType.ComboBox && type != ColumnType.ColorSelector)
				throw new ArgumentOutOfRangeException();
			if(items == null || items.Count == 0)
				throw new ArgumentOutOfRangeException();
			SubControlData subControl;
			subControl = new SubControlData(_controlCounter++, type);
			_sharedControls.Add(subControl.ID, subControl);
			subControl.SetItems(items);
			return (subControl);
		}
		ISubControlData ISubControlCollection.AddSubControl(decimal minimum,
				decimal maximum, decimal step) {
			if(!_autoControlID)
				throw new InvalidOperationException();
			var subControl = new SubControlData(_controlCounter++,
				ColumnType.NumericUpDown);
			_sharedControls.Add(subControl.ID, subControl);
			// The numeric bounds and step are stored as given; this method does not compare them.
			subControl.NumericMinimum = minimum;
			subControl.NumericMaximum = maximum;
			subControl.NumericStep = step;
			return (subControl);
		}
		ISubControlData ISubControlCollection.AddSubControl(DateTime start,
				DateTime end, DateTimePickerFormat format) {
			if(!_autoControlID)
				throw new InvalidOperationException();
			SubControlData subControl;
			subControl = new SubControlData(_controlCounter++,
			ColumnType.DateTimeSelector);
			_sharedControls.Add(subControl.ID, subControl);
			subControl.DateTimeStart = start;
			subControl.DateTimeEnd = end;
			subControl.DateTimeFormat = format;
			return (subControl);
		}
		ISubControlData ISubControlCollection.AddSubControl(int id, ColumnType type) {
			SubControlData subControl;
			// In automatic mode the supplied id is replaced. For example, with the counter at 3, a
			// call with id 10 creates id 3 and leaves the counter at 4. In manual mode a duplicate
			// id is rejected.
			if(_autoControlID)
				id = _controlCounter++;
			else {
				if(_sharedControls.Contains(id))
					throw new ArgumentOutOfRangeException();
			}
			if(type == ColumnType.Text)
				throw new ArgumentOutOfRangeException();
			if(_sharedControls.Contains(id) == true)
				throw new ArgumentOutOfRangeException();
			subControl = new SubControlData(id, type);
			_sharedControls.Add(id, subControl);
			return (subControl);
		}
		ISubControlData ISubControlCollection.AddSubControl(int id,
				ColumnType type, ICollection items) {
			SubControlData subControl;
			if(_autoControlID)
				id = _controlCounter++;
			else {
				if(_sharedControls.Contains(id))
					throw new ArgumentOutOfRangeException();
			}
			if(type != ColumnType.ComboBox && type != ColumnType.ColorSelector)
				throw new ArgumentOutOfRangeException();
			if(items == null || items.Count == 0)
				throw new ArgumentOutOfRangeException();
			subControl = new SubControlData(id, type);
			_sharedControls.Add(id, subControl);
			subControl.SetItems(items);
			return (subControl as ISubControl);
		}
		ISubControlData ISubControlCollection.AddSubControl(int id,
				decimal minimum, decimal maximum, decimal step) {
			SubControlData subControl;
			if(_autoControlID)
				id = _controlCounter++;
			else {
				if(_sharedControls.Contains(id))
					throw new ArgumentOutOfRangeException();
			}
			subControl = new SubControlData(id, ColumnType.NumericUpDown);
			_sharedControls.Add(subControl.ID, subControl);
			subControl.NumericMinimum = minimum;
			subControl.NumericMaximum = maximum;
			subControl.NumericStep = step;
			return (subControl);
		}
		ISubControlData ISubControlCollection.AddSubControl(int id, DateTime start,
				DateTime end, DateTimePickerFormat format) {
			SubControlData subControl;
			if(_autoControlID)
				id = _controlCounter++;
			else {
				if(_sharedControls.Contains(id))
					throw new ArgumentOutOfRangeException();
			}
			subControl = new SubControlData(id, ColumnType.DateTimeSelector);
			_sharedControls.Add(subControl.ID, subControl);
			subControl.DateTimeStart = start;
			subControl.DateTimeEnd = end;
			subControl.DateTimeFormat = format;
			return (subControl);
		}


		void ISubControlCollection.RemoveSubControl(int id) {
			if(id < 0)
				throw new ArgumentOutOfRangeException();
			_sharedControls.Remove(id);
		}

		void ISubControlCollection.RemoveAll() {
			_sharedControls.Clear();
		}
		
		public override void DragNodes(IDataObject data) {
			// Dragging starts only if moving or drag-out is permitted. DragOut is raised just for
			// the base call and cleared after it.
			if((_editMode & EditMode.NodeMove) != 0 || (_editMode & EditMode.NodeDragOut) != 0) {
				DragOut = true;
				base.DragNodes(data);
				DragOut = false;
			}
		}

		public override ITreeNode SelectNode(int id) {
			ITreeNode node;
			node = base.SelectNode(id);
			// Every attached view, and through UpdateAllViews the toolbar, is refreshed after the
			// base selection.
			this.UpdateAllViews();
			return (node);
		}
		public override ITreeNode SelectNode(int id, bool activate,
				int columnID) {
			ITreeNodeExt2 node;
			node = base.SelectNode(id, activate, columnID) as ITreeNodeExt2;
			// A column id of -1 selects the whole row, so any column selection on the node is
			// cleared.
			if(node != null && columnID == -1) {
				node.SelectedColumns.Clear();
			}
			this.UpdateAllViews();
			return (node);
		}
		internal override string GetDefaultDropData(ITreeNodeCollection
				nodes) {
			// Full-row selection in the first view uses the base format. Otherwise each node's
			// selected column texts are joined by tabs, with one line per node.
			if(Views.First.FullRowSelect)
				return (base.GetDefaultDropData(nodes));
			var data = new System.Text.StringBuilder();
			foreach(ITreeNodeExt2 node in nodes) {
				foreach(int columnID in node.SelectedColumns) {
					data.Append(node.GetColumnText(columnID));
					data.Append("\t");
				}
				// Trims the tab after each node's last column. For node A with columns "x","y" and
				// node B with "z", the data builds "x\ty\n" then "x\ty\nz\n", and the final trim
				// below leaves "x\ty\nz".
				if(data.Length > 0 && data[data.Length - 1] == '\t')
					data.Remove(data.Length - 1, 1);
				data.Append("\n");
			}
			if(data.Length > 0)
				data.Remove(data.Length - 1, 1);
			return (data.ToString());
		}
		internal ISubControl SubControls {
			get { return (_controlData); }
		}
		internal SortedList SharedControls {
			get { return (_sharedControls); }
		}
		internal override void UpdateAllViews() {
			// The toolbar is updated before the base view update.
			Views.UpdateToolbar();
			base.UpdateAllViews();
		}
	}
}
