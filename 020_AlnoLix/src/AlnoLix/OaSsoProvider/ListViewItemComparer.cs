using System;
using System.Windows.Forms;
using System.Collections;

namespace AlnoLix.OaSsoProvider {

  /// <summary>
  ///	This class is a comparer for ListViewItem class. It compares the text
  ///	of one column of two listview items alphabetically, in ascending or
  ///	descending order.
  /// </summary>
  public class ListViewItemComparer :IComparer {

    /// <summary>
    /// Created on first use of Instance and then shared, so calling Initialize on it changes the
    /// column and order for every caller.
    /// </summary>
    private static ListViewItemComparer s_Instnace;

    /// <summary>
    ///	Listview column
    /// </summary>
    private int m_intColumn;

    /// <summary>
    /// Sort order
    /// </summary>
    private SortOrder m_enmSortOrder = SortOrder.Ascending;

    /// <summary>
    ///	Creates a comparer for the first column in ascending order.
    /// </summary>
    public ListViewItemComparer() {
    }


    /// <summary>
    /// Initialize the comparer
    /// </summary>
    /// <param name="column">Index of the column to compare</param>
    /// <param name="sortOrder">Sort order</param>
    public void Initialize(int column, SortOrder sortOrder) {
      // Column must be a valid subitem index for every item sorted. Index 0 is the item's own
      // text.
      this.m_intColumn = column;
      this.m_enmSortOrder = sortOrder;
    }

    /// <summary>
    ///	This method does the comparing. It excepts two parameters:
    ///	1) Item one.
    ///	
    ///	2) Item two.
    ///		
    /// Subitems exist, so take them into account!!
    /// </summary>
    /// <param name="x">Item one</param>
    /// <param name="y">Item two</param>
    public int Compare(object x, object y) {
      // Both arguments are expected to be ListViewItems with a subitem at the sort column.
      ListViewItem Item1 = x as ListViewItem;
      ListViewItem Item2 = y as ListViewItem;

      // Only Ascending compares x to y. Descending and None both swap the operands, which reverses
      // the order.
      switch(this.m_enmSortOrder) {
        case SortOrder.Ascending:
          return String.Compare(Item1.SubItems[this.m_intColumn].Text, Item2.SubItems[this.m_intColumn].Text);
        default:
          return String.Compare(Item2.SubItems[this.m_intColumn].Text, Item1.SubItems[this.m_intColumn].Text);
      }
    }

    /// <summary>
    /// Shared comparer instance
    /// </summary>
    public static ListViewItemComparer Instance {
      get {
        if( s_Instnace == null) {
          s_Instnace = new ListViewItemComparer();
        }
        return s_Instnace;      
      }
    }
  }
}
