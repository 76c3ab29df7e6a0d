/*
 * Collects reporting-book user permission records under one parent. AddData builds a record that
 * carries this collection's parent index and parent-id getter, appends it, and returns it for the
 * caller to fill in.
 */
#region Using Directives

using System;

using ZalneZa.Common;

using ZalneZa.Repository.Metadata.Objects.Bulk;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ReportingBookUserPermissionBulk : BulkCollection
    {
        internal ReportingBookUserPermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        { }

        public ReportingBookUserPermissionBulkData AddData()
        {
            var data = new ReportingBookUserPermissionBulkData(ParentIndex, ParentGetter);

            Append(data);

            return data;
        }
    }
}
