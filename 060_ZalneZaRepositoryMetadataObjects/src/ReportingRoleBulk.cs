/*
 * Builds role rows, and three kinds of child rows beneath each role, for bulk execution.
 * ReportingRoleBulk.AddData appends ReportingRoleBulkData entries that share its parent index and
 * getter, and each entry keeps its fields in Data slots located through the ReportingRole
 * descriptor's ordinals. A role entry lazily creates authorization object, setting and permission
 * collections. Each one is bound to the role's own Id through a getter, with parent index 1.
 * PrepareChildData passes the list to whichever of those collections exist, always in the order
 * authorization objects, settings, permissions, and skips any that were never accessed.
 */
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
    /// Represents bulk collection for role within models & reports & folders.
    /// </summary>
    public sealed class ReportingRoleBulk : BulkCollection
    {
        internal ReportingRoleBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        
        /// <summary>
        /// Appends a new data entry composed by this role
        /// </summary>
        public ReportingRoleBulkData AddData()
        {
            // Each call appends a separate entry, so two roles with the same name are not merged.
            var entry = new ReportingRoleBulkData(ParentIndex, ParentGetter);
            Append(entry);

            // The returned entry is already appended, and the caller fills its fields on it.
            return entry;
        }
    }

    /// <summary>
    /// Represents bulk data containing information about this role object.
    /// </summary>
    public sealed class ReportingRoleBulkData : BulkDataBase
    {
        /// <summary>
        /// These three fields stay null until their properties are read. PrepareChildData uses that
        /// null to skip a child collection nobody touched.
        /// </summary>
        private ReportingRoleAuthorizationObjectBulk _bulkReportingRoleAuthorizationObject;
        private ReportingRoleSettingBulk _bulkReportingRoleSetting;
        private ReportingRolePermissionBulk _bulkReportingRolePermission;
        /// <summary>
        /// 8 goes to the base. The defaults below write literal slots 2, 6 and 7.
        /// </summary>
        internal ReportingRoleBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(8, parentIndex, parentGetter) { }

        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId ReportingID {
            // Stored under the descriptor's IDProjectOrModel ordinal and converted back through
            // DataConversion.ToObjectId.
            get { return DataConversion.ToObjectId(Data[ReportingRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ReportingRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object Name descriptor
        /// </summary>
        public String Name {
            // A (String) cast, so a null slot reads as null.
            get { return (String)Data[ReportingRole.ObjectType.Properties.Name.OrdinalIndex]; }
            set { Data[ReportingRole.ObjectType.Properties.Name.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object Description descriptor
        /// </summary>
        public String Description {
            get { return (String)Data[ReportingRole.ObjectType.Properties.Description.OrdinalIndex]; }
            set { Data[ReportingRole.ObjectType.Properties.Description.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets child order decsriptor
        /// </summary>
        public Double? ChildOrder {
            // The Double? unbox accepts null or a boxed double. A boxed int or float in the slot
            // throws InvalidCastException.
            get { return (Double?)Data[ReportingRole.ObjectType.Properties.ChildOrder.OrdinalIndex]; }
            set { Data[ReportingRole.ObjectType.Properties.ChildOrder.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId ProjectContentID {
            get { return DataConversion.ToObjectId(Data[ReportingRole.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ReportingRole.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets proxy object ProjectContentState descriptor
        /// </summary>
        public ProjectContentState ProjectContentState {
            // The setter stores an int, and the getter unboxes that int directly to
            // ProjectContentState.
            get { return (ProjectContentState)Data[ReportingRole.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ReportingRole.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        /// <summary>
        /// Gets proxy object IsProjectContentProtec descriptor
        /// </summary>
        public Boolean IsProjectContentProtected {
            // A bool unbox, so a null slot throws instead of reading as false.
            get { return (Boolean)Data[ReportingRole.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ReportingRole.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Returns the ObjectDescriptors.ReportingRole member, the source of the ordinals the
        /// properties use.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRole; } }

        #region Override Members

        /// <summary>
        /// Seeds slot 2 with an empty string and slots 6 and 7 with int 0 and false, all by literal
        /// index. They bypass the descriptor ordinals and must stay aligned with them.
        /// </summary>
        protected override void InitializeDefaultValues() {
            Data[2] = String.Empty;
            Data[6] = 0;
            Data[7] = false;
        }
        protected override void PrepareChildData(List<TypedObjectData> dataList) {
            // The order is fixed: authorization objects first, then settings, then permissions.
            // Every collection receives the same list, and one that was never read is null and
            // contributes nothing.
            if (_bulkReportingRoleAuthorizationObject != null) _bulkReportingRoleAuthorizationObject.PrepareBulkExecution(dataList);
            if (_bulkReportingRoleSetting != null) _bulkReportingRoleSetting.PrepareBulkExecution(dataList);
            if (_bulkReportingRolePermission != null) _bulkReportingRolePermission.PrepareBulkExecution(dataList); 
        }
        
        #endregion
        
        /// <summary>
        /// Gets bulk child collection object
        /// </summary>
        public ReportingRoleAuthorizationObjectBulk ReportingRoleAuthorizationObjectBulk {
          // Built once and cached. It gets parent index 1 and a getter that reads this role's Id
          // whenever it is invoked, not a value captured at creation.
          get { return _bulkReportingRoleAuthorizationObject ?? (_bulkReportingRoleAuthorizationObject = new ReportingRoleAuthorizationObjectBulk(1, () => Id)); }
        }
        /// <summary>
        /// Gets bulk child collection object
        /// </summary>
        public ReportingRoleSettingBulk ReportingRoleSettingBulk {
          // Wired the same way as the authorization object collection: parent index 1 and the
          // role's Id through a getter.
          get { return _bulkReportingRoleSetting ?? (_bulkReportingRoleSetting = new ReportingRoleSettingBulk(1, () => Id)); }
        }
        /// <summary>
        /// Gets bulk child collection object
        /// </summary>
        public ReportingRolePermissionBulk ReportingRolePermissionBulk {
          // Also lazily built with parent index 1. Its entries may own child collections, which
          // the permission entry's own PrepareChildData forwards to.
          get { return _bulkReportingRolePermission ?? (_bulkReportingRolePermission = new ReportingRolePermissionBulk(1, () => Id)); }
        }
    }
}
