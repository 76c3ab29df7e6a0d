/*
 * Base for callback objects of the list document. It implements both callback interfaces with
 * permissive defaults: the permission hooks and the sizing and sorting checks allow the action,
 * the data queries return null or zero, and notifications do nothing. Subclasses override the
 * virtual members they need and reach their owner through Parent, which is set once in the
 * constructor.
 */
using System;
using System.Windows.Forms;
using QuaneRaControls;
using SortOrder = QuaneRaControls.SortOrder;

namespace EltaNor.Controls
{
	public abstract class ListDocumentEvents<T> : IEventCallbackExt2, IEventCallbackCombo
	{
		protected T Parent { get; private set; }

		protected ListDocumentEvents( T parent )
		{
			Parent = parent;
		}

		public virtual void BranchOpening( ITreeNode node ) {}
		public virtual void BranchOpened( ITreeNode node ) {}
		public virtual void BranchClosing( ITreeNode node ) {}
		public virtual void BranchClosed( ITreeNode node ) {}
		/// <summary>
		/// The dynamic-data and tooltip members are not virtual, so a subclass cannot supply
		/// dynamic rows or callback tooltips through them.
		/// </summary>
		public int NeedDynamicCount( ITreeNode node ) { return 0; }
		public void NeedDynamicData( ITreeNode node, Int32 startIndex, Int32 count, SortOrder sortOrder ) {}
		public string NeedTooltip( ITreeNode node ) { return null; }

		public virtual bool SelectionChanging( ITreeNode newNode ) { return true; }
		public virtual void SelectionChanged( ITreeNode newNode ) {}
		public virtual void NodeCheckStateChanged( ITreeNode node ) {}

		public virtual IDataObject NodeDragging( ITreeNodeCollection nodes ) { return null; }
		public virtual void NodeDragged( ITreeNodeCollection nodes ) {}

		/// <summary>
		/// The document passed in is discarded; events reach their owner only through Parent.
		/// </summary>
		public IListBaseDocument Sender
		{
			set { }
		}

		/// <summary>
		/// The column sizing and sorting callbacks are not virtual and always allow the action.
		/// </summary>
		public void ColumnSizing( int idColumn, out bool allowSize )
		{
			allowSize = true;
		}

		public void ColumnSized( int idColumn )
		{
		}

		public void ColumnSorting( int idColumn, out bool allowSort )
		{
			allowSort = true;
		}

		public void ColumnSorted( int idColumn, SortOrder sortOrder )
		{
		}

		/// <summary>
		/// Allows the add while leaving both outputs null.
		/// </summary>
		public virtual bool NodeAdding( ITreeNodeExt2 sourceNode, out ITreeItemData itemData, out ITreeNodeExt2 newParentNode )
		{
			itemData = null;
			newParentNode = null;
			return true;
		}

		public virtual void NodeAdded( ITreeNodeExt2 node ) {}

		public virtual bool NodeEditing( ITreeNodeExt2 node, int columnID )
		{
			return true;
		}

		/// <summary>
		/// Accepts the change and leaves newValue as it was given.
		/// </summary>
		public virtual bool ValidateNodeChange( ITreeNodeExt2 node, int columnID, ref Object newValue )
		{
			return true;
		}

		public virtual void NodeEdited( ITreeNodeExt2 node, int columnID ) {}

		public virtual void ButtonSubControlClick( ITreeNodeExt2 node, int columnID ) {}

		/// <summary>
		/// Allows the delete and leaves the recursive flag unchanged.
		/// </summary>
		public virtual bool NodeDeleting( ITreeNodeExt2 node, ref bool recursive )
		{
			return true;
		}

		public virtual void NodeDeleted( ITreeNodeExt2 node ) {}

		public virtual bool NodeDropping( ITreeNodeExt2 parent, IDataObject nodeData )
		{
			return true;
		}

		public virtual bool DataDropping( ITreeNodeExt2 parent, IDataObject data )
		{
			return true;
		}

		public virtual void NodeDropped( ITreeNodeExt2 node )
		{
		}

		public virtual IDataObject NodeCopying( ITreeNodeExt2 node )
		{
			return null;
		}

		public virtual bool DataPasting( ITreeNodeExt2 node, IDataObject data )
		{
			return true;
		}

		public virtual bool NodeMoving( ITreeNodeExt2 node, ITreeNodeExt2 target )
		{
			return true;
		}

		public virtual void NodeMoved( ITreeNodeExt2 node )
		{
		}

		/// <summary>
		/// Overload of NodeAdded for plain ITreeNode, kept separate from the ITreeNodeExt2 version
		/// above.
		/// </summary>
		public virtual void NodeAdded( ITreeNode node )
		{
		}

		public virtual void TextChanged( string newText ) {}

		/// <summary>
		/// Accepts the new text unchanged.
		/// </summary>
		public virtual bool TextChanging( ref string newText )
		{
			return true;
		}
	}
}
