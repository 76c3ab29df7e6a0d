/*
 * Builds the tree's role, permission, setting, status bar, subsystem, toolbar, tree-node and
 * XML-type objects by handing construction to one of three sub-factories and then wiring each
 * result into the shared root. Element creators first look the requested Guid up in m_Root.Cache
 * and build only on a miss, so one ID yields one instance. Collection creators always build a new
 * object under a fresh Guid and register it in the same cache. History objects and history
 * collections get the caller's root but no ID or cache entry. Each non-null construction bumps the
 * counter of the sub-factory used.
 */
using System;
using AlnoLix.Context;

namespace AlnoLix.Tree
{
    public sealed partial class ClassFactoryManager
    {
        #region VisualFramework.Rights
        /// <summary>
        /// Builds the security-side history collection. The security factory takes no arguments, so
        /// root and parent are attached afterwards through Init, and only a non-null result bumps
        /// m_ObjectCountSecurity. Nothing here assigns an ID or registers the collection in
        /// m_Root.Cache, so it cannot be found again by Guid.
        /// </summary>
        internal VisualFrameworkRegisterredRolePermissionHistories CreateVisualFrameworkRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkRegisterredRolePermissionHistories Instance = m_FactorySecurity.CreateVisualFrameworkRegisterredRolePermissionHistories();
            if (Instance != null)
            {
                // Init runs before the increment, so an exception from Init leaves
                // m_ObjectCountSecurity unchanged.
                Instance.Init(root, Parent);
                this.m_ObjectCountSecurity++;
            }
            return (Instance);
        }
        #endregion
        #region VisualFramework.Project
        /// <summary>
        /// Returns the cached role for ID if there is one, and otherwise asks the project factory
        /// for a new one. On a cache hit the Parent and ReadOnly arguments are ignored and no
        /// counter moves. Example: two calls with the same ID return one object, and
        /// m_ObjectCountProject rises by one, not two.
        /// </summary>
        internal VisualFrameworkRole CreateVisualFrameworkRole(Guid ID, DataCollectionBase<VisualFrameworkRole> Parent, bool ReadOnly)
        {
            // The explicit cast throws InvalidCastException if an object of another type is cached
            // under this ID. A miss gives null, which casts without error.
            VisualFrameworkRole Instance = (VisualFrameworkRole)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryProject.CreateVisualFrameworkRole(Parent, ReadOnly);
                if (Instance != null)
                {
                    // Counted only for a freshly built object, so m_ObjectCountProject counts
                    // constructions, not lookups.
                    this.m_ObjectCountProject++;
                    // Root and ID are set before AddObject, which receives only the instance, so
                    // that a later GetObject(ID) can match it.
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// Unlike the element creator above, this does no cache lookup. Each call yields a new
        /// collection with its own Guid.NewGuid() identity, so three calls produce three cached
        /// collections and add three to m_ObjectCountProject.
        /// </summary>
        internal VisualFrameworkRoles CreateVisualFrameworkRoles(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkRoles Instance = m_FactoryProject.CreateVisualFrameworkRoles(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountProject++;
                Instance.Root(this.m_Root);
                // Because the Guid is random, callers cannot fetch this collection by an ID they
                // chose and must keep the returned reference.
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// A history object gets the caller-supplied root through SetRoot rather than m_Root, while
        /// the parent goes to the factory itself. No ID is assigned and the object never enters the
        /// cache.
        /// </summary>
        internal VisualFrameworkRoleHistory CreateVisualFrameworkRoleHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkRoleHistory Instance = m_FactoryProject.CreateVisualFrameworkRoleHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }

        /// <summary>
        /// The history collection factory takes no arguments, so root and parent arrive through
        /// Init after construction. A null result is returned as null without touching the counter.
        /// </summary>
        internal VisualFrameworkRoleHistories CreateVisualFrameworkRoleHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkRoleHistories Instance = m_FactoryProject.CreateVisualFrameworkRoleHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }

        /// <summary>
        /// Uses the same get-or-create steps as CreateVisualFrameworkRole, keyed on ID in the root
        /// cache and counted under the project counter. A null from the factory leaves both cache
        /// and counter untouched, so a later call with the same ID tries construction again.
        /// </summary>
        internal VisualFrameworkRoleAuthorizationObject CreateVisualFrameworkRoleAuthorizationObject(Guid ID, DataCollectionBase<VisualFrameworkRoleAuthorizationObject> Parent, bool ReadOnly)
        {
            VisualFrameworkRoleAuthorizationObject Instance = (VisualFrameworkRoleAuthorizationObject)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryProject.CreateVisualFrameworkRoleAuthorizationObject(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountProject++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// Each call makes a separate authorization-object collection. ReadOnly is only forwarded
        /// to the factory, and this method sets no flag itself.
        /// </summary>
        internal VisualFrameworkRoleAuthorizationObjects CreateVisualFrameworkRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkRoleAuthorizationObjects Instance = m_FactoryProject.CreateVisualFrameworkRoleAuthorizationObjects(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountProject++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// History object for an authorization object. SetRoot runs before the count, so an
        /// exception there leaves m_ObjectCountProject unchanged.
        /// </summary>
        internal VisualFrameworkRoleAuthorizationObjectHistory CreateVisualFrameworkRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkRoleAuthorizationObjectHistory Instance = m_FactoryProject.CreateVisualFrameworkRoleAuthorizationObjectHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }

        /// <summary>
        /// Same two-step build as the role history collection: construct it bare, then call Init
        /// with root and parent.
        /// </summary>
        internal VisualFrameworkRoleAuthorizationObjectHistories CreateVisualFrameworkRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkRoleAuthorizationObjectHistories Instance = m_FactoryProject.CreateVisualFrameworkRoleAuthorizationObjectHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }

        /// <summary>
        /// Get-or-create for a role permission. Because a cache hit returns early, a second call
        /// with the same ID but a different Parent still returns the object built under the first
        /// parent.
        /// </summary>
        internal VisualFrameworkRolePermission CreateVisualFrameworkRolePermission(Guid ID, DataCollectionBase<VisualFrameworkRolePermission> Parent, bool ReadOnly)
        {
            VisualFrameworkRolePermission Instance = (VisualFrameworkRolePermission)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryProject.CreateVisualFrameworkRolePermission(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountProject++;
                    // Root receives m_Root, the manager's own root, so the element joins the same
                    // tree whose cache stores it.
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// Permissions collection, new on every call. Counting, root, ID and cache registration all
        /// happen only when the factory returns non-null.
        /// </summary>
        internal VisualFrameworkRolePermissions CreateVisualFrameworkRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkRolePermissions Instance = m_FactoryProject.CreateVisualFrameworkRolePermissions(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountProject++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// The root passed in, not m_Root, becomes the history's root, so a caller may bind a
        /// history to a root other than this manager's.
        /// </summary>
        internal VisualFrameworkRolePermissionHistory CreateVisualFrameworkRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkRolePermissionHistory Instance = m_FactoryProject.CreateVisualFrameworkRolePermissionHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }

        /// <summary>
        /// Role permission history collection, counted under the project counter. The security
        /// region builds its registered-role counterpart through m_FactorySecurity instead.
        /// </summary>
        internal VisualFrameworkRolePermissionHistories CreateVisualFrameworkRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkRolePermissionHistories Instance = m_FactoryProject.CreateVisualFrameworkRolePermissionHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }

        /// <summary>
        /// Get-or-create for a role setting by ID. The lookup comes before construction, so an ID
        /// already cached never reaches m_FactoryProject.
        /// </summary>
        internal VisualFrameworkRoleSetting CreateVisualFrameworkRoleSetting(Guid ID, DataCollectionBase<VisualFrameworkRoleSetting> Parent, bool ReadOnly)
        {
            VisualFrameworkRoleSetting Instance = (VisualFrameworkRoleSetting)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryProject.CreateVisualFrameworkRoleSetting(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountProject++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    // By the time the object reaches the cache, it has already been counted and
                    // given its root and ID.
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// Role settings collection. Parent and ReadOnly go only to the factory, and the identity
        /// is always new, so this collection is never reused across calls.
        /// </summary>
        internal VisualFrameworkRoleSettings CreateVisualFrameworkRoleSettings(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkRoleSettings Instance = m_FactoryProject.CreateVisualFrameworkRoleSettings(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountProject++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// Builds a role setting history. The Parent goes into the factory call, and the root is
        /// set afterwards with SetRoot.
        /// </summary>
        internal VisualFrameworkRoleSettingHistory CreateVisualFrameworkRoleSettingHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkRoleSettingHistory Instance = m_FactoryProject.CreateVisualFrameworkRoleSettingHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }

        /// <summary>
        /// Role setting history collection. Init supplies both root and parent because the factory
        /// call takes neither.
        /// </summary>
        internal VisualFrameworkRoleSettingHistories CreateVisualFrameworkRoleSettingHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkRoleSettingHistories Instance = m_FactoryProject.CreateVisualFrameworkRoleSettingHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }

        /// <summary>
        /// Get-or-create for a user permission. A cached object is returned at once, so the
        /// ReadOnly argument of a later call does not reach an existing instance through this path.
        /// </summary>
        internal VisualFrameworkUserPermission CreateVisualFrameworkUserPermission(Guid ID, DataCollectionBase<VisualFrameworkUserPermission> Parent, bool ReadOnly)
        {
            VisualFrameworkUserPermission Instance = (VisualFrameworkUserPermission)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryProject.CreateVisualFrameworkUserPermission(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountProject++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// User permissions collection. Like every collection creator here, it registers in
        /// m_Root.Cache under a Guid.NewGuid() ID.
        /// </summary>
        internal VisualFrameworkUserPermissions CreateVisualFrameworkUserPermissions(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkUserPermissions Instance = m_FactoryProject.CreateVisualFrameworkUserPermissions(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountProject++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// User permission history. It is not cached, so every call returns a separate object.
        /// </summary>
        internal VisualFrameworkUserPermissionHistory CreateVisualFrameworkUserPermissionHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkUserPermissionHistory Instance = m_FactoryProject.CreateVisualFrameworkUserPermissionHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }

        /// <summary>
        /// User permission history collection, counted under m_ObjectCountProject once Init has
        /// completed.
        /// </summary>
        internal VisualFrameworkUserPermissionHistories CreateVisualFrameworkUserPermissionHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkUserPermissionHistories Instance = m_FactoryProject.CreateVisualFrameworkUserPermissionHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }

        /// <summary>
        /// Get-or-create for a user setting. Example: with an empty cache, a call with ID A builds
        /// a new object and the count rises by 1. A second call with A returns that same object. A
        /// call with B builds a second object and the count rises by 1 again.
        /// </summary>
        internal VisualFrameworkUserSetting CreateVisualFrameworkUserSetting(Guid ID, DataCollectionBase<VisualFrameworkUserSetting> Parent, bool ReadOnly)
        {
            VisualFrameworkUserSetting Instance = (VisualFrameworkUserSetting)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryProject.CreateVisualFrameworkUserSetting(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountProject++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// User settings collection. Its ID is random, so the cache helps only code that already
        /// holds this collection's Guid.
        /// </summary>
        internal VisualFrameworkUserSettings CreateVisualFrameworkUserSettings(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkUserSettings Instance = m_FactoryProject.CreateVisualFrameworkUserSettings(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountProject++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// User setting history. Parent is passed to the factory, and the supplied root is bound
        /// afterwards.
        /// </summary>
        internal VisualFrameworkUserSettingHistory CreateVisualFrameworkUserSettingHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkUserSettingHistory Instance = m_FactoryProject.CreateVisualFrameworkUserSettingHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }

        /// <summary>
        /// User setting history collection. A null from the factory skips both Init and the count.
        /// </summary>
        internal VisualFrameworkUserSettingHistories CreateVisualFrameworkUserSettingHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkUserSettingHistories Instance = m_FactoryProject.CreateVisualFrameworkUserSettingHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }
        #endregion
        #region VisualFramework.StatusBar
        /// <summary>
        /// Status bar items come from m_FactoryVisualFramework and are counted in
        /// m_ObjectCountVisualFramework instead of the project counter. Otherwise the get-or-create
        /// steps by ID match the project-region element creators.
        /// </summary>
        internal VisualFrameworkStatusBarItem CreateVisualFrameworkStatusBarItem(Guid ID, DataCollectionBase<VisualFrameworkStatusBarItem> Parent, bool ReadOnly)
        {
            VisualFrameworkStatusBarItem Instance = (VisualFrameworkStatusBarItem)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                // Reached only on a cache miss, so Parent and ReadOnly take effect only for this
                // fresh construction.
                Instance = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItem(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountVisualFramework++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// Status bar item collection from the visual-framework factory, new on every call.
        /// </summary>
        internal VisualFrameworkStatusBarItems CreateVisualFrameworkStatusBarItems(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkStatusBarItems Instance = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItems(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountVisualFramework++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// Status bar item history. The root comes from the argument, and the object stays out of
        /// the cache.
        /// </summary>
        internal VisualFrameworkStatusBarItemHistory CreateVisualFrameworkStatusBarItemHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkStatusBarItemHistory Instance = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }

        /// <summary>
        /// Status bar item history collection, built bare and then given its root and parent by
        /// Init.
        /// </summary>
        internal VisualFrameworkStatusBarItemHistories CreateVisualFrameworkStatusBarItemHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkStatusBarItemHistories Instance = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }

        /// <summary>
        /// Get-or-create for a status bar item action. All element types share m_Root.Cache, so an
        /// ID held by an object of another type makes the cast below throw.
        /// </summary>
        internal VisualFrameworkStatusBarItemAction CreateVisualFrameworkStatusBarItemAction(Guid ID, DataCollectionBase<VisualFrameworkStatusBarItemAction> Parent, bool ReadOnly)
        {
            VisualFrameworkStatusBarItemAction Instance = (VisualFrameworkStatusBarItemAction)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemAction(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountVisualFramework++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// Status bar item actions collection. Each successful call adds one to
        /// m_ObjectCountVisualFramework.
        /// </summary>
        internal VisualFrameworkStatusBarItemActions CreateVisualFrameworkStatusBarItemActions(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkStatusBarItemActions Instance = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemActions(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountVisualFramework++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// Status bar item action history. SetRoot runs before the increment.
        /// </summary>
        internal VisualFrameworkStatusBarItemActionHistory CreateVisualFrameworkStatusBarItemActionHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkStatusBarItemActionHistory Instance = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemActionHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }

        /// <summary>
        /// Status bar item action history collection. Root and parent arrive only through Init.
        /// </summary>
        internal VisualFrameworkStatusBarItemActionHistories CreateVisualFrameworkStatusBarItemActionHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkStatusBarItemActionHistories Instance = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemActionHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }

        /// <summary>
        /// Get-or-create for a status bar item type. If an instance is already cached, it is
        /// returned in preference to building one from the new arguments.
        /// </summary>
        internal VisualFrameworkStatusBarItemType CreateVisualFrameworkStatusBarItemType(Guid ID, DataCollectionBase<VisualFrameworkStatusBarItemType> Parent, bool ReadOnly)
        {
            VisualFrameworkStatusBarItemType Instance = (VisualFrameworkStatusBarItemType)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemType(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountVisualFramework++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// Status bar item types collection, registered under a fresh Guid.
        /// </summary>
        internal VisualFrameworkStatusBarItemTypes CreateVisualFrameworkStatusBarItemTypes(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkStatusBarItemTypes Instance = m_FactoryVisualFramework.CreateVisualFrameworkStatusBarItemTypes(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountVisualFramework++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }
        #endregion
        #region VisualFramework.SubSystem
        /// <summary>
        /// Get-or-create for a subsystem, counted under the visual-framework counter. A cache hit
        /// returns the cached object without calling m_FactoryVisualFramework.
        /// </summary>
        internal VisualFrameworkSubSystem CreateVisualFrameworkSubSystem(Guid ID, DataCollectionBase<VisualFrameworkSubSystem> Parent, bool ReadOnly)
        {
            VisualFrameworkSubSystem Instance = (VisualFrameworkSubSystem)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryVisualFramework.CreateVisualFrameworkSubSystem(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountVisualFramework++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// Subsystems collection. Two calls with the same Parent still produce two distinct
        /// collections with different IDs.
        /// </summary>
        internal VisualFrameworkSubSystems CreateVisualFrameworkSubSystems(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkSubSystems Instance = m_FactoryVisualFramework.CreateVisualFrameworkSubSystems(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountVisualFramework++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// Subsystem history, bound to the supplied root and not registered for lookup.
        /// </summary>
        internal VisualFrameworkSubSystemHistory CreateVisualFrameworkSubSystemHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkSubSystemHistory Instance = m_FactoryVisualFramework.CreateVisualFrameworkSubSystemHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }

        /// <summary>
        /// Subsystem history collection. The factory takes no arguments, so the collection has no
        /// parent until Init runs.
        /// </summary>
        internal VisualFrameworkSubSystemHistories CreateVisualFrameworkSubSystemHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkSubSystemHistories Instance = m_FactoryVisualFramework.CreateVisualFrameworkSubSystemHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }
        #endregion
        #region VisualFramework.ToolBar
        /// <summary>
        /// Get-or-create for a toolbar by ID from the shared cache. The visual-framework factory
        /// builds one on a miss.
        /// </summary>
        internal VisualFrameworkToolBar CreateVisualFrameworkToolBar(Guid ID, DataCollectionBase<VisualFrameworkToolBar> Parent, bool ReadOnly)
        {
            VisualFrameworkToolBar Instance = (VisualFrameworkToolBar)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryVisualFramework.CreateVisualFrameworkToolBar(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountVisualFramework++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// Toolbars collection, new on every call with a random ID.
        /// </summary>
        internal VisualFrameworkToolBars CreateVisualFrameworkToolBars(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkToolBars Instance = m_FactoryVisualFramework.CreateVisualFrameworkToolBars(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountVisualFramework++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// Toolbar history. SetRoot receives the root argument, which may differ from m_Root.
        /// </summary>
        internal VisualFrameworkToolBarHistory CreateVisualFrameworkToolBarHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkToolBarHistory Instance = m_FactoryVisualFramework.CreateVisualFrameworkToolBarHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }

        /// <summary>
        /// Toolbar history collection, counted only after Init returns.
        /// </summary>
        internal VisualFrameworkToolBarHistories CreateVisualFrameworkToolBarHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkToolBarHistories Instance = m_FactoryVisualFramework.CreateVisualFrameworkToolBarHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }

        /// <summary>
        /// Get-or-create for a toolbar item. On a miss, Identification(ID) stores the caller's ID,
        /// so the next request with that ID is a cache hit.
        /// </summary>
        internal VisualFrameworkToolBarItem CreateVisualFrameworkToolBarItem(Guid ID, DataCollectionBase<VisualFrameworkToolBarItem> Parent, bool ReadOnly)
        {
            VisualFrameworkToolBarItem Instance = (VisualFrameworkToolBarItem)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryVisualFramework.CreateVisualFrameworkToolBarItem(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountVisualFramework++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// Toolbar items collection, counted and cached on every successful construction.
        /// </summary>
        internal VisualFrameworkToolBarItems CreateVisualFrameworkToolBarItems(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkToolBarItems Instance = m_FactoryVisualFramework.CreateVisualFrameworkToolBarItems(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountVisualFramework++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// Toolbar item history. It is kept outside the cache, so it can only be reached through
        /// the returned reference.
        /// </summary>
        internal VisualFrameworkToolBarItemHistory CreateVisualFrameworkToolBarItemHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkToolBarItemHistory Instance = m_FactoryVisualFramework.CreateVisualFrameworkToolBarItemHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }

        /// <summary>
        /// Toolbar item history collection, set up by Init after a bare construction.
        /// </summary>
        internal VisualFrameworkToolBarItemHistories CreateVisualFrameworkToolBarItemHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkToolBarItemHistories Instance = m_FactoryVisualFramework.CreateVisualFrameworkToolBarItemHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }

        /// <summary>
        /// Get-or-create for a toolbar item type. A null from the factory is returned to the caller
        /// as is.
        /// </summary>
        internal VisualFrameworkToolBarItemType CreateVisualFrameworkToolBarItemType(Guid ID, DataCollectionBase<VisualFrameworkToolBarItemType> Parent, bool ReadOnly)
        {
            VisualFrameworkToolBarItemType Instance = (VisualFrameworkToolBarItemType)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryVisualFramework.CreateVisualFrameworkToolBarItemType(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountVisualFramework++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// Toolbar item types collection with a freshly generated identity.
        /// </summary>
        internal VisualFrameworkToolBarItemTypes CreateVisualFrameworkToolBarItemTypes(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkToolBarItemTypes Instance = m_FactoryVisualFramework.CreateVisualFrameworkToolBarItemTypes(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountVisualFramework++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }
        #endregion
        #region VisualFramework.TreeView
        /// <summary>
        /// Get-or-create for a tree node keyed on ID. On a miss the node's root is always this
        /// manager's m_Root, whichever collection is passed as Parent.
        /// </summary>
        internal VisualFrameworkTreeNode CreateVisualFrameworkTreeNode(Guid ID, DataCollectionBase<VisualFrameworkTreeNode> Parent, bool ReadOnly)
        {
            VisualFrameworkTreeNode Instance = (VisualFrameworkTreeNode)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryVisualFramework.CreateVisualFrameworkTreeNode(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountVisualFramework++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// Tree nodes collection, with a fresh Guid on each call.
        /// </summary>
        internal VisualFrameworkTreeNodes CreateVisualFrameworkTreeNodes(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkTreeNodes Instance = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodes(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountVisualFramework++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// Tree node history. SetRoot uses the root argument rather than m_Root.
        /// </summary>
        internal VisualFrameworkTreeNodeHistory CreateVisualFrameworkTreeNodeHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkTreeNodeHistory Instance = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodeHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }

        /// <summary>
        /// Tree node history collection. It is built bare and then initialised with Init.
        /// </summary>
        internal VisualFrameworkTreeNodeHistories CreateVisualFrameworkTreeNodeHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkTreeNodeHistories Instance = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodeHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }

        /// <summary>
        /// Get-or-create for a tree node action, counted under m_ObjectCountVisualFramework only
        /// when newly built.
        /// </summary>
        internal VisualFrameworkTreeNodeAction CreateVisualFrameworkTreeNodeAction(Guid ID, DataCollectionBase<VisualFrameworkTreeNodeAction> Parent, bool ReadOnly)
        {
            VisualFrameworkTreeNodeAction Instance = (VisualFrameworkTreeNodeAction)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodeAction(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountVisualFramework++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// Tree node actions collection. It is always new, cached under a random ID, and counted
        /// under the visual-framework counter.
        /// </summary>
        internal VisualFrameworkTreeNodeActions CreateVisualFrameworkTreeNodeActions(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkTreeNodeActions Instance = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodeActions(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountVisualFramework++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// Tree node action history. The Parent goes to the factory, and the supplied root is set
        /// afterwards.
        /// </summary>
        internal VisualFrameworkTreeNodeActionHistory CreateVisualFrameworkTreeNodeActionHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkTreeNodeActionHistory Instance = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodeActionHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }

        /// <summary>
        /// Tree node action history collection. A null factory result skips Init and the count.
        /// </summary>
        internal VisualFrameworkTreeNodeActionHistories CreateVisualFrameworkTreeNodeActionHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkTreeNodeActionHistories Instance = m_FactoryVisualFramework.CreateVisualFrameworkTreeNodeActionHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountVisualFramework++;
            }
            return (Instance);
        }
        #endregion

        #region XMLTypes
        /// <summary>
        /// XML types go back to m_FactoryProject and m_ObjectCountProject, unlike the
        /// visual-framework regions above. The get-or-create steps by ID are the same.
        /// </summary>
        internal XMLType CreateXMLType(Guid ID, DataCollectionBase<XMLType> Parent, bool ReadOnly)
        {
            XMLType Instance = (XMLType)m_Root.Cache.GetObject(ID);
            if (Instance == null)
            {
                Instance = m_FactoryProject.CreateXMLType(Parent, ReadOnly);
                if (Instance != null)
                {
                    this.m_ObjectCountProject++;
                    Instance.Root(this.m_Root);
                    Instance.Identification(ID);
                    m_Root.Cache.AddObject(Instance);
                }
            }
            return (Instance);
        }

        /// <summary>
        /// XML types collection. Every call registers a new collection in the cache under a random
        /// Guid.
        /// </summary>
        internal XMLTypes CreateXMLTypes(DataObjectBase Parent, bool ReadOnly)
        {
            XMLTypes Instance = m_FactoryProject.CreateXMLTypes(Parent, ReadOnly);
            if (Instance != null)
            {
                this.m_ObjectCountProject++;
                Instance.Root(this.m_Root);
                Instance.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(Instance);
            }
            return (Instance);
        }

        /// <summary>
        /// XML type history, created with Parent and bound to the supplied root.
        /// </summary>
        internal XMLTypeHistory CreateXMLTypeHistory(Root root, DataObjectBase Parent)
        {
            XMLTypeHistory Instance = m_FactoryProject.CreateXMLTypeHistory(Parent);
            if (Instance != null)
            {
                Instance.SetRoot(root);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }

        /// <summary>
        /// XML type history collection. Init gives it root and parent, and then the project counter
        /// rises.
        /// </summary>
        internal XMLTypeHistories CreateXMLTypeHistories(Root root, DataObjectBase Parent)
        {
            XMLTypeHistories Instance = m_FactoryProject.CreateXMLTypeHistories();
            if (Instance != null)
            {
                Instance.Init(root, Parent);
                this.m_ObjectCountProject++;
            }
            return (Instance);
        }
        #endregion
    }
}
