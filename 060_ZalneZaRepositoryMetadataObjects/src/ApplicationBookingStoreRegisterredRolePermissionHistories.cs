/*
 * Lists history entries for an ApplicationBookingStoreRegisterredRolePermission. The base
 * collection calls CreateHistory for each entry, which the repository factory creates from this
 * collection's Repository and Parent.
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
    /// Represents a collection of ApplicationBookingStoreRegisterredRolePermission history entries.
    /// </summary>
    public class ApplicationBookingStoreRegisterredRolePermissionHistories
        : HistoryCollectionBase<ApplicationBookingStoreRegisterredRolePermissionHistory>
    {

	    
	    #region Methods

        /// <summary>
        /// Hands over Parent so every entry refers to the object whose history this collection
        /// lists.
        /// </summary>
        protected override ApplicationBookingStoreRegisterredRolePermissionHistory CreateHistory()
        {
            return Repository.Factory.CreateApplicationBookingStoreRegisterredRolePermissionHistory(Repository, Parent);
        }

	    #endregion
    }
    
}
