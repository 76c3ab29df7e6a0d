/*
 * Collects property-value rows for a custom group. AddData creates each row from this collection's
 * ParentIndex and ParentGetter, appends it and returns it. The caller fills the row afterwards,
 * and every call adds a new row.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoCustomGroupPropertyValueBulk
        : BulkCollection
    {
        internal SsoCustomGroupPropertyValueBulk(Int32 parentIndex,
            Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }
        
        public SsoCustomGroupPropertyValueBulkData AddData()
        {
            SsoCustomGroupPropertyValueBulkData data = new SsoCustomGroupPropertyValueBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }
}
