/*
 * Builds the tree's booking, store, role, permission, setting and participation objects by handing
 * construction to three factories and raising the counter that belongs to whichever factory was
 * used. Single items requested by Guid are looked up in m_Root.Cache first and reused when found.
 * Otherwise they are built, bound to m_Root, given that Guid and added to the cache. Collections
 * are always built fresh under a new random Guid and cached the same way. History objects and
 * history collections are bound to the Root the caller passes in, and they never get an identity
 * or a cache entry.
 */
using System;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerConnect;

namespace AlnoLix.Tree {
  public sealed partial class ClassFactoryManager {
    /// <summary>
    /// Returns the cached object for ID when there is one, so repeated calls with the same ID share
    /// one instance and Parent and ReadOnly are ignored on a hit. For example, a first call with ID
    /// g builds an object, raises m_ObjectCountApplicationData from n to n+1 and caches it. A
    /// second call with g returns that same object and leaves the count at n+1.
    /// </summary>
    internal ApplicationAccountProperty CreateApplicationAccountProperty(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      // This is a direct cast, so an object of another type stored under ID makes it throw
      // InvalidCastException. The null check below treats a null result as a cache miss and goes
      // on to create a new object.
      ApplicationAccountProperty Instance = (ApplicationAccountProperty)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        // A null from the factory is returned to the caller as is, with nothing counted, bound or
        // cached.
        Instance = m_FactoryApplicationData.CreateApplicationAccountProperty(Parent, ReadOnly);
        if (Instance != null) {
          // The counter rises only for newly built objects, never for cache hits.
          m_ObjectCountApplicationData++;
          Instance.Root(m_Root);
          // Root and identity are assigned before AddObject, so the cache receives an object that
          // already carries the ID that later lookups use.
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// There is no cache lookup here. Each call builds a new collection, gives it a fresh random
    /// Guid and caches it, so two calls for the same Parent yield two distinct collections and two
    /// cache entries.
    /// </summary>
    internal ApplicationAccountPropertys CreateApplicationAccountPropertys(DataObjectBase Parent, bool ReadOnly) {
      ApplicationAccountPropertys Instance = m_FactoryApplicationData.CreateApplicationAccountPropertys(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountApplicationData++;
        Instance.Root(m_Root);
        // Guid.NewGuid makes the identity unique per call and unrelated to Parent, so the
        // collection cannot be found again by recomputing its ID.
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// Uses the same cache-first lookup by ID as the account property creator, for activity log
    /// items from the application-data factory.
    /// </summary>
    internal ApplicationActivityLog CreateApplicationActivityLog(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationActivityLog Instance = (ApplicationActivityLog)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryApplicationData.CreateApplicationActivityLog(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountApplicationData++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// Builds a new activity log collection on every call, with a new Guid, counted under
    /// application data and added to the cache.
    /// </summary>
    internal ApplicationActivityLogs CreateApplicationActivityLogs(DataObjectBase Parent, bool ReadOnly) {
      ApplicationActivityLogs Instance = m_FactoryApplicationData.CreateApplicationActivityLogs(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountApplicationData++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// For booking accounting items, a cache hit by ID returns the existing object untouched. A
    /// miss builds, counts, binds, identifies and caches a new one.
    /// </summary>
    internal ApplicationBookingAccounting CreateApplicationBookingAccounting(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingAccounting Instance = (ApplicationBookingAccounting)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryApplicationData.CreateApplicationBookingAccounting(Parent, ReadOnly);
        if (Instance != null) {
          // Only reached when both the cache lookup and the factory produced a usable result, a
          // miss followed by a non-null instance.
          m_ObjectCountApplicationData++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// Every call produces a distinct accounting collection, because the identity comes from
    /// Guid.NewGuid rather than from Parent.
    /// </summary>
    internal ApplicationBookingAccountings CreateApplicationBookingAccountings(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingAccountings Instance = m_FactoryApplicationData.CreateApplicationBookingAccountings(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountApplicationData++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// History objects take their Root from the caller through SetRoot instead of Root(m_Root).
    /// They receive no identity and no cache entry, and ReadOnly plays no part, so each call
    /// returns a new object.
    /// </summary>
    internal ApplicationBookingAccountingHistory CreateApplicationBookingAccountingHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingAccountingHistory Instance = m_FactoryApplicationData.CreateApplicationBookingAccountingHistory(Parent);
      if (Instance != null) {
        // root may be a different Root from m_Root; the history object is bound to whatever the
        // caller supplies.
        Instance.SetRoot(root);
        // The count is raised after binding, and a null factory result skips both steps.
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// The history-collection factory takes no arguments, so root and Parent reach the collection
    /// only through Init. Until Init returns, the collection is attached to neither.
    /// </summary>
    internal ApplicationBookingAccountingHistories CreateApplicationBookingAccountingHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingAccountingHistories Instance = m_FactoryApplicationData.CreateApplicationBookingAccountingHistories();
      if (Instance != null) {
        // Init runs before the counter is raised, so if Init throws, the count stays unchanged and
        // the exception reaches the caller.
        Instance.Init(root, Parent);
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// Booking data items are reused from the cache by ID; a new one is built by the
    /// application-data factory only on a miss.
    /// </summary>
    internal ApplicationBookingData CreateApplicationBookingData(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingData Instance = (ApplicationBookingData)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryApplicationData.CreateApplicationBookingData(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountApplicationData++;
          // Binds the new instance to this manager's own root, not to a caller-supplied one as the
          // history creators do.
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// Builds a fresh booking data collection with a new Guid, counts it under application data and
    /// caches it; nothing is looked up first.
    /// </summary>
    internal ApplicationBookingDatas CreateApplicationBookingDatas(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingDatas Instance = m_FactoryApplicationData.CreateApplicationBookingDatas(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountApplicationData++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// Booking data history is bound to the caller's root and neither identified nor cached, so
    /// repeated calls never share an instance.
    /// </summary>
    internal ApplicationBookingDataHistory CreateApplicationBookingDataHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingDataHistory Instance = m_FactoryApplicationData.CreateApplicationBookingDataHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// Creates an empty history collection and attaches it through Init(root, Parent). Nothing is
    /// cached.
    /// </summary>
    internal ApplicationBookingDataHistories CreateApplicationBookingDataHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingDataHistories Instance = m_FactoryApplicationData.CreateApplicationBookingDataHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// Booking locks follow the cache-first rule: an existing object under ID wins, and Parent and
    /// ReadOnly then have no effect.
    /// </summary>
    internal ApplicationBookingLock CreateApplicationBookingLock(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingLock Instance = (ApplicationBookingLock)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryApplicationData.CreateApplicationBookingLock(Parent, ReadOnly);
        if (Instance != null) {
          // Counted as application data, because the application-data factory built the object.
          m_ObjectCountApplicationData++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// A new lock collection on every call, with its own random Guid and cache entry.
    /// </summary>
    internal ApplicationBookingLocks CreateApplicationBookingLocks(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingLocks Instance = m_FactoryApplicationData.CreateApplicationBookingLocks(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountApplicationData++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// Lock history gets its root from the argument and skips the cache and identity steps.
    /// </summary>
    internal ApplicationBookingLockHistory CreateApplicationBookingLockHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingLockHistory Instance = m_FactoryApplicationData.CreateApplicationBookingLockHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// Lock history collection: built without arguments, then wired to root and Parent by Init
    /// before it is counted.
    /// </summary>
    internal ApplicationBookingLockHistories CreateApplicationBookingLockHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingLockHistories Instance = m_FactoryApplicationData.CreateApplicationBookingLockHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// Booking modules are resolved from the cache by ID first. A new module is created, counted
    /// and cached only when the lookup returns null.
    /// </summary>
    internal ApplicationBookingModule CreateApplicationBookingModule(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingModule Instance = (ApplicationBookingModule)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryApplicationData.CreateApplicationBookingModule(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountApplicationData++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// Module collections are never reused: each call caches another collection under a fresh Guid.
    /// </summary>
    internal ApplicationBookingModules CreateApplicationBookingModules(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingModules Instance = m_FactoryApplicationData.CreateApplicationBookingModules(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountApplicationData++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// Module history is a per-call object bound to the supplied root. It is absent from the cache,
    /// so it cannot be retrieved by ID later.
    /// </summary>
    internal ApplicationBookingModuleHistory CreateApplicationBookingModuleHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingModuleHistory Instance = m_FactoryApplicationData.CreateApplicationBookingModuleHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// Module history collection: Init must run before the collection is linked to its root and
    /// parent. The counter is raised only after Init succeeds.
    /// </summary>
    internal ApplicationBookingModuleHistories CreateApplicationBookingModuleHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingModuleHistories Instance = m_FactoryApplicationData.CreateApplicationBookingModuleHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// Booking stores are looked up by ID and reused when present. On a miss the application-data
    /// factory builds one, which is then bound to m_Root, identified and cached.
    /// </summary>
    internal ApplicationBookingStore CreateApplicationBookingStore(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingStore Instance = (ApplicationBookingStore)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryApplicationData.CreateApplicationBookingStore(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountApplicationData++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// A fresh store collection with a new Guid is cached on each call.
    /// </summary>
    internal ApplicationBookingStores CreateApplicationBookingStores(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingStores Instance = m_FactoryApplicationData.CreateApplicationBookingStores(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountApplicationData++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// Store history takes the caller's root and stays outside the cache.
    /// </summary>
    internal ApplicationBookingStoreHistory CreateApplicationBookingStoreHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreHistory Instance = m_FactoryApplicationData.CreateApplicationBookingStoreHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// Store history collection: created empty by the factory, then attached through Init and
    /// counted.
    /// </summary>
    internal ApplicationBookingStoreHistories CreateApplicationBookingStoreHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreHistories Instance = m_FactoryApplicationData.CreateApplicationBookingStoreHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// Store aliases are reused from the cache by ID; otherwise they are built by the
    /// application-data factory and registered.
    /// </summary>
    internal ApplicationBookingStoreAlias CreateApplicationBookingStoreAlias(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingStoreAlias Instance = (ApplicationBookingStoreAlias)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryApplicationData.CreateApplicationBookingStoreAlias(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountApplicationData++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// Alias collections always get a new random identity and their own cache entry.
    /// </summary>
    internal ApplicationBookingStoreAliass CreateApplicationBookingStoreAliass(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingStoreAliass Instance = m_FactoryApplicationData.CreateApplicationBookingStoreAliass(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountApplicationData++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// Alias history objects are bound to the given root, are not cached, and are new on each call.
    /// </summary>
    internal ApplicationBookingStoreAliasHistory CreateApplicationBookingStoreAliasHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreAliasHistory Instance = m_FactoryApplicationData.CreateApplicationBookingStoreAliasHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// Alias history collection: connected to root and Parent only by Init, then counted under
    /// application data.
    /// </summary>
    internal ApplicationBookingStoreAliasHistories CreateApplicationBookingStoreAliasHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreAliasHistories Instance = m_FactoryApplicationData.CreateApplicationBookingStoreAliasHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// From here the project factory does the building, and creations are tallied in
    /// m_ObjectCountProject instead of the application-data counter. The cache-first rule by ID is
    /// unchanged.
    /// </summary>
    internal ApplicationBookingStorePreferredRole CreateApplicationBookingStorePreferredRole(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingStorePreferredRole Instance = (ApplicationBookingStorePreferredRole)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryProject.CreateApplicationBookingStorePreferredRole(Parent, ReadOnly);
        if (Instance != null) {
          // Project counter, matching m_FactoryProject above; a cache hit leaves it untouched.
          m_ObjectCountProject++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// Builds a new preferred-role collection on every call, counted under project and cached under
    /// a fresh Guid.
    /// </summary>
    internal ApplicationBookingStorePreferredRoles CreateApplicationBookingStorePreferredRoles(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingStorePreferredRoles Instance = m_FactoryProject.CreateApplicationBookingStorePreferredRoles(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountProject++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// Preferred-role history is built by the project factory, bound to the caller's root and
    /// counted under project, with no cache entry.
    /// </summary>
    internal ApplicationBookingStorePreferredRoleHistory CreateApplicationBookingStorePreferredRoleHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingStorePreferredRoleHistory Instance = m_FactoryProject.CreateApplicationBookingStorePreferredRoleHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// The project factory creates the empty preferred-role history collection; Init then attaches
    /// root and Parent before the project count rises.
    /// </summary>
    internal ApplicationBookingStorePreferredRoleHistories CreateApplicationBookingStorePreferredRoleHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingStorePreferredRoleHistories Instance = m_FactoryProject.CreateApplicationBookingStorePreferredRoleHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// This type is built by the security factory and counted in m_ObjectCountSecurity, but the
    /// cache lookup by ID and the registration steps are the same as elsewhere.
    /// </summary>
    internal ApplicationBookingStoreRegisterredRolePermission CreateApplicationBookingStoreRegisterredRolePermission(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingStoreRegisterredRolePermission Instance = (ApplicationBookingStoreRegisterredRolePermission)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactorySecurity.CreateApplicationBookingStoreRegisterredRolePermission(Parent, ReadOnly);
        if (Instance != null) {
          // Security counter, paired with m_FactorySecurity; the three counters together split
          // creations by the factory that produced them.
          m_ObjectCountSecurity++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// Builds a fresh security collection per call under a new Guid, counted under security and
    /// cached.
    /// </summary>
    internal ApplicationBookingStoreRegisterredRolePermissions CreateApplicationBookingStoreRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingStoreRegisterredRolePermissions Instance = m_FactorySecurity.CreateApplicationBookingStoreRegisterredRolePermissions(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountSecurity++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// Permission history from the security factory is bound to the caller's root and counted under
    /// security, and it is not cached.
    /// </summary>
    internal ApplicationBookingStoreRegisterredRolePermissionHistory CreateApplicationBookingStoreRegisterredRolePermissionHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreRegisterredRolePermissionHistory Instance = m_FactorySecurity.CreateApplicationBookingStoreRegisterredRolePermissionHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountSecurity++;
      }
      return Instance;
    }
    /// <summary>
    /// Security history collection: built empty, initialised with root and Parent, then counted
    /// under security.
    /// </summary>
    internal ApplicationBookingStoreRegisterredRolePermissionHistories CreateApplicationBookingStoreRegisterredRolePermissionHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreRegisterredRolePermissionHistories Instance = m_FactorySecurity.CreateApplicationBookingStoreRegisterredRolePermissionHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountSecurity++;
      }
      return Instance;
    }
    /// <summary>
    /// Store roles come back to the project factory and project counter, and are resolved from the
    /// cache by ID first.
    /// </summary>
    internal ApplicationBookingStoreRole CreateApplicationBookingStoreRole(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingStoreRole Instance = (ApplicationBookingStoreRole)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryProject.CreateApplicationBookingStoreRole(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountProject++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// Role collections are built new each time with a random Guid; there is no lookup, so
    /// duplicates per Parent are possible.
    /// </summary>
    internal ApplicationBookingStoreRoles CreateApplicationBookingStoreRoles(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingStoreRoles Instance = m_FactoryProject.CreateApplicationBookingStoreRoles(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountProject++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// Role history is bound to the caller's root and counted under project, not cached.
    /// </summary>
    internal ApplicationBookingStoreRoleHistory CreateApplicationBookingStoreRoleHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreRoleHistory Instance = m_FactoryProject.CreateApplicationBookingStoreRoleHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// Role history collection: Init supplies root and Parent, after which the project count is
    /// raised.
    /// </summary>
    internal ApplicationBookingStoreRoleHistories CreateApplicationBookingStoreRoleHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreRoleHistories Instance = m_FactoryProject.CreateApplicationBookingStoreRoleHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// Authorization objects for a role: an ID already in the cache returns that object, and a miss
    /// builds one through the project factory.
    /// </summary>
    internal ApplicationBookingStoreRoleAuthorizationObject CreateApplicationBookingStoreRoleAuthorizationObject(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingStoreRoleAuthorizationObject Instance = (ApplicationBookingStoreRoleAuthorizationObject)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryProject.CreateApplicationBookingStoreRoleAuthorizationObject(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountProject++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// A new authorization-object collection is created and cached under a fresh Guid on each call.
    /// </summary>
    internal ApplicationBookingStoreRoleAuthorizationObjects CreateApplicationBookingStoreRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingStoreRoleAuthorizationObjects Instance = m_FactoryProject.CreateApplicationBookingStoreRoleAuthorizationObjects(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountProject++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// The authorization-object history gets the caller's root, has no identity and is skipped by
    /// the cache.
    /// </summary>
    internal ApplicationBookingStoreRoleAuthorizationObjectHistory CreateApplicationBookingStoreRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreRoleAuthorizationObjectHistory Instance = m_FactoryProject.CreateApplicationBookingStoreRoleAuthorizationObjectHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// Authorization-object history collection: built without arguments, attached via Init, counted
    /// under project.
    /// </summary>
    internal ApplicationBookingStoreRoleAuthorizationObjectHistories CreateApplicationBookingStoreRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreRoleAuthorizationObjectHistories Instance = m_FactoryProject.CreateApplicationBookingStoreRoleAuthorizationObjectHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// Role permissions follow the cache-first, project-factory path: reuse by ID, or build, count,
    /// bind, identify and cache.
    /// </summary>
    internal ApplicationBookingStoreRolePermission CreateApplicationBookingStoreRolePermission(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingStoreRolePermission Instance = (ApplicationBookingStoreRolePermission)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryProject.CreateApplicationBookingStoreRolePermission(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountProject++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// Role permission collections always receive a new Guid and cache entry.
    /// </summary>
    internal ApplicationBookingStoreRolePermissions CreateApplicationBookingStoreRolePermissions(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingStoreRolePermissions Instance = m_FactoryProject.CreateApplicationBookingStoreRolePermissions(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountProject++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// Role permission history is bound to the supplied root and is not cached.
    /// </summary>
    internal ApplicationBookingStoreRolePermissionHistory CreateApplicationBookingStoreRolePermissionHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreRolePermissionHistory Instance = m_FactoryProject.CreateApplicationBookingStoreRolePermissionHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// Role permission history collection, wired by Init(root, Parent) before counting.
    /// </summary>
    internal ApplicationBookingStoreRolePermissionHistories CreateApplicationBookingStoreRolePermissionHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreRolePermissionHistories Instance = m_FactoryProject.CreateApplicationBookingStoreRolePermissionHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// Role settings are looked up by ID in the cache and only created by the project factory when
    /// absent.
    /// </summary>
    internal ApplicationBookingStoreRoleSetting CreateApplicationBookingStoreRoleSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingStoreRoleSetting Instance = (ApplicationBookingStoreRoleSetting)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryProject.CreateApplicationBookingStoreRoleSetting(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountProject++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// A fresh role-setting collection is created per call, identified by a new Guid and cached.
    /// </summary>
    internal ApplicationBookingStoreRoleSettings CreateApplicationBookingStoreRoleSettings(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingStoreRoleSettings Instance = m_FactoryProject.CreateApplicationBookingStoreRoleSettings(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountProject++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// Role-setting history uses the caller's root and never enters the cache.
    /// </summary>
    internal ApplicationBookingStoreRoleSettingHistory CreateApplicationBookingStoreRoleSettingHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreRoleSettingHistory Instance = m_FactoryProject.CreateApplicationBookingStoreRoleSettingHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// Role-setting history collection: created empty, initialised, then counted under project.
    /// </summary>
    internal ApplicationBookingStoreRoleSettingHistories CreateApplicationBookingStoreRoleSettingHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreRoleSettingHistories Instance = m_FactoryProject.CreateApplicationBookingStoreRoleSettingHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// User permissions on a store: the cache is consulted by ID first, and a new object is built
    /// by the project factory only on a miss.
    /// </summary>
    internal ApplicationBookingStoreUserPermission CreateApplicationBookingStoreUserPermission(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingStoreUserPermission Instance = (ApplicationBookingStoreUserPermission)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryProject.CreateApplicationBookingStoreUserPermission(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountProject++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// A new user-permission collection with a random Guid is built on every call.
    /// </summary>
    internal ApplicationBookingStoreUserPermissions CreateApplicationBookingStoreUserPermissions(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingStoreUserPermissions Instance = m_FactoryProject.CreateApplicationBookingStoreUserPermissions(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountProject++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// User-permission history is bound to the supplied root and is neither identified nor cached.
    /// </summary>
    internal ApplicationBookingStoreUserPermissionHistory CreateApplicationBookingStoreUserPermissionHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreUserPermissionHistory Instance = m_FactoryProject.CreateApplicationBookingStoreUserPermissionHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// User-permission history collection, attached to root and Parent through Init.
    /// </summary>
    internal ApplicationBookingStoreUserPermissionHistories CreateApplicationBookingStoreUserPermissionHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreUserPermissionHistories Instance = m_FactoryProject.CreateApplicationBookingStoreUserPermissionHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// User settings are reused from the cache by ID; otherwise they are created, counted under
    /// project, bound to m_Root, identified and cached.
    /// </summary>
    internal ApplicationBookingStoreUserSetting CreateApplicationBookingStoreUserSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingStoreUserSetting Instance = (ApplicationBookingStoreUserSetting)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryProject.CreateApplicationBookingStoreUserSetting(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountProject++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// User-setting collections are new per call and cached under fresh Guids.
    /// </summary>
    internal ApplicationBookingStoreUserSettings CreateApplicationBookingStoreUserSettings(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingStoreUserSettings Instance = m_FactoryProject.CreateApplicationBookingStoreUserSettings(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountProject++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// User-setting history takes the caller's root and stays out of the cache.
    /// </summary>
    internal ApplicationBookingStoreUserSettingHistory CreateApplicationBookingStoreUserSettingHistory(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreUserSettingHistory Instance = m_FactoryProject.CreateApplicationBookingStoreUserSettingHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// User-setting history collection, initialised with root and Parent before the project count
    /// rises.
    /// </summary>
    internal ApplicationBookingStoreUserSettingHistories CreateApplicationBookingStoreUserSettingHistories(Root root, DataObjectBase Parent) {
      ApplicationBookingStoreUserSettingHistories Instance = m_FactoryProject.CreateApplicationBookingStoreUserSettingHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountProject++;
      }
      return Instance;
    }
    /// <summary>
    /// Booking types return to the application-data factory and counter, with the usual cache-first
    /// lookup by ID.
    /// </summary>
    internal ApplicationBookingType CreateApplicationBookingType(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationBookingType Instance = (ApplicationBookingType)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryApplicationData.CreateApplicationBookingType(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountApplicationData++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// A booking-type collection is created fresh on each call, with a new Guid, and cached.
    /// </summary>
    internal ApplicationBookingTypes CreateApplicationBookingTypes(DataObjectBase Parent, bool ReadOnly) {
      ApplicationBookingTypes Instance = m_FactoryApplicationData.CreateApplicationBookingTypes(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountApplicationData++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// Participations are resolved from the cache by ID. A miss builds one via the application-data
    /// factory, which is then registered under that ID.
    /// </summary>
    internal ApplicationParticipation CreateApplicationParticipation(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationParticipation Instance = (ApplicationParticipation)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryApplicationData.CreateApplicationParticipation(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountApplicationData++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
    /// <summary>
    /// Each call yields a new participation collection with its own random identity and cache
    /// entry.
    /// </summary>
    internal ApplicationParticipations CreateApplicationParticipations(DataObjectBase Parent, bool ReadOnly) {
      ApplicationParticipations Instance = m_FactoryApplicationData.CreateApplicationParticipations(Parent, ReadOnly);
      if (Instance != null) {
        m_ObjectCountApplicationData++;
        Instance.Root(m_Root);
        Instance.Identification(Guid.NewGuid());
        m_Root.Cache.AddObject(Instance);
      }
      return Instance;
    }
    /// <summary>
    /// Participation history is bound to the caller's root, counted under application data, and not
    /// cached.
    /// </summary>
    internal ApplicationParticipationHistory CreateApplicationParticipationHistory(Root root, DataObjectBase Parent) {
      ApplicationParticipationHistory Instance = m_FactoryApplicationData.CreateApplicationParticipationHistory(Parent);
      if (Instance != null) {
        Instance.SetRoot(root);
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// Participation history collection: the factory gives an empty instance, and Init attaches
    /// root and Parent before it is counted.
    /// </summary>
    internal ApplicationParticipationHistories CreateApplicationParticipationHistories(Root root, DataObjectBase Parent) {
      ApplicationParticipationHistories Instance = m_FactoryApplicationData.CreateApplicationParticipationHistories();
      if (Instance != null) {
        Instance.Init(root, Parent);
        m_ObjectCountApplicationData++;
      }
      return Instance;
    }
    /// <summary>
    /// Participation changes use the same cache-first path. A cached object under ID is returned as
    /// is, and otherwise a new one is built, counted under application data, bound to m_Root,
    /// identified with ID and cached.
    /// </summary>
    internal ApplicationParticipationChange CreateApplicationParticipationChange(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
      ApplicationParticipationChange Instance = (ApplicationParticipationChange)m_Root.Cache.GetObject(ID);
      if (Instance == null) {
        Instance = m_FactoryApplicationData.CreateApplicationParticipationChange(Parent, ReadOnly);
        if (Instance != null) {
          m_ObjectCountApplicationData++;
          Instance.Root(m_Root);
          Instance.Identification(ID);
          m_Root.Cache.AddObject(Instance);
        }
      }
      return Instance;
    }
  }
}
