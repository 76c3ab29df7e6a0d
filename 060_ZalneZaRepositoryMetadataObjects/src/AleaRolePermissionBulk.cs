/*
 * Gathers role permission rows under one role; each row from AddData starts with the role's
 * current Id in the parent slot and is flattened in the order it was added.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class AleaRolePermissionBulk : BulkCollection
    {
        internal AleaRolePermissionBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter) { }

        public AleaRolePermissionBulkData AddData()
        {
            var data = new AleaRolePermissionBulkData(ParentIndex, ParentGetter);

            Append(data);
            return data;
        }
    }
}
