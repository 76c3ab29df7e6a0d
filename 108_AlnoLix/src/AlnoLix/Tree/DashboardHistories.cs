/*
 * Supplies the base history collection with dashboard history entries, each made by the root's
 * factory for this collection's Root and Parent.
 */
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Summary description for DashboardHistories.
    /// </summary>
    public class DashboardHistories : HistoryCollectionBase<DashboardHistory>
    {
        protected override DashboardHistory CreateHistory()
        {
            return Root.Factory.CreateDashboardHistory(Root, Parent);
        }
    }
}
