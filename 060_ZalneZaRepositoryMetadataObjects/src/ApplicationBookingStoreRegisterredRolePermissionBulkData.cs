/*
 * Defines the collection and item types for Application Booking Store Registerred Role Permission
 * rows. An ApplicationBookingStoreRolePermissionBulkData creates the collection with parent index
 * 1 and a delegate returning its Id. AddData appends new items that carry those same two values.
 * Each item stores two object ids, in the IDRolePerm and IDRegisterredApplication slots of the
 * descriptor, and prepares no children.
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
    /// Collection of Application Booking Store Registerred Role Permission bulk objects.
    /// </summary>
    public sealed class ApplicationBookingStoreRegisterredRolePermissionBulk : BulkCollection
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ApplicationBookingStoreRegisterredRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        #endregion

        #region Adding BulkData

        /// <summary>
        /// Adding a new BulkData.
        /// </summary>
        public ApplicationBookingStoreRegisterredRolePermissionBulkData AddData()
        {
            // ParentGetter is handed on, not invoked, so no parent Id is read when the item is
            // created.
            var data = new ApplicationBookingStoreRegisterredRolePermissionBulkData(ParentIndex, ParentGetter);
            Append(data);
            // The caller sets the two ids on this returned instance after it has been appended.
            return data;
        }

        #endregion
    }

    /// <summary>
    /// Metadata object Application Booking Store Registerred Role Permission bulk data.
    /// </summary>
    public sealed class ApplicationBookingStoreRegisterredRolePermissionBulkData : BulkDataBase
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ApplicationBookingStoreRegisterredRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(3, parentIndex, parentGetter)
        {
        }

        #endregion

        #region Accessors

        /// <summary>
        /// ID Application Booking Store Role Permission.
        /// </summary>
        public ObjectId ApplicationBookingStoreRolePermissionID
        {
            // The property name spells RolePermission in full, while the descriptor slot is
            // IDRolePerm. The setter stores the ObjectId as given, and the getter passes it
            // through DataConversion.ToObjectId.
            set => Data[ApplicationBookingStoreRegisterredRolePermission.ObjectType.Properties.IDRolePerm.OrdinalIndex] = value;
            get => DataConversion.ToObjectId(Data[ApplicationBookingStoreRegisterredRolePermission.ObjectType.Properties.IDRolePerm.OrdinalIndex]);
        }

        /// <summary>
        /// ID Registerred Application.
        /// </summary>
        public ObjectId RegisterredApplicationID
        {
            // Same storage rule, in the IDRegisterredApplication slot.
            set => Data[ApplicationBookingStoreRegisterredRolePermission.ObjectType.Properties.IDRegisterredApplication.OrdinalIndex] = value;
            get => DataConversion.ToObjectId(Data[ApplicationBookingStoreRegisterredRolePermission.ObjectType.Properties.IDRegisterredApplication.OrdinalIndex]);
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Metadata object type.
        /// </summary>
        internal override ObjectDescriptor ObjectType => ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission;

        /// <summary>
        /// Initializes default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }

        #endregion

        #region Child Properties

        /// <summary>
        /// Empty because this type owns no child collections, so nothing is added to dataList.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }

        #endregion
    }
}
