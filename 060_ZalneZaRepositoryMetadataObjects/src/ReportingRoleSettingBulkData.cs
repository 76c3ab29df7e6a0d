using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
#if REPEATED_BULK // a repeat of ReportingRoleSettingBulk; the built copy, with AddData, is ReportingRoleSettingBulk.cs
	/// <summary>
	/// Collection for role-setting rows. Unlike the other reporting collections it offers no
	/// AddData factory, so rows are never created through this type.
	/// </summary>
	public sealed class ReportingRoleSettingBulk : Bulk.BulkCollection
	{
		internal ReportingRoleSettingBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}
	}
#endif

	public sealed class ReportingRoleSettingBulkData : Bulk.BulkDataBase
	{
		/// <summary>
		/// Seven is the slot count of the row array; it must cover every ordinal used by the
		/// properties below.
		/// </summary>
		internal ReportingRoleSettingBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(7, parentIndex, parentGetter)
		{
		}

		/// <summary>
		/// Identifier slots are read through DataConversion.ToObjectId rather than a direct cast,
		/// so the stored value is normalised to ObjectId on read.
		/// </summary>
		public ObjectId IDRole
		{
			get { return DataConversion.ToObjectId(Data[ReportingRoleSetting.ObjectType.Properties.IDRole.OrdinalIndex]); }
			set { Data[ReportingRoleSetting.ObjectType.Properties.IDRole.OrdinalIndex] = value; }
		}

		public ObjectId SettingID
		{
			get { return DataConversion.ToObjectId(Data[ReportingRoleSetting.ObjectType.Properties.IDSetting.OrdinalIndex]); }
			set { Data[ReportingRoleSetting.ObjectType.Properties.IDSetting.OrdinalIndex] = value; }
		}

		public string Value
		{
			get { return (string)Data[ReportingRoleSetting.ObjectType.Properties.Value.OrdinalIndex]; }
			set { Data[ReportingRoleSetting.ObjectType.Properties.Value.OrdinalIndex] = value; }
		}

		public ObjectId ProjectContentID
		{
			get { return DataConversion.ToObjectId(Data[ReportingRoleSetting.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
			set { Data[ReportingRoleSetting.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
		}

		/// <summary>
		/// The enum is stored as a boxed int. The getter unboxes to int before converting, so the
		/// slot must hold an int exactly; any other numeric type fails the unbox.
		/// </summary>
		public ProjectContentState ProjectContentState
		{
			get { return (ProjectContentState)(int)Data[ReportingRoleSetting.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
			set { Data[ReportingRoleSetting.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
		}

		public bool IsProjectContentProtected
		{
			get { return (bool)Data[ReportingRoleSetting.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
			set { Data[ReportingRoleSetting.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
		}

		internal override ObjectDescriptor ObjectType
		{
			get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRoleSetting; }
		}

		/// <summary>
		/// The hard-coded slots here must stay in step with the descriptor ordinals. Without a
		/// default, unboxing a null value-type slot in a getter throws before the first assignment.
		/// </summary>
		protected override void InitializeDefaultValues()
		{
			Data[5] = 0;
			Data[6] = false;
		}

		protected override void PrepareChildData(System.Collections.Generic.List<TypedObjectData> dataList)
		{
		}

	}
}
