/*
 * Exposes read-only historical snapshots of DataLinkModelRoleAuthorizationObject records. The
 * histories collection obtains each entry from Repository.Factory with its repository and parent.
 * Each entry's two getters call OnAccess and then read the role id or the authorization object id
 * from RawData by property descriptor.
 */
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// The object to store information about the historical states of DataLinkModelRoleAuthorizationObject objects.
    /// </summary>
    public class DataLinkModelRoleAuthorizationObjectHistories : HistoryCollectionBase<DataLinkModelRoleAuthorizationObjectHistory>
    {
        /// <summary>
        /// Entries are created through the repository factory, not by calling the internal
        /// constructor.
        /// </summary>
        protected override DataLinkModelRoleAuthorizationObjectHistory CreateHistory()
        {
            return this.Repository.Factory.CreateDataLinkModelRoleAuthorizationObjectHistory(this.Repository, Parent);
        }
    }

    /// <summary>
    /// The object representing the historical state of DataLinkModelRoleAuthorizationObject business objects.
    /// </summary>
    public class DataLinkModelRoleAuthorizationObjectHistory : HistoryBase
    {
        #region Construction and Initialization

        internal DataLinkModelRoleAuthorizationObjectHistory(DataObjectBase parent) : base(parent)
        {
        }

        #endregion

        #region Properties//GENERATOR-SECTION:History

        /// <summary>
        /// ID Data
        /// </summary>
        public ObjectId IDRole
        {
            get 
            {
                // OnAccess must come before the RawData read, as in the getter below.
                OnAccess();
                // The history uses the descriptor name IDRole, while the live object and the bulk
                // package call the same value DataLinkModelRoleID.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModelRoleAuthorizationObject.Properties.IDRole); 
            }
        }

        /// <summary>
        /// ID Data
        /// </summary>
        public ObjectId IDAuthorizationObject
        {
            get 
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModelRoleAuthorizationObject.Properties.IDAuthorizationObject); 
            }
        }

        #endregion
    }
}
