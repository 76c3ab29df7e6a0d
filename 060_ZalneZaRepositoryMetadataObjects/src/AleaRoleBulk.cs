/*
 * Gathers Alea role rows; AddData creates each linked to its parent through this collection's slot
 * and Id getter, appends it, and returns it.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class AleaRoleBulk : BulkCollection
    {
        internal AleaRoleBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        public AleaRoleBulkData AddData()
        {
            var data = new AleaRoleBulkData(ParentIndex, ParentGetter);

            Append(data);
            return data;
        }
    }
}
