using System;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Contracts.DataContracts;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;

using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents bulk collection for role setting within role.
    /// </summary>
    public sealed class ReportingRoleSettingBulk : BulkCollection
    {
        /// <summary>
        /// Entries created here share this collection's parent index and getter.
        /// </summary>
        internal ReportingRoleSettingBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        
        /// <summary>
        /// Appends a new data entry composed by this role setting
        /// </summary>
        public ReportingRoleSettingBulkData AddData()
        {
            // The entry is appended before it is returned, so the caller fills in values on an
            // entry the collection already holds.
            var entry = new ReportingRoleSettingBulkData(ParentIndex, ParentGetter);
            Append(entry);

            return entry;
        }
    }
}
