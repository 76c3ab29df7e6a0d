using System;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Fits the columns of a details list view to the wider of their header and their content.
	/// </summary>
	public static class ListViewExtension
	{
		public static void AdjustColumnWidth(this ListView listView)
		{
			foreach (ColumnHeader column in listView.Columns)
			{
				listView.AutoResizeColumn(column.Index, ColumnHeaderAutoResizeStyle.HeaderSize);
				int headerWidth = column.Width;
				listView.AutoResizeColumn(column.Index, ColumnHeaderAutoResizeStyle.ColumnContent);
				column.Width = Math.Max(headerWidth, column.Width);
			}
		}
	}
}
