/*
 * Supplies the history collection for a model user setting, building each entry through the
 * repository factory from the repository and the collection's parent object.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{		
    /// <summary>
    /// ModelUserSettingHistories class
    /// </summary>
    public class ModelUserSettingHistories : HistoryCollectionBase<ModelUserSettingHistory>
    {				        
		/// <summary>
        ///     Create audit history instance
        /// </summary>
        /// <returns>History element</returns>            
        protected override ModelUserSettingHistory CreateHistory()
        {
            // Parent is passed on so that each history entry belongs to the object this collection
            // was created for.
            return Repository.Factory.CreateModelUserSettingHistory(Repository, Parent);
        }		
    }
}
