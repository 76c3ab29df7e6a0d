/*
 * Collection of preferred-role history entries. Each new entry is built by the root's factory from
 * the root and this collection's parent.
 */
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	public class DashboardCatalogPreferredRoleHistories : HistoryCollectionBase<DashboardCatalogPreferredRoleHistory>
	{
        protected override DashboardCatalogPreferredRoleHistory CreateHistory()
        {
            return this.Root.Factory.CreateDashboardCatalogPreferredRoleHistory(this.Root, this.Parent);
        }
	}
}
