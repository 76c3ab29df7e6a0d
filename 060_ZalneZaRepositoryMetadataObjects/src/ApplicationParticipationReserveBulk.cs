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
    /// A collection class representing all objects of type ApplicationParticipationReserve.
    /// </summary>
    public sealed class ApplicationParticipationReserveBulk :  BulkCollection
    {
        /// <summary>
        /// Construct of ApplicationParticipationReserveBulk
        /// </summary>
        /// <param name="parentIndex">parentIndex</param>
        /// <param name="parentGetter">parentGetter</param>
        internal ApplicationParticipationReserveBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Create a new object and add to current bulk instance.
        /// </summary>
        /// <returns>A new instance of  ApplicationParticipationReserveBulkData added to current bulk instance</returns>
        public ApplicationParticipationReserveBulkData AddData()
        {
            // Each new row gets the collection's parent index and parent getter, so it is tied to
            // the same parent object; the getter is passed on, not called, so the parent id can be
            // read later.
            var data = new ApplicationParticipationReserveBulkData(this.ParentIndex, this.ParentGetter);
            // Appended before it is returned, so the row is in the collection even if the caller
            // never sets a property; unset columns keep their defaults or null.
            this.Append(data);
            return data;
        }
    }
}
