/*
 * Builds records for bulk-inserting role settings on reports. AddData appends a record that shares
 * the collection's parent index and getter. Each property is stored at its descriptor's
 * OrdinalIndex, with Id slots read through DataConversion.ToObjectId. Defaults for state and
 * protection are written to literal slots, and there is no child data.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    public sealed class ReportingReportRoleSettingBulk : BulkCollection
    {
        internal ReportingReportRoleSettingBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        public ReportingReportRoleSettingBulkData AddData()
        {
            // Each call appends a new record carrying the shared parent linkage and returns it for
            // filling.
            var data = new ReportingReportRoleSettingBulkData(this.ParentIndex, this.ParentGetter);
            this.Append(data);
            return data;
        }
    }

    public sealed class ReportingReportRoleSettingBulkData : BulkDataBase
    {
        /// <summary>
        /// The base constructor receives a fixed size value together with the parent linkage from
        /// the owning collection.
        /// </summary>
        internal ReportingReportRoleSettingBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(8, parentIndex, parentGetter)
        {
        }

        #region Properties

        public ObjectId IDFolderReport
        {
            // Id properties are converted on read through DataConversion.ToObjectId and stored as
            // given on write.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.IDFolderReport.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.IDFolderReport.OrdinalIndex] = value; }
        }

        public ObjectId ReportingRoleID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.IDReportingRole.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.IDReportingRole.OrdinalIndex] = value; }
        }

        public ObjectId SettingID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.IDSetting.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.IDSetting.OrdinalIndex] = value; }
        }

        public String Value
        {
            // The text value is cast directly, so an unset slot reads as null.
            get { return (String)this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.Value.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.Value.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.IDProjectContent.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // The slot holds an Int32, which is unboxed and then cast to the enum. A null slot
            // throws on unboxing.
            get { return (ProjectContentState)(Int32)this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.ProjectContentState.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.ProjectContentState.OrdinalIndex] = (Int32)value; }
        }

        public Boolean IsProjectContentProtected
        {
            // Unboxing requires a boxed Boolean in the slot.
            get { return (Boolean)this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReportRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        #endregion Properties

        #region This

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ReportingReportRoleSetting; }
        }

        protected override void InitializeDefaultValues()
        {
            // The defaults go to literal positions 6 and 7, not through OrdinalIndex. They are an
            // Int32 zero and false, matching the unboxing casts above.
            this.Data[6] = 0;
            this.Data[7] = false;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            
        }

        #endregion This
    }
}
