/*
 * Holds one reporting-book user setting record for bulk work: book, authorization user, setting id
 * and a string value. Every property reads or writes a base-class Data slot chosen by the
 * ReportingBookUserSetting descriptor's ordinal index. No slot gets a default, and no child data
 * is produced.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using ZalneZa.Common;

using ZalneZa.Common.Database.Common;

using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ReportingBookUserSettingBulkData : BulkDataBase
    {
        internal ReportingBookUserSettingBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(5, parentIndex, parentGetter)
        { }

        public ObjectId IDFolderReport
        {
            get { return Data[ObjectDescriptors.ReportingBookUserSetting.Properties.IDFolderReport.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.ReportingBookUserSetting.Properties.IDFolderReport.OrdinalIndex] = value; }
        }

        public ObjectId AuthorizationUserID
        {
            get { return Data[ObjectDescriptors.ReportingBookUserSetting.Properties.IDAuthorizationUser.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.ReportingBookUserSetting.Properties.IDAuthorizationUser.OrdinalIndex] = value; }
        }

        public ObjectId SettingID
        {
            get { return Data[ObjectDescriptors.ReportingBookUserSetting.Properties.IDSetting.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.ReportingBookUserSetting.Properties.IDSetting.OrdinalIndex] = value; }
        }

        public String Value
        {
            // This is a plain cast. A null slot comes back as null, but any non-string value
            // stored there throws InvalidCastException.
            get { return (String)Data[ObjectDescriptors.ReportingBookUserSetting.Properties.Value.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBookUserSetting.Properties.Value.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ReportingBookUserSetting; }
        }

        /// <summary>
        /// Unlike the role-setting record, nothing is seeded here. Any slot a caller never sets
        /// keeps the base's initial content.
        /// </summary>
        protected override void InitializeDefaultValues()
        { }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        { }
    }
}
