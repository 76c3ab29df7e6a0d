/*
 * Builds tree objects for several model areas by handing construction to one of four area
 * factories and then wiring each new object into the tree. Element types looked up by ID are
 * served from the root's cache when already present; only on a miss is the factory called, after
 * which the object gets the manager's root, the given ID and a cache entry. Collection types are
 * always built new, given a freshly generated GUID and cached. History and history-list types take
 * the root passed by the caller instead of the manager's own, and are neither identified nor
 * cached. Each successful creation adds one to the counter that belongs to the factory used, so
 * the counters track factory output, not cache hits or null results.
 */
namespace AlnoLix.Tree
{
   using System;
   using System.Runtime.CompilerServices;

   public sealed partial class ClassFactoryManager
   {
      /// <summary>
      /// Builds a history entry through the application-data factory, which receives the parent.
      /// The root is then attached with SetRoot from the root argument, not from m_Root, so the
      /// entry follows whatever tree the caller names. A null from the factory is returned as is
      /// and leaves m_ObjectCountApplicationData untouched.
      /// </summary>
      internal ApplicationReportHistory CreateApplicationReportHistory(Root root, DataObjectBase Parent)
      {
         ApplicationReportHistory tmpInstance = m_FactoryApplicationData.CreateApplicationReportHistory(Parent);
         if (tmpInstance != null)
         {
            // SetRoot and the count both sit inside the null check, so a failed factory call
            // neither touches a null reference nor inflates the counter.
            tmpInstance.SetRoot(root);
            // Example: starting from 0, three successful history creations leave this counter at
            // 3, while a fourth call whose factory returns null still leaves it at 3.
            this.m_ObjectCountApplicationData = (long)(this.m_ObjectCountApplicationData + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Unlike the single history, the list factory call takes no arguments, so both root and
      /// parent are supplied afterwards through Init. The list gets no ID and no cache entry.
      /// </summary>
      internal ApplicationReportHistories CreateApplicationReportHistories(Root root, DataObjectBase Parent)
      {
         ApplicationReportHistories tmpInstance = m_FactoryApplicationData.CreateApplicationReportHistories();
         if (tmpInstance != null)
         {
            // Init runs only on a non-null result; a null list is returned uninitialized and is
            // not counted.
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountApplicationData = (long)(this.m_ObjectCountApplicationData + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Returns the AuthorizationObject cached under ID if one exists; otherwise asks the security
      /// factory for a new one and registers it. On a cache hit, Parent and ReadOnly are ignored
      /// and no counter changes. Two calls with the same ID therefore return the same instance and
      /// count it once.
      /// </summary>
      internal AuthorizationObject CreateAuthorizationObject(Guid ID, DataCollectionBase<AuthorizationObject> Parent, bool ReadOnly)
      {
         // The explicit cast keeps a null cache result as null. If the cache holds an object of
         // another type under this ID, the cast throws InvalidCastException instead of a new
         // object being created.
         AuthorizationObject tmpInstance = (AuthorizationObject)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            // This is reached only on a cache miss. Parent and ReadOnly go to the factory, while
            // the ID is applied by this manager afterwards.
            tmpInstance = m_FactorySecurity.CreateAuthorizationObject(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               // The object is counted under the security area because m_FactorySecurity built it;
               // the counter rises only when a new instance actually exists.
               this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
               // The new object is tied to the manager's own root, not to a caller-supplied one as
               // in the history methods.
               tmpInstance.Root(this.m_Root);
               // The ID is set before AddObject, which receives only the instance, so the object
               // already carries the requested ID when the cache gets it.
               tmpInstance.Identification(ID);
               // Caching here is what lets a later call with the same ID hit the lookup above
               // instead of building a duplicate. When the factory returns null nothing is cached,
               // so the next call with that ID tries the factory again.
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Builds a new AuthorizationObjects collection on every call, with no cache lookup, because
      /// the caller supplies no ID. For example, two calls yield two distinct collections with
      /// different generated GUIDs, two cache entries and a security counter raised by 2.
      /// </summary>
      internal AuthorizationObjects CreateAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
      {
         AuthorizationObjects tmpInstance = m_FactorySecurity.CreateAuthorizationObjects(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
            tmpInstance.Root(this.m_Root);
            // Guid.NewGuid gives each collection its own random identity, unrelated to its parent
            // or contents, and different on every call.
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Follows the same steps as the application-data history above, but uses the security
      /// factory and counts in m_ObjectCountSecurity.
      /// </summary>
      internal AuthorizationObjectHistory CreateAuthorizationObjectHistory(Root root, DataObjectBase Parent)
      {
         AuthorizationObjectHistory tmpInstance = m_FactorySecurity.CreateAuthorizationObjectHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Security-area history list: the factory takes no arguments, and Init supplies root and
      /// parent only after a non-null result.
      /// </summary>
      internal AuthorizationObjectHistories CreateAuthorizationObjectHistories(Root root, DataObjectBase Parent)
      {
         AuthorizationObjectHistories tmpInstance = m_FactorySecurity.CreateAuthorizationObjectHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Cache-first creation of a repository role through the security factory; a cache hit
      /// returns the stored instance with no change to the count.
      /// </summary>
      internal AuthorizationObjectRepositoryRole CreateAuthorizationObjectRepositoryRole(Guid ID, DataCollectionBase<AuthorizationObjectRepositoryRole> Parent, bool ReadOnly)
      {
         AuthorizationObjectRepositoryRole tmpInstance = (AuthorizationObjectRepositoryRole)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            // On a miss the factory gets Parent and ReadOnly. A null reply makes the method return
            // null without caching or counting.
            tmpInstance = m_FactorySecurity.CreateAuthorizationObjectRepositoryRole(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Always creates a fresh role collection with a generated ID; ReadOnly is passed through to
      /// the factory and not otherwise used here.
      /// </summary>
      internal AuthorizationObjectRepositoryRoles CreateAuthorizationObjectRepositoryRoles(DataObjectBase Parent, bool ReadOnly)
      {
         AuthorizationObjectRepositoryRoles tmpInstance = m_FactorySecurity.CreateAuthorizationObjectRepositoryRoles(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Security-area history entry bound to the caller's root; not cached, so repeated calls give
      /// separate objects.
      /// </summary>
      internal AuthorizationObjectRepositoryRoleHistory CreateAuthorizationObjectRepositoryRoleHistory(Root root, DataObjectBase Parent)
      {
         AuthorizationObjectRepositoryRoleHistory tmpInstance = m_FactorySecurity.CreateAuthorizationObjectRepositoryRoleHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Security-area history list, initialized with root and parent after the factory returns.
      /// </summary>
      internal AuthorizationObjectRepositoryRoleHistories CreateAuthorizationObjectRepositoryRoleHistories(Root root, DataObjectBase Parent)
      {
         AuthorizationObjectRepositoryRoleHistories tmpInstance = m_FactorySecurity.CreateAuthorizationObjectRepositoryRoleHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Cache-first creation of an AuthorizationObjectType, counted under the security counter
      /// only when the factory actually builds one.
      /// </summary>
      internal AuthorizationObjectType CreateAuthorizationObjectType(Guid ID, DataCollectionBase<AuthorizationObjectType> Parent, bool ReadOnly)
      {
         AuthorizationObjectType tmpInstance = (AuthorizationObjectType)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactorySecurity.CreateAuthorizationObjectType(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Fresh type collection on each call, identified by a new GUID and cached under it.
      /// </summary>
      internal AuthorizationObjectTypes CreateAuthorizationObjectTypes(DataObjectBase Parent, bool ReadOnly)
      {
         AuthorizationObjectTypes tmpInstance = m_FactorySecurity.CreateAuthorizationObjectTypes(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Although its name speaks of authorization, this element is built by the project factory
      /// and counted in m_ObjectCountProject, not the security counter.
      /// </summary>
      internal AuthorizationSettingValue CreateAuthorizationSettingValue(Guid ID, DataCollectionBase<AuthorizationSettingValue> Parent, bool ReadOnly)
      {
         AuthorizationSettingValue tmpInstance = (AuthorizationSettingValue)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            // On a cache miss the project factory is asked. A null reply leaves the method
            // returning null with no counter change and no cache entry.
            tmpInstance = m_FactoryProject.CreateAuthorizationSettingValue(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Project-area collection, created new on each call and cached under a random GUID.
      /// </summary>
      internal AuthorizationSettingValues CreateAuthorizationSettingValues(DataObjectBase Parent, bool ReadOnly)
      {
         AuthorizationSettingValues tmpInstance = m_FactoryProject.CreateAuthorizationSettingValues(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Project-area history entry bound to the caller's root through SetRoot.
      /// </summary>
      internal AuthorizationSettingValueHistory CreateAuthorizationSettingValueHistory(Root root, DataObjectBase Parent)
      {
         AuthorizationSettingValueHistory tmpInstance = m_FactoryProject.CreateAuthorizationSettingValueHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Project-area history list; Init passes root and parent because the factory call takes
      /// neither.
      /// </summary>
      internal AuthorizationSettingValueHistories CreateAuthorizationSettingValueHistories(Root root, DataObjectBase Parent)
      {
         AuthorizationSettingValueHistories tmpInstance = m_FactoryProject.CreateAuthorizationSettingValueHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Cache-first creation through the dashboard-framework factory; a new instance raises
      /// m_ObjectCountDashboardFramework by one.
      /// </summary>
      internal ContentProvider CreateContentProvider(Guid ID, DataCollectionBase<ContentProvider> Parent, bool ReadOnly)
      {
         ContentProvider tmpInstance = (ContentProvider)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactoryDashboardFramework.CreateContentProvider(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               // Example: if the counter reads 10 when this branch runs, it reads 11 afterwards. A
               // later cache hit on the same ID skips this branch and leaves it at 11.
               this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Dashboard-framework collection; unlike the element method above, it never consults the
      /// cache.
      /// </summary>
      internal ContentProviders CreateContentProviders(DataObjectBase Parent, bool ReadOnly)
      {
         ContentProviders tmpInstance = m_FactoryDashboardFramework.CreateContentProviders(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Dashboard-framework history entry. It is neither identified nor cached, so repeated calls
      /// always produce separate objects.
      /// </summary>
      internal ContentProviderHistory CreateContentProviderHistory(Root root, DataObjectBase Parent)
      {
         ContentProviderHistory tmpInstance = m_FactoryDashboardFramework.CreateContentProviderHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// History list for content providers, set up through Init once the factory returns a list.
      /// </summary>
      internal ContentProviderHistories CreateContentProviderHistories(Root root, DataObjectBase Parent)
      {
         ContentProviderHistories tmpInstance = m_FactoryDashboardFramework.CreateContentProviderHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Cache-first Dashboard creation. Parent here is typed as a collection of Dashboard, while
      /// the collection method below takes a plain DataObjectBase parent.
      /// </summary>
      internal Dashboard CreateDashboard(Guid ID, DataCollectionBase<Dashboard> Parent, bool ReadOnly)
      {
         Dashboard tmpInstance = (Dashboard)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactoryDashboardFramework.CreateDashboard(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Creates a new Dashboards collection on each call and registers it in the cache under a
      /// freshly generated GUID.
      /// </summary>
      internal Dashboards CreateDashboards(DataObjectBase Parent, bool ReadOnly)
      {
         Dashboards tmpInstance = m_FactoryDashboardFramework.CreateDashboards(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Dashboard history entry: the factory gets the parent, then SetRoot attaches the caller's
      /// root.
      /// </summary>
      internal DashboardHistory CreateDashboardHistory(Root root, DataObjectBase Parent)
      {
         DashboardHistory tmpInstance = m_FactoryDashboardFramework.CreateDashboardHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Dashboard history list, built by a factory call, then Init, then the count, with the last
      /// two skipped on null.
      /// </summary>
      internal DashboardHistories CreateDashboardHistories(Root root, DataObjectBase Parent)
      {
         DashboardHistories tmpInstance = m_FactoryDashboardFramework.CreateDashboardHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Catalog elements come from the dashboard-framework factory, while most of the catalog
      /// role, permission and setting types further down come from the project factory.
      /// </summary>
      internal DashboardCatalog CreateDashboardCatalog(Guid ID, DataCollectionBase<DashboardCatalog> Parent, bool ReadOnly)
      {
         DashboardCatalog tmpInstance = (DashboardCatalog)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactoryDashboardFramework.CreateDashboardCatalog(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Catalog collection with a generated ID, counted in the dashboard-framework counter.
      /// </summary>
      internal DashboardCatalogs CreateDashboardCatalogs(DataObjectBase Parent, bool ReadOnly)
      {
         DashboardCatalogs tmpInstance = m_FactoryDashboardFramework.CreateDashboardCatalogs(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Catalog history entry from the dashboard-framework factory, attached to the caller's root.
      /// </summary>
      internal DashboardCatalogHistory CreateDashboardCatalogHistory(Root root, DataObjectBase Parent)
      {
         DashboardCatalogHistory tmpInstance = m_FactoryDashboardFramework.CreateDashboardCatalogHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Catalog history list; a null from the factory skips both Init and the count.
      /// </summary>
      internal DashboardCatalogHistories CreateDashboardCatalogHistories(Root root, DataObjectBase Parent)
      {
         DashboardCatalogHistories tmpInstance = m_FactoryDashboardFramework.CreateDashboardCatalogHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Preferred-role elements use the project factory even though the catalog itself is a
      /// dashboard-framework object, so they raise m_ObjectCountProject.
      /// </summary>
      internal DashboardCatalogPreferredRole CreateDashboardCatalogPreferredRole(Guid ID, DataCollectionBase<DashboardCatalogPreferredRole> Parent, bool ReadOnly)
      {
         DashboardCatalogPreferredRole tmpInstance = (DashboardCatalogPreferredRole)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactoryProject.CreateDashboardCatalogPreferredRole(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Project-area collection of preferred roles, always freshly built, identified and cached.
      /// </summary>
      internal DashboardCatalogPreferredRoles CreateDashboardCatalogPreferredRoles(DataObjectBase Parent, bool ReadOnly)
      {
         DashboardCatalogPreferredRoles tmpInstance = m_FactoryProject.CreateDashboardCatalogPreferredRoles(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// History entry for preferred roles, counted under the project area.
      /// </summary>
      internal DashboardCatalogPreferredRoleHistory CreateDashboardCatalogPreferredRoleHistory(Root root, DataObjectBase Parent)
      {
         DashboardCatalogPreferredRoleHistory tmpInstance = m_FactoryProject.CreateDashboardCatalogPreferredRoleHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// History list for preferred roles; Init supplies root and parent.
      /// </summary>
      internal DashboardCatalogPreferredRoleHistories CreateDashboardCatalogPreferredRoleHistories(Root root, DataObjectBase Parent)
      {
         DashboardCatalogPreferredRoleHistories tmpInstance = m_FactoryProject.CreateDashboardCatalogPreferredRoleHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// This catalog permission element is built by the security factory and counted under
      /// security, unlike the other DashboardCatalog role, permission and setting types in this
      /// file, which go to the project factory.
      /// </summary>
      internal DashboardCatalogRegisterredRolePermission CreateDashboardCatalogRegisterredRolePermission(Guid ID, DataCollectionBase<DashboardCatalogRegisterredRolePermission> Parent, bool ReadOnly)
      {
         // As in every element method here, a cached object of another type under this ID makes
         // the cast throw.
         DashboardCatalogRegisterredRolePermission tmpInstance = (DashboardCatalogRegisterredRolePermission)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactorySecurity.CreateDashboardCatalogRegisterredRolePermission(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Security-area permission collection, with a fresh instance and GUID on each call.
      /// </summary>
      internal DashboardCatalogRegisterredRolePermissions CreateDashboardCatalogRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
      {
         DashboardCatalogRegisterredRolePermissions tmpInstance = m_FactorySecurity.CreateDashboardCatalogRegisterredRolePermissions(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Security-area history entry for these permissions, using the caller's root.
      /// </summary>
      internal DashboardCatalogRegisterredRolePermissionHistory CreateDashboardCatalogRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
      {
         DashboardCatalogRegisterredRolePermissionHistory tmpInstance = m_FactorySecurity.CreateDashboardCatalogRegisterredRolePermissionHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Security-area history list for these permissions, initialized after creation.
      /// </summary>
      internal DashboardCatalogRegisterredRolePermissionHistories CreateDashboardCatalogRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
      {
         DashboardCatalogRegisterredRolePermissionHistories tmpInstance = m_FactorySecurity.CreateDashboardCatalogRegisterredRolePermissionHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountSecurity = (long)(this.m_ObjectCountSecurity + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Cache-first role creation through the project factory.
      /// </summary>
      internal DashboardCatalogRole CreateDashboardCatalogRole(Guid ID, DataCollectionBase<DashboardCatalogRole> Parent, bool ReadOnly)
      {
         DashboardCatalogRole tmpInstance = (DashboardCatalogRole)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactoryProject.CreateDashboardCatalogRole(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
               // The manager's own m_Root is attached here, rather than a root argument like the
               // one the history methods take.
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Role collection with a new GUID on each call.
      /// </summary>
      internal DashboardCatalogRoles CreateDashboardCatalogRoles(DataObjectBase Parent, bool ReadOnly)
      {
         DashboardCatalogRoles tmpInstance = m_FactoryProject.CreateDashboardCatalogRoles(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Role history entry, counted under the project area only when the factory returns one.
      /// </summary>
      internal DashboardCatalogRoleHistory CreateDashboardCatalogRoleHistory(Root root, DataObjectBase Parent)
      {
         DashboardCatalogRoleHistory tmpInstance = m_FactoryProject.CreateDashboardCatalogRoleHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Role history list; Init follows a non-null result.
      /// </summary>
      internal DashboardCatalogRoleHistories CreateDashboardCatalogRoleHistories(Root root, DataObjectBase Parent)
      {
         DashboardCatalogRoleHistories tmpInstance = m_FactoryProject.CreateDashboardCatalogRoleHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Cache-first creation of a role's authorization-object entry through the project factory.
      /// ReadOnly matters only on a cache miss, since a cached instance is returned as stored.
      /// </summary>
      internal DashboardCatalogRoleAuthorizationObject CreateDashboardCatalogRoleAuthorizationObject(Guid ID, DataCollectionBase<DashboardCatalogRoleAuthorizationObject> Parent, bool ReadOnly)
      {
         DashboardCatalogRoleAuthorizationObject tmpInstance = (DashboardCatalogRoleAuthorizationObject)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactoryProject.CreateDashboardCatalogRoleAuthorizationObject(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Fresh collection on each call, counted in m_ObjectCountProject and cached under a
      /// generated GUID.
      /// </summary>
      internal DashboardCatalogRoleAuthorizationObjects CreateDashboardCatalogRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
      {
         DashboardCatalogRoleAuthorizationObjects tmpInstance = m_FactoryProject.CreateDashboardCatalogRoleAuthorizationObjects(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// History entry, bound to the caller's root and not cached.
      /// </summary>
      internal DashboardCatalogRoleAuthorizationObjectHistory CreateDashboardCatalogRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
      {
         DashboardCatalogRoleAuthorizationObjectHistory tmpInstance = m_FactoryProject.CreateDashboardCatalogRoleAuthorizationObjectHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// History list, initialized with root and parent after creation.
      /// </summary>
      internal DashboardCatalogRoleAuthorizationObjectHistories CreateDashboardCatalogRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent)
      {
         DashboardCatalogRoleAuthorizationObjectHistories tmpInstance = m_FactoryProject.CreateDashboardCatalogRoleAuthorizationObjectHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Cache-first role permission element. It parallels the security-built registered-role
      /// permission above but is built by the project factory and counted under the project area.
      /// </summary>
      internal DashboardCatalogRolePermission CreateDashboardCatalogRolePermission(Guid ID, DataCollectionBase<DashboardCatalogRolePermission> Parent, bool ReadOnly)
      {
         DashboardCatalogRolePermission tmpInstance = (DashboardCatalogRolePermission)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactoryProject.CreateDashboardCatalogRolePermission(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Role permission collection with a fresh GUID on each call.
      /// </summary>
      internal DashboardCatalogRolePermissions CreateDashboardCatalogRolePermissions(DataObjectBase Parent, bool ReadOnly)
      {
         DashboardCatalogRolePermissions tmpInstance = m_FactoryProject.CreateDashboardCatalogRolePermissions(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Role permission history entry using the caller's root.
      /// </summary>
      internal DashboardCatalogRolePermissionHistory CreateDashboardCatalogRolePermissionHistory(Root root, DataObjectBase Parent)
      {
         DashboardCatalogRolePermissionHistory tmpInstance = m_FactoryProject.CreateDashboardCatalogRolePermissionHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Role permission history list through Init.
      /// </summary>
      internal DashboardCatalogRolePermissionHistories CreateDashboardCatalogRolePermissionHistories(Root root, DataObjectBase Parent)
      {
         DashboardCatalogRolePermissionHistories tmpInstance = m_FactoryProject.CreateDashboardCatalogRolePermissionHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Cache-first role setting. Example: with an empty cache, the first call for ID X builds,
      /// identifies and caches the setting and raises the project counter by one, and a second call
      /// for X returns that same object with no further count.
      /// </summary>
      internal DashboardCatalogRoleSetting CreateDashboardCatalogRoleSetting(Guid ID, DataCollectionBase<DashboardCatalogRoleSetting> Parent, bool ReadOnly)
      {
         DashboardCatalogRoleSetting tmpInstance = (DashboardCatalogRoleSetting)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactoryProject.CreateDashboardCatalogRoleSetting(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Role setting collection, always newly built and cached.
      /// </summary>
      internal DashboardCatalogRoleSettings CreateDashboardCatalogRoleSettings(DataObjectBase Parent, bool ReadOnly)
      {
         DashboardCatalogRoleSettings tmpInstance = m_FactoryProject.CreateDashboardCatalogRoleSettings(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Role setting history entry; not identified, not cached.
      /// </summary>
      internal DashboardCatalogRoleSettingHistory CreateDashboardCatalogRoleSettingHistory(Root root, DataObjectBase Parent)
      {
         DashboardCatalogRoleSettingHistory tmpInstance = m_FactoryProject.CreateDashboardCatalogRoleSettingHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Role setting history list set up through Init.
      /// </summary>
      internal DashboardCatalogRoleSettingHistories CreateDashboardCatalogRoleSettingHistories(Root root, DataObjectBase Parent)
      {
         DashboardCatalogRoleSettingHistories tmpInstance = m_FactoryProject.CreateDashboardCatalogRoleSettingHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// User permission elements for catalogs are built by the project factory, while the folder
      /// user permission at the end uses the dashboard-framework factory.
      /// </summary>
      internal DashboardCatalogUserPermission CreateDashboardCatalogUserPermission(Guid ID, DataCollectionBase<DashboardCatalogUserPermission> Parent, bool ReadOnly)
      {
         DashboardCatalogUserPermission tmpInstance = (DashboardCatalogUserPermission)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactoryProject.CreateDashboardCatalogUserPermission(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// User permission collection with a generated ID.
      /// </summary>
      internal DashboardCatalogUserPermissions CreateDashboardCatalogUserPermissions(DataObjectBase Parent, bool ReadOnly)
      {
         DashboardCatalogUserPermissions tmpInstance = m_FactoryProject.CreateDashboardCatalogUserPermissions(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// User permission history entry bound to the caller's root.
      /// </summary>
      internal DashboardCatalogUserPermissionHistory CreateDashboardCatalogUserPermissionHistory(Root root, DataObjectBase Parent)
      {
         DashboardCatalogUserPermissionHistory tmpInstance = m_FactoryProject.CreateDashboardCatalogUserPermissionHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// User permission history list; a null from the factory is returned uninitialized.
      /// </summary>
      internal DashboardCatalogUserPermissionHistories CreateDashboardCatalogUserPermissionHistories(Root root, DataObjectBase Parent)
      {
         DashboardCatalogUserPermissionHistories tmpInstance = m_FactoryProject.CreateDashboardCatalogUserPermissionHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Cache-first user setting through the project factory.
      /// </summary>
      internal DashboardCatalogUserSetting CreateDashboardCatalogUserSetting(Guid ID, DataCollectionBase<DashboardCatalogUserSetting> Parent, bool ReadOnly)
      {
         DashboardCatalogUserSetting tmpInstance = (DashboardCatalogUserSetting)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactoryProject.CreateDashboardCatalogUserSetting(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// User setting collection, fresh on each call.
      /// </summary>
      internal DashboardCatalogUserSettings CreateDashboardCatalogUserSettings(DataObjectBase Parent, bool ReadOnly)
      {
         DashboardCatalogUserSettings tmpInstance = m_FactoryProject.CreateDashboardCatalogUserSettings(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// User setting history entry.
      /// </summary>
      internal DashboardCatalogUserSettingHistory CreateDashboardCatalogUserSettingHistory(Root root, DataObjectBase Parent)
      {
         DashboardCatalogUserSettingHistory tmpInstance = m_FactoryProject.CreateDashboardCatalogUserSettingHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// User setting history list, initialized after creation.
      /// </summary>
      internal DashboardCatalogUserSettingHistories CreateDashboardCatalogUserSettingHistories(Root root, DataObjectBase Parent)
      {
         DashboardCatalogUserSettingHistories tmpInstance = m_FactoryProject.CreateDashboardCatalogUserSettingHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountProject = (long)(this.m_ObjectCountProject + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Folder elements go back to the dashboard-framework factory and its counter.
      /// </summary>
      internal DashboardFolder CreateDashboardFolder(Guid ID, DataCollectionBase<DashboardFolder> Parent, bool ReadOnly)
      {
         DashboardFolder tmpInstance = (DashboardFolder)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactoryDashboardFramework.CreateDashboardFolder(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Folder collection, created new with a generated GUID and cached.
      /// </summary>
      internal DashboardFolders CreateDashboardFolders(DataObjectBase Parent, bool ReadOnly)
      {
         DashboardFolders tmpInstance = m_FactoryDashboardFramework.CreateDashboardFolders(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Folder history entry using the caller's root.
      /// </summary>
      internal DashboardFolderHistory CreateDashboardFolderHistory(Root root, DataObjectBase Parent)
      {
         DashboardFolderHistory tmpInstance = m_FactoryDashboardFramework.CreateDashboardFolderHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Folder history list through Init.
      /// </summary>
      internal DashboardFolderHistories CreateDashboardFolderHistories(Root root, DataObjectBase Parent)
      {
         DashboardFolderHistories tmpInstance = m_FactoryDashboardFramework.CreateDashboardFolderHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Cache-first folder role permission through the dashboard-framework factory.
      /// </summary>
      internal DashboardFolderRolePermission CreateDashboardFolderRolePermission(Guid ID, DataCollectionBase<DashboardFolderRolePermission> Parent, bool ReadOnly)
      {
         DashboardFolderRolePermission tmpInstance = (DashboardFolderRolePermission)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactoryDashboardFramework.CreateDashboardFolderRolePermission(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
      /// <summary>
      /// Folder role permission collection, fresh on each call.
      /// </summary>
      internal DashboardFolderRolePermissions CreateDashboardFolderRolePermissions(DataObjectBase Parent, bool ReadOnly)
      {
         DashboardFolderRolePermissions tmpInstance = m_FactoryDashboardFramework.CreateDashboardFolderRolePermissions(Parent, ReadOnly);
         if (tmpInstance != null)
         {
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
            tmpInstance.Root(this.m_Root);
            tmpInstance.Identification(Guid.NewGuid());
            this.m_Root.Cache.AddObject(tmpInstance);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Folder role permission history entry.
      /// </summary>
      internal DashboardFolderRolePermissionHistory CreateDashboardFolderRolePermissionHistory(Root root, DataObjectBase Parent)
      {
         DashboardFolderRolePermissionHistory tmpInstance = m_FactoryDashboardFramework.CreateDashboardFolderRolePermissionHistory(Parent);
         if (tmpInstance != null)
         {
            tmpInstance.SetRoot(root);
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
         }
         return tmpInstance;
      }
      /// <summary>
      /// Folder role permission history list.
      /// </summary>
      internal DashboardFolderRolePermissionHistories CreateDashboardFolderRolePermissionHistories(Root root, DataObjectBase Parent)
      {
         DashboardFolderRolePermissionHistories tmpInstance = m_FactoryDashboardFramework.CreateDashboardFolderRolePermissionHistories();
         if (tmpInstance != null)
         {
            tmpInstance.Init(root, Parent);
            this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
         }
         return tmpInstance;
      }

      /// <summary>
      /// Returns the cached folder user permission for ID, or builds one through the
      /// dashboard-framework factory, identifies it with ID and caches it.
      /// </summary>
      internal DashboardFolderUserPermission CreateDashboardFolderUserPermission(Guid ID, DataCollectionBase<DashboardFolderUserPermission> Parent, bool ReadOnly)
      {
         DashboardFolderUserPermission tmpInstance = (DashboardFolderUserPermission)this.m_Root.Cache.GetObject(ID);
         if (tmpInstance == null)
         {
            tmpInstance = m_FactoryDashboardFramework.CreateDashboardFolderUserPermission(Parent, ReadOnly);
            if (tmpInstance != null)
            {
               this.m_ObjectCountDashboardFramework = (long)(this.m_ObjectCountDashboardFramework + 1);
               tmpInstance.Root(this.m_Root);
               tmpInstance.Identification(ID);
               // Registering after identification keeps later lookups for this ID from reaching
               // the factory again.
               this.m_Root.Cache.AddObject(tmpInstance);
            }
         }
         return tmpInstance;
      }
   }
}
