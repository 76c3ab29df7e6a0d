using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class represents a single AleaUserPermission element in the history.
    /// </summary>
    public class AleaUserPermissionHistory : HistoryBase
    {
        internal AleaUserPermissionHistory(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Reads the value of data object's property IDPermission.
        /// </summary>
        public ObjectId IDPermission
        {
            get
            {
                // OnAccess runs before every read, so the raw data is prepared before any value is
                // returned.
                OnAccess();
                return RawData.GetValue<ObjectId>((AleaUserPermission.ObjectType).Properties.IDPermission);
            }
        }
        
        /// <summary>
        /// Reads the value of data object's property IDAuthorizationObject.
        /// </summary>
        public ObjectId IDAuthorizationObject
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>((AleaUserPermission.ObjectType).Properties.IDAuthorizationObject);
            }
        }
        
        /// <summary>
        /// Reads the value of data object's property IDProjectOrModel.
        /// </summary>
        public ObjectId IDProjectOrModel
        {
            get
            {
                OnAccess();
                // This is the same property that AleaID exposes on the live object.
                return RawData.GetValue<ObjectId>((AleaUserPermission.ObjectType).Properties.IDProjectOrModel);
            }
        }
    }
}
