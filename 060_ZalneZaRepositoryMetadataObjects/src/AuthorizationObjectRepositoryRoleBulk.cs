using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
    
    /// <summary>
    /// Succinct class to contain each prepared AuthorizationObjectRepositoryRole bulk operation.
    ///</summary>
    public sealed class AuthorizationObjectRepositoryRoleBulk : BulkCollection {
        /// <summary>
        /// Initializes a new object of the <see cref="AuthorizationObjectRepositoryRoleBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">The parent index.</param>
        /// <param name="parentGetter">The parent's ID getter.</param>
        internal AuthorizationObjectRepositoryRoleBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) {
            // constructor
        }

        /// <summary>
        /// Adds the AuthorizationObjectRepositoryRole to bulk operation.
        /// </summary>
        public AuthorizationObjectRepositoryRoleBulkData AddData() {
            // The new entry inherits this collection's parent index and ID getter, so it reads the
            // parent ID lazily through the getter rather than taking a copy now.
            var result = new AuthorizationObjectRepositoryRoleBulkData(ParentIndex, ParentGetter);

            // Appended before being returned, so the caller fills in properties on an object that
            // is already queued; every call adds a new entry, and duplicates are not checked.
            Append(result);
            return result;
        }
    }
}
