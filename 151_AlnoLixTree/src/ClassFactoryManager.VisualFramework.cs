/*
 * Builds the visual-framework, project and security entity objects, their collections and their
 * history objects, handing the actual construction to one of three factory fields and then
 * attaching the result to the root. Single entities check the root's cache first: an object
 * already cached under the requested ID is returned unchanged; otherwise a new one is built, given
 * m_Root and the ID, and added to the cache. Collections are always newly built, get a fresh
 * random Guid and are cached. History objects and history collections are bound to a root passed
 * in by the caller and are not cached. Each successful build increments the counter that belongs
 * to the factory that produced it.
 */
using System;
using System.Data.SqlClient;
using QuateTo.Tools;
using AlnoLix.LogAPI;

namespace AlnoLix.Tree
{
    /// <summary>
    /// 实体类工厂管理类，用于新实体的生成，实体对象的计数等
    /// </summary>
    public sealed partial class ClassFactoryManager
    {
        #region 实体对象的获取

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkMenuItemAction CreateVisualFrameworkMenuItemAction(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // The cache is consulted before any construction. On a hit the method returns at once,
            // so Parent and ReadOnly are ignored and no counter changes. The direct cast throws
            // InvalidCastException if the cache holds an object of a different type under this ID,
            // while a null result casts without error.
            VisualFrameworkMenuItemAction obj = (VisualFrameworkMenuItemAction)m_Root.Cache.GetObject(ID);
            // Only a cache miss leads to construction. Repeated calls for one ID therefore build
            // at most one instance, as long as the cache keeps returning the first one.
            if (obj == null)
            {
                // Parent and ReadOnly go straight to the visual-framework factory. A null from the
                // factory skips counting, root, ID and caching, and that null is returned to the
                // caller.
                obj = m_FactoryVisualFramework.CreateVisualFrameworkMenuItemAction(Parent, ReadOnly);
                if (obj != null)
                {
					// The counter rises only for objects actually built. For example, two misses
					// and one hit for this type add 2 to m_ObjectCountVisualFramework.
					m_ObjectCountVisualFramework++;
                    // The root is set first and the ID second, both before AddObject, so the
                    // object enters the cache already carrying its root and the requested ID.
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            // Holds either the cached instance, the newly built and cached one, or null when both
            // the cache and the factory yield nothing.
            return obj;
        }

        /// <summary>
        /// Unlike the single-entity creator, there is no cache lookup. Every call asks the factory
        /// for a new collection, so two calls with the same Parent return two distinct collections.
        /// </summary>
        internal VisualFrameworkMenuItemActions CreateVisualFrameworkMenuItemActions(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkMenuItemActions collection = m_FactoryVisualFramework.CreateVisualFrameworkMenuItemActions(Parent, ReadOnly);
            if (collection != null)
            {
                // Counted in the visual-framework counter, the same counter the entity creator
                // above uses, so entity and collection builds add to one total.
                m_ObjectCountVisualFramework++;
                collection.Root(m_Root);
                // The ID is a freshly generated random Guid, so the caller cannot choose it. Three
                // calls produce three different IDs and add 3 to the counter.
                collection.Identification(Guid.NewGuid());
                // The collection is registered in the cache under its generated identity, just as
                // a single entity is.
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        /// <summary>
        /// Creates one history object for Parent. It receives the caller's root through SetRoot
        /// rather than m_Root, gets no ID and is not cached, so each call returns a separate
        /// object.
        /// </summary>
        internal VisualFrameworkMenuItemActionHistory CreateVisualFrameworkMenuItemActionHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkMenuItemActionHistory newObject = m_FactoryVisualFramework.CreateVisualFrameworkMenuItemActionHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                // The counter is incremented after SetRoot. A null from the factory leaves the
                // counter unchanged and is passed back to the caller as is.
                m_ObjectCountVisualFramework++;
            }
            return newObject;
        }

        /// <summary>
        /// The factory is called with no arguments. Root and Parent are supplied afterwards through
        /// Init, which runs before the collection is returned.
        /// </summary>
        internal VisualFrameworkMenuItemActionHistories CreateVisualFrameworkMenuItemActionHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkMenuItemActionHistories histories = m_FactoryVisualFramework.CreateVisualFrameworkMenuItemActionHistories();
            if(histories != null)
            {
                // Init is the only point where Parent reaches the histories collection. It is
                // skipped, together with the counter, when the factory returns null.
                histories.Init(root, Parent);
                m_ObjectCountVisualFramework++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkPreferredRole CreateVisualFrameworkPreferredRole(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Uses the same cache-first lookup as above, but the object is built by the project
            // factory and counted in m_ObjectCountProject, even though the type name starts with
            // VisualFramework.
            VisualFrameworkPreferredRole obj = (VisualFrameworkPreferredRole)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                // Parent and ReadOnly matter only on this miss path, because a cached object is
                // returned without ever seeing them.
                obj = m_FactoryProject.CreateVisualFrameworkPreferredRole(Parent, ReadOnly);
                if (obj != null)
                {
                    // A cache hit leaves m_ObjectCountProject untouched. For example, one miss
                    // followed by two hits for the same ID adds 1.
                    m_ObjectCountProject++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        /// <summary>
        /// A project-factory collection that is always newly built, never looked up, given a random
        /// Guid and added to the cache.
        /// </summary>
        internal VisualFrameworkPreferredRoles CreateVisualFrameworkPreferredRoles(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkPreferredRoles collection = m_FactoryProject.CreateVisualFrameworkPreferredRoles(Parent, ReadOnly);
            if (collection != null)
            {
                // The increment comes before Root and Identification, so the project count already
                // includes this collection while it is still being configured.
                m_ObjectCountProject++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        /// <summary>
        /// The history object is bound to the supplied root instead of m_Root, is not cached, and
        /// is counted in m_ObjectCountProject.
        /// </summary>
        internal VisualFrameworkPreferredRoleHistory CreateVisualFrameworkPreferredRoleHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkPreferredRoleHistory newObject = m_FactoryProject.CreateVisualFrameworkPreferredRoleHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountProject++;
            }
            return newObject;
        }

        internal VisualFrameworkPreferredRoleHistories CreateVisualFrameworkPreferredRoleHistories(Root root, DataObjectBase Parent)
        {
            // The project factory builds the histories collection without arguments, and Init then
            // attaches both root and Parent.
            VisualFrameworkPreferredRoleHistories histories = m_FactoryProject.CreateVisualFrameworkPreferredRoleHistories();
            if(histories != null)
            {
                histories.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkRegisterredRolePermission CreateVisualFrameworkRegisterredRolePermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // This type is built by the security factory, so a cache miss moves
            // m_ObjectCountSecurity rather than the visual-framework or project counter.
            VisualFrameworkRegisterredRolePermission obj = (VisualFrameworkRegisterredRolePermission)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                // Only the miss path reaches the security factory. A null result there leaves the
                // cache without an entry for this ID.
                obj = m_FactorySecurity.CreateVisualFrameworkRegisterredRolePermission(Parent, ReadOnly);
                if (obj != null)
                {
                    // The increment runs before Root and Identification, so the security count
                    // already covers the object by the time it is configured.
                    m_ObjectCountSecurity++;
                    obj.Root(m_Root);
                    // The caller's ID, not a generated one, is stored on the object before
                    // caching. This differs from the collection creator below.
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        /// <summary>
        /// The security-factory collection skips the cache lookup entirely, and each call returns a
        /// new collection with its own random Guid.
        /// </summary>
        internal VisualFrameworkRegisterredRolePermissions CreateVisualFrameworkRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkRegisterredRolePermissions collection = m_FactorySecurity.CreateVisualFrameworkRegisterredRolePermissions(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountSecurity++;
                collection.Root(m_Root);
                // The Guid is generated here, so two calls with the same Parent give two different
                // IDs and add 2 to m_ObjectCountSecurity.
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        /// <summary>
        /// The security history object is linked to the root argument through SetRoot, carries no
        /// ID of its own, and is not added to the cache.
        /// </summary>
        internal VisualFrameworkRegisterredRolePermissionHistory CreateVisualFrameworkRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkRegisterredRolePermissionHistory newObject = m_FactorySecurity.CreateVisualFrameworkRegisterredRolePermissionHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountSecurity++;
            }
            return newObject;
        }

        internal VisualFrameworkRegisterredRolePermissionHistories CreateVisualFrameworkRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            // The security factory supplies an unconfigured histories collection. Init must then
            // give it root and Parent before it is returned.
            VisualFrameworkRegisterredRolePermissionHistories histories = m_FactorySecurity.CreateVisualFrameworkRegisterredRolePermissionHistories();
            if(histories != null)
            {
                histories.Init(root, Parent);
                m_ObjectCountSecurity++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkRole CreateVisualFrameworkRole(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Looks up a role object by ID in the cache and builds one from the project factory
            // only when nothing is cached under that ID.
            VisualFrameworkRole obj = (VisualFrameworkRole)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryProject.CreateVisualFrameworkRole(Parent, ReadOnly);
                if (obj != null)
                {
                    // Counted in the project counter, the same counter used for preferred roles
                    // and for every other role-related type in this group.
                    m_ObjectCountProject++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkRoles CreateVisualFrameworkRoles(DataObjectBase Parent, bool ReadOnly)
        {
            // A new project collection of roles on every call, with no cache lookup, so the caller
            // owns a distinct instance each time.
            VisualFrameworkRoles collection = m_FactoryProject.CreateVisualFrameworkRoles(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountProject++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        internal VisualFrameworkRoleHistory CreateVisualFrameworkRoleHistory(Root root, DataObjectBase Parent)
        {
            // The history object for a role is tied to the given root rather than m_Root, and is
            // counted but not cached.
            VisualFrameworkRoleHistory newObject = m_FactoryProject.CreateVisualFrameworkRoleHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountProject++;
            }
            return newObject;
        }

        internal VisualFrameworkRoleHistories CreateVisualFrameworkRoleHistories(Root root, DataObjectBase Parent)
        {
            // The histories collection is built without arguments, and Init then attaches root and
            // Parent. A null from the factory skips both Init and the counter.
            VisualFrameworkRoleHistories histories = m_FactoryProject.CreateVisualFrameworkRoleHistories();
            if(histories != null)
            {
                histories.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkRoleAuthorizationObject CreateVisualFrameworkRoleAuthorizationObject(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Uses the same cache-first pattern, and the direct cast requires whatever is cached
            // under ID to be of this exact type, or a subtype, for the cast to succeed.
            VisualFrameworkRoleAuthorizationObject obj = (VisualFrameworkRoleAuthorizationObject)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryProject.CreateVisualFrameworkRoleAuthorizationObject(Parent, ReadOnly);
                if (obj != null)
                {
                    // A miss that the factory fulfils adds 1 to m_ObjectCountProject. A factory
                    // null adds nothing and caches nothing.
                    m_ObjectCountProject++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkRoleAuthorizationObjects CreateVisualFrameworkRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
        {
            // Always builds and caches a new collection under a random Guid. Calling it N times
            // adds N to the project counter when the factory succeeds each time.
            VisualFrameworkRoleAuthorizationObjects collection = m_FactoryProject.CreateVisualFrameworkRoleAuthorizationObjects(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountProject++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        internal VisualFrameworkRoleAuthorizationObjectHistory CreateVisualFrameworkRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
        {
            // A history object for an authorization object, attached to the caller's root and left
            // out of the cache.
            VisualFrameworkRoleAuthorizationObjectHistory newObject = m_FactoryProject.CreateVisualFrameworkRoleAuthorizationObjectHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountProject++;
            }
            return newObject;
        }

        internal VisualFrameworkRoleAuthorizationObjectHistories CreateVisualFrameworkRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkRoleAuthorizationObjectHistories histories = m_FactoryProject.CreateVisualFrameworkRoleAuthorizationObjectHistories();
            if(histories != null)
            {
                // Root and Parent are attached after construction, so the histories collection is
                // only complete once Init has run.
                histories.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkRolePermission CreateVisualFrameworkRolePermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Returns the cached role permission when one exists. Otherwise the project factory
            // builds it, and it is counted, given m_Root and ID, and cached.
            VisualFrameworkRolePermission obj = (VisualFrameworkRolePermission)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryProject.CreateVisualFrameworkRolePermission(Parent, ReadOnly);
                if (obj != null)
                {
                    m_ObjectCountProject++;
                    obj.Root(m_Root);
                    // The ID is set before AddObject so that the object is cached with the ID the
                    // caller asked for.
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkRolePermissions CreateVisualFrameworkRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            // No lookup here. Each role-permission collection is new, identified by
            // Guid.NewGuid(), and cached.
            VisualFrameworkRolePermissions collection = m_FactoryProject.CreateVisualFrameworkRolePermissions(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountProject++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        internal VisualFrameworkRolePermissionHistory CreateVisualFrameworkRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            // The history object gets the supplied root via SetRoot. Unlike the entity, it never
            // passes through Identification or the cache.
            VisualFrameworkRolePermissionHistory newObject = m_FactoryProject.CreateVisualFrameworkRolePermissionHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountProject++;
            }
            return newObject;
        }

        internal VisualFrameworkRolePermissionHistories CreateVisualFrameworkRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            // The factory call takes no Parent, so Init is the only link between the histories
            // collection and its owner.
            VisualFrameworkRolePermissionHistories histories = m_FactoryProject.CreateVisualFrameworkRolePermissionHistories();
            if(histories != null)
            {
                histories.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkRoleSetting CreateVisualFrameworkRoleSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Role settings follow the same cache-first path, served by the project factory and
            // counted in m_ObjectCountProject.
            VisualFrameworkRoleSetting obj = (VisualFrameworkRoleSetting)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryProject.CreateVisualFrameworkRoleSetting(Parent, ReadOnly);
                if (obj != null)
                {
                    // For example, a first call with ID A and a second with ID B, both misses, add
                    // 2. A third call with A returns the cached instance and adds 0.
                    m_ObjectCountProject++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkRoleSettings CreateVisualFrameworkRoleSettings(DataObjectBase Parent, bool ReadOnly)
        {
            // Always builds a new role-settings collection with a random identity. Earlier
            // collections for the same Parent are not reused.
            VisualFrameworkRoleSettings collection = m_FactoryProject.CreateVisualFrameworkRoleSettings(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountProject++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        internal VisualFrameworkRoleSettingHistory CreateVisualFrameworkRoleSettingHistory(Root root, DataObjectBase Parent)
        {
            // The history object is tied to root through SetRoot and counted in the project
            // counter, with no cache entry.
            VisualFrameworkRoleSettingHistory newObject = m_FactoryProject.CreateVisualFrameworkRoleSettingHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountProject++;
            }
            return newObject;
        }

        internal VisualFrameworkRoleSettingHistories CreateVisualFrameworkRoleSettingHistories(Root root, DataObjectBase Parent)
        {
            // Init receives root and Parent after construction, and it runs only when the factory
            // returned a collection.
            VisualFrameworkRoleSettingHistories histories = m_FactoryProject.CreateVisualFrameworkRoleSettingHistories();
            if(histories != null)
            {
                histories.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkStatusBarItem CreateVisualFrameworkStatusBarItem(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Status bar items are looked up in the cache first and otherwise built by the
            // visual-framework factory and counted in m_ObjectCountVisualFramework.
            VisualFrameworkStatusBarItem obj = (VisualFrameworkStatusBarItem)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItem(Parent, ReadOnly);
                if (obj != null)
                {
                    // The counter increments only on this path, after the factory has returned a
                    // non-null object.
                    m_ObjectCountVisualFramework++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkStatusBarItems CreateVisualFrameworkStatusBarItems(DataObjectBase Parent, bool ReadOnly)
        {
            // Each call yields a fresh status-bar-item collection with its own random Guid, which
            // is cached.
            VisualFrameworkStatusBarItems collection = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItems(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountVisualFramework++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        internal VisualFrameworkStatusBarItemHistory CreateVisualFrameworkStatusBarItemHistory(Root root, DataObjectBase Parent)
        {
            // The history object for a status bar item is bound to the caller's root, not m_Root,
            // and is not cached.
            VisualFrameworkStatusBarItemHistory newObject = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountVisualFramework++;
            }
            return newObject;
        }

        internal VisualFrameworkStatusBarItemHistories CreateVisualFrameworkStatusBarItemHistories(Root root, DataObjectBase Parent)
        {
            // The factory creates the histories collection without arguments, and Init then
            // attaches root and Parent before it is returned.
            VisualFrameworkStatusBarItemHistories histories = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemHistories();
            if(histories != null)
            {
                histories.Init(root, Parent);
                m_ObjectCountVisualFramework++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkStatusBarItemAction CreateVisualFrameworkStatusBarItemAction(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Uses the same cache-first lookup. If the cache returns an object, the factory is
            // never called, and ReadOnly and Parent have no effect.
            VisualFrameworkStatusBarItemAction obj = (VisualFrameworkStatusBarItemAction)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemAction(Parent, ReadOnly);
                if (obj != null)
                {
                    // Only a fresh build counts. Re-fetching an existing action by ID leaves
                    // m_ObjectCountVisualFramework as it was.
                    m_ObjectCountVisualFramework++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkStatusBarItemActions CreateVisualFrameworkStatusBarItemActions(DataObjectBase Parent, bool ReadOnly)
        {
            // A new action collection on every call, identified by a generated Guid and registered
            // in the cache.
            VisualFrameworkStatusBarItemActions collection = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemActions(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountVisualFramework++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        internal VisualFrameworkStatusBarItemActionHistory CreateVisualFrameworkStatusBarItemActionHistory(Root root, DataObjectBase Parent)
        {
            // The action history object is attached through SetRoot to the root argument and gets
            // no ID or cache entry.
            VisualFrameworkStatusBarItemActionHistory newObject = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemActionHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountVisualFramework++;
            }
            return newObject;
        }

        internal VisualFrameworkStatusBarItemActionHistories CreateVisualFrameworkStatusBarItemActionHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkStatusBarItemActionHistories histories = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemActionHistories();
            if(histories != null)
            {
                // Init supplies root and Parent in a single call after the parameterless factory
                // call.
                histories.Init(root, Parent);
                m_ObjectCountVisualFramework++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkStatusBarItemType CreateVisualFrameworkStatusBarItemType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Item types for the status bar use the same lookup-or-build path on the
            // visual-framework factory. Only the entity and collection creators exist for this
            // type here.
            VisualFrameworkStatusBarItemType obj = (VisualFrameworkStatusBarItemType)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemType(Parent, ReadOnly);
                if (obj != null)
                {
                    // On a miss the object is counted, then given m_Root, then the requested ID,
                    // then cached.
                    m_ObjectCountVisualFramework++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkStatusBarItemTypes CreateVisualFrameworkStatusBarItemTypes(DataObjectBase Parent, bool ReadOnly)
        {
            // Builds a type collection that is never reused, and stores it in the cache under a
            // fresh Guid.
            VisualFrameworkStatusBarItemTypes collection = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemTypes(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountVisualFramework++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkSubSystem CreateVisualFrameworkSubSystem(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Subsystem objects come from the cache when present. On a miss they are built by the
            // visual-framework factory with the given Parent and ReadOnly.
            VisualFrameworkSubSystem obj = (VisualFrameworkSubSystem)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryVisualFramework.CreateVisualFrameworkSubSystem(Parent, ReadOnly);
                if (obj != null)
                {
                    // This adds 1 per successful build only. A factory null or a cache hit both
                    // leave the counter alone.
                    m_ObjectCountVisualFramework++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkSubSystems CreateVisualFrameworkSubSystems(DataObjectBase Parent, bool ReadOnly)
        {
            // No cache lookup: every call builds, counts, identifies with a random Guid and caches
            // a new subsystem collection.
            VisualFrameworkSubSystems collection = m_FactoryVisualFramework.CreateVisualFrameworkSubSystems(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountVisualFramework++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        internal VisualFrameworkSubSystemHistory CreateVisualFrameworkSubSystemHistory(Root root, DataObjectBase Parent)
        {
            // The subsystem history object is linked to the root argument via SetRoot and is
            // counted but not cached.
            VisualFrameworkSubSystemHistory newObject = m_FactoryVisualFramework.CreateVisualFrameworkSubSystemHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountVisualFramework++;
            }
            return newObject;
        }

        internal VisualFrameworkSubSystemHistories CreateVisualFrameworkSubSystemHistories(Root root, DataObjectBase Parent)
        {
            // Init ties the histories collection to root and Parent. Without it, the collection
            // returned by the factory would know neither.
            VisualFrameworkSubSystemHistories histories = m_FactoryVisualFramework.CreateVisualFrameworkSubSystemHistories();
            if(histories != null)
            {
                histories.Init(root, Parent);
                m_ObjectCountVisualFramework++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkToolBar CreateVisualFrameworkToolBar(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Toolbars are fetched from the cache or, failing that, built by the visual-framework
            // factory and cached under the requested ID.
            VisualFrameworkToolBar obj = (VisualFrameworkToolBar)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryVisualFramework.CreateVisualFrameworkToolBar(Parent, ReadOnly);
                if (obj != null)
                {
                    // For example, ten calls for the same toolbar ID, where the cache keeps
                    // returning the first instance, add exactly 1 to the counter.
                    m_ObjectCountVisualFramework++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkToolBars CreateVisualFrameworkToolBars(DataObjectBase Parent, bool ReadOnly)
        {
            // Each toolbar collection is new and gets its own random Guid, so holding one
            // collection never aliases another.
            VisualFrameworkToolBars collection = m_FactoryVisualFramework.CreateVisualFrameworkToolBars(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountVisualFramework++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        internal VisualFrameworkToolBarHistory CreateVisualFrameworkToolBarHistory(Root root, DataObjectBase Parent)
        {
            // The toolbar history object uses SetRoot with the given root and bypasses the cache
            // and identification.
            VisualFrameworkToolBarHistory newObject = m_FactoryVisualFramework.CreateVisualFrameworkToolBarHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountVisualFramework++;
            }
            return newObject;
        }

        internal VisualFrameworkToolBarHistories CreateVisualFrameworkToolBarHistories(Root root, DataObjectBase Parent)
        {
            // The histories collection comes from a parameterless factory call, and root and
            // Parent are attached by Init.
            VisualFrameworkToolBarHistories histories = m_FactoryVisualFramework.CreateVisualFrameworkToolBarHistories();
            if(histories != null)
            {
                histories.Init(root, Parent);
                m_ObjectCountVisualFramework++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkToolBarItem CreateVisualFrameworkToolBarItem(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Toolbar items use the same lookup-or-build path. The direct cast ties the ID to this
            // type, so an object of a different type under the same ID makes the cast throw.
            VisualFrameworkToolBarItem obj = (VisualFrameworkToolBarItem)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryVisualFramework.CreateVisualFrameworkToolBarItem(Parent, ReadOnly);
                if (obj != null)
                {
                    // Counted in m_ObjectCountVisualFramework before the root and ID are applied.
                    m_ObjectCountVisualFramework++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkToolBarItems CreateVisualFrameworkToolBarItems(DataObjectBase Parent, bool ReadOnly)
        {
            // Always builds a new toolbar-item collection, identified by Guid.NewGuid() and added
            // to the cache.
            VisualFrameworkToolBarItems collection = m_FactoryVisualFramework.CreateVisualFrameworkToolBarItems(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountVisualFramework++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        internal VisualFrameworkToolBarItemHistory CreateVisualFrameworkToolBarItemHistory(Root root, DataObjectBase Parent)
        {
            // The toolbar-item history object gets the caller's root and is never stored in the
            // cache.
            VisualFrameworkToolBarItemHistory newObject = m_FactoryVisualFramework.CreateVisualFrameworkToolBarItemHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountVisualFramework++;
            }
            return newObject;
        }

        internal VisualFrameworkToolBarItemHistories CreateVisualFrameworkToolBarItemHistories(Root root, DataObjectBase Parent)
        {
            // Init must follow construction so that the histories collection knows its root and
            // its Parent.
            VisualFrameworkToolBarItemHistories histories = m_FactoryVisualFramework.CreateVisualFrameworkToolBarItemHistories();
            if(histories != null)
            {
                histories.Init(root, Parent);
                m_ObjectCountVisualFramework++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkToolBarItemType CreateVisualFrameworkToolBarItemType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Toolbar item types are served from the cache when present, or otherwise built by the
            // visual-framework factory. As with status-bar item types, only the entity and
            // collection creators appear for this type.
            VisualFrameworkToolBarItemType obj = (VisualFrameworkToolBarItemType)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryVisualFramework.CreateVisualFrameworkToolBarItemType(Parent, ReadOnly);
                if (obj != null)
                {
                    // Incremented once per successful factory build. Cache hits and factory nulls
                    // add nothing.
                    m_ObjectCountVisualFramework++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkToolBarItemTypes CreateVisualFrameworkToolBarItemTypes(DataObjectBase Parent, bool ReadOnly)
        {
            // Creates a new item-type collection each call and caches it under a newly generated
            // Guid.
            VisualFrameworkToolBarItemTypes collection = m_FactoryVisualFramework.CreateVisualFrameworkToolBarItemTypes(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountVisualFramework++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkTreeNode CreateVisualFrameworkTreeNode(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Tree nodes use the same cache-first creation. The returned node carries the
            // requested ID whether it came from the cache or was just built.
            VisualFrameworkTreeNode obj = (VisualFrameworkTreeNode)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryVisualFramework.CreateVisualFrameworkTreeNode(Parent, ReadOnly);
                if (obj != null)
                {
                    // A miss adds 1 to m_ObjectCountVisualFramework. A hit returns the earlier
                    // node without counting it again.
                    m_ObjectCountVisualFramework++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkTreeNodes CreateVisualFrameworkTreeNodes(DataObjectBase Parent, bool ReadOnly)
        {
            // Every call builds a separate tree-node collection with a random ID, even for the
            // same Parent.
            VisualFrameworkTreeNodes collection = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodes(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountVisualFramework++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        internal VisualFrameworkTreeNodeHistory CreateVisualFrameworkTreeNodeHistory(Root root, DataObjectBase Parent)
        {
            // The tree-node history object is attached to the given root via SetRoot and kept out
            // of the cache.
            VisualFrameworkTreeNodeHistory newObject = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodeHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountVisualFramework++;
            }
            return newObject;
        }

        internal VisualFrameworkTreeNodeHistories CreateVisualFrameworkTreeNodeHistories(Root root, DataObjectBase Parent)
        {
            // Root and Parent reach the histories collection only through Init, after the
            // parameterless factory call.
            VisualFrameworkTreeNodeHistories histories = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodeHistories();
            if(histories != null)
            {
                histories.Init(root, Parent);
                m_ObjectCountVisualFramework++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkTreeNodeAction CreateVisualFrameworkTreeNodeAction(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // Tree-node actions are looked up by ID first. Only a miss consults the
            // visual-framework factory.
            VisualFrameworkTreeNodeAction obj = (VisualFrameworkTreeNodeAction)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodeAction(Parent, ReadOnly);
                if (obj != null)
                {
                    // Counting precedes Root, Identification and AddObject, matching the order
                    // used for every other entity in this file.
                    m_ObjectCountVisualFramework++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkTreeNodeActions CreateVisualFrameworkTreeNodeActions(DataObjectBase Parent, bool ReadOnly)
        {
            // New action collection per call, with a fresh Guid and a cache entry, and no reuse of
            // earlier collections.
            VisualFrameworkTreeNodeActions collection = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodeActions(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountVisualFramework++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        internal VisualFrameworkTreeNodeActionHistory CreateVisualFrameworkTreeNodeActionHistory(Root root, DataObjectBase Parent)
        {
            // The history object is tied to the root argument, counted in
            // m_ObjectCountVisualFramework, and left uncached.
            VisualFrameworkTreeNodeActionHistory newObject = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodeActionHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountVisualFramework++;
            }
            return newObject;
        }

        internal VisualFrameworkTreeNodeActionHistories CreateVisualFrameworkTreeNodeActionHistories(Root root, DataObjectBase Parent)
        {
            // The factory returns the histories collection without arguments, and Init then
            // attaches root and Parent.
            VisualFrameworkTreeNodeActionHistories histories = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodeActionHistories();
            if(histories != null)
            {
                histories.Init(root, Parent);
                m_ObjectCountVisualFramework++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkUserPermission CreateVisualFrameworkUserPermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // User permissions come from the project factory on a cache miss and are counted in
            // m_ObjectCountProject, not the visual-framework counter.
            VisualFrameworkUserPermission obj = (VisualFrameworkUserPermission)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryProject.CreateVisualFrameworkUserPermission(Parent, ReadOnly);
                if (obj != null)
                {
                    // Only a successful project-factory build increments the count. A hit on the
                    // same ID returns the cached permission with the count unchanged.
                    m_ObjectCountProject++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        internal VisualFrameworkUserPermissions CreateVisualFrameworkUserPermissions(DataObjectBase Parent, bool ReadOnly)
        {
            // Always builds a new permissions collection under a random Guid and caches it. N
            // calls add N to m_ObjectCountProject.
            VisualFrameworkUserPermissions collection = m_FactoryProject.CreateVisualFrameworkUserPermissions(Parent, ReadOnly);
            if (collection != null)
            {
                m_ObjectCountProject++;
                collection.Root(m_Root);
                collection.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(collection);
            }
            return collection;
        }

        internal VisualFrameworkUserPermissionHistory CreateVisualFrameworkUserPermissionHistory(Root root, DataObjectBase Parent)
        {
            // The user-permission history object is bound to root through SetRoot, with no ID and
            // no cache entry.
            VisualFrameworkUserPermissionHistory newObject = m_FactoryProject.CreateVisualFrameworkUserPermissionHistory(Parent);
            if (newObject != null)
            {
                newObject.SetRoot(root);
                m_ObjectCountProject++;
            }
            return newObject;
        }

        internal VisualFrameworkUserPermissionHistories CreateVisualFrameworkUserPermissionHistories(Root root, DataObjectBase Parent)
        {
            // Init supplies root and Parent after the parameterless factory call, and is skipped
            // if the factory returns null.
            VisualFrameworkUserPermissionHistories histories = m_FactoryProject.CreateVisualFrameworkUserPermissionHistories();
            if(histories != null)
            {
                histories.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return histories;
        }

        /// <summary>
        /// 创建实体类对象实例
        /// </summary>
        internal VisualFrameworkUserSetting CreateVisualFrameworkUserSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // User settings follow the cache-first path with the project factory. Only the
            // single-entity creator exists for this type here.
            VisualFrameworkUserSetting obj = (VisualFrameworkUserSetting)m_Root.Cache.GetObject(ID);
            if (obj == null)
            {
                obj = m_FactoryProject.CreateVisualFrameworkUserSetting(Parent, ReadOnly);
                if (obj != null)
                {
                    // On a miss the project counter rises by 1 before the object receives m_Root
                    // and the requested ID and is cached.
                    m_ObjectCountProject++;
                    obj.Root(m_Root);
                    obj.Identification(ID);
                    m_Root.Cache.AddObject(obj);
                }
            }
            return obj;
        }

        #endregion
    }
}
