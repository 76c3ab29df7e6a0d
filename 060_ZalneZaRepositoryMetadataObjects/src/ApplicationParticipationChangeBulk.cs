namespace ZalneZa.Repository.Metadata.Objects
{
    using System;

    using ZalneZa.Common;
    using Bulk;

    /// <summary>
    /// Data containter for bulk operations over collection ApplicationParticipationChanges
    /// </summary>
    public sealed class ApplicationParticipationChangeBulk : BulkCollection
    {
        /// <summary>
        /// These are stored for AddData, which hands the same parent slot and getter to every child
        /// item.
        /// </summary>
        internal ApplicationParticipationChangeBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Adds the data collection item containing bulk data for a single object.
        /// </summary>
        /// <returns>BulkDataBase object implementation for ApplicationParticipationChange that needs to be populated and executed as part of the collection</returns>
        public ApplicationParticipationChangeBulkData AddData()
        {
            // All change items in this collection resolve their parent through the same getter, so
            // they attach to one parent.
            var bulkData = new ApplicationParticipationChangeBulkData(ParentIndex, ParentGetter);
            // Appending happens immediately, so an item added and left empty is still executed
            // with its default values.
            Append(bulkData);
            return bulkData;
        }
    }
}
