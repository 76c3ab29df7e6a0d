/*
 * Holds one security entity's permissions under an ObjectPermissions owner. Add and Delete ask the
 * owner first and change the local list only when it agrees. AddInternal and Clear change the
 * local list alone, without calling the owner.
 */
using AlnoLix.ObjectModel;
using System.Collections.Generic;

namespace EltaNor.SecurityObjectModel
{
    internal abstract class EntityPermissions : IEntityPermissions
    {
        protected ObjectPermissions parent;
        protected ISecurityEntity entity;
        protected PermissionsInt permissions;

        protected EntityPermissions(ObjectPermissions _parent, ISecurityEntity _entity)
        {
            parent = _parent;
            entity = _entity;
            permissions = new PermissionsInt();
        }

        public IObjectPermissions Parent { get { return parent; } }

        public IPermissions Permissions { get { return permissions; } }

        /// <summary>
        /// A permission whose ID is already listed returns false without calling the owner. The
        /// owner's returned instance, not the argument, is what gets stored, and a null return adds
        /// nothing.
        /// </summary>
        public bool Add(IPermission permission)
        {
            if (permissions[permission.ID] != null)
                return false;
            permission = parent.AddPermission(this, permission);
            if (permission != null)
            {
                permissions.Add(permission);
                return true;
            }
            return false;
        }

        public bool Delete()
        {
            return parent.RemovePermission(this);
        }

        /// <summary>
        /// An ID not in the local list returns false at once. If the owner refuses the removal, the
        /// local list is left as it was.
        /// </summary>
        public bool Delete(IPermission permission)
        {
            if (permissions[permission.ID] == null)
                return false;
            if (!parent.RemovePermission(this, permission))
                return false;
            permissions.Remove(permission);
            return true;
        }

        public void AddInternal(IPermission permission)
        {
            permissions.Add(permission);
        }

        public ISecurityEntity Entity
        {
            get { return entity; }
        }

        public void Clear()
        {
            permissions.Clear();
        }
    }
}
