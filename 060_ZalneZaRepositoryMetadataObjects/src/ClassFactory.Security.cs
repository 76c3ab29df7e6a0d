using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Factory class that creates instances of objects in the ZalneZa.Repository.Metadata.Objects namespace.
    /// </summary>
    public class ClassFactorySecurity
    {
        /// <summary>
        /// Protected constructor for morph base classes.
        /// </summary>
        protected internal ClassFactorySecurity()
        {
        }
        /// <summary>
        /// Creates instances of <see cref="AleaRegisterredRolePermission"/> class.
        /// </summary>
        /// <returns>AleaRegisterredRolePermission</returns>
        protected internal virtual AleaRegisterredRolePermission CreateAleaRegisterredRolePermission()
        {
            // Each call builds a new, separate object; nothing is cached or shared between calls.
            // Because the method is virtual, a derived factory can return a subclass instead, and
            // every caller that goes through this factory gets that subclass.
            return new AleaRegisterredRolePermission();
        }
        /// <summary>
        /// Create instances of the AleaRegisterredRolePermissions class.
        /// </summary>
        /// <param name="parent">AleaRegisterredRolePermissions</param>
        /// <returns>AleaRegisterredRolePermissions</returns>
        protected internal virtual AleaRegisterredRolePermissions CreateAleaRegisterredRolePermissions(DataObjectBase parent)
        {
            // The parent is passed to the collection's constructor unchanged. This factory does
            // not check it, so a null parent reaches the constructor as it is.
            return new AleaRegisterredRolePermissions(parent);
        }
        /// <summary>
        /// Create instances of the AleaRegisterredRolePermissionHistory class.
        /// </summary>
        /// <param name="parent">AleaRegisterredRolePermissionHistory</param>
        /// <returns>AleaRegisterredRolePermissionHistory</returns>
        protected internal virtual AleaRegisterredRolePermissionHistory CreateAleaRegisterredRolePermissionHistory(DataObjectBase parent)
        {
            // A history record takes its parent at construction, the same way a collection does.
            // An override should keep passing the given parent along, so the record stays attached
            // to the object it was created for.
            return new AleaRegisterredRolePermissionHistory(parent);
        }
        /// <summary>
        /// Create instances of the AleaRegisterredRolePermissionHistories class.
        /// </summary>
        /// <returns>AleaRegisterredRolePermissionHistories</returns>
        protected internal virtual AleaRegisterredRolePermissionHistories CreateAleaRegisterredRolePermissionHistories()
        {
            // History collections take no parent here, unlike entry collections and single history
            // records. An override must keep this parameterless signature to replace it.
            return new AleaRegisterredRolePermissionHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="ApplicationBookingStoreRegisterredRolePermission"/> class.
        /// </summary>
        /// <returns>ApplicationBookingStoreRegisterredRolePermission</returns>
        protected internal virtual ApplicationBookingStoreRegisterredRolePermission CreateApplicationBookingStoreRegisterredRolePermission()
        {
            // Each call returns a new instance and never null. An override that returns a subclass
            // is used wherever callers create this permission through the factory.
            return new ApplicationBookingStoreRegisterredRolePermission();
        }
        /// <summary>
        /// Create instances of the ApplicationBookingStoreRegisterredRolePermissions class.
        /// </summary>
        /// <param name="parent">ApplicationBookingStoreRegisterredRolePermissions</param>
        /// <returns>ApplicationBookingStoreRegisterredRolePermissions</returns>
        protected internal virtual ApplicationBookingStoreRegisterredRolePermissions CreateApplicationBookingStoreRegisterredRolePermissions(DataObjectBase parent)
        {
            // The parent is passed through without a check, so any null handling is left to the
            // collection's constructor.
            return new ApplicationBookingStoreRegisterredRolePermissions(parent);
        }
        /// <summary>
        /// Create instances of the ApplicationBookingStoreRegisterredRolePermissionHistory class.
        /// </summary>
        /// <param name="parent">ApplicationBookingStoreRegisterredRolePermissionHistory</param>
        /// <returns>ApplicationBookingStoreRegisterredRolePermissionHistory</returns>
        protected internal virtual ApplicationBookingStoreRegisterredRolePermissionHistory CreateApplicationBookingStoreRegisterredRolePermissionHistory(DataObjectBase parent)
        {
            // An override should still pass the given parent to the record, so the history entry
            // stays tied to its owner.
            return new ApplicationBookingStoreRegisterredRolePermissionHistory(parent);
        }
        /// <summary>
        /// Create instances of the ApplicationBookingStoreRegisterredRolePermissionHistories class.
        /// </summary>
        /// <returns>ApplicationBookingStoreRegisterredRolePermissionHistories</returns>
        protected internal virtual ApplicationBookingStoreRegisterredRolePermissionHistories CreateApplicationBookingStoreRegisterredRolePermissionHistories()
        {
            // This collection is created without a parent, as are all history collections in this
            // factory.
            return new ApplicationBookingStoreRegisterredRolePermissionHistories();
        }



        /// <summary>
        /// Creates instances of <see cref="AuthorizationObject"/> class.
        /// </summary>
        /// <returns>AuthorizationObject</returns>
        protected internal virtual AuthorizationObject CreateAuthorizationObject()
        {
            // Authorization objects follow the same four-method pattern: entry, parent-bound
            // collection, parent-bound history record, and a history collection with no parent.
            return new AuthorizationObject();
        }
        /// <summary>
        /// Create instances of the AuthorizationObjects class.
        /// </summary>
        /// <param name="parent">AuthorizationObjects</param>
        /// <returns>AuthorizationObjects</returns>
        protected internal virtual AuthorizationObjects CreateAuthorizationObjects(DataObjectBase parent)
        {
            // The parent becomes the collection's owner through its constructor. Substituting a
            // different object in an override would change which object owns the collection.
            return new AuthorizationObjects(parent);
        }
        /// <summary>
        /// Create instances of the AuthorizationObjectHistory class.
        /// </summary>
        /// <param name="parent">AuthorizationObjectHistory</param>
        /// <returns>AuthorizationObjectHistory</returns>
        protected internal virtual AuthorizationObjectHistory CreateAuthorizationObjectHistory(DataObjectBase parent)
        {
            // The parent is passed through unchanged. No check is made here.
            return new AuthorizationObjectHistory(parent);
        }
        /// <summary>
        /// Create instances of the AuthorizationObjectHistories class.
        /// </summary>
        /// <returns>AuthorizationObjectHistories</returns>
        protected internal virtual AuthorizationObjectHistories CreateAuthorizationObjectHistories()
        {
            // A new, empty history collection is built on every call.
            return new AuthorizationObjectHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="AuthorizationObjectRepositoryRole"/> class.
        /// </summary>
        /// <returns>AuthorizationObjectRepositoryRole</returns>
        protected internal virtual AuthorizationObjectRepositoryRole CreateAuthorizationObjectRepositoryRole()
        {
            // Each call returns a new instance. Overriding this lets a derived factory supply its
            // own role-link type.
            return new AuthorizationObjectRepositoryRole();
        }
        /// <summary>
        /// Create instances of the AuthorizationObjectRepositoryRoles class.
        /// </summary>
        /// <param name="parent">AuthorizationObjectRepositoryRoles</param>
        /// <returns>AuthorizationObjectRepositoryRoles</returns>
        protected internal virtual AuthorizationObjectRepositoryRoles CreateAuthorizationObjectRepositoryRoles(DataObjectBase parent)
        {
            // The collection is bound to the parent supplied by the caller.
            return new AuthorizationObjectRepositoryRoles(parent);
        }
        /// <summary>
        /// Create instances of the AuthorizationObjectRepositoryRoleHistory class.
        /// </summary>
        /// <param name="parent">AuthorizationObjectRepositoryRoleHistory</param>
        /// <returns>AuthorizationObjectRepositoryRoleHistory</returns>
        protected internal virtual AuthorizationObjectRepositoryRoleHistory CreateAuthorizationObjectRepositoryRoleHistory(DataObjectBase parent)
        {
            // The parent is passed directly to the history record's constructor.
            return new AuthorizationObjectRepositoryRoleHistory(parent);
        }
        /// <summary>
        /// Create instances of the AuthorizationObjectRepositoryRoleHistories class.
        /// </summary>
        /// <returns>AuthorizationObjectRepositoryRoleHistories</returns>
        protected internal virtual AuthorizationObjectRepositoryRoleHistories CreateAuthorizationObjectRepositoryRoleHistories()
        {
            // This history collection is created without a parent.
            return new AuthorizationObjectRepositoryRoleHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="AuthorizationObjectType"/> class.
        /// </summary>
        /// <returns>AuthorizationObjectType</returns>
        protected internal virtual AuthorizationObjectType CreateAuthorizationObjectType()
        {
            // Object types have an entry and a collection here, but also history methods, unlike
            // permission types further down.
            return new AuthorizationObjectType();
        }
        /// <summary>
        /// Create instances of the AuthorizationObjectTypes class.
        /// </summary>
        /// <param name="parent">AuthorizationObjectTypes</param>
        /// <returns>AuthorizationObjectTypes</returns>
        protected internal virtual AuthorizationObjectTypes CreateAuthorizationObjectTypes(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new AuthorizationObjectTypes(parent);
        }
        /// <summary>
        /// Create instances of the AuthorizationObjectTypeHistory class.
        /// </summary>
        /// <param name="parent">AuthorizationObjectTypeHistory</param>
        /// <returns>AuthorizationObjectTypeHistory</returns>
        protected internal virtual AuthorizationObjectTypeHistory CreateAuthorizationObjectTypeHistory(DataObjectBase parent)
        {
            // The history record takes the caller's parent without any check.
            return new AuthorizationObjectTypeHistory(parent);
        }
        /// <summary>
        /// Create instances of the AuthorizationObjectTypeHistories class.
        /// </summary>
        /// <returns>AuthorizationObjectTypeHistories</returns>
        protected internal virtual AuthorizationObjectTypeHistories CreateAuthorizationObjectTypeHistories()
        {
            // A parentless history collection is built on each call.
            return new AuthorizationObjectTypeHistories();
        }


        /// <summary>
        /// Creates instances of <see cref="DashboardCatalogRegisterredRolePermission"/> class.
        /// </summary>
        /// <returns>DashboardCatalogRegisterredRolePermission</returns>
        protected internal virtual DashboardCatalogRegisterredRolePermission CreateDashboardCatalogRegisterredRolePermission()
        {
            // Each call returns a new instance. Derived factories can override this to substitute
            // a subclass.
            return new DashboardCatalogRegisterredRolePermission();
        }
        /// <summary>
        /// Create instances of the DashboardCatalogRegisterredRolePermissions class.
        /// </summary>
        /// <param name="parent">DashboardCatalogRegisterredRolePermissions</param>
        /// <returns>DashboardCatalogRegisterredRolePermissions</returns>
        protected internal virtual DashboardCatalogRegisterredRolePermissions CreateDashboardCatalogRegisterredRolePermissions(DataObjectBase parent)
        {
            // The collection is bound to the given parent through its constructor.
            return new DashboardCatalogRegisterredRolePermissions(parent);
        }
        /// <summary>
        /// Create instances of the DashboardCatalogRegisterredRolePermissionHistory class.
        /// </summary>
        /// <param name="parent">DashboardCatalogRegisterredRolePermissionHistory</param>
        /// <returns>DashboardCatalogRegisterredRolePermissionHistory</returns>
        protected internal virtual DashboardCatalogRegisterredRolePermissionHistory CreateDashboardCatalogRegisterredRolePermissionHistory(DataObjectBase parent)
        {
            // The parent is forwarded unchanged to the history record.
            return new DashboardCatalogRegisterredRolePermissionHistory(parent);
        }
        /// <summary>
        /// Create instances of the DashboardCatalogRegisterredRolePermissionHistories class.
        /// </summary>
        /// <returns>DashboardCatalogRegisterredRolePermissionHistories</returns>
        protected internal virtual DashboardCatalogRegisterredRolePermissionHistories CreateDashboardCatalogRegisterredRolePermissionHistories()
        {
            // A new history collection is built without a parent.
            return new DashboardCatalogRegisterredRolePermissionHistories();
        }


        /// <summary>
        /// Creates instances of <see cref="DataLinkModelRegisterredRolePermission"/> class.
        /// </summary>
        /// <returns>DataLinkModelRegisterredRolePermission</returns>
        protected internal virtual DataLinkModelRegisterredRolePermission CreateDataLinkModelRegisterredRolePermission()
        {
            // Each call returns a new instance that the caller owns.
            return new DataLinkModelRegisterredRolePermission();
        }
        /// <summary>
        /// Create instances of the DataLinkModelRegisterredRolePermissions class.
        /// </summary>
        /// <param name="parent">DataLinkModelRegisterredRolePermissions</param>
        /// <returns>DataLinkModelRegisterredRolePermissions</returns>
        protected internal virtual DataLinkModelRegisterredRolePermissions CreateDataLinkModelRegisterredRolePermissions(DataObjectBase parent)
        {
            // The parent is passed through unchanged; a null parent is not rejected here.
            return new DataLinkModelRegisterredRolePermissions(parent);
        }
        /// <summary>
        /// Create instances of the DataLinkModelRegisterredRolePermissionHistory class.
        /// </summary>
        /// <param name="parent">DataLinkModelRegisterredRolePermissionHistory</param>
        /// <returns>DataLinkModelRegisterredRolePermissionHistory</returns>
        protected internal virtual DataLinkModelRegisterredRolePermissionHistory CreateDataLinkModelRegisterredRolePermissionHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new DataLinkModelRegisterredRolePermissionHistory(parent);
        }
        /// <summary>
        /// Create instances of the DataLinkModelRegisterredRolePermissionHistories class.
        /// </summary>
        /// <returns>DataLinkModelRegisterredRolePermissionHistories</returns>
        protected internal virtual DataLinkModelRegisterredRolePermissionHistories CreateDataLinkModelRegisterredRolePermissionHistories()
        {
            // A history collection with no parent is built on each call.
            return new DataLinkModelRegisterredRolePermissionHistories();
        }


        /// <summary>
        /// Creates instances of <see cref="ModelingModelRegisterredRolePermission"/> class.
        /// </summary>
        /// <returns>ModelingModelRegisterredRolePermission</returns>
        protected internal virtual ModelingModelRegisterredRolePermission CreateModelingModelRegisterredRolePermission()
        {
            // Each call returns a new instance, which an override may replace with a subclass.
            return new ModelingModelRegisterredRolePermission();
        }
        /// <summary>
        /// Create instances of the ModelingModelRegisterredRolePermissions class.
        /// </summary>
        /// <param name="parent">ModelingModelRegisterredRolePermissions</param>
        /// <returns>ModelingModelRegisterredRolePermissions</returns>
        protected internal virtual ModelingModelRegisterredRolePermissions CreateModelingModelRegisterredRolePermissions(DataObjectBase parent)
        {
            // The collection's owner is the parent passed in.
            return new ModelingModelRegisterredRolePermissions(parent);
        }
        /// <summary>
        /// Create instances of the ModelingModelRegisterredRolePermissionHistory class.
        /// </summary>
        /// <param name="parent">ModelingModelRegisterredRolePermissionHistory</param>
        /// <returns>ModelingModelRegisterredRolePermissionHistory</returns>
        protected internal virtual ModelingModelRegisterredRolePermissionHistory CreateModelingModelRegisterredRolePermissionHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new ModelingModelRegisterredRolePermissionHistory(parent);
        }
        /// <summary>
        /// Create instances of the ModelingModelRegisterredRolePermissionHistories class.
        /// </summary>
        /// <returns>ModelingModelRegisterredRolePermissionHistories</returns>
        protected internal virtual ModelingModelRegisterredRolePermissionHistories CreateModelingModelRegisterredRolePermissionHistories()
        {
            // A new, parentless history collection is built on each call.
            return new ModelingModelRegisterredRolePermissionHistories();
        }


        /// <summary>
        /// Creates instances of <see cref="Permission"/> class.
        /// </summary>
        /// <returns>Permission</returns>
        protected internal virtual Permission CreatePermission()
        {
            // Each call returns a new permission; nothing is reused between calls.
            return new Permission();
        }
        /// <summary>
        /// Create instances of the Permissions class.
        /// </summary>
        /// <param name="parent">Permissions</param>
        /// <returns>Permissions</returns>
        protected internal virtual Permissions CreatePermissions(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new Permissions(parent);
        }
        /// <summary>
        /// Create instances of the PermissionHistory class.
        /// </summary>
        /// <param name="parent">PermissionHistory</param>
        /// <returns>PermissionHistory</returns>
        protected internal virtual PermissionHistory CreatePermissionHistory(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the history record.
            return new PermissionHistory(parent);
        }
        /// <summary>
        /// Create instances of the PermissionHistories class.
        /// </summary>
        /// <returns>PermissionHistories</returns>
        protected internal virtual PermissionHistories CreatePermissionHistories()
        {
            // A new history collection is built without a parent.
            return new PermissionHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="PermissionType"/> class.
        /// </summary>
        /// <returns>PermissionType</returns>
        protected internal virtual PermissionType CreatePermissionType()
        {
            // Permission types get only an entry and a collection here. This factory offers no
            // history methods for them.
            return new PermissionType();
        }
        /// <summary>
        /// Create instances of the PermissionTypes class.
        /// </summary>
        /// <param name="parent">PermissionTypes</param>
        /// <returns>PermissionTypes</returns>
        protected internal virtual PermissionTypes CreatePermissionTypes(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new PermissionTypes(parent);
        }


        /// <summary>
        /// Creates instances of <see cref="ProjectRegisterredRolePermission"/> class.
        /// </summary>
        /// <returns>ProjectRegisterredRolePermission</returns>
        protected internal virtual ProjectRegisterredRolePermission CreateProjectRegisterredRolePermission()
        {
            // Each call returns a new instance. Overriding this swaps the type for every caller
            // that uses the factory.
            return new ProjectRegisterredRolePermission();
        }
        /// <summary>
        /// Create instances of the ProjectRegisterredRolePermissions class.
        /// </summary>
        /// <param name="parent">ProjectRegisterredRolePermissions</param>
        /// <returns>ProjectRegisterredRolePermissions</returns>
        protected internal virtual ProjectRegisterredRolePermissions CreateProjectRegisterredRolePermissions(DataObjectBase parent)
        {
            // The collection is bound to the given parent.
            return new ProjectRegisterredRolePermissions(parent);
        }
        /// <summary>
        /// Create instances of the ProjectRegisterredRolePermissionHistory class.
        /// </summary>
        /// <param name="parent">ProjectRegisterredRolePermissionHistory</param>
        /// <returns>ProjectRegisterredRolePermissionHistory</returns>
        protected internal virtual ProjectRegisterredRolePermissionHistory CreateProjectRegisterredRolePermissionHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new ProjectRegisterredRolePermissionHistory(parent);
        }
        /// <summary>
        /// Create instances of the ProjectRegisterredRolePermissionHistories class.
        /// </summary>
        /// <returns>ProjectRegisterredRolePermissionHistories</returns>
        protected internal virtual ProjectRegisterredRolePermissionHistories CreateProjectRegisterredRolePermissionHistories()
        {
            // A parentless history collection is built on each call.
            return new ProjectRegisterredRolePermissionHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="RegisterredApplication"/> class.
        /// </summary>
        /// <returns>RegisterredApplication</returns>
        protected internal virtual RegisterredApplication CreateRegisterredApplication()
        {
            // Each call returns a new registered-application entry.
            return new RegisterredApplication();
        }
        /// <summary>
        /// Create instances of the RegisterredApplications class.
        /// </summary>
        /// <param name="parent">RegisterredApplications</param>
        /// <returns>RegisterredApplications</returns>
        protected internal virtual RegisterredApplications CreateRegisterredApplications(DataObjectBase parent)
        {
            // The collection's owner is the parent passed in; it is not checked here.
            return new RegisterredApplications(parent);
        }
        /// <summary>
        /// Create instances of the RegisterredApplicationHistory class.
        /// </summary>
        /// <param name="parent">RegisterredApplicationHistory</param>
        /// <returns>RegisterredApplicationHistory</returns>
        protected internal virtual RegisterredApplicationHistory CreateRegisterredApplicationHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new RegisterredApplicationHistory(parent);
        }
        /// <summary>
        /// Create instances of the RegisterredApplicationHistories class.
        /// </summary>
        /// <returns>RegisterredApplicationHistories</returns>
        protected internal virtual RegisterredApplicationHistories CreateRegisterredApplicationHistories()
        {
            // A new history collection is built without a parent.
            return new RegisterredApplicationHistories();
        }



        /// <summary>
        /// Creates instances of <see cref="RegisterredRolePermission"/> class.
        /// </summary>
        /// <returns>RegisterredRolePermission</returns>
        protected internal virtual RegisterredRolePermission CreateRegisterredRolePermission()
        {
            // Each call returns a new instance, and overrides may supply a subclass.
            return new RegisterredRolePermission();
        }
        /// <summary>
        /// Create instances of the RegisterredRolePermissions class.
        /// </summary>
        /// <param name="parent">RegisterredRolePermissions</param>
        /// <returns>RegisterredRolePermissions</returns>
        protected internal virtual RegisterredRolePermissions CreateRegisterredRolePermissions(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new RegisterredRolePermissions(parent);
        }
        /// <summary>
        /// Create instances of the RegisterredRolePermissionHistory class.
        /// </summary>
        /// <param name="parent">RegisterredRolePermissionHistory</param>
        /// <returns>RegisterredRolePermissionHistory</returns>
        protected internal virtual RegisterredRolePermissionHistory CreateRegisterredRolePermissionHistory(DataObjectBase parent)
        {
            // The parent is forwarded to the history record without a check.
            return new RegisterredRolePermissionHistory(parent);
        }
        /// <summary>
        /// Create instances of the RegisterredRolePermissionHistories class.
        /// </summary>
        /// <returns>RegisterredRolePermissionHistories</returns>
        protected internal virtual RegisterredRolePermissionHistories CreateRegisterredRolePermissionHistories()
        {
            // A new, parentless history collection is built on each call.
            return new RegisterredRolePermissionHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="ReportingRegisterredRolePermission"/> class.
        /// </summary>
        /// <returns>ReportingRegisterredRolePermission</returns>
        protected internal virtual ReportingRegisterredRolePermission CreateReportingRegisterredRolePermission()
        {
            // Each call returns a new instance.
            return new ReportingRegisterredRolePermission();
        }
        /// <summary>
        /// Create instances of the ReportingRegisterredRolePermissions class.
        /// </summary>
        /// <param name="parent">ReportingRegisterredRolePermissions</param>
        /// <returns>ReportingRegisterredRolePermissions</returns>
        protected internal virtual ReportingRegisterredRolePermissions CreateReportingRegisterredRolePermissions(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new ReportingRegisterredRolePermissions(parent);
        }
        /// <summary>
        /// Create instances of the ReportingRegisterredRolePermissionHistory class.
        /// </summary>
        /// <param name="parent">ReportingRegisterredRolePermissionHistory</param>
        /// <returns>ReportingRegisterredRolePermissionHistory</returns>
        protected internal virtual ReportingRegisterredRolePermissionHistory CreateReportingRegisterredRolePermissionHistory(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the history record.
            return new ReportingRegisterredRolePermissionHistory(parent);
        }
        /// <summary>
        /// Create instances of the ReportingRegisterredRolePermissionHistories class.
        /// </summary>
        /// <returns>ReportingRegisterredRolePermissionHistories</returns>
        protected internal virtual ReportingRegisterredRolePermissionHistories CreateReportingRegisterredRolePermissionHistories()
        {
            // A history collection with no parent is built on each call.
            return new ReportingRegisterredRolePermissionHistories();
        }


        /// <summary>
        /// Creates instances of <see cref="RepositoryRole"/> class.
        /// </summary>
        /// <returns>RepositoryRole</returns>
        protected internal virtual RepositoryRole CreateRepositoryRole()
        {
            // Each call returns a new role. A derived factory can override this to return its own
            // role type.
            return new RepositoryRole();
        }
        /// <summary>
        /// Create instances of the RepositoryRoles class.
        /// </summary>
        /// <param name="parent">RepositoryRoles</param>
        /// <returns>RepositoryRoles</returns>
        protected internal virtual RepositoryRoles CreateRepositoryRoles(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new RepositoryRoles(parent);
        }
        /// <summary>
        /// Create instances of the RepositoryRoleHistory class.
        /// </summary>
        /// <param name="parent">RepositoryRoleHistory</param>
        /// <returns>RepositoryRoleHistory</returns>
        protected internal virtual RepositoryRoleHistory CreateRepositoryRoleHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new RepositoryRoleHistory(parent);
        }
        /// <summary>
        /// Create instances of the RepositoryRoleHistories class.
        /// </summary>
        /// <returns>RepositoryRoleHistories</returns>
        protected internal virtual RepositoryRoleHistories CreateRepositoryRoleHistories()
        {
            // A new history collection is built without a parent.
            return new RepositoryRoleHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="RepositoryRolePermission"/> class.
        /// </summary>
        /// <returns>RepositoryRolePermission</returns>
        protected internal virtual RepositoryRolePermission CreateRepositoryRolePermission()
        {
            // Each call returns a new role-permission entry.
            return new RepositoryRolePermission();
        }
        /// <summary>
        /// Create instances of the RepositoryRolePermissions class.
        /// </summary>
        /// <param name="parent">RepositoryRolePermissions</param>
        /// <returns>RepositoryRolePermissions</returns>
        protected internal virtual RepositoryRolePermissions CreateRepositoryRolePermissions(DataObjectBase parent)
        {
            // The collection is bound to the parent supplied by the caller.
            return new RepositoryRolePermissions(parent);
        }
        /// <summary>
        /// Create instances of the RepositoryRolePermissionHistory class.
        /// </summary>
        /// <param name="parent">RepositoryRolePermissionHistory</param>
        /// <returns>RepositoryRolePermissionHistory</returns>
        protected internal virtual RepositoryRolePermissionHistory CreateRepositoryRolePermissionHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new RepositoryRolePermissionHistory(parent);
        }
        /// <summary>
        /// Create instances of the RepositoryRolePermissionHistories class.
        /// </summary>
        /// <returns>RepositoryRolePermissionHistories</returns>
        protected internal virtual RepositoryRolePermissionHistories CreateRepositoryRolePermissionHistories()
        {
            // A parentless history collection is built on each call.
            return new RepositoryRolePermissionHistories();
        }



        /// <summary>
        /// Creates instances of <see cref="VisualFrameworkRegisterredRolePermission"/> class.
        /// </summary>
        /// <returns>VisualFrameworkRegisterredRolePermission</returns>
        protected internal virtual VisualFrameworkRegisterredRolePermission CreateVisualFrameworkRegisterredRolePermission()
        {
            // Each call returns a new instance, which an override may replace with a subclass.
            return new VisualFrameworkRegisterredRolePermission();
        }
        /// <summary>
        /// Create instances of the VisualFrameworkRegisterredRolePermissions class.
        /// </summary>
        /// <param name="parent">VisualFrameworkRegisterredRolePermissions</param>
        /// <returns>VisualFrameworkRegisterredRolePermissions</returns>
        protected internal virtual VisualFrameworkRegisterredRolePermissions CreateVisualFrameworkRegisterredRolePermissions(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new VisualFrameworkRegisterredRolePermissions(parent);
        }
        /// <summary>
        /// Create instances of the VisualFrameworkRegisterredRolePermissionHistory class.
        /// </summary>
        /// <param name="parent">VisualFrameworkRegisterredRolePermissionHistory</param>
        /// <returns>VisualFrameworkRegisterredRolePermissionHistory</returns>
        protected internal virtual VisualFrameworkRegisterredRolePermissionHistory CreateVisualFrameworkRegisterredRolePermissionHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new VisualFrameworkRegisterredRolePermissionHistory(parent);
        }
        /// <summary>
        /// Create instances of the VisualFrameworkRegisterredRolePermissionHistories class.
        /// </summary>
        /// <returns>VisualFrameworkRegisterredRolePermissionHistories</returns>
        protected internal virtual VisualFrameworkRegisterredRolePermissionHistories CreateVisualFrameworkRegisterredRolePermissionHistories()
        {
            // A new history collection is built without a parent.
            return new VisualFrameworkRegisterredRolePermissionHistories();
        }


    }
}
