/*
 * Builds rows for bulk insertion of user permission records. The collection hands out data rows
 * that share its parent index and parent getter. Each row keeps the three object ids in a
 * fixed-size array indexed by the descriptor's property ordinals. Getters convert the stored value
 * back with DataConversion.ToObjectId, and setters store the ObjectId as given.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class DataLinkModelUserPermissionBulk : BulkCollection
    {
        internal DataLinkModelUserPermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        public DataLinkModelUserPermissionBulkData AddData()
        {
            // The row is appended before it is returned, so the caller fills in its ids
            // afterwards; each call adds one more row.
            var bulkData = new DataLinkModelUserPermissionBulkData(this.ParentIndex, this.ParentGetter);
            Append(bulkData);
            return bulkData;
        }
    }

    public sealed class DataLinkModelUserPermissionBulkData : BulkDataBase
    {
        /// <summary>
        /// The base array is sized to 4 slots, and each property below addresses its slot by the
        /// descriptor's OrdinalIndex.
        /// </summary>
        internal DataLinkModelUserPermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(4, parentIndex, parentGetter){ }
        public ObjectId PermissionID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.DataLinkModelUserPermission.Properties.IDPermission.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.DataLinkModelUserPermission.Properties.IDPermission.OrdinalIndex] = value; }
        }
        public ObjectId AuthorizationObjectID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.DataLinkModelUserPermission.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.DataLinkModelUserPermission.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }
        public ObjectId DataLinkModelID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.DataLinkModelUserPermission.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.DataLinkModelUserPermission.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DataLinkModelUserPermission; } }
        /// <summary>
        /// No defaults are filled and no child rows are prepared for this type.
        /// </summary>
        protected override void InitializeDefaultValues() { }
        protected override void PrepareChildData(List<TypedObjectData> dataList) { }
    }
}
