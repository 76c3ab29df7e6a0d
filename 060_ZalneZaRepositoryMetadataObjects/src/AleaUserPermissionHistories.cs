/*
 * Supplies history entries for an AleaUserPermission by creating each one through the repository
 * factory with this collection's repository and parent.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class AleaUserPermissionHistories : HistoryCollectionBase<AleaUserPermissionHistory>
    {
        protected override AleaUserPermissionHistory CreateHistory()
        {
            return this.Repository.Factory.CreateAleaUserPermissionHistory(this.Repository, this.Parent);
        }
    }
}
