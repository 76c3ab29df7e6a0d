/*
 * Sorts ListView items ascending by the text of one column, through a single shared comparer
 * instance.
 */
using System.Collections;
using System.Windows.Forms;

namespace QuateTo.Tools.GUI
{
  public class ListViewItemComparerAsc : System.Collections.IComparer
  {
    /// <summary>
    /// Created on first use of Singleton; ColumnIndex lives on this shared instance, so set it
    /// right before each sort.
    /// </summary>
    private static ListViewItemComparerAsc m_stcSingletonInstance;
    private int m_intColumnIndex;

    private ListViewItemComparerAsc()
    {
    }

    public int Compare(object x, object y)
    {
      string l_strX;
      string l_strY;
      // Item column text compare
      if (this.m_intColumnIndex == 0)
      {
        l_strX = (x as ListViewItem).Text;
        l_strY = (y as ListViewItem).Text;
      }
      // Item sub column text compare
      else
      {
        // Column 0 is the item's own Text; other indexes read SubItems, so an index past the
        // item's subitem count throws.
        l_strX = (x as ListViewItem).SubItems[this.m_intColumnIndex].Text;
        l_strY = (y as ListViewItem).SubItems[this.m_intColumnIndex].Text;
      }
      return string.Compare(l_strX, l_strY);
    }

    public static ListViewItemComparerAsc Singleton
    {
      get
      {
        if (m_stcSingletonInstance == null)
        {
          m_stcSingletonInstance = new ListViewItemComparerAsc();
        }
        return m_stcSingletonInstance;
      }
    }

    public int ColumnIndex
    {
      get { return m_intColumnIndex; }
      set { m_intColumnIndex = value; }
    }
  }
}
