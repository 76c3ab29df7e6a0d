using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
    
    /// <summary>
    /// Succinct class to contain each prepared ContentProvider bulk operation.
    ///</summary>
    public sealed class ContentProviderBulk : BulkCollection {
        /// <summary>
        /// Initializes a new object of the <see cref="ContentProviderBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">The parent index.</param>
        /// <param name="parentGetter">The parent's ID getter.</param>
        internal ContentProviderBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) {
            // constructor
        }

        /// <summary>
        /// Adds the ContentProvider to bulk operation.
        /// </summary>
        public ContentProviderBulkData AddData() {
            // The new entry takes the collection's parent index and lazy parent ID getter.
            var result = new ContentProviderBulkData(ParentIndex, ParentGetter);

            // Queued before return; no duplicate check is made.
            Append(result);
            return result;
        }
    }
}
