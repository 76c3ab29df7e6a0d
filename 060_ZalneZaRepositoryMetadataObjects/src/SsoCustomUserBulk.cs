/*
 * Collects custom-user rows. AddData builds a row from this collection's ParentIndex and
 * ParentGetter, appends it and returns it, so edits made afterwards reach the appended instance.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoCustomUserBulk
        : BulkCollection
    {
        internal SsoCustomUserBulk(Int32 parentIndex,
            Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }
        
        public SsoCustomUserBulkData AddData()
        {
            SsoCustomUserBulkData data = new SsoCustomUserBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }
}
