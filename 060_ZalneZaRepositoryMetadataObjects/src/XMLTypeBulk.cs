namespace ZalneZa.Repository.Metadata.Objects
{
    using System;

    using Bulk;

    using ZalneZa.Common;
    using ZalneZa.Repository.Contracts.DataContracts;

    /// <summary>
    /// A collection of xml type data to support a bulk operation.
    /// </summary>
    [CompileVersion("11.0.0.179")]
    public sealed class XMLTypeBulk : BulkCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XMLTypeBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent object in the bulk operation.</param>
        /// <param name="parentGetter">Function to get id of the parent object.</param>
        internal XMLTypeBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Creates new <see cref="XMLTypeBulkData"/>.
        /// </summary>
        /// <returns>The new data.</returns>
        public XMLTypeBulkData AddData()
        {
            // The new entry takes this collection's parent index and getter, so it attaches to the
            // same parent object in the bulk operation.
            var data = new XMLTypeBulkData(ParentIndex, ParentGetter);
            // Appending happens here, so the caller only fills in properties on the returned entry
            // and never adds it separately.
            Append(data);

            return data;
        }
    }
}
