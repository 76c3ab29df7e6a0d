using System.Collections.Generic;
using System.Drawing;
using QuaneRaControls.Common;

namespace QuaneRaControls
{
	public partial class ListViewBase
	{
		/// <summary>
		/// A node as one shown row: its rectangle and where its expand box, check box, icon and
		/// text begin (in unscrolled x), plus the column and part of the row a point hit.
		/// </summary>
		public class VisibleNode
		{
			private readonly ListViewBase _view;
			private Errors _errors;

			public VisibleNode(ListViewBase view, ITreeNode node)
			{
				_view = view;
				Node = node;
				ExpandX = CheckBoxX = IconX = -1;
			}

			/// <summary>A copy of the row, for keeping it beyond the next repaint.</summary>
			public VisibleNode(VisibleNode other)
			{
				_view = other._view;
				Node = other.Node;
				Rect = other.Rect;
				ExpandX = other.ExpandX;
				CheckBoxX = other.CheckBoxX;
				IconX = other.IconX;
				TextX = other.TextX;
				ColumnID = other.ColumnID;
				ClickArea = other.ClickArea;
				_errors = other._errors;
			}

			public ITreeNode Node { get; private set; }
			public Rectangle Rect { get; internal set; }
			internal int ExpandX { get; set; }
			internal int CheckBoxX { get; set; }
			internal int IconX { get; set; }
			public int TextX { get; internal set; }
			public int ColumnID { get; set; }
			public ClickArea ClickArea { get; set; }

			/// <summary>The error marks of the node's cells.</summary>
			public Errors Errors
			{
				get
				{
					if (_errors == null)
					{
						var node2 = Node as TreeNodeExt2;
						_errors = new Errors(_view, Node, node2 != null ? node2.Errors : new EmptyEnumerable<ErrorDescription>());
					}
					return _errors;
				}
			}
		}

		/// <summary>
		/// The rows the view shows, rebuilt from the document when dirty. Suspend keeps the
		/// current rows (during a paint) until Resume.
		/// </summary>
		internal class VisibleNodes : IEnumerable<VisibleNode>
		{
			private readonly ListViewBase _view;
			private readonly List<VisibleNode> _nodes = new List<VisibleNode>();
			private bool _dirty = true;
			private int _suspended;

			public VisibleNodes(ListViewBase view)
			{
				_view = view;
			}

			public bool IsDirty
			{
				get { return _dirty; }
				set { _dirty = value; }
			}

			public Size CheckBoxImageSize
			{
				get { return QuateTo.Controls.CommonImageManager.Singleton.ImageList.ImageSize; }
			}

			public VisibleNode First
			{
				get { EnsureUpdated(); return _nodes.Count > 0 ? _nodes[0] : null; }
			}

			public VisibleNode Last
			{
				get { EnsureUpdated(); return _nodes.Count > 0 ? _nodes[_nodes.Count - 1] : null; }
			}

			public VisibleNode Get(ITreeNode node)
			{
				EnsureUpdated();
				return _nodes.Find(vn => vn.Node == node);
			}

			public void Suspend()
			{
				EnsureUpdated();
				_suspended++;
			}

			/// <summary>Ends a Suspend; rebuild drops the kept rows at once.</summary>
			public void Resume(bool rebuild)
			{
				if (_suspended > 0)
					_suspended--;
				if (rebuild)
					_dirty = true;
			}

			public IEnumerator<VisibleNode> GetEnumerator()
			{
				EnsureUpdated();
				return ((IEnumerable<VisibleNode>)_nodes.ToArray()).GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			private void EnsureUpdated()
			{
				if (!_dirty || _suspended > 0)
					return;
				_dirty = false;
				_nodes.Clear();

				ListDocBase document = _view.Document;
				if (document == null)
					return;
				Rectangle working = _view.WorkingRectangle;
				int rowHeight = _view.RowHeight;
				int first = _view.VerSB.Visible ? _view.VerSB.Position / rowHeight : 0;
				int count = working.Height / rowHeight + 2;
				int top = working.Top - (_view.VerSB.Visible ? _view.VerSB.Position % rowHeight : 0);
				bool icons = _view.ShowNodeIcon && _view.IconImageList != null && _view.IconImageList.Images.Count > 0;
				int iconWidth = icons ? _view.IconImageList.ImageSize.Width + 2 : 0;
				int indent = _view.Indent;

				foreach (ITreeNode node in document.GetVisibleNodes(null, count, first, _view.InvertHierarchy))
				{
					if (node.Level < 0)
						continue;
					var vn = new VisibleNode(_view, node) { Rect = new Rectangle(working.Left, top, working.Width, rowHeight) };
					int level = _view.SimpleMode ? 0 : node.Level;
					int x = working.Left + _view.InitialIndent + level * indent;
					if (!_view.SimpleMode && (_view.TreeLinesForRootItem || level > 0))
					{
						vn.ExpandX = x;
						x += indent;
					}
					if (_view.CheckBoxes && node.HasCheckBox)
					{
						vn.CheckBoxX = x;
						x += 16;
					}
					if (icons)
					{
						vn.IconX = x;
						x += iconWidth;
					}
					vn.TextX = x;
					_nodes.Add(vn);
					top += rowHeight;
					if (top >= working.Bottom)
						break;
				}
			}
		}
	}
}
