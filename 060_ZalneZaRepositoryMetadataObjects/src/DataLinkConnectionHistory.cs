/*
 * Exposes one history record of a data link connection as read-only properties over the RawData
 * inherited from HistoryBase. Every getter first calls OnAccess and then reads its value with a
 * typed GetValue keyed by the DataLinkConnection property descriptor, so no value is read before
 * OnAccess has run.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class DataLinkConnectionHistory : HistoryBase
	{
		/// <summary>
		/// The parent object is passed unchanged to HistoryBase.
		/// </summary>
		internal DataLinkConnectionHistory(DataObjectBase parent): base(parent)
		{
		}

		public ObjectId IDDataLinkModel
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(Common.Metadata.ObjectDescriptors.DataLinkConnection.Properties.IDDataLinkModel);
			}
		}

		public ObjectId IDDataLinkDefinition
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(Common.Metadata.ObjectDescriptors.DataLinkConnection.Properties.IDDataLinkDefinition);
			}
		}

		public string ConnectionString
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(Common.Metadata.ObjectDescriptors.DataLinkConnection.Properties.ConnectionString);
			}
		}

		public string DataSource
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(Common.Metadata.ObjectDescriptors.DataLinkConnection.Properties.DataSource);
			}
		}

		public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(Common.Metadata.ObjectDescriptors.DataLinkConnection.Properties.IDProjectContent);
			}
		}

		public int ProjectContentState
		{
			get
			{
				OnAccess();
				// Unlike DataLinkConnectionBulkData, the state is returned here as the raw int,
				// not as a ProjectContentState value.
				return RawData.GetValue<int>(Common.Metadata.ObjectDescriptors.DataLinkConnection.Properties.ProjectContentState);
			}
		}

		public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(Common.Metadata.ObjectDescriptors.DataLinkConnection.Properties.IsProjectContentProtected);
			}
		}
	}
}
