/*
 * Defines the collection and item types for links between an Application Booking Store Role and an
 * authorization object in bulk execution. An ApplicationBookingStoreRoleBulkData creates the
 * collection lazily, with parent index 1 and a delegate returning the role's Id. AddData then
 * builds items with those same two values and appends them. Each item holds the role id and the
 * authorization object id in Data slots found through the
 * ApplicationBookingStoreRoleAuthorizationObject descriptor, and has no children to prepare.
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
    /// Collection of Application Booking Store Role Authorization Object bulk objects.
    /// </summary>
    public sealed class ApplicationBookingStoreRoleAuthorizationObjectBulk : BulkCollection
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ApplicationBookingStoreRoleAuthorizationObjectBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        #endregion

        #region Adding BulkData

        /// <summary>
        /// Adding a new BulkData.
        /// </summary>
        public ApplicationBookingStoreRoleAuthorizationObjectBulkData AddData()
        {
            // There is no check for an existing pair of ids, so the same role and authorization
            // object can be added more than once.
            var data = new ApplicationBookingStoreRoleAuthorizationObjectBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }

        #endregion
    }

    /// <summary>
    /// Metadata object Application Booking Store Role Authorization Object bulk data.
    /// </summary>
    public sealed class ApplicationBookingStoreRoleAuthorizationObjectBulkData : BulkDataBase
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ApplicationBookingStoreRoleAuthorizationObjectBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(3, parentIndex, parentGetter)
        {
        }

        #endregion

        #region Accessors

        /// <summary>
        /// ID Application Booking Store Role. 
        /// </summary>
        public ObjectId ApplicationBookingStoreRoleID
        {
            // Written into the descriptor's IDRole slot. Reading it back goes through
            // DataConversion.ToObjectId rather than a plain cast.
            set => Data[ApplicationBookingStoreRoleAuthorizationObject.ObjectType.Properties.IDRole.OrdinalIndex] = value;
            get => DataConversion.ToObjectId(Data[ApplicationBookingStoreRoleAuthorizationObject.ObjectType.Properties.IDRole.OrdinalIndex]);
        }

        /// <summary>
        /// ID Authorization Object.
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            // Same storage rule as the role id, in the IDAuthorizationObject slot.
            set => Data[ApplicationBookingStoreRoleAuthorizationObject.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex] = value;
            get => DataConversion.ToObjectId(Data[ApplicationBookingStoreRoleAuthorizationObject.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex]);
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Metadata object type.
        /// </summary>
        internal override ObjectDescriptor ObjectType => ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStoreRoleAuthorizationObject;

        /// <summary>
        /// Initializes default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }

        #endregion

        #region Child Properties

        /// <summary>
        /// Nothing to add, because this type owns no child collections.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }

        #endregion
    }
}
