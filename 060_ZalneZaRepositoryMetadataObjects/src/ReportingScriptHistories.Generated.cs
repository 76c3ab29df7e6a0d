/*
 * Collects the history records of a reporting script; each record is created by the repository
 * factory for the collection's Repository and Parent.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region ReportingScriptHistories
	
	public class ReportingScriptHistories : HistoryCollectionBase<ReportingScriptHistory>
	{
		protected override ReportingScriptHistory CreateHistory()
		{
			return Repository.Factory.CreateReportingScriptHistory(Repository, Parent);
		}
		
		#region Constructors

		public ReportingScriptHistories() : base()
		{
		}

		#endregion
	}

	#endregion
}
