using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class used to exchange Project variable value data collection
    /// ProjectVariableValueBulk(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class ProjectVariableValueBulk : BulkCollection
    {
        /// <summary>
        /// ProjectVariableValueBulk(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal ProjectVariableValueBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Project variable value data adder
        /// </summary>
        /// <returns>The new project variable value data added</returns>
        public ProjectVariableValueBulkData AddData()
        {
            // The new value record receives the parent slot index, which is 2 when created by
            // ProjectVariableBulkData.
            var newData = new ProjectVariableValueBulkData(ParentIndex, ParentGetter);
            // Each call queues one row, and nothing here removes duplicates.
            Append(newData);
            return newData;
        }
    }
}
