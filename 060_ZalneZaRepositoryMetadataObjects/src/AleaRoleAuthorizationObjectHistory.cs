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
    /// This is the class for the metadata historical object: AleaRoleAuthorizationObject
    /// </summary>
    public class AleaRoleAuthorizationObjectHistory : HistoryBase
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        /// <param name="parent">The parent object</param>
        internal AleaRoleAuthorizationObjectHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the historical value for the property: IDRole
        /// </summary>
        public ObjectId IDRole
        {
            get 
            {
                // Access hook runs before every read, so history values are read only after it has
                // run.
                this.OnAccess();
                // Value of the role link as it was stored in this history entry.
                return this.RawData.GetValue<ObjectId>(ObjectDescriptors.AleaRoleAuthorizationObject.Properties.IDRole);
            }
        }
        /// <summary>
        /// Gets the historical value for the property: IDAuthorizationObject
        /// </summary>
        public ObjectId IDAuthorizationObject
        {
            get 
            {
                this.OnAccess();
                // Value of the authorization object link as it was stored in this history entry.
                return this.RawData.GetValue<ObjectId>(ObjectDescriptors.AleaRoleAuthorizationObject.Properties.IDAuthorizationObject);
            }
        }
        #endregion
    }
}
#endregion
