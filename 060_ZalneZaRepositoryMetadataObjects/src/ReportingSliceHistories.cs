/*
 * Collects slice history entries; CreateHistory builds each through the repository factory from
 * this collection's Repository and Parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Entity class: ReportingSliceHistory
	/// </summary>
	public class ReportingSliceHistories : HistoryCollectionBase<ReportingSliceHistory>
	{
		protected override ReportingSliceHistory CreateHistory()
		{
			return Repository.Factory.CreateReportingSliceHistory(Repository, Parent);
		}

	}
}
