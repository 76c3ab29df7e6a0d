/*
 * Handles ListView column clicks by switching the list between the shared ascending and descending
 * comparers and then sorting it. The handler works on whichever ListView raised the event, so one
 * shared instance can serve several lists. The sort order follows the comparer already installed
 * on the list, not the column that was clicked.
 */
using System;
using System.Collections;
using System.Windows.Forms;

// -----------------------------------------------------------------------
namespace Torvodex.Dorveren.SsoProvider
{
    // -------------------------------------------------------------------
    internal class ListViewSorter
    {
        // ---------------------------------------------------------------
        private static ListViewSorter m_refSingletonInstance;

        // ---------------------------------------------------------------
        private ListViewSorter()
        {
        }

        // ---------------------------------------------------------------
        public void ColumnClickHandler(object sender,
            ColumnClickEventArgs e)
        {
            ListView listView = sender as ListView;
            // Only an installed ascending comparer leads to descending; a null, descending or
            // other sorter leads to ascending. So clicking column 1 sorts it ascending, clicking
            // it again sorts it descending, and clicking column 2 after that sorts column 2
            // ascending.
            if (listView.ListViewItemSorter is ListViewItemComparerAsc)
            {
                ListViewItemComparerDesc.Singleton.ColumnIndex = e.Column;
                listView.ListViewItemSorter =
                    ListViewItemComparerDesc.Singleton;
            }
            else
            {
                ListViewItemComparerAsc.Singleton.ColumnIndex = e.Column;
                listView.ListViewItemSorter =
                    ListViewItemComparerAsc.Singleton;
            }
            // Sorts again after the comparer and its column have been updated.
            listView.Sort();
        }

        // ---------------------------------------------------------------
        public static ListViewSorter Singleton
        {
            get
            {
                if (m_refSingletonInstance == null)
                {
                    m_refSingletonInstance = new ListViewSorter();
                }
                return m_refSingletonInstance;
            }
        }

        // ---------------------------------------------------------------
    }
    // -------------------------------------------------------------------
}
// -----------------------------------------------------------------------
