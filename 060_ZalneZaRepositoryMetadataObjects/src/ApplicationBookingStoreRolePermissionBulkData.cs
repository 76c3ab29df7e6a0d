/*
 * Defines the collection and item types for Application Booking Store Role Permission rows, which
 * sit under a role and above registered role permissions. AddData creates items that share the
 * collection's parent index and Id delegate, and appends them. Each item keeps role, permission
 * and project content ids, plus a content state and a protection flag, in Data slots chosen by the
 * ApplicationBookingStoreRolePermission descriptor. Its single child collection is created on
 * first read, and PrepareChildData reaches it only after that.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of Application Booking Store Role Permission bulk objects.
    /// </summary>
    public sealed class ApplicationBookingStoreRolePermissionBulk : BulkCollection
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ApplicationBookingStoreRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        #endregion

        #region Adding BulkData

        /// <summary>
        /// Adding a new BulkData.
        /// </summary>
        public ApplicationBookingStoreRolePermissionBulkData AddData()
        {
            // Each call appends a new item with the collection's parent index and Id delegate,
            // with no check for duplicates.
            var data = new ApplicationBookingStoreRolePermissionBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }

        #endregion
    }

    /// <summary>
    /// Metadata object Application Booking Store Role Permission bulk data.
    /// </summary>
    public sealed class ApplicationBookingStoreRolePermissionBulkData : BulkDataBase
    {
        #region Fields

        /// <summary>
        /// This is the only child collection of a permission item. It stays null, and is skipped
        /// during preparation, until its property is read.
        /// </summary>
        private ApplicationBookingStoreRegisterredRolePermissionBulk _bulkApplicationBookingStoreRegisterredRolePermission;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ApplicationBookingStoreRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(6, parentIndex, parentGetter)
        {
        }

        #endregion

        #region Accessors

        /// <summary>
        /// ID Application Booking Store Role.
        /// </summary>
        public ObjectId ApplicationBookingStoreRoleID
        {
            // The role id sits in the IDRole slot, and the getter converts it through
            // DataConversion.ToObjectId.
            set => Data[ApplicationBookingStoreRolePermission.ObjectType.Properties.IDRole.OrdinalIndex] = value;
            get => DataConversion.ToObjectId(Data[ApplicationBookingStoreRolePermission.ObjectType.Properties.IDRole.OrdinalIndex]);
        }

        /// <summary>
        /// ID Permission.
        /// </summary>
        public ObjectId PermissionID
        {
            set => Data[ApplicationBookingStoreRolePermission.ObjectType.Properties.IDPermission.OrdinalIndex] = value;
            get => DataConversion.ToObjectId(Data[ApplicationBookingStoreRolePermission.ObjectType.Properties.IDPermission.OrdinalIndex]);
        }

        /// <summary>
        /// ID Project Content.
        /// </summary>
        public ObjectId ProjectContentID
        {
            set => Data[ApplicationBookingStoreRolePermission.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value;
            get => DataConversion.ToObjectId(Data[ApplicationBookingStoreRolePermission.ObjectType.Properties.IDProjectContent.OrdinalIndex]);
        }

        /// <summary>
        /// Project Content State.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            // Stored as an int, not as the enum. The getter unboxes an int before casting back, so
            // a null slot throws NullReferenceException on read.
            set => Data[ApplicationBookingStoreRolePermission.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value;
            get => (ProjectContentState)(int)Data[ApplicationBookingStoreRolePermission.ObjectType.Properties.ProjectContentState.OrdinalIndex];
        }

        /// <summary>
        /// Is Project Content Protected.
        /// </summary>
        public bool IsProjectContentProtected
        {
            set => Data[ApplicationBookingStoreRolePermission.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value;
            // Unboxing to bool throws NullReferenceException on a null slot.
            get => (bool)Data[ApplicationBookingStoreRolePermission.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex];
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Metadata object type.
        /// </summary>
        internal override ObjectDescriptor ObjectType => ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStoreRolePermission;

        /// <summary>
        /// Initializes default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Literal slots 4 and 5 start as a boxed int 0 and a boxed false, which an
            // int-unboxing and a bool-unboxing read can accept. No other slot gets a default here.
            Data[4] = 0;
            Data[5] = false;
        }

        #endregion

        #region Child Properties

        /// <summary>
        /// Passes the list on only if the registered role permission collection has already been
        /// created.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkApplicationBookingStoreRegisterredRolePermission != null)
                _bulkApplicationBookingStoreRegisterredRolePermission.PrepareBulkExecution(dataList);
        }
        #endregion

        #region ApplicationBookingStoreRegisterredRolePermissionBulk

        /// <summary>
        /// Uses parent index 1 and a delegate that reads this permission's Id at call time, so the
        /// value returned follows the Id even if it is assigned later.
        /// </summary>
        public ApplicationBookingStoreRegisterredRolePermissionBulk ApplicationBookingStoreRegisterredRolePermissionBulk =>
            _bulkApplicationBookingStoreRegisterredRolePermission ?? (_bulkApplicationBookingStoreRegisterredRolePermission =
                new ApplicationBookingStoreRegisterredRolePermissionBulk(1,
                                         () => Id)
                );

        #endregion
    }
}
