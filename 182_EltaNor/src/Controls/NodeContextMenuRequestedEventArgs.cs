/*
 * Carries a node's context-menu items as an enumerator, null until set and walked forward only.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace EltaNor.Controls
{
	public class NodeContextMenuRequestedEventArgs : EventArgs
	{
		private IEnumerator<ToolStripItem> _menuItems;

		public IEnumerator<ToolStripItem> MenuItems
		{
			get { return _menuItems; }
			set { _menuItems = value; }
		}
	}
}
