/*
 * Builds the security objects of the tree. For each kind of entity there are up to four creators:
 * one item attached to a collection of its own type, the collection attached to an owning object,
 * one history entry attached to a parent object, and a history collection built with no arguments.
 * Each creator is protected internal and virtual, so code in this assembly asks through one method
 * name while a subclass can hand back derived types. The base methods only construct and return;
 * they set no status, identity or root on what they build.
 */
using System.Data.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Holds no fields, so what it returns depends only on the arguments and on which creators a
    /// subclass overrides.
    /// </summary>
    public class ClassFactorySecurity
    {
        /// <summary>
        /// Not public: outside this assembly an instance can only come into being as a subclass.
        /// </summary>
        protected internal ClassFactorySecurity() {}
        /// <summary>
        /// The parent must be a collection of AleaRegisterredRolePermission itself, so the compiler
        /// rejects an item built under a collection of another kind; ReadOnly is passed through
        /// untouched.
        /// </summary>
        protected internal virtual AleaRegisterredRolePermission CreateAleaRegisterredRolePermission(DataCollectionBase<AleaRegisterredRolePermission> Parent, bool ReadOnly)
        {
            AleaRegisterredRolePermission item = new AleaRegisterredRolePermission(Parent, ReadOnly);
            return item;
        }

        /// <summary>
        /// Neither Parent nor ReadOnly is checked here: a null owner reaches the collection's
        /// constructor unchanged, and what follows then is up to that type.
        /// </summary>
        protected internal virtual AleaRegisterredRolePermissions CreateAleaRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            AleaRegisterredRolePermissions items = new AleaRegisterredRolePermissions(Parent, ReadOnly);
            return items;
        }

        /// <summary>
        /// Unlike items and collections, a history entry receives no read-only flag, only its
        /// parent object.
        /// </summary>
        protected internal virtual AleaRegisterredRolePermissionHistory CreateAleaRegisterredRolePermissionHistory(DataObjectBase Parent)
        {
            AleaRegisterredRolePermissionHistory item = new AleaRegisterredRolePermissionHistory(Parent);
            return item;
        }

        /// <summary>
        /// Takes no arguments, so nothing here gives the collection a parent or root; whatever Root
        /// and Parent its CreateHistory later reads come from elsewhere.
        /// </summary>
        protected internal virtual AleaRegisterredRolePermissionHistories CreateAleaRegisterredRolePermissionHistories()
        {
            AleaRegisterredRolePermissionHistories items = new AleaRegisterredRolePermissionHistories();
            return items;
        }

        /// <summary>
        /// An override may return a subclass of ApplicationBookingStoreRegisterredRolePermission;
        /// every caller of this method then gets it with no change on its side.
        /// </summary>
        protected internal virtual ApplicationBookingStoreRegisterredRolePermission CreateApplicationBookingStoreRegisterredRolePermission(DataCollectionBase<ApplicationBookingStoreRegisterredRolePermission> Parent, bool ReadOnly)
        {
            ApplicationBookingStoreRegisterredRolePermission item = new ApplicationBookingStoreRegisterredRolePermission(Parent, ReadOnly);
            return item;
        }

        /// <summary>
        /// Overriding the item creator above does not change this one: the collection is still the
        /// base type unless this method is overridden as well.
        /// </summary>
        protected internal virtual ApplicationBookingStoreRegisterredRolePermissions CreateApplicationBookingStoreRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationBookingStoreRegisterredRolePermissions items = new ApplicationBookingStoreRegisterredRolePermissions(Parent, ReadOnly);
            return items;
        }

        /// <summary>
        /// Same one-argument shape as every history creator in this class; the parent is typed
        /// DataObjectBase, just as for collections.
        /// </summary>
        protected internal virtual ApplicationBookingStoreRegisterredRolePermissionHistory CreateApplicationBookingStoreRegisterredRolePermissionHistory(DataObjectBase Parent)
        {
            ApplicationBookingStoreRegisterredRolePermissionHistory item = new ApplicationBookingStoreRegisterredRolePermissionHistory(Parent);
            return item;
        }

        /// <summary>
        /// For example, a subclass that overrides only
        /// CreateApplicationBookingStoreRegisterredRolePermission still gets the base history
        /// collection from this method.
        /// </summary>
        protected internal virtual ApplicationBookingStoreRegisterredRolePermissionHistories CreateApplicationBookingStoreRegisterredRolePermissionHistories()
        {
            ApplicationBookingStoreRegisterredRolePermissionHistories items = new ApplicationBookingStoreRegisterredRolePermissionHistories();
            return items;
        }

        /// <summary>
        /// The new expression never yields null, so this base version always returns an object; an
        /// override may return null, and only the override decides that.
        /// </summary>
        protected internal virtual ApplicationPlanningRegisterredRolePermission CreateApplicationPlanningRegisterredRolePermission(DataCollectionBase<ApplicationPlanningRegisterredRolePermission> Parent, bool ReadOnly)
        {
            ApplicationPlanningRegisterredRolePermission item = new ApplicationPlanningRegisterredRolePermission(Parent, ReadOnly);
            return item;
        }

        /// <summary>
        /// The item and the collection each get their own ReadOnly value; nothing here makes them
        /// agree, so a caller can pass true for one and false for the other.
        /// </summary>
        protected internal virtual ApplicationPlanningRegisterredRolePermissions CreateApplicationPlanningRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationPlanningRegisterredRolePermissions items = new ApplicationPlanningRegisterredRolePermissions(Parent, ReadOnly);
            return items;
        }

        /// <summary>
        /// This creator reads no row and sets no field on the entry it returns.
        /// </summary>
        protected internal virtual ApplicationPlanningRegisterredRolePermissionHistory CreateApplicationPlanningRegisterredRolePermissionHistory(DataObjectBase Parent)
        {
            ApplicationPlanningRegisterredRolePermissionHistory item = new ApplicationPlanningRegisterredRolePermissionHistory(Parent);
            return item;
        }

        /// <summary>
        /// History-collection creators are the only methods in this class with no parameters at
        /// all.
        /// </summary>
        protected internal virtual ApplicationPlanningRegisterredRolePermissionHistories CreateApplicationPlanningRegisterredRolePermissionHistories()
        {
            ApplicationPlanningRegisterredRolePermissionHistories items = new ApplicationPlanningRegisterredRolePermissionHistories();
            return items;
        }

        /// <summary>
        /// No caching: each call builds a new AuthorizationObject, so two calls with the same
        /// parent give two distinct objects.
        /// </summary>
        protected internal virtual AuthorizationObject CreateAuthorizationObject(DataCollectionBase<AuthorizationObject> Parent, bool ReadOnly)
        {
            AuthorizationObject item = new AuthorizationObject(Parent, ReadOnly);
            return item;
        }

        /// <summary>
        /// Likewise a fresh AuthorizationObjects per call; keeping one collection per owner is left
        /// to the caller.
        /// </summary>
        protected internal virtual AuthorizationObjects CreateAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
        {
            AuthorizationObjects items = new AuthorizationObjects(Parent, ReadOnly);
            return items;
        }

        /// <summary>
        /// Takes the same DataObjectBase parent type as CreateAuthorizationObjects, so one owner
        /// object can be handed to both.
        /// </summary>
        protected internal virtual AuthorizationObjectHistory CreateAuthorizationObjectHistory(DataObjectBase Parent)
        {
            AuthorizationObjectHistory item = new AuthorizationObjectHistory(Parent);
            return item;
        }

        protected internal virtual AuthorizationObjectHistories CreateAuthorizationObjectHistories()
        {
            AuthorizationObjectHistories items = new AuthorizationObjectHistories();
            return items;
        }

        protected internal virtual AuthorizationObjectRepositoryRole CreateAuthorizationObjectRepositoryRole(DataCollectionBase<AuthorizationObjectRepositoryRole> Parent, bool ReadOnly)
        {
            AuthorizationObjectRepositoryRole item = new AuthorizationObjectRepositoryRole(Parent, ReadOnly);
            return item;
        }

        /// <summary>
        /// The owner is typed only as DataObjectBase, so the compiler does not restrict which kind
        /// of object owns an AuthorizationObjectRepositoryRoles.
        /// </summary>
        protected internal virtual AuthorizationObjectRepositoryRoles CreateAuthorizationObjectRepositoryRoles(DataObjectBase Parent, bool ReadOnly)
        {
            AuthorizationObjectRepositoryRoles items = new AuthorizationObjectRepositoryRoles(Parent, ReadOnly);
            return items;
        }

        protected internal virtual AuthorizationObjectRepositoryRoleHistory CreateAuthorizationObjectRepositoryRoleHistory(DataObjectBase Parent)
        {
            AuthorizationObjectRepositoryRoleHistory item = new AuthorizationObjectRepositoryRoleHistory(Parent);
            return item;
        }

        protected internal virtual AuthorizationObjectRepositoryRoleHistories CreateAuthorizationObjectRepositoryRoleHistories()
        {
            AuthorizationObjectRepositoryRoleHistories items = new AuthorizationObjectRepositoryRoleHistories();
            return items;
        }

        /// <summary>
        /// AuthorizationObjectType has only these two creators in this class: no history entry or
        /// history collection is made here for it.
        /// </summary>
        protected internal virtual AuthorizationObjectType CreateAuthorizationObjectType(DataCollectionBase<AuthorizationObjectType> Parent, bool ReadOnly)
        {
            AuthorizationObjectType item = new AuthorizationObjectType(Parent, ReadOnly);
            return item;
        }

        protected internal virtual AuthorizationObjectTypes CreateAuthorizationObjectTypes(DataObjectBase Parent, bool ReadOnly)
        {
            AuthorizationObjectTypes items = new AuthorizationObjectTypes(Parent, ReadOnly);
            return items;
        }

        /// <summary>
        /// The dashboard-catalog group keeps the same item, collection, history, histories order as
        /// the groups before it.
        /// </summary>
        protected internal virtual DashboardCatalogRegisterredRolePermission CreateDashboardCatalogRegisterredRolePermission(DataCollectionBase<DashboardCatalogRegisterredRolePermission> Parent, bool ReadOnly)
        {
            DashboardCatalogRegisterredRolePermission item = new DashboardCatalogRegisterredRolePermission(Parent, ReadOnly);
            return item;
        }

        protected internal virtual DashboardCatalogRegisterredRolePermissions CreateDashboardCatalogRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            DashboardCatalogRegisterredRolePermissions items = new DashboardCatalogRegisterredRolePermissions(Parent, ReadOnly);
            return items;
        }

        /// <summary>
        /// The return value is the only reference to the new entry; the factory keeps none.
        /// </summary>
        protected internal virtual DashboardCatalogRegisterredRolePermissionHistory CreateDashboardCatalogRegisterredRolePermissionHistory(DataObjectBase Parent)
        {
            DashboardCatalogRegisterredRolePermissionHistory item = new DashboardCatalogRegisterredRolePermissionHistory(Parent);
            return item;
        }

        /// <summary>
        /// Called with no context, so two calls return two unrelated collections.
        /// </summary>
        protected internal virtual DashboardCatalogRegisterredRolePermissionHistories CreateDashboardCatalogRegisterredRolePermissionHistories()
        {
            DashboardCatalogRegisterredRolePermissionHistories items = new DashboardCatalogRegisterredRolePermissionHistories();
            return items;
        }

        /// <summary>
        /// A subclass replacing this creator must keep the typed parameter, since the virtual
        /// declaration fixes the signature.
        /// </summary>
        protected internal virtual ModelRegisterredRolePermission CreateModelRegisterredRolePermission(DataCollectionBase<ModelRegisterredRolePermission> Parent, bool ReadOnly)
        {
            ModelRegisterredRolePermission item = new ModelRegisterredRolePermission(Parent, ReadOnly);
            return item;
        }

        protected internal virtual ModelRegisterredRolePermissions CreateModelRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ModelRegisterredRolePermissions items = new ModelRegisterredRolePermissions(Parent, ReadOnly);
            return items;
        }

        protected internal virtual ModelRegisterredRolePermissionHistory CreateModelRegisterredRolePermissionHistory(DataObjectBase Parent)
        {
            ModelRegisterredRolePermissionHistory item = new ModelRegisterredRolePermissionHistory(Parent);
            return item;
        }

        protected internal virtual ModelRegisterredRolePermissionHistories CreateModelRegisterredRolePermissionHistories()
        {
            ModelRegisterredRolePermissionHistories items = new ModelRegisterredRolePermissionHistories();
            return items;
        }

        /// <summary>
        /// As with every item creator, the ReadOnly given by the caller is the only source of that
        /// flag; the factory supplies no default.
        /// </summary>
        protected internal virtual Permission CreatePermission(DataCollectionBase<Permission> Parent, bool ReadOnly)
        {
            Permission item = new Permission(Parent, ReadOnly);
            return item;
        }

        protected internal virtual Permissions CreatePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            Permissions items = new Permissions(Parent, ReadOnly);
            return items;
        }

        /// <summary>
        /// Where a history entry's parent comes from is up to the caller; this creator only
        /// forwards it to the constructor.
        /// </summary>
        protected internal virtual PermissionHistory CreatePermissionHistory(DataObjectBase Parent)
        {
            PermissionHistory item = new PermissionHistory(Parent);
            return item;
        }

        protected internal virtual PermissionHistories CreatePermissionHistories()
        {
            PermissionHistories items = new PermissionHistories();
            return items;
        }

        /// <summary>
        /// PermissionType, like AuthorizationObjectType, has no history creators here; code needing
        /// its history cannot get one from this class.
        /// </summary>
        protected internal virtual PermissionType CreatePermissionType(DataCollectionBase<PermissionType> Parent, bool ReadOnly)
        {
            PermissionType item = new PermissionType(Parent, ReadOnly);
            return item;
        }

        protected internal virtual PermissionTypes CreatePermissionTypes(DataObjectBase Parent, bool ReadOnly)
        {
            PermissionTypes items = new PermissionTypes(Parent, ReadOnly);
            return items;
        }

        /// <summary>
        /// Project role permissions are handled exactly like the other role-permission groups, so
        /// changing one group's creators leaves the rest as they are.
        /// </summary>
        protected internal virtual ProjectRegisterredRolePermission CreateProjectRegisterredRolePermission(DataCollectionBase<ProjectRegisterredRolePermission> Parent, bool ReadOnly)
        {
            ProjectRegisterredRolePermission item = new ProjectRegisterredRolePermission(Parent, ReadOnly);
            return item;
        }

        protected internal virtual ProjectRegisterredRolePermissions CreateProjectRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ProjectRegisterredRolePermissions items = new ProjectRegisterredRolePermissions(Parent, ReadOnly);
            return items;
        }

        protected internal virtual ProjectRegisterredRolePermissionHistory CreateProjectRegisterredRolePermissionHistory(DataObjectBase Parent)
        {
            ProjectRegisterredRolePermissionHistory item = new ProjectRegisterredRolePermissionHistory(Parent);
            return item;
        }

        protected internal virtual ProjectRegisterredRolePermissionHistories CreateProjectRegisterredRolePermissionHistories()
        {
            ProjectRegisterredRolePermissionHistories items = new ProjectRegisterredRolePermissionHistories();
            return items;
        }

        /// <summary>
        /// RegisterredApplication follows the same four-creator pattern although it is not a
        /// role-permission type.
        /// </summary>
        protected internal virtual RegisterredApplication CreateRegisterredApplication(DataCollectionBase<RegisterredApplication> Parent, bool ReadOnly)
        {
            RegisterredApplication item = new RegisterredApplication(Parent, ReadOnly);
            return item;
        }

        protected internal virtual RegisterredApplications CreateRegisterredApplications(DataObjectBase Parent, bool ReadOnly)
        {
            RegisterredApplications items = new RegisterredApplications(Parent, ReadOnly);
            return items;
        }

        protected internal virtual RegisterredApplicationHistory CreateRegisterredApplicationHistory(DataObjectBase Parent)
        {
            RegisterredApplicationHistory item = new RegisterredApplicationHistory(Parent);
            return item;
        }

        protected internal virtual RegisterredApplicationHistories CreateRegisterredApplicationHistories()
        {
            RegisterredApplicationHistories items = new RegisterredApplicationHistories();
            return items;
        }

        /// <summary>
        /// Unprefixed role-permission group; the prefixed creators each construct their own type
        /// directly, so overriding this method does not change what they return.
        /// </summary>
        protected internal virtual RegisterredRolePermission CreateRegisterredRolePermission(DataCollectionBase<RegisterredRolePermission> Parent, bool ReadOnly)
        {
            RegisterredRolePermission item = new RegisterredRolePermission(Parent, ReadOnly);
            return item;
        }

        protected internal virtual RegisterredRolePermissions CreateRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            RegisterredRolePermissions items = new RegisterredRolePermissions(Parent, ReadOnly);
            return items;
        }

        protected internal virtual RegisterredRolePermissionHistory CreateRegisterredRolePermissionHistory(DataObjectBase Parent)
        {
            RegisterredRolePermissionHistory item = new RegisterredRolePermissionHistory(Parent);
            return item;
        }

        protected internal virtual RegisterredRolePermissionHistories CreateRegisterredRolePermissionHistories()
        {
            RegisterredRolePermissionHistories items = new RegisterredRolePermissionHistories();
            return items;
        }

        protected internal virtual ReportingRegisterredRolePermission CreateReportingRegisterredRolePermission(DataCollectionBase<ReportingRegisterredRolePermission> Parent, bool ReadOnly)
        {
            ReportingRegisterredRolePermission item = new ReportingRegisterredRolePermission(Parent, ReadOnly);
            return item;
        }

        protected internal virtual ReportingRegisterredRolePermissions CreateReportingRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingRegisterredRolePermissions items = new ReportingRegisterredRolePermissions(Parent, ReadOnly);
            return items;
        }

        protected internal virtual ReportingRegisterredRolePermissionHistory CreateReportingRegisterredRolePermissionHistory(DataObjectBase Parent)
        {
            ReportingRegisterredRolePermissionHistory item = new ReportingRegisterredRolePermissionHistory(Parent);
            return item;
        }

        protected internal virtual ReportingRegisterredRolePermissionHistories CreateReportingRegisterredRolePermissionHistories()
        {
            ReportingRegisterredRolePermissionHistories items = new ReportingRegisterredRolePermissionHistories();
            return items;
        }

        /// <summary>
        /// RepositoryRole and RepositoryRolePermission are separate groups with separate creators;
        /// building a role here does not build any of its permissions.
        /// </summary>
        protected internal virtual RepositoryRole CreateRepositoryRole(DataCollectionBase<RepositoryRole> Parent, bool ReadOnly)
        {
            RepositoryRole item = new RepositoryRole(Parent, ReadOnly);
            return item;
        }

        protected internal virtual RepositoryRoles CreateRepositoryRoles(DataObjectBase Parent, bool ReadOnly)
        {
            RepositoryRoles items = new RepositoryRoles(Parent, ReadOnly);
            return items;
        }

        protected internal virtual RepositoryRoleHistory CreateRepositoryRoleHistory(DataObjectBase Parent)
        {
            RepositoryRoleHistory item = new RepositoryRoleHistory(Parent);
            return item;
        }

        protected internal virtual RepositoryRoleHistories CreateRepositoryRoleHistories()
        {
            RepositoryRoleHistories items = new RepositoryRoleHistories();
            return items;
        }

        /// <summary>
        /// Each call builds one permission object only; filling a RepositoryRolePermissions
        /// collection with them is done by the caller, not the factory.
        /// </summary>
        protected internal virtual RepositoryRolePermission CreateRepositoryRolePermission(DataCollectionBase<RepositoryRolePermission> Parent, bool ReadOnly)
        {
            RepositoryRolePermission item = new RepositoryRolePermission(Parent, ReadOnly);
            return item;
        }

        protected internal virtual RepositoryRolePermissions CreateRepositoryRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            RepositoryRolePermissions items = new RepositoryRolePermissions(Parent, ReadOnly);
            return items;
        }

        protected internal virtual RepositoryRolePermissionHistory CreateRepositoryRolePermissionHistory(DataObjectBase Parent)
        {
            RepositoryRolePermissionHistory item = new RepositoryRolePermissionHistory(Parent);
            return item;
        }

        protected internal virtual RepositoryRolePermissionHistories CreateRepositoryRolePermissionHistories()
        {
            RepositoryRolePermissionHistories items = new RepositoryRolePermissionHistories();
            return items;
        }

        /// <summary>
        /// Last of the role-permission groups; like the others, its four creators can be overridden
        /// one at a time.
        /// </summary>
        protected internal virtual VisualFrameworkRegisterredRolePermission CreateVisualFrameworkRegisterredRolePermission(DataCollectionBase<VisualFrameworkRegisterredRolePermission> Parent, bool ReadOnly)
        {
            VisualFrameworkRegisterredRolePermission item = new VisualFrameworkRegisterredRolePermission(Parent, ReadOnly);
            return item;
        }

        protected internal virtual VisualFrameworkRegisterredRolePermissions CreateVisualFrameworkRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkRegisterredRolePermissions items = new VisualFrameworkRegisterredRolePermissions(Parent, ReadOnly);
            return items;
        }

        protected internal virtual VisualFrameworkRegisterredRolePermissionHistory CreateVisualFrameworkRegisterredRolePermissionHistory(DataObjectBase Parent)
        {
            VisualFrameworkRegisterredRolePermissionHistory item = new VisualFrameworkRegisterredRolePermissionHistory(Parent);
            return item;
        }

        protected internal virtual VisualFrameworkRegisterredRolePermissionHistories CreateVisualFrameworkRegisterredRolePermissionHistories()
        {
            VisualFrameworkRegisterredRolePermissionHistories items = new VisualFrameworkRegisterredRolePermissionHistories();
            return items;
        }
	}
}
