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
    /// A collection class representing all objects of type ApplicationReport.
    /// </summary>
    public sealed class ApplicationReportBulk :  BulkCollection
    {
        /// <summary>
        /// Construct of ApplicationReportBulk
        /// </summary>
        /// <param name="parentIndex">parentIndex</param>
        /// <param name="parentGetter">parentGetter</param>
        internal ApplicationReportBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Create a new object and add to current bulk instance.
        /// </summary>
        /// <returns>A new instance of  ApplicationReportBulkData added to current bulk instance</returns>
        public ApplicationReportBulkData AddData()
        {
            // The report row takes this collection's parent index and getter, so it belongs to the
            // same parent.
            var data = new ApplicationReportBulkData(this.ParentIndex, this.ParentGetter);
            // Appended before properties are set; the caller fills the returned instance in place.
            this.Append(data);
            return data;
        }
    }
}
