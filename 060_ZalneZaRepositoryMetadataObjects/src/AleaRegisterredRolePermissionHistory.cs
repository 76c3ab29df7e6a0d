#region Auto-generated classes
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This is the class for the metadata historical object: AleaRegisterredRolePermission
    /// </summary>
    public class AleaRegisterredRolePermissionHistory : HistoryBase
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        /// <param name="parent">The parent object</param>
        internal AleaRegisterredRolePermissionHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the historical value for the property: IDRolePerm
        /// </summary>
        public ObjectId IDRolePerm
        {
            get 
            {
                // Access hook runs before every read, so history values are read only after it has
                // run.
                this.OnAccess();
                // Value of the owning role-permission link as it was stored in this history entry.
                return this.RawData.GetValue<ObjectId>(ObjectDescriptors.AleaRegisterredRolePermission.Properties.IDRolePerm);
            }
        }
        /// <summary>
        /// Gets the historical value for the property: IDRegisterredApplication
        /// </summary>
        public ObjectId IDRegisterredApplication
        {
            get 
            {
                this.OnAccess();
                // Value of the application link as it was stored in this history entry.
                return this.RawData.GetValue<ObjectId>(ObjectDescriptors.AleaRegisterredRolePermission.Properties.IDRegisterredApplication);
            }
        }
        #endregion
    }
}
#endregion
