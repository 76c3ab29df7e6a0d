/*
 * Ties one role to one object's permissions, so that the role's own or inherited permission entry
 * can be found or created.
 */
using QuateTo.Controls;
using QuateTo.Tools;
using EltaNor.ObjectModel;
using EltaNor.OlapObjectModel;
using EltaNor.SecurityObjectModel;

namespace EltaNor.Forms
{
    internal class RoleSecurityContext : SecurityContext
    {
        /// <summary>
        /// Takes the object permissions from the role entry's parent and passes that entry as the
        /// current permissions.
        /// </summary>
        public RoleSecurityContext(
            SecurityObjectModel.IRole role,
            SecurityObjectModel.IRolePermissions rp)
            : base(
                rp.Parent,
                role,
                rp)
        { }

        /// <summary>
        /// Starts with no permissions entry; SearchPermissions or CreateOwnPermissions supplies one
        /// later.
        /// </summary>
        public RoleSecurityContext(
            SecurityObjectModel.IObjectPermissions op,
            SecurityObjectModel.IRole role)
            : base(
                op,
                role,
                null)
        { }

        public override int Icon { get { return 1; } }

        public bool SearchPermissions(AlnoLix.ObjectModel.IRepositoryObject ro) {
            // First tries the role's own entry on this object. If there is none, it asks for the
            // security parent of ro for this role and uses that parent's entry. It returns true
            // when either lookup yields an entry.
            permissions = objectPermissions.RolePermissions[Entity as SecurityObjectModel.IRole];

            if (permissions == null) {
                securityParent = objectPermissions.Parent.GetSecurityParent(
                    ro, Entity as SecurityObjectModel.IRole)
                    as AlnoLix.ObjectModel.INamedRepositoryObject;

                if (securityParent != null)
                    permissions = objectPermissions.Parent.GetPermissions(securityParent)
                        .RolePermissions[Entity as SecurityObjectModel.IRole];
            }

            return permissions != null;
        }

        protected override SecurityObjectModel.IEntityPermissions CreateOwnPermissions() {
            // Adds a new entry for the role to this object's permissions and returns it.
            return objectPermissions.RolePermissions.Add(Entity as SecurityObjectModel.IRole);
        }
    }
}
