/*
 * Collects role rows for a custom user. AddData creates each row from this collection's
 * ParentIndex and ParentGetter, appends it and returns it for the caller to fill. Repeated calls
 * append separate rows.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoCustomUserRoleBulk
        : BulkCollection
    {
        internal SsoCustomUserRoleBulk(Int32 parentIndex,
            Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }
        
        public SsoCustomUserRoleBulkData AddData()
        {
            SsoCustomUserRoleBulkData data = new SsoCustomUserRoleBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }
}
