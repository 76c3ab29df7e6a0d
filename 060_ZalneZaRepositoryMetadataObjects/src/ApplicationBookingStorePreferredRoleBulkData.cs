/*
 * Defines the collection and item types for Application Booking Store Preferred Role rows in bulk
 * execution. The collection keeps the parent index and parent Id delegate it was built with and
 * passes both to every item that AddData creates. Each item stores three object ids in the
 * inherited Data array, at slots chosen by the ApplicationBookingStorePreferredRole descriptor.
 * Items have no child collections of their own.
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
    /// Collection of Application Booking Store Preferred Role bulk objects.
    /// </summary>
    public sealed class ApplicationBookingStorePreferredRoleBulk : BulkCollection
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ApplicationBookingStorePreferredRoleBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        #endregion

        #region Adding BulkData

        /// <summary>
        /// Adding a new BulkData.
        /// </summary>
        public ApplicationBookingStorePreferredRoleBulkData AddData()
        {
            // Each call builds a fresh item. Nothing checks for an existing item with the same
            // ids, so calling twice adds two entries.
            var data = new ApplicationBookingStorePreferredRoleBulkData(ParentIndex, ParentGetter);
            Append(data);
            // Returns the same object that was passed to Append, so the caller fills in its
            // properties afterwards.
            return data;
        }

        #endregion
    }

    /// <summary>
    /// Metadata object Application Booking Store Preferred Role bulk data.
    /// </summary>
    public sealed class ApplicationBookingStorePreferredRoleBulkData : BulkDataBase
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ApplicationBookingStorePreferredRoleBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(4, parentIndex, parentGetter)
        {
        }

        #endregion

        #region Accessors

        /// <summary>
        /// ID Application Booking Store
        /// </summary>
        public ObjectId ApplicationBookingStoreID
        {
            // ApplicationBookingStoreID is kept in the descriptor's IDProjectOrModel slot. The
            // getter converts the slot through DataConversion.ToObjectId rather than casting it.
            set => Data[ApplicationBookingStorePreferredRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex] = value;
            get => DataConversion.ToObjectId(Data[ApplicationBookingStorePreferredRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex]);
        }

        /// <summary>
        /// ID Authorization Object.
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            set => Data[ApplicationBookingStorePreferredRole.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex] = value;
            get => DataConversion.ToObjectId(Data[ApplicationBookingStorePreferredRole.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex]);
        }

        /// <summary>
        /// ID Application Booking Store Role.
        /// </summary>
        public ObjectId ApplicationBookingStoreRoleID
        {
            // The role id goes in the IDRole slot and follows the same store-directly,
            // convert-on-read rule.
            set => Data[ApplicationBookingStorePreferredRole.ObjectType.Properties.IDRole.OrdinalIndex] = value;
            get => DataConversion.ToObjectId(Data[ApplicationBookingStorePreferredRole.ObjectType.Properties.IDRole.OrdinalIndex]);
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Metadata object type.
        /// </summary>
        internal override ObjectDescriptor ObjectType => ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStorePreferredRole;

        /// <summary>
        /// Initializes default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }

        #endregion

        #region Child Properties

        /// <summary>
        /// This type owns no child collections, so nothing is added to dataList.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }

        #endregion
    }
}
