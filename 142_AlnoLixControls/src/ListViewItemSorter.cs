/*
 * Compares two ListViewItem objects by the text of one column so a ListView can sort on that
 * column, ascending or descending. Column 0 uses the item's Text and other columns use the
 * matching subitem; an index beyond the item's subitems falls back to the Text.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace AlnoLix.Controls 
{
	/// <summary>
	/// Summary description for ListViewItemSorter.
	/// </summary>
	public class ListViewItemSorter: IComparer
	{
		#region Private Attributes
		private int m_intColumnIndex;
		private bool m_blnAscending;
		/// <summary>
		/// Working values that every Compare call overwrites; no result carries over from one call
		/// to the next.
		/// </summary>
		private int m_intCompareResult;
		private string m_strX = String.Empty;
		private string m_strY = String.Empty;
		#endregion

		#region Constructor
		public ListViewItemSorter(int colIndex, bool ascending)
		{
			m_intColumnIndex = colIndex;
			m_blnAscending = ascending;
		}
		#endregion

		#region Public Properties
		public int  ColumnIndex
		{
			get{return m_intColumnIndex;}
			set{m_intColumnIndex = value;}
		}

		public bool SortAscending
		{
			get{return m_blnAscending;}
			set{m_blnAscending = value;}
		}
		#endregion

		#region IComparer Members
		public int Compare(Object x, Object y)
		{
			try
			{
				if( m_intColumnIndex == 0 )	//if is Text column
				{
					m_strX = ((ListViewItem)x).Text;
					m_strY = ((ListViewItem)y).Text;
					// String.Compare here is culture-sensitive and case-sensitive.
					m_intCompareResult = String.Compare(m_strX, m_strY);
				}
				else
				{
					m_strX = (x as ListViewItem).SubItems[m_intColumnIndex].Text;
					m_strY = (y as ListViewItem).SubItems[m_intColumnIndex].Text;
					m_intCompareResult =  String.Compare(m_strX, m_strY);
				}
			}
			catch(IndexOutOfRangeException)	//Has been added to allow sorting when LongLabel is a column or a custom column is added
			{
				m_strX = ((ListViewItem)x).Text;
				m_strY = ((ListViewItem)y).Text;
				m_intCompareResult = String.Compare(m_strX, m_strY);
			}
			catch(ArgumentOutOfRangeException)
			{
				m_strX = ((ListViewItem)x).Text;
				m_strY = ((ListViewItem)y).Text;
				m_intCompareResult = String.Compare(m_strX, m_strY);
			}
			if (m_blnAscending)
			{
				return m_intCompareResult;
			}
			else
			{
				// Negating reverses the order: "a" against "b" gives a negative result, which
				// becomes positive, so "b" sorts first.
				return (m_intCompareResult * -1);
			}
		}
		#endregion
	}

} // end of namespace AlnoLix.Controls
