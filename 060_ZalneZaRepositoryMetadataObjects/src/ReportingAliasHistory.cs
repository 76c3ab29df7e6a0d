/*
 * Read-only view of one stored version of a report alias, returning its project alias and report
 * ids. Each getter calls OnAccess first, then reads RawData.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a version of <see cref="ReportingAlias"/>.
	/// </summary>
	public class ReportingAliasHistory : HistoryBase
	{
		internal ReportingAliasHistory(DataObjectBase parent) : base(parent)
		{
		}
		
		public ObjectId IDProjectAlias
		{
			get
			{
				OnAccess();
				// Uses the ReportingAlias descriptors, the same ones the live object reads its
				// values by.
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingAlias.Properties.IDProjectAlias);
			}
		}
		
		public ObjectId IDReporting
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingAlias.Properties.IDReporting);
			}
		}
	}
}
