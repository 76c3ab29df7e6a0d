/*
 * Builds domain objects for several areas: SSO, Test, VisualFramework, preferred roles and
 * registered role permissions. Each object is built by one of the manager's sub-factories and then
 * attached to the shared m_Root. Single items are first looked up in m_Root.Cache by the caller's
 * Guid and built only on a miss. Collections are always built new, given a fresh Guid, and added
 * to the same cache. History objects and history collections skip the cache and are bound to the
 * root the caller passes in. Every non-null object a sub-factory returns raises the counter that
 * belongs to that sub-factory.
 */
using System;
using Oracle.DataAccess.Client;
using QuateTo;
using AlnoLix.Business;
using Torvodex.TORVODEX_Runtime;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class Factory Manager.
    /// </summary>
    public sealed partial class ClassFactoryManager
    {
        #region  Creates.
        /// <summary>
        /// Returns the SsoPropertyDefinition cached under ID if one exists; otherwise asks
        /// m_FactorySSO for a new one and registers it. Parent and ReadOnly only take effect on a
        /// cache miss, because a cached object is returned as it is.
        /// </summary>
        internal SsoPropertyDefinition CreateSsoPropertyDefinition(Guid ID, DataCollectionBase<SsoPropertyDefinition> Parent, bool ReadOnly)
        {
            // The explicit cast throws InvalidCastException if the cache holds an object of
            // another type under this ID. A null result passes through the cast unchanged and
            // means the object must be built.
            SsoPropertyDefinition objSsoPropertyDefinition = (SsoPropertyDefinition)this.m_Root.Cache.GetObject(ID);
            if ( objSsoPropertyDefinition == null )
            {
                // A null from the sub-factory goes back to the caller unchanged: no counter
                // change, no root, no ID and no cache entry.
                objSsoPropertyDefinition = this.m_FactorySSO.CreateSsoPropertyDefinition(Parent, ReadOnly);
                if ( objSsoPropertyDefinition != null )
                {
                    // m_ObjectCountSSO counts only objects built here, not cache hits. Two calls
                    // with the same ID raise it by 1: the first call misses and builds, the second
                    // finds the cached instance.
                    this.m_ObjectCountSSO ++;
                    // The item is bound to the manager's own m_Root, which is the same root whose
                    // Cache was searched above.
                    objSsoPropertyDefinition.Root(this.m_Root);
                    // The caller's ID is set before AddObject, so the object enters the cache
                    // already carrying the ID that the lookup above used.
                    objSsoPropertyDefinition.Identification(ID);
                    this.m_Root.Cache.AddObject(objSsoPropertyDefinition);
                }
            }
            // Returns one of three things: the cached instance, the newly built and registered
            // instance, or null when the sub-factory produced nothing.
            return objSsoPropertyDefinition;
        }
        /// <summary>
        /// Collections are never looked up in the cache. Each call builds a new
        /// SsoPropertyDefinitions, so two calls with the same Parent give two distinct objects and
        /// raise m_ObjectCountSSO by 2.
        /// </summary>
        internal SsoPropertyDefinitions CreateSsoPropertyDefinitions(DataObjectBase Parent, bool ReadOnly)
        {
            // Parent here is any DataObjectBase, unlike the single-item creators, which take the
            // typed collection that holds the item.
            SsoPropertyDefinitions objSsoPropertyDefinitions = this.m_FactorySSO.CreateSsoPropertyDefinitions(Parent, ReadOnly);
            if ( objSsoPropertyDefinitions != null )
            {
                this.m_ObjectCountSSO ++;
                objSsoPropertyDefinitions.Root(this.m_Root);
                // No ID is supplied for collections, so a fresh random Guid becomes the identity.
                // It is set before the collection is added to the cache.
                objSsoPropertyDefinitions.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objSsoPropertyDefinitions);
            }
            return objSsoPropertyDefinitions;
        }
        /// <summary>
        /// Histories take their root from the argument rather than from m_Root. They get no ID and
        /// no cache entry, so each call yields a separate object.
        /// </summary>
        internal SsoPropertyDefinitionHistory CreateSsoPropertyDefinitionHistory(Root root, DataObjectBase Parent)
        {
            // Only Parent is passed to the sub-factory; the ReadOnly flag used by items and
            // collections is not part of the history path.
            SsoPropertyDefinitionHistory objSsoPropertyDefinitionHistory = this.m_FactorySSO.CreateSsoPropertyDefinitionHistory(Parent);
            if ( objSsoPropertyDefinitionHistory != null )
            {
                // SetRoot runs before the count is raised, so if it throws, m_ObjectCountSSO stays
                // unchanged.
                objSsoPropertyDefinitionHistory.SetRoot(root);
                this.m_ObjectCountSSO ++;
            }
            return objSsoPropertyDefinitionHistory;
        }
        /// <summary>
        /// This sub-factory method takes no arguments. Init then supplies both root and Parent, and
        /// the collection is neither given an ID nor cached.
        /// </summary>
        internal SsoPropertyDefinitionHistories CreateSsoPropertyDefinitionHistories(Root root, DataObjectBase Parent)
        {
            SsoPropertyDefinitionHistories objSsoPropertyDefinitionHistories = this.m_FactorySSO.CreateSsoPropertyDefinitionHistories();
            if ( objSsoPropertyDefinitionHistories != null )
            {
                // The factory call passed neither value, so Init is the only place in this method
                // where root and Parent reach the collection; the count follows it.
                objSsoPropertyDefinitionHistories.Init(root, Parent);
                this.m_ObjectCountSSO ++;
            }
            return objSsoPropertyDefinitionHistories;
        }
        /// <summary>
        /// Same cache-first path as the property definition creator, for SsoPropertyDefinitionSet.
        /// A cache hit returns the existing set and leaves m_ObjectCountSSO alone.
        /// </summary>
        internal SsoPropertyDefinitionSet CreateSsoPropertyDefinitionSet(Guid ID, DataCollectionBase<SsoPropertyDefinitionSet> Parent, bool ReadOnly)
        {
            // If another type is cached under this Guid, the cast throws instead of falling
            // through to the factory.
            SsoPropertyDefinitionSet objSsoPropertyDefinitionSet = (SsoPropertyDefinitionSet)this.m_Root.Cache.GetObject(ID);
            if ( objSsoPropertyDefinitionSet == null )
            {
                objSsoPropertyDefinitionSet = this.m_FactorySSO.CreateSsoPropertyDefinitionSet(Parent, ReadOnly);
                if ( objSsoPropertyDefinitionSet != null )
                {
                    // The counter rises only on this branch, where a new set was produced because
                    // of a cache miss.
                    this.m_ObjectCountSSO ++;
                    objSsoPropertyDefinitionSet.Root(this.m_Root);
                    // Assigning ID before AddObject keeps the cached set matched to the Guid that
                    // the lookup used.
                    objSsoPropertyDefinitionSet.Identification(ID);
                    this.m_Root.Cache.AddObject(objSsoPropertyDefinitionSet);
                }
            }
            return objSsoPropertyDefinitionSet;
        }
        /// <summary>
        /// Builds a new SsoPropertyDefinitionSets on every call, with no cache lookup. The result
        /// is registered under a newly generated Guid.
        /// </summary>
        internal SsoPropertyDefinitionSets CreateSsoPropertyDefinitionSets(DataObjectBase Parent, bool ReadOnly)
        {
            SsoPropertyDefinitionSets objSsoPropertyDefinitionSets = this.m_FactorySSO.CreateSsoPropertyDefinitionSets(Parent, ReadOnly);
            if ( objSsoPropertyDefinitionSets != null )
            {
                this.m_ObjectCountSSO ++;
                objSsoPropertyDefinitionSets.Root(this.m_Root);
                // Guid.NewGuid makes each collection's identity unique per call, so repeated calls
                // never collide in the cache.
                objSsoPropertyDefinitionSets.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objSsoPropertyDefinitionSets);
            }
            return objSsoPropertyDefinitionSets;
        }
        /// <summary>
        /// Returns a fresh SsoPropertyDefinitionSetHistory tied to the given root. A null from
        /// m_FactorySSO is returned unchanged and not counted.
        /// </summary>
        internal SsoPropertyDefinitionSetHistory CreateSsoPropertyDefinitionSetHistory(Root root, DataObjectBase Parent)
        {
            SsoPropertyDefinitionSetHistory objSsoPropertyDefinitionSetHistory = this.m_FactorySSO.CreateSsoPropertyDefinitionSetHistory(Parent);
            if ( objSsoPropertyDefinitionSetHistory != null )
            {
                // The root comes from the parameter, so it may differ from m_Root if the caller
                // passes another Root.
                objSsoPropertyDefinitionSetHistory.SetRoot(root);
                this.m_ObjectCountSSO ++;
            }
            return objSsoPropertyDefinitionSetHistory;
        }
        /// <summary>
        /// Parameterless factory call followed by Init(root, Parent). The collection stays out of
        /// m_Root.Cache.
        /// </summary>
        internal SsoPropertyDefinitionSetHistories CreateSsoPropertyDefinitionSetHistories(Root root, DataObjectBase Parent)
        {
            SsoPropertyDefinitionSetHistories objSsoPropertyDefinitionSetHistories = this.m_FactorySSO.CreateSsoPropertyDefinitionSetHistories();
            if ( objSsoPropertyDefinitionSetHistories != null )
            {
                // Init is skipped on a null result, so a null collection is never initialised or
                // counted.
                objSsoPropertyDefinitionSetHistories.Init(root, Parent);
                this.m_ObjectCountSSO ++;
            }
            return objSsoPropertyDefinitionSetHistories;
        }
        /// <summary>
        /// Cache-first creator for SsoProvider. The Guid decides whether an existing provider is
        /// reused or m_FactorySSO is asked for a new one.
        /// </summary>
        internal SsoProvider CreateSsoProvider(Guid ID, DataCollectionBase<SsoProvider> Parent, bool ReadOnly)
        {
            // The cast gives null both for a miss and when the cache holds a null under this ID;
            // either way a new provider is built.
            SsoProvider objSsoProvider = (SsoProvider)this.m_Root.Cache.GetObject(ID);
            if ( objSsoProvider == null )
            {
                objSsoProvider = this.m_FactorySSO.CreateSsoProvider(Parent, ReadOnly);
                if ( objSsoProvider != null )
                {
                    // One increment per provider actually built; a provider found in the cache
                    // adds nothing.
                    this.m_ObjectCountSSO ++;
                    objSsoProvider.Root(this.m_Root);
                    // The ID is set before caching, matching the key that the GetObject call above
                    // searched with.
                    objSsoProvider.Identification(ID);
                    this.m_Root.Cache.AddObject(objSsoProvider);
                }
            }
            return objSsoProvider;
        }
        /// <summary>
        /// Every call returns a new SsoProviders collection with its own random Guid, even when the
        /// same Parent is passed again.
        /// </summary>
        internal SsoProviders CreateSsoProviders(DataObjectBase Parent, bool ReadOnly)
        {
            SsoProviders objSsoProviders = this.m_FactorySSO.CreateSsoProviders(Parent, ReadOnly);
            if ( objSsoProviders != null )
            {
                this.m_ObjectCountSSO ++;
                objSsoProviders.Root(this.m_Root);
                // The new Guid is set before AddObject, so the collection enters the cache with
                // its identity already in place.
                objSsoProviders.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objSsoProviders);
            }
            return objSsoProviders;
        }
        /// <summary>
        /// Builds a history record for a provider from Parent. It is bound to the caller's root and
        /// is not cached or given an ID.
        /// </summary>
        internal SsoProviderHistory CreateSsoProviderHistory(Root root, DataObjectBase Parent)
        {
            SsoProviderHistory objSsoProviderHistory = this.m_FactorySSO.CreateSsoProviderHistory(Parent);
            if ( objSsoProviderHistory != null )
            {
                // The root is set before the counter is raised, so the count only reflects
                // histories whose root was attached without error.
                objSsoProviderHistory.SetRoot(root);
                this.m_ObjectCountSSO ++;
            }
            return objSsoProviderHistory;
        }
        /// <summary>
        /// Provider history collections are built empty by the factory and receive root and Parent
        /// only through Init.
        /// </summary>
        internal SsoProviderHistories CreateSsoProviderHistories(Root root, DataObjectBase Parent)
        {
            SsoProviderHistories objSsoProviderHistories = this.m_FactorySSO.CreateSsoProviderHistories();
            if ( objSsoProviderHistories != null )
            {
                // On a null factory result this block is skipped, and null is returned with no
                // count change.
                objSsoProviderHistories.Init(root, Parent);
                this.m_ObjectCountSSO ++;
            }
            return objSsoProviderHistories;
        }
        /// <summary>
        /// Cache-first creator for SsoProviderEntry. Parent and ReadOnly are ignored when the ID is
        /// already cached.
        /// </summary>
        internal SsoProviderEntry CreateSsoProviderEntry(Guid ID, DataCollectionBase<SsoProviderEntry> Parent, bool ReadOnly)
        {
            // Lookup by the caller's ID. Passing the ID of a cached object of another type makes
            // this cast throw.
            SsoProviderEntry objSsoProviderEntry = (SsoProviderEntry)this.m_Root.Cache.GetObject(ID);
            if ( objSsoProviderEntry == null )
            {
                objSsoProviderEntry = this.m_FactorySSO.CreateSsoProviderEntry(Parent, ReadOnly);
                if ( objSsoProviderEntry != null )
                {
                    // Two calls with IDs A and B, both missing from the cache, raise
                    // m_ObjectCountSSO by 2; calling again with A returns the first entry and adds
                    // 0.
                    this.m_ObjectCountSSO ++;
                    objSsoProviderEntry.Root(this.m_Root);
                    // The entry takes the caller's ID rather than a generated one, so later
                    // lookups with the same ID return this instance.
                    objSsoProviderEntry.Identification(ID);
                    this.m_Root.Cache.AddObject(objSsoProviderEntry);
                }
            }
            return objSsoProviderEntry;
        }
        /// <summary>
        /// Always builds a new SsoProviderEntrys collection and registers it under a new Guid;
        /// there is no reuse by Parent.
        /// </summary>
        internal SsoProviderEntrys CreateSsoProviderEntrys(DataObjectBase Parent, bool ReadOnly)
        {
            SsoProviderEntrys objSsoProviderEntrys = this.m_FactorySSO.CreateSsoProviderEntrys(Parent, ReadOnly);
            if ( objSsoProviderEntrys != null )
            {
                this.m_ObjectCountSSO ++;
                objSsoProviderEntrys.Root(this.m_Root);
                // A newly generated Guid is the only identity the collection gets here.
                objSsoProviderEntrys.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objSsoProviderEntrys);
            }
            return objSsoProviderEntrys;
        }
        /// <summary>
        /// History record for a provider entry, built from Parent and bound to the passed root. It
        /// is uncached, so each call yields a new object.
        /// </summary>
        internal SsoProviderEntryHistory CreateSsoProviderEntryHistory(Root root, DataObjectBase Parent)
        {
            SsoProviderEntryHistory objSsoProviderEntryHistory = this.m_FactorySSO.CreateSsoProviderEntryHistory(Parent);
            if ( objSsoProviderEntryHistory != null )
            {
                // Binding happens before counting, as in the other history creators in this
                // manager.
                objSsoProviderEntryHistory.SetRoot(root);
                this.m_ObjectCountSSO ++;
            }
            return objSsoProviderEntryHistory;
        }
        /// <summary>
        /// The collection comes from a parameterless factory call and receives its root and parent
        /// through Init.
        /// </summary>
        internal SsoProviderEntryHistories CreateSsoProviderEntryHistories(Root root, DataObjectBase Parent)
        {
            SsoProviderEntryHistories objSsoProviderEntryHistories = this.m_FactorySSO.CreateSsoProviderEntryHistories();
            if ( objSsoProviderEntryHistories != null )
            {
                // Init runs only when the factory returned a collection.
                objSsoProviderEntryHistories.Init(root, Parent);
                this.m_ObjectCountSSO ++;
            }
            return objSsoProviderEntryHistories;
        }
        /// <summary>
        /// Cache-first creator for SsoRole. An existing role under ID is returned untouched, even
        /// if ReadOnly differs from the value it was built with.
        /// </summary>
        internal SsoRole CreateSsoRole(Guid ID, DataCollectionBase<SsoRole> Parent, bool ReadOnly)
        {
            // A cast failure here throws; it is not treated as a cache miss.
            SsoRole objSsoRole = (SsoRole)this.m_Root.Cache.GetObject(ID);
            if ( objSsoRole == null )
            {
                objSsoRole = this.m_FactorySSO.CreateSsoRole(Parent, ReadOnly);
                if ( objSsoRole != null )
                {
                    // Counted only on a miss where m_FactorySSO produced a role.
                    this.m_ObjectCountSSO ++;
                    objSsoRole.Root(this.m_Root);
                    // The role is identified by the caller's ID before it is added to the cache.
                    objSsoRole.Identification(ID);
                    this.m_Root.Cache.AddObject(objSsoRole);
                }
            }
            return objSsoRole;
        }
        /// <summary>
        /// Each call creates and caches a new SsoRoles collection with a random Guid. Callers
        /// holding an earlier instance keep that separate object.
        /// </summary>
        internal SsoRoles CreateSsoRoles(DataObjectBase Parent, bool ReadOnly)
        {
            SsoRoles objSsoRoles = this.m_FactorySSO.CreateSsoRoles(Parent, ReadOnly);
            if ( objSsoRoles != null )
            {
                this.m_ObjectCountSSO ++;
                objSsoRoles.Root(this.m_Root);
                // A new Guid per call means repeated calls add new cache entries rather than
                // replacing earlier ones.
                objSsoRoles.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objSsoRoles);
            }
            return objSsoRoles;
        }
        /// <summary>
        /// Builds a role history from Parent, sets the caller's root on it, and counts it. No ID
        /// and no cache entry.
        /// </summary>
        internal SsoRoleHistory CreateSsoRoleHistory(Root root, DataObjectBase Parent)
        {
            SsoRoleHistory objSsoRoleHistory = this.m_FactorySSO.CreateSsoRoleHistory(Parent);
            if ( objSsoRoleHistory != null )
            {
                // The root argument is used as given; this method does not compare it against
                // m_Root.
                objSsoRoleHistory.SetRoot(root);
                this.m_ObjectCountSSO ++;
            }
            return objSsoRoleHistory;
        }
        /// <summary>
        /// Role history collections: parameterless construction, then Init with root and Parent,
        /// then the count.
        /// </summary>
        internal SsoRoleHistories CreateSsoRoleHistories(Root root, DataObjectBase Parent)
        {
            SsoRoleHistories objSsoRoleHistories = this.m_FactorySSO.CreateSsoRoleHistories();
            if ( objSsoRoleHistories != null )
            {
                // Init receives both values together, so the collection gets its root and parent
                // in a single call.
                objSsoRoleHistories.Init(root, Parent);
                this.m_ObjectCountSSO ++;
            }
            return objSsoRoleHistories;
        }
        /// <summary>
        /// Cache-first creator for SsoRolePermission, keyed by the caller's Guid.
        /// </summary>
        internal SsoRolePermission CreateSsoRolePermission(Guid ID, DataCollectionBase<SsoRolePermission> Parent, bool ReadOnly)
        {
            // Object already cached under ID: it is returned as the cast type, and no new
            // permission is built.
            SsoRolePermission objSsoRolePermission = (SsoRolePermission)this.m_Root.Cache.GetObject(ID);
            if ( objSsoRolePermission == null )
            {
                objSsoRolePermission = this.m_FactorySSO.CreateSsoRolePermission(Parent, ReadOnly);
                if ( objSsoRolePermission != null )
                {
                    // m_ObjectCountSSO rises by exactly one per permission built on a cache miss.
                    this.m_ObjectCountSSO ++;
                    objSsoRolePermission.Root(this.m_Root);
                    // The identity is set before caching so that the cache entry and the object
                    // agree on the ID.
                    objSsoRolePermission.Identification(ID);
                    this.m_Root.Cache.AddObject(objSsoRolePermission);
                }
            }
            return objSsoRolePermission;
        }
        /// <summary>
        /// New SsoRolePermissions per call, registered under a fresh Guid; there is no lookup step.
        /// </summary>
        internal SsoRolePermissions CreateSsoRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            SsoRolePermissions objSsoRolePermissions = this.m_FactorySSO.CreateSsoRolePermissions(Parent, ReadOnly);
            if ( objSsoRolePermissions != null )
            {
                this.m_ObjectCountSSO ++;
                objSsoRolePermissions.Root(this.m_Root);
                // The generated Guid is not returned separately; callers reach it only through the
                // collection object.
                objSsoRolePermissions.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objSsoRolePermissions);
            }
            return objSsoRolePermissions;
        }
        /// <summary>
        /// Permission history built from Parent and bound to the passed root. Uncached and without
        /// an ID.
        /// </summary>
        internal SsoRolePermissionHistory CreateSsoRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            SsoRolePermissionHistory objSsoRolePermissionHistory = this.m_FactorySSO.CreateSsoRolePermissionHistory(Parent);
            if ( objSsoRolePermissionHistory != null )
            {
                // SetRoot is called only on a non-null result, so a null history is never touched.
                objSsoRolePermissionHistory.SetRoot(root);
                this.m_ObjectCountSSO ++;
            }
            return objSsoRolePermissionHistory;
        }
        /// <summary>
        /// Parameterless factory call, then Init with root and Parent. The result is not placed in
        /// m_Root.Cache.
        /// </summary>
        internal SsoRolePermissionHistories CreateSsoRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            SsoRolePermissionHistories objSsoRolePermissionHistories = this.m_FactorySSO.CreateSsoRolePermissionHistories();
            if ( objSsoRolePermissionHistories != null )
            {
                // The count is raised after Init, so it does not change if Init throws.
                objSsoRolePermissionHistories.Init(root, Parent);
                this.m_ObjectCountSSO ++;
            }
            return objSsoRolePermissionHistories;
        }
        /// <summary>
        /// Cache-first creator for SsoSetting. A cached setting wins over building a new one with
        /// the given Parent and ReadOnly.
        /// </summary>
        internal SsoSetting CreateSsoSetting(Guid ID, DataCollectionBase<SsoSetting> Parent, bool ReadOnly)
        {
            // Mismatched cached types under this ID make the cast throw before the factory is
            // tried.
            SsoSetting objSsoSetting = (SsoSetting)this.m_Root.Cache.GetObject(ID);
            if ( objSsoSetting == null )
            {
                objSsoSetting = this.m_FactorySSO.CreateSsoSetting(Parent, ReadOnly);
                if ( objSsoSetting != null )
                {
                    // Built settings raise m_ObjectCountSSO; cached ones do not.
                    this.m_ObjectCountSSO ++;
                    objSsoSetting.Root(this.m_Root);
                    // The caller's ID becomes the setting's identity ahead of the AddObject call.
                    objSsoSetting.Identification(ID);
                    this.m_Root.Cache.AddObject(objSsoSetting);
                }
            }
            return objSsoSetting;
        }
        /// <summary>
        /// Builds and caches a new SsoSettings collection with a random Guid on every call.
        /// </summary>
        internal SsoSettings CreateSsoSettings(DataObjectBase Parent, bool ReadOnly)
        {
            SsoSettings objSsoSettings = this.m_FactorySSO.CreateSsoSettings(Parent, ReadOnly);
            if ( objSsoSettings != null )
            {
                this.m_ObjectCountSSO ++;
                objSsoSettings.Root(this.m_Root);
                // The Guid is freshly generated, so two collections built for the same Parent
                // still have different identities.
                objSsoSettings.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objSsoSettings);
            }
            return objSsoSettings;
        }
        /// <summary>
        /// Setting history from Parent, bound to the caller's root, counted, and not cached.
        /// </summary>
        internal SsoSettingHistory CreateSsoSettingHistory(Root root, DataObjectBase Parent)
        {
            SsoSettingHistory objSsoSettingHistory = this.m_FactorySSO.CreateSsoSettingHistory(Parent);
            if ( objSsoSettingHistory != null )
            {
                // The root is attached before the counter increment, in the order all history
                // creators here follow.
                objSsoSettingHistory.SetRoot(root);
                this.m_ObjectCountSSO ++;
            }
            return objSsoSettingHistory;
        }
        /// <summary>
        /// Setting history collection: empty from the factory, wired through Init, then counted.
        /// </summary>
        internal SsoSettingHistories CreateSsoSettingHistories(Root root, DataObjectBase Parent)
        {
            SsoSettingHistories objSsoSettingHistories = this.m_FactorySSO.CreateSsoSettingHistories();
            if ( objSsoSettingHistories != null )
            {
                // Init is the only step that gives this collection its root and Parent.
                objSsoSettingHistories.Init(root, Parent);
                this.m_ObjectCountSSO ++;
            }
            return objSsoSettingHistories;
        }
        /// <summary>
        /// Cache-first creator for Test. It uses m_Factory and m_ObjectCount instead of the SSO
        /// factory and counter, so each area keeps a separate total.
        /// </summary>
        internal Test CreateTest(Guid ID, DataCollectionBase<Test> Parent, bool ReadOnly)
        {
            // A hit here returns the cached Test without touching m_Factory or m_ObjectCount.
            Test objTest = (Test)this.m_Root.Cache.GetObject(ID);
            if ( objTest == null )
            {
                objTest = this.m_Factory.CreateTest(Parent, ReadOnly);
                if ( objTest != null )
                {
                    // A Test built on a miss raises m_ObjectCount, never m_ObjectCountSSO.
                    this.m_ObjectCount ++;
                    objTest.Root(this.m_Root);
                    // The caller's ID is set before caching, as for the SSO items.
                    objTest.Identification(ID);
                    this.m_Root.Cache.AddObject(objTest);
                }
            }
            return objTest;
        }
        /// <summary>
        /// Each call builds a new Tests collection through m_Factory, gives it a random Guid, and
        /// caches it.
        /// </summary>
        internal Tests CreateTests(DataObjectBase Parent, bool ReadOnly)
        {
            Tests objTests = this.m_Factory.CreateTests(Parent, ReadOnly);
            if ( objTests != null )
            {
                this.m_ObjectCount ++;
                objTests.Root(this.m_Root);
                // The identity is generated because collections have no caller-supplied ID.
                objTests.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objTests);
            }
            return objTests;
        }
        /// <summary>
        /// Test history from m_Factory, bound to the given root and counted in m_ObjectCount. It
        /// has no ID and is not cached.
        /// </summary>
        internal TestHistory CreateTestHistory(Root root, DataObjectBase Parent)
        {
            TestHistory objTestHistory = this.m_Factory.CreateTestHistory(Parent);
            if ( objTestHistory != null )
            {
                // The root is taken from the argument, not m_Root.
                objTestHistory.SetRoot(root);
                this.m_ObjectCount ++;
            }
            return objTestHistory;
        }
        /// <summary>
        /// Parameterless m_Factory call, then Init with root and Parent, then the m_ObjectCount
        /// increment.
        /// </summary>
        internal TestHistories CreateTestHistories(Root root, DataObjectBase Parent)
        {
            TestHistories objTestHistories = this.m_Factory.CreateTestHistories();
            if ( objTestHistories != null )
            {
                // Init only runs for a non-null collection.
                objTestHistories.Init(root, Parent);
                this.m_ObjectCount ++;
            }
            return objTestHistories;
        }
        /// <summary>
        /// Cache-first creator for VisualFramework, built by m_FactoryVisualFramework and counted
        /// in m_ObjectCountVisualFramework.
        /// </summary>
        internal VisualFramework CreateVisualFramework(Guid ID, DataCollectionBase<VisualFramework> Parent, bool ReadOnly)
        {
            // Lookup by the caller's Guid; an object of another type under that ID makes the cast
            // throw.
            VisualFramework objVisualFramework = (VisualFramework)this.m_Root.Cache.GetObject(ID);
            if ( objVisualFramework == null )
            {
                objVisualFramework = this.m_FactoryVisualFramework.CreateVisualFramework(Parent, ReadOnly);
                if ( objVisualFramework != null )
                {
                    // This counter rises only for frameworks actually built on a cache miss.
                    this.m_ObjectCountVisualFramework ++;
                    objVisualFramework.Root(this.m_Root);
                    // The framework gets the caller's ID before entering the cache.
                    objVisualFramework.Identification(ID);
                    this.m_Root.Cache.AddObject(objVisualFramework);
                }
            }
            return objVisualFramework;
        }
        /// <summary>
        /// New VisualFrameworks collection per call, identified by a new Guid and cached; there is
        /// no reuse.
        /// </summary>
        internal VisualFrameworks CreateVisualFrameworks(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworks objVisualFrameworks = this.m_FactoryVisualFramework.CreateVisualFrameworks(Parent, ReadOnly);
            if ( objVisualFrameworks != null )
            {
                this.m_ObjectCountVisualFramework ++;
                objVisualFrameworks.Root(this.m_Root);
                // Two calls produce two cache entries under two different random Guids.
                objVisualFrameworks.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objVisualFrameworks);
            }
            return objVisualFrameworks;
        }
        /// <summary>
        /// Framework history from Parent, bound to the caller's root and counted; not cached.
        /// </summary>
        internal VisualFrameworkHistory CreateVisualFrameworkHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkHistory objVisualFrameworkHistory = this.m_FactoryVisualFramework.CreateVisualFrameworkHistory(Parent);
            if ( objVisualFrameworkHistory != null )
            {
                // Root first, then count: a failing SetRoot leaves m_ObjectCountVisualFramework
                // unchanged.
                objVisualFrameworkHistory.SetRoot(root);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkHistory;
        }
        /// <summary>
        /// The framework history collection is created without arguments and completed by Init.
        /// </summary>
        internal VisualFrameworkHistories CreateVisualFrameworkHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkHistories objVisualFrameworkHistories = this.m_FactoryVisualFramework.CreateVisualFrameworkHistories();
            if ( objVisualFrameworkHistories != null )
            {
                // Init supplies root and Parent in one call.
                objVisualFrameworkHistories.Init(root, Parent);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkHistories;
        }
        /// <summary>
        /// Cache-first creator for VisualFrameworkAction. A cached action is returned regardless of
        /// the Parent passed.
        /// </summary>
        internal VisualFrameworkAction CreateVisualFrameworkAction(Guid ID, DataCollectionBase<VisualFrameworkAction> Parent, bool ReadOnly)
        {
            // The cast decides between reuse (non-null) and building a new action (null).
            VisualFrameworkAction objVisualFrameworkAction = (VisualFrameworkAction)this.m_Root.Cache.GetObject(ID);
            if ( objVisualFrameworkAction == null )
            {
                objVisualFrameworkAction = this.m_FactoryVisualFramework.CreateVisualFrameworkAction(Parent, ReadOnly);
                if ( objVisualFrameworkAction != null )
                {
                    // One increment per built action; cache hits add nothing.
                    this.m_ObjectCountVisualFramework ++;
                    objVisualFrameworkAction.Root(this.m_Root);
                    // The caller's ID is set ahead of AddObject.
                    objVisualFrameworkAction.Identification(ID);
                    this.m_Root.Cache.AddObject(objVisualFrameworkAction);
                }
            }
            return objVisualFrameworkAction;
        }
        /// <summary>
        /// Always builds a new VisualFrameworkActions collection under a fresh Guid and caches it.
        /// </summary>
        internal VisualFrameworkActions CreateVisualFrameworkActions(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkActions objVisualFrameworkActions = this.m_FactoryVisualFramework.CreateVisualFrameworkActions(Parent, ReadOnly);
            if ( objVisualFrameworkActions != null )
            {
                this.m_ObjectCountVisualFramework ++;
                objVisualFrameworkActions.Root(this.m_Root);
                // The random Guid keeps each collection distinct in the cache.
                objVisualFrameworkActions.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objVisualFrameworkActions);
            }
            return objVisualFrameworkActions;
        }
        /// <summary>
        /// Action history, bound to the passed root, counted, and not cached.
        /// </summary>
        internal VisualFrameworkActionHistory CreateVisualFrameworkActionHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkActionHistory objVisualFrameworkActionHistory = this.m_FactoryVisualFramework.CreateVisualFrameworkActionHistory(Parent);
            if ( objVisualFrameworkActionHistory != null )
            {
                // SetRoot uses the parameter, so the history may belong to a root other than
                // m_Root.
                objVisualFrameworkActionHistory.SetRoot(root);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkActionHistory;
        }
        /// <summary>
        /// Empty collection from the factory, then Init(root, Parent), then the count.
        /// </summary>
        internal VisualFrameworkActionHistories CreateVisualFrameworkActionHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkActionHistories objVisualFrameworkActionHistories = this.m_FactoryVisualFramework.CreateVisualFrameworkActionHistories();
            if ( objVisualFrameworkActionHistories != null )
            {
                // Skipped entirely when the factory returns null.
                objVisualFrameworkActionHistories.Init(root, Parent);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkActionHistories;
        }
        /// <summary>
        /// Cache-first creator for VisualFrameworkIconSubsystemLink, keyed by the caller's Guid.
        /// </summary>
        internal VisualFrameworkIconSubsystemLink CreateVisualFrameworkIconSubsystemLink(Guid ID, DataCollectionBase<VisualFrameworkIconSubsystemLink> Parent, bool ReadOnly)
        {
            // A non-null result is reused as is; its original Parent and ReadOnly settings are
            // kept.
            VisualFrameworkIconSubsystemLink objVisualFrameworkIconSubsystemLink = (VisualFrameworkIconSubsystemLink)this.m_Root.Cache.GetObject(ID);
            if ( objVisualFrameworkIconSubsystemLink == null )
            {
                objVisualFrameworkIconSubsystemLink = this.m_FactoryVisualFramework.CreateVisualFrameworkIconSubsystemLink(Parent, ReadOnly);
                if ( objVisualFrameworkIconSubsystemLink != null )
                {
                    // Counted only when m_FactoryVisualFramework produced a new link.
                    this.m_ObjectCountVisualFramework ++;
                    objVisualFrameworkIconSubsystemLink.Root(this.m_Root);
                    // The ID is assigned before caching so that later lookups with it find this
                    // link.
                    objVisualFrameworkIconSubsystemLink.Identification(ID);
                    this.m_Root.Cache.AddObject(objVisualFrameworkIconSubsystemLink);
                }
            }
            return objVisualFrameworkIconSubsystemLink;
        }
        /// <summary>
        /// New link collection per call, random Guid, added to the cache.
        /// </summary>
        internal VisualFrameworkIconSubsystemLinks CreateVisualFrameworkIconSubsystemLinks(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkIconSubsystemLinks objVisualFrameworkIconSubsystemLinks = this.m_FactoryVisualFramework.CreateVisualFrameworkIconSubsystemLinks(Parent, ReadOnly);
            if ( objVisualFrameworkIconSubsystemLinks != null )
            {
                this.m_ObjectCountVisualFramework ++;
                objVisualFrameworkIconSubsystemLinks.Root(this.m_Root);
                // The Guid is generated here because no identity is passed in for collections.
                objVisualFrameworkIconSubsystemLinks.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objVisualFrameworkIconSubsystemLinks);
            }
            return objVisualFrameworkIconSubsystemLinks;
        }
        /// <summary>
        /// Link history from Parent, bound to the caller's root and counted; it gets no ID and no
        /// cache entry.
        /// </summary>
        internal VisualFrameworkIconSubsystemLinkHistory CreateVisualFrameworkIconSubsystemLinkHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkIconSubsystemLinkHistory objVisualFrameworkIconSubsystemLinkHistory = this.m_FactoryVisualFramework.CreateVisualFrameworkIconSubsystemLinkHistory(Parent);
            if ( objVisualFrameworkIconSubsystemLinkHistory != null )
            {
                // Binding precedes counting.
                objVisualFrameworkIconSubsystemLinkHistory.SetRoot(root);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkIconSubsystemLinkHistory;
        }
        /// <summary>
        /// Parameterless creation, then Init supplies root and Parent.
        /// </summary>
        internal VisualFrameworkIconSubsystemLinkHistories CreateVisualFrameworkIconSubsystemLinkHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkIconSubsystemLinkHistories objVisualFrameworkIconSubsystemLinkHistories = this.m_FactoryVisualFramework.CreateVisualFrameworkIconSubsystemLinkHistories();
            if ( objVisualFrameworkIconSubsystemLinkHistories != null )
            {
                // The counter rises only after Init returns.
                objVisualFrameworkIconSubsystemLinkHistories.Init(root, Parent);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkIconSubsystemLinkHistories;
        }
        /// <summary>
        /// Cache-first creator for VisualFrameworkMainMenu. A cache hit bypasses the factory and
        /// the counter.
        /// </summary>
        internal VisualFrameworkMainMenu CreateVisualFrameworkMainMenu(Guid ID, DataCollectionBase<VisualFrameworkMainMenu> Parent, bool ReadOnly)
        {
            // An object of another type under this ID makes the cast throw.
            VisualFrameworkMainMenu objVisualFrameworkMainMenu = (VisualFrameworkMainMenu)this.m_Root.Cache.GetObject(ID);
            if ( objVisualFrameworkMainMenu == null )
            {
                objVisualFrameworkMainMenu = this.m_FactoryVisualFramework.CreateVisualFrameworkMainMenu(Parent, ReadOnly);
                if ( objVisualFrameworkMainMenu != null )
                {
                    // Incremented once for each main menu built on a miss.
                    this.m_ObjectCountVisualFramework ++;
                    objVisualFrameworkMainMenu.Root(this.m_Root);
                    // The caller's ID becomes the menu's identity before AddObject.
                    objVisualFrameworkMainMenu.Identification(ID);
                    this.m_Root.Cache.AddObject(objVisualFrameworkMainMenu);
                }
            }
            return objVisualFrameworkMainMenu;
        }
        /// <summary>
        /// Builds and caches a new main menu collection with a random Guid on every call.
        /// </summary>
        internal VisualFrameworkMainMenus CreateVisualFrameworkMainMenus(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkMainMenus objVisualFrameworkMainMenus = this.m_FactoryVisualFramework.CreateVisualFrameworkMainMenus(Parent, ReadOnly);
            if ( objVisualFrameworkMainMenus != null )
            {
                this.m_ObjectCountVisualFramework ++;
                objVisualFrameworkMainMenus.Root(this.m_Root);
                // No two calls share an identity, even with the same Parent.
                objVisualFrameworkMainMenus.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objVisualFrameworkMainMenus);
            }
            return objVisualFrameworkMainMenus;
        }
        /// <summary>
        /// Main menu history, bound to the passed root and counted; not cached.
        /// </summary>
        internal VisualFrameworkMainMenuHistory CreateVisualFrameworkMainMenuHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkMainMenuHistory objVisualFrameworkMainMenuHistory = this.m_FactoryVisualFramework.CreateVisualFrameworkMainMenuHistory(Parent);
            if ( objVisualFrameworkMainMenuHistory != null )
            {
                // The root comes from the argument rather than m_Root.
                objVisualFrameworkMainMenuHistory.SetRoot(root);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkMainMenuHistory;
        }
        /// <summary>
        /// Empty collection from the factory, completed by Init, then counted.
        /// </summary>
        internal VisualFrameworkMainMenuHistories CreateVisualFrameworkMainMenuHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkMainMenuHistories objVisualFrameworkMainMenuHistories = this.m_FactoryVisualFramework.CreateVisualFrameworkMainMenuHistories();
            if ( objVisualFrameworkMainMenuHistories != null )
            {
                // Init runs only on a non-null result.
                objVisualFrameworkMainMenuHistories.Init(root, Parent);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkMainMenuHistories;
        }
        /// <summary>
        /// Cache-first creator for VisualFrameworkMenu, keyed by the caller's Guid.
        /// </summary>
        internal VisualFrameworkMenu CreateVisualFrameworkMenu(Guid ID, DataCollectionBase<VisualFrameworkMenu> Parent, bool ReadOnly)
        {
            // A hit returns the cached menu without consulting m_FactoryVisualFramework.
            VisualFrameworkMenu objVisualFrameworkMenu = (VisualFrameworkMenu)this.m_Root.Cache.GetObject(ID);
            if ( objVisualFrameworkMenu == null )
            {
                objVisualFrameworkMenu = this.m_FactoryVisualFramework.CreateVisualFrameworkMenu(Parent, ReadOnly);
                if ( objVisualFrameworkMenu != null )
                {
                    // Counted only when a new menu was built.
                    this.m_ObjectCountVisualFramework ++;
                    objVisualFrameworkMenu.Root(this.m_Root);
                    // The ID is set before caching.
                    objVisualFrameworkMenu.Identification(ID);
                    this.m_Root.Cache.AddObject(objVisualFrameworkMenu);
                }
            }
            return objVisualFrameworkMenu;
        }
        /// <summary>
        /// New VisualFrameworkMenus per call under a fresh Guid, cached.
        /// </summary>
        internal VisualFrameworkMenus CreateVisualFrameworkMenus(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkMenus objVisualFrameworkMenus = this.m_FactoryVisualFramework.CreateVisualFrameworkMenus(Parent, ReadOnly);
            if ( objVisualFrameworkMenus != null )
            {
                this.m_ObjectCountVisualFramework ++;
                objVisualFrameworkMenus.Root(this.m_Root);
                // The generated Guid is the collection's only identity.
                objVisualFrameworkMenus.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objVisualFrameworkMenus);
            }
            return objVisualFrameworkMenus;
        }
        /// <summary>
        /// Menu history from Parent, bound to the caller's root, counted, and left out of the
        /// cache.
        /// </summary>
        internal VisualFrameworkMenuHistory CreateVisualFrameworkMenuHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkMenuHistory objVisualFrameworkMenuHistory = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuHistory(Parent);
            if ( objVisualFrameworkMenuHistory != null )
            {
                // SetRoot runs before the increment.
                objVisualFrameworkMenuHistory.SetRoot(root);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkMenuHistory;
        }
        /// <summary>
        /// Parameterless factory call, then Init with root and Parent.
        /// </summary>
        internal VisualFrameworkMenuHistories CreateVisualFrameworkMenuHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkMenuHistories objVisualFrameworkMenuHistories = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuHistories();
            if ( objVisualFrameworkMenuHistories != null )
            {
                // Both values arrive through this single Init call.
                objVisualFrameworkMenuHistories.Init(root, Parent);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkMenuHistories;
        }
        /// <summary>
        /// Cache-first creator for VisualFrameworkMenuAction. An existing action under ID is
        /// returned as is.
        /// </summary>
        internal VisualFrameworkMenuAction CreateVisualFrameworkMenuAction(Guid ID, DataCollectionBase<VisualFrameworkMenuAction> Parent, bool ReadOnly)
        {
            // The cast throws if another type is cached under this ID.
            VisualFrameworkMenuAction objVisualFrameworkMenuAction = (VisualFrameworkMenuAction)this.m_Root.Cache.GetObject(ID);
            if ( objVisualFrameworkMenuAction == null )
            {
                objVisualFrameworkMenuAction = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuAction(Parent, ReadOnly);
                if ( objVisualFrameworkMenuAction != null )
                {
                    // One increment per menu action actually built.
                    this.m_ObjectCountVisualFramework ++;
                    objVisualFrameworkMenuAction.Root(this.m_Root);
                    // The caller's ID is assigned ahead of AddObject.
                    objVisualFrameworkMenuAction.Identification(ID);
                    this.m_Root.Cache.AddObject(objVisualFrameworkMenuAction);
                }
            }
            return objVisualFrameworkMenuAction;
        }
        /// <summary>
        /// Always a new collection, with a fresh Guid, added to the cache.
        /// </summary>
        internal VisualFrameworkMenuActions CreateVisualFrameworkMenuActions(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkMenuActions objVisualFrameworkMenuActions = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuActions(Parent, ReadOnly);
            if ( objVisualFrameworkMenuActions != null )
            {
                this.m_ObjectCountVisualFramework ++;
                objVisualFrameworkMenuActions.Root(this.m_Root);
                // Random identity per call, so repeated calls never overwrite each other in the
                // cache.
                objVisualFrameworkMenuActions.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objVisualFrameworkMenuActions);
            }
            return objVisualFrameworkMenuActions;
        }
        /// <summary>
        /// Menu action history, bound to the passed root, counted, and not cached.
        /// </summary>
        internal VisualFrameworkMenuActionHistory CreateVisualFrameworkMenuActionHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkMenuActionHistory objVisualFrameworkMenuActionHistory = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuActionHistory(Parent);
            if ( objVisualFrameworkMenuActionHistory != null )
            {
                // Root first, then count.
                objVisualFrameworkMenuActionHistory.SetRoot(root);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkMenuActionHistory;
        }
        /// <summary>
        /// Empty collection from the factory, wired through Init, then counted.
        /// </summary>
        internal VisualFrameworkMenuActionHistories CreateVisualFrameworkMenuActionHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkMenuActionHistories objVisualFrameworkMenuActionHistories = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuActionHistories();
            if ( objVisualFrameworkMenuActionHistories != null )
            {
                // Skipped when the factory returns null.
                objVisualFrameworkMenuActionHistories.Init(root, Parent);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkMenuActionHistories;
        }
        /// <summary>
        /// Cache-first creator for VisualFrameworkMenuItem, keyed by the caller's Guid.
        /// </summary>
        internal VisualFrameworkMenuItem CreateVisualFrameworkMenuItem(Guid ID, DataCollectionBase<VisualFrameworkMenuItem> Parent, bool ReadOnly)
        {
            // On a hit, Parent and ReadOnly are not applied to the returned item.
            VisualFrameworkMenuItem objVisualFrameworkMenuItem = (VisualFrameworkMenuItem)this.m_Root.Cache.GetObject(ID);
            if ( objVisualFrameworkMenuItem == null )
            {
                objVisualFrameworkMenuItem = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuItem(Parent, ReadOnly);
                if ( objVisualFrameworkMenuItem != null )
                {
                    // The counter rises only on a miss that produced an item.
                    this.m_ObjectCountVisualFramework ++;
                    objVisualFrameworkMenuItem.Root(this.m_Root);
                    // The caller's ID is set before caching.
                    objVisualFrameworkMenuItem.Identification(ID);
                    this.m_Root.Cache.AddObject(objVisualFrameworkMenuItem);
                }
            }
            return objVisualFrameworkMenuItem;
        }
        /// <summary>
        /// New menu item collection per call, identified by a fresh Guid and cached.
        /// </summary>
        internal VisualFrameworkMenuItems CreateVisualFrameworkMenuItems(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkMenuItems objVisualFrameworkMenuItems = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuItems(Parent, ReadOnly);
            if ( objVisualFrameworkMenuItems != null )
            {
                this.m_ObjectCountVisualFramework ++;
                objVisualFrameworkMenuItems.Root(this.m_Root);
                // The Guid is generated, not supplied.
                objVisualFrameworkMenuItems.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objVisualFrameworkMenuItems);
            }
            return objVisualFrameworkMenuItems;
        }
        /// <summary>
        /// Menu item history from Parent, bound to the caller's root; it has no ID and no cache
        /// entry.
        /// </summary>
        internal VisualFrameworkMenuItemHistory CreateVisualFrameworkMenuItemHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkMenuItemHistory objVisualFrameworkMenuItemHistory = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuItemHistory(Parent);
            if ( objVisualFrameworkMenuItemHistory != null )
            {
                // The root parameter is used, not m_Root.
                objVisualFrameworkMenuItemHistory.SetRoot(root);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkMenuItemHistory;
        }
        /// <summary>
        /// Parameterless creation, then Init(root, Parent), then the count.
        /// </summary>
        internal VisualFrameworkMenuItemHistories CreateVisualFrameworkMenuItemHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkMenuItemHistories objVisualFrameworkMenuItemHistories = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuItemHistories();
            if ( objVisualFrameworkMenuItemHistories != null )
            {
                // Init runs only on a non-null collection.
                objVisualFrameworkMenuItemHistories.Init(root, Parent);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkMenuItemHistories;
        }
        /// <summary>
        /// Cache-first creator for VisualFrameworkMenuItemAction.
        /// </summary>
        internal VisualFrameworkMenuItemAction CreateVisualFrameworkMenuItemAction(Guid ID, DataCollectionBase<VisualFrameworkMenuItemAction> Parent, bool ReadOnly)
        {
            // An object of another type under this ID makes the cast throw.
            VisualFrameworkMenuItemAction objVisualFrameworkMenuItemAction = (VisualFrameworkMenuItemAction)this.m_Root.Cache.GetObject(ID);
            if ( objVisualFrameworkMenuItemAction == null )
            {
                objVisualFrameworkMenuItemAction = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuItemAction(Parent, ReadOnly);
                if ( objVisualFrameworkMenuItemAction != null )
                {
                    // Counted once per newly built action.
                    this.m_ObjectCountVisualFramework ++;
                    objVisualFrameworkMenuItemAction.Root(this.m_Root);
                    // The caller's ID is set before AddObject.
                    objVisualFrameworkMenuItemAction.Identification(ID);
                    this.m_Root.Cache.AddObject(objVisualFrameworkMenuItemAction);
                }
            }
            return objVisualFrameworkMenuItemAction;
        }
        /// <summary>
        /// Builds a new collection on every call, with a random Guid, and caches it.
        /// </summary>
        internal VisualFrameworkMenuItemActions CreateVisualFrameworkMenuItemActions(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkMenuItemActions objVisualFrameworkMenuItemActions = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuItemActions(Parent, ReadOnly);
            if ( objVisualFrameworkMenuItemActions != null )
            {
                this.m_ObjectCountVisualFramework ++;
                objVisualFrameworkMenuItemActions.Root(this.m_Root);
                // Each call yields a distinct identity.
                objVisualFrameworkMenuItemActions.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objVisualFrameworkMenuItemActions);
            }
            return objVisualFrameworkMenuItemActions;
        }
        /// <summary>
        /// Menu item action history, bound to the passed root and counted; not cached.
        /// </summary>
        internal VisualFrameworkMenuItemActionHistory CreateVisualFrameworkMenuItemActionHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkMenuItemActionHistory objVisualFrameworkMenuItemActionHistory = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuItemActionHistory(Parent);
            if ( objVisualFrameworkMenuItemActionHistory != null )
            {
                // SetRoot precedes the increment.
                objVisualFrameworkMenuItemActionHistory.SetRoot(root);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkMenuItemActionHistory;
        }
        /// <summary>
        /// Empty collection from the factory, then Init with root and Parent, then the count.
        /// </summary>
        internal VisualFrameworkMenuItemActionHistories CreateVisualFrameworkMenuItemActionHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkMenuItemActionHistories objVisualFrameworkMenuItemActionHistories = this.m_FactoryVisualFramework.CreateVisualFrameworkMenuItemActionHistories();
            if ( objVisualFrameworkMenuItemActionHistories != null )
            {
                // Both values reach the collection only through Init.
                objVisualFrameworkMenuItemActionHistories.Init(root, Parent);
                this.m_ObjectCountVisualFramework ++;
            }
            return objVisualFrameworkMenuItemActionHistories;
        }
        /// <summary>
        /// Cache-first creator for VisualFrameworkPreferredRole. Unlike the other VisualFramework
        /// types in this file, it is built by m_FactoryProject and counted in m_ObjectCountProject.
        /// </summary>
        internal VisualFrameworkPreferredRole CreateVisualFrameworkPreferredRole(Guid ID, DataCollectionBase<VisualFrameworkPreferredRole> Parent, bool ReadOnly)
        {
            // A cache hit returns the existing role and leaves m_ObjectCountProject unchanged.
            VisualFrameworkPreferredRole objVisualFrameworkPreferredRole = (VisualFrameworkPreferredRole)this.m_Root.Cache.GetObject(ID);
            if ( objVisualFrameworkPreferredRole == null )
            {
                objVisualFrameworkPreferredRole = this.m_FactoryProject.CreateVisualFrameworkPreferredRole(Parent, ReadOnly);
                if ( objVisualFrameworkPreferredRole != null )
                {
                    // m_ObjectCountProject, not m_ObjectCountVisualFramework, records each
                    // preferred role built here.
                    this.m_ObjectCountProject ++;
                    objVisualFrameworkPreferredRole.Root(this.m_Root);
                    // The caller's ID is assigned before caching.
                    objVisualFrameworkPreferredRole.Identification(ID);
                    this.m_Root.Cache.AddObject(objVisualFrameworkPreferredRole);
                }
            }
            return objVisualFrameworkPreferredRole;
        }
        /// <summary>
        /// New preferred role collection per call from m_FactoryProject, with a fresh Guid, cached.
        /// </summary>
        internal VisualFrameworkPreferredRoles CreateVisualFrameworkPreferredRoles(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkPreferredRoles objVisualFrameworkPreferredRoles = this.m_FactoryProject.CreateVisualFrameworkPreferredRoles(Parent, ReadOnly);
            if ( objVisualFrameworkPreferredRoles != null )
            {
                this.m_ObjectCountProject ++;
                objVisualFrameworkPreferredRoles.Root(this.m_Root);
                // The generated Guid keeps repeated collections apart in the cache.
                objVisualFrameworkPreferredRoles.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objVisualFrameworkPreferredRoles);
            }
            return objVisualFrameworkPreferredRoles;
        }
        /// <summary>
        /// Preferred role history from m_FactoryProject, bound to the caller's root and counted in
        /// m_ObjectCountProject.
        /// </summary>
        internal VisualFrameworkPreferredRoleHistory CreateVisualFrameworkPreferredRoleHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkPreferredRoleHistory objVisualFrameworkPreferredRoleHistory = this.m_FactoryProject.CreateVisualFrameworkPreferredRoleHistory(Parent);
            if ( objVisualFrameworkPreferredRoleHistory != null )
            {
                // SetRoot before the increment, as in the other history creators.
                objVisualFrameworkPreferredRoleHistory.SetRoot(root);
                this.m_ObjectCountProject ++;
            }
            return objVisualFrameworkPreferredRoleHistory;
        }
        /// <summary>
        /// Parameterless m_FactoryProject call, then Init with root and Parent.
        /// </summary>
        internal VisualFrameworkPreferredRoleHistories CreateVisualFrameworkPreferredRoleHistories(Root root, DataObjectBase Parent)
        {
            VisualFrameworkPreferredRoleHistories objVisualFrameworkPreferredRoleHistories = this.m_FactoryProject.CreateVisualFrameworkPreferredRoleHistories();
            if ( objVisualFrameworkPreferredRoleHistories != null )
            {
                // Init runs only on a non-null collection.
                objVisualFrameworkPreferredRoleHistories.Init(root, Parent);
                this.m_ObjectCountProject ++;
            }
            return objVisualFrameworkPreferredRoleHistories;
        }
        /// <summary>
        /// Cache-first creator for VisualFrameworkRegisterredRolePermission, built by
        /// m_FactorySecurity and counted in m_ObjectCountSecurity.
        /// </summary>
        internal VisualFrameworkRegisterredRolePermission CreateVisualFrameworkRegisterredRolePermission(Guid ID, DataCollectionBase<VisualFrameworkRegisterredRolePermission> Parent, bool ReadOnly)
        {
            // The cast throws if the cache holds another type under this ID.
            VisualFrameworkRegisterredRolePermission objVisualFrameworkRegisterredRolePermission = (VisualFrameworkRegisterredRolePermission)this.m_Root.Cache.GetObject(ID);
            if ( objVisualFrameworkRegisterredRolePermission == null )
            {
                objVisualFrameworkRegisterredRolePermission = this.m_FactorySecurity.CreateVisualFrameworkRegisterredRolePermission(Parent, ReadOnly);
                if ( objVisualFrameworkRegisterredRolePermission != null )
                {
                    // m_ObjectCountSecurity rises once per permission built on a miss.
                    this.m_ObjectCountSecurity ++;
                    objVisualFrameworkRegisterredRolePermission.Root(this.m_Root);
                    // The caller's ID is set before the permission enters the cache.
                    objVisualFrameworkRegisterredRolePermission.Identification(ID);
                    this.m_Root.Cache.AddObject(objVisualFrameworkRegisterredRolePermission);
                }
            }
            return objVisualFrameworkRegisterredRolePermission;
        }
        /// <summary>
        /// Always builds a new permission collection via m_FactorySecurity, with a random Guid, and
        /// caches it.
        /// </summary>
        internal VisualFrameworkRegisterredRolePermissions CreateVisualFrameworkRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            VisualFrameworkRegisterredRolePermissions objVisualFrameworkRegisterredRolePermissions = this.m_FactorySecurity.CreateVisualFrameworkRegisterredRolePermissions(Parent, ReadOnly);
            if ( objVisualFrameworkRegisterredRolePermissions != null )
            {
                this.m_ObjectCountSecurity ++;
                objVisualFrameworkRegisterredRolePermissions.Root(this.m_Root);
                // A fresh Guid per call, so two calls give two separate cache entries.
                objVisualFrameworkRegisterredRolePermissions.Identification(Guid.NewGuid());
                this.m_Root.Cache.AddObject(objVisualFrameworkRegisterredRolePermissions);
            }
            return objVisualFrameworkRegisterredRolePermissions;
        }
        /// <summary>
        /// Permission history from m_FactorySecurity, bound to the passed root and counted in
        /// m_ObjectCountSecurity; it is not cached.
        /// </summary>
        internal VisualFrameworkRegisterredRolePermissionHistory CreateVisualFrameworkRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            VisualFrameworkRegisterredRolePermissionHistory objVisualFrameworkRegisterredRolePermissionHistory = this.m_FactorySecurity.CreateVisualFrameworkRegisterredRolePermissionHistory(Parent);
            if ( objVisualFrameworkRegisterredRolePermissionHistory != null )
            {
                // The root comes from the argument, and the count follows only after it is set.
                objVisualFrameworkRegisterredRolePermissionHistory.SetRoot(root);
                this.m_ObjectCountSecurity ++;
            }
            return objVisualFrameworkRegisterredRolePermissionHistory;
        }
        #endregion
    }
}
