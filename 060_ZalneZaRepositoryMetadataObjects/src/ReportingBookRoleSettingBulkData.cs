/*
 * Holds one reporting-book role-setting record for bulk work. Each value lives in a base-class
 * Data slot, found through the ordinal index that the ReportingBookRoleSetting descriptor gives
 * each property. The parent index and parent-id getter go straight to the base. ObjectType ties
 * the record to that same descriptor, and InitializeDefaultValues seeds two slots.
 * PrepareChildData adds nothing because this record owns no child collections.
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
    public sealed class ReportingBookRoleSettingBulkData : BulkDataBase
    {
        internal ReportingBookRoleSettingBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(8, parentIndex, parentGetter)
        { }

        public ObjectId IDFolderReport
        {
            get { return Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.IDFolderReport.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.IDFolderReport.OrdinalIndex] = value; }
        }

        public ObjectId ReportingRoleID
        {
            get { return Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.IDReportingRole.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.IDReportingRole.OrdinalIndex] = value; }
        }

        public ObjectId SettingID
        {
            get { return Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.IDSetting.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.IDSetting.OrdinalIndex] = value; }
        }

        public String Value
        {
            get { return (String)Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.Value.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.Value.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.IDProjectContent.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // The setter stores (Int32)value rather than the enum, so the slot holds a boxed
            // Int32. The getter therefore unboxes to Int32 before converting, and a null slot
            // throws here.
            get { return (ProjectContentState)(Int32)Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.ProjectContentState.OrdinalIndex] = (Int32)value; }
        }

        public Boolean IsProjectContentProtected
        {
            get { return (Boolean)Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBookRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ReportingBookRoleSetting; }
        }

        protected override void InitializeDefaultValues()
        {
            // These are literal slot numbers rather than descriptor ordinals. If the descriptor's
            // ordering changes, they have to be changed by hand, apart from the property
            // accessors. The 0 and false are the Int32 and Boolean shapes that the enum and flag
            // getters unbox.
            Data[6] = 0;
            Data[7] = false;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        { }
    }
}
