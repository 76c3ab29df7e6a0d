/*
 * Compares two list view items by the text of one column in descending order, using one shared
 * instance whose ColumnIndex must be set before sorting.
 */
using System.Windows.Forms;

namespace QuateTo.Tools.GUI
{
  /// <summary>
  /// The descending twin of <see cref="ListViewItemComparerAsc"/>, used by <see cref="ListViewSorter"/>
  /// on the second click of a column.
  /// </summary>
  public class ListViewItemComparerDesc : System.Collections.IComparer
  {
    private static ListViewItemComparerDesc m_stcSingletonInstance;
    private int m_intColumnIndex;

    private ListViewItemComparerDesc()
    {
    }

    public int Compare(object x, object y)
    {
      ListViewItem itemX = (ListViewItem)x;
      ListViewItem itemY = (ListViewItem)y;
      // Column 0 is the item's own text and other columns come from SubItems, which throws if an
      // item has fewer sub-items than the index.
      string l_strX = m_intColumnIndex == 0 ? itemX.Text : itemX.SubItems[m_intColumnIndex].Text;
      string l_strY = m_intColumnIndex == 0 ? itemY.Text : itemY.SubItems[m_intColumnIndex].Text;
      // The arguments are swapped to reverse the culture-sensitive order, so "b" sorts before "a".
      return string.Compare(l_strY, l_strX);
    }

    public static ListViewItemComparerDesc Singleton
    {
      // Because there is only one instance, setting ColumnIndex changes every sort that uses this
      // comparer.
      get { return m_stcSingletonInstance ?? (m_stcSingletonInstance = new ListViewItemComparerDesc()); }
    }

    public int ColumnIndex
    {
      get { return m_intColumnIndex; }
      set { m_intColumnIndex = value; }
    }
  }
}
