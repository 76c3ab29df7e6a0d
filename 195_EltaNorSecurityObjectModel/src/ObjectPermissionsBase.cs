/*
 * Keeps an in-memory view of the permissions granted on one repository object, grouped per role
 * and per user or group, and writes changes back to the stored grant records. The non-generic base
 * holds the two lists and the Refresh and Update entry points, which call the abstract
 * RefreshInternal, Load and Store. The generic class implements these over typed grant records
 * supplied by each kind of object. Adding a grant creates a record through CreateCombination, and
 * removing one marks the matching record deleted. Store then updates all live and trashed records
 * inside one transaction and rolls back on any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace EltaNor.SecurityObjectModel
{
    /// <summary>
    /// The permissions granted on one object, per role and per user or group. Grants added or
    /// removed here are stored by Update, in one transaction over the object's PreclaimList.
    /// </summary>
    internal abstract class ObjectPermissions : IObjectPermissions
    {
        /// <summary>
        /// The subsystem these permissions belong to. It supplies the available permissions, the
        /// repository roles, and the message stack that receives store failures.
        /// </summary>
        private readonly ISecuritySubSystem security;
        protected readonly RoleObjectPermissions rolePermissions;
        protected readonly UserObjectPermissions userPermissions;

        protected ObjectPermissions(ISecuritySubSystem _security)
        {
            security = _security;
            // Both lists get this object as their owner, so the entries their Add methods create
            // receive it too.
            rolePermissions = new RoleObjectPermissions(this);
            userPermissions = new UserObjectPermissions(this);
        }

        public event EventHandler<EventArgs> Refreshed;

        public event EventHandler<EventArgs> Updated;

        public ISecuritySubSystem Parent
        {
            get { return security; }
        }

        public abstract IRepositoryObject SecurityRoot { get; }

        public abstract SecurityObject Type { get; }

        public IPermissions AvailablePermissions
        {
            get { return security.GetAvailablePermissions(Type); }
        }

        public abstract IRoles AvailableRoles { get; }

        public IRoleObjectPermissions RolePermissions
        {
            get { return rolePermissions; }
        }

        public IUserObjectPermissions UserPermissions
        {
            get { return userPermissions; }
        }

        public abstract IPermissions GetEffectivePermissions(ISecurityEntity entity);

        public bool Refresh()
        {
            // The stored records are reloaded first, then both lists are rebuilt from them, and
            // only then is Refreshed raised. The method returns true whenever it runs to the end.
            RefreshInternal();
            Load();
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
            return true;
        }

        public bool Update()
        {
            // Updated is raised only when Store succeeded; a failed store returns false without
            // raising the event.
            if (!Store())
                return false;
            if (Updated != null)
                Updated(this, EventArgs.Empty);
            return true;
        }

        protected abstract void RefreshInternal();

        /// <summary>
        /// Fills the role and user lists from the grants stored on the object.
        /// </summary>
        protected abstract void Load();

        protected abstract bool Store();

        internal abstract IPermission AddPermission(EntityPermissions entityPermissions, IPermission permission);

        internal abstract bool RemovePermission(EntityPermissions entityPermissions);

        internal abstract bool RemovePermission(EntityPermissions entityPermissions, IPermission permission);
    }

    /// <summary>
    /// The object permissions over one kind of repository object (TObject) whose role grants are
    /// TRolePermission and whose user and group grants are TUserPermission records.
    /// </summary>
    internal abstract class ObjectPermissions<TObject, TRolePermission, TUserPermission> : ObjectPermissions
        where TObject : DataObjectBase
        where TRolePermission : DataObjectBase
        where TUserPermission : DataObjectBase
    {
        protected TObject parent;

        protected ObjectPermissions(ISecuritySubSystem security, TObject _parent)
            : base(security)
        {
            parent = _parent;
            // Load runs during construction, so the overrides it reaches (RolePerms,
            // UserPermissionsData, GetEntity, GetPermission) execute before the derived class's
            // constructor body. They must not depend on state that body sets.
            Load();
        }

        public override IRepositoryObject SecurityRoot
        {
            get { return parent as IRepositoryObject; }
        }

        /// <summary>
        /// The roles of the report catalog for reporting objects, else the project's or the repository's.
        /// </summary>
        public override IRoles AvailableRoles
        {
            get
            {
                // A catalog takes precedence: reporting objects get the catalog's reporting roles.
                // Otherwise a Project parent gives its project roles, and any other parent falls
                // back to the repository roles.
                if (Catalog != null)
                    return Catalog.ReportingRoles as IRoles;
                Project project = parent as Project;
                return project != null ? project.ProjectRoles as IRoles : Parent.RepositoryRoles;
            }
        }

        public override IPermissions GetEffectivePermissions(ISecurityEntity entity)
        {
            Permissions effective;
            // Roles are recognised by type first. Any other entity is treated as a group when its
            // Type is Group and as a user otherwise, so an entity whose Type is Unknown takes the
            // user path.
            if (entity is IRole)
                effective = GetEffective((IRole)entity);
            else if (entity.Type == SecurityEntityType.Group)
                effective = GetEffective((IGroup)entity);
            else
                effective = GetEffective((IUser)entity);
            PermissionsInt result = new PermissionsInt();
            // A null effective set yields an empty result, never null. Only the values that are
            // IPermission are copied.
            if (effective != null)
                result.AddRange(effective.Values<Permission>().OfType<IPermission>());
            return result;
        }

        #region What each kind of object gives

        /// <summary>
        /// Null by default, meaning this kind of object has no role grants; RolePerms and
        /// RefreshInternal then skip the role side.
        /// </summary>
        protected virtual DataCollectionBase RolePermissionsData
        {
            get { return null; }
        }

        protected virtual DataCollectionBase RolePermissionsTrash
        {
            get { return null; }
        }

        /// <summary>
        /// Unlike the role side, every kind of object must supply its user grant records. UserPerms
        /// and RefreshInternal read them without a null check.
        /// </summary>
        protected abstract DataCollectionBase UserPermissionsData { get; }

        protected abstract DataCollectionBase UserPermissionsTrash { get; }

        /// <summary>
        /// The role grants; by default those of RolePermissionsData.
        /// </summary>
        protected virtual IEnumerable<TRolePermission> RolePerms
        {
            get { return RolePermissionsData == null ? Enumerable.Empty<TRolePermission>() : RolePermissionsData.Values<TRolePermission>(); }
        }

        /// <summary>
        /// The removed role grants not stored yet; by default those of RolePermissionsTrash.
        /// </summary>
        protected virtual IEnumerable<TRolePermission> RolePermsTrash
        {
            get { return RolePermissionsTrash == null ? Enumerable.Empty<TRolePermission>() : RolePermissionsTrash.Values<TRolePermission>(); }
        }

        private IEnumerable<TUserPermission> UserPerms
        {
            get { return UserPermissionsData.Values<TUserPermission>(); }
        }

        private IEnumerable<TUserPermission> UserPermsTrash
        {
            get { return UserPermissionsTrash == null ? Enumerable.Empty<TUserPermission>() : UserPermissionsTrash.Values<TUserPermission>(); }
        }

        /// <summary>
        /// The report catalog the object belongs to; null outside the reporting objects.
        /// </summary>
        protected virtual AlnoLix.Tree.Reporting Catalog
        {
            get { return null; }
        }

        protected abstract string[] PreclaimList { get; }

        internal abstract IRole GetEntity(TRolePermission combination);

        internal abstract IUser GetEntity(TUserPermission combination);

        internal abstract IPermission GetPermission(TRolePermission combination);

        internal abstract IPermission GetPermission(TUserPermission combination);

        protected abstract void CreateCombination<TEntity>(TEntity entity, Permission permission) where TEntity : ISecurityEntity;

        protected abstract Permissions GetEffective(IRole role);

        protected abstract Permissions GetEffective(IGroup group);

        protected abstract Permissions GetEffective(IUser user);

        protected override void RefreshInternal()
        {
            if (RolePermissionsData != null)
                RolePermissionsData.Refresh(true);
            UserPermissionsData.Refresh(true);
        }

        #endregion

        protected override void Load()
        {
            // Both lists are emptied first, so after Load they mirror only the records currently
            // stored.
            rolePermissions.Clear();
            userPermissions.Clear();
            foreach (TRolePermission combination in RolePerms)
            {
                IRole role = GetEntity(combination);
                // Records whose role cannot be resolved are skipped. Add returns the existing
                // entry for a repeated role, so several records collect into one entry; for
                // example, two records granting Read and Write to role R give one entry for R
                // holding both.
                if (role != null)
                    ((EntityPermissions)rolePermissions.Add(role)).AddInternal(GetPermission(combination));
            }
            foreach (TUserPermission combination in UserPerms)
            {
                IUser user = GetEntity(combination);
                // The same merging applies here: records that resolve to the same user or group ID
                // end up in one entry.
                if (user != null)
                    ((EntityPermissions)userPermissions.Add(user)).AddInternal(GetPermission(combination));
            }
        }

        protected override bool Store()
        {
            Root root = parent.Root();
            try
            {
                // The transaction is opened with the object's PreclaimList before any record is
                // written.
                root.BeginTransaction(PreclaimList);
                // Trashed records are written first, then live role and user records. ToList fixes
                // the sequence before the loop, so the loop walks a set list even if an update
                // changes the source collections.
                foreach (DataObjectBase combination in RolePermsTrash.Cast<DataObjectBase>().Concat(UserPermsTrash)
                    .Concat(RolePerms).Concat(UserPerms).ToList())
                {
                    combination.Update(true);
                }
                root.CommitTransaction();
                return true;
            }
            catch (Exception e)
            {
                // An exception from any record update or from the commit rolls the whole
                // transaction back and is pushed onto the subsystem's message stack. The method
                // then returns false, so no partial set of changes is committed.
                root.RollbackTransaction();
                Parent.MessageStack.Add(e);
                return false;
            }
        }

        internal override IPermission AddPermission(EntityPermissions entityPermissions, IPermission permission)
        {
            // The permission is passed on as the concrete Permission type, and the same instance
            // is returned.
            CreateCombination(entityPermissions.Entity, permission as Permission);
            return permission;
        }

        internal override bool RemovePermission(EntityPermissions entityPermissions)
        {
            // ToList snapshots the entity's permissions before removing them. The first removal
            // that fails stops the loop with false and leaves the entry in its list, while grants
            // removed before it stay marked deleted.
            foreach (IPermission permission in entityPermissions.Permissions.ToList())
            {
                if (!RemovePermission(entityPermissions, permission))
                    return false;
            }
            // The entry is emptied and dropped from its list, chosen by its concrete type, only
            // after every grant has been marked deleted.
            entityPermissions.Clear();
            if (entityPermissions is RolePermissions)
                rolePermissions.Remove((RolePermissions)entityPermissions);
            else
                userPermissions.Remove((UserPermissions)entityPermissions);
            return true;
        }

        /// <summary>
        /// Marks the grant of the permission to the entity deleted; Update stores it.
        /// </summary>
        internal override bool RemovePermission(EntityPermissions entityPermissions, IPermission permission)
        {
            Guid entity = entityPermissions.Entity.ID;
            // Searches the role or the user records, by the entry's type, for one whose grantee ID
            // and permission ID both match. For example, removing permission P from role R finds
            // the first role record with entity ID R and permission ID P.
            DataObjectBase combination = entityPermissions is RolePermissions
                ? RolePerms.FirstOrDefault(c => IsGrant(GetEntity(c), GetPermission(c), entity, permission.ID))
                : UserPerms.FirstOrDefault(c => IsGrant(GetEntity(c), GetPermission(c), entity, permission.ID));
            // No matching record gives false; otherwise the result of Delete decides.
            return combination != null && combination.Delete(true);
        }

        private static bool IsGrant(ISecurityEntity grantee, IPermission granted, Guid entity, Guid permission)
        {
            // Records whose entity or permission cannot be resolved never match.
            return grantee != null && granted != null && grantee.ID == entity && granted.ID == permission;
        }
    }

    /// <summary>
    /// The permissions of each role on one object.
    /// </summary>
    internal class RoleObjectPermissions : List<RolePermissions>, IRoleObjectPermissions
    {
        private readonly ObjectPermissions owner;

        public RoleObjectPermissions(ObjectPermissions _owner)
        {
            owner = _owner;
        }

        public IRolePermissions this[IRole role]
        {
            // Entries are matched by entity ID, so a different IRole object with the same ID finds
            // the same entry. Find returns null when nothing matches.
            get { return Find(permissions => permissions.Entity.ID == role.ID); }
        }

        /// <summary>
        /// The role's entry, made empty when the role has none yet.
        /// </summary>
        public IRolePermissions Add(IRole role)
        {
            // Looking up first keeps at most one entry per role ID, which Load relies on to merge
            // several records for one role.
            IRolePermissions existing = this[role];
            if (existing != null)
                return existing;
            RolePermissions added = new RolePermissions(owner, role);
            Add(added);
            return added;
        }

        IEnumerator<IRolePermissions> IEnumerable<IRolePermissions>.GetEnumerator()
        {
            // Each entry is cast to the interface, so the list can be enumerated as
            // IRolePermissions.
            return this.Cast<IRolePermissions>().GetEnumerator();
        }
    }

    /// <summary>
    /// The permissions of each user or group on one object.
    /// </summary>
    internal class UserObjectPermissions : List<UserPermissions>, IUserObjectPermissions
    {
        private readonly ObjectPermissions owner;

        public UserObjectPermissions(ObjectPermissions _owner)
        {
            owner = _owner;
        }

        public IUserPermissions this[IUser user]
        {
            // Entries are matched by entity ID, and null is returned when nothing matches.
            get { return Find(permissions => permissions.Entity.ID == user.ID); }
        }

        /// <summary>
        /// The user's entry, made empty when the user has none yet.
        /// </summary>
        public IUserPermissions Add(IUser user)
        {
            // Looking up first keeps at most one entry per user or group ID.
            IUserPermissions existing = this[user];
            if (existing != null)
                return existing;
            UserPermissions added = new UserPermissions(owner, user);
            Add(added);
            return added;
        }

        IEnumerator<IUserPermissions> IEnumerable<IUserPermissions>.GetEnumerator()
        {
            return this.Cast<IUserPermissions>().GetEnumerator();
        }
    }
}
