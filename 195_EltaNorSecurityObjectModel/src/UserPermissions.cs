#region

#if ELTANOR_OBJECTMODEL
using EltaNor.ObjectModel;
#endif

#endregion

namespace EltaNor.SecurityObjectModel
{
    /// <summary>
    /// Permission entry tied to a single user.
    /// </summary>
    internal class UserPermissions : EntityPermissions, IUserPermissions
    {
        public UserPermissions(ObjectPermissions _parent, IUser user) : base(_parent, user) {}

        public IUser User
        {
            // Yields null if the stored entity is not an IUser.
            get { return entity as IUser; }
        }
    }
}
