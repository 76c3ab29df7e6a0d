/*
 * Carries a tree node plus an optional column, new value and recursion flag to action event
 * handlers. Each constructor records in ValidMembers which of these it actually set, so a handler
 * should check those flags before relying on ColumnID, NewValue or Recursive.
 */
using System;

using QuaneRaControls;

namespace EvroLix.SpreadsheetDialogs.Actions
{
	internal class ActionEventArgs : EventArgs
	{
		private ITreeNode _node;
		private int _columnID;
        private Object _newValue;
		private bool _recursive;

		/// <summary>
		/// Bit flags combined with |. Members a constructor does not set keep the defaults -1, null
		/// or false.
		/// </summary>
		private ActionEventArgsMembers _validMembers;


		public ActionEventArgs(ITreeNode Node)
		{
			_node = Node;
			_columnID = -1;
			_newValue = null;
            _recursive = false;
			_validMembers = ActionEventArgsMembers.Node;
		}

		public ActionEventArgs(ITreeNode Node, int ColumnID)
		{
			_node = Node;
			_columnID = ColumnID;
			_newValue = null;
            _recursive = false;
			_validMembers = ActionEventArgsMembers.Node |
							ActionEventArgsMembers.ColumnID;
		}

		/// <summary>
		/// NewValue is only read here. The field keeps the reference that was passed in at
		/// construction.
		/// </summary>
		public ActionEventArgs(ITreeNode Node, int ColumnID, ref Object NewValue)
		{
			_node = Node;
			_columnID = ColumnID;
			_newValue = NewValue;
            _recursive = false;
			_validMembers = ActionEventArgsMembers.Node |
							ActionEventArgsMembers.ColumnID |
							ActionEventArgsMembers.NewValue;
		}

		public ActionEventArgs(ITreeNode Node, ref bool Recursive)
		{
			_node = Node;
			_recursive = Recursive;
			_columnID = -1;
			_newValue = null;
			_validMembers = ActionEventArgsMembers.Node |
							ActionEventArgsMembers.Recursive;
		}

		public ITreeNode Node
		{
			get { return _node; }
		}

		public int ColumnID
		{
			get { return _columnID; }
		}

		public Object NewValue
		{
			get { return _newValue; }
		}

		public bool Recursive
		{
			get { return _recursive; }
		}

		public ActionEventArgsMembers ValidMembers
		{
			get { return _validMembers; }
		}
	}
}
