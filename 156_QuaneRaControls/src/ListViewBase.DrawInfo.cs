namespace QuaneRaControls
{
	public partial class ListViewBase
	{
		/// <summary>
		/// What a visual style needs to draw one cell: the view, the node and the column (null
		/// for the outline of a view without columns), and the cell's selected, enabled and
		/// focus state.
		/// </summary>
		public class DrawInfo
		{
			internal DrawInfo(ListViewBase view)
				: this(view, null, null)
			{
			}

			internal DrawInfo(ListViewBase view, ITreeNode node)
				: this(view, node, null)
			{
			}

			internal DrawInfo(ListViewBase view, ITreeNode node, IColumnNode column)
			{
				View = view;
				Node = node as TreeNode;
				Column = column as ColumnNode;
			}

			internal ListViewBase View { get; private set; }
			internal TreeNode Node { get; private set; }
			internal ColumnNode Column { get; private set; }

			private int ColumnID
			{
				get { return Column != null ? Column.ID : 0; }
			}

			internal bool IsCellSelected
			{
				get { return Node != null && (View.FullRowSelect ? Node.Selected : View.IsNodeSelected(Node, ColumnID)); }
			}

			internal bool IsCellEnabled
			{
				get { return Node == null || View.IsNodeEnabled(Node, ColumnID); }
			}

			internal bool IsLastColumn
			{
				get { return Column == null || ListViewBox.IsLastColumn(Column); }
			}

			internal bool IsViewFocused
			{
				get { return View.IsFocused; }
			}
		}
	}
}
