/*
 * Defines the shared-media collection for one parent: AddData creates a ProjectSharedMediaBulkData
 * bound to the collection's ParentIndex and ParentGetter, appends it, and returns it for the
 * caller to fill.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectSharedMediaBulk : Bulk.BulkCollection
    {
        internal ProjectSharedMediaBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }

        public ProjectSharedMediaBulkData AddData()
        {
            var data = new ProjectSharedMediaBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }
}
