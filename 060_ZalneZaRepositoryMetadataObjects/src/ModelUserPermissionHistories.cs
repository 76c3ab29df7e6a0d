/*
 * Supplies the history collection for a model user permission, building each entry through the
 * repository factory from the repository and the collection's parent object.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{		
    /// <summary>
    /// ModelUserPermissionHistories class
    /// </summary>
    public class ModelUserPermissionHistories : HistoryCollectionBase<ModelUserPermissionHistory>
    {				        
		/// <summary>
        ///     Create audit history instance
        /// </summary>
        /// <returns>History element</returns>            
        protected override ModelUserPermissionHistory CreateHistory()
        {
            // Parent is passed on so that each history entry belongs to the object this collection
            // was created for.
            return Repository.Factory.CreateModelUserPermissionHistory(Repository, Parent);
        }		
    }
}
