using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common;
using ZalneZa.Common.Annotations;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// ReportingPOVSetting history object.
	/// </summary>
	[PublicApi]
	public class ReportingPOVSettingHistory : HistoryBase
	{
		#region Construction

		/// <summary>
		/// Read-only snapshot of an earlier ReportingPOVSetting state; every property reads its
		/// stored raw value after OnAccess runs.
		/// </summary>
		internal ReportingPOVSettingHistory(DataObjectBase parent) : base(parent)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets value of Name property for ReportingPOVSetting history object.
		/// </summary>
		public string Name
		{
			get
			{
				// OnAccess must run before RawData is read, so the base class can prepare data for
				// each getter.
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ReportingPOVSetting.Properties.Name);
			}
		}

		/// <summary>
		/// Gets value of IDReportingTreeItem property for ReportingPOVSetting history object.
		/// </summary>
		public ObjectId IDReportingTreeItem
		{
			get
			{
				OnAccess();
				// Id properties come back as ObjectId values read from the raw data, not as
				// resolved objects.
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingPOVSetting.Properties.IDReportingTreeItem);
			}
		}

		/// <summary>
		/// Gets value of IDReportingPOV property for ReportingPOVSetting history object.
		/// </summary>
		public ObjectId IDReportingPOV
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingPOVSetting.Properties.IDReportingPOV);
			}
		}

		/// <summary>
		/// Gets value of IDProjectList property for ReportingPOVSetting history object.
		/// </summary>
		public ObjectId IDProjectList
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingPOVSetting.Properties.IDProjectList);
			}
		}

		/// <summary>
		/// Gets value of IDProjectVariable property for ReportingPOVSetting history object.
		/// </summary>
		public ObjectId IDProjectVariable
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingPOVSetting.Properties.IDProjectVariable);
			}
		}

		/// <summary>
		/// Gets value of IDReportingPOVLayout property for ReportingPOVSetting history object.
		/// </summary>
		public ObjectId IDReportingPOVLayout
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingPOVSetting.Properties.IDReportingPOVLayout);
			}
		}

		/// <summary>
		/// Gets value of AliasValue property for ReportingPOVSetting history object.
		/// </summary>
		public string AliasValue
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ReportingPOVSetting.Properties.AliasValue);
			}
		}

		/// <summary>
		/// Gets value of Value property for ReportingPOVSetting history object.
		/// </summary>
		public string Value
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ReportingPOVSetting.Properties.Value);
			}
		}

		/// <summary>
		/// Gets value of List property for ReportingPOVSetting history object.
		/// </summary>
		public string List
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ReportingPOVSetting.Properties.List);
			}
		}

		/// <summary>
		/// Gets value of ListValue property for ReportingPOVSetting history object.
		/// </summary>
		public string ListValue
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ReportingPOVSetting.Properties.ListValue);
			}
		}

		/// <summary>
		/// Gets value of IsEmpty property for ReportingPOVSetting history object.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				OnAccess();
				// Flags are read as plain bool, so the raw data must hold a value for them.
				return RawData.GetValue<bool>(ObjectDescriptors.ReportingPOVSetting.Properties.IsEmpty);
			}
		}

		/// <summary>
		/// Gets value of IsListEmpty property for ReportingPOVSetting history object.
		/// </summary>
		public bool IsListEmpty
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ReportingPOVSetting.Properties.IsListEmpty);
			}
		}

		/// <summary>
		/// Gets value of IsHidden property for ReportingPOVSetting history object.
		/// </summary>
		public bool IsHidden
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ReportingPOVSetting.Properties.IsHidden);
			}
		}

		/// <summary>
		/// Gets value of FormatType property for ReportingPOVSetting history object.
		/// </summary>
		public int? FormatType
		{
			get
			{
				OnAccess();
				// Numeric properties are nullable, so a missing stored value comes back as null
				// rather than zero.
				return RawData.GetValue<int?>(ObjectDescriptors.ReportingPOVSetting.Properties.FormatType);
			}
		}

		/// <summary>
		/// Gets value of IDProjectNameSharedString property for ReportingPOVSetting history object.
		/// </summary>
		public ObjectId IDProjectNameSharedString
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingPOVSetting.Properties.IDProjectNameSharedString);
			}
		}

		/// <summary>
		/// Gets value of ListType property for ReportingPOVSetting history object.
		/// </summary>
		public int? ListType
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int?>(ObjectDescriptors.ReportingPOVSetting.Properties.ListType);
			}
		}

		#endregion
	}
}
