/*
 * Collects reporting-book user setting records for one parent. AddData creates a record with this
 * collection's parent index and parent-id getter, appends it, and hands it back to be filled.
 */
#region Using Directives

using System;

using ZalneZa.Common;

using ZalneZa.Repository.Metadata.Objects.Bulk;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ReportingBookUserSettingBulk : BulkCollection
    {
        internal ReportingBookUserSettingBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        { }

        public ReportingBookUserSettingBulkData AddData()
        {
            var data = new ReportingBookUserSettingBulkData(ParentIndex, ParentGetter);

            Append(data);

            return data;
        }
    }
}
