/*
 * Exposes one past state of an ApplicationBookingStoreRegisterredRolePermission as two read-only
 * IDs, the role permission and the registered application. Each getter calls OnAccess and then
 * reads RawData. The reads use the live object's property keys from ObjectDescriptors, so entry
 * and object share keys. Only raw ObjectIds are returned, with no navigation to the linked
 * objects.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation; 
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources; 

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a history entry of an ApplicationBookingStoreRegisterredRolePermission object.
    /// </summary>
    public class ApplicationBookingStoreRegisterredRolePermissionHistory
        : HistoryBase
    {
    	#region Constructors

        /// <summary>
        /// Ties the entry to its parent data object; construction is limited to the same assembly.
        /// </summary>
        internal ApplicationBookingStoreRegisterredRolePermissionHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        
        #endregion
        
        #region Properties


        #region IDRolePerm

        /// <summary>
        /// Gets the ID of the role permission.
        /// </summary>
        public ObjectId IDRolePerm
        {
            get
            {

                    // OnAccess is called before RawData is read, in both getters.
                    OnAccess();
                    return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission.Properties.IDRolePerm);
                
            }
        }

        #endregion
        #region IDRegisterredApplication

        /// <summary>
        /// Gets the ID of the registered application.
        /// </summary>
        public ObjectId IDRegisterredApplication
        {
            get
            {

                    OnAccess();
                    // Keyed by the live object's IDRegisterredApplication property.
                    return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission.Properties.IDRegisterredApplication);
                
            }
        }

        #endregion

		#endregion

    }
}
