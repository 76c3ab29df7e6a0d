/*
 * Central point of construction for the security-related tree objects. Each virtual method takes
 * the arguments a type's constructor needs and returns a new instance of that type, keeping no
 * state between calls. Most entities have a group of up to four creators: the single item built
 * under a DataCollectionBase parent, the collection built under a DataObjectBase parent, a history
 * item under a DataObjectBase parent, and a history collection with no arguments. Because every
 * method is virtual, a subclass can override one creator to hand back a derived type while callers
 * keep going through this class.
 */
namespace AlnoLix.Tree
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls. The only state involved is
    /// what the returned objects receive through their constructors.
    /// </summary>
    public class    ClassFactorySecurity
    {
        /// <summary>
        /// The constructor is protected internal, so only code in this assembly or a derived class
        /// can create a factory. Subclassing is how the creators below are replaced.
        /// </summary>
        protected   internal    ClassFactorySecurity()
        {
        }

        /// <summary>
        /// Builds a single item and passes ReadOnly straight through to the constructor. Parent is
        /// typed as DataCollectionBase, so items are created under a collection rather than under
        /// another object.
        /// </summary>
        protected   internal    virtual AleaRegisterredRolePermission    CreateAleaRegisterredRolePermission( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new AleaRegisterredRolePermission(Parent, ReadOnly);
        }

        /// <summary>
        /// Collections take a DataObjectBase parent, the counterpart of the item creators. The
        /// owner passed to a collection is a single object, while the owner passed to an item is a
        /// collection.
        /// </summary>
        protected   internal    virtual AleaRegisterredRolePermissions   CreateAleaRegisterredRolePermissions
                                        ( DataObjectBase Parent, bool ReadOnly )
        {
            return  new AleaRegisterredRolePermissions(Parent, ReadOnly);
        }

        /// <summary>
        /// History items receive only their parent and no ReadOnly flag. The history classes in
        /// this library expose their values through getters only.
        /// </summary>
        protected   internal    virtual AleaRegisterredRolePermissionHistory    CreateAleaRegisterredRolePermissionHistory
                                        ( DataObjectBase Parent )
        {
            return  new AleaRegisterredRolePermissionHistory(Parent);
        }

        /// <summary>
        /// History collections get no constructor arguments here; the factory supplies neither a
        /// parent nor a ReadOnly flag.
        /// </summary>
        protected   internal    virtual AleaRegisterredRolePermissionHistories  CreateAleaRegisterredRolePermissionHistories
                                        ()
        {
            return  new AleaRegisterredRolePermissionHistories();
        }

        /// <summary>
        /// The ApplicationBookingStore group follows the same item, collection, history and
        /// history-collection pattern as the group above; only the concrete types differ.
        /// </summary>
        protected   internal    virtual ApplicationBookingStoreRegisterredRolePermission    CreateApplicationBookingStoreRegisterredRolePermission
                                        ( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new ApplicationBookingStoreRegisterredRolePermission(Parent, ReadOnly);
        }

        protected   internal    virtual ApplicationBookingStoreRegisterredRolePermissions    CreateApplicationBookingStoreRegisterredRolePermissions
                                        ( DataObjectBase Parent, bool ReadOnly )
        {
            return  new ApplicationBookingStoreRegisterredRolePermissions(Parent, ReadOnly);
        }

        protected   internal    virtual ApplicationBookingStoreRegisterredRolePermissionHistory CreateApplicationBookingStoreRegisterredRolePermissionHistory
                                        ( DataObjectBase Parent )
        {
            return  new ApplicationBookingStoreRegisterredRolePermissionHistory(Parent);
        }

        protected   internal    virtual ApplicationBookingStoreRegisterredRolePermissionHistories   CreateApplicationBookingStoreRegisterredRolePermissionHistories
                                        ()
        {
            return  new ApplicationBookingStoreRegisterredRolePermissionHistories();
        }

        /// <summary>
        /// Overriding a single creator, such as this one, changes only the objects built through
        /// it. The matching collection and history creators keep returning the base types unless
        /// they are overridden too.
        /// </summary>
        protected   internal    virtual ApplicationPlanningRegisterredRolePermission CreateApplicationPlanningRegisterredRolePermission
                                        ( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new ApplicationPlanningRegisterredRolePermission(Parent, ReadOnly);
        }

        protected   internal    virtual ApplicationPlanningRegisterredRolePermissions   CreateApplicationPlanningRegisterredRolePermissions
                                        ( DataObjectBase Parent, bool ReadOnly )
        {
            return  new ApplicationPlanningRegisterredRolePermissions(Parent, ReadOnly);
        }

        protected   internal    virtual ApplicationPlanningRegisterredRolePermissionHistory CreateApplicationPlanningRegisterredRolePermissionHistory
                                        ( DataObjectBase Parent )
        {
            return  new ApplicationPlanningRegisterredRolePermissionHistory(Parent);
        }

        protected   internal    virtual ApplicationPlanningRegisterredRolePermissionHistories   CreateApplicationPlanningRegisterredRolePermissionHistories
                                        ()
        {
            return  new ApplicationPlanningRegisterredRolePermissionHistories();
        }

        protected   internal    virtual AuthorizationObject CreateAuthorizationObject( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new AuthorizationObject(Parent, ReadOnly);
        }

        protected   internal    virtual AuthorizationObjects CreateAuthorizationObjects( DataObjectBase Parent, bool ReadOnly )
        {
            return  new AuthorizationObjects(Parent, ReadOnly);
        }

        /// <summary>
        /// The AuthorizationObjectHistory constructor is internal and only forwards Parent to
        /// HistoryBase. Outside this assembly, this creator or an override of it is therefore how
        /// such history rows are made.
        /// </summary>
        protected   internal    virtual AuthorizationObjectHistory CreateAuthorizationObjectHistory( DataObjectBase Parent )
        {
            return  new AuthorizationObjectHistory(Parent);
        }

        protected   internal    virtual AuthorizationObjectHistories CreateAuthorizationObjectHistories()
        {
            return  new AuthorizationObjectHistories();
        }

        /// <summary>
        /// AuthorizationObjectRepositoryRole items are built under a collection with the ReadOnly
        /// flag, like every other item creator in this class.
        /// </summary>
        protected   internal    virtual AuthorizationObjectRepositoryRole   CreateAuthorizationObjectRepositoryRole( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new AuthorizationObjectRepositoryRole(Parent, ReadOnly);
        }

        protected   internal    virtual AuthorizationObjectRepositoryRoles  CreateAuthorizationObjectRepositoryRoles( DataObjectBase Parent, bool ReadOnly )
        {
            return  new AuthorizationObjectRepositoryRoles(Parent, ReadOnly);
        }

        protected   internal    virtual AuthorizationObjectRepositoryRoleHistory    CreateAuthorizationObjectRepositoryRoleHistory( DataObjectBase Parent )
        {
            return  new AuthorizationObjectRepositoryRoleHistory(Parent);
        }

        protected   internal    virtual AuthorizationObjectRepositoryRoleHistories  CreateAuthorizationObjectRepositoryRoleHistories()
        {
            return  new AuthorizationObjectRepositoryRoleHistories();
        }

        /// <summary>
        /// AuthorizationObjectType has only item and collection creators and no history creators,
        /// so this factory produces no history variant of it.
        /// </summary>
        protected   internal    virtual AuthorizationObjectType CreateAuthorizationObjectType( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new AuthorizationObjectType(Parent, ReadOnly);
        }

        protected   internal    virtual AuthorizationObjectTypes CreateAuthorizationObjectTypes( DataObjectBase Parent, bool ReadOnly )
        {
            return  new AuthorizationObjectTypes(Parent, ReadOnly);
        }

        /// <summary>
        /// Each RegisterredRolePermission group (Alea, ApplicationBookingStore,
        /// ApplicationPlanning, Model, Project, Reporting, VisualFramework and the plain one) has
        /// the same four creators. A subclass that swaps one group's types therefore has four
        /// methods to override.
        /// </summary>
        protected   internal    virtual ModelRegisterredRolePermission  CreateModelRegisterredRolePermission
                                        ( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new ModelRegisterredRolePermission(Parent, ReadOnly);
        }

        protected   internal    virtual ModelRegisterredRolePermissions CreateModelRegisterredRolePermissions
                                        ( DataObjectBase Parent, bool ReadOnly )
        {
            return  new ModelRegisterredRolePermissions(Parent, ReadOnly);
        }

        protected   internal    virtual ModelRegisterredRolePermissionHistory   CreateModelRegisterredRolePermissionHistory( DataObjectBase Parent )
        {
            return  new ModelRegisterredRolePermissionHistory(Parent);
        }

        protected   internal    virtual ModelRegisterredRolePermissionHistories CreateModelRegisterredRolePermissionHistories()
        {
            return  new ModelRegisterredRolePermissionHistories();
        }

        /// <summary>
        /// Permission and its collection receive ReadOnly unchanged. The factory applies no default
        /// and does no check on Parent, so a null parent reaches the constructor as it is.
        /// </summary>
        protected   internal    virtual Permission  CreatePermission( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new Permission(Parent, ReadOnly);
        }

        protected   internal    virtual Permissions CreatePermissions( DataObjectBase Parent, bool ReadOnly )
        {
            return  new Permissions(Parent, ReadOnly);
        }

        /// <summary>
        /// The Permission history creator takes a DataObjectBase parent, like the collection
        /// creator, not the DataCollectionBase used for the single item.
        /// </summary>
        protected   internal    virtual PermissionHistory   CreatePermissionHistory( DataObjectBase Parent )
        {
            return  new PermissionHistory(Parent);
        }

        protected   internal    virtual PermissionHistories CreatePermissionHistories()
        {
            return  new PermissionHistories();
        }

        /// <summary>
        /// PermissionType, like AuthorizationObjectType, has item and collection creators only.
        /// </summary>
        protected   internal    virtual PermissionType  CreatePermissionType( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new PermissionType(Parent, ReadOnly);
        }

        protected   internal    virtual PermissionTypes CreatePermissionTypes( DataObjectBase Parent, bool ReadOnly )
        {
            return  new PermissionTypes(Parent, ReadOnly);
        }

        /// <summary>
        /// The ProjectRegisterredRolePermission creators forward their arguments in the order they
        /// arrive: Parent first, then ReadOnly.
        /// </summary>
        protected   internal    virtual ProjectRegisterredRolePermission    CreateProjectRegisterredRolePermission
                                        ( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new ProjectRegisterredRolePermission(Parent, ReadOnly);
        }

        protected   internal    virtual ProjectRegisterredRolePermissions   CreateProjectRegisterredRolePermissions
                                        ( DataObjectBase Parent, bool ReadOnly )
        {
            return  new ProjectRegisterredRolePermissions(Parent, ReadOnly);
        }

        protected   internal    virtual ProjectRegisterredRolePermissionHistory CreateProjectRegisterredRolePermissionHistory
                                        ( DataObjectBase Parent )
        {
            return  new ProjectRegisterredRolePermissionHistory(Parent);
        }

        protected   internal    virtual ProjectRegisterredRolePermissionHistories   CreateProjectRegisterredRolePermissionHistories
                                        ()
        {
            return  new ProjectRegisterredRolePermissionHistories();
        }

        /// <summary>
        /// RegisterredApplication has its own four creators; apart from the types, they mirror the
        /// RegisterredRolePermission group that follows.
        /// </summary>
        protected   internal    virtual RegisterredApplication  CreateRegisterredApplication( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new RegisterredApplication(Parent, ReadOnly);
        }

        protected   internal    virtual RegisterredApplications CreateRegisterredApplications( DataObjectBase Parent, bool ReadOnly )
        {
            return  new RegisterredApplications(Parent, ReadOnly);
        }

        /// <summary>
        /// The history item is built with only a parent, while the RegisterredApplication item
        /// above also gets a ReadOnly flag.
        /// </summary>
        protected   internal    virtual RegisterredApplicationHistory   CreateRegisterredApplicationHistory( DataObjectBase Parent )
        {
            return  new RegisterredApplicationHistory(Parent);
        }

        protected   internal    virtual RegisterredApplicationHistories CreateRegisterredApplicationHistories()
        {
            return  new RegisterredApplicationHistories();
        }

        protected   internal    virtual RegisterredRolePermission  CreateRegisterredRolePermission( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new RegisterredRolePermission(Parent, ReadOnly);
        }

        protected   internal    virtual RegisterredRolePermissions CreateRegisterredRolePermissions( DataObjectBase Parent, bool ReadOnly )
        {
            return  new RegisterredRolePermissions(Parent, ReadOnly);
        }

        /// <summary>
        /// History rows for the plain RegisterredRolePermission, separate from the prefixed groups'
        /// history types.
        /// </summary>
        protected   internal    virtual RegisterredRolePermissionHistory   CreateRegisterredRolePermissionHistory( DataObjectBase Parent )
        {
            return  new RegisterredRolePermissionHistory(Parent);
        }

        protected   internal    virtual RegisterredRolePermissionHistories CreateRegisterredRolePermissionHistories()
        {
            return  new RegisterredRolePermissionHistories();
        }

        /// <summary>
        /// Reporting group creators. Each call returns a new object, so two calls with the same
        /// Parent give two distinct instances.
        /// </summary>
        protected   internal    virtual ReportingRegisterredRolePermission  CreateReportingRegisterredRolePermission( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new ReportingRegisterredRolePermission(Parent, ReadOnly);
        }

        protected   internal    virtual ReportingRegisterredRolePermissions CreateReportingRegisterredRolePermissions( DataObjectBase Parent, bool ReadOnly )
        {
            return  new ReportingRegisterredRolePermissions(Parent, ReadOnly);
        }

        protected   internal    virtual ReportingRegisterredRolePermissionHistory   CreateReportingRegisterredRolePermissionHistory
                                        ( DataObjectBase Parent )
        {
            return  new ReportingRegisterredRolePermissionHistory(Parent);
        }

        protected   internal    virtual ReportingRegisterredRolePermissionHistories CreateReportingRegisterredRolePermissionHistories()
        {
            return  new ReportingRegisterredRolePermissionHistories();
        }

        /// <summary>
        /// RepositoryRole creators; RepositoryRolePermission below is a separate group with its own
        /// history types.
        /// </summary>
        protected   internal    virtual RepositoryRole  CreateRepositoryRole( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new RepositoryRole(Parent, ReadOnly);
        }

        protected   internal    virtual RepositoryRoles CreateRepositoryRoles( DataObjectBase Parent, bool ReadOnly )
        {
            return  new RepositoryRoles(Parent, ReadOnly);
        }

        protected   internal    virtual RepositoryRoleHistory   CreateRepositoryRoleHistory( DataObjectBase Parent )
        {
            return  new RepositoryRoleHistory(Parent);
        }

        protected   internal    virtual RepositoryRoleHistories CreateRepositoryRoleHistories()
        {
            return  new RepositoryRoleHistories();
        }

        /// <summary>
        /// Item creator for RepositoryRolePermission, built under a DataCollectionBase parent with
        /// ReadOnly forwarded.
        /// </summary>
        protected   internal    virtual RepositoryRolePermission    CreateRepositoryRolePermission( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new RepositoryRolePermission(Parent, ReadOnly);
        }

        protected   internal    virtual RepositoryRolePermissions   CreateRepositoryRolePermissions
                                        ( DataObjectBase Parent, bool ReadOnly )
        {
            return  new RepositoryRolePermissions(Parent, ReadOnly);
        }

        /// <summary>
        /// Creating a RepositoryRolePermissionHistory takes the parent object only, as every
        /// history item creator here does.
        /// </summary>
        protected   internal    virtual RepositoryRolePermissionHistory CreateRepositoryRolePermissionHistory
                                        ( DataObjectBase Parent )
        {
            return  new RepositoryRolePermissionHistory(Parent);
        }

        protected   internal    virtual RepositoryRolePermissionHistories   CreateRepositoryRolePermissionHistories()
        {
            return  new RepositoryRolePermissionHistories();
        }

        /// <summary>
        /// The VisualFramework group closes the class; its history collection creator, like all the
        /// others, takes no arguments.
        /// </summary>
        protected   internal    virtual VisualFrameworkRegisterredRolePermission    CreateVisualFrameworkRegisterredRolePermission
                                        ( DataCollectionBase Parent, bool ReadOnly )
        {
            return  new VisualFrameworkRegisterredRolePermission(Parent, ReadOnly);
        }

        protected   internal    virtual VisualFrameworkRegisterredRolePermissions   CreateVisualFrameworkRegisterredRolePermissions
                                        ( DataObjectBase Parent, bool ReadOnly )
        {
            return  new VisualFrameworkRegisterredRolePermissions(Parent, ReadOnly);
        }

        protected   internal    virtual VisualFrameworkRegisterredRolePermissionHistory CreateVisualFrameworkRegisterredRolePermissionHistory
                                        ( DataObjectBase Parent )
        {
            return  new VisualFrameworkRegisterredRolePermissionHistory(Parent);
        }

        protected   internal    virtual VisualFrameworkRegisterredRolePermissionHistories   CreateVisualFrameworkRegisterredRolePermissionHistories
                                        ()
        {
            return  new VisualFrameworkRegisterredRolePermissionHistories();
        }
    }
}
