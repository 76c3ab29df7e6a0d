/*
 * Builds report user permission rows for bulk execution. ReportingReportUserPermissionBulk appends
 * one ReportingReportUserPermissionBulkData per AddData call and passes on its parent index and
 * parent id getter. The entry's three ObjectId properties each map to one Data slot, chosen by the
 * ReportingReportUserPermission descriptor's ordinals and read back through
 * DataConversion.ToObjectId. Default seeding and child preparation are both empty, so each slot
 * keeps whatever the base sets until a property is assigned.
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
    /// Represents bulk collection for user permission.
    /// </summary>
    public sealed class ReportingReportUserPermissionBulk : BulkCollection
    {
        internal ReportingReportUserPermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        
        /// <summary>
        /// Appends a new data entry composed by this user permission
        /// </summary>
        public ReportingReportUserPermissionBulkData AddData()
        {
            // Every call appends a fresh entry, and duplicates are not detected.
            var entry = new ReportingReportUserPermissionBulkData(ParentIndex, ParentGetter);
            Append(entry);

            return entry;
        }
    }

    /// <summary>
    /// Represents bulk data containing information about this user permission object.
    /// </summary>
    public sealed class ReportingReportUserPermissionBulkData : BulkDataBase
    {
        /// <summary>
        /// The parent index and getter go straight to the base, with 4 as the first argument. The
        /// properties below reach Data only through descriptor ordinals, never by literal number.
        /// </summary>
        internal ReportingReportUserPermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(4, parentIndex, parentGetter) { }

        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId ReportingReportID {
            // ReportingReportID is stored in the descriptor's IDFolderReport slot, so any code
            // that reads that ordinal sees this value.
            get { return DataConversion.ToObjectId(Data[ReportingReportUserPermission.ObjectType.Properties.IDFolderReport.OrdinalIndex]); }
            set { Data[ReportingReportUserPermission.ObjectType.Properties.IDFolderReport.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId AuthorizationObjectID {
            // As with the other IDs, assignment stores the ObjectId as is, and reads pass the raw
            // slot through DataConversion.ToObjectId.
            get { return DataConversion.ToObjectId(Data[ReportingReportUserPermission.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ReportingReportUserPermission.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId PermissionID {
            get { return DataConversion.ToObjectId(Data[ReportingReportUserPermission.ObjectType.Properties.IDPermission.OrdinalIndex]); }
            set { Data[ReportingReportUserPermission.ObjectType.Properties.IDPermission.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Returns the ObjectDescriptors.ReportingReportUserPermission member, the root of the
        /// ordinals the properties use.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingReportUserPermission; } }

        #region Override Members

        /// <summary>
        /// No defaults are seeded. Reading an ID before it is set hands DataConversion.ToObjectId
        /// whatever the base left in that slot.
        /// </summary>
        protected override void InitializeDefaultValues() { }
        /// <summary>
        /// There is nothing to add, because this entry has no child collections.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList) { }
        
        #endregion
    }
}
