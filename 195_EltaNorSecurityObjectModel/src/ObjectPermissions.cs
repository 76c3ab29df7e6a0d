using System;
using System.Collections.Generic;
using AlnoLix.ObjectModel;

namespace EltaNor.SecurityObjectModel
{
    /// <summary>
    /// Permissions granted to one role or user on the object described by Parent.
    /// </summary>
    public interface IEntityPermissions
    {
        #region Properties (2) 

        IObjectPermissions Parent { get; }

        IPermissions Permissions { get; }

        #endregion Properties 

        #region Methods (3) 

        // Public Methods (3) 

        bool Delete();

        /// <summary>
        /// Returns false when the permission could not be added.
        /// </summary>
        bool Add(IPermission permission);

        bool Delete(IPermission permission);

        #endregion Methods 
    }

    /// <summary>
    /// Permission settings for one secured repository object, split into role and user grants.
    /// </summary>
    public interface IObjectPermissions
    {
        #region Properties (8) 

        ISecuritySubSystem Parent { get; }

        /// <summary>
        /// The repository object whose permissions these are.
        /// </summary>
        IRepositoryObject SecurityRoot { get; }

        SecurityObject Type { get; }

        /// <summary>
        /// Permissions that can be granted on this kind of object, as distinct from those actually
        /// granted.
        /// </summary>
        IPermissions AvailablePermissions { get; }

        IRoles AvailableRoles { get; }

        IRoleObjectPermissions RolePermissions { get; }

        IUserObjectPermissions UserPermissions { get; }

        /// <summary>
        /// Resolves what the entity finally holds on this object, beyond its direct grants.
        /// </summary>
        IPermissions GetEffectivePermissions(ISecurityEntity entity);
        #endregion Properties 

        #region Methods (2) 

        // Public Methods (2) 

        bool Refresh();

        /// <summary>
        /// Writes pending changes; Updated is raised for listeners.
        /// </summary>
        bool Update();

        #endregion Methods 

        #region Events (2) 

        // Events (2) 

        event EventHandler<EventArgs> Refreshed;

        event EventHandler<EventArgs> Updated;

        #endregion Events 
    }

    public interface IPermission
    {
        #region Properties (5) 

        Guid ID { get; }

        PermissionType Type { get; }

        string Name { get; }

        string LocalizedName { get; }

        string Description { get; }

        #endregion Properties 
    }

    public interface IPermissions : IEnumerable<IPermission>
    {
        #region Properties (4) 

        int Count { get; }

        IPermission this[int index] { get; }

        IPermission this[Guid id] { get; }

        /// <summary>
        /// Same permissions as the enumerator, in sorted order.
        /// </summary>
        IEnumerable<IPermission> Sorted { get; }

        #endregion Properties 

        #region Methods (1) 

        // Public Methods (1) 

        bool Refresh();

        #endregion Methods 

        #region Events (1) 

        // Events (1) 

        event EventHandler<EventArgs> Refreshed;

        #endregion Events 
    }

    public interface IRole : AlnoLix.ObjectModel.ISecurityEntity
    {
        RoleType RoleType { get; }
    }

    public interface IRoleObjectPermissions : IEnumerable<IRolePermissions>
    {
        #region Properties (2) 

        int Count { get; }

        /// <summary>
        /// Grants held by one role on this object.
        /// </summary>
        IRolePermissions this[IRole role] { get; }

        #endregion Properties 

        #region Methods (1) 

        // Public Methods (1) 

        IRolePermissions Add(IRole role);

        #endregion Methods 
    }

    public interface IRolePermissions : IEntityPermissions
    {
        IRole Role { get; }
    }

    public interface IRoles : IEnumerable<IRole>
    {
        #region Properties (3) 

        int Count { get; }

        IRole this[int index] { get; }

        IRole this[Guid id] { get; }

        #endregion Properties 

        #region Methods (1) 

        // Public Methods (1) 

        bool Refresh();

        #endregion Methods 

        #region Events (1) 

        // Events (1) 

        event EventHandler<EventArgs> Refreshed;

        #endregion Events 
    }

    /// <summary>
    /// Entry point for security: current user, users, groups, roles and per-object permissions.
    /// Disposable, so callers should dispose it when done.
    /// </summary>
    public interface ISecuritySubSystem : ISubSystem, IDisposable
    {
        #region Properties (4) 

        IUser CurrentUser { get; }

        IGroups Groups { get; }

        IUsers Users { get; }

        IRoles RepositoryRoles { get; }

        #endregion Properties 

        #region Methods (15) 

        // Public Methods (15) 

        IRoles GetProjectRoles(AlnoLix.ObjectModel.IProject project);

#if ELTANOR_OBJECTMODEL
        IRoles GetCatalogRoles(ObjectModel.IReportCatalog catalog);
#endif

        /// <summary>
        /// Permissions that apply to a kind of object, independent of any one instance.
        /// </summary>
        IPermissions GetAvailablePermissions(SecurityObject type);

        /// <summary>
        /// Overloads exist per object kind so callers can pass typed objects from either object
        /// model.
        /// </summary>
        IObjectPermissions GetPermissions(AlnoLix.ObjectModel.IRepositoryObject repoObject);

        IObjectPermissions GetPermissions(AlnoLix.ObjectModel.IProject project);

#if ELTANOR_OBJECTMODEL
        IObjectPermissions GetPermissions(ObjectModel.IReportCatalog catalog);

        IObjectPermissions GetPermissions(ObjectModel.bridaLor.IFolder folder);

        IObjectPermissions GetPermissions(ObjectModel.IFolder folder);

        IObjectPermissions GetPermissions(ObjectModel.bridaLor.IReportBase report);

        IObjectPermissions GetPermissions(ObjectModel.IReport report);

        IObjectPermissions GetPermissions(ObjectModel.bridaLor.IBookFolder folder);

        IObjectPermissions GetPermissions(ObjectModel.bridaLor.IBook book);
#endif

        /// <summary>
        /// Finds the repository object from which this role's permissions on repoObject are taken.
        /// </summary>
        IRepositoryObject GetSecurityParent(IRepositoryObject repoObject, IRole role);

        IRepositoryObject GetSecurityParent(IRepositoryObject repoObject, IUser user);

        /// <summary>
        /// Returns whether authorizations were updated.
        /// </summary>
        bool UpdateAuthorizations();

        #endregion Methods 
    }

    public interface IUserObjectPermissions : IEnumerable<IUserPermissions>
    {
        #region Properties (2) 

        int Count { get; }

        /// <summary>
        /// Grants held by one user on this object.
        /// </summary>
        IUserPermissions this[IUser user] { get; }

        #endregion Properties 

        #region Methods (1) 

        // Public Methods (1) 

        IUserPermissions Add(IUser user);

        #endregion Methods 
    }

    public interface IUserPermissions : IEntityPermissions
    {
        IUser User { get; }
    }

    /// <summary>
    /// Numeric values may be stored or exchanged; keep existing values unchanged when adding
    /// members.
    /// </summary>
    public enum PermissionType
    {
        Unknown = 0,
        NoPermission = 1,
        // The permission kind the permission dialogs (186) leave out.
        Key = 2,
    }

    /// <summary>
    /// Scope a role applies to: the whole repository, one project, or reporting catalogs.
    /// </summary>
    public enum RoleType
    {
        Repository = 0,
        Project = 1,
        Reporting = 2
    }

    /// <summary>
    /// Kind of object a permission set is attached to; used to select available permissions.
    /// </summary>
    public enum SecurityObject
    {
        Repository = 0,
        Project = 1,
        Catalog = 2,
        Folder = 3,
        Report = 4,
        BookFolder = 5,
        Book = 6,
        // The names the client forms (186) use.
        None = -1,
        Root = Repository,
        ReportCatalog = Catalog,
        Reporting = Catalog,
        ReportingFolder = Folder,
        ReportingReport = Report,
    }
}
