using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class used to exchange Project visualization object data collection
    /// ProjectVisualizationObjectBulk(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class ProjectVisualizationObjectBulk : BulkCollection
    {
        /// <summary>
        /// ProjectVisualizationObjectBulk(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal ProjectVisualizationObjectBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Bulk data adder
        /// </summary>
        /// <returns>The new data added</returns>
        public ProjectVisualizationObjectBulkData AddData()
        {
            // The new record takes this collection's parent index and getter.
            var newData = new ProjectVisualizationObjectBulkData(ParentIndex, ParentGetter);
            // Appending queues the record at once, so unused records still go to the batch.
            Append(newData);
            return newData;
        }
    }
}
