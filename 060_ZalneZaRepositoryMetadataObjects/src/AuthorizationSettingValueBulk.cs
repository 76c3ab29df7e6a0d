using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
    
    /// <summary>
    /// Succinct class to contain each prepared AuthorizationSettingValue bulk operation.
    ///</summary>
    public sealed class AuthorizationSettingValueBulk : BulkCollection {
        /// <summary>
        /// Initializes a new object of the <see cref="AuthorizationSettingValueBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">The parent index.</param>
        /// <param name="parentGetter">The parent's ID getter.</param>
        internal AuthorizationSettingValueBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) {
            // constructor
        }

        /// <summary>
        /// Adds the AuthorizationSettingValue to bulk operation.
        /// </summary>
        public AuthorizationSettingValueBulkData AddData() {
            // Entries share this collection's parent index and parent ID getter.
            var result = new AuthorizationSettingValueBulkData(ParentIndex, ParentGetter);

            // The entry is queued before it is returned; repeated calls queue separate entries.
            Append(result);
            return result;
        }
    }
}
