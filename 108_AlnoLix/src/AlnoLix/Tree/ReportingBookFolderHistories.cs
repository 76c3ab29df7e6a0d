/*
 * Builds reporting book folder history entries through the root's factory, passing the root and
 * the parent.
 */
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
	public class ReportingBookFolderHistories : HistoryCollectionBase<ReportingBookFolderHistory>
	{
		protected override ReportingBookFolderHistory CreateHistory() 
		{
			return Root.Factory.CreateReportingBookFolderHistory(Root, Parent);
		}
	}
}
