/*
 * Turns the list control's callback interface into internal events, so a dialog can subscribe only
 * to the notifications it needs. Selection, editing, validation, deletion, branch-opening and
 * sub-control button callbacks are raised with an ActionEventArgs holding the node and, where the
 * callback supplies one, the column ID. Handlers receive this wrapper as the sender. Most other
 * callbacks do nothing and return false or null, which refuses the operation or supplies no data;
 * column sizing is the exception and is always allowed.
 */
using QuaneRaControls;
using System.Windows.Forms;
using SortOrder = QuaneRaControls.SortOrder;

namespace EvroLix.SpreadsheetDialogs.Actions {
	/// <summary>
	/// Callback wrapper object implementing IListControl callbacks. This object wrappes all defined callbacks as events.
	/// </summary>
	internal class EventCallbackWrapper : IEventCallbackExt2 {
		#region events

		/// <summary>
		/// Event for SubControl button click
		/// </summary>
		internal event ButtonSubControlClick OnButtonSubControlClick;
		/// <summary>
		/// Event for selection of a current node changing
		/// </summary>
		internal event SelectionChanging OnSelectionChanging;
		/// <summary>
		/// Event for the selection of the current node having changed
		/// </summary>
		internal event SelectionChanged OnSelectionChanged;
		/// <summary>
		/// Event for node editing
		/// </summary>
		internal event NodeEditing OnNodeEditing;
		/// <summary>
		/// Event for edited node
		/// </summary>
		internal event NodeEdited OnNodeEdited;
		/// <summary>
		/// Event for node deleting
		/// </summary>
		internal event NodeDeleting OnNodeDeleting;
		/// <summary>
		/// Event for deleted node
		/// </summary>
		internal event NodeDeleted OnNodeDeleted;
		/// <summary>
		/// Event for validating the node change
		/// </summary>
		internal event ValidateNodeChange OnValidateNodeChange;
		/// <summary>
		/// Event for a branche item opening
		/// </summary>
		internal event BranchOpening OnBranchOpening;

		#endregion

		#region IEventCallbackExt2 Implementation

		/// <summary>
		/// When no handler is subscribed, the selection change is refused, unlike editing,
		/// validation and deletion, which are allowed by default. With several subscribers, only
		/// the last handler's return value counts, as with any multicast delegate.
		/// </summary>
		public bool SelectionChanging(ITreeNode newNode) {
			if (OnSelectionChanging != null) {
				bool allow = OnSelectionChanging(this, new ActionEventArgs(newNode));
				if (allow) {
					return true;
				}
			}
			return false;
		}

		public void SelectionChanged(ITreeNode newNode) {
			if (OnSelectionChanged != null) {
				// Column 0 is passed explicitly because a selection change has no column of its
				// own.
				OnSelectionChanged(this, new ActionEventArgs(newNode, 0));
			}
		}

		public void ButtonSubControlClick(ITreeNodeExt2 node, int columnID) {
			if (OnButtonSubControlClick != null) {
				
				OnButtonSubControlClick(this, new ActionEventArgs(node, columnID));
			}
		}

		/// <summary>
		/// Editing is allowed unless a subscribed handler returns false.
		/// </summary>
		public bool NodeEditing(ITreeNodeExt2 node, int columnID) {
			if (OnNodeEditing != null) {
				bool allow = OnNodeEditing(this, new ActionEventArgs(node, columnID));
				if (!allow) {
					return false;
				}
			}
			return true;
		}

		public void NodeEdited(ITreeNodeExt2 node, int columnID) {
			if (OnNodeEdited != null) {
				OnNodeEdited(this, new ActionEventArgs(node, columnID));
			}
		}

		/// <summary>
		/// The proposed newValue is not given to the event arguments, so it reaches the caller
		/// unchanged. Without a handler, the change is accepted.
		/// </summary>
		public bool ValidateNodeChange(ITreeNodeExt2 node, int columnID, ref object newValue) {
			if (OnValidateNodeChange != null) {
				bool allow = OnValidateNodeChange(this, new ActionEventArgs(node, columnID));
				if (!allow) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Deletion goes ahead when no handler is attached. A handler can cancel it by returning
		/// false.
		/// </summary>
		public bool NodeDeleting(ITreeNodeExt2 node, ref bool recursive) {
			if (OnNodeDeleting != null) {
				bool allow = OnNodeDeleting(this, new ActionEventArgs(node, ref recursive));
				if (!allow) {
					return false;
				}
			}
			return true;
		}

		public void NodeDeleted(ITreeNodeExt2 node) {
			if (OnNodeDeleted != null) {
				OnNodeDeleted(this, new ActionEventArgs(node));
			}
		}

		public void BranchOpening(ITreeNode node) {
			if (OnBranchOpening != null) {
				OnBranchOpening(this, new ActionEventArgs(node));
			}
		}

		public void NodeDragged(ITreeNodeCollection nodes) {
		}

		public void BranchClosed(ITreeNode node) {
		}

		public void BranchClosing(ITreeNode node) {
		}

		/// <summary>
		/// Dynamic data is never supplied, and NeedDynamicCount below reports zero items, so the
		/// control gets no virtual rows from this wrapper.
		/// </summary>
		public void NeedDynamicData(ITreeNode node, int startIndex, int count, SortOrder sortOrder) {
		}

		public void BranchOpened(ITreeNode node) {
		}

		public string NeedTooltip(ITreeNode node) {
			return null;
		}

		/// <summary>
		/// The document passed in is discarded because no callback here needs a reference to it.
		/// </summary>
		public IListBaseDocument Sender {
			set { }
		}

		public int NeedDynamicCount(ITreeNode node) {
			return 0;
		}

		public IDataObject NodeDragging(ITreeNodeCollection nodes) {
			return null;
		}

		public void NodeCheckStateChanged(ITreeNode node) {
		}

		/// <summary>
		/// Returning false refuses every text change; the TextChanged notification further down is
		/// ignored.
		/// </summary>
		public bool TextChanging(ref string newText) {
			return false;
		}

		public void NodeAdded(ITreeNode node) {
		}

		public bool DataDropping(ITreeNodeExt2 parent, IDataObject data) {
			return false;
		}

		public void NodeAdded(ITreeNodeExt2 node) {
		}

		/// <summary>
		/// Both out parameters must be assigned before returning; null values together with false
		/// mean no node is added.
		/// </summary>
		public bool NodeAdding(ITreeNodeExt2 sourceNode, out ITreeItemData itemData, out ITreeNodeExt2 parent) {
			itemData = null;
			parent = null;
			return false;
		}

		public void NodeDropped(ITreeNodeExt2 node) {
		}

		public bool NodeDropping(ITreeNodeExt2 parent, IDataObject nodeData) {
			return false;
		}

		public void NodeMoved(ITreeNodeExt2 node) {
		}

		public bool NodeMoving(ITreeNodeExt2 node, ITreeNodeExt2 target) {
			return false;
		}

		public void ColumnSized(int idColumn) {
		}

		/// <summary>
		/// Resizing is allowed for every column, while ColumnSorting below refuses sorting for
		/// every column.
		/// </summary>
		public void ColumnSizing(int idColumn, out bool allowSize) {
			allowSize = true;
		}

		public void ColumnSorted(int idColumn, SortOrder sortOrder) {
		}

		public void ColumnSorting(int idColumn, out bool allowSort) {
			allowSort = false;
		}

		public bool DataPasting(ITreeNodeExt2 node, IDataObject data) {
			return false;
		}

		public IDataObject NodeCopying(ITreeNodeExt2 node) {
			return null;
		}
		#endregion

		#region IEventCallbackCombo Implementation

		public void TextChanged(string newText) {
		}

		#endregion
	}
}
