/*
 * Collects global property-value rows. AddData builds each row from this collection's ParentIndex
 * and ParentGetter, appends it and returns it, so later edits reach the appended row. Every call
 * adds a new row.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoGlobalPropertyValueBulk
        : BulkCollection
    {
        internal SsoGlobalPropertyValueBulk(Int32 parentIndex,
            Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }
        
        public SsoGlobalPropertyValueBulkData AddData()
        {
            SsoGlobalPropertyValueBulkData data = new SsoGlobalPropertyValueBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }
}
