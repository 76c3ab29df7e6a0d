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
    /// Represents bulk collection for role authorization object.
    /// </summary>
    public sealed class ReportingRoleAuthorizationObjectBulk : BulkCollection
    {
        /// <summary>
        /// Entries appended here share the role's parent index and getter.
        /// </summary>
        internal ReportingRoleAuthorizationObjectBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        
        /// <summary>
        /// Appends a new data entry composed by this role authorization object
        /// </summary>
        public ReportingRoleAuthorizationObjectBulkData AddData()
        {
            // The new entry is bound to the owning role through the shared getter.
            var entry = new ReportingRoleAuthorizationObjectBulkData(ParentIndex, ParentGetter);
            Append(entry);

            return entry;
        }
    }

    /// <summary>
    /// Represents bulk data containing information about this role authorization object object.
    /// </summary>
    public sealed class ReportingRoleAuthorizationObjectBulkData : BulkDataBase
    {
        /// <summary>
        /// Only three data slots are reserved, which is enough for the role and authorization
        /// object IDs.
        /// </summary>
        internal ReportingRoleAuthorizationObjectBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(3, parentIndex, parentGetter) { }

        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId ReportingRoleID {
            get { return DataConversion.ToObjectId(Data[ReportingRoleAuthorizationObject.ObjectType.Properties.IDRole.OrdinalIndex]); }
            set { Data[ReportingRoleAuthorizationObject.ObjectType.Properties.IDRole.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId AuthorizationObjectID {
            get { return DataConversion.ToObjectId(Data[ReportingRoleAuthorizationObject.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ReportingRoleAuthorizationObject.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRoleAuthorizationObject; } }

        #region Override Members

        /// <summary>
        /// No defaults are set, so both IDs must be assigned by the caller.
        /// </summary>
        protected override void InitializeDefaultValues() { }
        /// <summary>
        /// An authorization object link has no children.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList) { }
        
        #endregion
    }
}
