/*
 * Keeps history entries of ReportingPOVSetting objects as ReportingPOVSettingHistory items by
 * overriding CreateHistory from HistoryCollectionBase, so each new entry comes from the repository
 * factory.
 */
using ZalneZa.Common.Annotations;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Collection of ReportingPOVSettingHistories objects.
	/// </summary>
	[PublicApi]
	public class ReportingPOVSettingHistories : HistoryCollectionBase<ReportingPOVSettingHistory>
	{

		#region Members

		/// <summary>
		/// Creates child history object.
		/// </summary>
		protected override ReportingPOVSettingHistory CreateHistory()
		{
			// This collection's own Repository and Parent are passed to the factory, so each
			// history object it creates is tied to the same parent as the collection.
			return Repository.Factory.CreateReportingPOVSettingHistory(Repository, Parent);
		}

		#endregion

	}
}
