using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class used to exchange Project user setting data collection
    /// ProjectUserSettingBulk(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class ProjectUserSettingBulk : BulkCollection
    {
        /// <summary>
        /// ProjectUserSettingBulk(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal ProjectUserSettingBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// User setting data adder
        /// </summary>
        /// <returns>The new user setting data added</returns>
        public ProjectUserSettingBulkData AddData()
        {
            // The record is queued as soon as it is created, and the owning record's Id is
            // resolved through ParentGetter at execution.
            var newData = new ProjectUserSettingBulkData(ParentIndex, ParentGetter);
            // Each call appends a separate row, and nothing stops a duplicate setting from being
            // added twice.
            Append(newData);
            return newData;
        }
    }
}
