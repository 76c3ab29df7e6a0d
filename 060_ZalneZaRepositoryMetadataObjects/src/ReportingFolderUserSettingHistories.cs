/*
 * Supplies the history collection for reporting folder user settings; its one override builds each
 * history entry through the repository factory.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents the History Collection class for the Reporting Folder User Setting object.
	/// </summary>
	public class ReportingFolderUserSettingHistories : HistoryCollectionBase<ReportingFolderUserSettingHistory>
	{
		protected override ReportingFolderUserSettingHistory CreateHistory()
		{
			// Passing this collection's Parent ties every created entry to the same parent object
			// the collection was made for.
			return this.Repository.Factory.CreateReportingFolderUserSettingHistory(this.Repository, Parent);
		}
	}
}
