/*
 * Supplies a reporting alias's history collection, with entries created by the root factory for
 * this root and parent.
 */
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.QueryModel;
using AlnoLix.Tools;
using ZalneZa.Common;

// History Classes
namespace AlnoLix.Tree
{
	public class ReportingAliasHistories : HistoryCollectionBase<ReportingAliasHistory> {

		protected override ReportingAliasHistory CreateHistory() {
			return this.Root.Factory.CreateReportingAliasHistory(this.Root, this.Parent);
		}
	}
}
