/*
 * Builds the tree's data objects by delegating to four sub-factories and then wiring each result
 * into a root. Single entities first look up the root cache by the given Guid and call a factory
 * only on a miss; a new entity then gets m_Root, the given ID and a cache entry. Collections skip
 * the lookup and are always created new and cached under a freshly generated Guid. History objects
 * get the caller's root through SetRoot, and history collections are built without arguments and
 * then bound with Init(root, Parent); neither kind is cached. Each non-null creation raises the
 * counter paired with the factory used, while a null from a factory is returned unchanged and
 * touches neither counter nor cache.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
    public sealed partial class ClassFactoryManager
    {
		/// <summary>
		/// Creates one history object through the project factory and binds it to the root argument
		/// rather than m_Root. No ID and no cache entry are involved, so every call returns
		/// whatever the factory produces, with no reuse here.
		/// </summary>
		internal ApplicationBookingStoreUserSettingHistory CreateApplicationBookingStoreUserSettingHistory(Root root, DataObjectBase Parent)
        {
            // Only the parent reaches the factory; history creation takes no read-only flag.
            ApplicationBookingStoreUserSettingHistory readOnlyObject = m_FactoryProject.CreateApplicationBookingStoreUserSettingHistory(Parent);
            if ( readOnlyObject != null )
            {
                // Binding and counting happen only for a non-null result; a null is returned as is
                // and m_ObjectCountProject stays the same.
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// The factory call below takes no arguments, so root and parent reach this history
		/// collection only through the Init call that follows it.
		/// </summary>
		internal ApplicationBookingStoreUserSettingHistories CreateApplicationBookingStoreUserSettingHistories(Root root, DataObjectBase Parent)
        {
            ApplicationBookingStoreUserSettingHistories readOnlyObject = m_FactoryProject.CreateApplicationBookingStoreUserSettingHistories();
            if ( readOnlyObject != null )
            {
                // Init runs only after the null check, so a failed creation never receives the
                // parent or root.
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// Cache-first creation: if an object with this ID is already cached, it is returned at
        /// once, this call's Parent and ReadOnly are ignored and no counter moves. Only a cache
        /// miss reaches m_FactoryApplicationData.
        /// </summary>
        internal ApplicationBookingType CreateApplicationBookingType(Guid ID, DataCollectionBase<ApplicationBookingType> Parent,  bool ReadOnly)
        {
            // The explicit cast throws InvalidCastException if the object cached under ID has
            // another type; a null passes through the cast and leads to creation.
            ApplicationBookingType readOnlyObject = (ApplicationBookingType)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                readOnlyObject = m_FactoryApplicationData.CreateApplicationBookingType(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    // The counter is raised only on a miss with a non-null factory result, so it
                    // counts new instances, not lookups.
                    m_ObjectCountApplicationData++;
                    // The entity is attached to the manager's own m_Root, the same root whose
                    // cache is searched above.
                    readOnlyObject.Root(m_Root);
                    // The ID is stamped before AddObject, which takes no separate key, so the
                    // object already carries its identity when it enters the cache.
                    readOnlyObject.Identification(ID);
                    // Worked case: the first call with ID X misses, creates the object, counts 1
                    // and caches it; a second call with X finds it and the count stays 1.
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// There is no lookup here: each call creates a new ApplicationBookingTypes and caches it
        /// under a fresh Guid, so two calls produce two distinct cached collections and two counter
        /// increments.
        /// </summary>
        internal ApplicationBookingTypes CreateApplicationBookingTypes(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationBookingTypes readOnlyObject = m_FactoryApplicationData.CreateApplicationBookingTypes( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountApplicationData++;
                readOnlyObject.Root(m_Root);
                // The caller passes no ID, so the generated Guid is the only identity this
                // collection receives.
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		
        /// <summary>
        /// Same cache-or-create order as the booking type, for participations. If the factory
        /// returns null, nothing is cached, so a later call with the same ID tries the factory
        /// again.
        /// </summary>
        internal ApplicationParticipation CreateApplicationParticipation(Guid ID, DataCollectionBase<ApplicationParticipation> Parent,  bool ReadOnly)
        {
            // A participation cached under this ID is returned even if Parent now names a
            // different collection.
            ApplicationParticipation readOnlyObject = (ApplicationParticipation)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipation(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountApplicationData++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// A new participation collection on every call; repeated calls with the same Parent each
        /// add their own cache entry and raise m_ObjectCountApplicationData.
        /// </summary>
        internal ApplicationParticipations CreateApplicationParticipations(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationParticipations readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipations( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountApplicationData++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Participation history from the application-data factory. It is bound to the caller's
		/// root argument, which may differ from the m_Root used by the cached entity methods.
		/// </summary>
		internal ApplicationParticipationHistory CreateApplicationParticipationHistory(Root root, DataObjectBase Parent)
        {
            ApplicationParticipationHistory readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationHistory(Parent);
            if ( readOnlyObject != null )
            {
                // SetRoot and the counter increment are both skipped when the factory yields null.
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountApplicationData++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// The collection is created bare and receives root and parent only through Init below.
		/// </summary>
		internal ApplicationParticipationHistories CreateApplicationParticipationHistories(Root root, DataObjectBase Parent)
        {
            ApplicationParticipationHistories readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountApplicationData++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// Change entities follow the fixed sequence of cache check, factory call, counter, root,
        /// ID and cache add; moving AddObject ahead of Identification would register an object that
        /// has no ID yet.
        /// </summary>
        internal ApplicationParticipationChange CreateApplicationParticipationChange(Guid ID, DataCollectionBase<ApplicationParticipationChange> Parent,  bool ReadOnly)
        {
            ApplicationParticipationChange readOnlyObject = (ApplicationParticipationChange)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                // ReadOnly reaches the factory only on a miss; this method never applies it to an
                // instance it finds in the cache.
                readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationChange(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountApplicationData++;
                    // Every entity created here shares m_Root, so it sits in the same cache that
                    // later lookups search.
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// Creates and caches a new change collection under a generated Guid, counted toward
        /// application data.
        /// </summary>
        internal ApplicationParticipationChanges CreateApplicationParticipationChanges(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationParticipationChanges readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationChanges( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                // The counter is raised before the object is rooted and cached, so it reflects the
                // factory's success even if a later step throws.
                m_ObjectCountApplicationData++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Change-history object with no ID: two calls with the same Parent get whatever the
		/// factory returns each time, and nothing here reuses an earlier instance.
		/// </summary>
		internal ApplicationParticipationChangeHistory CreateApplicationParticipationChangeHistory(Root root, DataObjectBase Parent)
        {
            ApplicationParticipationChangeHistory readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationChangeHistory(Parent);
            if ( readOnlyObject != null )
            {
                // The root comes from the argument, not m_Root.
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountApplicationData++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Change-history collection: argument-free factory call followed by Init with root and
		/// parent.
		/// </summary>
		internal ApplicationParticipationChangeHistories CreateApplicationParticipationChangeHistories(Root root, DataObjectBase Parent)
        {
            ApplicationParticipationChangeHistories readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationChangeHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountApplicationData++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// Equity entity through the cache-or-create path. The Guid argument becomes the object's
        /// identity only if the factory is actually called; on a hit, the cached object already
        /// holds that ID.
        /// </summary>
        internal ApplicationParticipationEquity CreateApplicationParticipationEquity(Guid ID, DataCollectionBase<ApplicationParticipationEquity> Parent,  bool ReadOnly)
        {
            ApplicationParticipationEquity readOnlyObject = (ApplicationParticipationEquity)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                // A null here makes the method return null without caching or counting.
                readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationEquity(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountApplicationData++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// Each call yields a separate equity collection with its own generated Guid in the cache.
        /// </summary>
        internal ApplicationParticipationEquitys CreateApplicationParticipationEquitys(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationParticipationEquitys readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationEquitys( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountApplicationData++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Equity history uses the application-data factory and counter like the other
		/// participation histories, and gets no cache entry.
		/// </summary>
		internal ApplicationParticipationEquityHistory CreateApplicationParticipationEquityHistory(Root root, DataObjectBase Parent)
        {
            ApplicationParticipationEquityHistory readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationEquityHistory(Parent);
            if ( readOnlyObject != null )
            {
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountApplicationData++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Equity-history collection, bound through Init after the null check and counted only when
		/// created.
		/// </summary>
		internal ApplicationParticipationEquityHistories CreateApplicationParticipationEquityHistories(Root root, DataObjectBase Parent)
        {
            ApplicationParticipationEquityHistories readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationEquityHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountApplicationData++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// Reserve entity. A cached ID returns the existing object. A new ID with a non-null
        /// factory result gives count +1, m_Root, the ID and a cache entry. A null result returns
        /// null with nothing changed.
        /// </summary>
        internal ApplicationParticipationReserve CreateApplicationParticipationReserve(Guid ID, DataCollectionBase<ApplicationParticipationReserve> Parent,  bool ReadOnly)
        {
            // The lookup key is the caller's Guid, so the caller decides whether an existing
            // reserve is reused.
            ApplicationParticipationReserve readOnlyObject = (ApplicationParticipationReserve)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationReserve(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountApplicationData++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// New reserve collection per call, never looked up first, registered under Guid.NewGuid.
        /// </summary>
        internal ApplicationParticipationReserves CreateApplicationParticipationReserves(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationParticipationReserves readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationReserves( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountApplicationData++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Reserve history: bound to the given root, counted, not cached.
		/// </summary>
		internal ApplicationParticipationReserveHistory CreateApplicationParticipationReserveHistory(Root root, DataObjectBase Parent)
        {
            ApplicationParticipationReserveHistory readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationReserveHistory(Parent);
            if ( readOnlyObject != null )
            {
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountApplicationData++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Reserve-history collection: created without arguments, then Init(root, Parent).
		/// </summary>
		internal ApplicationParticipationReserveHistories CreateApplicationParticipationReserveHistories(Root root, DataObjectBase Parent)
        {
            ApplicationParticipationReserveHistories readOnlyObject = m_FactoryApplicationData.CreateApplicationParticipationReserveHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountApplicationData++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// The planning factory and m_ObjectCountPlanning take over here, while the cache and root
        /// remain the shared m_Root. A cache hit still bypasses the factory entirely.
        /// </summary>
        internal ApplicationPlanning CreateApplicationPlanning(Guid ID, DataCollectionBase<ApplicationPlanning> Parent,  bool ReadOnly)
        {
            ApplicationPlanning readOnlyObject = (ApplicationPlanning)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                readOnlyObject = m_FactoryPlanning.CreateApplicationPlanning(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    // Counts toward planning, not application data: each counter tracks only the
                    // objects its paired factory built.
                    m_ObjectCountPlanning++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// Planning collection with a fresh Guid, cached and counted in m_ObjectCountPlanning on
        /// every successful call.
        /// </summary>
        internal ApplicationPlannings CreateApplicationPlannings(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationPlannings readOnlyObject = m_FactoryPlanning.CreateApplicationPlannings( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountPlanning++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Planning histories are counted in m_ObjectCountPlanning but, like all histories here,
		/// never enter the cache.
		/// </summary>
		internal ApplicationPlanningHistory CreateApplicationPlanningHistory(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningHistory readOnlyObject = m_FactoryPlanning.CreateApplicationPlanningHistory(Parent);
            if ( readOnlyObject != null )
            {
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountPlanning++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Planning-history collection; the parent is supplied only through Init.
		/// </summary>
		internal ApplicationPlanningHistories CreateApplicationPlanningHistories(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningHistories readOnlyObject = m_FactoryPlanning.CreateApplicationPlanningHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountPlanning++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// Activity-log entries are reused by ID from the cache and created through
        /// m_FactoryPlanning only when absent.
        /// </summary>
        internal ApplicationPlanningActivityLog CreateApplicationPlanningActivityLog(Guid ID, DataCollectionBase<ApplicationPlanningActivityLog> Parent,  bool ReadOnly)
        {
            ApplicationPlanningActivityLog readOnlyObject = (ApplicationPlanningActivityLog)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                // Parent is the typed collection passed in; it affects only the new instance and
                // never the result of a cache hit.
                readOnlyObject = m_FactoryPlanning.CreateApplicationPlanningActivityLog(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountPlanning++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// Every call builds and caches a new activity-log collection under a generated Guid.
        /// </summary>
        internal ApplicationPlanningActivityLogs CreateApplicationPlanningActivityLogs(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationPlanningActivityLogs readOnlyObject = m_FactoryPlanning.CreateApplicationPlanningActivityLogs( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountPlanning++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// Definition entities follow the same cache-first rule: the same ID always yields the
        /// cached instance once one exists.
        /// </summary>
        internal ApplicationPlanningDefinition CreateApplicationPlanningDefinition(Guid ID, DataCollectionBase<ApplicationPlanningDefinition> Parent,  bool ReadOnly)
        {
            ApplicationPlanningDefinition readOnlyObject = (ApplicationPlanningDefinition)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                readOnlyObject = m_FactoryPlanning.CreateApplicationPlanningDefinition(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountPlanning++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// New definitions collection, fresh Guid, planning counter.
        /// </summary>
        internal ApplicationPlanningDefinitions CreateApplicationPlanningDefinitions(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationPlanningDefinitions readOnlyObject = m_FactoryPlanning.CreateApplicationPlanningDefinitions( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountPlanning++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Definition history bound to the supplied root and counted in m_ObjectCountPlanning.
		/// </summary>
		internal ApplicationPlanningDefinitionHistory CreateApplicationPlanningDefinitionHistory(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningDefinitionHistory readOnlyObject = m_FactoryPlanning.CreateApplicationPlanningDefinitionHistory(Parent);
            if ( readOnlyObject != null )
            {
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountPlanning++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Definition-history collection: built bare, then given root and parent.
		/// </summary>
		internal ApplicationPlanningDefinitionHistories CreateApplicationPlanningDefinitionHistories(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningDefinitionHistories readOnlyObject = m_FactoryPlanning.CreateApplicationPlanningDefinitionHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountPlanning++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// Preferred roles come from the project factory and count toward m_ObjectCountProject,
        /// although the nearby planning types use the planning factory; in each method, the counter
        /// matches the factory that is called.
        /// </summary>
        internal ApplicationPlanningPreferredRole CreateApplicationPlanningPreferredRole(Guid ID, DataCollectionBase<ApplicationPlanningPreferredRole> Parent,  bool ReadOnly)
        {
            ApplicationPlanningPreferredRole readOnlyObject = (ApplicationPlanningPreferredRole)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                // Reached only when no object with this ID is cached.
                readOnlyObject = m_FactoryProject.CreateApplicationPlanningPreferredRole(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountProject++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// Creates a new preferred-role collection and registers it under a fresh Guid.
        /// </summary>
        internal ApplicationPlanningPreferredRoles CreateApplicationPlanningPreferredRoles(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationPlanningPreferredRoles readOnlyObject = m_FactoryProject.CreateApplicationPlanningPreferredRoles( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountProject++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Preferred-role history from the project factory, bound to the root argument.
		/// </summary>
		internal ApplicationPlanningPreferredRoleHistory CreateApplicationPlanningPreferredRoleHistory(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningPreferredRoleHistory readOnlyObject = m_FactoryProject.CreateApplicationPlanningPreferredRoleHistory(Parent);
            if ( readOnlyObject != null )
            {
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Preferred-role history collection, initialised with root and parent only after a
		/// non-null result.
		/// </summary>
		internal ApplicationPlanningPreferredRoleHistories CreateApplicationPlanningPreferredRoleHistories(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningPreferredRoleHistories readOnlyObject = m_FactoryProject.CreateApplicationPlanningPreferredRoleHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// This type is built by m_FactorySecurity and tallied in m_ObjectCountSecurity, which
        /// keeps the security count in step with that factory's output.
        /// </summary>
        internal ApplicationPlanningRegisterredRolePermission CreateApplicationPlanningRegisterredRolePermission(Guid ID, DataCollectionBase<ApplicationPlanningRegisterredRolePermission> Parent,  bool ReadOnly)
        {
            ApplicationPlanningRegisterredRolePermission readOnlyObject = (ApplicationPlanningRegisterredRolePermission)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                // The security factory is called only on a cache miss.
                readOnlyObject = m_FactorySecurity.CreateApplicationPlanningRegisterredRolePermission(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    // Raised once per newly built object; cache hits leave it unchanged.
                    m_ObjectCountSecurity++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// Permission collection: no lookup, a new Guid each time, counted in
        /// m_ObjectCountSecurity.
        /// </summary>
        internal ApplicationPlanningRegisterredRolePermissions CreateApplicationPlanningRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationPlanningRegisterredRolePermissions readOnlyObject = m_FactorySecurity.CreateApplicationPlanningRegisterredRolePermissions( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountSecurity++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Permission history from the security factory; not cached, bound to the given root.
		/// </summary>
		internal ApplicationPlanningRegisterredRolePermissionHistory CreateApplicationPlanningRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningRegisterredRolePermissionHistory readOnlyObject = m_FactorySecurity.CreateApplicationPlanningRegisterredRolePermissionHistory(Parent);
            if ( readOnlyObject != null )
            {
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountSecurity++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Permission-history collection; Init supplies both the root and the parent.
		/// </summary>
		internal ApplicationPlanningRegisterredRolePermissionHistories CreateApplicationPlanningRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningRegisterredRolePermissionHistories readOnlyObject = m_FactorySecurity.CreateApplicationPlanningRegisterredRolePermissionHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountSecurity++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// Planning roles are built by the project factory and cached by ID; later calls with the
        /// same ID return the same instance.
        /// </summary>
        internal ApplicationPlanningRole CreateApplicationPlanningRole(Guid ID, DataCollectionBase<ApplicationPlanningRole> Parent,  bool ReadOnly)
        {
            ApplicationPlanningRole readOnlyObject = (ApplicationPlanningRole)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                // A null from the project factory leaves the cache without an entry for this ID.
                readOnlyObject = m_FactoryProject.CreateApplicationPlanningRole(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountProject++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// Each call adds another roles collection to the cache under its own generated Guid.
        /// </summary>
        internal ApplicationPlanningRoles CreateApplicationPlanningRoles(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationPlanningRoles readOnlyObject = m_FactoryProject.CreateApplicationPlanningRoles( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountProject++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Role history: root from the argument, project counter, no ID.
		/// </summary>
		internal ApplicationPlanningRoleHistory CreateApplicationPlanningRoleHistory(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningRoleHistory readOnlyObject = m_FactoryProject.CreateApplicationPlanningRoleHistory(Parent);
            if ( readOnlyObject != null )
            {
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Role-history collection, created without arguments and then bound through Init.
		/// </summary>
		internal ApplicationPlanningRoleHistories CreateApplicationPlanningRoleHistories(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningRoleHistories readOnlyObject = m_FactoryProject.CreateApplicationPlanningRoleHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// Authorization objects use the project factory behind the cache check, and are counted
        /// only when newly built.
        /// </summary>
        internal ApplicationPlanningRoleAuthorizationObject CreateApplicationPlanningRoleAuthorizationObject(Guid ID, DataCollectionBase<ApplicationPlanningRoleAuthorizationObject> Parent,  bool ReadOnly)
        {
            ApplicationPlanningRoleAuthorizationObject readOnlyObject = (ApplicationPlanningRoleAuthorizationObject)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                // Parent and ReadOnly matter only on this path; a cached object is returned as
                // found.
                readOnlyObject = m_FactoryProject.CreateApplicationPlanningRoleAuthorizationObject(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountProject++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// New authorization-object collection, cached under a fresh Guid.
        /// </summary>
        internal ApplicationPlanningRoleAuthorizationObjects CreateApplicationPlanningRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationPlanningRoleAuthorizationObjects readOnlyObject = m_FactoryProject.CreateApplicationPlanningRoleAuthorizationObjects( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountProject++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Authorization-object history bound to the supplied root; nothing is cached.
		/// </summary>
		internal ApplicationPlanningRoleAuthorizationObjectHistory CreateApplicationPlanningRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningRoleAuthorizationObjectHistory readOnlyObject = m_FactoryProject.CreateApplicationPlanningRoleAuthorizationObjectHistory(Parent);
            if ( readOnlyObject != null )
            {
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Its collection receives root and parent through Init once the factory returns non-null.
		/// </summary>
		internal ApplicationPlanningRoleAuthorizationObjectHistories CreateApplicationPlanningRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningRoleAuthorizationObjectHistories readOnlyObject = m_FactoryProject.CreateApplicationPlanningRoleAuthorizationObjectHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// Role permissions are reused by ID, with creation through the project factory on a miss.
        /// </summary>
        internal ApplicationPlanningRolePermission CreateApplicationPlanningRolePermission(Guid ID, DataCollectionBase<ApplicationPlanningRolePermission> Parent,  bool ReadOnly)
        {
            ApplicationPlanningRolePermission readOnlyObject = (ApplicationPlanningRolePermission)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                // Only this branch increments m_ObjectCountProject.
                readOnlyObject = m_FactoryProject.CreateApplicationPlanningRolePermission(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountProject++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// Builds a new role-permissions collection each call with a generated ID.
        /// </summary>
        internal ApplicationPlanningRolePermissions CreateApplicationPlanningRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationPlanningRolePermissions readOnlyObject = m_FactoryProject.CreateApplicationPlanningRolePermissions( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountProject++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Role-permission history: factory result bound to the given root and counted.
		/// </summary>
		internal ApplicationPlanningRolePermissionHistory CreateApplicationPlanningRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningRolePermissionHistory readOnlyObject = m_FactoryProject.CreateApplicationPlanningRolePermissionHistory(Parent);
            if ( readOnlyObject != null )
            {
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Role-permission history collection: created bare, then Init with root and parent.
		/// </summary>
		internal ApplicationPlanningRolePermissionHistories CreateApplicationPlanningRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningRolePermissionHistories readOnlyObject = m_FactoryProject.CreateApplicationPlanningRolePermissionHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// Role settings follow the cache-first rule; the cast expects whatever is cached under ID
        /// to be a role setting.
        /// </summary>
        internal ApplicationPlanningRoleSetting CreateApplicationPlanningRoleSetting(Guid ID, DataCollectionBase<ApplicationPlanningRoleSetting> Parent,  bool ReadOnly)
        {
            ApplicationPlanningRoleSetting readOnlyObject = (ApplicationPlanningRoleSetting)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                // ReadOnly is used only when the project factory builds a new setting.
                readOnlyObject = m_FactoryProject.CreateApplicationPlanningRoleSetting(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountProject++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// New role-settings collection per call, cached under Guid.NewGuid and counted.
        /// </summary>
        internal ApplicationPlanningRoleSettings CreateApplicationPlanningRoleSettings(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationPlanningRoleSettings readOnlyObject = m_FactoryProject.CreateApplicationPlanningRoleSettings( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountProject++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Role-setting history from the project factory, bound to the root argument.
		/// </summary>
		internal ApplicationPlanningRoleSettingHistory CreateApplicationPlanningRoleSettingHistory(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningRoleSettingHistory readOnlyObject = m_FactoryProject.CreateApplicationPlanningRoleSettingHistory(Parent);
            if ( readOnlyObject != null )
            {
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Role-setting history collection; Init attaches root and parent.
		/// </summary>
		internal ApplicationPlanningRoleSettingHistories CreateApplicationPlanningRoleSettingHistories(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningRoleSettingHistories readOnlyObject = m_FactoryProject.CreateApplicationPlanningRoleSettingHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// User permissions come from the cache when the ID is known, otherwise from the project
        /// factory.
        /// </summary>
        internal ApplicationPlanningUserPermission CreateApplicationPlanningUserPermission(Guid ID, DataCollectionBase<ApplicationPlanningUserPermission> Parent,  bool ReadOnly)
        {
            ApplicationPlanningUserPermission readOnlyObject = (ApplicationPlanningUserPermission)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                // A null from this factory ends the method with null and no side effects.
                readOnlyObject = m_FactoryProject.CreateApplicationPlanningUserPermission(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountProject++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// User-permission collection, never looked up first; each call registers a new one.
        /// </summary>
        internal ApplicationPlanningUserPermissions CreateApplicationPlanningUserPermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationPlanningUserPermissions readOnlyObject = m_FactoryProject.CreateApplicationPlanningUserPermissions( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountProject++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// User-permission history: the root argument is applied, the project counter raised, and
		/// no cache entry made.
		/// </summary>
		internal ApplicationPlanningUserPermissionHistory CreateApplicationPlanningUserPermissionHistory(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningUserPermissionHistory readOnlyObject = m_FactoryProject.CreateApplicationPlanningUserPermissionHistory(Parent);
            if ( readOnlyObject != null )
            {
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// User-permission history collection, bound through Init after creation.
		/// </summary>
		internal ApplicationPlanningUserPermissionHistories CreateApplicationPlanningUserPermissionHistories(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningUserPermissionHistories readOnlyObject = m_FactoryProject.CreateApplicationPlanningUserPermissionHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// User settings follow the cache-or-create path through the project factory.
        /// </summary>
        internal ApplicationPlanningUserSetting CreateApplicationPlanningUserSetting(Guid ID, DataCollectionBase<ApplicationPlanningUserSetting> Parent,  bool ReadOnly)
        {
            ApplicationPlanningUserSetting readOnlyObject = (ApplicationPlanningUserSetting)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                // Reached only when the cache has nothing for this ID.
                readOnlyObject = m_FactoryProject.CreateApplicationPlanningUserSetting(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountProject++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// Creates a new user-settings collection with a generated Guid and caches it.
        /// </summary>
        internal ApplicationPlanningUserSettings CreateApplicationPlanningUserSettings(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationPlanningUserSettings readOnlyObject = m_FactoryProject.CreateApplicationPlanningUserSettings( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountProject++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// User-setting history: bound to the given root and counted in m_ObjectCountProject.
		/// </summary>
		internal ApplicationPlanningUserSettingHistory CreateApplicationPlanningUserSettingHistory(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningUserSettingHistory readOnlyObject = m_FactoryProject.CreateApplicationPlanningUserSettingHistory(Parent);
            if ( readOnlyObject != null )
            {
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// User-setting history collection; the factory takes no arguments, so Init supplies root
		/// and parent.
		/// </summary>
		internal ApplicationPlanningUserSettingHistories CreateApplicationPlanningUserSettingHistories(Root root, DataObjectBase Parent)
        {
            ApplicationPlanningUserSettingHistories readOnlyObject = m_FactoryProject.CreateApplicationPlanningUserSettingHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountProject++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// Processes return to the application-data factory and counter, behind the same cache
        /// check by ID.
        /// </summary>
        internal ApplicationProcess CreateApplicationProcess(Guid ID, DataCollectionBase<ApplicationProcess> Parent,  bool ReadOnly)
        {
            ApplicationProcess readOnlyObject = (ApplicationProcess)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                // On a miss the new process is counted, rooted in m_Root, stamped with ID and
                // cached, in that order.
                readOnlyObject = m_FactoryApplicationData.CreateApplicationProcess(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountApplicationData++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// Each call yields a separate process collection registered under a fresh Guid.
        /// </summary>
        internal ApplicationProcesss CreateApplicationProcesss(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationProcesss readOnlyObject = m_FactoryApplicationData.CreateApplicationProcesss( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountApplicationData++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Process history: bound to the supplied root, counted in application data, not cached.
		/// </summary>
		internal ApplicationProcessHistory CreateApplicationProcessHistory(Root root, DataObjectBase Parent)
        {
            ApplicationProcessHistory readOnlyObject = m_FactoryApplicationData.CreateApplicationProcessHistory(Parent);
            if ( readOnlyObject != null )
            {
                readOnlyObject.SetRoot(root);
				
				m_ObjectCountApplicationData++;
            }
            return readOnlyObject;
        }
		
		/// <summary>
		/// Process-history collection, created bare and then bound with Init.
		/// </summary>
		internal ApplicationProcessHistories CreateApplicationProcessHistories(Root root, DataObjectBase Parent)
        {
            ApplicationProcessHistories readOnlyObject = m_FactoryApplicationData.CreateApplicationProcessHistories();
            if ( readOnlyObject != null )
            {
                readOnlyObject.Init(root, Parent);
				
				m_ObjectCountApplicationData++;
            }
            return readOnlyObject;
        }
		
        /// <summary>
        /// Reports are reused from the cache by ID and built by the application-data factory only
        /// when missing.
        /// </summary>
        internal ApplicationReport CreateApplicationReport(Guid ID, DataCollectionBase<ApplicationReport> Parent,  bool ReadOnly)
        {
            ApplicationReport readOnlyObject = (ApplicationReport)m_Root.Cache.GetObject(ID);
            if(readOnlyObject == null)
            {
                // A null result is returned without caching, so the next call with this ID tries
                // the factory again.
                readOnlyObject = m_FactoryApplicationData.CreateApplicationReport(Parent,  ReadOnly);
                if(readOnlyObject != null)
                {
                    m_ObjectCountApplicationData++;
                    readOnlyObject.Root(m_Root);
                    readOnlyObject.Identification(ID);
                    m_Root.Cache.AddObject(readOnlyObject);
                }
            }
            return readOnlyObject;
        }

        /// <summary>
        /// New reports collection per call, cached under a generated Guid and counted in
        /// m_ObjectCountApplicationData.
        /// </summary>
        internal ApplicationReports CreateApplicationReports(DataObjectBase Parent, bool ReadOnly)
        {
            ApplicationReports readOnlyObject = m_FactoryApplicationData.CreateApplicationReports( Parent, ReadOnly);
            if(readOnlyObject != null)
            {
                m_ObjectCountApplicationData++;
                readOnlyObject.Root(m_Root);
                readOnlyObject.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(readOnlyObject);
            }
            return readOnlyObject;
        }
		
    }
}
