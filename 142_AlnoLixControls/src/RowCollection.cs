using System;
using System.Collections;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	/// RowCollection is the collection of the RowControls of a TableControl; like ColumnCollection it keeps
	/// no list of its own but reads and changes the table's Controls.
	/// </summary>
	public class RowCollection : IEnumerable
	{
		private TableControl parentTable;
		private RowHandler addRowHandler;
		private RowHandler removeRowHandler;

		public event RowHandler AddRow
		{
			add { addRowHandler += value; }
			remove { addRowHandler -= value; }
		}

		public event RowHandler RemoveRow
		{
			add { removeRowHandler += value; }
			remove { removeRowHandler -= value; }
		}

		public RowCollection(TableControl parent)
		{
			parentTable = parent;
		}

		public RowControl this[int index]
		{
			get { return parentTable.Controls[index] as RowControl; }
		}

		public int Count
		{
			get { return parentTable.Controls.Count; }
		}

		public void Add(RowControl value)
		{
			if (addRowHandler != null)
				addRowHandler(this, new RowArgs(value));
			parentTable.Controls.Add(value);
		}

		public void Remove(RowControl value)
		{
			if (removeRowHandler != null)
				removeRowHandler(this, new RowArgs(value));
			parentTable.Controls.Remove(value);
		}

		public void RemoveAt(int index)
		{
			Remove(this[index]);
		}

		public int IndexOf(RowControl value)
		{
			return parentTable.Controls.IndexOf(value);
		}

		public IEnumerator GetEnumerator()
		{
			return parentTable.Controls.GetEnumerator();
		}
	}
}
