using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class used to exchange Project variable data collection
    /// ProjectVariableBulk(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class ProjectVariableBulk : BulkCollection
    {
        /// <summary>
        /// ProjectVariableBulk(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal ProjectVariableBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Project variable data adder
        /// </summary>
        /// <returns>The new project variable data added</returns>
        public ProjectVariableBulkData AddData()
        {
            // The parent index and getter pass through unchanged, so the variable links to the
            // record that owns this collection.
            var newData = new ProjectVariableBulkData(ParentIndex, ParentGetter);
            // Creating the record also queues it for the batch.
            Append(newData);
            return newData;
        }
    }
}
