/*
 * Security-side factory that makes authorization objects, repository roles, repository role lists
 * and permissions be created as their Ex subclasses.
 */
using AlnoLix.Tree;

namespace EltaNor.SecurityObjectModel
{
    internal class ClassFactorySecurityEx : ClassFactorySecurity
    {
        /// <summary>
        /// Kept only for authorization objects, the one product here built with the subsystem.
        /// </summary>
        private SecuritySubSystem subSystem;

        public ClassFactorySecurityEx(SecuritySubSystem parent) : base()
        {
            this.subSystem = parent;
        }

        protected override AuthorizationObject CreateAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
        {
            return new AuthorizationObjectEx(subSystem, Parent, ReadOnly);
        }

        protected override RepositoryRoles CreateRepositoryRoles(DataObjectBase Parent, bool ReadOnly)
        {
            return new RepositoryRolesEx(Parent, ReadOnly);
        }

        protected override RepositoryRole CreateRepositoryRole(DataCollectionBase Parent, bool ReadOnly)
        {
            return new RepositoryRoleEx(Parent, ReadOnly);
        }

        protected override Permission CreatePermission(DataCollectionBase Parent, bool ReadOnly)
        {
            return new PermissionEx(Parent, ReadOnly);
        }
    }
}
