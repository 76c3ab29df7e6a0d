#region Auto-generated classes
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This class provides access to the collection of historical objects for the object: AleaRegisterredRolePermission
    /// </summary>
    public class AleaRegisterredRolePermissionHistories : HistoryCollectionBase<AleaRegisterredRolePermissionHistory>
    {
        /// <summary>
        /// Creates an instance of the object history.
        /// </summary>
        /// <returns>The instance of the history object</returns>
        protected override AleaRegisterredRolePermissionHistory CreateHistory()
        {
            // Each history entry is bound to the same parent object as the collection.
            return this.Repository.Factory.CreateAleaRegisterredRolePermissionHistory(this.Repository, this.Parent);
        }
    }
}
#endregion
