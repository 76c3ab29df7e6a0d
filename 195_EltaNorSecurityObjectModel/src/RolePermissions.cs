#region

#if ELTANOR_OBJECTMODEL
using EltaNor.ObjectModel;
#endif

#endregion

namespace EltaNor.SecurityObjectModel
{
    /// <summary>
    /// Permission entry tied to a single role.
    /// </summary>
    internal class RolePermissions : EntityPermissions, IRolePermissions
    {
        public RolePermissions(ObjectPermissions _parent, IRole role) : base(_parent, role) {}

        public IRole Role
        {
            // Yields null if the stored entity is not an IRole.
            get { return entity as IRole; }
        }
    }
}
