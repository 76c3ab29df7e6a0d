/*
 * Exposes one past state of an ApplicationBookingStorePreferredRole as read-only IDs for the
 * store, the authorization object and the role. Each getter calls OnAccess and then reads RawData.
 * The reads use the same property keys the live object uses, taken from ObjectDescriptors, so
 * entry and object store values under matching keys. No navigation properties are given, and
 * callers receive raw ObjectIds.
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
    /// Represents a history entry of an ApplicationBookingStorePreferredRole object.
    /// </summary>
    public class ApplicationBookingStorePreferredRoleHistory
        : HistoryBase
    {
    	#region Constructors

        /// <summary>
        /// Binds the entry to the parent data object; only code in the same assembly can create
        /// one.
        /// </summary>
        internal ApplicationBookingStorePreferredRoleHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        
        #endregion
        
        #region Properties


        #region IDProjectOrModel

        /// <summary>
        /// Gets the ID of the project or model.
        /// </summary>
        public ObjectId IDProjectOrModel
        {
            get
            {

                    // OnAccess runs first in every getter, before RawData is read.
                    OnAccess();
                    return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStorePreferredRole.Properties.IDProjectOrModel);
                
            }
        }

        #endregion
        #region IDAuthorizationObject

        /// <summary>
        /// Gets the ID of the authorization object.
        /// </summary>
        public ObjectId IDAuthorizationObject
        {
            get
            {

                    OnAccess();
                    // Keyed by the live object's IDAuthorizationObject property.
                    return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStorePreferredRole.Properties.IDAuthorizationObject);
                
            }
        }

        #endregion
        #region IDRole

        /// <summary>
        /// Gets the ID of the role.
        /// </summary>
        public ObjectId IDRole
        {
            get
            {

                    OnAccess();
                    // Keyed by the live object's IDRole property.
                    return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStorePreferredRole.Properties.IDRole);
                
            }
        }

        #endregion

		#endregion

    }
}
