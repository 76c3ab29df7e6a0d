using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class used to exchange Project user permission data collection
    /// ProjectUserPermissionBulk(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class ProjectUserPermissionBulk : BulkCollection
    {
        /// <summary>
        /// ProjectUserPermissionBulk(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal ProjectUserPermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// User permission data adder
        /// </summary>
        /// <returns>The new user permission data added</returns>
        public ProjectUserPermissionBulkData AddData()
        {
            // The new record receives this collection's parent index and getter, so it resolves
            // the owning record's Id when the bulk executes.
            var newData = new ProjectUserPermissionBulkData(ParentIndex, ParentGetter);
            // Append registers the record before it is returned, so any AddData call queues a row
            // even if the caller sets no fields.
            Append(newData);
            return newData;
        }
    }
}
