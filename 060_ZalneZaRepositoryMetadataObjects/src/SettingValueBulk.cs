using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Provides a bulk preparation collection that can be used to insert multiple instances of related <see cref="SettingValue">SettingValue</see> 
    /// objects.
    /// </summary>
    public sealed class SettingValueBulk : BulkCollection
    {
        /// <summary>
        /// parentIndex is the slot where each SettingValue item receives the parent id from
        /// parentGetter.
        /// </summary>
        internal SettingValueBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter) { }

        /// <summary>
        /// Adds a new data item for bulk initialization.
        /// </summary>
        /// <returns>Returns an instance of <see cref="SettingValueBulkData">SettingValueBulkData</see> that contains properties for setting up the newly created 
        /// data member, plus access to its related child collections.</returns>
        public SettingValueBulkData AddData()
        {
            // The new item gets this collection's parent link and is added before it is returned,
            // so the caller fills it in place.
            var bulk = new SettingValueBulkData(ParentIndex, ParentGetter);
            Append(bulk);
            return bulk;
        }
    }
}
