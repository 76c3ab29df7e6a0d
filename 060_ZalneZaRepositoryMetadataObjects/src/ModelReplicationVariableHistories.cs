using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Summary description for ModelReplicationVariableHistories.
    /// </summary>
    public class ModelReplicationVariableHistories : HistoryCollectionBase<ModelReplicationVariableHistory>
    {
        /// <summary> 
        /// Creates a ModelReplicationVariableHistory instance that represents a single item in this collection.
        /// </summary> 
        protected override ModelReplicationVariableHistory CreateHistory()
        {
            // Each history entry is bound to the owning variable, which is Parent.
            return Repository.Factory.CreateModelReplicationVariableHistory(Repository, Parent);
        }
    }
}
