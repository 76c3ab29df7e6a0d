/*
 * Supplies the base history collection with dashboard widget history entries, each made by the
 * root's factory for this collection's Root and Parent.
 */
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Summary description for DashboardWidgetHistories.
    /// </summary>
    public class DashboardWidgetHistories : HistoryCollectionBase<DashboardWidgetHistory>
    {
        protected override DashboardWidgetHistory CreateHistory()
        {
            return Root.Factory.CreateDashboardWidgetHistory(Root, Parent);
        }
    }
}
