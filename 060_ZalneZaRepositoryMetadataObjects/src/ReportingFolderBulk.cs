/*
 * Collects reporting folder records for one parent. AddData creates a record with this
 * collection's parent index and parent-id getter, appends it to the collection, and returns it for
 * the caller to populate.
 */
#region Using Directives

using System;

using ZalneZa.Common;

using ZalneZa.Repository.Metadata.Objects.Bulk;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ReportingFolderBulk : BulkCollection
    {
        internal ReportingFolderBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        { }

        public ReportingFolderBulkData AddData()
        {
            var data = new ReportingFolderBulkData(ParentIndex, ParentGetter);

            Append(data);

            return data;
        }
    }
}
