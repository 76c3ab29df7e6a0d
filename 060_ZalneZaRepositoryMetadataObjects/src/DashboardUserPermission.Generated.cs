using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Repository.Metadata.Objects
{

    /// <summary>
    /// A bulk collection for managing multiple DashboardUserPermission objects in a single request.
    /// </summary>
    public sealed class DashboardUserPermissionBulk : BulkCollection
    {
        /// <summary>
        /// Creates a new bulk collection for the DashboardUserPermission object type.
        /// </summary>
        /// <param name="parentIndex">Zero-based index of the parent object within the bulk collection.
        /// The reference submitted to the parent object should have an Id of Reference.Compose(parentIndex,ParentProperty.DelayedBulkExecutionPropertyIndex).</param>
        /// <param name="parentGetter">Function to return the parent object referenced to by this item.</param>
        internal DashboardUserPermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets a new <see cref="DashboardUserPermissionBulkData"/> within this collection.
        /// </summary>
        /// <returns>A new <see cref="DashboardUserPermissionBulkData"/> object.</returns>
        public DashboardUserPermissionBulkData AddData()
        {
            // The item takes the collection's parent index and getter, linking it to the same
            // parent as its siblings.
            var data = new DashboardUserPermissionBulkData(ParentIndex, ParentGetter);

            // Once appended, the item goes out with the request whether or not its fields are set.
            Append(data);

            return data;
        }
    }

    /// <summary>
    /// A bulk item for managing a DashboardUserPermission object in a bulk execution.
    /// </summary>
    public sealed class DashboardUserPermissionBulkData : BulkDataBase
    {
        /// <summary>
        /// Creates a new bulk item for the DashboardUserPermission object type.
        /// </summary>
        /// <param name="parentIndex">Zero-based index of the parent object within the bulk collection.
        /// The reference submitted to the parent object should have an Id of Reference.Compose(parentIndex,ParentProperty.DelayedBulkExecutionPropertyIndex).</param>
        /// <param name="parentGetter">Function to return the parent object referenced to by this item.</param>
        internal DashboardUserPermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(4, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the DashboardID property of the DashboardUserPermission object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId DashboardID
        {
            // DashboardID is stored under the IDFolderOrDashboard ordinal and may hold a Reference
            // resolved by DataConversion.
            get => DataConversion.ToObjectId(Data[DashboardUserPermission.ObjectType.Properties.IDFolderOrDashboard.OrdinalIndex]);
            set => Data[DashboardUserPermission.ObjectType.Properties.IDFolderOrDashboard.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the AuthorizationObjectID property of the DashboardUserPermission object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId AuthorizationObjectID
        {
            // May reference an item elsewhere in the bulk request as well as a stored id.
            get => DataConversion.ToObjectId(Data[DashboardUserPermission.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex]);
            set => Data[DashboardUserPermission.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the PermissionID property of the DashboardUserPermission object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId PermissionID
        {
            get => DataConversion.ToObjectId(Data[DashboardUserPermission.ObjectType.Properties.IDPermission.OrdinalIndex]);
            set => Data[DashboardUserPermission.ObjectType.Properties.IDPermission.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Links this item to the DashboardUserPermission descriptor, whose ordinals index the Data
        /// slots.
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardUserPermission; }
        }

        /// <summary>
        /// All three properties are ObjectId slots read through DataConversion, so no value-type
        /// default is needed.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }

        /// <summary>
        /// No child collections exist for this type.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
