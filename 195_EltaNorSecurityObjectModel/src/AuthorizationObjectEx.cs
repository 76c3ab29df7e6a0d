using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace EltaNor.SecurityObjectModel
{
    /// <summary>
    /// A user or group of the repository's security store, as ClassFactorySecurityEx creates it.
    /// </summary>
    internal class AuthorizationObjectEx : AuthorizationObject, IUser, IGroup
    {
        private SecuritySubSystem subSystem;

        public AuthorizationObjectEx(SecuritySubSystem _subSystem, DataCollectionBase parent, bool readOnly)
            : base(parent, readOnly)
        {
            subSystem = _subSystem;
        }

        public SecurityEntityType Type
        {
            get
            {
                switch (AuthorizationObjectGroup)
                {
                    case AuthorizationObjectGroupEnum.User:
                        return SecurityEntityType.User;
                    case AuthorizationObjectGroupEnum.Group:
                        return SecurityEntityType.Group;
                    default:
                        return SecurityEntityType.Unknown;
                }
            }
        }

        /// <summary>
        /// The provider of the object's authorization type; null when the connection has none of that type.
        /// </summary>
        public ISsoProvider SsoType
        {
            get { return subSystem.Connection.SsoProviders[AuthorizationObjectType.SsoType]; }
        }

        public IGroups Groups
        {
            get { return new Groups(GetEffectiveAuthorizationGroups()); }
        }

        public IRoles GetRoles(IProject project)
        {
            return ProjectRoleAuthorizationObjects(project as Project) as IRoles;
        }

        /// <summary>
        /// The object's own roles in the project and those of the groups it belongs to, each once.
        /// </summary>
        public IEnumerable<IRole> GetEffectiveRoles(IProject project)
        {
            IEnumerable<IRole> roles = GetRoles(project);
            foreach (AuthorizationObjectEx group in GetEffectiveAuthorizationGroups())
                roles = roles.Concat(group.GetRoles(project));
            return roles.Distinct().ToList();
        }

#if ELTANOR_OBJECTMODEL
        public IRoles GetRoles(EltaNor.ObjectModel.IReportCatalog catalog)
        {
            return ReportingRoleAuthorizationObjects(catalog as AlnoLix.Tree.Reporting) as IRoles;
        }

        public IEnumerable<IRole> GetEffectiveRoles(EltaNor.ObjectModel.IReportCatalog catalog)
        {
            IEnumerable<IRole> roles = GetRoles(catalog);
            foreach (AuthorizationObjectEx group in GetEffectiveAuthorizationGroups())
                roles = roles.Concat(group.GetRoles(catalog));
            return roles.Distinct().ToList();
        }
#endif

        public T Service<T>() where T : class
        {
            return this.StandardServices<T>(typeof(AuthorizationObject));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
