using AlnoLix.Tree;
using AlnoLix.ObjectModel;
using System;
using System.Collections.Generic;
using EltaNor.Common;

namespace EltaNor.SecurityObjectModel
{
    /// <summary>
    /// Security subsystem for one connection. It lists users, groups and roles, builds permission
    /// views per object and finds which ancestor grants them.
    /// </summary>
    internal class SecuritySubSystem : ISecuritySubSystem
    {
        public static IComparer<IPermission> PermissionComparer
        {
            get
            {
                // Created on first use and shared by every sorted permission list.
                if (permissionComparer == null)
                    permissionComparer = new PermissionComparer();
                return SecuritySubSystem.permissionComparer;
            }
        }

        #region Fields

        /// <summary>
        /// Fixed identifier shared by every instance. Equals and GetHashCode depend on it.
        /// </summary>
        private static readonly Guid id = new Guid("D91C1B18-F478-4511-A92F-0D4903827C7C");
        private static IComparer<IPermission> permissionComparer;

        private ICOSConnection connection;
        private IObjectModelRoot rootOM;
        private Users users;
        private Groups groups;
        private Dictionary<SecurityObject, PermissionsEx> permissions;

        #endregion

        public SecuritySubSystem(ICOSConnection _connection)
        {
            connection = _connection;
            // The object model root sits two parent levels above the connection.
            rootOM = connection.Parent.Parent;

            permissions = new Dictionary<SecurityObject, PermissionsEx>();
            ClassFactoryManager factory = Root.Factory;
            // Factories are installed only when none is set, so a factory already on the root is
            // never replaced.
            if (!factory.IsClassFactorySecuritySet())
                factory.SetClassFactorySecurity(new ClassFactorySecurityEx(this));
            if (!factory.IsClassFactoryProjectSet())
                factory.SetClassFactoryProject(new ClassFactoryProjectEx3(this));
        }

        #region ISubSystem Members

        public Guid ID { get { return id; } }

        public SubSystemType Type { get { return SubSystemType.Security; } }

        public string Name { get { return "SecuritySubSystem"; } }

        public string Description
        {
            get { return AlnoLix.SecurityObjectModel.Resources.Strings.SecuritySubSystem_Description; }
        }

        public IProject Parent
        {
            get { return null; }
        }

        public IObjectModelRoot ObjectModelRoot { get { return rootOM; } }

        public IApplicationInfo ApplicationInfo { get { return rootOM.ApplicationInfo; } }

        public IApplicationLog ApplicationLog { get { return rootOM.ApplicationLog; } }

        public IMessageStack MessageStack { get { return rootOM.MessageStack; } }

        public IContextObjects ContextObjects { get { return null; } }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region ISecuritySubSystem Members

        public IUser CurrentUser
        {
            get { return Root.User() as IUser; }
        }

        public IGroups Groups
        {
            // Built on first access from the root authorization objects, then reused.
            get { return groups == null ? groups = new Groups(Root.AuthorizationObjects) : groups; }
        }

        public IUsers Users
        {
            get { return users == null ? users = new Users(Root.AuthorizationObjects) : users; }
        }

        public IRoles RepositoryRoles
        {
            get { return Root.RepositoryRoles as IRoles; }
        }

        public IRoles GetProjectRoles(IProject project)
        {
            // Expects the concrete Project type; any other implementation makes the member access
            // throw.
            return (project as Project).ProjectRoles as IRoles;
        }

#if ELTANOR_OBJECTMODEL
        public IRoles GetCatalogRoles(EltaNor.ObjectModel.IReportCatalog catalog)
        {
            return (catalog as AlnoLix.Tree.Reporting).ReportingRoles as IRoles;
        }
#endif

        /// <summary>
        /// A failure is pushed onto the message stack and reported as false instead of being
        /// thrown.
        /// </summary>
        public bool UpdateAuthorizations()
        {
            try
            {
                Root.SsoManagement.TransferAuthenticationObjectsToAuthorization();
                return true;
            }
            catch (Exception e)
            {
                MessageStack.Add(e);
            }
            return false;
        }

        public IPermissions GetAvailablePermissions(SecurityObject type)
        {
            PermissionsEx permissions2;
            // One view per object type is cached. It filters the root permissions on every read,
            // so the cached view follows that list.
            if (permissions.ContainsKey(type))
                permissions2 = permissions[type];
            else
            {
                permissions2 = new PermissionsEx(Root.Permissions, type);
                permissions.Add(type, permissions2);
            }
            return permissions2;
        }

        /// <summary>
        /// Walks up from the object until a level holds permissions for the role. For a report in a
        /// folder in a catalog, with the role granted only on the catalog, the catalog is returned.
        /// </summary>
        public IRepositoryObject GetSecurityParent(IRepositoryObject repoObject, IRole role)
        {
            IRepositoryObject current = repoObject;
            for (; current != null; current = GetParent(current))
            {
                // A fresh permissions view is built at each level of the walk.
                var repoRolePermissions = GetPermissions(current).RolePermissions;
                if (repoRolePermissions[role] != null)
                    break;
            }
            // Null covers both a grant on the object itself and no grant anywhere in the chain.
            if (current != repoObject)
                return current;
            else
                return null;
        }

        /// <summary>
        /// Same walk as the role overload, checking user permissions instead.
        /// </summary>
        public IRepositoryObject GetSecurityParent(IRepositoryObject repoObject, IUser user)
        {
            IRepositoryObject current = repoObject;
            for (; current != null; current = GetParent(current))
            {
                var repoUsePermissions = GetPermissions(current).UserPermissions;
                if (repoUsePermissions[user] != null)
                    break;
            }
            if (current != repoObject)
                return current;
            else
                return null;
        }

        public IObjectPermissions GetPermissions(IRepositoryObject repoObject)
        {
            // The first matching interface wins, so the onVision types are tested before the plain
            // ones. An unrecognised type gives null.
            if (repoObject is IProject)
                return GetPermissions(repoObject as IProject);
#if ELTANOR_OBJECTMODEL
            if (repoObject is EltaNor.ObjectModel.IReportCatalog)
                return GetPermissions(repoObject as EltaNor.ObjectModel.IReportCatalog);
            if (repoObject is EltaNor.ObjectModel.bridaLor.IFolder)
                return GetPermissions(repoObject as EltaNor.ObjectModel.bridaLor.IFolder);
            if (repoObject is EltaNor.ObjectModel.IFolder)
                return GetPermissions(repoObject as EltaNor.ObjectModel.IFolder);
            if (repoObject is EltaNor.ObjectModel.bridaLor.IReportBase)
                return GetPermissions(repoObject as EltaNor.ObjectModel.bridaLor.IReportBase);
            if (repoObject is EltaNor.ObjectModel.IReport)
                return GetPermissions(repoObject as EltaNor.ObjectModel.IReport);
            if (repoObject is EltaNor.ObjectModel.bridaLor.IBookFolder)
                return GetPermissions(repoObject as EltaNor.ObjectModel.bridaLor.IBookFolder);
            if (repoObject is EltaNor.ObjectModel.bridaLor.IBook)
                return GetPermissions(repoObject as EltaNor.ObjectModel.bridaLor.IBook);
#endif
            return null;
        }

        /// <summary>
        /// Every call builds a new permissions object; nothing is cached here.
        /// </summary>
        public IObjectPermissions GetPermissions(IProject project)
        {
            return new ProjectPermissions(this, project as Project);
        }

#if ELTANOR_OBJECTMODEL
        public IObjectPermissions GetPermissions(EltaNor.ObjectModel.IReportCatalog catalog)
        {
            return new CatalogPermissions(this, catalog as AlnoLix.Tree.Reporting);
        }

        public IObjectPermissions GetPermissions(EltaNor.ObjectModel.bridaLor.IFolder folder)
        {
            // onVision objects are reached through the service provider instead of a cast.
            return new FolderPermissions(this, folder.Service<ReportingFolder>());
        }

        public IObjectPermissions GetPermissions(EltaNor.ObjectModel.IFolder folder)
        {
            return new FolderPermissions(this, folder as ReportingFolder);
        }

        public IObjectPermissions GetPermissions(EltaNor.ObjectModel.bridaLor.IReportBase report)
        {
            return new ReportPermissions(this, report.Service<ReportingReport>());
        }

        public IObjectPermissions GetPermissions(EltaNor.ObjectModel.IReport report)
        {
            return new ReportPermissions(this, report as ReportingReport);
        }

        public IObjectPermissions GetPermissions(EltaNor.ObjectModel.bridaLor.IBookFolder folder)
        {
            return new BookFolderPermissions(this, folder as ReportingBookFolder);
        }

        public IObjectPermissions GetPermissions(EltaNor.ObjectModel.bridaLor.IBook book)
        {
            return new BookPermissions(this, book as ReportingBook);
        }
#endif

        #endregion

        /// <summary>
        /// Equality and hash use only the fixed ID, so any two instances of this type compare
        /// equal.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            return ID == (obj as ISecuritySubSystem).ID;
        }

        public override string ToString()
        {
            return Name;
        }

        #region ISecuritySubSystem Members

        public ICOSConnection Connection { get { return connection; } }

        #endregion

        #region Private Methods

        /// <summary>
        /// Resolved through the service provider on every access.
        /// </summary>
        private Root Root
        {
            get { return connection.Service<AlnoLix.Tree.Root>(); }
        }

        /// <summary>
        /// Projects and catalogs end the chain. A folder without a parent falls back to its
        /// catalog, so the walk runs report, folders, catalog, then null.
        /// </summary>
        private IRepositoryObject GetParent(IRepositoryObject repoObject)
        {
            if (repoObject is IProject)
                return null;
#if ELTANOR_OBJECTMODEL
            if (repoObject is EltaNor.ObjectModel.IReportCatalog)
                return null;
            if (repoObject is EltaNor.ObjectModel.bridaLor.IFolder)
            {
                var parent = (repoObject as EltaNor.ObjectModel.bridaLor.IFolder).Parent;
                if (parent != null)
                    return parent;
                // The catalog is turned into an IReportCatalog so that GetPermissions recognises
                // it on the next step.
                return (repoObject as EltaNor.ObjectModel.bridaLor.IFolder).Catalog.Service<EltaNor.ObjectModel.IReportCatalog>();
            }
            if (repoObject is EltaNor.ObjectModel.IFolder)
            {
                var parent = (repoObject as EltaNor.ObjectModel.IFolder).Parent;
                if (parent != null)
                    return parent;
                return (repoObject as EltaNor.ObjectModel.IFolder).ReportCatalog;
            }
            if (repoObject is EltaNor.ObjectModel.bridaLor.IReportBase)
                return (repoObject as EltaNor.ObjectModel.bridaLor.IReportBase).Parent;
            if (repoObject is EltaNor.ObjectModel.IReport)
                return (repoObject as EltaNor.ObjectModel.IReport).Parent;
            if (repoObject is EltaNor.ObjectModel.bridaLor.IBookFolder)
            {
                var parent = (repoObject as EltaNor.ObjectModel.bridaLor.IBookFolder).Parent;
                if (parent != null)
                    return parent;
                return (repoObject as EltaNor.ObjectModel.bridaLor.IBookFolder).Catalog.Service<EltaNor.ObjectModel.IReportCatalog>();
            }
            if (repoObject is EltaNor.ObjectModel.bridaLor.IBook)
                return (repoObject as EltaNor.ObjectModel.bridaLor.IBook).Parent;
#endif
            return null;
        }

        #endregion
    }
}
