namespace QuaneRaControls
{
	/// <summary>
	/// Provides data for the <see cref="ListViewBase.BeforeAdding">BeforeAdding</see> event.
	/// </summary>
	public sealed class ListControlAddingEventArgs : ListControlCancelEventArgs
	{
		private ITreeItemData _itemData;			// Item data either in a form of tree node object
		private object _userData;					// or an object user data

		internal ListControlAddingEventArgs(ITreeNodeExt2 node, ITreeItemData itemData)
			: base(node)
		{
			_itemData = itemData;
		}

		internal ListControlAddingEventArgs(ITreeNodeExt2 node, ITreeItemData itemData, object userData)
			: base(node)
		{
			_itemData = itemData;
			_userData = userData;
		}

		/// <summary>
		/// Gets or sets the item data node.
		/// </summary>
		public ITreeItemData ItemDataNode
		{
			get { return _itemData; }
			set { _itemData = value; }
		}

		/// <summary>
		/// Gets or sets the item user data object.
		/// </summary>
		public object UserData
		{
			get { return _userData; }
			set { _userData = value; }
		}
	}
}
