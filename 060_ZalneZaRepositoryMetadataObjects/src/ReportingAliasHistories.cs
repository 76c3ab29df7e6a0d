/*
 * History collection for report aliases, where CreateHistory builds each version object through
 * the repository factory, handing it the repository and Parent.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// History collection for <see cref="ReportingAlias"/>.
	/// </summary>
	public class ReportingAliasHistories : HistoryCollectionBase<ReportingAliasHistory>
	{
		protected override ReportingAliasHistory CreateHistory()
		{
			return Repository.Factory.CreateReportingAliasHistory(Repository, Parent);
		}
	}
}
