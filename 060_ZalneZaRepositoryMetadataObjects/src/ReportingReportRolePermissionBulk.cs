/*
 * Builds records for bulk-inserting role permissions on reports. AddData appends a record that
 * shares the collection's parent index and getter. Each property sits at its descriptor's
 * OrdinalIndex, and Id slots are read through DataConversion.ToObjectId. Default values are
 * written to literal slot positions, and there are no child bulks.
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

    public sealed class ReportingReportRolePermissionBulk : BulkCollection
    {
        internal ReportingReportRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        public ReportingReportRolePermissionBulkData AddData()
        {
            // Each call appends one new record and returns it, so records are kept in call order.
            var data = new ReportingReportRolePermissionBulkData(this.ParentIndex, this.ParentGetter);
            this.Append(data);
            return data;
        }
    }

    public sealed class ReportingReportRolePermissionBulkData : BulkDataBase
    {
        internal ReportingReportRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(7, parentIndex, parentGetter)
        {
        }

        #region Properties

        /// <summary>
        /// Folderreport.idreport
        /// </summary>
        public ObjectId ReportingReportID
        {
            // ReportingReportID is stored in the IDFolderReport slot.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReportRolePermission.Properties.IDFolderReport.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReportRolePermission.Properties.IDFolderReport.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Modelrole.idModelrole
        /// </summary>
        public ObjectId ReportingRoleID
        {
            // ReportingRoleID is stored in the IDModelRole slot.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReportRolePermission.Properties.IDModelRole.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReportRolePermission.Properties.IDModelRole.OrdinalIndex] = value; }
        }

        public ObjectId PermissionID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReportRolePermission.Properties.IDPermission.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReportRolePermission.Properties.IDPermission.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReportRolePermission.Properties.IDProjectContent.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReportRolePermission.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // The slot holds an Int32, which is unboxed and then cast to the enum. A null slot
            // throws on unboxing.
            get { return (ProjectContentState)(Int32)this.Data[ObjectDescriptors.ReportingReportRolePermission.Properties.ProjectContentState.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReportRolePermission.Properties.ProjectContentState.OrdinalIndex] = (Int32)value; }
        }

        public Boolean IsProjectContentProtected
        {
            // Unboxing requires a boxed Boolean in the slot.
            get { return (Boolean)this.Data[ObjectDescriptors.ReportingReportRolePermission.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReportRolePermission.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        #endregion Properties

        #region This

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ReportingReportRolePermission; }
        }

        protected override void InitializeDefaultValues()
        {
            // The defaults go to literal positions 5 and 6, not through OrdinalIndex. They are an
            // Int32 zero and false, which match the unboxing casts above.
            this.Data[5] = 0;
            this.Data[6] = false;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            
        }

        #endregion This
    }
}
