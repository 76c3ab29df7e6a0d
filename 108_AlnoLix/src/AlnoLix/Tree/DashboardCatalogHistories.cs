/*
 * Supplies the history collection base with dashboard catalog histories, each created by the
 * root's factory for this root and parent.
 */
using AlnoLix;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
public class DashboardCatalogHistories : HistoryCollectionBase<DashboardCatalogHistory>
{
    protected override DashboardCatalogHistory CreateHistory()
	{
		return this.Root.Factory.CreateDashboardCatalogHistory(this.Root, Parent);
    }
}
}
