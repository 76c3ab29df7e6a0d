using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
    
    /// <summary>
    /// Succinct class to contain each prepared AuthorizationObjectType bulk operation.
    ///</summary>
    public sealed class AuthorizationObjectTypeBulk : BulkCollection {
        /// <summary>
        /// Initializes a new object of the <see cref="AuthorizationObjectTypeBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">The parent index.</param>
        /// <param name="parentGetter">The parent's ID getter.</param>
        internal AuthorizationObjectTypeBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) {
            // constructor
        }

        /// <summary>
        /// Adds the AuthorizationObjectType to bulk operation.
        /// </summary>
        public AuthorizationObjectTypeBulkData AddData() {
            // Same pattern as the other bulk collections: the entry shares this collection's
            // parent index and parent ID getter.
            var result = new AuthorizationObjectTypeBulkData(ParentIndex, ParentGetter);

            // Queued immediately; setting properties after the return still changes the queued
            // entry.
            Append(result);
            return result;
        }
    }
}
