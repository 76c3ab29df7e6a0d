/*
 * Event data carrying a selected row index and a row count. Only code in the same assembly can
 * construct it, and both values are read-only afterwards.
 */
using System;

namespace EltaNor.ObjectProperties
{
	/// <summary>
	/// Summary description for ExceptionSelectedEventArgs.
	/// </summary>
	public sealed class ExceptionSelectedEventArgs : EventArgs
	{
		private int selectedRow;
		private int rowsCount;

		internal ExceptionSelectedEventArgs(int selectedRow, int rowsCount)
		{
			this.selectedRow = selectedRow;
			this.rowsCount = rowsCount;
		}

		public int SelectedRow
		{
			get{ return selectedRow; }
		}

		public int RowsCount
		{
			get{ return rowsCount; }
		}
	}
}
