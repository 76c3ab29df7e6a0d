/*
 * Carries the command number of a clicked node context-menu item and a Handled flag a handler can
 * set; both are writable.
 */
using System;

namespace EltaNor.Controls
{
	public class NodeContextMenuItemClickedEventArgs : EventArgs
	{
		private int _command;
		private bool _handled;

		public NodeContextMenuItemClickedEventArgs(int command)
		{
			_command = command;
		}
		
		public int Command
		{
			get { return _command; }
			set { _command = value; }
		}

		public bool Handled
		{
			get { return _handled; }
			set { _handled = value; }
		}
	}
}
