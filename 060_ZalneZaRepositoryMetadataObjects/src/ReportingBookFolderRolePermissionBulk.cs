using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;


namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Container for the bulk data for the ReportingBookFolderRolePermission object
    /// </summary>
    public sealed class ReportingBookFolderRolePermissionBulk : BulkCollection
    {
        /// <summary>
        /// Permission records created here all share this parent link.
        /// </summary>
        internal ReportingBookFolderRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Creates a new instance of the ReportingBookFolderRolePermissionBulkData class
        /// </summary>
        /// <returns>The new bulk data instance</returns>
        public ReportingBookFolderRolePermissionBulkData AddData()
        {
            // The record is appended to the collection as soon as it is created and then returned
            // for the caller to fill in.
            var data = (new ReportingBookFolderRolePermissionBulkData(ParentIndex, ParentGetter));
            base.Append(data);
            return data;
        }
    }
}
