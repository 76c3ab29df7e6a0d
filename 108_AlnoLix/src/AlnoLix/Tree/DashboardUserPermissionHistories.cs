/*
 * A collection of DashboardUserPermissionHistory entries; CreateHistory obtains each entry from
 * the root's factory, bound to this collection's parent.
 */
using System.Data.Common;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
	////////////////////////////////////////////////////////////////////////
	// DashboardUserPermissionHistories
	////////////////////////////////////////////////////////////////////////
	public class DashboardUserPermissionHistories : HistoryCollectionBase<DashboardUserPermissionHistory>
	{
		protected override DashboardUserPermissionHistory CreateHistory()
		{
			return (DashboardUserPermissionHistory) this.Root.Factory.CreateDashboardUserPermissionHistory(this.Root, Parent);
		}
	}
}
