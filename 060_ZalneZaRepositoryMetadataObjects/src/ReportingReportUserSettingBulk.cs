using System;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Contracts.DataContracts;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;

using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents bulk collection for user setting.
    /// </summary>
    public sealed class ReportingReportUserSettingBulk : BulkCollection
    {
        /// <summary>
        /// Entries appended here are bound to the parent given at construction.
        /// </summary>
        internal ReportingReportUserSettingBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        
        /// <summary>
        /// Appends a new data entry composed by this user setting
        /// </summary>
        public ReportingReportUserSettingBulkData AddData()
        {
            // The entry is created with the shared parent binding and appended before the caller
            // sets its values.
            var entry = new ReportingReportUserSettingBulkData(ParentIndex, ParentGetter);
            Append(entry);

            return entry;
        }
    }

    /// <summary>
    /// Represents bulk data containing information about this user setting object.
    /// </summary>
    public sealed class ReportingReportUserSettingBulkData : BulkDataBase
    {
        /// <summary>
        /// Five data slots are reserved for this record type.
        /// </summary>
        internal ReportingReportUserSettingBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(5, parentIndex, parentGetter) { }

        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId IDFolderReport {
            get { return DataConversion.ToObjectId(Data[ReportingReportUserSetting.ObjectType.Properties.IDFolderReport.OrdinalIndex]); }
            set { Data[ReportingReportUserSetting.ObjectType.Properties.IDFolderReport.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId AuthorizationUserID {
            get { return DataConversion.ToObjectId(Data[ReportingReportUserSetting.ObjectType.Properties.IDAuthorizationUser.OrdinalIndex]); }
            set { Data[ReportingReportUserSetting.ObjectType.Properties.IDAuthorizationUser.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId SettingID {
            get { return DataConversion.ToObjectId(Data[ReportingReportUserSetting.ObjectType.Properties.IDSetting.OrdinalIndex]); }
            set { Data[ReportingReportUserSetting.ObjectType.Properties.IDSetting.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object Value descriptor
        /// </summary>
        public String Value {
            // The value is read with a direct string cast, so a slot holding another type fails at
            // read time.
            get { return (String)Data[ReportingReportUserSetting.ObjectType.Properties.Value.OrdinalIndex]; }
            set { Data[ReportingReportUserSetting.ObjectType.Properties.Value.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingReportUserSetting; } }

        #region Override Members

        /// <summary>
        /// Nothing is defaulted here, including Value, so an unassigned Value reads back as
        /// whatever the base class initialized.
        /// </summary>
        protected override void InitializeDefaultValues() { }
        /// <summary>
        /// A user setting has no child collections.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList) { }
        
        #endregion
    }
}
