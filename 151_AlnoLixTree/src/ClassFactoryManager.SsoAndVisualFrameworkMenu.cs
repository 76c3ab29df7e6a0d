/*
 * Builds the SSO, Test and VisualFramework objects of the tree by handing construction to one of
 * three factory fields and then wiring each result into the tree rooted at m_Root. Each entity
 * type has four creators. A single object is looked up in m_Root.Cache by ID and built only on a
 * miss. A collection always gets a fresh Guid and is cached. A history object is bound to a
 * caller-supplied root, and a history collection is set up through Init with root and parent. A
 * null from a factory is passed straight back; nothing is counted or cached. Each successful
 * creation increments the counter paired with the factory used.
 */
using System;

namespace AlnoLix.Tree {
	public sealed partial class ClassFactoryManager {
		/// <summary>
		/// Returns the cached SsoManualUserPropertyValue for ID when one exists, otherwise builds
		/// one. On a cache hit, Parent and ReadOnly are ignored, so the returned object keeps the
		/// parent and read-only state it was first built with.
		/// </summary>
		internal SsoManualUserPropertyValue CreateSsoManualUserPropertyValue(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			// This is a direct cast, so an object of another type cached under the same ID throws
			// InvalidCastException instead of yielding null and falling through to creation.
			SsoManualUserPropertyValue l_Object = (SsoManualUserPropertyValue) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				// Reached only on a cache miss. If the factory returns null, the method returns
				// null with the counter unchanged and nothing added to the cache.
				l_Object = m_FactorySSO.CreateSsoManualUserPropertyValue(Parent, ReadOnly);
				if (l_Object!=null) {
					// The counter moves only on real creation, so repeated lookups of one ID count
					// once. For example, two calls with the same ID and m_ObjectCountSSO at 5
					// leave it at 6.
					m_ObjectCountSSO++;
					l_Object.Root(m_Root);
					// Root and Identification are both set before AddObject. AddObject receives
					// only the object and no separate key, so the ID has to be on the object
					// already for a later GetObject(ID) to find it.
					l_Object.Identification(ID);
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Collections are never looked up first. Every call builds a new instance and caches it
		/// under a fresh Guid, so two calls with the same Parent produce two distinct cached
		/// collections.
		/// </summary>
		internal SsoManualUserPropertyValues CreateSsoManualUserPropertyValues(DataObjectBase Parent, bool ReadOnly) {
			SsoManualUserPropertyValues l_Object = m_FactorySSO.CreateSsoManualUserPropertyValues(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountSSO++;
				l_Object.Root(m_Root);
				// The new Guid is not returned on its own, so callers reach this collection
				// through the returned object rather than through a known ID.
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// History objects take their root from the root argument rather than m_Root. They get no
		/// ID and are not added to the cache, so each call yields a new, unregistered instance.
		/// </summary>
		internal SsoManualUserPropertyValueHistory CreateSsoManualUserPropertyValueHistory(Root root, DataObjectBase Parent) {
			SsoManualUserPropertyValueHistory l_Object = m_FactorySSO.CreateSsoManualUserPropertyValueHistory(Parent);
			if (l_Object!=null) {
				// SetRoot runs only after the null check, so a null factory result is returned
				// without touching the counter.
				l_Object.SetRoot(root);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// The factory call receives neither Parent nor root; both are handed over afterwards by
		/// Init. This creator takes no ReadOnly flag.
		/// </summary>
		internal SsoManualUserPropertyValueHistories CreateSsoManualUserPropertyValueHistories(Root root, DataObjectBase Parent) {
			SsoManualUserPropertyValueHistories l_Object = m_FactorySSO.CreateSsoManualUserPropertyValueHistories();
			if (l_Object!=null) {
				// Init runs before the counter is incremented, so if Init throws, the half-built
				// collection is not counted.
				l_Object.Init(root, Parent);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for SsoManualUserRole. Suppose ID G is not cached: the first call
		/// builds, counts and caches the role, and a second call with G and a different Parent
		/// returns that same instance untouched.
		/// </summary>
		internal SsoManualUserRole CreateSsoManualUserRole(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			SsoManualUserRole l_Object = (SsoManualUserRole) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				// The factory gets Parent and ReadOnly; the ID is applied later through
				// Identification.
				l_Object = m_FactorySSO.CreateSsoManualUserRole(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountSSO++;
					l_Object.Root(m_Root);
					// The caller-supplied ID becomes the object's identity, unlike the collection
					// creators, which generate their own Guid.
					l_Object.Identification(ID);
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Creates the role collection with a new Guid each time. Parent is a DataObjectBase here,
		/// while the single-role creator takes a DataCollectionBase parent.
		/// </summary>
		internal SsoManualUserRoles CreateSsoManualUserRoles(DataObjectBase Parent, bool ReadOnly) {
			SsoManualUserRoles l_Object = m_FactorySSO.CreateSsoManualUserRoles(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountSSO++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Creates a role history bound to the given root. Nothing is cached, so repeated calls
		/// never return the same instance.
		/// </summary>
		internal SsoManualUserRoleHistory CreateSsoManualUserRoleHistory(Root root, DataObjectBase Parent) {
			SsoManualUserRoleHistory l_Object = m_FactorySSO.CreateSsoManualUserRoleHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Builds an empty role history collection, then attaches root and Parent through Init
		/// before counting it.
		/// </summary>
		internal SsoManualUserRoleHistories CreateSsoManualUserRoleHistories(Root root, DataObjectBase Parent) {
			SsoManualUserRoleHistories l_Object = m_FactorySSO.CreateSsoManualUserRoleHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for SsoPermission. A hit returns the stored permission without
		/// calling the factory and without counting.
		/// </summary>
		internal SsoPermission CreateSsoPermission(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			SsoPermission l_Object = (SsoPermission) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				// The factory is consulted only after the cache misses. A null here means the ID
				// stays uncached, so a later call with the same ID will try the factory again.
				l_Object = m_FactorySSO.CreateSsoPermission(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountSSO++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Permission collections are counted and cached on every successful call, so calling twice
		/// with the same Parent increases m_ObjectCountSSO by 2.
		/// </summary>
		internal SsoPermissions CreateSsoPermissions(DataObjectBase Parent, bool ReadOnly) {
			SsoPermissions l_Object = m_FactorySSO.CreateSsoPermissions(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountSSO++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Permission history creation. The root argument may differ from m_Root, and this method
		/// does not check that they match.
		/// </summary>
		internal SsoPermissionHistory CreateSsoPermissionHistory(Root root, DataObjectBase Parent) {
			SsoPermissionHistory l_Object = m_FactorySSO.CreateSsoPermissionHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Init hands the root and parent over after construction. The instance is counted only
		/// once Init has returned.
		/// </summary>
		internal SsoPermissionHistories CreateSsoPermissionHistories(Root root, DataObjectBase Parent) {
			SsoPermissionHistories l_Object = m_FactorySSO.CreateSsoPermissionHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for SsoPropertyDataType. Its ID, cache and counter handling matches
		/// the other single-object creators in this class.
		/// </summary>
		internal SsoPropertyDataType CreateSsoPropertyDataType(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			SsoPropertyDataType l_Object = (SsoPropertyDataType) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				// Parent and ReadOnly matter only on this creation path; on a hit they are
				// ignored.
				l_Object = m_FactorySSO.CreateSsoPropertyDataType(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountSSO++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Each call gives a new data-type collection under a freshly generated Guid and registers
		/// it in m_Root.Cache.
		/// </summary>
		internal SsoPropertyDataTypes CreateSsoPropertyDataTypes(DataObjectBase Parent, bool ReadOnly) {
			SsoPropertyDataTypes l_Object = m_FactorySSO.CreateSsoPropertyDataTypes(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountSSO++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for SsoPropertyDefinition. A non-null result either came from the
		/// cache or has just been identified with ID and added to it.
		/// </summary>
		internal SsoPropertyDefinition CreateSsoPropertyDefinition(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			SsoPropertyDefinition l_Object = (SsoPropertyDefinition) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactorySSO.CreateSsoPropertyDefinition(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountSSO++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					// After this AddObject, any later call with the same ID returns this instance
					// until the cache drops it.
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Builds a new definition collection. No lookup is possible, because its identity is
		/// generated here.
		/// </summary>
		internal SsoPropertyDefinitions CreateSsoPropertyDefinitions(DataObjectBase Parent, bool ReadOnly) {
			SsoPropertyDefinitions l_Object = m_FactorySSO.CreateSsoPropertyDefinitions(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountSSO++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Definition history creation uses SetRoot with the passed root. Unlike the cached
		/// objects, it gets no Identification.
		/// </summary>
		internal SsoPropertyDefinitionHistory CreateSsoPropertyDefinitionHistory(Root root, DataObjectBase Parent) {
			SsoPropertyDefinitionHistory l_Object = m_FactorySSO.CreateSsoPropertyDefinitionHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// The history collection is built without arguments. Init then supplies root and Parent
		/// before the SSO counter is incremented.
		/// </summary>
		internal SsoPropertyDefinitionHistories CreateSsoPropertyDefinitionHistories(Root root, DataObjectBase Parent) {
			SsoPropertyDefinitionHistories l_Object = m_FactorySSO.CreateSsoPropertyDefinitionHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for SsoPropertyDefinitionSet. A different object type stored under
		/// the same ID makes the cast fail.
		/// </summary>
		internal SsoPropertyDefinitionSet CreateSsoPropertyDefinitionSet(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			SsoPropertyDefinitionSet l_Object = (SsoPropertyDefinitionSet) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactorySSO.CreateSsoPropertyDefinitionSet(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountSSO++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					// The set is cached only after its root and ID are set, so the cache never
					// holds a set without them.
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Creates a definition-set collection and gives it a fresh Guid. Identical arguments still
		/// produce a separate cached instance on every call.
		/// </summary>
		internal SsoPropertyDefinitionSets CreateSsoPropertyDefinitionSets(DataObjectBase Parent, bool ReadOnly) {
			SsoPropertyDefinitionSets l_Object = m_FactorySSO.CreateSsoPropertyDefinitionSets(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountSSO++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Creates a definition-set history bound to root and counts it. It is not placed in
		/// m_Root.Cache.
		/// </summary>
		internal SsoPropertyDefinitionSetHistory CreateSsoPropertyDefinitionSetHistory(Root root, DataObjectBase Parent) {
			SsoPropertyDefinitionSetHistory l_Object = m_FactorySSO.CreateSsoPropertyDefinitionSetHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Produces the history collection for definition sets. Root and Parent arrive only through
		/// Init.
		/// </summary>
		internal SsoPropertyDefinitionSetHistories CreateSsoPropertyDefinitionSetHistories(Root root, DataObjectBase Parent) {
			SsoPropertyDefinitionSetHistories l_Object = m_FactorySSO.CreateSsoPropertyDefinitionSetHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for SsoProvider. Calling it with an ID that is already cached
		/// returns the provider and leaves m_ObjectCountSSO unchanged.
		/// </summary>
		internal SsoProvider CreateSsoProvider(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			SsoProvider l_Object = (SsoProvider) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactorySSO.CreateSsoProvider(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountSSO++;
					// Root is set from m_Root, not from a caller value. This is the same root
					// whose Cache is used for the lookup and the store.
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Provider collections are always new, so a caller needing the same collection twice must
		/// keep the returned reference.
		/// </summary>
		internal SsoProviders CreateSsoProviders(DataObjectBase Parent, bool ReadOnly) {
			SsoProviders l_Object = m_FactorySSO.CreateSsoProviders(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountSSO++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Provider history creation takes its root from the argument, counts only non-null
		/// results, and does no caching.
		/// </summary>
		internal SsoProviderHistory CreateSsoProviderHistory(Root root, DataObjectBase Parent) {
			SsoProviderHistory l_Object = m_FactorySSO.CreateSsoProviderHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Init attaches root and Parent to the new provider history collection before it is
		/// counted.
		/// </summary>
		internal SsoProviderHistories CreateSsoProviderHistories(Root root, DataObjectBase Parent) {
			SsoProviderHistories l_Object = m_FactorySSO.CreateSsoProviderHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for SsoProviderEntry. A hit skips the factory, the counter and
		/// AddObject entirely.
		/// </summary>
		internal SsoProviderEntry CreateSsoProviderEntry(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			SsoProviderEntry l_Object = (SsoProviderEntry) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactorySSO.CreateSsoProviderEntry(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountSSO++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					// Registering the entry is the last step, after its root and ID are in place.
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Creates the SsoProviderEntrys collection under a generated Guid and caches it.
		/// </summary>
		internal SsoProviderEntrys CreateSsoProviderEntrys(DataObjectBase Parent, bool ReadOnly) {
			SsoProviderEntrys l_Object = m_FactorySSO.CreateSsoProviderEntrys(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountSSO++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Provider-entry history creation: it is bound to the given root, counted, and never
		/// cached.
		/// </summary>
		internal SsoProviderEntryHistory CreateSsoProviderEntryHistory(Root root, DataObjectBase Parent) {
			SsoProviderEntryHistory l_Object = m_FactorySSO.CreateSsoProviderEntryHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// The factory call takes no arguments. Init supplies root and Parent, then the SSO counter
		/// goes up by one.
		/// </summary>
		internal SsoProviderEntryHistories CreateSsoProviderEntryHistories(Root root, DataObjectBase Parent) {
			SsoProviderEntryHistories l_Object = m_FactorySSO.CreateSsoProviderEntryHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for SsoRole. The object comes back exactly as cached, so Parent and
		/// ReadOnly have no effect on a hit.
		/// </summary>
		internal SsoRole CreateSsoRole(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			SsoRole l_Object = (SsoRole) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactorySSO.CreateSsoRole(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountSSO++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					// Caching under ID means two calls that both miss can only happen if the cache
					// no longer holds the first role.
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Each SsoRoles collection gets its own Guid. Two calls increase m_ObjectCountSSO by 2 and
		/// add two cache entries.
		/// </summary>
		internal SsoRoles CreateSsoRoles(DataObjectBase Parent, bool ReadOnly) {
			SsoRoles l_Object = m_FactorySSO.CreateSsoRoles(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountSSO++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Role history creation is bound to the passed root and never looked up or stored by ID.
		/// </summary>
		internal SsoRoleHistory CreateSsoRoleHistory(Root root, DataObjectBase Parent) {
			SsoRoleHistory l_Object = m_FactorySSO.CreateSsoRoleHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Builds a role history collection and initialises it with root and Parent; a null factory
		/// result skips Init.
		/// </summary>
		internal SsoRoleHistories CreateSsoRoleHistories(Root root, DataObjectBase Parent) {
			SsoRoleHistories l_Object = m_FactorySSO.CreateSsoRoleHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for SsoRolePermission. On a miss it counts, roots, identifies and
		/// caches the new object in that order.
		/// </summary>
		internal SsoRolePermission CreateSsoRolePermission(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			SsoRolePermission l_Object = (SsoRolePermission) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactorySSO.CreateSsoRolePermission(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountSSO++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					// After this call, the cache holds the role-permission under the caller's ID.
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Role-permission collections are generated fresh and cached under a new Guid on every
		/// successful call.
		/// </summary>
		internal SsoRolePermissions CreateSsoRolePermissions(DataObjectBase Parent, bool ReadOnly) {
			SsoRolePermissions l_Object = m_FactorySSO.CreateSsoRolePermissions(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountSSO++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Creates a role-permission history against the supplied root. It is counted but left out
		/// of the cache.
		/// </summary>
		internal SsoRolePermissionHistory CreateSsoRolePermissionHistory(Root root, DataObjectBase Parent) {
			SsoRolePermissionHistory l_Object = m_FactorySSO.CreateSsoRolePermissionHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Init wires root and Parent into the new history collection before it is counted.
		/// </summary>
		internal SsoRolePermissionHistories CreateSsoRolePermissionHistories(Root root, DataObjectBase Parent) {
			SsoRolePermissionHistories l_Object = m_FactorySSO.CreateSsoRolePermissionHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for SsoSetting. The settings factory is used only when the cache has
		/// nothing under ID.
		/// </summary>
		internal SsoSetting CreateSsoSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			SsoSetting l_Object = (SsoSetting) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactorySSO.CreateSsoSetting(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountSSO++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					// The setting is cached only after Identification, so later GetObject(ID)
					// calls can return it.
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Creates a settings collection with a fresh Guid. Repeated calls do not reuse an earlier
		/// one.
		/// </summary>
		internal SsoSettings CreateSsoSettings(DataObjectBase Parent, bool ReadOnly) {
			SsoSettings l_Object = m_FactorySSO.CreateSsoSettings(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountSSO++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Setting history creation is bound to root, counted on success, and not cached.
		/// </summary>
		internal SsoSettingHistory CreateSsoSettingHistory(Root root, DataObjectBase Parent) {
			SsoSettingHistory l_Object = m_FactorySSO.CreateSsoSettingHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// The last SSO creator. It builds the history collection, then Init supplies root and
		/// Parent.
		/// </summary>
		internal SsoSettingHistories CreateSsoSettingHistories(Root root, DataObjectBase Parent) {
			SsoSettingHistories l_Object = m_FactorySSO.CreateSsoSettingHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountSSO++;
			}
			return l_Object;
		}

		/// <summary>
		/// Test objects use m_Factory and m_ObjectCount instead of the SSO pair. The cache lookup
		/// and registration steps are the same as for SSO objects.
		/// </summary>
		internal Test CreateTest(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			Test l_Object = (Test) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_Factory.CreateTest(Parent, ReadOnly);
				if (l_Object!=null) {
					// Only m_ObjectCount moves here, so Test creations never show up in
					// m_ObjectCountSSO or m_ObjectCountVisualFramework.
					m_ObjectCount++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Creates a Tests collection through m_Factory under a new Guid and caches it.
		/// </summary>
		internal Tests CreateTests(DataObjectBase Parent, bool ReadOnly) {
			Tests l_Object = m_Factory.CreateTests(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCount++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Test history creation is bound to the passed root and counted in m_ObjectCount.
		/// </summary>
		internal TestHistory CreateTestHistory(Root root, DataObjectBase Parent) {
			TestHistory l_Object = m_Factory.CreateTestHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCount++;
			}
			return l_Object;
		}

		/// <summary>
		/// Test history collections are built without arguments and given root and Parent by Init.
		/// </summary>
		internal TestHistories CreateTestHistories(Root root, DataObjectBase Parent) {
			TestHistories l_Object = m_Factory.CreateTestHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCount++;
			}
			return l_Object;
		}

		/// <summary>
		/// VisualFramework objects come from m_FactoryVisualFramework and are counted in
		/// m_ObjectCountVisualFramework. The cache-first steps are unchanged.
		/// </summary>
		internal VisualFramework CreateVisualFramework(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			VisualFramework l_Object = (VisualFramework) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactoryVisualFramework.CreateVisualFramework(Parent, ReadOnly);
				if (l_Object!=null) {
					// Counting happens only after a non-null factory result, so a cache hit or a
					// null result leaves this counter as it was.
					m_ObjectCountVisualFramework++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Creates a VisualFrameworks collection with a fresh Guid and caches it; no lookup is
		/// done.
		/// </summary>
		internal VisualFrameworks CreateVisualFrameworks(DataObjectBase Parent, bool ReadOnly) {
			VisualFrameworks l_Object = m_FactoryVisualFramework.CreateVisualFrameworks(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountVisualFramework++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// VisualFramework history objects are bound to the supplied root and kept out of the
		/// cache.
		/// </summary>
		internal VisualFrameworkHistory CreateVisualFrameworkHistory(Root root, DataObjectBase Parent) {
			VisualFrameworkHistory l_Object = m_FactoryVisualFramework.CreateVisualFrameworkHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}

		/// <summary>
		/// Init attaches root and Parent after the argument-free factory call, then the
		/// VisualFramework counter is incremented.
		/// </summary>
		internal VisualFrameworkHistories CreateVisualFrameworkHistories(Root root, DataObjectBase Parent) {
			VisualFrameworkHistories l_Object = m_FactoryVisualFramework.CreateVisualFrameworkHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for VisualFrameworkAction. A hit returns the stored action without a
		/// factory call.
		/// </summary>
		internal VisualFrameworkAction CreateVisualFrameworkAction(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			VisualFrameworkAction l_Object = (VisualFrameworkAction) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactoryVisualFramework.CreateVisualFrameworkAction(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountVisualFramework++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					// The action is stored under ID, so later calls with that ID return this same
					// instance.
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Action collections are always new, each with its own generated Guid.
		/// </summary>
		internal VisualFrameworkActions CreateVisualFrameworkActions(DataObjectBase Parent, bool ReadOnly) {
			VisualFrameworkActions l_Object = m_FactoryVisualFramework.CreateVisualFrameworkActions(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountVisualFramework++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Action history creation is bound to root and counted, with no Identification or caching.
		/// </summary>
		internal VisualFrameworkActionHistory CreateVisualFrameworkActionHistory(Root root, DataObjectBase Parent) {
			VisualFrameworkActionHistory l_Object = m_FactoryVisualFramework.CreateVisualFrameworkActionHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}

		/// <summary>
		/// Builds the action history collection; root and Parent reach it only through Init.
		/// </summary>
		internal VisualFrameworkActionHistories CreateVisualFrameworkActionHistories(Root root, DataObjectBase Parent) {
			VisualFrameworkActionHistories l_Object = m_FactoryVisualFramework.CreateVisualFrameworkActionHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for VisualFrameworkIconSubsystemLink. The cast fails if the ID holds
		/// an object of another type.
		/// </summary>
		internal VisualFrameworkIconSubsystemLink CreateVisualFrameworkIconSubsystemLink(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			VisualFrameworkIconSubsystemLink l_Object = (VisualFrameworkIconSubsystemLink) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactoryVisualFramework.CreateVisualFrameworkIconSubsystemLink(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountVisualFramework++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					// The link is cached only after it has its root and ID.
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Creates a link collection under a fresh Guid; repeated calls each add a new cache entry.
		/// </summary>
		internal VisualFrameworkIconSubsystemLinks CreateVisualFrameworkIconSubsystemLinks(DataObjectBase Parent, bool ReadOnly) {
			VisualFrameworkIconSubsystemLinks l_Object = m_FactoryVisualFramework.CreateVisualFrameworkIconSubsystemLinks(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountVisualFramework++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Link history creation is bound to the passed root and left out of the cache.
		/// </summary>
		internal VisualFrameworkIconSubsystemLinkHistory CreateVisualFrameworkIconSubsystemLinkHistory(Root root, DataObjectBase Parent) {
			VisualFrameworkIconSubsystemLinkHistory l_Object = m_FactoryVisualFramework.CreateVisualFrameworkIconSubsystemLinkHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}

		/// <summary>
		/// Init supplies root and Parent to the link history collection before it is counted.
		/// </summary>
		internal VisualFrameworkIconSubsystemLinkHistories CreateVisualFrameworkIconSubsystemLinkHistories(Root root, DataObjectBase Parent) {
			VisualFrameworkIconSubsystemLinkHistories l_Object = m_FactoryVisualFramework.CreateVisualFrameworkIconSubsystemLinkHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for VisualFrameworkMainMenu. On a hit, Parent and ReadOnly are
		/// ignored.
		/// </summary>
		internal VisualFrameworkMainMenu CreateVisualFrameworkMainMenu(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			VisualFrameworkMainMenu l_Object = (VisualFrameworkMainMenu) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMainMenu(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountVisualFramework++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					// The main menu becomes retrievable by ID only from this AddObject onward.
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Each call builds a new main-menu collection with a generated Guid and caches it.
		/// </summary>
		internal VisualFrameworkMainMenus CreateVisualFrameworkMainMenus(DataObjectBase Parent, bool ReadOnly) {
			VisualFrameworkMainMenus l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMainMenus(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountVisualFramework++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Main-menu history creation is bound to root, counted, and not cached.
		/// </summary>
		internal VisualFrameworkMainMenuHistory CreateVisualFrameworkMainMenuHistory(Root root, DataObjectBase Parent) {
			VisualFrameworkMainMenuHistory l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMainMenuHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}

		/// <summary>
		/// The main-menu history collection is created without arguments and then initialised with
		/// root and Parent.
		/// </summary>
		internal VisualFrameworkMainMenuHistories CreateVisualFrameworkMainMenuHistories(Root root, DataObjectBase Parent) {
			VisualFrameworkMainMenuHistories l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMainMenuHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for VisualFrameworkMenu. A null factory result leaves the ID
		/// uncached, so the next call retries the factory.
		/// </summary>
		internal VisualFrameworkMenu CreateVisualFrameworkMenu(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			VisualFrameworkMenu l_Object = (VisualFrameworkMenu) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMenu(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountVisualFramework++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					// The menu is registered under the caller's ID after its root is set.
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Menu collections get a fresh Guid on every call, so identical arguments still yield
		/// distinct instances.
		/// </summary>
		internal VisualFrameworkMenus CreateVisualFrameworkMenus(DataObjectBase Parent, bool ReadOnly) {
			VisualFrameworkMenus l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMenus(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountVisualFramework++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Menu history creation is bound to the given root and counted in
		/// m_ObjectCountVisualFramework.
		/// </summary>
		internal VisualFrameworkMenuHistory CreateVisualFrameworkMenuHistory(Root root, DataObjectBase Parent) {
			VisualFrameworkMenuHistory l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMenuHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}

		/// <summary>
		/// Init attaches root and Parent to the menu history collection; a null factory result
		/// skips both Init and the count.
		/// </summary>
		internal VisualFrameworkMenuHistories CreateVisualFrameworkMenuHistories(Root root, DataObjectBase Parent) {
			VisualFrameworkMenuHistories l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMenuHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for VisualFrameworkMenuAction. A hit returns the cached action and
		/// nothing is counted.
		/// </summary>
		internal VisualFrameworkMenuAction CreateVisualFrameworkMenuAction(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			VisualFrameworkMenuAction l_Object = (VisualFrameworkMenuAction) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMenuAction(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountVisualFramework++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					// The menu action is stored under ID once its root and ID are set.
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Creates a menu-action collection under a generated Guid and registers it in the cache.
		/// </summary>
		internal VisualFrameworkMenuActions CreateVisualFrameworkMenuActions(DataObjectBase Parent, bool ReadOnly) {
			VisualFrameworkMenuActions l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMenuActions(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountVisualFramework++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Menu-action history creation is bound to the passed root and never stored in
		/// m_Root.Cache.
		/// </summary>
		internal VisualFrameworkMenuActionHistory CreateVisualFrameworkMenuActionHistory(Root root, DataObjectBase Parent) {
			VisualFrameworkMenuActionHistory l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMenuActionHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}

		/// <summary>
		/// Builds the menu-action history collection and initialises it with root and Parent before
		/// counting.
		/// </summary>
		internal VisualFrameworkMenuActionHistories CreateVisualFrameworkMenuActionHistories(Root root, DataObjectBase Parent) {
			VisualFrameworkMenuActionHistories l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMenuActionHistories();
			if (l_Object!=null) {
				l_Object.Init(root, Parent);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}

		/// <summary>
		/// Cache-first creator for VisualFrameworkMenuItem. For example, two calls with the same
		/// uncached ID raise m_ObjectCountVisualFramework by 1 in total and return one instance.
		/// </summary>
		internal VisualFrameworkMenuItem CreateVisualFrameworkMenuItem(Guid ID, DataCollectionBase Parent, bool ReadOnly) {
			VisualFrameworkMenuItem l_Object = (VisualFrameworkMenuItem) m_Root.Cache.GetObject(ID);
			if (l_Object==null) {			
				l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMenuItem(Parent, ReadOnly);
				if (l_Object!=null) {
					m_ObjectCountVisualFramework++;
					l_Object.Root(m_Root);
					l_Object.Identification(ID);
					// After this call, later lookups by ID return this menu item instead of
					// building a new one.
					m_Root.Cache.AddObject(l_Object);
				}
			}
			return l_Object;
		}

		/// <summary>
		/// Menu-item collections are always new, each with its own Guid, and are cached.
		/// </summary>
		internal VisualFrameworkMenuItems CreateVisualFrameworkMenuItems(DataObjectBase Parent, bool ReadOnly) {
			VisualFrameworkMenuItems l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMenuItems(Parent, ReadOnly);
			if (l_Object!=null) {
				m_ObjectCountVisualFramework++;
				l_Object.Root(m_Root);
				l_Object.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(l_Object);
			}
			return l_Object;
		}

		/// <summary>
		/// Menu-item history creation is bound to root, counted on success, and not cached.
		/// </summary>
		internal VisualFrameworkMenuItemHistory CreateVisualFrameworkMenuItemHistory(Root root, DataObjectBase Parent) {
			VisualFrameworkMenuItemHistory l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMenuItemHistory(Parent);
			if (l_Object!=null) {
				l_Object.SetRoot(root);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}

		/// <summary>
		/// The last creator. It builds the menu-item history collection without arguments and hands
		/// root and Parent over through Init.
		/// </summary>
		internal VisualFrameworkMenuItemHistories CreateVisualFrameworkMenuItemHistories(Root root, DataObjectBase Parent) {
			VisualFrameworkMenuItemHistories l_Object = m_FactoryVisualFramework.CreateVisualFrameworkMenuItemHistories();
			if (l_Object!=null) {
				// The count follows Init, so only collections that finished Init are counted.
				l_Object.Init(root, Parent);
				m_ObjectCountVisualFramework++;
			}
			return l_Object;
		}
	}
}
