using System.Windows.Forms;

namespace Torvodex.Win32.VirtualListView
{
	/// <summary>
	/// A list view that holds no items: it shows ItemCount rows and asks its owner for each row's text
	/// (per column), image and indent when the row is drawn, and for the row's item (its Tag) through
	/// QueryItem.
	/// </summary>
	public class VirtualListView : ListView
	{
		public event QueryItemHandler QueryItem;

		public event QueryItemImageHandler QueryItemImage;

		public event QueryItemIndentHandler QueryItemIndent;

		public event QueryItemTextHandler QueryItemText;

		public VirtualListView()
		{
			VirtualMode = true;
			RetrieveVirtualItem += OnRetrieveVirtualItem;
		}

		/// <summary>
		/// The number of rows; setting it clears the selection and redraws the list.
		/// </summary>
		public int ItemCount
		{
			get { return VirtualListSize; }
			set
			{
				SelectedIndices.Clear();
				VirtualListSize = value;
				Invalidate();
			}
		}

		public void EnsureVisibleItem(int index)
		{
			if (index >= 0 && index < VirtualListSize)
				EnsureVisible(index);
		}

		private void OnRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			var row = new ListViewItem(GetText(e.ItemIndex, 0));
			for (int column = 1; column < Columns.Count; column++)
				row.SubItems.Add(GetText(e.ItemIndex, column));

			int value;
			if (QueryItemImage != null)
			{
				QueryItemImage(e.ItemIndex, 0, out value);
				row.ImageIndex = value;
			}
			if (QueryItemIndent != null)
			{
				QueryItemIndent(e.ItemIndex, out value);
				row.IndentCount = value;
			}
			if (QueryItem != null)
			{
				ListViewItem item;
				QueryItem(e.ItemIndex, out item);
				if (item != null)
					row.Tag = item.Tag;
			}
			e.Item = row;
		}

		private string GetText(int item, int subItem)
		{
			string text = null;
			if (QueryItemText != null)
				QueryItemText(item, subItem, out text);
			return text ?? string.Empty;
		}
	}
}
