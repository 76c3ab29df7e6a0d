/*
 * Builds role permission rows for bulk execution, the level between ReportingRoleBulkData and
 * ReportingRegisterredRolePermissionBulk. A role entry creates ReportingRolePermissionBulk with
 * parent index 1 and a getter for the role's Id, and AddData appends
 * ReportingRolePermissionBulkData entries with that same wiring. Each entry stores role and
 * permission IDs and project content fields in Data slots found through the
 * ReportingRolePermission descriptor's ordinals. An entry may create a
 * ReportingRegisterredRolePermissionBulk on first access, and PrepareChildData forwards the list
 * to it only when it exists. The role, permission and ReportingRegisterredRolePermission chain is
 * therefore walked one level at a time.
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
    /// Represents bulk collection for role permission within role.
    /// </summary>
    public sealed class ReportingRolePermissionBulk : BulkCollection
    {
        internal ReportingRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        
        /// <summary>
        /// Appends a new data entry composed by this role permission
        /// </summary>
        public ReportingRolePermissionBulkData AddData()
        {
            // Each call makes a fresh entry, so duplicate role and permission pairs are kept as
            // separate rows.
            var entry = new ReportingRolePermissionBulkData(ParentIndex, ParentGetter);
            // The entry is appended before it is returned, so the caller fills it after it is
            // already in the collection.
            Append(entry);

            return entry;
        }
    }

    /// <summary>
    /// Represents bulk data containing information about this role permission object.
    /// </summary>
    public sealed class ReportingRolePermissionBulkData : BulkDataBase
    {
        /// <summary>
        /// Null until ReportingRegisterredRolePermissionBulk is first read. PrepareChildData skips
        /// it while it is null.
        /// </summary>
        private ReportingRegisterredRolePermissionBulk _bulkReportingRegisterredRolePermission;
        /// <summary>
        /// 6 is passed to the base, one more than the highest literal slot, 5, that the defaults
        /// write.
        /// </summary>
        internal ReportingRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(6, parentIndex, parentGetter) { }

        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId ReportingRoleID {
            // The role ID is stored under the descriptor's IDRole ordinal and read back through
            // DataConversion.ToObjectId.
            get { return DataConversion.ToObjectId(Data[ReportingRolePermission.ObjectType.Properties.IDRole.OrdinalIndex]); }
            set { Data[ReportingRolePermission.ObjectType.Properties.IDRole.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId PermissionID {
            // The permission ID follows the same pattern: the ObjectId is stored as given and
            // converted on read.
            get { return DataConversion.ToObjectId(Data[ReportingRolePermission.ObjectType.Properties.IDPermission.OrdinalIndex]); }
            set { Data[ReportingRolePermission.ObjectType.Properties.IDPermission.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId ProjectContentID {
            get { return DataConversion.ToObjectId(Data[ReportingRolePermission.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ReportingRolePermission.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets proxy object ProjectContentState descriptor
        /// </summary>
        public ProjectContentState ProjectContentState {
            // The setter stores an int, and the getter unboxes it straight to ProjectContentState,
            // which works while the enum's underlying type is int.
            get { return (ProjectContentState)Data[ReportingRolePermission.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ReportingRolePermission.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        /// <summary>
        /// Gets proxy object IsProjectContentProtec descriptor
        /// </summary>
        public Boolean IsProjectContentProtected {
            // A direct bool unbox, so the slot must hold a bool, and null throws.
            get { return (Boolean)Data[ReportingRolePermission.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ReportingRolePermission.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Returns the ObjectDescriptors.ReportingRolePermission member, whose
        /// ObjectType.Properties give the ordinals above.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRolePermission; } }

        #region Override Members

        /// <summary>
        /// Seeds literal slot 4 with int 0 and slot 5 with false, outside the descriptor ordinals.
        /// These numbers must keep matching the ordinals they default.
        /// </summary>
        protected override void InitializeDefaultValues() {
            Data[4] = 0;
            Data[5] = false;
        }
        protected override void PrepareChildData(List<TypedObjectData> dataList) {
            // Forwards the list one level down. Nothing is added when the child collection was
            // never created.
            if (_bulkReportingRegisterredRolePermission != null) _bulkReportingRegisterredRolePermission.PrepareBulkExecution(dataList); 
        }
        
        #endregion
        
        /// <summary>
        /// Gets bulk child collection object
        /// </summary>
        public ReportingRegisterredRolePermissionBulk ReportingRegisterredRolePermissionBulk {
          // Built lazily and cached. Its getter reads this permission entry's Id each time it is
          // invoked, and its parent index is 1, like every child collection in this document.
          get { return _bulkReportingRegisterredRolePermission ?? (_bulkReportingRegisterredRolePermission = new ReportingRegisterredRolePermissionBulk(1, () => Id)); }
        }
    }
}
