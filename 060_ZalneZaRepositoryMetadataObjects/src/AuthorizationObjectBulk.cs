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
    /// A collection class representing all objects of type AuthorizationObject.
    /// </summary>
    public sealed class AuthorizationObjectBulk :  BulkCollection
    {
        /// <summary>
        /// Construct of AuthorizationObjectBulk
        /// </summary>
        /// <param name="parentIndex">parentIndex</param>
        /// <param name="parentGetter">parentGetter</param>
        internal AuthorizationObjectBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Create a new object and add to current bulk instance.
        /// </summary>
        /// <returns>A new instance of  AuthorizationObjectBulkData added to current bulk instance</returns>
        public AuthorizationObjectBulkData AddData()
        {
            // The new row carries this collection's parent index and getter, so every row added
            // here links to one parent.
            var data = new AuthorizationObjectBulkData(this.ParentIndex, this.ParentGetter);
            // Appended to the collection before it is handed back, so the caller edits the stored
            // row.
            this.Append(data);
            return data;
        }
    }
}
