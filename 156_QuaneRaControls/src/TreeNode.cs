using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using QuaneRaControls.Common;
using QuaneRaControls.NodeStyles;

namespace QuaneRaControls
{
    /// <summary>
    /// Represents the node.
    /// </summary>
    [DebuggerDisplay("Text:{Text}, ID:{ID}")]
    internal class TreeNode : Node, ITreeNode
    {
        /// <summary>
        /// Owning document; supplies the data mode, sorting settings, buffer size, the Events sink
        /// and the Views that every Fire method below calls.
        /// </summary>
        private readonly ListDocBase _document;
        private readonly NodeStyle _style;
        private readonly TextWidthCache _twcache;
        /// <summary>
        /// Data provider for this node; null until AddChild(ITreeItemData), CreateItem,
        /// ChangeProvider or Clone assigns it, and most getters below dereference it without a null
        /// check.
        /// </summary>
        private ITreeItemData _itemData;
        /// <summary>
        /// The same object as _itemData cast to ITreeItemEvent, or null; SetExtMembers and
        /// ChangeProvider refresh it whenever _itemData is assigned through them.
        /// </summary>
        private ITreeItemEvent _itemEvents;

		// nested classes
		private class EmptyTreeNode : TreeNode
		{
			/// <summary>
			/// Every setter is a no-op and Text, ToolTip and the icons report empty or -1, so
			/// writes through Empty never change the shared instance.
			/// </summary>
			public override bool IsParent {set {}}
			public override bool Visible {set {}}
			public override bool Opened {set {}}
            public override bool Selected {set {}}
            public override bool Active {set { }}
            public override bool Disabled {set { }}
            public override bool ReadOnly {set { }}
            public override bool IsSelectable {set { }}
            public override string Text { get { return string.Empty; } set { } }
            public override string ToolTip { get { return string.Empty; } set { } }
            public override int StandardIcon { get { return -1; } set { } }
            public override int HighlightIcon { get { return -1; } set { } }
            public override int OpenedIcon { get { return -1; } set { } }
            public override int OpenedHighlightIcon { get { return -1; } set { } }
			public override int ID {set {}}
			public override int Index {set {}}
			public override int Level {set {}}

            /// <summary>
            /// Every AddChild overload returns null here, so callers working on a possibly empty
            /// node must check the result.
            /// </summary>
            public override ITreeNode AddChild(string name) { return null; }
            public override ITreeNode AddChild(string name, bool childIsParent, int childLevel) { return null; }
            public override ITreeNode AddChild(string name, bool childIsParent, int childLevel, object userData) { return null; }
            public override ITreeNode AddChild(string name, string tooltipText, bool childIsParent, int childLevel) { return null; }
            public override ITreeNode AddChild(string name, int[] icons, bool iconCheckBox) { return null; }
            public override ITreeNode AddChild(string name, int[] icons, bool iconCheckBox, bool childIsParent, int childLevel) { return null; }
            public override ITreeNode AddChild(string name, int[] icons, bool iconCheckBox, bool childIsParent, int childLevel, bool selectable) { return null; }

			/// <summary>
			/// Returns the shared empty collection instead of building a TreeNodeCollection.
			/// </summary>
			public override INodeCollection GetChilds(bool recursive) { return TreeNodeCollection.Empty; }
			public override INodeCollection GetChilds(int maxLevel) { return TreeNodeCollection.Empty; }
			public override INodeCollection GetChilds(bool recursive, int startIndex, int endIndex) { return TreeNodeCollection.Empty;}

			/// <summary>
			/// With both flag writers empty, any base-class path that sets state bits leaves this
			/// node unchanged.
			/// </summary>
			protected override void SetFlag(NodeStateBits flag, bool val) {}
			public override void SetFlags(NodeStateBits bitAdd, NodeStateBits bitRemove) {}

			public override INode GetNextNode(bool visible, bool opened) { return null; }
			public override INode GetPreviousNode(bool visible, bool opened) { return null; }

			protected override void ExpandChildren(int maxLevel, bool fullExpand) {}
			public override void MoveNode(INode newParent, int position) {}

			/// <summary>
			/// Hands the child back without attaching it to any parent.
			/// </summary>
			protected override Node CreateChild(Node child) { return child; }
			protected override void Clone(Node node) { }
		}

        /// <summary>
        /// Shared read-only lists returned by SelectedColumns; a node at this level reports either
        /// no column or column 0.
        /// </summary>
        private static readonly IList<int> EmptyList = new List<int>(0).AsReadOnly();
        private static readonly IList<int> ColumnIdList = new List<int>{0}.AsReadOnly();

		/// <summary>
		/// Single shared instance; it is built through the private constructor, so its document,
		/// style and cache fields stay null.
		/// </summary>
		public static readonly TreeNode Empty = new EmptyTreeNode();

		private TreeNode() {}

		/// <summary>
		/// Child constructor; the style starts from AbstractNodeStyle.Empty and the width cache is
		/// bound to this node, but _itemData stays null, so the creator must assign it before
		/// SetExtMembers runs.
		/// </summary>
		protected TreeNode(ListDocBase document, TreeNode parent)
			:base(document, parent)
		{
			_document = document;
			_itemData = null;
			_itemEvents = null;
			_style = new NodeStyle(AbstractNodeStyle.Empty);
            _twcache = new TextWidthCache(this);
		}

        /// <summary>
        /// Constructor for a node without a parent.
        /// </summary>
        internal TreeNode(ListDocBase document) : base(document, null, 0)
		{
			_document = document;
			_itemData = null;
			_itemEvents = null;
			_style = new NodeStyle(AbstractNodeStyle.Empty);
            _twcache = new TextWidthCache(this);
		}

		private void InvariantMethod()
		{
            // invariant
		}

		/// <summary>
		/// Each overload builds a new TreeNodeCollection over this node's children on every call,
		/// passing the recursion flag, maximum level or index range straight through.
		/// </summary>
		public override INodeCollection GetChilds(bool recursive)
		{
			NodeCollection nc = new TreeNodeCollection(_document, this, recursive);
			return nc;
		}

		public override INodeCollection GetChilds(int maxLevel)
		{
			NodeCollection nc = new TreeNodeCollection(_document, this, maxLevel);
			return nc;
		}

		public override INodeCollection GetChilds(bool recursive, int startIndex, int endIndex)
		{
			NodeCollection nc = new TreeNodeCollection(_document, this, recursive, startIndex, endIndex);
			return nc;
		}

        /// <summary>
        /// After the base move, an append (position -1) into a parent that has SortNeeded set while
        /// the document sorts makes the parent re-sort and marks the document order dirty; an
        /// explicit position keeps the placement the caller asked for.
        /// </summary>
        public override void MoveNode(INode newParent, int position)
        {
			base.MoveNode(newParent, position);
			// The cast expects the new parent to be a TreeNode.
			TreeNode parent = (TreeNode)this.Parent;
			if (position == -1 && parent.SortNeeded && _document.SortingOrder != SortOrder.None) 
			{
				parent.SortChildNodes(false, false);
				((INodeContainer)_document).DirtyOrder = true;
			}
        }

		/// <summary>
		/// With bitParentAuto set, the node counts as a parent when the base says so or the item
		/// data reports any children, e.g. GetChildCount() of 3 gives true even before any child
		/// node exists; otherwise only the explicit bitParent decides.
		/// </summary>
		public override bool IsParent
		{
			get
			{
                bool returnValue;

				if (GetFlag(NodeStateBits.bitParentAuto))
					returnValue = base.IsParent || _itemData.GetChildCount() != 0;
				else
					returnValue = GetFlag(NodeStateBits.bitParent);

                return returnValue;
			}
			set
			{
				base.IsParent = value;
			}
		}

		public override bool Opened
		{
			get
			{
				return GetFlag(NodeStateBits.bitOpen);
			}
			set
			{
                bool added, r, branchOpen;
                int childc;

				// Setting the current state again does nothing and fires no events.
				if (GetFlag(NodeStateBits.bitOpen) == value)
					return;

                // Do not tolerate recursive calls
                if (GetFlag(NodeStateBits.bitInOpen))
                    return;

                // bitInOpen stays set until the end of the setter, so a handler that sets Opened
                // again during the events below returns at once.
                SetFlag(NodeStateBits.bitInOpen, true);

                // Dirty is cleared first and set true only on the paths that really open or close,
                // so a vetoed change leaves it false.
                Container.Dirty = false;

				if (value)
				{
					// May be vetoed by a view; in DynamicData mode it also loads the first buffer
					// page through FillBuffer(0).
					r = FireBranchOpening();

					if (r)
					{
						added = false;

						// LockCount is raised around child insertion and the visibility update and
						// lowered afterward.
						Container.LockCount = true;

						// Lazy population: only when no child node exists yet, the level is not -1
						// and the item data yields an enumerator, each enumerated ITreeItemData
						// becomes a child through AddChild(ITreeItemData).
						if (this.Children.Count == 0 && this.Level != -1 && _itemData.GetEnumerator() != null)
						{
							foreach (ITreeItemData item in _itemData)
							{
								this.AddChild(item);
								added = true;
							}
						}

						// If nothing was added, the node falls back to automatic parent detection
						// and bitOpen is not set, so the branch stays closed and IsParent is then
						// decided by the item data's child count.
						if (this.Children.Count == 0)
						{
							SetFlag(NodeStateBits.bitParentAuto, true);
							SetFlag(NodeStateBits.bitParent, false);
						}
						else if (!GetFlag(NodeStateBits.bitOpen))
						{
							// The count from GetChildCount(true, true, true) is passed to
							// VisibilityChanged as the positive change in visible rows.
							SetFlag(NodeStateBits.bitOpen, true);
							Container.VisibilityChanged( GetChildCount(true, true, true) );
						}

						Container.LockCount = false;

						Container.Dirty = true;

						// Children taken from enumeration clear DirtyOrder, so their enumeration
						// order stands.
						if (added)
							Container.DirtyOrder = false;

						FireBranchOpened();
					}
				}
				else
				{
					// Only the views can veto closing; item and document handlers are notified but
					// cannot stop it.
					branchOpen = FireBranchClosing();

					if (branchOpen)
					{
						Container.LockCount = true;

						// Counted while the branch is still open and its children still present,
						// so the negative change below matches what was shown.
						childc = GetChildCount(true, true, true);
						SetFlag(NodeStateBits.bitOpen, false);
						// Dynamic containers discard the child nodes instead of only hiding them;
						// the VisibilityChanged call is made only in the non-dynamic case.
						if (Container.IsDynamic)
						{
							RemoveChilds(true);
						}
						else
						{
							Container.VisibilityChanged(-childc);
						}

						Container.LockCount = false;

						SetFlag(NodeStateBits.bitOpen, false);

						Container.Dirty = true;

						FireBranchClosed();
					}
				}

                SetFlag(NodeStateBits.bitInOpen, false);
			}
		}

		/// <summary>
		/// Position among the loaded siblings plus the parent's IndexOffset, so in a paged branch
		/// it is absolute: with IndexOffset 100 the third loaded child reports 102; a node without
		/// a parent reports -1.
		/// </summary>
		public override int Index
		{
			get
			{
				int index;
				if (Parent != null)
				{
					TreeNode p = (TreeNode)Parent;
					index = p.Children.IndexOf(this) + p.IndexOffset;
				}
				else
					index = -1;

				return index;
			}
			// Converts back to a buffer-relative index before the base setter; a result greater
			// than Count becomes Count-1, e.g. with IndexOffset 100 and 10 loaded children, 115
			// becomes 9 while 110 stays 10.
			set
			{
                TreeNode parent = (TreeNode)Parent;
				int index = value - parent.IndexOffset;
				if (index > parent.Children.Count)
					index = parent.Children.Count-1;
				base.Index = index;
			}
		}

		/// <summary>
		/// In dynamic containers this is the total number of children, not the loaded ones: from
		/// the item data when it implements item events, otherwise from the document's
		/// NeedDynamicCount; FillBuffer and GetNodeAtOffset depend on this total.
		/// </summary>
		public override int ChildCount
		{
			get
			{
                int childCount;

				if (Container.IsDynamic)
				{
                    if (_itemEvents != null)
                    {
                        childCount = _itemData.GetChildCount();
                    }
                    else
                    {
                        // The shared Events object is given the document as Sender before every
                        // callback, here and in each Fire method.
                        _document.Events.Sender = _document;
                        childCount = _document.Events.NeedDynamicCount(this);
                    }
				}
                else
                {
				    childCount = base.ChildCount;
                }

                return childCount;
			}
		}

		/// <summary>
		/// Disabling also clears the selected and active bits, while enabling does not restore
		/// them; with AutoDisableChildren each loaded child is set through its own setter, so the
		/// change spreads down every loaded level.
		/// </summary>
		public override bool Disabled
		{
			get
			{
				return base.Disabled;
			}
			set
			{
                if (value)
                {
                    SetFlag(NodeStateBits.bitSelect, false);
                    SetFlag(NodeStateBits.bitActive, false);
                }

                SetFlag(NodeStateBits.bitDisabled, value);

                if (_document.AutoDisableChildren && Children.Count != 0)
                    foreach (TreeNode node in Children)
                        node.Disabled = value;

				Container.Dirty = true;
			}
		}

public ITreeNode Parent
{
get { return (ITreeNode)base.Parent; }
}

		/// <summary>
		/// Removing the checkbox also clears bitChecked but leaves bitPartialCheck; Dirty is raised
		/// only on a real change.
		/// </summary>
		public bool HasCheckBox
		{
			get
			{
				return GetFlag(NodeStateBits.bitCheckBox);
			}
			set
			{
				if (GetFlag(NodeStateBits.bitCheckBox) != value)
				{
					SetFlag(NodeStateBits.bitCheckBox, value);
					if (!value)
						SetFlag(NodeStateBits.bitChecked, false);
					((INodeContainer)_document).Dirty = true;
				}
			}
		}

		/// <summary>
		/// Partial check wins over checked when both bits are set.
		/// </summary>
		public CheckboxState CheckState
		{
			get
			{
                CheckboxState returnValue;

				if (GetFlag(NodeStateBits.bitPartialCheck))
					returnValue = CheckboxState.SemiChecked;
				else if (GetFlag(NodeStateBits.bitChecked))
					returnValue = CheckboxState.Checked;
				else
					returnValue = CheckboxState.Unchecked;

                return returnValue;
			}
			// The two bits are kept mutually exclusive; the change event is skipped when the
			// checkbox is disabled but the state still changes, and AutoCheckChildren pushes the
			// same value into each loaded child, each firing its own event.
			set
			{
				if (this.CheckState != value)
				{
					if (value == CheckboxState.Unchecked)
					{
						SetFlag(NodeStateBits.bitChecked, false);
						SetFlag(NodeStateBits.bitPartialCheck, false);
					}
					else if (value == CheckboxState.Checked)
					{
						SetFlag(NodeStateBits.bitChecked, true);
						SetFlag(NodeStateBits.bitPartialCheck, false);
					}
					else
					{
						SetFlag(NodeStateBits.bitPartialCheck, true);
						SetFlag(NodeStateBits.bitChecked, false);
					}

					if (_document.Events != null && !GetFlag(NodeStateBits.bitCheckDisabled))
					{
						_document.Events.Sender = _document;
						_document.Events.NodeCheckStateChanged(this);
					}
					
					if (_document.AutoCheckChildren && Children.Count != 0)
						foreach (TreeNode node in Children)
							node.CheckState = value;

					((INodeContainer)_document).Dirty = true;
				}
			}
		}

		/// <summary>
		/// Only a real change writes the flag and marks the document dirty.
		/// </summary>
		public bool CheckBoxDisabled
		{
			get
			{
				return GetFlag(NodeStateBits.bitCheckDisabled);
			}
			set
			{
				if (value != GetFlag(NodeStateBits.bitCheckDisabled))
				{
					SetFlag(NodeStateBits.bitCheckDisabled, value);
					((INodeContainer)_document).Dirty = true;
				}
			}
		}

		public IListBaseDocument Document
		{
			get
			{
				return _document;
			}
		}

		/// <summary>
		/// Reads come from the item data or give null; writes are refused in External mode and
		/// otherwise go to the TreeItem behind this node.
		/// </summary>
		public object UserData
		{
			get
			{
                if(_itemData != null)
				    return _itemData.GetUserData();

                return null;
			}
			set
			{
				if (_document.DataMode == DocDataMode.External)
					throw new InvalidOperationException();

				TreeItem item = _itemData as TreeItem;
				item.UserData = value;
			}
		}

		/// <summary>
		/// Null when no item data is attached; the setter refuses External mode and null, and marks
		/// the container dirty only when the name really changes.
		/// </summary>
		public virtual string Text
		{
			get
			{
                if (_itemData == null)
                    return null;

				return _itemData.GetText();
			}
			set
			{
				if (_document.DataMode == DocDataMode.External)
					throw new InvalidOperationException();

                if (value == null)
                    throw new ArgumentNullException();

				TreeItem item = _itemData as TreeItem;
				if (item.Name != value)
				{
					item.Name = value;
					Container.Dirty = true;
				}
			}
		}

		/// <summary>
		/// Read through FireNeedTooltip; unlike the icon setters, setting it does not mark the
		/// container dirty.
		/// </summary>
		public virtual string ToolTip
		{
			get
			{
                return FireNeedTooltip();
			}
			set
			{
				if (_document.DataMode == DocDataMode.External)
					throw new InvalidOperationException();

				TreeItem item = _itemData as TreeItem;
				item.Tooltip = value;
			}
		}

		/// <summary>
		/// The four icon properties read the index for their IconType from the item data; their
		/// setters work only in internal data mode and always mark the container dirty.
		/// </summary>
		public virtual int StandardIcon
		{
			get
			{
				return _itemData.GetIconIndex(IconType.Standard);
			}
			set
			{
				if (_document.DataMode == DocDataMode.External)
					throw new InvalidOperationException();

				TreeItem item = _itemData as TreeItem;
				item.SetIcon(IconType.Standard, value);

				Container.Dirty = true;
			}
		}

		public virtual int HighlightIcon
		{
			get
			{
				return _itemData.GetIconIndex(IconType.Highlight);
			}
			set
			{
				if (_document.DataMode == DocDataMode.External)
					throw new InvalidOperationException();

				TreeItem item = _itemData as TreeItem;
				item.SetIcon(IconType.Highlight, value);

				Container.Dirty = true;
			}
		}

		public virtual int OpenedIcon
		{
			get
			{
				return _itemData.GetIconIndex(IconType.Opened);
			}
			set
			{
				if (_document.DataMode == DocDataMode.External)
					throw new InvalidOperationException();

				TreeItem item = _itemData as TreeItem;
				item.SetIcon(IconType.Opened, value);

				Container.Dirty = true;
			}
		}

		public virtual int OpenedHighlightIcon
		{
			get
			{
				return _itemData.GetIconIndex(IconType.OpenedHighlight);
			}
			set
			{
				if (_document.DataMode == DocDataMode.External)
					throw new InvalidOperationException();

				TreeItem item = _itemData as TreeItem;
				item.SetIcon(IconType.OpenedHighlight, value);

				Container.Dirty = true;
			}
		}

		/// <summary>
		/// The raw item data is exposed only in External mode; in internal mode this gives null.
		/// </summary>
		public object Provider
		{
			get
			{
				if (_document.DataMode == DocDataMode.External)
					return _itemData;
				
				return null;
			}
		}


		/// <summary>
		/// Indexes the loaded children only, so in a paged branch index 0 is the child at
		/// IndexOffset; valid range is 0 to Count-1.
		/// </summary>
		public ITreeNode this[int index]
		{
			get
			{
				if (index < 0 || index > this.Children.Count-1)
					throw new ArgumentOutOfRangeException();

                return Children[index] as ITreeNode;
			}
		}

		public ITreeNode AddChild()
		{
            TreeNode returnValue = (TreeNode)CreateChild(null);
            returnValue.SetExtMembers();
            return returnValue;
        }

        /// <summary>
        /// The node keeps the caller's object, and SetExtMembers binds that object back to the node
        /// and picks up its event interface.
        /// </summary>
        public ITreeNode AddChild(ITreeItemData data)
        {
			if (data == null)
                throw new ArgumentNullException("data", "ITreeItemData must be valid object");

		    TreeNode returnValue = (TreeNode)CreateChild(null);
            returnValue._itemData = data;
            returnValue.SetExtMembers();
            return returnValue;
        }

        public ITreeNode AddChild(ITreeItemData data, bool childIsParent)
        {
            TreeNode returnValue = (TreeNode)AddChild(data);
            returnValue.IsParent = childIsParent;
            return returnValue;
        }

        /// <summary>
        /// The child level must be greater than this node's level: under a level-2 node, 3 or more
        /// is accepted and 2 throws.
        /// </summary>
        public ITreeNode AddChild(ITreeItemData data, int childLevel)
        {
            if (childLevel <= Level)
                throw new ArgumentOutOfRangeException("childLevel", "Incorrect node level. A child node cannot have level lower or equal to its parent level.");

            TreeNode returnValue = (TreeNode) AddChild(data);
            returnValue.Level = childLevel;
            return returnValue;
        }

        /// <summary>
        /// The checkbox flag is set directly, without marking the document dirty.
        /// </summary>
        public ITreeNode AddChild(ITreeItemData data, bool childIsParent, bool iconCheckBox, int childLevel)
        {
            if (childLevel <= Level)
                throw new ArgumentOutOfRangeException("childLevel", "Incorrect node level. A child node cannot have level lower or equal to its parent level.");

            TreeNode returnValue = (TreeNode)AddChild(data);
            returnValue.IsParent = childIsParent;

            if (iconCheckBox)
                returnValue.SetFlag(NodeStateBits.bitCheckBox, true);

            returnValue.Level = childLevel;
            return returnValue;
        }

		/// <summary>
		/// The string overloads wrap the name in a new TreeItem through CreateItem and call
		/// SetExtMembers once their other settings are applied.
		/// </summary>
		public virtual ITreeNode AddChild(string name)
		{
			TreeNode ni = CreateItem( name, null, null );
            ni.SetExtMembers();
            return ni;
		}

		public virtual ITreeNode AddChild(string name, bool childIsParent, int childLevel)
		{
            if (childLevel <= Level)
                throw new ArgumentOutOfRangeException("childLevel", "Incorrect node level. A child node cannot have level lower or equal to its parent level.");

			TreeNode ni = CreateItem( name, null, null );
			ni.IsParent = childIsParent;
			ni.Level = childLevel;
            ni.SetExtMembers();
            return ni;
		}

		public virtual ITreeNode AddChild(string name, bool childIsParent, int childLevel, object userData)
		{
            if (childLevel <= Level)
                throw new ArgumentOutOfRangeException("childLevel", "Incorrect node level. A child node cannot have level lower or equal to its parent level.");

			TreeNode ni = CreateItem( name, null, null );
			ni.IsParent = childIsParent;
			ni.Level = childLevel;
			TreeItem item = (TreeItem)ni._itemData;
			item.UserData = userData;
            ni.SetExtMembers();
            return ni;
		}

		public virtual ITreeNode AddChild(string name, string tooltipText, bool childIsParent, int childLevel)
		{
            if (childLevel <= Level)
                throw new ArgumentOutOfRangeException("childLevel", "Incorrect node level. A child node cannot have level lower or equal to its parent level.");

			TreeNode ni = CreateItem( name, null, null );
			ni.IsParent = childIsParent;
			ni.Level = childLevel;
			TreeItem item = (TreeItem)ni._itemData;
			item.Tooltip = tooltipText;
            ni.SetExtMembers();
            return ni;
		}

		/// <summary>
		/// The icon array goes to TreeItem.SetIcons unchanged.
		/// </summary>
		public virtual ITreeNode AddChild(string name, int[] icons, bool iconCheckBox)
		{
			TreeNode ni = CreateItem( name, null, null );
			TreeItem item = (TreeItem)ni._itemData;
			item.SetIcons( icons );
			if (iconCheckBox)
				ni.SetFlag( NodeStateBits.bitCheckBox, true );
            ni.SetExtMembers();
            return ni;
		}

		public virtual ITreeNode AddChild(string name, int[] icons, bool iconCheckBox, bool childIsParent, int childLevel)
		{
            if (childLevel <= Level)
                throw new ArgumentOutOfRangeException("childLevel", "Incorrect node level. A child node cannot have level lower or equal to its parent level.");

            // This overload's settings are applied after the inner call has already run
            // SetExtMembers.
            TreeNode ni = (TreeNode)AddChild(name, icons, iconCheckBox);
			ni.IsParent = childIsParent;
			ni.Level = childLevel;
			return ni;
		}

		/// <summary>
		/// Clearing bitSelectable makes CanSelectNode refuse this node.
		/// </summary>
		public virtual ITreeNode AddChild(string name, int[] icons, bool iconCheckBox, bool childIsParent, int childLevel, bool selectable)
		{
			TreeNode ni = (TreeNode)AddChild( name, icons, iconCheckBox, childIsParent, childLevel );
			if (!selectable)
				ni.SetFlag(NodeStateBits.bitSelectable, false);
			return ni;
		}

		/// <summary>
		/// Both lookups search through GetChildInternal with a predicate on the node ID or the
		/// text.
		/// </summary>
		public ITreeNode GetChild(int nodeId)
		{
			ITreeNode node = this.GetChildInternal<ITreeNode>( Predicates.ByID( nodeId ) );
			return node;
		}

		public ITreeNode GetChild(string name)
		{
			ITreeNode node = this.GetChildInternal<ITreeNode>( Predicates.ByText( name ) );
			return node;
		}

		/// <summary>
		/// Scans the loaded direct children only and returns the first whose UserData is a
		/// TUserData accepted by the predicate, or null.
		/// </summary>
		public ITreeNode GetChild<TUserData>(Predicate<TUserData> match)
		{
			ITreeNode node = null;

			foreach (ITreeNode item in Children)
			{
				if (item.UserData is TUserData && match( (TUserData)item.UserData ))
				{
					node = item;
					break;
				}
			}

			return node;
		}

		/// <summary>
		/// itemIsIndex decides whether the number is a child position or a node ID.
		/// </summary>
		public void RemoveChild(int item, bool itemIsIndex, bool recursive)
		{
			if (itemIsIndex)
				RemoveChild(item, recursive);
			else
				RemoveChildByID(item, recursive);
		}

		public void RemoveChild(string name, bool recursive)
		{
			this.RemoveChild<TreeNode>( Predicates.ByText( name ), recursive );
		}

		/// <summary>
		/// Walks up until a node has exactly the requested level, e.g. from level 3 asking for 1
		/// visits the parent and then the grandparent; since child levels may skip values, a level
		/// no ancestor has ends the walk at null and returns null.
		/// </summary>
		public ITreeNode GetParentAtLevel(int parentLevel)
		{
			if (parentLevel < 0 || parentLevel >= Level)
				throw new ArgumentOutOfRangeException("parentLevel", "Requested level is incorrect.");

			TreeNode tn = this;

			while (tn.Level != parentLevel)
			{
				tn = tn.Parent as TreeNode;
				if (tn == null)
					return null;
			}

			return tn;
		}

		/// <summary>
		/// Only marks the container dirty; redrawing is left to whoever watches that flag.
		/// </summary>
		public virtual void Refresh()
		{
			Container.Dirty = true;
		}

		/// <summary>
		/// Width measurement goes through the per-node cache.
		/// </summary>
		internal int GetTextWidth(Graphics g, Styles.VisualStyle activeStyle, ListViewBase.DrawInfo dinfo)
		{
			int returnValue = _twcache.GetWidth(g, activeStyle,dinfo);
		    return returnValue;
        }

		/// <summary>
		/// Creates a TreeNode under this node when no child is given, then lets the base attach it.
		/// </summary>
		protected override Node CreateChild(Node child)
		{
			if (child == null)
				child = new TreeNode(_document, this);
			return base.CreateChild(child);
		}

		/// <summary>
		/// Unlike CreateChild, the item data is assigned before the base attaches the node, so it
		/// is already there during attachment.
		/// </summary>
		protected virtual TreeNode CreateItem(string name, TreeNode child, TreeItem item)
		{
			if (child == null)
				child = new TreeNode(_document, this);

			if (item == null)
				item = new TreeItem(name);

			child._itemData = item;

			return base.CreateChild(child) as TreeNode;
		}

		/// <summary>
		/// Replaces the data source after the base has handled the change, then binds the new
		/// provider to this node and refreshes the cached event interface.
		/// </summary>
		protected override void ChangeProvider(ITreeItemData data)
		{
			base.ChangeProvider(data);

			_itemData = data;
			_itemData.SetTreeNode(this);
			_itemEvents = _itemData as ITreeItemEvent;
		}

		/// <summary>
		/// Must run after _itemData is set: it binds the data to this node and caches its event
		/// interface before the base runs.
		/// </summary>
		protected override void SetExtMembers()
		{
			_itemData.SetTreeNode(this);
			_itemEvents = _itemData as ITreeItemEvent;

			base.SetExtMembers();
		}

		/// <summary>
		/// In internal mode the source's TreeItem is cloned only when this node has no data yet; in
		/// external mode both nodes share one provider object, and both paths then rebind through
		/// SetExtMembers.
		/// </summary>
		protected override void Clone(Node node)
		{
			if (_document.DataMode == DocDataMode.Internal)
			{
				if (_itemData == null)
					_itemData = ((((TreeNode)node)._itemData) as TreeItem).Clone(null);
			}
			else			
			{
				_itemData = ((TreeNode)node)._itemData;
			}
			base.Clone(node);
            SetExtMembers();
		}

		/// <summary>
		/// Slides the window of loaded children so that it starts at startIndex and holds up to
		/// DataBufferSize nodes, asking listeners through FireNeedDynamicData to add the missing
		/// ones, which they append as children.
		/// </summary>
		protected override void FillBuffer(int startIndex)
		{
			// The window already starts there and has nodes loaded, so nothing is fetched.
			if (IndexOffset == startIndex && Children.Count != 0)
				return;
			
			int bufferSize = _document.DataBufferSize;

			int childc = ChildCount;

			bool prep = false;

			// When the whole branch is smaller than one buffer, childc items are requested from
			// startIndex without any window bookkeeping.
			if (childc < bufferSize)
			{
				FireNeedDynamicData(startIndex, childc);
				return;
			}

            // Int32.MaxValue asks for the last page: with 1000 children and a buffer of 100 the
            // start becomes 900.
            if (startIndex == Int32.MaxValue)
                startIndex = childc - bufferSize;

			// Clamps the start into the range 0 to childc-bufferSize, e.g. 950 becomes 900 with
			// the numbers above.
			if (startIndex < 0)
				startIndex = 0;
			else if (startIndex + bufferSize > childc)
				startIndex = childc - bufferSize;

			if (startIndex == IndexOffset && Children.Count != 0)
				return;

			// No overlap with the current window: jump there, report the change in visible rows,
			// drop every loaded child and fetch a full buffer.
			if (startIndex+bufferSize < IndexOffset || startIndex > IndexOffset+bufferSize)
			{
				IndexOffset = startIndex;

				Container.VisibilityChanged(ChildCount - Children.Count);

				RemoveChilds(true);
			}
			else if (startIndex < IndexOffset)
			{
				bufferSize = IndexOffset - startIndex;
				prep = true;
				IndexOffset = startIndex;
				if (bufferSize != 0)
					RemoveChilds(Children.Count - bufferSize, Children.Count - 1, true);
			}
			else if (startIndex > IndexOffset)
			{
				bufferSize = startIndex - IndexOffset;
				IndexOffset = startIndex;
				if (bufferSize != 0)
					RemoveChilds(0, bufferSize - 1, true);

				startIndex += Children.Count;
			}

			if (bufferSize == 0)
				return;

			int cc = Children.Count;


			TreeNode last = null;
			TreeNode prev = null;
			// The current first and last loaded children are remembered so the prepended nodes can
			// be linked in front of them.
			if (prep)
			{
				prev = Children[0] as TreeNode;
				last = Children[Children.Count - 1] as TreeNode;
			}

			FireNeedDynamicData(startIndex, bufferSize);

			// Listeners append what they fetch, so the loop moves those cc nodes to the front,
			// keeping their order: loaded A B plus appended x y becomes x y A B; x then takes A's
			// old predecessor, y links to A, and B takes y's former successor.
			if (prep)
			{ 
				cc = Children.Count - cc;
				if (cc <= 0)
					return;

				for (int i=0 ; i<cc ; i++)
				{
					Children.Insert(0, Children[Children.Count-1]);
					Children.RemoveAt(Children.Count-1);
				}

				TreeNode first = Children[0] as TreeNode;
				first.Previous = prev.Previous;
				(first.Previous as TreeNode).Next = first;

				TreeNode last2 = Children[cc - 1] as TreeNode;
				last.Next = last2.Next;
				if (last.Next != null)
					(last.Next as TreeNode).Previous = last;

				last2.Next = prev;
				prev.Previous = last2;
			}
		}

		/// <summary>
		/// In dynamic containers this walks the sibling and child chain from this node, counting
		/// rows in top and paging buffers in as it goes until top reaches the offset; an offset of
		/// zero or less takes the backward branch with its absolute value, and other containers use
		/// the base walk.
		/// </summary>
		public override Node GetNodeAtOffset(int offset, bool visible, bool opened)
		{
			if (Container.IsDynamic)
			{
                int top = 0;
                int childc, n;
                TreeNode parents, prev, tmp;

				TreeNode tn = this;
				bool found = true;
				if (offset > 0)
				{
					do 
					{
						if (tn.Children.Count != 0)
						{
							// The target lies before this node's loaded window, so the window is
							// paged to start half a buffer before it; once top is set to offset-1
							// the index offset-top-1 evaluates to 0, so the walk resumes at the
							// first loaded child.
							if ((top+tn.IndexOffset) >= offset)
							{
								tn.FillBuffer(offset - top - _document.DataBufferSize / 2);
								top = offset - 1;
								tn = tn.Children[offset - top - 1] as TreeNode;
							}
							else 
							{
								// Skips the unloaded rows before the window, then counts leaf
								// children one row each; a child with loaded children of its own
								// makes the walk step back to that child's Previous, so the Next
								// step below lands on it.
								top += tn.IndexOffset;

								foreach (TreeNode tn1 in tn.Children)
								{
									if (tn1.Children.Count == 0)
									{
										if ( ++top < offset )
											continue;
									}
									tn = tn1.Previous as TreeNode;
									found = false;
									break;
								}
								if (found)
								{
									// All loaded children were leaves: childc is the unloaded tail
									// after the window, e.g. 1000 total, 100 loaded, offset 200
									// gives 700; if it still falls short the walk jumps to the
									// last loaded child, otherwise the window is paged around the
									// target.
									childc = tn.ChildCount - tn.Children.Count - tn.IndexOffset;
									if ((top + childc) < offset)
									{
										top += childc;
										tn = tn.Children[tn.Children.Count - 1] as TreeNode;
									}
									else
									{
										tn.FillBuffer(offset - top - _document.DataBufferSize / 2);
										top = offset - 1;
										tn = tn.Children[offset - top - 1] as TreeNode;
									}
								}
								else
									found = true;
							}
						}
						else
						{
							parents = tn.Parent as TreeNode;
							n = parents.Children.Count;
							// A leaf past two thirds of its parent's loaded children shifts the
							// parent's window forward by a third, e.g. with 90 loaded, index 61
							// exceeds 60 and the window moves on by 30.
							if (parents.Children.IndexOf(tn) > 2*n/3)
								parents.FillBuffer(parents.IndexOffset + n/3);
						}

						// The walk stops at the end of the sibling chain even if the offset was
						// not reached.
						if (tn.Next == null)
							break;

						tn = tn.Next as TreeNode;
						top += 1;
					} 
					while (top < offset);
				}
				else
				{
					offset = Math.Abs(offset);

					do 
					{
						parents = tn.Parent as TreeNode;

						// A previous sibling with loaded children is handled like the forward
						// case: skip its unloaded tail and nudge its window, or page its window
						// around the target.
						if ((n = parents.Children.IndexOf(tn)) != 0)
						{
							prev = parents.Children[n - 1] as TreeNode;
							if (prev.Children.Count != 0)
							{
								childc = prev.ChildCount - prev.Children.Count - prev.IndexOffset;
								if ((top + childc) < offset)
								{
									top += childc;
									prev.FillBuffer(prev.IndexOffset + 1);
									tn = prev.Children[prev.Children.Count-1] as TreeNode;
								}
								else
								{
									prev.FillBuffer(offset - top - _document.DataBufferSize / 2);
									top = offset - 1;
									tn = prev.Children[offset - top + 1] as TreeNode;
								}
							}
						}
						else if ((top+parents.IndexOffset) < offset)
						{
							tn = parents.Next as TreeNode;
							top += parents.IndexOffset;
						}
						else if (parents.IndexOffset != 0)
						{
							parents.FillBuffer(parents.IndexOffset - offset + top - _document.DataBufferSize / 2);
							tn = parents.Children[parents.Children.IndexOf(tn) - offset + top + 1] as TreeNode;
							top = offset - 1;
						}

						tmp = tn.Previous as TreeNode;
						// The backward walk stops at a node with no Previous or whose Previous has
						// level -1.
						if (tmp == null || tmp.Level == -1)
							break;

						tn = tmp;

						top += 1;
					} 
					while (top < offset);
				}
				return tn;
			}
			else
				return base.GetNodeAtOffset(offset, visible, opened);
		}

		/// <summary>
		/// Ordering comes from the item data's CompareTo and is negated for descending sorting;
		/// comparing against anything other than a TreeNode throws.
		/// </summary>
		public override int CompareTo(object obj)
		{
			TreeNode tOther = obj as TreeNode;
			if (tOther == null)
				throw new InvalidOperationException();

			int returnValue = _itemData.CompareTo(tOther._itemData);

			if (_document.SortingOrder == SortOrder.Descending)
				returnValue = 0 - returnValue;

			return returnValue;
		}

		internal NodeStyle Style
		{
			get
			{
				return _style;
			}
		}

		/// <summary>
		/// The item data is returned only when it implements IDataObject; the view and cut
		/// arguments are not used at this level.
		/// </summary>
		internal virtual System.Windows.Forms.IDataObject GetNodeData(ListViewTree sender, bool cut)
		{
			return _itemData as System.Windows.Forms.IDataObject;
		}

		/// <summary>
		/// Column arguments are ignored here; only the node-wide select bit counts.
		/// </summary>
		internal virtual bool IsSelected(int[] columnIds, bool allSelected, bool exclusive)
		{
			return GetFlag(NodeStateBits.bitSelect);
		}


		internal virtual bool IsEnabled(int column)
		{
			return ( !GetFlag(NodeStateBits.bitDisabled) );
		}

		/// <summary>
		/// Column arguments are ignored here and the whole node is selected or deselected.
		/// </summary>
		protected virtual void SelectNode(bool select, bool deselectCols, int[] startColumnIds)
		{
			Selected = select;
		}

		internal bool SelectNode(bool testCanSelect, bool deselectCols, bool activate, int columnId, ListViewBase sender)
		{
			return SelectNode(testCanSelect, deselectCols, activate, new int[1] { columnId }, sender);
		}

		/// <summary>
		/// Order: an optional veto through CanSelectNode, select, then when activating clear the
		/// node the document currently reports as active before activating this one and its column,
		/// and finally notify; only columnIds[0] is checked, so the array must not be empty.
		/// </summary>
		internal bool SelectNode(bool testCanSelect, bool deselectCols, bool activate, int[] columnIds, ListViewBase sender)
		{
			if (testCanSelect && !CanSelectNode(sender, columnIds[0]))
				return false;

			SelectNode(true, deselectCols, columnIds);
			if (activate)
			{
				ITreeNode node = _document.GetNode( n => n.Active );
				if (node != null)
					node.Active = false;
				Active = true;
				if (sender != null)
					sender.ActivateColumn(columnIds[0]);
			}
			FireSelectionChanged(sender);
			return true;
		}

        /// <summary>
        /// Checks run from cheapest to costliest: disabled, not selectable, the view's column
        /// disabled, and only then the selection-changing events.
        /// </summary>
        internal bool CanSelectNode(ListViewBase sender, int columnId)
        {
            if (GetFlag(NodeStateBits.bitDisabled))
                return false;

            if (!GetFlag(NodeStateBits.bitSelectable))
                return false;

            if (sender != null && !sender.IsColumnEnabled(columnId))
                return false;

            return FireSelectionChanging(sender, columnId);
        }

		internal bool DeselectNode(bool deselectCols, int columnIds)
		{
			return DeselectNode(deselectCols, new int[1] { columnIds }, null);
		}

		/// <summary>
		/// A first column id of -1 forces deselection; a notification is sent only when a view is
		/// passed, so the single-column overload above never fires one.
		/// </summary>
		internal bool DeselectNode(bool deselectCols, int[] columnIds, ListViewBase sender)
		{
			if (columnIds[0] == -1 || IsSelected(columnIds, false, deselectCols))
			{
				Active = false;
				SelectNode(false, false, columnIds);
				if (sender != null)
					FireSelectionChanged(sender);
				return true;
			}
			return false;
		}

		internal virtual void DeselectColumn(int[] columnIds, ListViewBase sender)
		{
			// not implemented in this level
		}

		/// <summary>
		/// DocumentComparer uses the document's comparer and NodeComparer uses this node's user
		/// data as an IComparer; when the chosen comparer is missing the base sort runs.
		/// </summary>
		protected override void Sort()
		{
			bool done = false;
			if (_document.SortingMode == SortMode.DocumentComparer)
			{
				if (_document.SortingComparer != null)
				{
					Children.Sort(new GenericComparerWrapper(_document.SortingComparer));
					done = true;
				}
			}
			else if (_document.SortingMode == SortMode.NodeComparer)
			{
				IComparer sItemComparer = _itemData.GetUserData() as IComparer;
				if (sItemComparer != null) 
				{
					Children.Sort(new GenericComparerWrapper(sItemComparer));
					done = true;
				}
			}

			if (!done) 
				base.Sort();
		}

		// Selected columns
        public virtual IList<int> SelectedColumns
        {
            // Returns a shared read-only list, {0} when the node is selected and empty otherwise.
            get
            {
                IList<int> returnValue = Selected ? ColumnIdList : EmptyList;
                return returnValue;
            }
        }

        /// <summary>
        /// Setting this does not call SetExtMembers, so _itemEvents and the data's back-reference
        /// are left as they were.
        /// </summary>
        protected ITreeItemData ItemData
        {
            get { return _itemData; }
            set { _itemData = value; }
        }

        // Events
        private bool FireBranchOpening()
        {
            // Views get the first say; if they allow it, item events and then document events
            // follow, and in DynamicData mode each listener present triggers FillBuffer(0) and
            // clears SortNeeded instead of receiving BranchOpening, the second call returning
            // early once the window at 0 is loaded.
            bool returnValue = _document.Views.FireBranchOpening(this);

            if (returnValue)
            {
				if (_itemEvents != null)
                {
                    if (_document.DynamicData)
                    {
                        FillBuffer(0);
                        SortNeeded = false;
                    }
                    else
                    {
                        _itemEvents.BranchOpening(this);
                    }
				}

				if (_document.Events != null)
                {
                    if (_document.DynamicData)
                    {
                        FillBuffer(0);
                        SortNeeded = false;
                    }
                    else
                    {
                        _document.Events.Sender = _document;
                        _document.Events.BranchOpening(this); // NOTE instead of bubble bubling
                    }
				}
			}

            return returnValue;
        }

        /// <summary>
        /// Notification order is item, document, then views, the reverse of the opening order,
        /// where views go first.
        /// </summary>
        private void FireBranchOpened()
        {
			if (_itemEvents != null)
				_itemEvents.BranchOpened(this);

			if (_document.Events != null)
            {
				_document.Events.Sender = _document;
				_document.Events.BranchOpened(this); // NOTE instead of bubble bubling
			}

	        _document.Views.FireBranchOpened(this);
		}

        /// <summary>
        /// Only the views' answer is returned; item and document handlers are told only when the
        /// views allow the close.
        /// </summary>
        private bool FireBranchClosing()
        {
            bool branchOpen = _document.Views.FireBranchClosing(this);

            if (branchOpen)
            {
                if (_itemEvents != null)
                    _itemEvents.BranchClosing(this);

                if (_document.Events != null)
                {
                    _document.Events.Sender = _document;
                    _document.Events.BranchClosing(this); // NOTE instead of bubble bubling
                }
            }

            return branchOpen;
        }

        private void FireBranchClosed()
        {
            if (_itemEvents != null)
                _itemEvents.BranchClosed(this);

            if (_document.Events != null)
            {
                _document.Events.Sender = _document;
                _document.Events.BranchClosed(this); // NOTE instead of bubble bubling
            }

		    _document.Views.FireBranchClosed(this);
		}

        /// <summary>
        /// Both listeners receive the same range and the current sort order, and are expected to
        /// add the matching child nodes.
        /// </summary>
        private void FireNeedDynamicData(int startIndex, int count)
        {
			if (_itemEvents != null)
				_itemEvents.NeedDynamicData(this, startIndex, count, _document.SortingOrder);

			if (_document.Events != null)
            {
				_document.Events.Sender = _document;
				_document.Events.NeedDynamicData(this, startIndex, count, _document.SortingOrder);
            }
		}

        /// <summary>
        /// The document event supplies the tooltip when TooltipViaEvent is set and Events exist;
        /// otherwise it comes from the item data.
        /// </summary>
        private string FireNeedTooltip()
        {
            string returnValue;

			if (_document.TooltipViaEvent && _document.Events != null)
            {
				_document.Events.Sender = _document;
				returnValue = _document.Events.NeedTooltip(this);
            }
            else
                returnValue = _itemData.GetTooltip();

            return returnValue;
        }

        /// <summary>
        /// The document is asked first and the view only if the document allowed the change, so
        /// either can veto.
        /// </summary>
        private bool FireSelectionChanging(ListViewBase sender, int columnId)
        {
            bool result = true;

            if (_document.Events != null)
            {
                _document.Events.Sender = _document;
                if (!_document.Events.SelectionChanging(this))
                    result = false;
            }

            if (result && sender != null && !sender.OnSelectionChanging(this, columnId))
                result = false;

            return result;
        }

        /// <summary>
        /// The document is notified before the sending view.
        /// </summary>
        internal void FireSelectionChanged(ListViewBase sender)
        {
            if (_document.Events != null)
            {
                _document.Events.Sender = _document;
                _document.Events.SelectionChanged(this);
            }

            if (sender != null)
                sender.OnSelectionChanged(this);
        }
	}
}
