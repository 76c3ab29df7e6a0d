/*
 * Wraps the dashboard, database-source, meta and modelling sub-factories so that every object they
 * build is counted, and most kinds are also given a root and an identity and registered in the
 * root cache. Item methods that take an ID ask m_Root.Cache for that ID first. On a hit they
 * return the cached instance, and they build a new one only on a miss. Collection methods always
 * build a new object and stamp it with a fresh Guid. History items and history collections are
 * bound to the root the caller passes in rather than to m_Root, get no identity and never enter
 * the cache. A null from a sub-factory is handed back unchanged, with no count and no cache entry.
 */
using System;

namespace AlnoLix.Tree
{
    public sealed partial class ClassFactoryManager
    {
        /// <summary>
        /// Builds a new permissions collection through the dashboard factory on every call. No
        /// cache lookup happens first, so two calls with the same Parent give two distinct
        /// collections, each with its own random Guid, and raise m_ObjectCountDashboardFramework by
        /// two.
        /// </summary>
        internal DashboardFolderUserPermissions CreateDashboardFolderUserPermissions(DataObjectBase Parent, bool ReadOnly)
        {
          DashboardFolderUserPermissions objectNew =
            m_FactoryDashboardFramework.CreateDashboardFolderUserPermissions(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            // The count rises only once the factory has produced an object, so a null result
            // leaves the count unchanged.
            m_ObjectCountDashboardFramework++;

            // Root and Identification run before AddObject. AddObject is given no key, so the
            // object must already carry its root and the ID by which the cache can later be asked
            // for it.
            objectNew.Root(m_Root);
            // A random Guid per call means no two collections built here share an identity in the
            // cache.
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Unlike the item and collection methods, a history entry is tied to the caller's root
        /// through SetRoot rather than to m_Root. It receives no identity and is not put into the
        /// cache, so repeated calls always yield separate objects, and each one is counted.
        /// </summary>
        internal DashboardFolderUserPermissionHistory CreateDashboardFolderUserPermissionHistory(Root root, DataObjectBase Parent)
        {
            DashboardFolderUserPermissionHistory objectNew = m_FactoryDashboardFramework.CreateDashboardFolderUserPermissionHistory(Parent);
          if (objectNew != null)
          {
              // SetRoot is the binding used for history objects; the cached types use Root(m_Root)
              // instead.
              objectNew.SetRoot(root);
              m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// The dashboard factory creates the history collection without arguments. The root and the
        /// parent reach it only through Init afterwards, so a collection returned from here is
        /// already bound to both.
        /// </summary>
        internal DashboardFolderUserPermissionHistories CreateDashboardFolderUserPermissionHistories(Root root, DataObjectBase Parent)
        {
            DashboardFolderUserPermissionHistories objectNew = m_FactoryDashboardFramework.CreateDashboardFolderUserPermissionHistories();
          if (objectNew != null)
          {
            // Init runs before the count is raised, and both are skipped when the factory returns
            // null.
            objectNew.Init(root, Parent);
            m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Get-or-create keyed by ID: m_Root.Cache is consulted first and a hit is returned as is,
        /// so Parent and ReadOnly matter only when a new layout has to be built. For example, a
        /// first call with ID G misses, then builds, counts and caches the layout under G. A second
        /// call with G returns that same instance and leaves m_ObjectCountDashboardFramework
        /// unchanged.
        /// </summary>
        internal DashboardLayout CreateDashboardLayout(
          Guid ID, DataCollectionBase<DashboardLayout> Parent, bool ReadOnly)
        {
          // The direct cast means an entry of another type stored under this ID raises
          // InvalidCastException instead of yielding null.
          DashboardLayout objectNew = (DashboardLayout) m_Root.Cache.GetObject(ID);

          // Only a miss leads to construction; the counter and the cache are touched on this path
          // alone.
          if (objectNew == null)
          {
            objectNew =
              m_FactoryDashboardFramework.CreateDashboardLayout(
                Parent, ReadOnly);

            // If the factory returns null nothing is cached, so a later call with the same ID
            // tries to build again.
            if (objectNew != null)
            {
              m_ObjectCountDashboardFramework++;

              objectNew.Root(m_Root);
              // The caller's ID, not a new Guid, becomes the identity, which is what lets the next
              // call with the same ID find this layout in the cache.
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Collection counterpart of CreateDashboardLayout, with no ID parameter and no cache
        /// lookup. Each call makes and caches a new layouts collection under a fresh Guid and
        /// counts it in m_ObjectCountDashboardFramework.
        /// </summary>
        internal DashboardLayouts CreateDashboardLayouts(DataObjectBase Parent, bool ReadOnly)
        {
          DashboardLayouts objectNew =
            m_FactoryDashboardFramework.CreateDashboardLayouts(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountDashboardFramework++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// History entries for layouts follow the same path as the folder-permission ones: built
        /// from Parent, bound to the supplied root, counted and never cached.
        /// </summary>
        internal DashboardLayoutHistory CreateDashboardLayoutHistory(Root root, DataObjectBase Parent)
        {
            DashboardLayoutHistory objectNew = m_FactoryDashboardFramework.CreateDashboardLayoutHistory(Parent);
          if (objectNew != null)
          {
              objectNew.SetRoot(root);
              m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// A parameterless factory call is followed by Init(root, Parent); a null from the factory
        /// skips both Init and the count.
        /// </summary>
        internal DashboardLayoutHistories CreateDashboardLayoutHistories(Root root, DataObjectBase Parent)
        {
            DashboardLayoutHistories objectNew = m_FactoryDashboardFramework.CreateDashboardLayoutHistories();
          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Same get-or-create by ID as the layout method, typed to role permissions. A cached role
        /// permission is returned even when this call passes a different Parent or ReadOnly value,
        /// because those reach the factory only on a miss.
        /// </summary>
        internal DashboardRolePermission CreateDashboardRolePermission(
          Guid ID, DataCollectionBase<DashboardRolePermission> Parent,
          bool ReadOnly)
        {
          DashboardRolePermission objectNew =
            (DashboardRolePermission) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryDashboardFramework.CreateDashboardRolePermission(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              // The dashboard counter tracks objects actually built, so cache hits on this ID
              // never increase it.
              m_ObjectCountDashboardFramework++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Always produces a new collection. Because the Guid is random, calling this twice for one
        /// parent yields two cache entries with different identities.
        /// </summary>
        internal DashboardRolePermissions CreateDashboardRolePermissions(
          DataObjectBase Parent, bool ReadOnly)
        {
          DashboardRolePermissions objectNew =
            m_FactoryDashboardFramework.CreateDashboardRolePermissions(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountDashboardFramework++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Role-permission history item bound to the caller's root; whatever m_Root holds plays no
        /// part here.
        /// </summary>
        internal DashboardRolePermissionHistory CreateDashboardRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            DashboardRolePermissionHistory objectNew = m_FactoryDashboardFramework.CreateDashboardRolePermissionHistory(Parent);
          if (objectNew != null)
          {
              objectNew.SetRoot(root);
              m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Role-permission history collection; Init receives root and Parent together, in that
        /// order, before it is counted.
        /// </summary>
        internal DashboardRolePermissionHistories CreateDashboardRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            DashboardRolePermissionHistories objectNew = m_FactoryDashboardFramework.CreateDashboardRolePermissionHistories();
          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Theme lookup-or-build keyed by the caller's ID. For example, with ID T absent from the
        /// cache, the factory builds a theme, the count rises by one and T is stored. Any later
        /// call with T returns the stored theme without reaching the factory.
        /// </summary>
        internal DashboardTheme CreateDashboardTheme(
          Guid ID, DataCollectionBase<DashboardTheme> Parent, bool ReadOnly)
        {
          DashboardTheme objectNew = (DashboardTheme) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryDashboardFramework.CreateDashboardTheme(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountDashboardFramework++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Each call yields a new themes collection, stamped with Guid.NewGuid and added to the
        /// cache once its root is set.
        /// </summary>
        internal DashboardThemes CreateDashboardThemes(
          DataObjectBase Parent, bool ReadOnly)
        {
          DashboardThemes objectNew =
            m_FactoryDashboardFramework.CreateDashboardThemes(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountDashboardFramework++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Theme history entry: only SetRoot and the count follow the factory call, so this method
        /// gives the entry no identity of its own.
        /// </summary>
        internal DashboardThemeHistory CreateDashboardThemeHistory(Root root, DataObjectBase Parent)
        {
            DashboardThemeHistory objectNew = m_FactoryDashboardFramework.CreateDashboardThemeHistory(Parent);
          if (objectNew != null)
          {
              objectNew.SetRoot(root);
              m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// The factory creates the theme history collection unbound, and Init then binds it to root
        /// and Parent.
        /// </summary>
        internal DashboardThemeHistories CreateDashboardThemeHistories(Root root, DataObjectBase Parent)
        {
            DashboardThemeHistories objectNew = m_FactoryDashboardFramework.CreateDashboardThemeHistories();
          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Cached-by-ID creation for dashboard user permissions; the factory and the counter are
        /// reached only when the cache holds nothing under ID.
        /// </summary>
        internal DashboardUserPermission CreateDashboardUserPermission(
          Guid ID, DataCollectionBase<DashboardUserPermission> Parent,
          bool ReadOnly)
        {
          DashboardUserPermission objectNew =
            (DashboardUserPermission) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryDashboardFramework.CreateDashboardUserPermission(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountDashboardFramework++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Creates a fresh user-permissions collection on each call; unlike the item method, it
        /// never returns an existing object.
        /// </summary>
        internal DashboardUserPermissions CreateDashboardUserPermissions(
          DataObjectBase Parent, bool ReadOnly)
        {
          DashboardUserPermissions objectNew =
            m_FactoryDashboardFramework.CreateDashboardUserPermissions(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountDashboardFramework++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// User-permission history entry. It is not registered in the cache, so these Create
        /// methods cannot later hand it back by identity.
        /// </summary>
        internal DashboardUserPermissionHistory CreateDashboardUserPermissionHistory(Root root, DataObjectBase Parent)
        {
            DashboardUserPermissionHistory objectNew = m_FactoryDashboardFramework.CreateDashboardUserPermissionHistory(Parent);
          if (objectNew != null)
          {
              objectNew.SetRoot(root);
              m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// User-permission history collection, bound to root and Parent by Init and then counted.
        /// </summary>
        internal DashboardUserPermissionHistories CreateDashboardUserPermissionHistories(Root root, DataObjectBase Parent)
        {
            DashboardUserPermissionHistories objectNew = m_FactoryDashboardFramework.CreateDashboardUserPermissionHistories();
          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Widget get-or-create. A new widget receives the requested ID as its identity, so on a
        /// hit or a miss the caller gets the object the cache holds under that ID.
        /// </summary>
        internal DashboardWidget CreateDashboardWidget(
          Guid ID, DataCollectionBase<DashboardWidget> Parent, bool ReadOnly)
        {
          DashboardWidget objectNew = (DashboardWidget) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryDashboardFramework.CreateDashboardWidget(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountDashboardFramework++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// New widgets collection per call, with a random identity; the cache gains one entry and
        /// the dashboard count rises by one each time.
        /// </summary>
        internal DashboardWidgets CreateDashboardWidgets(
          DataObjectBase Parent, bool ReadOnly)
        {
          DashboardWidgets objectNew =
            m_FactoryDashboardFramework.CreateDashboardWidgets(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountDashboardFramework++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Widget history entry: built from Parent, rooted at the supplied root and counted, with
        /// no cache step.
        /// </summary>
        internal DashboardWidgetHistory CreateDashboardWidgetHistory(Root root, DataObjectBase Parent)
        {
            DashboardWidgetHistory objectNew = m_FactoryDashboardFramework.CreateDashboardWidgetHistory(Parent);
          if (objectNew != null)
          {
              objectNew.SetRoot(root);
              m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Widget history collection; nothing is added to the cache, so each call returns a
        /// separate instance.
        /// </summary>
        internal DashboardWidgetHistories CreateDashboardWidgetHistories(Root root, DataObjectBase Parent)
        {
            DashboardWidgetHistories objectNew = m_FactoryDashboardFramework.CreateDashboardWidgetHistories();
          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Widget-layout lookup-or-build on the shared root cache. Parent is typed to a
        /// widget-layout collection and is forwarded only when the ID misses.
        /// </summary>
        internal DashboardWidgetLayout CreateDashboardWidgetLayout(
          Guid ID, DataCollectionBase<DashboardWidgetLayout> Parent, bool ReadOnly)
        {
          DashboardWidgetLayout objectNew = (DashboardWidgetLayout) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryDashboardFramework.CreateDashboardWidgetLayout(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountDashboardFramework++;

              // Root is set before Identification and the cache insert, matching every other
              // cached type in this class.
              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Fresh widget-layouts collection under Guid.NewGuid, counted against the dashboard
        /// factory.
        /// </summary>
        internal DashboardWidgetLayouts CreateDashboardWidgetLayouts(DataObjectBase Parent, bool ReadOnly)
        {
          DashboardWidgetLayouts objectNew =
            m_FactoryDashboardFramework.CreateDashboardWidgetLayouts(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountDashboardFramework++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Widget-layout history entry, bound through SetRoot and counted only when the factory
        /// returns an object.
        /// </summary>
        internal DashboardWidgetLayoutHistory CreateDashboardWidgetLayoutHistory(Root root, DataObjectBase Parent)
        {
            DashboardWidgetLayoutHistory objectNew = m_FactoryDashboardFramework.CreateDashboardWidgetLayoutHistory(Parent);
          if (objectNew != null)
          {
              objectNew.SetRoot(root);
              m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Widget-layout history collection built without arguments and then initialised with root
        /// and Parent.
        /// </summary>
        internal DashboardWidgetLayoutHistories CreateDashboardWidgetLayoutHistories(Root root, DataObjectBase Parent)
        {
            DashboardWidgetLayoutHistories objectNew = m_FactoryDashboardFramework.CreateDashboardWidgetLayoutHistories();
          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Widget-network get-or-create; a repeated ID returns the first network built for it
        /// instead of a second one.
        /// </summary>
        internal DashboardWidgetNetwork CreateDashboardWidgetNetwork(
          Guid ID, DataCollectionBase<DashboardWidgetNetwork> Parent, bool ReadOnly)
        {
          DashboardWidgetNetwork objectNew = (DashboardWidgetNetwork) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryDashboardFramework.CreateDashboardWidgetNetwork(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountDashboardFramework++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Widget-networks collection, always new, never looked up by ID.
        /// </summary>
        internal DashboardWidgetNetworks CreateDashboardWidgetNetworks(DataObjectBase Parent, bool ReadOnly)
        {
          DashboardWidgetNetworks objectNew =
            m_FactoryDashboardFramework.CreateDashboardWidgetNetworks(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountDashboardFramework++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Widget-network history entry; the factory receives Parent, and this method supplies only
        /// the root and the count.
        /// </summary>
        internal DashboardWidgetNetworkHistory CreateDashboardWidgetNetworkHistory(Root root, DataObjectBase Parent)
        {
            DashboardWidgetNetworkHistory objectNew = m_FactoryDashboardFramework.CreateDashboardWidgetNetworkHistory(Parent);
          if (objectNew != null)
          {
              objectNew.SetRoot(root);
              m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Widget-network history collection, bound by Init and counted in the dashboard counter.
        /// </summary>
        internal DashboardWidgetNetworkHistories CreateDashboardWidgetNetworkHistories(Root root, DataObjectBase Parent)
        {
            DashboardWidgetNetworkHistories objectNew = m_FactoryDashboardFramework.CreateDashboardWidgetNetworkHistories();
          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Widget-network-node get-or-create keyed by ID, with the same hit and miss behaviour as
        /// the other dashboard items.
        /// </summary>
        internal DashboardWidgetNetworkNode CreateDashboardWidgetNetworkNode(
          Guid ID, DataCollectionBase<DashboardWidgetNetworkNode> Parent, bool ReadOnly)
        {
          DashboardWidgetNetworkNode objectNew = (DashboardWidgetNetworkNode) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryDashboardFramework.CreateDashboardWidgetNetworkNode(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountDashboardFramework++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Each call builds a new widget-network-nodes collection, registered in the cache under a
        /// random Guid.
        /// </summary>
        internal DashboardWidgetNetworkNodes CreateDashboardWidgetNetworkNodes(DataObjectBase Parent, bool ReadOnly)
        {
          DashboardWidgetNetworkNodes objectNew =
            m_FactoryDashboardFramework.CreateDashboardWidgetNetworkNodes(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountDashboardFramework++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Node history entry tied to the caller's root and not cached.
        /// </summary>
        internal DashboardWidgetNetworkNodeHistory CreateDashboardWidgetNetworkNodeHistory(Root root, DataObjectBase Parent)
        {
            DashboardWidgetNetworkNodeHistory objectNew = m_FactoryDashboardFramework.CreateDashboardWidgetNetworkNodeHistory(Parent);
          if (objectNew != null)
          {
              objectNew.SetRoot(root);
              m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Node history collection, the last dashboard type here, initialised with root and Parent
        /// before it is counted.
        /// </summary>
        internal DashboardWidgetNetworkNodeHistories CreateDashboardWidgetNetworkNodeHistories(Root root, DataObjectBase Parent)
        {
            DashboardWidgetNetworkNodeHistories objectNew = m_FactoryDashboardFramework.CreateDashboardWidgetNetworkNodeHistories();
          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountDashboardFramework++;
          }
          return objectNew;
        }

        /// <summary>
        /// Same lookup-or-build shape, but the object comes from m_FactoryDatabaseSource and is
        /// counted in m_ObjectCountDatabaseSource, so the dashboard and database-source counts grow
        /// independently.
        /// </summary>
        internal DatabaseAuthenticationType CreateDatabaseAuthenticationType(
          Guid ID, DataCollectionBase<DatabaseAuthenticationType> Parent, bool ReadOnly)
        {
          DatabaseAuthenticationType objectNew =
            (DatabaseAuthenticationType) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryDatabaseSource.CreateDatabaseAuthenticationType(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              // Database-source counter, separate from the dashboard one used above.
              m_ObjectCountDatabaseSource++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// New authentication-types collection from the database-source factory, with a fresh Guid
        /// and a cache entry.
        /// </summary>
        internal DatabaseAuthenticationTypes CreateDatabaseAuthenticationTypes(
          DataObjectBase Parent, bool ReadOnly)
        {
          DatabaseAuthenticationTypes objectNew =
            m_FactoryDatabaseSource.CreateDatabaseAuthenticationTypes(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountDatabaseSource++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Database-provider get-or-create. A hit returns the cached provider and skips
        /// m_FactoryDatabaseSource entirely.
        /// </summary>
        internal DatabaseProvider CreateDatabaseProvider(
          Guid ID, DataCollectionBase<DatabaseProvider> Parent, bool ReadOnly)
        {
          DatabaseProvider objectNew = (DatabaseProvider) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryDatabaseSource.CreateDatabaseProvider(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountDatabaseSource++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Providers collection, always newly built and cached under a random identity.
        /// </summary>
        internal DatabaseProviders CreateDatabaseProviders(
          DataObjectBase Parent, bool ReadOnly)
        {
          DatabaseProviders objectNew =
            m_FactoryDatabaseSource.CreateDatabaseProviders(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountDatabaseSource++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Provider history entry: SetRoot with the supplied root, then the database-source count,
        /// with no cache step.
        /// </summary>
        internal DatabaseProviderHistory CreateDatabaseProviderHistory(
          Root root, DataObjectBase Parent)
        {
          DatabaseProviderHistory objectNew =
            m_FactoryDatabaseSource.CreateDatabaseProviderHistory(Parent);

          if (objectNew != null)
          {
            objectNew.SetRoot(root);
            m_ObjectCountDatabaseSource++;
          }
          return objectNew;
        }

        /// <summary>
        /// Provider history collection, created unbound by the factory and then bound through Init.
        /// </summary>
        internal DatabaseProviderHistories CreateDatabaseProviderHistories(
          Root root, DataObjectBase Parent)
        {
          DatabaseProviderHistories objectNew =
            m_FactoryDatabaseSource.CreateDatabaseProviderHistories();

          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountDatabaseSource++;
          }
          return objectNew;
        }

        /// <summary>
        /// Provider-authentication lookup-or-build; ReadOnly affects only an object built on a
        /// miss, not one already cached.
        /// </summary>
        internal DatabaseProviderAuthentication CreateDatabaseProviderAuthentication(
          Guid ID, DataCollectionBase<DatabaseProviderAuthentication> Parent,
          bool ReadOnly)
        {
          DatabaseProviderAuthentication objectNew =
            (DatabaseProviderAuthentication) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryDatabaseSource.CreateDatabaseProviderAuthentication(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountDatabaseSource++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Provider-authentications collection, new on each call and counted against the database
        /// source.
        /// </summary>
        internal DatabaseProviderAuthentications CreateDatabaseProviderAuthentications(
          DataObjectBase Parent, bool ReadOnly)
        {
          DatabaseProviderAuthentications objectNew =
            m_FactoryDatabaseSource.CreateDatabaseProviderAuthentications(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountDatabaseSource++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Provider-authentication history entry, rooted at the caller's root and left out of the
        /// cache.
        /// </summary>
        internal DatabaseProviderAuthenticationHistory CreateDatabaseProviderAuthenticationHistory(
          Root root, DataObjectBase Parent)
        {
          DatabaseProviderAuthenticationHistory objectNew =
            m_FactoryDatabaseSource.CreateDatabaseProviderAuthenticationHistory(
              Parent);

          if (objectNew != null)
          {
            objectNew.SetRoot(root);
            m_ObjectCountDatabaseSource++;
          }
          return objectNew;
        }

        /// <summary>
        /// Provider-authentication history collection bound to root and Parent by Init.
        /// </summary>
        internal DatabaseProviderAuthenticationHistories CreateDatabaseProviderAuthenticationHistories(
          Root root, DataObjectBase Parent)
        {
          DatabaseProviderAuthenticationHistories objectNew =
            m_FactoryDatabaseSource.CreateDatabaseProviderAuthenticationHistories();

          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountDatabaseSource++;
          }
          return objectNew;
        }

        /// <summary>
        /// Provider-data-type get-or-create keyed by ID on the shared root cache.
        /// </summary>
        internal DatabaseProviderDataType CreateDatabaseProviderDataType(
          Guid ID, DataCollectionBase<DatabaseProviderDataType> Parent,
          bool ReadOnly)
        {
          DatabaseProviderDataType objectNew =
            (DatabaseProviderDataType) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryDatabaseSource.CreateDatabaseProviderDataType(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountDatabaseSource++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// New provider-data-types collection with a random Guid, added to the cache after its root
        /// is set.
        /// </summary>
        internal DatabaseProviderDataTypes CreateDatabaseProviderDataTypes(
          DataObjectBase Parent, bool ReadOnly)
        {
          DatabaseProviderDataTypes objectNew =
            m_FactoryDatabaseSource.CreateDatabaseProviderDataTypes(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountDatabaseSource++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Data-type history entry; the factory gets Parent, and this method adds only SetRoot and
        /// the count.
        /// </summary>
        internal DatabaseProviderDataTypeHistory CreateDatabaseProviderDataTypeHistory(
          Root root, DataObjectBase Parent)
        {
          DatabaseProviderDataTypeHistory objectNew =
            m_FactoryDatabaseSource.CreateDatabaseProviderDataTypeHistory(
              Parent);

          if (objectNew != null)
          {
            objectNew.SetRoot(root);
            m_ObjectCountDatabaseSource++;
          }
          return objectNew;
        }

        /// <summary>
        /// Data-type history collection, initialised and counted only when the factory returns one.
        /// </summary>
        internal DatabaseProviderDataTypeHistories CreateDatabaseProviderDataTypeHistories(
          Root root, DataObjectBase Parent)
        {
          DatabaseProviderDataTypeHistories objectNew =
            m_FactoryDatabaseSource.CreateDatabaseProviderDataTypeHistories();

          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountDatabaseSource++;
          }
          return objectNew;
        }

        /// <summary>
        /// Provider-type lookup-or-build. Example: ID P missing from the cache means one factory
        /// call, one count and one cache entry under P, while a cached P means none of these.
        /// </summary>
        internal DatabaseProviderType CreateDatabaseProviderType(
          Guid ID, DataCollectionBase<DatabaseProviderType> Parent, bool ReadOnly)
        {
          DatabaseProviderType objectNew =
            (DatabaseProviderType) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryDatabaseSource.CreateDatabaseProviderType(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountDatabaseSource++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Provider-types collection, always new, with its identity drawn from Guid.NewGuid.
        /// </summary>
        internal DatabaseProviderTypes CreateDatabaseProviderTypes(
          DataObjectBase Parent, bool ReadOnly)
        {
          DatabaseProviderTypes objectNew =
            m_FactoryDatabaseSource.CreateDatabaseProviderTypes(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountDatabaseSource++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Provider-type history entry bound to the supplied root, not to m_Root.
        /// </summary>
        internal DatabaseProviderTypeHistory CreateDatabaseProviderTypeHistory(
          Root root, DataObjectBase Parent)
        {
          DatabaseProviderTypeHistory objectNew =
            m_FactoryDatabaseSource.CreateDatabaseProviderTypeHistory(
              Parent);

          if (objectNew != null)
          {
            objectNew.SetRoot(root);
            m_ObjectCountDatabaseSource++;
          }
          return objectNew;
        }

        /// <summary>
        /// Provider-type history collection, the last database-source type here, bound through
        /// Init.
        /// </summary>
        internal DatabaseProviderTypeHistories CreateDatabaseProviderTypeHistories(
          Root root, DataObjectBase Parent)
        {
          DatabaseProviderTypeHistories objectNew =
            m_FactoryDatabaseSource.CreateDatabaseProviderTypeHistories();

          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountDatabaseSource++;
          }
          return objectNew;
        }

        /// <summary>
        /// Uses the general m_Factory and m_ObjectCount rather than a domain-specific pair;
        /// otherwise it follows the same cache-first construction.
        /// </summary>
        internal MetaDataType CreateMetaDataType(
          Guid ID, DataCollectionBase<MetaDataType> Parent, bool ReadOnly)
        {
          MetaDataType objectNew = (MetaDataType) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_Factory.CreateMetaDataType(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCount++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// New meta data-types collection from m_Factory, with a random identity and a cache entry.
        /// </summary>
        internal MetaDataTypes CreateMetaDataTypes(
          DataObjectBase Parent, bool ReadOnly)
        {
          MetaDataTypes objectNew =
            m_Factory.CreateMetaDataTypes(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCount++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Meta table-type get-or-create; an existing cache entry under ID is returned without
        /// calling m_Factory.
        /// </summary>
        internal MetaTableType CreateMetaTableType(
          Guid ID, DataCollectionBase<MetaTableType> Parent, bool ReadOnly)
        {
          MetaTableType objectNew = (MetaTableType) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_Factory.CreateMetaTableType(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCount++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Meta table-types collection, always new and counted in m_ObjectCount.
        /// </summary>
        internal MetaTableTypes CreateMetaTableTypes(
          DataObjectBase Parent, bool ReadOnly)
        {
          MetaTableTypes objectNew =
            m_Factory.CreateMetaTableTypes(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCount++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }


        /// <summary>
        /// Uses the modelling factory and m_ObjectCountModelling. The cache is shared with every
        /// other domain through m_Root.Cache, so an ID already held by an object of another type
        /// hits here and fails the cast to Model.
        /// </summary>
        internal Model CreateModel(
          Guid ID, DataCollectionBase<Model> Parent, bool ReadOnly)
        {
          Model objectNew = (Model) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryModelling.CreateModel(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountModelling++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Models collection: one factory call, one count and one fresh Guid per call, with the
        /// cache insert last.
        /// </summary>
        internal Models CreateModels(DataObjectBase Parent, bool ReadOnly)
        {
          Models objectNew =
            m_FactoryModelling.CreateModels(Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountModelling++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Model history entry, bound to the supplied root and counted in the modelling counter,
        /// never cached.
        /// </summary>
        internal ModelHistory CreateModelHistory(Root root, DataObjectBase Parent)
        {
            ModelHistory objectNew = m_FactoryModelling.CreateModelHistory(Parent);
          if (objectNew != null)
          {
              objectNew.SetRoot(root);
              m_ObjectCountModelling++;
          }
          return objectNew;
        }

        /// <summary>
        /// Model history collection built without arguments, then initialised with root and Parent.
        /// </summary>
        internal ModelHistories CreateModelHistories(Root root, DataObjectBase Parent)
        {
            ModelHistories objectNew = m_FactoryModelling.CreateModelHistories();
          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountModelling++;
          }
          return objectNew;
        }

        /// <summary>
        /// Application-view get-or-create, keyed by the caller's ID on the shared cache.
        /// </summary>
        internal ModelApplicationView CreateModelApplicationView(
          Guid ID, DataCollectionBase<ModelApplicationView> Parent, bool ReadOnly)
        {
          ModelApplicationView objectNew = (ModelApplicationView) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryModelling.CreateModelApplicationView(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountModelling++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// New application-views collection under a random identity, counted against modelling.
        /// </summary>
        internal ModelApplicationViews CreateModelApplicationViews(DataObjectBase Parent, bool ReadOnly)
        {
          ModelApplicationViews objectNew =
            m_FactoryModelling.CreateModelApplicationViews(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountModelling++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Application-view history entry; no identity is assigned, so it stays outside the
        /// ID-keyed cache.
        /// </summary>
        internal ModelApplicationViewHistory CreateModelApplicationViewHistory(Root root, DataObjectBase Parent)
        {
            ModelApplicationViewHistory objectNew = m_FactoryModelling.CreateModelApplicationViewHistory(Parent);
          if (objectNew != null)
          {
              objectNew.SetRoot(root);
              m_ObjectCountModelling++;
          }
          return objectNew;
        }

        /// <summary>
        /// Application-view history collection bound through Init and then counted.
        /// </summary>
        internal ModelApplicationViewHistories CreateModelApplicationViewHistories(Root root, DataObjectBase Parent)
        {
            ModelApplicationViewHistories objectNew = m_FactoryModelling.CreateModelApplicationViewHistories();
          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountModelling++;
          }
          return objectNew;
        }

        /// <summary>
        /// Model-attribute lookup-or-build; a hit returns the cached attribute and does not change
        /// m_ObjectCountModelling.
        /// </summary>
        internal ModelAttribute CreateModelAttribute(
          Guid ID, DataCollectionBase<ModelAttribute> Parent, bool ReadOnly)
        {
          ModelAttribute objectNew = (ModelAttribute) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryModelling.CreateModelAttribute(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountModelling++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Model-attributes collection, rebuilt on every call rather than looked up.
        /// </summary>
        internal ModelAttributes CreateModelAttributes(
          DataObjectBase Parent, bool ReadOnly)
        {
          ModelAttributes objectNew =
            m_FactoryModelling.CreateModelAttributes(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountModelling++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

        /// <summary>
        /// Attribute history entry; the factory receives Parent, and the root comes from the
        /// caller.
        /// </summary>
        internal ModelAttributeHistory CreateModelAttributeHistory(
          Root root, DataObjectBase Parent)
        {
            ModelAttributeHistory objectNew = m_FactoryModelling.CreateModelAttributeHistory(
            Parent);

          if (objectNew != null)
          {
              objectNew.SetRoot(root);
              m_ObjectCountModelling++;
          }
          return objectNew;
        }

        /// <summary>
        /// Attribute history collection, initialised with root and Parent when the factory returns
        /// one.
        /// </summary>
        internal ModelAttributeHistories CreateModelAttributeHistories(
          Root root, DataObjectBase Parent)
        {
            ModelAttributeHistories objectNew = m_FactoryModelling.CreateModelAttributeHistories();
          if (objectNew != null)
          {
            objectNew.Init(root, Parent);
            m_ObjectCountModelling++;
          }
          return objectNew;
        }

        /// <summary>
        /// Attribute-table get-or-create. On a miss the new table takes ID as its identity and is
        /// cached under it for later calls.
        /// </summary>
        internal ModelAttributeTable CreateModelAttributeTable(
          Guid ID, DataCollectionBase<ModelAttributeTable> Parent, bool ReadOnly)
        {
          ModelAttributeTable objectNew =
            (ModelAttributeTable) m_Root.Cache.GetObject(ID);

          if (objectNew == null)
          {
            objectNew =
              m_FactoryModelling.CreateModelAttributeTable(
                Parent, ReadOnly);

            if (objectNew != null)
            {
              m_ObjectCountModelling++;

              objectNew.Root(m_Root);
              objectNew.Identification(ID);

              m_Root.Cache.AddObject(objectNew);
            }
          }
          return objectNew;
        }

        /// <summary>
        /// Attribute-tables collection, the final modelling type here: a new object with a random
        /// Guid, counted and then cached.
        /// </summary>
        internal ModelAttributeTables CreateModelAttributeTables(
          DataObjectBase Parent, bool ReadOnly)
        {
          ModelAttributeTables objectNew =
            m_FactoryModelling.CreateModelAttributeTables(
              Parent, ReadOnly);

          if (objectNew != null)
          {
            m_ObjectCountModelling++;

            objectNew.Root(m_Root);
            objectNew.Identification(Guid.NewGuid());

            m_Root.Cache.AddObject(objectNew);
          }

          return objectNew;
        }

    }
}
