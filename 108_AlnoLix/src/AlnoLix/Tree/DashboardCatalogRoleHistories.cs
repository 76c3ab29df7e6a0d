/*
 * A collection of DashboardCatalogRoleHistory entries, whose CreateHistory asks the root's factory
 * for each entry bound to this collection's parent.
 */
using System.Data.Common;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
	////////////////////////////////////////////////////////////////////////
	// DashboardCatalogRoleHistories
	////////////////////////////////////////////////////////////////////////
	public class DashboardCatalogRoleHistories : HistoryCollectionBase<DashboardCatalogRoleHistory>
	{
		protected override DashboardCatalogRoleHistory CreateHistory()
		{
			return (DashboardCatalogRoleHistory) this.Root.Factory.CreateDashboardCatalogRoleHistory(this.Root, Parent);
		}
	}
}
