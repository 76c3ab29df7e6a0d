/*
 * Sorts ListView items in descending text order of one column, for use as a list view's item
 * sorter. Callers set ColumnIndex on the shared Singleton before they sort.
 */
using System.Collections;
using System.Windows.Forms;
// -----------------------------------------------------------------------
namespace Torvodex.Dorveren.SsoProvider
{
    // -------------------------------------------------------------------
    internal class ListViewItemComparerDesc : IComparer
    {
        // ---------------------------------------------------------------
        private static ListViewItemComparerDesc m_stcSingletonInstance;

        // ---------------------------------------------------------------
        private int m_intColumnIndex;
        // ---------------------------------------------------------------
        private ListViewItemComparerDesc()
        {
        }

        // ---------------------------------------------------------------
        public int Compare(object x, object y)
        {
            // Calling string.Compare with the arguments swapped uses the current culture:
            // comparing "apple" with "banana" returns a positive value, so "banana" sorts first.
            string szValueA;
            string szValueB;
            // Column 0 reads the item text, and other columns read that sub-item. Both arguments
            // must be ListViewItem instances, and an index beyond an item's sub-items throws.
            if (m_intColumnIndex == 0)
            {
                // A null argument, or one that is not a ListViewItem, becomes null through 'as'
                // and throws NullReferenceException here.
                szValueA = (x as ListViewItem).Text;
                szValueB = (y as ListViewItem).Text;
            }
            else
            {
                szValueA = (x as ListViewItem).SubItems[m_intColumnIndex].Text;
                szValueB = (y as ListViewItem).SubItems[m_intColumnIndex].Text;
            }
            // The descending order of ListViewItemComparerAsc.
            return (string.Compare(szValueB, szValueA));
        }

        // ---------------------------------------------------------------
        public static ListViewItemComparerDesc Singleton
        {
            // The instance is created on first read, and the private constructor makes it the only
            // one.
            get
            {
                // One instance is shared by every list view, so ColumnIndex is shared state.
                if (m_stcSingletonInstance == null)
                {
                    m_stcSingletonInstance = new ListViewItemComparerDesc();
                }
                return m_stcSingletonInstance;
            }
        }

        // ---------------------------------------------------------------
        public int ColumnIndex
        {
            get
            {
                return m_intColumnIndex;
            }
            // The value is stored unchecked and read on every Compare call, so it must be set
            // before a sort starts, not during one.
            set
            {
                m_intColumnIndex = value;
            }
        }

        // ---------------------------------------------------------------
    }
    // -------------------------------------------------------------------
}
// -----------------------------------------------------------------------
