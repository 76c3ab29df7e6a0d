using System;
using System.Windows.Forms;

namespace QuaneRaControls
{
	/// <summary>
	/// Provides "search as you type" functionality to a ListView derived control..
	/// </summary>
	public class QuickSearch : IDisposable
	{
		#region Objects and Variables

		private readonly ListViewBase _view;
		private readonly Timer _timeout;
		private IListBaseDocument _document;
		/// <summary>
		/// The node selected by the last match. The next key press continues searching from here.
		/// </summary>
		private INode _recentSelection;
		private char _recentChar;
		private bool _enabled;
		private bool _startFromTop;
		private bool _wrapAround;
		private bool _subtreeOnly;
		private INode _subtreeRoot;

		#endregion Objects and Variables

		internal QuickSearch(ListViewBase view)
		{
			_view = view;
			_timeout = new Timer();
			_timeout.Tick += OnTimeout;
			// A new key press within this interval continues the current search. After it runs
			// out, the search starts again.
			_timeout.Interval = 1500;		// 1.5 seconds
			_enabled = false;
			_startFromTop = false;
			_wrapAround = true;
			_subtreeOnly = false;
		}

		#region IDisposable Member

		/// <summary>
		/// Releases the resources used by TreeView/ListView instance.
		/// </summary>
		public void Dispose()
		{
			_timeout.Dispose();
		}

		#endregion IDisposable Member

		/// <summary>
		/// Gets or sets a value indicating whether incremental search is enabled.
		/// </summary>
		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled != value)
				{
					_enabled = value;
					if (!_enabled)
						Reset();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the search should 
		/// start from the first node (true) or from the selected one (false).
		/// </summary>
		public bool StartFromTop
		{
			get { return _startFromTop; }
			set { _startFromTop = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the search should wrap.
		/// If set to true, search will continue from the top of the tree view 
		/// when no matching node is found until a first selected node or its 
		/// subtree root is visited again (as defined in <see cref="SubtreeOnly"/> property).
		/// </summary>
		public bool WrapAround
		{
			get { return _wrapAround; }
			set { _wrapAround = value; }
		}

		/// <summary>
		/// Gets or sets the incremental search timeout.
		/// Accepted values range from 100 [ms] to 10 [s].
		/// Default value is 1500 [ms].
		/// </summary>
		public int Timeout
		{
			get { return _timeout.Interval; }
			set
			{
				// Values outside 100 to 10000 ms are ignored and raise no error.
				if (value >= 100 && value <= 10000)
				{
					_timeout.Interval = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the search should be performed only
		/// in the currently selected node's subtree or as far as possible otherwise.
		/// </summary>
		public bool SubtreeOnly
		{
			get { return _subtreeOnly; }
			set { _subtreeOnly = value; }
		}

		private INode SubtreeRoot
		{
			get
			{
				if (_subtreeRoot == null && _document != null)
				{
					_subtreeRoot = _document.GetNode(n => n.Active);
					// The subtree is the parent of the active node, or the document root if no
					// node is active. It is computed once and cleared by Reset.
					_subtreeRoot = _subtreeRoot != null ? _subtreeRoot.Parent : _document.RootNode;
				}
				return _subtreeRoot;
			}
		}

		internal bool Handle(KeyPressEventArgs e)
		{
			if (!_enabled)
			{
				return false;
			}
			// The document is read again on every key press, because the view's document can
			// change between presses.
			_document = _view.UsedDocument;
			if (_document == null)
			{
				return false;
			}

			_timeout.Stop();

			// A different character starts a new search. Pressing the same character again moves
			// on to the next node that starts with it.
			if (_recentChar != e.KeyChar)
			{
				Reset();
				_recentChar = e.KeyChar;
			}

			int junk = 0;
			var initialSelection = GetNext(_recentSelection);
			ITreeNode nodeToTest = initialSelection;

			// Consider cyclic search:
			while (nodeToTest != null)
			{
				// The first node is always tested. After that, getting back to the start node
				// means the search went all the way round with no match.
				if (junk++ > 0)
					if (nodeToTest == initialSelection)
					{
						nodeToTest = null;
						break; // otherwise cycle will never stop
					}

				if (IsTextMatch(nodeToTest.Text, e.KeyChar))
				{
					break; // full match
				}

				nodeToTest = GetNext(nodeToTest);
			}

			// When the only match is the current selection, the key is not marked handled.
			if (nodeToTest != null && nodeToTest != _recentSelection)
			{
				if (_document.SelectNode(nodeToTest.ID) != null)
				{
					_document.EnsureSelectionVisible();
					_recentSelection = nodeToTest;
				}

				// Note: always return true even if the document
				// did not have the node to search for.
				e.Handled = true;
			}

			_timeout.Start();

			return e.Handled;
		}

		private ITreeNode GetNext(INode current)
		{
			INode next;

			if (current != null)
			{
				next = GetNextInt(current);
				if (next == null && _wrapAround)
				{
					// When the end is reached, the search wraps to the first node after the root.
					// Only WrapAround enables this.
					next = GetNextInt(_subtreeOnly ? SubtreeRoot : _document.RootNode);
				}
			}
			else if (_startFromTop)
			{
				next = GetNextInt(_subtreeOnly ? SubtreeRoot : _document.RootNode);
			}
			else
			{
				// With no previous match, the search starts at the active node itself, so that
				// node is tested before any other.
				next = _document.GetNode(n => n.Active); // pick the selected one
			}

			return (ITreeNode)next;
		}

		private INode GetNextInt(INode current)
		{
			INode next = current.GetNextNode(true, true);
			if (_subtreeOnly && next != null)
			{
				bool isInSubtree = false;
				INode check = next;
				// Walks up the ancestors until the subtree root's level to check that the node
				// lies inside the subtree.
				while (check.Level > SubtreeRoot.Level)
				{
					check = check.Parent;
					if (check.ID == SubtreeRoot.ID)
					{
						isInSubtree = true;
						break;
					}
				}
				if (!isInSubtree)
				{
					next = null;
				}
			}
			return next;
		}

		private static bool IsTextMatch(string nodeText, char keyChar)
		{
			if (string.IsNullOrEmpty(nodeText))
				return false;

			bool match;
			// Only the first character is compared, ignoring case, so typing more letters does not
			// narrow the match.
			match = char.ToLower(nodeText[0]) == char.ToLower(keyChar);

			return match;
		}

		private void OnTimeout(object sender, EventArgs e)
		{
			Reset();
		}

		private void Reset()
		{
			_timeout.Stop();
			_recentSelection = null;
			_recentChar = '\0';
			_subtreeRoot = null;
		}
	}
}
