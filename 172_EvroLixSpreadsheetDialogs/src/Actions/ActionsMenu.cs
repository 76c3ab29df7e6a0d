/*
 * Shows a context menu at a screen point, built from a text list of items, and when it closes
 * raises Closed with the clicked item's number and a flag that is false only when an item was
 * clicked. The click handler stores that number in _selection and the close handler reads it back.
 */
using System;

using QuateTo.Controls;
using EltaNor.Common;

namespace EvroLix.SpreadsheetDialogs.Actions
{
	public class JumpMenuClosedEventArgs : EventArgs
	{
		public JumpMenuClosedEventArgs(int selection, bool canceled)
		{
			_selection = selection;  
			_canceled = canceled;
		}

		public int SelectedItem
		{
			get { return _selection; }
		}

		public bool Canceled
		{
			get { return _canceled; }
		}

		private int _selection;
		private bool _canceled;
	};

	public class ActionsMenu
	{
		public void Show(string items, int x, int y)
		{
		MenuBuilder builder = new MenuBuilder();

		System.Windows.Forms.ContextMenuStrip menu = builder.CreateMenu(null, null, new System.Windows.Forms.ToolStripItemClickedEventHandler(Menu_Click));
		menu.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.Menu_Closed);

			// Each line must be a caption, a tab and an integer, so "Copy\t3\nPaste\t5" yields
			// items numbered 3 and 5. A line without a tab, including one left by a trailing
			// newline, throws.
			foreach (string item in items.Split('\n'))
			{
				string[] itemData = item.Split('\t');
				builder.AddItem(itemData[0], Convert.ToInt32(itemData[1]));
			}

			// Reset before showing, so a menu closed without a click reports -1.
			_selection = -1;
			menu.Show(new System.Drawing.Point(x, y));
		}

		public event EventHandler<JumpMenuClosedEventArgs> Closed;
        
		private void Menu_Click(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			_selection = (int)e.ClickedItem.Tag;
		}

		private void Menu_Closed(object sender, System.Windows.Forms.ToolStripDropDownClosedEventArgs e)
		{
			if (Closed != null)
				Closed(this, new JumpMenuClosedEventArgs(_selection, e.CloseReason != System.Windows.Forms.ToolStripDropDownCloseReason.ItemClicked));
		}

		private int _selection;
	}
}
