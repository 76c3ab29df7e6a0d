/*
 * Collects bulk rows for user permissions and holds the row type they use. AddData is the only way
 * shown to create a row. It passes the collection's own ParentIndex and ParentGetter to the new
 * row, so every row points at the same parent. It appends the row before returning it, and the
 * caller then fills in the row's three id properties.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using PostSharp.Patterns.Contracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Bulk version of variables <see cref="ApplicationBookingStoreUserPermission"/> class.
    /// </summary>
    /// <seealso cref="BulkCollection"/>/>
    public sealed class ApplicationBookingStoreUserPermissionBulk : BulkCollection
    {
        internal ApplicationBookingStoreUserPermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

		/// <summary>
		/// Appends the row while it is still empty and returns it for the caller to fill. Values
		/// set after the return land in the row the collection already holds.
		/// </summary>
		public ApplicationBookingStoreUserPermissionBulkData AddData()
		{
            ApplicationBookingStoreUserPermissionBulkData data = new ApplicationBookingStoreUserPermissionBulkData(ParentIndex, ParentGetter);
			Append(data);

			return data;
		}
    }

    /// <summary>
    /// Bulk version of variables <see cref="ApplicationBookingStoreUserPermission"/> class.
    /// </summary>
    /// <seealso cref="BulkCollection"/>/>
    public sealed class ApplicationBookingStoreUserPermissionBulkData : BulkDataBase
    {
        /// <summary>
        /// Four slots back this row, and three typed properties use them.
        /// </summary>
        internal ApplicationBookingStoreUserPermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
			: base(4, parentIndex, parentGetter)
		{
		}

        public ObjectId PermissionID
        {
            // The stored value goes through DataConversion.ToObjectId on read and is written back
            // as the raw ObjectId.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationBookingStoreUserPermission.Properties.IDPermission.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationBookingStoreUserPermission.Properties.IDPermission.OrdinalIndex] = value; }
        }

        public ObjectId AuthorizationObjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationBookingStoreUserPermission.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationBookingStoreUserPermission.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }

        public ObjectId ApplicationBookingStoreID
        {
            // Exposed as ApplicationBookingStoreID but stored in the descriptor's IDProjectOrModel
            // slot.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationBookingStoreUserPermission.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationBookingStoreUserPermission.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.ApplicationBookingStoreUserPermission; } }

        /// <summary>
        /// Empty: no slot gets a default, so every id getter converts whatever BulkDataBase leaves
        /// in an unset slot.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }

        /// <summary>
        /// No child data is added for permission rows.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
