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
    /// A bulk collection for managing multiple DashboardRolePermission objects in a single request.
    /// </summary>
    public sealed class DashboardRolePermissionBulk : BulkCollection
    {
        /// <summary>
        /// Creates a new bulk collection for the DashboardRolePermission object type.
        /// </summary>
        /// <param name="parentIndex">Zero-based index of the parent object within the bulk collection.
        /// The reference submitted to the parent object should have an Id of Reference.Compose(parentIndex,ParentProperty.DelayedBulkExecutionPropertyIndex).</param>
        /// <param name="parentGetter">Function to return the parent object referenced to by this item.</param>
        internal DashboardRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets a new <see cref="DashboardRolePermissionBulkData"/> within this collection.
        /// </summary>
        /// <returns>A new <see cref="DashboardRolePermissionBulkData"/> object.</returns>
        public DashboardRolePermissionBulkData AddData()
        {
            // Every item shares the collection's parent index and getter, so all of them link to
            // the same parent record.
            var data = new DashboardRolePermissionBulkData(ParentIndex, ParentGetter);

            // Appended straight away, so the returned item is already part of the request while
            // the caller fills it in.
            Append(data);

            return data;
        }
    }

    /// <summary>
    /// A bulk item for managing a DashboardRolePermission object in a bulk execution.
    /// </summary>
    public sealed class DashboardRolePermissionBulkData : BulkDataBase
    {
        /// <summary>
        /// Creates a new bulk item for the DashboardRolePermission object type.
        /// </summary>
        /// <param name="parentIndex">Zero-based index of the parent object within the bulk collection.
        /// The reference submitted to the parent object should have an Id of Reference.Compose(parentIndex,ParentProperty.DelayedBulkExecutionPropertyIndex).</param>
        /// <param name="parentGetter">Function to return the parent object referenced to by this item.</param>
        internal DashboardRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(7, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the DashboardID property of the DashboardRolePermission object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId DashboardID
        {
            // The public name DashboardID maps to the descriptor member IDFolderOrDashboard; the
            // slot can also hold a Reference, which DataConversion resolves on read.
            get => DataConversion.ToObjectId(Data[DashboardRolePermission.ObjectType.Properties.IDFolderOrDashboard.OrdinalIndex]);
            set => Data[DashboardRolePermission.ObjectType.Properties.IDFolderOrDashboard.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the DashboardCatalogRoleID property of the DashboardRolePermission object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId DashboardCatalogRoleID
        {
            // DashboardCatalogRoleID is stored under the IDModelRole ordinal; the names differ but
            // address one slot.
            get => DataConversion.ToObjectId(Data[DashboardRolePermission.ObjectType.Properties.IDModelRole.OrdinalIndex]);
            set => Data[DashboardRolePermission.ObjectType.Properties.IDModelRole.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the PermissionID property of the DashboardRolePermission object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId PermissionID
        {
            get => DataConversion.ToObjectId(Data[DashboardRolePermission.ObjectType.Properties.IDPermission.OrdinalIndex]);
            set => Data[DashboardRolePermission.ObjectType.Properties.IDPermission.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the ProjectContentID property of the DashboardRolePermission object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId ProjectContentID
        {
            get => DataConversion.ToObjectId(Data[DashboardRolePermission.ObjectType.Properties.IDProjectContent.OrdinalIndex]);
            set => Data[DashboardRolePermission.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the ProjectContentState property of the DashboardRolePermission object.
        /// </summary>
        /// <value>
        /// A <see cref="ProjectContentState"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public ProjectContentState ProjectContentState
        {
            // Stored as an int and converted back on read; the default of 0 makes an unset value
            // read as the enum member with value 0.
            get => (ProjectContentState)(int)Data[DashboardRolePermission.ObjectType.Properties.ProjectContentState.OrdinalIndex];
            set => Data[DashboardRolePermission.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value;
        }
        
        /// <summary>
        /// Gets or sets the IsProjectContentProtected property of the DashboardRolePermission object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Boolean"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public bool IsProjectContentProtected
        {
            get => (bool)Data[DashboardRolePermission.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex];
            set => Data[DashboardRolePermission.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value;
        }
        
        internal override ObjectDescriptor ObjectType
        {
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardRolePermission; }
        }

        /// <summary>
        /// Only the enum and flag slots need defaults, because their getters unbox value types; the
        /// ObjectId slots are read through DataConversion and left unset.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[5] = (int)0;
            Data[6] = false;
        }

        /// <summary>
        /// This type has no child bulk collections, so nothing is added to the list.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
