using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of ModelReplicationVariableSetHistory objects
    /// 
    /// This type does not include/support any methods to change the collection
    /// 
    /// However it does support changes to the objects contained inside the collection
    /// Changes to the objects will be cached locally until the changes are saved to the server
    /// by calling Update.
    /// </summary>
	public class ModelReplicationVariableSetHistories : HistoryCollectionBase<ModelReplicationVariableSetHistory>
    {
        #region Constructors
        #region CreateHistoryBasedOnAccessType
        /// <summary>
        /// Creates the appropriate history object
        /// </summary>
        protected override ModelReplicationVariableSetHistory CreateHistory()
        {
            // Each history entry is bound to the same repository and to the object that owns this
            // collection.
            return Repository.Factory.CreateModelReplicationVariableSetHistory(this.Repository, Parent);
        }
        #endregion 
        #endregion
    }
}
