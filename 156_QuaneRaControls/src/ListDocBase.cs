using System;
using System.Linq;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using QuaneRaControls.Common;

namespace QuaneRaControls
{
	/// <summary>
	/// Document model that keeps every node in a map keyed by its ID, tracks how many nodes are
	/// visible, and pushes changes to the attached views.
	/// </summary>
	public class ListDocBase : Component, IListBaseDocument, IDocViewInterOp, INodeContainer
	{
		/// <summary>
		/// Keyed by node ID, so IDs must be unique in the document. NodeAdded throws on a
		/// duplicate, and NodeIDChanged re-keys an entry when its ID changes.
		/// </summary>
		private readonly SortedList<int, ITreeNode> _nodes;
		private readonly AttachedViews _views;
		
		/// <summary>
		/// Indicates the operational mode of the document.
		/// </summary>
		protected readonly DocDataMode DocMode;

		/// <summary>
		/// A reference to the root node of the document.
		/// </summary>
		private TreeNode _rootNode;
		/// <summary>
		/// Indicates the internal node identifier counter - used to generate unique identifiers.
		/// </summary>
		private int _nodeIdCounter;
		/// <summary>
		/// Indicates whether the document is in the auto-complete mode (aids in the identifier generation).
		/// </summary>
		private bool _autoID;
		/// <summary>
		/// Indicates whether the document is in the automatic update mode.
		/// </summary>
		private bool _updateDoc;
		/// <summary>
		/// Indicates whether the document is in the dirty state (some change has been made).
		/// </summary>
		private bool _docDirty;
		/// <summary>
		/// Indicates the count of visible nodes in the document (updated on-the-fly).
		/// </summary>
		private int _countVisible;
		/// <summary>
		/// An IEventCallback object used to provide node information on demand by the list control.
		/// </summary>
		private IEventCallback _eventCallback;
		/// <summary>
		/// Indicates whether the document operates in dynamic data loading mode.
		/// </summary>
		private bool _dynData;
		/// <summary>
		/// Indicates the current size of the buffer for external data.
		/// </summary>
		private int _dynamicBufferSize;
		/// <summary>
		/// Counter used to lock the count of visible nodes when adding or removing
		/// structures consisting of more than one node.
		/// </summary>
		private int _lockCounter;
		/// <summary>
		/// Indicates whether child nodes will be checked/unchecked recursively with their parent node
		/// via the CheckPropagate mode of the document.
		/// </summary>
		private bool _autoCheck;
		/// <summary>
		/// Indicates whether child nodes will be disabled recursively with their parent node
		/// via the DisableChildren mode of the document.
		/// </summary>
		private bool _autoDisable;
		/// <summary>
		/// Indicates the sorting order used when a new node is added from the user.
		/// </summary>
		private SortOrder _sortOrder;
		/// <summary>
		/// A comparer object to perform the required sorting.
		/// </summary>
		private IComparer _comparer;
		/// <summary>
		/// Specifies the sorting mode of the document.
		/// </summary>
		private SortMode _sortMode;
		/// <summary>
		/// Indicates whether the text from the user is obtained via event or via callback.
		/// </summary>
		private bool _tooltipEvent;
		/// <summary>
		/// Indicates whether the document includes child-nodes of inactive nodes (nodes with level -1).
		/// </summary>
		private bool _showChildrensOfInvNode;

		/// <summary>
		/// Message shown by the views while the document has no nodes. AddError sets it only when
		/// the map is empty.
		/// </summary>
		private ErrorDescription _error;

		/// <summary>
		/// Gets an instance of empty document.
		/// </summary>
		public static readonly ListDocBase Empty = new EmptyListDocBase();

		/// <summary>
		/// Shared empty document. Its root is TreeNode.Empty, and selecting by ID always returns
		/// null instead of throwing for an unknown ID.
		/// </summary>
		private class EmptyListDocBase : ListDocBase
		{
			/// <summary>
			/// The base constructor already calls the virtual CreateRoot, so this call repeats it
			/// and leaves the root as TreeNode.Empty either way.
			/// </summary>
			public EmptyListDocBase() { CreateRoot(); }
			protected override void CreateRoot() { _rootNode = TreeNode.Empty; }
			public override ITreeNode SelectNode(Int32 id, bool activate, int columnID) { return null; }
		}

		/// <summary>
		/// Creates an instance of internal document.
		/// </summary>
		public ListDocBase()
			: this(DocDataMode.Internal)
		{

		}

		/// <summary>
		/// Creates an instance of the document.
		/// </summary>
		public ListDocBase(DocDataMode docMode)
		{
			this.DocMode = docMode;
			// The root is created before the node map and view list, so a CreateRoot override must
			// not depend on those fields.
			this.CreateRoot();
			_nodes = new SortedList<int, ITreeNode>();
			_views = new AttachedViews(this);
			
			_nodeIdCounter = 0;
			_countVisible = 0;
			_autoID = true;
			_updateDoc = true;
			_docDirty = false;
			_sortOrder = SortOrder.None;
			_sortMode = SortMode.Default;
			_eventCallback = null;
			_dynData = false;
			// -1 marks a buffer size that has not been set. The DynamicData setter replaces it
			// with 90 or 0.
			_dynamicBufferSize = -1;
			_lockCounter = 0;
			_autoCheck = false;
			_autoDisable = false;
			this.DragOut = true;
			_tooltipEvent = false;
			_showChildrensOfInvNode = false;
		}

		protected virtual void CreateRoot()
		{
			// The root is open, visible and a parent, so its children count as visible as soon as
			// they are added.
			_rootNode = new TreeNode(this);
			_rootNode.SetFlags(NodeStateBits.bitParent | NodeStateBits.bitVisible |
				NodeStateBits.bitOpen, 0);
		}

		[Browsable(false), DefaultValue(false)]
		protected bool Dirty
		{
			get { return _docDirty; }
			set
			{
				if (_docDirty != value)
				{
					_docDirty = value;
				}
				// With Update on, UpdateAllViews resets Dirty to false, so setting true refreshes
				// the views and leaves the flag clear. With Update off, the flag stays set until
				// Update is turned back on.
				if (value) { this.UpdateAllViews(); }
			}
		}

		[Browsable(false)]
		internal bool DirtyOrder { set { _views.DirtyOrder(value); } }

		/// <summary>
		/// Determines whether the count of visible nodes is frozen (some node(s) are being
		/// added or removed).
		/// </summary>
		[Browsable(false)]
		private bool LockCount
		{
			// Nested lock: the count stays frozen until every lock has been released.
			get { return _lockCounter > 0; }
			set
			{
				_lockCounter += (value ? 1 : -1);
				// Extra releases are clamped to zero, so an unbalanced release cannot leave the
				// counter negative and unlock early later.
				_lockCounter = _lockCounter < 0 ? 0 : _lockCounter;
			}
		}

		/// <summary>
		/// Indicates whether the document includes also nodes without text in the tree.
		/// Child nodes of those are not included in the count of visible nodes.
		/// </summary>
		public bool ShowChildrensOfInvisibleNode
		{
			get { return _showChildrensOfInvNode; }
			set { _showChildrensOfInvNode = value; }
		}

		/// <summary>
		/// Reference to the managed AttachedViews object.
		/// </summary>
		internal AttachedViews Views { get { return _views; } }
		protected IEnumerable<ITreeNode> Nodes { get { return _nodes.Values; } }
		internal IEventCallback EventCallback { get { return _eventCallback; } }

		/// <summary>
		/// [Internal] Specifies whether the nodes can be dragged out of the list view.
		/// </summary>
		internal bool DragOut { private get; set; }

		/// <summary>
		/// Reference to the virtual tree node of the document.
		/// </summary>
		[Description("Represents the virtual tree node of the document.")]
		[Browsable(true)]
		public ITreeNode RootNode
		{
			get { return _rootNode; }
			internal set { _rootNode = (TreeNode)value; }
		}


		/// <summary>
		/// Indicates the number of nodes inside the document.
		/// </summary>
		[Description("Indicates the current number of nodes contained in the document.")]
		[Browsable(true)]
		public int Count { get { return _nodes.Count; } }

		/// <summary>
		/// Indicates the count of visible nodes in the document.
		/// </summary>
		[Description("Indicates the current number of visible nodes contained in the document.")]
		[Browsable(true)]
		public int VisibleCount { get { return _countVisible; } }

		/// <summary>
		/// Specifies the data mode of the document.
		/// </summary>
		[Description("Specifies the data mode in which the document operates.")]
		[Browsable(true)]
		public DocDataMode DataMode { get { return this.DocMode; } }

		/// <summary>
		/// Specifies whether the document is updated after change is detected or not.
		/// True: changes are made immediately after each node change
		/// False: updating is manual - to be made by calling UpdateAllViews
		/// manually after all changes, default is true.
		/// </summary>
		[Description("Determines whether the attached view is invalidated after each change in the document immediatelly.")]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool Update
		{
			get { return _updateDoc; }
			set
			{
				_updateDoc = value;
				// Re-enabling Update applies work deferred while it was off: a full recursive sort
				// (if a sort order is set) and one view refresh.
				if (_updateDoc && this.Dirty)
				{
					if (this.SortingOrder != SortOrder.None)
					{
						_rootNode.SortChildNodes(true, false);
						this.DirtyOrder = true;
					}
					this.UpdateAllViews();
				}
			}
		}

		/// <summary>
		/// Specifies whether the node identifiers are generated automatically or not.
		/// True: generated automatically, false: need to be supplied manually.
		/// </summary>
		[Description("Determines whether node identifiers are generated automatically by the document.")]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool GenerateNodeID
		{
			get { return _autoID; }
			set { _autoID = value; }
		}


		/// <summary>
		/// [QuaneRaControls.SortOrder]
		/// Determines the sorting order applied to the child nodes when new child node is being added.
		/// </summary>
		[DefaultValue(SortOrder.None)]
		[Browsable(true)]
		[Description("Determines the sorting order used by the document to sort the nodes.")]
		public virtual SortOrder SortingOrder
		{
			get { return _sortOrder; }
			set
			{
				if (_sortOrder != value)
				{
					_sortOrder = value;
					this.Dirty = true;
					// Sort right away only when updates are live. Otherwise the Update setter
					// sorts once it is re-enabled and Dirty is set.
					if (this.Update && _sortOrder != SortOrder.None)
					{
						_rootNode.SortChildNodes(true, true);
						this.DirtyOrder = true;
						this.UpdateAllViews();
					}
				}
			}
		}

		/// <summary>
		/// Mathematical sorting mode.
		/// </summary>
		[DefaultValue(SortMode.Default)]
		[Browsable(true)]
		[Description("Determines the sorting mode used by the document to sort the nodes.")]
		public SortMode SortingMode
		{
			get { return _sortMode; }
			set
			{
				if (_sortMode != value)
				{
					_sortMode = value;
					this.Dirty = true;
					if (this.Update && this.SortingOrder != SortOrder.None)
					{
						_rootNode.SortChildNodes(true, true);
						this.DirtyOrder = true;
						this.UpdateAllViews();
					}
				}
			}
		}

		/// <summary>
		/// The comparer used for custom sorting; setting null resets the sorting mode to default.
		/// </summary>
		[Browsable(false)]
		public IComparer SortingComparer
		{
			get { return _comparer; }
			set
			{
				if (_comparer != value)
				{
					_comparer = value;
					// A null comparer returns to the default mode. That mode change can sort by
					// itself before the sort below runs again.
					if (_comparer == null) { this.SortingMode = SortMode.Default; }
					this.Dirty = true;
					if (this.Update && this.SortingOrder != SortOrder.None)
					{
						_rootNode.SortChildNodes(true, true);
						this.DirtyOrder = true;
						this.UpdateAllViews();
					}
				}
			}
		}

		/// <summary>
		/// Contains an IEventCallback object implementation to which requests
		/// for images and text will be issued.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(null)]
		[Description("Represents the registered event callback interface.")]
		public IEventCallback Events
		{
			get { return _eventCallback; }
			set { _eventCallback = value; }
		}

		/// <summary>
		/// Indicates whether the document operates in external data mode or if it is normal.
		/// If document is operating in external mode, its nodes are added dynamically when
		/// move request.
		/// </summary>
		/// <summary>
		/// Set by the open/save dialog's locations tree (186): its nodes are loaded as plain data,
		/// as they are added, which is what this document does.
		/// </summary>
		public bool LoadPlainData { get; set; }

		[Description("Determines the operational mode of the document - whether to use dynamic loading of elements.")]
		[DefaultValue(false)]
		[Browsable(true)]
		public bool DynamicData
		{
			get { return _dynData; }
			set
			{
				// Dynamic loading is refused for internal documents, so only non-internal modes
				// can use it.
				if (this.DocMode == DocDataMode.Internal)
				{
					throw new InvalidOperationException();
				}
				_dynData = value;
				// Turning dynamic loading on sets a default buffer of 90. Turning it off sets 0,
				// not the initial -1.
				_dynamicBufferSize = _dynData ? 90 : 0;
			}
		}

		/// <summary>
		/// This mode allows check state propagation to child nodes - meaning if check state
		/// of parent node changes all of its child nodes will be changed to the same state.
		/// </summary>
		[Description("Determines whether the document checks all the child elements when their parent node is checked.")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool AutoCheckChildren
		{
			get { return _autoCheck; }
			set { _autoCheck = value; }
		}

		/// <summary>
		/// This mode allows disable state propagation to child nodes - meaning if disable state
		/// of parent node changes all of its child nodes will be changed to the same state.
		/// </summary>
		[Description("Determines whether the document disables all the child elements when their parent node is disabled.")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool AutoDisableChildren
		{
			get { return _autoDisable; }
			set { _autoDisable = value; }
		}

		/// <summary>
		/// Specifies whether the nodes can be dragged out of the view or not.
		/// </summary>
		[Browsable(true)]
		[Description("Specifies whether the nodes can be dragged out from the list view control.")]
		[DefaultValue(true)]
		public virtual bool AllowNodeDraggingOut
		{
			get { return this.DragOut; }
			set { this.DragOut = value; }
		}

		/// <summary>
		/// Specifies whether the tooltips for the nodes are obtained via event or via the
		/// callback interface.
		/// </summary>
		[DefaultValue(false)]
		[Description("Specifies whether the tooltips for the nodes are obtained via event or callback interface.")]
		[Browsable(true)]
		public bool TooltipViaEvent
		{
			get { return _tooltipEvent; }
			set { _tooltipEvent = value; }
		}

		internal ErrorDescription Error { get { return _error; } }

		/// <summary>
		/// Returns first node which Text property equals to name.
		/// </summary>
		/// <param name="name">String that needs to be equaled by the Text property of the node.</param>
		/// <returns>First node with requested text.</returns>
		public ITreeNode GetNode(String name)
		{
			ITreeNode result = GetNode(QuaneRaControls.Common.Predicates.ByText(name));
			return result;
		}

		/// <summary>
		/// Searches the document and returns item that matches the requested predicate.
		/// </summary>
		public ITreeNode GetNode(Predicate<ITreeNode> match)
		{
			ITreeNode result = GetNodeInternal(match);
			return result;
		}

		/// <summary>
		/// Searches the document and returns item where the UserData parameter is of TUserData type
		/// and that matches the requested predicate.
		/// </summary>
		public ITreeNode GetNode<TUserData>(Predicate<TUserData> match)
		{
			ITreeNode result = null;
			foreach (ITreeNode item in _nodes.Values)
			{
				TUserData userData;
				// Nodes whose UserData is null or of another type are skipped and never reach the
				// predicate.
				if (item.UserData is TUserData && match((userData = (TUserData)item.UserData)))
				{
					result = item;
					break;
				}
			}
			return result;
		}

		protected TResult GetNodeInternal<TResult>(Predicate<TResult> match)
		{
			// Cast throws if a stored node is not a TResult, so TResult must be a type all nodes
			// implement.
			TResult result = _nodes.Values.Cast<TResult>().FirstOrDefault(node => match(node));
			return result;
		}

		/// <summary>
		/// Returns a node with specific identifier.
		/// </summary>
		/// <param name="nodeId">The ID of the requested node.</param>
		/// <returns>Requested instance of ITreeNode.</returns>
		public ITreeNode GetNode(int nodeId)
		{
			ITreeNode node;
			// An unknown ID yields null here, unlike SelectNode, which throws.
			if (!_nodes.TryGetValue(nodeId, out node))
			{
				node = null;
			}
			return node;
		}

		/// <summary>
		/// Collects all nodes with text matching supplied value.
		/// </summary>
		/// <param name="name">Text which the searched nodes will contain.</param>
		/// <returns>ITreeNodeCollection object with matched nodes - empty collection if none found.</returns>
		public ITreeNodeCollection GetNodes(String name)
		{
			return this.GetNodes(QuaneRaControls.Common.Predicates.ByText(name));
		}

		/// <summary>
		/// Collects all nodes within specified level range.
		/// </summary>
		/// <param name="levelStart">Starting tree level.</param>
		/// <param name="levelEnd">Ending tree level.</param>
		public ITreeNodeCollection GetNodes(int levelStart, int levelEnd)
		{
			return this.GetNodes(n => n.Level >= levelStart && n.Level <= levelEnd);
		}

		/// <summary>
		/// Collects all selected nodes in the document.
		/// </summary>
		/// <returns>ITreeNodeCollection with all selected nodes, empty if none.</returns>
		public ITreeNodeCollection GetSelection()
		{
			return this.GetNodes(n => n.Selected);
		}

		/// <summary>
		/// Collects all selected nodes in the document, sorts them by using the supplied comparer.
		/// </summary>
		/// <param name="cmp">The comparer used to compare the nodes with.</param>
		/// <returns>Sorted selection.</returns>
		public ITreeNodeCollection GetSelection(IComparer<ITreeNode> cmp)
		{
			ITreeNodeCollection result = GetSelection();
			result.Sort(new ComparerWrapper<ITreeNode>(cmp));
			return result;
		}

		/// <summary>
		/// Collects all checked nodes in the document.
		/// </summary>
		/// <returns>ITreeNodeCollection with all checked nodes, empty if none.</returns>
		public ITreeNodeCollection GetCheckedNodes()
		{
			// Any state other than Unchecked counts, so partly checked nodes are included.
			return this.GetNodes(n => n.CheckState != CheckboxState.Unchecked);
		}

		/// <summary>
		/// Searches for nodes within whole document based upon user-specified predicate.
		/// </summary>
		/// <param name="match">The predicate to be applied to each node.</param>
		/// <returns>A tree node collection that is filled with the found nodes.</returns>
		public ITreeNodeCollection GetNodes(Predicate<ITreeNode> match)
		{
			ITreeNodeCollection result = new TreeNodeCollection(this, CollectionType.FoundNodes);
			foreach (TreeNode item in _nodes.Values)
			{
				if (match(item))
				{
					result.AddNode(item);
				}
			}
			return result;
		}

		/// <summary>
		/// Remove node with specific ID.
		/// </summary>
		/// <param name="id">Identifier of the node to be removed.</param>
		/// <param name="recursive">Determines whether the removal proceeds through the child nodes.</param>
		public void RemoveNode(int id, bool recursive)
		{
			// Valid IDs start at 1. Generated IDs are pre-incremented from 0.
			if (id < 1)
			{
				throw new ArgumentOutOfRangeException();
			}

			ITreeNode node;
			if (_nodes.TryGetValue(id, out node))
			{
				this.RemoveNode(node, recursive);
			}
		}

		/// <summary>
		/// Remove node with specific text.
		/// </summary>
		/// <param name="name">The text of the searched node.</param>
		/// <param name="recursive">Determines whether the removal proceeds through the child nodes.</param>
		public void RemoveNode(string name, bool recursive)
		{
			ITreeNode node = _nodes.Values.FirstOrDefault(n => n.Text.CompareTo(name) == 0);
			this.RemoveNode(node, recursive);
		}

		private void RemoveNode(INode node, bool recursive)
		{
			if (node == null)
			{
				return;
			}
			INode nextSelected = null;
			INode tempNode;
			int limit;
			IEnumerable<int> removedSelections;

			// View updates are held back while the node is removed and the next one is selected,
			// so the views refresh once.
			using (new DocumentUpdateDisabler(this))
			{
				// Selection moves to a neighbour only when the removed node was selected.
				if (node.Selected)
				{
					// Search forwards
					tempNode = node;
					// When the children are removed too, anything deeper than the node is skipped
					// because it is about to disappear. Otherwise only disabled nodes are skipped.
					limit = recursive ? node.Level : Int32.MaxValue;
					do
					{
						nextSelected = tempNode.GetNextNode(true, true);
						tempNode = nextSelected;
					} while (RemoveNodeFindNextHelper(nextSelected, limit));

					// Search backwards
					if (nextSelected == null)
					{
						// If nothing usable follows the node, search backwards for one instead.
						tempNode = node;
						do
						{
							nextSelected = tempNode.GetPreviousNode(true, true);
							tempNode = nextSelected;
						} while (RemoveNodeFindNextHelper(nextSelected, limit));
					}
				}

				// The selected columns are read before removal so the new selection can keep the
				// same column. If none was selected, column 0 is used.
				removedSelections = ((TreeNode)node).SelectedColumns;
				((Node)node.Parent).RemoveChildByID(node.ID, recursive);

				if (nextSelected != null)
				{
					this.SelectNode(nextSelected.ID, true,
						removedSelections.Count() > 0 ? removedSelections.First() : 0);
				}
			}

			if (this.Dirty)
			{
				this.UpdateAllViews();
			}
		}

		/// <summary>
		/// A helper method designed to search for usable selected node after the node deletion.
		/// </summary>
		/// <param name="currentNext">The node instance under procedure.</param>
		/// <param name="requestedLevel">The maximum allowed level of the nodes (all nodes
		/// having level higher than this are skipped).</param>
		/// <returns>Whether this item must be checked once more.</returns>
		private static bool RemoveNodeFindNextHelper(INode currentNext, int requestedLevel)
		{
			// True means keep walking: the candidate exists but is too deep or is disabled. A null
			// candidate ends the search.
			return currentNext != null && (currentNext.Level > requestedLevel || currentNext.Disabled);
		}

		/// <summary>
		/// Removes all nodes from the document.
		/// </summary>
		public void RemoveAll()
		{
			using (new DocumentUpdateDisabler(this))
			{
				// The map is cleared before the tree is detached, so removing entries for
				// already-cleared IDs finds nothing. The visible count is then set straight to 0.
				_nodes.Clear();
				try
				{
					this.Views.SuspendUpdate();
					_rootNode.RemoveChilds(true);
					this.ChangeVisibleCount(0);
				}
				finally
				{
					// In finally so the document is marked changed and view updates resume even if
					// removing the children throws.
					this.Dirty = true;
					this.Views.ResumeUpdate();
				}
			}
		}

		/// <summary>
		/// Selects node with supplied node ID, selects first column and places the cursor in it.
		/// </summary>
		/// <param name="id">The node identifier.</param>
		/// <returns>The selected node (null if the selection failed).</returns>
		public virtual ITreeNode SelectNode(int id)
		{
			return this.SelectNode(id, true, 0);
		}

		/// <summary>
		/// Selects node with supplied node ID.
		/// </summary>
		/// <param name="id">The node identifier.</param>
		/// <param name="activate">Activates the cursor in the selected line.</param>
		/// <param name="columnID">Selects the node's column with the supplied column ID.</param>
		/// <returns>The selected node (null if the selection fails).</returns>
		public virtual ITreeNode SelectNode(int id, bool activate, int columnID)
		{
			ListViewBase firstView = _views.First;
			ITreeNodeCollection selection = this.GetSelection();

			// -1 means clear the whole selection. Nothing gets selected and null is returned.
			if (id == -1)
			{
				DeselectNodes(selection);
				return null;
			}

			ITreeNode node;
			if (!_nodes.TryGetValue(id, out node))
			{
				// Unlike GetNode, an unknown ID throws instead of returning null.
				throw new ArgumentOutOfRangeException();
			}

			TreeNode n = (TreeNode)node;
			// Whether the node can be selected is decided against the first attached view. The old
			// selection is cleared only if it can.
			if (n.CanSelectNode(firstView, columnID))
			{
				DeselectNodes(selection);
				if (n.SelectNode(false, true, activate, columnID, firstView))
				{
					this.UpdateAllViews();
					return n;
				}
			}
			return null;
		}

		/// <summary>
		/// Changes the Selected and Active flags directly, without the deselection path or a view
		/// update used by SelectNode. An unknown ID returns null after any deselection has already
		/// run.
		/// </summary>
		internal ITreeNode SelectNodeNoFire(int nodeID, bool activate, bool deselectFirst)
		{
			ITreeNode node;

			if (deselectFirst)
			{
				foreach (ITreeNode item in _nodes.Values)
				{
					if (item.Selected)
					{
						item.Selected = false;
						item.Active = false;
					}
				}
			}

			if (!_nodes.TryGetValue(nodeID, out node))
			{
				return null;
			}
			node.Selected = true;
			node.Active = activate;
			return node;
		}

		private void ChangeVisibleCount(int value)
		{
			if (_countVisible != value)
			{
				_countVisible = value;

				// The event is raised only when the count really changes and updates are live.
				// With Update off, listeners miss the changes.
				if (this.Update && this.VisibleCountChanged != null)
					this.VisibleCountChanged.Invoke(this, EventArgs.Empty);
			}
		}

		private static void DeselectNodes(ITreeNodeCollection selection)
		{
			foreach (TreeNode item in selection)
			{
				item.DeselectNode(true, -1);
			}
		}

		/// <summary>
		/// Expands all nodes that lead to the node specified by its identifier.
		/// </summary>
		/// <param name="id">The node to be shown.</param>
		public void EnsureNodeVisible(int id)
		{
			ITreeNode node;
			if (_nodes.TryGetValue(id, out node))
			{
				EnsureNodeVisibleInt(node as TreeNode);
			}
		}

		/// <summary>
		/// Expands all nodes that lead to the node specified by its text.
		/// If there is more than one node with supplied text - only the first
		/// found is made visible.
		/// </summary>
		/// <param name="name">The text of the exposed node.</param>
		public void EnsureNodeVisible(string name)
		{
			TreeNode node = null;
			foreach (TreeNode item in _nodes.Values)
			{
				if (item.Text.CompareTo(name) == 0)
				{
					node = item;
					break;
				}
			}
			EnsureNodeVisibleInt(node);
		}

		/// <summary>
		/// Opens every closed ancestor. The scrollbar is told whether expansion changed the layout
		/// so it can recalculate.
		/// </summary>
		private void EnsureNodeVisibleInt(TreeNode selNode)
		{
			if (selNode != null)
			{
				Node node = selNode.Parent as Node;
				bool changed = false;
				while (node != null)
				{
					if (!node.Opened)
					{
						node.Opened = true;
						changed = true;
					}
					node = node.Parent as Node;
				}

				_views.UpdateScrollbar(selNode, changed);
			}
		}

		/// <summary>
		/// Displays the selection on the top left corner of the visible portion
		/// of the view. If the selection consists of more than one node only
		/// the first one is made visible.
		/// </summary>
		public void EnsureSelectionVisible()
		{
			TreeNode selection = null;
			foreach (TreeNode item in _nodes.Values)
			{
				if (item.Selected)
				{
					selection = item;
					break;
				}
			}
			// With no selected node, null is passed to the scroll update.
			_views.UpdateScrollbar(selection, false);
		}

		/// <summary>
		/// Fill the list control with supplied set of items to be displayed.
		/// All existing nodes are removed first; each non-null item is added
		/// as a child of the root node with its string representation as text.
		/// </summary>
		/// <param name="enumerator">Entity that supplies each item in ordered fashion.
		/// This must be a value different from null.</param>
		public void Fill(IEnumerator enumerator)
		{
			// Fill builds nodes locally, so it is refused in External mode.
			if (this.DocMode == DocDataMode.External)
			{
				throw new InvalidOperationException();
			}
			if (enumerator == null)
			{
				throw new ArgumentNullException();
			}

			using (DocumentUpdateDisabler disabler = new DocumentUpdateDisabler(this))
			{
				// Dispose of all nodes, otherwise the control looks ugly
				this.RemoveAll();

				while (enumerator.MoveNext())
				{
					Object current = enumerator.Current;
					if (current != null)
					{
						// Null items are skipped. Each node's text comes from ToString and the
						// item itself is stored as its data.
						_rootNode.AddChild(current.ToString(), false, 0, current);
					}
				}
			}
		}

		/// <summary>
		/// This method accepts an array of items of specific format in order to build the
		/// main document structure.
		/// </summary>
		/// <param name="items">The new structure of the document.</param>
		private void AddChilds(TreeItemData[] items, ITreeNode parent, ref int pos)
		{
			// Reads the flat array from pos and adds nodes one level below parent, recursing for
			// deeper runs. Example under a parent of level L: levels L+1, L+2, L+2, L+1 give two
			// children, the first with two children of its own. pos is shared through ref, so each
			// item is consumed exactly once.
			ITreeNode child = null;
			while (pos < items.GetLength(0))
			{
				if (items[pos].level == parent.Level + 1)
				{
					TreeItem item = new TreeItem(items[pos]);
					child = parent.AddChild(item, items[pos].level);
					// An ID of -1 asks for a generated ID. Any other value is used as given.
					if (items[pos].id == -1)
					{
						child.ID = ++_nodeIdCounter;
					}
					else
					{
						child.ID = items[pos].id;
					}
					++pos;
				}
				else if (items[pos].level > parent.Level + 1) // Descend into deeper levels
				{
					// A deeper item with no sibling before it to attach to is dropped. For
					// example, a first item two levels too deep is skipped.
					if (child == null)
					{
						// Skip items without a node of the level above them
						++pos;
					}
					else
					{
						AddChilds(items, child, ref pos);
					}
				}
				else if (items[pos].level <= parent.Level) // Skip lower level nodes
				{
					// A level at or above the parent's ends this parent's run. The caller resumes
					// at the same pos.
					return;
				}
			}
		}

		/// <summary>
		/// Creation of a node structure based upon outline structure - each level is described by
		/// marker set to all nodes in the same level. This structure consists of one dimensional array.
		/// </summary>
		/// <param name="items">The node type structure to be created.</param>
		public virtual bool AddNodesStructure(TreeItemData[] items)
		{
			if (this.DocMode != DocDataMode.Internal)
			{
				throw new InvalidOperationException();
			}
			// An empty array is rejected with the same exception as null.
			if (items == null || items.Length == 0)
			{
				throw new ArgumentNullException();
			}

			using (DocumentUpdateDisabler disabler = new DocumentUpdateDisabler(this))
			{
				this.RemoveAll(); // Dispose of all nodes, otherwise the control looks ugly
				try
				{
					int i = 0;
					AddChilds(items, _rootNode, ref i);
				}
				catch (Exception)
				{
					// Any failure while building, such as a duplicate ID, leaves an empty tree
					// rather than a partial one, and the method returns false.
					_rootNode.RemoveChilds(true);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Releases unused resources. For external documents the child nodes of all
		/// closed nodes are removed. Useful to control memory usage when large amounts
		/// of data are stored in the control.
		/// </summary>
		public void OptimizeDocument()
		{
			using (DocumentUpdateDisabler disabler = new DocumentUpdateDisabler(this))
			{
				// Only external documents require optimization by removing unused nodes
				if (this.DocMode == DocDataMode.External)
				{
					// Enumerate through all nodes in the document
					foreach (TreeNode item in _nodes.Values.ToList())
					{
						// Closed nodes drop their children. For external data they are expected to
						// be loaded again when the node opens.
						if (!item.Opened && item.HasChildren)
						{
							item.RemoveChilds(true);
						}
					}
				}
			}

			if (this.Dirty)
			{
				this.UpdateAllViews();
			}
		}

		public void AddError(string text)
		{
			// The error message is only stored when the document has no nodes. Otherwise the call
			// does nothing.
			if (!_nodes.Any())
			{
				if (_error == null)
				{
					_error = new ErrorDescription(0, text, null);
				}
				else
				{
					_error.Text = text;
				}
				this.Views.Update();
			}
		}

		public void RemoveError()
		{
			if (_error != null)
			{
				_error = null;
				this.Views.Update();
			}
		}
		#region INodeContainer
		[Browsable(false)]
		bool INodeContainer.IsDynamic { get { return this.DynamicData; } }
		[Browsable(false)]
		bool INodeContainer.LockCount
		{
			get { return this.LockCount; }
			set { this.LockCount = value; }
		}
		[Browsable(false)]
		bool INodeContainer.Dirty { set { this.Dirty = value; } }
		[Browsable(false)]
		bool INodeContainer.DirtyOrder { set { this.DirtyOrder = value; } }
		[Browsable(false)]
		bool INodeContainer.ShowChildrensOfInvisibleNode
		{
			get { return this.ShowChildrensOfInvisibleNode; }
			set { this.ShowChildrensOfInvisibleNode = value; }
		}

		/// <summary>
		/// Internally add data for the node in order to make it retrievable into the document.
		/// </summary>
		/// <param name="node">The node to be added.</param>
		void INodeContainer.NodeAdded(INode node)
		{
			TreeNode treeNode = (TreeNode)node;
			// A duplicate ID is refused before the node is stored, so the map never holds two
			// nodes under one ID.
			if (_nodes.ContainsKey(treeNode.ID))
			{
				throw new ArgumentOutOfRangeException();
			}

			_nodes.Add(treeNode.ID, treeNode);

			// Each node counts once toward the visible total, and only if visible with all
			// ancestors open. While locked, the caller adjusts the total itself.
			if (!this.LockCount && treeNode.Visible && !treeNode.IsAnyParentClosed())
			{
				this.ChangeVisibleCount(_countVisible + 1);
			}
			this.Dirty = true;

			if (this.Update)
			{
				// Only the new node's siblings are resorted, non-recursively. A full sort is not
				// needed for one insertion.
				if (this.SortingOrder != SortOrder.None)
				{
					((Node)treeNode.Parent).SortChildNodes(false, false);
					this.DirtyOrder = true;
				}
				this.UpdateAllViews();
			}
		}

		void INodeContainer.NodeRemoved(INode node)
		{
			Node node1 = (Node)node;
			// Removing an ID that is not in the map is a no-op. RemoveAll relies on this after
			// clearing the map.
			_nodes.Remove(node1.ID);

			if (!this.LockCount && node1.Visible && !node1.IsAnyParentClosed())
			{
				this.ChangeVisibleCount(_countVisible - 1);
			}
			this.Dirty = true;

			// Once the document is empty, the views are told their row order changed.
			if (_nodes.Count == 0)
			{
				this.DirtyOrder = true;
			}
			this.UpdateAllViews();
		}

		void INodeContainer.NodeIDChanged(INode node, int newID)
		{
			if (_nodes == null)
			{
				return;
			}

			// The new ID must be free. Otherwise the node would silently replace another entry.
			if (_nodes.ContainsKey(newID))
			{
				throw new ArgumentOutOfRangeException();
			}

			// Relies on node.ID still holding the old value, so this must be called before the
			// node's ID changes.
			_nodes.Remove(node.ID);
			_nodes.Add(newID, node as TreeNode);
		}
		#endregion

		/// <summary>
		/// count is the signed change in visible rows. A result below zero is clamped to 0.
		/// </summary>
		public void VisibilityChanged(int count)
		{
			if (count == 0) { return; }
			int newCount = _countVisible + count;
			if (newCount != _countVisible)
			{
				if (newCount < 0)
				{
					this.ChangeVisibleCount(0);
				}
				else
				{
					this.ChangeVisibleCount(newCount);
				}

				this.Dirty = true;
				_views.UpdateScrollbar();
			}
		}

		/// <summary>
		/// Generates new unique node identifier. If node ID generation is turned on
		/// this method will be called when new node is added. It ensures no duplicate
		/// identifiers within the scope of the control.
		/// </summary>
		/// <returns>Unique node identifier, or -1 if generation is turned off.</returns>
		public int GetAutoID()
		{
			// Shares its counter with GenerateId and structure building. Example: after IDs 1–3,
			// the next call returns 4. When generation is off, -1 is returned and the counter is
			// not advanced.
			if (this.GenerateNodeID)
			{
				return ++_nodeIdCounter;
			}
			return -1;
		}

		[Browsable(false)]
		public int DataBufferSize
		{
			get { return _dynamicBufferSize; }
			set { _dynamicBufferSize = value; }
		}

		/// <summary>
		/// Returns visible nodes closest to the requested base node.
		/// The base node itself is included in the result.
		/// </summary>
		/// <param name="node">Node to look for its visible siblings/parents if it is not visible.</param>
		/// <param name="count">Count of visible nodes to return.</param>
		/// <param name="offset">Vertical offset from the requested base node.</param>
		/// <param name="inverse">Determines whether the order of the nodes must be inverted - nodes closest to the bottom of the view are first.</param>
		/// <returns>Array of the founds.</returns>
		public ITreeNodeCollection GetVisibleNodes(ITreeNode node, int count, int offset, bool inverse)
		{
			// Nothing to return when no rows are visible or none were asked for. A null start node
			// means begin at the first visible node, or the last one when inverse.
			if (_countVisible == 0 || count == 0)
			{
				return TreeNodeCollection.Empty;
			}
			if (node == null)
			{
				if ((node = this.GetFirstVisibleNode(inverse)) == null)
					return TreeNodeCollection.Empty;
			}

			TreeNodeCollection result = new TreeNodeCollection(this, CollectionType.FoundNodes);
			TreeNode current = (TreeNode)node;
			if (offset != 0)
			{
				// inverse flips the direction of the offset, as it does for count below.
				current = (TreeNode)current.GetNodeAtOffset(inverse ? -offset : offset, true, true);
			}

			if (current != null)
			{
				int limit = Math.Abs(count);
				ITreeNode tempNode = current;
				// A level -1 start is not itself added, so one more slot is allowed. In inverse
				// mode the last visible node fills the first slot instead.
				if (current.Level == -1)
				{
					++limit;
					if (inverse)
					{
						tempNode = GetFirstVisibleNode(true);
						result.AddNode(tempNode);
					}
				}
				else if (tempNode.Visible && !((Node)tempNode).IsAnyParentClosed())
				{
					result.AddNode(tempNode);
				}

				// Obtain count of visible nodes (after or back based on count sign,
				// also reverse after or back when inverse mode is true) - strongly base on GetNextVisibleNode and GetPreviousVisibleNode
				while (tempNode != null && result.Count < limit)
				{
					// Direction is the sign of count, flipped by inverse. Example: count 3 walks
					// forward three nodes, and count -3 walks backward.
					tempNode = (ITreeNode)(inverse
						? (count < 0 ? tempNode.GetNextNode(true, true) : tempNode.GetPreviousNode(true, true))
						: (count > 0 ? tempNode.GetNextNode(true, true) : tempNode.GetPreviousNode(true, true)));
					if (tempNode != null)
					{
						result.AddNode(tempNode);
					}
				}

				// A negative count is reversed at the end so the result still runs top to bottom.
				if (count < 0) { result.Reverse(); }
			}

			return result;
		}

		/// <summary>
		/// Retrieves the next visible node based upon the supplied base node.
		/// </summary>
		/// <param name="current">Base node for the search.</param>
		/// <param name="enabled">Determines whether next node must be enabled.</param>
		/// <param name="inverse">Inverts the search order (looks at the previous node).</param>
		/// <returns>The next item or null if there is no next node.</returns>
		public ITreeNode GetNextVisibleNode(ITreeNode current, bool enabled, bool inverse)
		{
			if (current == null) { return null; }
			INode result = null;
			if (inverse)
			{
				result = current.GetPreviousNode(true, true);
			}
			else
			{
				result = current.GetNextNode(true, true);
			}

			if (enabled)
			{
				// Disabled nodes are stepped over in the same direction until an enabled one or
				// the end is reached.
				while (result != null && result.Disabled)
				{
					if (inverse)
					{
						result = result.GetPreviousNode(true, true);
					}
					else
					{
						result = result.GetNextNode(true, true);
					}
				}
			}

			return result as ITreeNode;
		}

		/// <summary>
		/// Obtains the previous visible node based upon the supplied base node.
		/// </summary>
		/// <param name="current">The base node that specifies the start of the search.</param>
		/// <param name="enabled">Determines whether the result must be enabled node.</param>
		/// <param name="inverse">Inverts the search order (looks at the previous node).</param>
		/// <returns>The found instance of ITreeNode or null if none found.</returns>
		public ITreeNode GetPreviousVisibleNode(ITreeNode current, bool enabled, bool inverse)
		{
			return GetNextVisibleNode(current, enabled, !inverse);
		}

		/// <summary>
		/// Retrieves a node with distance of offset from the current node.
		/// </summary>
		/// <param name="current">Origin node.</param>
		/// <param name="offset">Distance from the current node.</param>
		/// <param name="enabled">Determines whether the item must be the first enabled.</param>
		/// <param name="inverse">Inverts the search order.</param>
		/// <returns>The found instance of ITreeNode or null if none found.</returns>
		public ITreeNode GetVisibleNodeAtOffset(ITreeNode current, int offset, bool enabled, bool inverse)
		{
			if (current == null) { return null; }
			INode result = null;
			result = (current as Node).GetNodeAtOffset(inverse ? -offset : offset, true, true);

			if (enabled)
			{
				// Find first enabled node in the direction of the disabled one
				while (result != null && result.Disabled)
				{
					if (inverse)
					{
						// With a disabled target, the walk continues in the direction the offset
						// was applied, after inverse is taken into account.
						result = offset < 0 ? result.GetNextNode(true, true) : result.GetPreviousNode(true, true);
					}
					else
					{
						result = offset > 0 ? result.GetNextNode(true, true) : result.GetPreviousNode(true, true);
					}
				}
			}

			return result as ITreeNode;
		}

		/// <summary>
		/// Gets the first node in the document.
		/// </summary>
		/// <param name="inverse">Determines whether first must be inversely calculated (last visible).</param>
		/// <returns>The first visible child node of the root node.</returns>
		public ITreeNode GetFirstVisibleNode(bool inverse)
		{
			if (inverse)
			{
				return GetLastVisibleNode(false);
			}
			ITreeNode first = _rootNode.GetNextNode(true, true) as ITreeNode;
			// A level -1 first node does not count as a real row, so null is returned.
			if (first != null && first.Level == -1)
			{
				first = null;
			}

			return first;
		}

		/// <summary>
		/// Gets the last node in the document (last visible node).
		/// </summary>
		/// <param name="inverse">Determines whether last must be inversely calculated (first visible).</param>
		/// <returns>Last visible node.</returns>
		public ITreeNode GetLastVisibleNode(bool inverse)
		{
			if (inverse)
			{
				return GetFirstVisibleNode(false);
			}
			Node node = _rootNode;
			// Descends through the last child of each open node to reach the bottom-most row.
			while (node.ChildCount != 0 && node.Opened)
			{
				node = node.GetLastChild();
			}
			// If that node cannot be shown, the nearest visible node above it is used.
			if (!node.Visible || node.IsAnyParentClosed())
			{
				node = node.GetPreviousNode(true, true) as Node;
			}
			return node as ITreeNode;
		}

		/// <summary>
		/// This method is an event catch function (called by the framework) when dragging out
		/// of the current window starts. It packs all selected nodes into the supplied IDataObject.
		/// </summary>
		/// <param name="data">The data object to be filled with nodes.</param>
		public virtual void DragNodes(IDataObject data)
		{
			if (!this.DragOut || _views.Count == 0) { return; }
			ITreeNodeCollection selection = GetSelection();
			if (selection.Count > 0)
			{
				ITreeNode active = selection.ActiveNode;
				ListViewBase view = _views.First;
				
				if (_eventCallback != null)
				{
					// The callback may replace the data object and can empty the selection to
					// cancel the drag.
					data = _eventCallback.NodeDragging(selection);
					if (selection.Count == 0) { return; }
				}

				// If the current drop data is empty, use some default
				if (data == null && active != null)
				{
					data = ((TreeNode)active).GetNodeData(view as ListViewTree, false);
					if (data != null)
					{
						// Keep only the active node selected
						foreach (ITreeNode item in selection)
						{
							if (item != active)
							{
								item.Selected = false;
							}
						}

						// Force repaint at the end of the method
						view.DirtyView = true;
					}
				}

				// Put the nodes in the drag cache
				((TreeNodeCollection)selection).CustomDropData = data;
				// Blocks until the drop completes, so NodeDragged fires only after the drag ends.
				view.DoDragDrop(selection as IDataObject, DragDropEffects.All);

				if (_eventCallback != null)
				{
					_eventCallback.NodeDragged(selection);
				}
			}
		}

		/// <summary>
		/// Returns the default data which is present on the clipboard and in the drag drop buffer.
		/// It returns Node.Text which can be overriden.
		/// </summary>
		/// <returns>The data (one line will be created for each node).</returns>
		internal virtual string GetDefaultDropData(ITreeNodeCollection nodes)
		{
			StringBuilder result = new StringBuilder();
			foreach (ITreeNode node in nodes)
			{
				result.Append(node.Text);
				result.Append("\n");
			}
			// Drops the newline added after the last node, so there is one line per node with no
			// trailing newline.
			result.Remove(result.Length - 1, 1);
			return result.ToString();
		}

		internal event EventHandler<EventArgs> VisibleCountChanged;
		
		/// <summary>
		/// Associates the supplied view with this document.
		/// </summary>
		/// <param name="listView">The view to be attached.</param>
		internal void AttachView(ListViewBase listView)
		{
			_views.Attach(listView);
		}

		/// <summary>
		/// Dissociates the supplied view with this document.
		/// </summary>
		/// <param name="listView">The view to be detached.</param>
		internal void DetachView(ListViewBase listView)
		{
			_views.Detach(listView);
		}

		/// <summary>
		/// Invalidates all attached views to this document.
		/// </summary>
		internal virtual void UpdateAllViews()
		{
			if (this.Update)
			{
				_views.Update();
				// Cleared only when views actually refreshed. With Update off, the dirty state is
				// kept for later.
				this.Dirty = false;
			}
		}

		/// <summary>
		/// Increments the internal unique node ID number and gets a new instance of the identifier.
		/// </summary>
		/// <returns>New unique node identifier.</returns>
		internal int GenerateId()
		{
			// Shares its counter with GetAutoID, but ignores GenerateNodeID.
			return ++_nodeIdCounter;
		}
	}
}
