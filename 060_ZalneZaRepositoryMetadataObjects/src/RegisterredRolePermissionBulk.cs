using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;


namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Container for the bulk data for the RegisterredRolePermission object
    /// </summary>
    public sealed class RegisterredRolePermissionBulk : BulkCollection
    {
        /// <summary>
        /// The parent index and parent getter are handed unchanged to every record this collection
        /// creates.
        /// </summary>
        internal RegisterredRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Creates a new instance of the RegisterredRolePermissionBulkData class
        /// </summary>
        /// <returns>The new bulk data instance</returns>
        public RegisterredRolePermissionBulkData AddData()
        {
            // Each record is created with the collection's parent link, so it resolves its parent
            // id through the same getter.
            var data = (new RegisterredRolePermissionBulkData(ParentIndex, ParentGetter));
            // The record is appended before it is returned, so it is part of the batch even if the
            // caller never sets a field.
            base.Append(data);
            return data;
        }
    }
}
