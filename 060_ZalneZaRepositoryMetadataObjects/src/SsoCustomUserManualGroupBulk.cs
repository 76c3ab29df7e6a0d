/*
 * Collects links between a custom user and a manual group. AddData creates a row from ParentIndex
 * and ParentGetter, appends it and returns it for filling. Every call appends a new row, with no
 * duplicate check.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoCustomUserManualGroupBulk
        : BulkCollection
    {
        internal SsoCustomUserManualGroupBulk(Int32 parentIndex,
            Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }
        
        public SsoCustomUserManualGroupBulkData AddData()
        {
            SsoCustomUserManualGroupBulkData data = new SsoCustomUserManualGroupBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }
}
