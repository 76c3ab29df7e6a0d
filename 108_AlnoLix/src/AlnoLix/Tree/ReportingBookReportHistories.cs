/*
 * Builds reporting book report history entries through the root's factory, passing the root and
 * the parent.
 */
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
	public class ReportingBookReportHistories : HistoryCollectionBase<ReportingBookReportHistory>
	{
		protected override ReportingBookReportHistory CreateHistory() 
		{
			return Root.Factory.CreateReportingBookReportHistory(Root, Parent);
		}
	}
}
