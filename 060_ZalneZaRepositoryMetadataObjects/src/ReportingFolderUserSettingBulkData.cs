/*
 * Holds one reporting folder user setting row for a bulk operation as typed properties over the
 * base class's Data slots. Each slot is found through the ReportingFolderUserSetting descriptor's
 * ordinal index, and ObjectType returns that same descriptor.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections.Generic;
	using ZalneZa.Common;
	using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
	using Bulk;
    using ObjectDescriptors = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

    public sealed class ReportingFolderUserSettingBulkData : BulkDataBase
	{
	    /// <summary>
	    /// Passes 5, the parent index and the parent id getter to the base; because the getter is a
	    /// delegate, it yields whatever parent id is current when it is invoked.
	    /// </summary>
	    internal ReportingFolderUserSettingBulkData(int parentIndex, Func<ObjectId> parentGetter)
		    : base(5, parentIndex, parentGetter)
	    {
	    }

        public ObjectId IDFolderReport
        {
            // Reading converts the stored value with DataConversion.ToObjectId, while the setter
            // stores the ObjectId without conversion; the other id properties here work the same
            // way.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderUserSetting.Properties.IDFolderReport.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingFolderUserSetting.Properties.IDFolderReport.OrdinalIndex] = value; }
        }
        public ObjectId AuthorizationUserID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderUserSetting.Properties.IDAuthorizationUser.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingFolderUserSetting.Properties.IDAuthorizationUser.OrdinalIndex] = value; }
        }
        public ObjectId SettingID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderUserSetting.Properties.IDSetting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingFolderUserSetting.Properties.IDSetting.OrdinalIndex] = value; }
        }
        public string Value
        {
            // A plain cast, so a null slot reads as null and a non-string value throws
            // InvalidCastException.
            get { return (string)Data[ObjectDescriptors.ReportingFolderUserSetting.Properties.Value.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingFolderUserSetting.Properties.Value.OrdinalIndex] = value; }
        }

	    internal override ObjectDescriptor ObjectType
	    {
		    get { return ObjectDescriptors.ReportingFolderUserSetting; }
	    }

        protected override void InitializeDefaultValues()
	    {
	    }

        /// <summary>
        /// This row has no child bulks, so dataList is left unchanged.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
	    {
	    }
	}
}
