#region Using

using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents the historic version of <see cref="AuthorizationObjectRepositoryRole"/> object.  
    /// </summary>
    public class AuthorizationObjectRepositoryRoleHistory : HistoryBase
    {

        #region Constructors

        /// <summary>
        /// Construktor of <see cref="AuthorizationObjectRepositoryRoleHistory"/>object.
        /// </summary>
        /// <param name="parent">The Owner of this object</param>
        internal AuthorizationObjectRepositoryRoleHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion


        #region Properties



        /// <summary>
        /// Gets authorization object repository role identifier
        /// </summary>
        public ObjectId IDRepositoryRole
        {
            get
            {
                //  pokud je povoleno čtení
                OnAccess();
                // Fields are read through the AuthorizationObjectRepositoryRole descriptors, after
                // OnAccess.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.AuthorizationObjectRepositoryRole.Properties.IDRepositoryRole);
            }
        }
        /// <summary>
        /// Gets authorization object identifier
        /// </summary>
        public ObjectId IDAuthorizationObject
        {
            get
            {
                //  pokud je povoleno čtení
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.AuthorizationObjectRepositoryRole.Properties.IDAuthorizationObject);
            }
        }

        #endregion

    }

}
