/*
 * Collects reporting records for one parent. AddData creates a record bound to this collection's
 * parent index and parent-id getter, appends it, and returns it for the caller to fill.
 */
#region Using Directives

using System;

using ZalneZa.Common;

using ZalneZa.Repository.Metadata.Objects.Bulk;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ReportingBulk : BulkCollection
    {
        internal ReportingBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        { }

        public ReportingBulkData AddData()
        {
            var data = new ReportingBulkData(ParentIndex, ParentGetter);

            Append(data);

            return data;
        }
    }
}
