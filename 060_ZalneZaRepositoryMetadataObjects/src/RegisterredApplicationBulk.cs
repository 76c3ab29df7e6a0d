using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class used to exchange Registered application data collection
    /// RegisterredApplicationBulk(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class RegisterredApplicationBulk : BulkCollection
    {
        /// <summary>
        /// RegisterredApplicationBulk(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal RegisterredApplicationBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Registered application data adder
        /// </summary>
        /// <returns>The new registered application data added</returns>
        public RegisterredApplicationBulkData AddData()
        {
            // The new record takes this collection's parent index and getter.
            var newData = new RegisterredApplicationBulkData(ParentIndex, ParentGetter);
            // The record is queued as soon as it is created.
            Append(newData);
            return newData;
        }
    }
}
