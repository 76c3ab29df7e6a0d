/*
 * Collects custom-group rows. AddData builds a row from this collection's ParentIndex and
 * ParentGetter, appends it and returns it, so property edits made afterwards land on the appended
 * instance.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoCustomGroupBulk
        : BulkCollection
    {
        internal SsoCustomGroupBulk(Int32 parentIndex,
            Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }
        
        public SsoCustomGroupBulkData AddData()
        {
            SsoCustomGroupBulkData data = new SsoCustomGroupBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }
}
