/*
 * Gathers ProjectStorageAliasBulkData rows for bulk execution: AddData builds each row with this
 * collection's parent index and parent-id getter, appends it, and returns it so it can be filled
 * in.
 */
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectStorageAliasBulk : Bulk.BulkCollection
    {
        internal ProjectStorageAliasBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        public ProjectStorageAliasBulkData AddData()
        {
            ProjectStorageAliasBulkData bulkData = new ProjectStorageAliasBulkData(ParentIndex, ParentGetter);
            Append(bulkData);
            return bulkData;
        }
    }
}
