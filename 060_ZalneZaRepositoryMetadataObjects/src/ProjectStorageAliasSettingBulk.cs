/*
 * Gathers ProjectStorageAliasSettingBulkData rows. AddData creates each one with this collection's
 * parent index and parent-id getter; when an alias bulk row made the collection, that getter reads
 * the row's Id.
 */
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectStorageAliasSettingBulk : Bulk.BulkCollection
    {
        internal ProjectStorageAliasSettingBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        public ProjectStorageAliasSettingBulkData AddData()
        {
            ProjectStorageAliasSettingBulkData bulkData = new ProjectStorageAliasSettingBulkData(ParentIndex, ParentGetter);
            Append(bulkData);
            return bulkData;
        }
    }
}
