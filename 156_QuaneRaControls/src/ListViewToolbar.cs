using System.Windows.Forms;

namespace QuaneRaControls
{
	/// <summary>
	/// The toolbar a ListViewTree shows above its rows: its buttons are the ToolStripItems of the
	/// attached toolbar data; a click on an item with a command id in its Tag goes to the data's
	/// OnCommand, like the local menu.
	/// </summary>
	internal class ListViewToolbar : ToolStrip
	{
		private ITreeItemToolbar _toolbarData;

		public ListViewToolbar()
		{
			Dock = DockStyle.None;
			GripStyle = ToolStripGripStyle.Hidden;
			AutoSize = true;
		}

		public ITreeItemToolbar ToolbarData
		{
			get { return _toolbarData; }
			set
			{
				_toolbarData = value;
				RefreshButtons();
			}
		}

		/// <summary>Takes the items of the toolbar data again.</summary>
		public void RefreshButtons()
		{
			Items.Clear();
			if (_toolbarData == null)
				return;
			var items = _toolbarData.GetEnumerator();
			if (items == null)
				return;
			while (items.MoveNext())
			{
				var item = items.Current as ToolStripItem;
				if (item != null)
					Items.Add(item);
			}
		}

		protected override void OnItemClicked(ToolStripItemClickedEventArgs e)
		{
			base.OnItemClicked(e);
			if (_toolbarData == null || e.ClickedItem is ToolStripSeparator || e.ClickedItem.Tag == null)
				return;
			_toolbarData.OnCommand((int)e.ClickedItem.Tag, Items.IndexOf(e.ClickedItem));
		}
	}
}
