/*
 * A collection of DashboardLayoutHistory entries; CreateHistory obtains each new entry from the
 * root's factory, passing the root and this collection's parent.
 */
using System.Data.Common;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
	////////////////////////////////////////////////////////////////////////
	// DashboardLayoutHistories
	////////////////////////////////////////////////////////////////////////
	public class DashboardLayoutHistories : HistoryCollectionBase<DashboardLayoutHistory>
	{
		protected override DashboardLayoutHistory CreateHistory()
		{
			return (DashboardLayoutHistory) this.Root.Factory.CreateDashboardLayoutHistory(this.Root, Parent);
		}
	}
}
