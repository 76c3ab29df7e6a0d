namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using System;
    using System.Linq;
    
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// A collection class representing all objects of type ApplicationProcess.
    /// </summary>
    public sealed class ApplicationProcessBulk :  BulkCollection
    {
        /// <summary>
        /// Construct of ApplicationProcessBulk
        /// </summary>
        /// <param name="parentIndex">parentIndex</param>
        /// <param name="parentGetter">parentGetter</param>
        internal ApplicationProcessBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Create a new object and add to current bulk instance.
        /// </summary>
        /// <returns>A new instance of  ApplicationProcessBulkData added to current bulk instance</returns>
        public ApplicationProcessBulkData AddData()
        {
            // The new row gets the same parent index and getter as this collection, so all its
            // rows share one parent.
            var data = new ApplicationProcessBulkData(this.ParentIndex, this.ParentGetter);
            // Appended at creation; the returned instance is the one in the collection, so later
            // property sets reach the stored row.
            this.Append(data);
            return data;
        }
    }
}
