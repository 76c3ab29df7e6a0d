/*
 * Lists history entries for an ApplicationBookingStorePreferredRole. The base collection calls
 * CreateHistory for each entry, which the repository factory builds from this collection's
 * Repository and Parent.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation; 
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of ApplicationBookingStorePreferredRole history entries.
    /// </summary>
    public class ApplicationBookingStorePreferredRoleHistories
        : HistoryCollectionBase<ApplicationBookingStorePreferredRoleHistory>
    {

	    
	    #region Methods

        /// <summary>
        /// Passes Parent so each entry is tied to the object whose history is listed.
        /// </summary>
        protected override ApplicationBookingStorePreferredRoleHistory CreateHistory()
        {
            return Repository.Factory.CreateApplicationBookingStorePreferredRoleHistory(Repository, Parent);
        }

	    #endregion
    }
    
}
