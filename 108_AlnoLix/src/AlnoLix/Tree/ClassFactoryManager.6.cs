/*
 * Builds the modelling, project and security objects of the tree by handing construction to three
 * factories and then linking each result to the shared Root. Single objects are requested by ID:
 * the Root cache is checked first, and only on a miss does the factory run, after which the object
 * gets m_Root and the ID and is stored in the cache. Collections get a freshly generated Guid and
 * are cached the same way, so each call yields a new collection. History entries and history
 * collections take the root passed in by the caller, get no ID and are not put in the cache here.
 * Each object a factory actually returns raises the counter of that factory
 * (m_ObjectCountModelling, m_ObjectCountProject or m_ObjectCountSecurity), while cache hits and
 * null results leave every count unchanged.
 */
using System;

namespace AlnoLix.Tree
{
	public sealed partial class ClassFactoryManager
	{
		/// <summary>
		/// Builds a history collection for member relations through the modelling factory, which
		/// takes no arguments; root and Parent are attached afterwards through Init. Nothing is
		/// cached and no ID is assigned, so two calls with the same Parent give two separate
		/// collections.
		/// </summary>
		internal ModelMemberRelationHistories CreateModelMemberRelationHistories(Root root, DataObjectBase Parent)
		{
			ModelMemberRelationHistories m_Child = m_FactoryModelling.CreateModelMemberRelationHistories();
			// A null from the factory skips Init and counting and is passed straight back to the
			// caller.
			if (m_Child != null)
			{
				// Init is the only place root and Parent reach the new collection, and it uses the
				// caller's root, not the manager's m_Root; the count rises after Init, so an
				// exception thrown there leaves the count unchanged.
				m_Child.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Returns the parameter file already cached under ID, or builds one. Parent and ReadOnly
		/// matter only on a cache miss, since a cached object comes back as it is, even if it was
		/// made with another parent or flag. Example: two calls with the same ID while
		/// m_ObjectCountModelling is 5 create the object on the first call (count 6) and return
		/// that same instance on the second (count stays 6).
		/// </summary>
		internal ModelParameterFile CreateModelParameterFile(System.Guid ID, DataCollectionBase<ModelParameterFile> Parent, bool ReadOnly)
		{
			// A null lookup result casts to null and leads to creation; an object of another type
			// stored under this ID makes the cast throw InvalidCastException instead.
			ModelParameterFile m_Child = (ModelParameterFile)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelParameterFile(Parent, ReadOnly);
				if (m_Child != null)
				{
					// The count rises as soon as the factory delivers an object, before it is
					// wired up, so a cache hit never adds to it.
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					// The cache is handed only the object while lookups go by ID, so Root and
					// Identification run first; once added, later calls with this ID return this
					// instance instead of building another.
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Creates a parameter-file collection with no cache lookup. A fresh Guid is generated on
		/// every call, so each call adds a new cached entry and the same Parent can end up with
		/// several collections.
		/// </summary>
		internal ModelParameterFiles CreateModelParameterFiles(DataObjectBase Parent, bool ReadOnly)
		{
			ModelParameterFiles m_Child = m_FactoryModelling.CreateModelParameterFiles(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountModelling++;
				m_Child.Root(m_Root);
				// NewGuid yields a different value on each call, so collections made here do not
				// overwrite one another's cache entries.
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Builds one parameter-file history entry: Parent is passed to the modelling factory, and
		/// the caller's root, not m_Root, is attached afterwards with SetRoot. History entries get
		/// no ID and are not cached, so every call yields a new object.
		/// </summary>
		internal ModelParameterFileHistory CreateModelParameterFileHistory(Root root, DataObjectBase Parent)
		{
			ModelParameterFileHistory m_Child = m_FactoryModelling.CreateModelParameterFileHistory(Parent);
			if (m_Child != null)
			{
				// If the factory returned null, SetRoot and the count are skipped and the caller
				// receives the null.
				m_Child.SetRoot(root);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Follows the same sequence as the member-relation histories: the factory builds an empty
		/// collection, Init binds root and Parent, and then the modelling count rises.
		/// </summary>
		internal ModelParameterFileHistories CreateModelParameterFileHistories(Root root, DataObjectBase Parent)
		{
			ModelParameterFileHistories m_Child = m_FactoryModelling.CreateModelParameterFileHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Project-factory version of the cached single-object path. A hit on ID returns the cached
		/// preferred role untouched; a miss builds one with Parent and ReadOnly, counts it under
		/// m_ObjectCountProject and caches it under ID.
		/// </summary>
		internal ModelPreferredRole CreateModelPreferredRole(System.Guid ID, DataCollectionBase<ModelPreferredRole> Parent, bool ReadOnly)
		{
			ModelPreferredRole m_Child = (ModelPreferredRole)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryProject.CreateModelPreferredRole(Parent, ReadOnly);
				if (m_Child != null)
				{
					// The project counter is used here, not the modelling one, because the object
					// came from m_FactoryProject; the counters stay split by factory.
					m_ObjectCountProject++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Builds a new preferred-role collection under a fresh Guid on every call and caches it;
		/// with no lookup, Parent and ReadOnly only reach the factory.
		/// </summary>
		internal ModelPreferredRoles CreateModelPreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			ModelPreferredRoles m_Child = m_FactoryProject.CreateModelPreferredRoles(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountProject++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Preferred-role history entry from the project factory; it is bound to the caller's root
		/// and kept out of the cache.
		/// </summary>
		internal ModelPreferredRoleHistory CreateModelPreferredRoleHistory(Root root, DataObjectBase Parent)
		{
			ModelPreferredRoleHistory m_Child = m_FactoryProject.CreateModelPreferredRoleHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountProject++;
			}
			return m_Child;
		}
		/// <summary>
		/// Preferred-role history collection; Init ties it to root and Parent before it is counted
		/// under the project counter.
		/// </summary>
		internal ModelPreferredRoleHistories CreateModelPreferredRoleHistories(Root root, DataObjectBase Parent)
		{
			ModelPreferredRoleHistories m_Child = m_FactoryProject.CreateModelPreferredRoleHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountProject++;
			}
			return m_Child;
		}
		/// <summary>
		/// The four role-permission methods that follow use only the security factory and raise
		/// m_ObjectCountSecurity. Lookup, creation and caching keep the same order as the other
		/// single objects: check by ID, build on a miss, set root and ID, then cache.
		/// </summary>
		internal ModelRegisterredRolePermission CreateModelRegisterredRolePermission(System.Guid ID, DataCollectionBase<ModelRegisterredRolePermission> Parent, bool ReadOnly)
		{
			ModelRegisterredRolePermission m_Child = (ModelRegisterredRolePermission)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactorySecurity.CreateModelRegisterredRolePermission(Parent, ReadOnly);
				if (m_Child != null)
				{
					// Only a newly built object is counted; an ID already present in the cache
					// returns before this block is reached.
					m_ObjectCountSecurity++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// A new role-permission collection comes from the security factory on every call; it gets
		/// a fresh Guid and is cached, so no earlier collection is reused.
		/// </summary>
		internal ModelRegisterredRolePermissions CreateModelRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ModelRegisterredRolePermissions m_Child = m_FactorySecurity.CreateModelRegisterredRolePermissions(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountSecurity++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Security history entry: Parent goes to the factory, the passed root is set afterwards,
		/// and nothing is cached or identified.
		/// </summary>
		internal ModelRegisterredRolePermissionHistory CreateModelRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
		{
			ModelRegisterredRolePermissionHistory m_Child = m_FactorySecurity.CreateModelRegisterredRolePermissionHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountSecurity++;
			}
			return m_Child;
		}
		/// <summary>
		/// Security history collection, built empty and then bound to root and Parent through Init
		/// before the security count rises.
		/// </summary>
		internal ModelRegisterredRolePermissionHistories CreateModelRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
		{
			ModelRegisterredRolePermissionHistories m_Child = m_FactorySecurity.CreateModelRegisterredRolePermissionHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountSecurity++;
			}
			return m_Child;
		}
		/// <summary>
		/// Looks up a replication by ID in the Root cache and falls back to the modelling factory.
		/// The result is either the cached instance or a new one that is now cached under ID.
		/// </summary>
		internal ModelReplication CreateModelReplication(System.Guid ID, DataCollectionBase<ModelReplication> Parent, bool ReadOnly)
		{
			ModelReplication m_Child = (ModelReplication)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelReplication(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Replication collection; a new Guid per call means repeated calls for the same Parent
		/// create distinct cached collections.
		/// </summary>
		internal ModelReplications CreateModelReplications(DataObjectBase Parent, bool ReadOnly)
		{
			ModelReplications m_Child = m_FactoryModelling.CreateModelReplications(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountModelling++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Replication history entry, bound to the caller's root rather than m_Root and not cached.
		/// </summary>
		internal ModelReplicationHistory CreateModelReplicationHistory(Root root, DataObjectBase Parent)
		{
			ModelReplicationHistory m_Child = m_FactoryModelling.CreateModelReplicationHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Replication history collection, created empty and then initialised with root and Parent.
		/// </summary>
		internal ModelReplicationHistories CreateModelReplicationHistories(Root root, DataObjectBase Parent)
		{
			ModelReplicationHistories m_Child = m_FactoryModelling.CreateModelReplicationHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Replication item by ID; when the cache already holds one, Parent and ReadOnly are
		/// ignored and the modelling count is not touched.
		/// </summary>
		internal ModelReplicationItem CreateModelReplicationItem(System.Guid ID, DataCollectionBase<ModelReplicationItem> Parent, bool ReadOnly)
		{
			ModelReplicationItem m_Child = (ModelReplicationItem)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelReplicationItem(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Replication item collection under a freshly generated ID, counted and cached on every
		/// non-null factory result.
		/// </summary>
		internal ModelReplicationItems CreateModelReplicationItems(DataObjectBase Parent, bool ReadOnly)
		{
			ModelReplicationItems m_Child = m_FactoryModelling.CreateModelReplicationItems(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountModelling++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Replication item history entry; it gets the given root but no ID and no cache entry.
		/// </summary>
		internal ModelReplicationItemHistory CreateModelReplicationItemHistory(Root root, DataObjectBase Parent)
		{
			ModelReplicationItemHistory m_Child = m_FactoryModelling.CreateModelReplicationItemHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Replication item history collection; the count rises only after Init has bound root and
		/// Parent.
		/// </summary>
		internal ModelReplicationItemHistories CreateModelReplicationItemHistories(Root root, DataObjectBase Parent)
		{
			ModelReplicationItemHistories m_Child = m_FactoryModelling.CreateModelReplicationItemHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Replication item parameter by ID, built through the modelling factory and cached only
		/// when the lookup misses.
		/// </summary>
		internal ModelReplicationItemParameter CreateModelReplicationItemParameter(System.Guid ID, DataCollectionBase<ModelReplicationItemParameter> Parent, bool ReadOnly)
		{
			ModelReplicationItemParameter m_Child = (ModelReplicationItemParameter)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelReplicationItemParameter(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Collection of replication item parameters, new on every call and cached under its
		/// generated Guid.
		/// </summary>
		internal ModelReplicationItemParameters CreateModelReplicationItemParameters(DataObjectBase Parent, bool ReadOnly)
		{
			ModelReplicationItemParameters m_Child = m_FactoryModelling.CreateModelReplicationItemParameters(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountModelling++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// History entry for a replication item parameter; Parent goes to the factory and root is
		/// attached afterwards.
		/// </summary>
		internal ModelReplicationItemParameterHistory CreateModelReplicationItemParameterHistory(Root root, DataObjectBase Parent)
		{
			ModelReplicationItemParameterHistory m_Child = m_FactoryModelling.CreateModelReplicationItemParameterHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// History collection for replication item parameters, made without arguments and tied to
		/// its parent only through Init.
		/// </summary>
		internal ModelReplicationItemParameterHistories CreateModelReplicationItemParameterHistories(Root root, DataObjectBase Parent)
		{
			ModelReplicationItemParameterHistories m_Child = m_FactoryModelling.CreateModelReplicationItemParameterHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Replication item type by ID, using the same cache-first path as the other modelling
		/// objects, so an existing type is returned unchanged.
		/// </summary>
		internal ModelReplicationItemType CreateModelReplicationItemType(System.Guid ID, DataCollectionBase<ModelReplicationItemType> Parent, bool ReadOnly)
		{
			ModelReplicationItemType m_Child = (ModelReplicationItemType)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelReplicationItemType(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Replication item type collection with a fresh Guid; there is no lookup, so nothing is
		/// reused.
		/// </summary>
		internal ModelReplicationItemTypes CreateModelReplicationItemTypes(DataObjectBase Parent, bool ReadOnly)
		{
			ModelReplicationItemTypes m_Child = m_FactoryModelling.CreateModelReplicationItemTypes(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountModelling++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Replication variable by ID: cache hit returns the stored instance, miss builds, counts,
		/// identifies and caches a new one.
		/// </summary>
		internal ModelReplicationVariable CreateModelReplicationVariable(System.Guid ID, DataCollectionBase<ModelReplicationVariable> Parent, bool ReadOnly)
		{
			ModelReplicationVariable m_Child = (ModelReplicationVariable)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelReplicationVariable(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Replication variable collection; every non-null result adds one to the modelling count
		/// and one entry to the cache.
		/// </summary>
		internal ModelReplicationVariables CreateModelReplicationVariables(DataObjectBase Parent, bool ReadOnly)
		{
			ModelReplicationVariables m_Child = m_FactoryModelling.CreateModelReplicationVariables(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountModelling++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Replication variable history entry; root comes from the caller, and the entry stays out
		/// of the cache.
		/// </summary>
		internal ModelReplicationVariableHistory CreateModelReplicationVariableHistory(Root root, DataObjectBase Parent)
		{
			ModelReplicationVariableHistory m_Child = m_FactoryModelling.CreateModelReplicationVariableHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Replication variable history collection; Init supplies root and Parent after
		/// construction.
		/// </summary>
		internal ModelReplicationVariableHistories CreateModelReplicationVariableHistories(Root root, DataObjectBase Parent)
		{
			ModelReplicationVariableHistories m_Child = m_FactoryModelling.CreateModelReplicationVariableHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Replication variable set by ID; Parent and ReadOnly are passed to the factory only on a
		/// cache miss.
		/// </summary>
		internal ModelReplicationVariableSet CreateModelReplicationVariableSet(System.Guid ID, DataCollectionBase<ModelReplicationVariableSet> Parent, bool ReadOnly)
		{
			ModelReplicationVariableSet m_Child = (ModelReplicationVariableSet)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelReplicationVariableSet(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Replication variable set collection with a generated Guid, cached on creation.
		/// </summary>
		internal ModelReplicationVariableSets CreateModelReplicationVariableSets(DataObjectBase Parent, bool ReadOnly)
		{
			ModelReplicationVariableSets m_Child = m_FactoryModelling.CreateModelReplicationVariableSets(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountModelling++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// History entry for a replication variable set, bound to the given root.
		/// </summary>
		internal ModelReplicationVariableSetHistory CreateModelReplicationVariableSetHistory(Root root, DataObjectBase Parent)
		{
			ModelReplicationVariableSetHistory m_Child = m_FactoryModelling.CreateModelReplicationVariableSetHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// History collection for replication variable sets, initialised with root and Parent
		/// before counting.
		/// </summary>
		internal ModelReplicationVariableSetHistories CreateModelReplicationVariableSetHistories(Root root, DataObjectBase Parent)
		{
			ModelReplicationVariableSetHistories m_Child = m_FactoryModelling.CreateModelReplicationVariableSetHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Role by ID from the project factory; an existing cached role is returned and the project
		/// count stays the same.
		/// </summary>
		internal ModelRole CreateModelRole(System.Guid ID, DataCollectionBase<ModelRole> Parent, bool ReadOnly)
		{
			ModelRole m_Child = (ModelRole)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryProject.CreateModelRole(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountProject++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Role collection from the project factory under a fresh Guid; each call creates and
		/// caches a separate collection.
		/// </summary>
		internal ModelRoles CreateModelRoles(DataObjectBase Parent, bool ReadOnly)
		{
			ModelRoles m_Child = m_FactoryProject.CreateModelRoles(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountProject++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Role history entry: the factory receives Parent, SetRoot receives the caller's root, and
		/// the project count rises.
		/// </summary>
		internal ModelRoleHistory CreateModelRoleHistory(Root root, DataObjectBase Parent)
		{
			ModelRoleHistory m_Child = m_FactoryProject.CreateModelRoleHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountProject++;
			}
			return m_Child;
		}
		/// <summary>
		/// Role history collection, built empty and bound to root and Parent through Init.
		/// </summary>
		internal ModelRoleHistories CreateModelRoleHistories(Root root, DataObjectBase Parent)
		{
			ModelRoleHistories m_Child = m_FactoryProject.CreateModelRoleHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountProject++;
			}
			return m_Child;
		}
		/// <summary>
		/// Role authorization object by ID, cache first, otherwise built by the project factory and
		/// cached under the requested ID.
		/// </summary>
		internal ModelRoleAuthorizationObject CreateModelRoleAuthorizationObject(System.Guid ID, DataCollectionBase<ModelRoleAuthorizationObject> Parent, bool ReadOnly)
		{
			ModelRoleAuthorizationObject m_Child = (ModelRoleAuthorizationObject)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryProject.CreateModelRoleAuthorizationObject(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountProject++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Collection of role authorization objects, always built fresh under a new Guid and
		/// cached.
		/// </summary>
		internal ModelRoleAuthorizationObjects CreateModelRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			ModelRoleAuthorizationObjects m_Child = m_FactoryProject.CreateModelRoleAuthorizationObjects(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountProject++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// History entry for a role authorization object; not identified and not cached.
		/// </summary>
		internal ModelRoleAuthorizationObjectHistory CreateModelRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
		{
			ModelRoleAuthorizationObjectHistory m_Child = m_FactoryProject.CreateModelRoleAuthorizationObjectHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountProject++;
			}
			return m_Child;
		}
		/// <summary>
		/// History collection for role authorization objects, counted under the project counter
		/// after Init.
		/// </summary>
		internal ModelRoleAuthorizationObjectHistories CreateModelRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent)
		{
			ModelRoleAuthorizationObjectHistories m_Child = m_FactoryProject.CreateModelRoleAuthorizationObjectHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountProject++;
			}
			return m_Child;
		}
		/// <summary>
		/// Role permission by ID from the project factory, while the registered role permissions
		/// above come from the security factory; each is counted by the factory that built it.
		/// </summary>
		internal ModelRolePermission CreateModelRolePermission(System.Guid ID, DataCollectionBase<ModelRolePermission> Parent, bool ReadOnly)
		{
			ModelRolePermission m_Child = (ModelRolePermission)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryProject.CreateModelRolePermission(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountProject++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Role permission collection with a fresh Guid, added to the cache on creation.
		/// </summary>
		internal ModelRolePermissions CreateModelRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ModelRolePermissions m_Child = m_FactoryProject.CreateModelRolePermissions(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountProject++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Role permission history entry, attached to the caller's root.
		/// </summary>
		internal ModelRolePermissionHistory CreateModelRolePermissionHistory(Root root, DataObjectBase Parent)
		{
			ModelRolePermissionHistory m_Child = m_FactoryProject.CreateModelRolePermissionHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountProject++;
			}
			return m_Child;
		}
		/// <summary>
		/// Role permission history collection; Init gives it root and Parent.
		/// </summary>
		internal ModelRolePermissionHistories CreateModelRolePermissionHistories(Root root, DataObjectBase Parent)
		{
			ModelRolePermissionHistories m_Child = m_FactoryProject.CreateModelRolePermissionHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountProject++;
			}
			return m_Child;
		}
		/// <summary>
		/// Role setting by ID; a cache hit skips the factory and the project count entirely.
		/// </summary>
		internal ModelRoleSetting CreateModelRoleSetting(System.Guid ID, DataCollectionBase<ModelRoleSetting> Parent, bool ReadOnly)
		{
			ModelRoleSetting m_Child = (ModelRoleSetting)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryProject.CreateModelRoleSetting(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountProject++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Role setting collection, new on every call and cached under its generated ID.
		/// </summary>
		internal ModelRoleSettings CreateModelRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ModelRoleSettings m_Child = m_FactoryProject.CreateModelRoleSettings(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountProject++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Role setting history entry from the project factory, not cached.
		/// </summary>
		internal ModelRoleSettingHistory CreateModelRoleSettingHistory(Root root, DataObjectBase Parent)
		{
			ModelRoleSettingHistory m_Child = m_FactoryProject.CreateModelRoleSettingHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountProject++;
			}
			return m_Child;
		}
		/// <summary>
		/// Role setting history collection, initialised with root and Parent before the project
		/// count rises.
		/// </summary>
		internal ModelRoleSettingHistories CreateModelRoleSettingHistories(Root root, DataObjectBase Parent)
		{
			ModelRoleSettingHistories m_Child = m_FactoryProject.CreateModelRoleSettingHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountProject++;
			}
			return m_Child;
		}
		/// <summary>
		/// Rule by ID through the modelling factory; the requested ID, not a generated one, becomes
		/// the object's identity and cache key.
		/// </summary>
		internal ModelRule CreateModelRule(System.Guid ID, DataCollectionBase<ModelRule> Parent, bool ReadOnly)
		{
			ModelRule m_Child = (ModelRule)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelRule(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Rule collection under a fresh Guid; no lookup happens, so Parent and ReadOnly go
		/// straight to the factory.
		/// </summary>
		internal ModelRules CreateModelRules(DataObjectBase Parent, bool ReadOnly)
		{
			ModelRules m_Child = m_FactoryModelling.CreateModelRules(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountModelling++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Rule history entry bound to the caller's root and kept out of the cache.
		/// </summary>
		internal ModelRuleHistory CreateModelRuleHistory(Root root, DataObjectBase Parent)
		{
			ModelRuleHistory m_Child = m_FactoryModelling.CreateModelRuleHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Rule history collection, built without arguments and then linked to root and Parent
		/// through Init.
		/// </summary>
		internal ModelRuleHistories CreateModelRuleHistories(Root root, DataObjectBase Parent)
		{
			ModelRuleHistories m_Child = m_FactoryModelling.CreateModelRuleHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Rule group by ID; returns the cached group when present, otherwise builds and caches
		/// one.
		/// </summary>
		internal ModelRuleGroup CreateModelRuleGroup(System.Guid ID, DataCollectionBase<ModelRuleGroup> Parent, bool ReadOnly)
		{
			ModelRuleGroup m_Child = (ModelRuleGroup)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelRuleGroup(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Rule group collection with a new Guid per call, counted under the modelling counter.
		/// </summary>
		internal ModelRuleGroups CreateModelRuleGroups(DataObjectBase Parent, bool ReadOnly)
		{
			ModelRuleGroups m_Child = m_FactoryModelling.CreateModelRuleGroups(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountModelling++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Rule group history entry; Parent goes to the factory and root is set afterwards.
		/// </summary>
		internal ModelRuleGroupHistory CreateModelRuleGroupHistory(Root root, DataObjectBase Parent)
		{
			ModelRuleGroupHistory m_Child = m_FactoryModelling.CreateModelRuleGroupHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Rule group history collection, initialised before counting.
		/// </summary>
		internal ModelRuleGroupHistories CreateModelRuleGroupHistories(Root root, DataObjectBase Parent)
		{
			ModelRuleGroupHistories m_Child = m_FactoryModelling.CreateModelRuleGroupHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Rule parameter by ID, created through the modelling factory only when the cache has
		/// nothing under that ID.
		/// </summary>
		internal ModelRuleParameter CreateModelRuleParameter(System.Guid ID, DataCollectionBase<ModelRuleParameter> Parent, bool ReadOnly)
		{
			ModelRuleParameter m_Child = (ModelRuleParameter)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelRuleParameter(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Rule parameter collection, always new and cached.
		/// </summary>
		internal ModelRuleParameters CreateModelRuleParameters(DataObjectBase Parent, bool ReadOnly)
		{
			ModelRuleParameters m_Child = m_FactoryModelling.CreateModelRuleParameters(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountModelling++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Rule parameter history entry, attached to the given root without an ID.
		/// </summary>
		internal ModelRuleParameterHistory CreateModelRuleParameterHistory(Root root, DataObjectBase Parent)
		{
			ModelRuleParameterHistory m_Child = m_FactoryModelling.CreateModelRuleParameterHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Rule parameter history collection, bound through Init.
		/// </summary>
		internal ModelRuleParameterHistories CreateModelRuleParameterHistories(Root root, DataObjectBase Parent)
		{
			ModelRuleParameterHistories m_Child = m_FactoryModelling.CreateModelRuleParameterHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Script by ID; cache first, then the modelling factory, with the new script stored under
		/// the requested ID.
		/// </summary>
		internal ModelScript CreateModelScript(System.Guid ID, DataCollectionBase<ModelScript> Parent, bool ReadOnly)
		{
			ModelScript m_Child = (ModelScript)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelScript(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Script collection under a generated Guid; repeated calls produce separate cached
		/// collections.
		/// </summary>
		internal ModelScripts CreateModelScripts(DataObjectBase Parent, bool ReadOnly)
		{
			ModelScripts m_Child = m_FactoryModelling.CreateModelScripts(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountModelling++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Script history entry, using the caller's root and no cache entry.
		/// </summary>
		internal ModelScriptHistory CreateModelScriptHistory(Root root, DataObjectBase Parent)
		{
			ModelScriptHistory m_Child = m_FactoryModelling.CreateModelScriptHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Script history collection, linked to root and Parent through Init.
		/// </summary>
		internal ModelScriptHistories CreateModelScriptHistories(Root root, DataObjectBase Parent)
		{
			ModelScriptHistories m_Child = m_FactoryModelling.CreateModelScriptHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Script parameter by ID, built and cached only on a cache miss.
		/// </summary>
		internal ModelScriptParameter CreateModelScriptParameter(System.Guid ID, DataCollectionBase<ModelScriptParameter> Parent, bool ReadOnly)
		{
			ModelScriptParameter m_Child = (ModelScriptParameter)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelScriptParameter(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Script parameter collection with a fresh Guid, counted and cached.
		/// </summary>
		internal ModelScriptParameters CreateModelScriptParameters(DataObjectBase Parent, bool ReadOnly)
		{
			ModelScriptParameters m_Child = m_FactoryModelling.CreateModelScriptParameters(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountModelling++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Script parameter history entry; the factory gets Parent and SetRoot gets root.
		/// </summary>
		internal ModelScriptParameterHistory CreateModelScriptParameterHistory(Root root, DataObjectBase Parent)
		{
			ModelScriptParameterHistory m_Child = m_FactoryModelling.CreateModelScriptParameterHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Script parameter history collection, initialised before the modelling count rises.
		/// </summary>
		internal ModelScriptParameterHistories CreateModelScriptParameterHistories(Root root, DataObjectBase Parent)
		{
			ModelScriptParameterHistories m_Child = m_FactoryModelling.CreateModelScriptParameterHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Set by ID through the modelling factory; an existing cached set is returned unchanged.
		/// </summary>
		internal ModelSet CreateModelSet(System.Guid ID, DataCollectionBase<ModelSet> Parent, bool ReadOnly)
		{
			ModelSet m_Child = (ModelSet)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelSet(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
		/// <summary>
		/// Set collection, new on every call under a generated Guid.
		/// </summary>
		internal ModelSets CreateModelSets(DataObjectBase Parent, bool ReadOnly)
		{
			ModelSets m_Child = m_FactoryModelling.CreateModelSets(Parent, ReadOnly);
			if (m_Child != null)
			{
				m_ObjectCountModelling++;
				m_Child.Root(m_Root);
				m_Child.Identification(System.Guid.NewGuid());
				m_Root.Cache.AddObject(m_Child);
			}
			return m_Child;
		}
		/// <summary>
		/// Set history entry, bound to the given root and kept out of the cache.
		/// </summary>
		internal ModelSetHistory CreateModelSetHistory(Root root, DataObjectBase Parent)
		{
			ModelSetHistory m_Child = m_FactoryModelling.CreateModelSetHistory(Parent);
			if (m_Child != null)
			{
				m_Child.SetRoot(root);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Set history collection, built empty and then initialised with root and Parent.
		/// </summary>
		internal ModelSetHistories CreateModelSetHistories(Root root, DataObjectBase Parent)
		{
			ModelSetHistories m_Child = m_FactoryModelling.CreateModelSetHistories();
			if (m_Child != null)
			{
				m_Child.Init(root, Parent);
				m_ObjectCountModelling++;
			}
			return m_Child;
		}
		/// <summary>
		/// Set member by ID: a cache hit returns the stored member, and a miss builds one through
		/// the modelling factory, counts it, sets its root and ID and caches it.
		/// </summary>
		internal ModelSetMember CreateModelSetMember(System.Guid ID, DataCollectionBase<ModelSetMember> Parent, bool ReadOnly)
		{
			ModelSetMember m_Child = (ModelSetMember)m_Root.Cache.GetObject(ID);
			if (m_Child == null)
			{
				m_Child = m_FactoryModelling.CreateModelSetMember(Parent, ReadOnly);
				if (m_Child != null)
				{
					m_ObjectCountModelling++;
					m_Child.Root(m_Root);
					m_Child.Identification(ID);
					m_Root.Cache.AddObject(m_Child);
				}
			}
			return m_Child;
		}
	}
}
