/*
 * Selects every item in a list view and moves focus to the last one; an empty list is left
 * unchanged.
 */
using System.Windows.Forms;

namespace AlnoLix.Controls
{
    static class ListViewUtils
    {
        public static void SelectAll(ListView view)
        {
            ListView.ListViewItemCollection listViewItems = view.Items;
            // Skipping an empty list keeps the Count - 1 index from becoming -1.
            if (listViewItems.Count > 0)
            {
                foreach (ListViewItem item in listViewItems)
                {
                    item.Selected = true;
                }
                listViewItems[listViewItems.Count - 1].Focused = true;
            }
        }
    }
}
