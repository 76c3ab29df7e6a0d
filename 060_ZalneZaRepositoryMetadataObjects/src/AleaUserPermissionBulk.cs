using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Permissions or items used for doing something within the warehouse or project.
    /// Examples could be allowing a user to access a website, compile models, or more.
    /// </summary>
    public sealed class AleaUserPermissionBulk : BulkCollection
    {
        /// <summary>
        /// Unlike the other child collections, AleaBulkData creates this one with parent slot 3.
        /// </summary>
        internal AleaUserPermissionBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        /// <summary>
        /// The returned record already has its id, and the parent Alea id is in slot 3.
        /// </summary>
        public AleaUserPermissionBulkData AddData()
        {
            var data = new AleaUserPermissionBulkData(ParentIndex, ParentGetter);

            Append(data);
            return data;
        }
    }
}
