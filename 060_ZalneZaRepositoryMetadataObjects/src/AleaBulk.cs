/*
 * Collects Alea rows for a bulk insert; AddData creates each row already linked through this
 * collection's parent slot and Id getter, appends it, and returns it.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class AleaBulk : BulkCollection
    {
        internal AleaBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        public AleaBulkData AddData()
        {
            var data = new AleaBulkData(ParentIndex, ParentGetter);

            Append(data);
            return data;
        }
    }
}
