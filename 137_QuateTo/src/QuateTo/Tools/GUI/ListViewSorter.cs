using System;
using System.Windows.Forms;

namespace QuateTo.Tools.GUI
{
	/// <summary>
	/// Class for customer sorting in list views
	/// </summary>
	public class ListViewSorter
	{
		private static ListViewSorter m_refSingletonInstance = null;

		//This is a singleton class
		private ListViewSorter()
		{
		}

		/// <summary>
		/// This method sorts a ListView's column in ascending (first click) and descending (second click) order
		/// </summary>
		/// <param name="sender">Reference to the sending object (the ListView)</param>
		/// <param name="e">The event data containing the column's index</param>
		public void ColumnClickHandler(Object sender, ColumnClickEventArgs e)
		{
			//The sender is the list view
			ListView refListView = sender as ListView;
			
			//If the list view's sorter is set to the prototyped object, set it to the singleton one so the columns will...
			//be assigned instead
			if(refListView.ListViewItemSorter is ListViewItemComparerAsc)
			{
				// The previous click sorted ascending, so this click switches to descending on the
				// clicked column.
				ListViewItemComparerDesc.Singleton.ColumnIndex = e.Column;
				refListView.ListViewItemSorter = ListViewItemComparerDesc.Singleton;
			}
			else//if it's already set, replace the current object with a new one with the column criteria
			{
				// Any other sorter, including none, starts with ascending order.
				ListViewItemComparerAsc.Singleton.ColumnIndex = e.Column;
				refListView.ListViewItemSorter = ListViewItemComparerAsc.Singleton;
			}

			//This is really important; the function must be called or the list will not be sorted
			refListView.Sort();
		}

		/// <summary>
		/// Singleton implementation
		/// </summary>
		public static ListViewSorter Singleton
		{
			// Lazy creation without locking; meant for use from the UI thread.
			get
			{
				if(m_refSingletonInstance == null)
					m_refSingletonInstance = new ListViewSorter();
				return m_refSingletonInstance;
			}
		}
	}
}
