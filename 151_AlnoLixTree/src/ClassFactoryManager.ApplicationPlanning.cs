/*
 * Builds tree objects for the application-data, planning, project and security areas by delegating
 * construction to four sub-factories (m_FactoryApplicationData, m_FactoryPlanning,
 * m_FactoryProject, m_FactorySecurity) and then wiring each result into the shared m_Root. Single
 * items keyed by a Guid are first looked up in m_Root.Cache and built only on a miss, then given
 * that Guid and cached. Collection objects are always built fresh, stamped with a new Guid and
 * cached. History and histories objects skip the cache and take their root from the caller instead
 * of m_Root. Each successful construction bumps the counter paired with its sub-factory, and a
 * null from a sub-factory is passed straight back with no side effects.
 */
using System;
using AlnoLix.Tools;



namespace AlnoLix.Tree
{
	/// <summary>
	/// Staticクラスファクトリマネージャ
	/// </summary>
	public sealed partial class ClassFactoryManager
	{
		#region Methods
		/// <summary>
		/// Collection builder: it always asks m_FactoryApplicationData for a new object and never
		/// consults the cache first. Two calls with the same Parent therefore return two distinct
		/// objects, each cached under its own fresh Guid, and m_ObjectCountApplicationData rises by
		/// 2.
		/// </summary>
		internal ApplicationParticipationChanges CreateApplicationParticipationChanges(DataObjectBase Parent, bool ReadOnly)
		{
			// The sub-factory receives Parent and ReadOnly unchanged; root and identity are
			// attached afterwards by this manager, not by the sub-factory.
			ApplicationParticipationChanges _ApplicationParticipationChanges = m_FactoryApplicationData.CreateApplicationParticipationChanges(Parent, ReadOnly);
			
			// A null result skips counting, rooting and caching, and the null goes back to the
			// caller as the return value.
			if (_ApplicationParticipationChanges != null) {
				// This counter tracks objects produced through m_FactoryApplicationData. It moves
				// only on a real creation, so cache hits in the keyed builders never change it.
				m_ObjectCountApplicationData += 1;
				// Root is attached before the object enters the cache, so anything later fetched
				// from m_Root.Cache already points at m_Root.
				_ApplicationParticipationChanges.Root(m_Root);
				// Collections have no caller-supplied ID, so Guid.NewGuid gives each one a
				// distinct identity before it is registered.
				_ApplicationParticipationChanges.Identification(Guid.NewGuid());
				// Identification runs first because AddObject receives only the object; the Guid
				// must already be set for the cache entry to carry it.
				m_Root.Cache.AddObject(_ApplicationParticipationChanges);
			}
			
			// May be null, per the check above.
			return _ApplicationParticipationChanges;
		}

		/// <summary>
		/// History objects are built by m_FactoryApplicationData from Parent alone. They get no
		/// Guid and are not added to m_Root.Cache, so every call yields a new, uncached instance.
		/// </summary>
		internal ApplicationParticipationChangeHistory CreateApplicationParticipationChangeHistory(Root root, DataObjectBase Parent)
		{
			ApplicationParticipationChangeHistory _ApplicationParticipationChangeHistory = m_FactoryApplicationData.CreateApplicationParticipationChangeHistory(Parent);
			
			if (_ApplicationParticipationChangeHistory != null) {
				// The root comes from the caller's argument, not from m_Root, and is applied
				// through SetRoot rather than the Root call used for cached objects.
				_ApplicationParticipationChangeHistory.SetRoot(root);
				// Counting comes after SetRoot here, the reverse of the cached paths. Both steps
				// run only when the sub-factory returned an object.
				m_ObjectCountApplicationData += 1;
			}
			
			return _ApplicationParticipationChangeHistory;
		}

		/// <summary>
		/// Histories are built with no arguments. Root and Parent are handed over together in Init
		/// afterwards, and the result is neither identified nor cached. Example: one histories
		/// object plus two history entries from this area raise m_ObjectCountApplicationData by 3
		/// and add nothing to the cache.
		/// </summary>
		internal ApplicationParticipationChangeHistories CreateApplicationParticipationChangeHistories(Root root, DataObjectBase Parent)
		{
			ApplicationParticipationChangeHistories _ApplicationParticipationChangeHistories = m_FactoryApplicationData.CreateApplicationParticipationChangeHistories();
			
			if (_ApplicationParticipationChangeHistories != null) {
				// Init sits inside the null check, so a null from the sub-factory returns null
				// without touching the counter.
				_ApplicationParticipationChangeHistories.Init(root, Parent);
				m_ObjectCountApplicationData += 1;
			}
			
			return _ApplicationParticipationChangeHistories;
		}

		/// <summary>
		/// Keyed item. A cache hit on ID returns the existing instance as is, so Parent and
		/// ReadOnly are ignored and no counter moves. For example, two calls with the same ID
		/// create the object once, raise m_ObjectCountApplicationData by 1, and return the same
		/// instance both times.
		/// </summary>
		internal ApplicationParticipationEquity CreateApplicationParticipationEquity(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// The explicit cast of the cache result throws InvalidCastException if a different
			// type is cached under this ID, so an ID must identify an object of this type or
			// nothing.
			ApplicationParticipationEquity _ApplicationParticipationEquity;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationParticipationEquity = (ApplicationParticipationEquity)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationParticipationEquity == null) {
				// This runs only on a cache miss. Parent here is a DataCollectionBase, unlike the
				// DataObjectBase taken by the collection builders.
				_ApplicationParticipationEquity = m_FactoryApplicationData.CreateApplicationParticipationEquity(Parent, ReadOnly);
				
				if (_ApplicationParticipationEquity != null) {
					m_ObjectCountApplicationData += 1;
					_ApplicationParticipationEquity.Root(m_Root);
					// The caller's ID, not a new Guid, becomes the identity, so a later call with
					// the same ID finds this object in the cache.
					_ApplicationParticipationEquity.Identification(ID);
					m_Root.Cache.AddObject(_ApplicationParticipationEquity);
				}
			}
			
			// Returns the cached instance, a newly built one, or null when the miss path's
			// sub-factory produced nothing.
			return _ApplicationParticipationEquity;
		}

		/// <summary>
		/// Uses the same fresh-Guid collection path as the participation-changes builder, through
		/// m_FactoryApplicationData and m_ObjectCountApplicationData. Each call adds one to the
		/// counter and one entry to the cache.
		/// </summary>
		internal ApplicationParticipationEquitys CreateApplicationParticipationEquitys(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationParticipationEquitys _ApplicationParticipationEquitys = m_FactoryApplicationData.CreateApplicationParticipationEquitys(Parent, ReadOnly);
			
			if (_ApplicationParticipationEquitys != null) {
				m_ObjectCountApplicationData += 1;
				_ApplicationParticipationEquitys.Root(m_Root);
				_ApplicationParticipationEquitys.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationParticipationEquitys);
			}
			
			return _ApplicationParticipationEquitys;
		}

		/// <summary>
		/// Builds an uncached history entry from Parent. The caller-supplied root is attached, not
		/// m_Root, so entries can belong to whichever root the caller passes.
		/// </summary>
		internal ApplicationParticipationEquityHistory CreateApplicationParticipationEquityHistory(Root root, DataObjectBase Parent)
		{
			ApplicationParticipationEquityHistory _ApplicationParticipationEquityHistory = m_FactoryApplicationData.CreateApplicationParticipationEquityHistory(Parent);
			
			if (_ApplicationParticipationEquityHistory != null) {
				// SetRoot must run before the object is returned, because nothing else in this
				// manager attaches a root to history entries.
				_ApplicationParticipationEquityHistory.SetRoot(root);
				m_ObjectCountApplicationData += 1;
			}
			
			return _ApplicationParticipationEquityHistory;
		}

		/// <summary>
		/// Builds a histories container with an argument-less sub-factory call, then binds root and
		/// Parent through Init. No identity or cache entry is created.
		/// </summary>
		internal ApplicationParticipationEquityHistories CreateApplicationParticipationEquityHistories(Root root, DataObjectBase Parent)
		{
			ApplicationParticipationEquityHistories _ApplicationParticipationEquityHistories = m_FactoryApplicationData.CreateApplicationParticipationEquityHistories();
			
			if (_ApplicationParticipationEquityHistories != null) {
				_ApplicationParticipationEquityHistories.Init(root, Parent);
				m_ObjectCountApplicationData += 1;
			}
			
			return _ApplicationParticipationEquityHistories;
		}

		/// <summary>
		/// Keyed item from m_FactoryApplicationData. A hit returns the cached object unchanged; a
		/// miss builds, counts, roots, identifies with ID and caches it, so the next call with that
		/// ID becomes a hit.
		/// </summary>
		internal ApplicationParticipationReserve CreateApplicationParticipationReserve(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ApplicationParticipationReserve _ApplicationParticipationReserve;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationParticipationReserve = (ApplicationParticipationReserve)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationParticipationReserve == null) {
				// ReadOnly only affects newly built objects; a cached instance keeps whatever it
				// was created with.
				_ApplicationParticipationReserve = m_FactoryApplicationData.CreateApplicationParticipationReserve(Parent, ReadOnly);
				
				if (_ApplicationParticipationReserve != null) {
					m_ObjectCountApplicationData += 1;
					_ApplicationParticipationReserve.Root(m_Root);
					_ApplicationParticipationReserve.Identification(ID);
					// After this call the object can be found under ID, so later callers share
					// this instance instead of building another.
					m_Root.Cache.AddObject(_ApplicationParticipationReserve);
				}
			}
			
			return _ApplicationParticipationReserve;
		}

		/// <summary>
		/// Collection builder: every call builds, counts and caches a new object under
		/// Guid.NewGuid, with no cache lookup beforehand.
		/// </summary>
		internal ApplicationParticipationReserves CreateApplicationParticipationReserves(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationParticipationReserves _ApplicationParticipationReserves = m_FactoryApplicationData.CreateApplicationParticipationReserves(Parent, ReadOnly);
			
			if (_ApplicationParticipationReserves != null) {
				m_ObjectCountApplicationData += 1;
				_ApplicationParticipationReserves.Root(m_Root);
				_ApplicationParticipationReserves.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationParticipationReserves);
			}
			
			return _ApplicationParticipationReserves;
		}

		/// <summary>
		/// Uncached history entry, rooted at the caller's root and counted in
		/// m_ObjectCountApplicationData.
		/// </summary>
		internal ApplicationParticipationReserveHistory CreateApplicationParticipationReserveHistory(Root root, DataObjectBase Parent)
		{
			ApplicationParticipationReserveHistory _ApplicationParticipationReserveHistory = m_FactoryApplicationData.CreateApplicationParticipationReserveHistory(Parent);
			
			if (_ApplicationParticipationReserveHistory != null) {
				_ApplicationParticipationReserveHistory.SetRoot(root);
				m_ObjectCountApplicationData += 1;
			}
			
			return _ApplicationParticipationReserveHistory;
		}

		/// <summary>
		/// Histories container: Init receives both root and Parent after the argument-less build.
		/// It is counted in m_ObjectCountApplicationData but never cached.
		/// </summary>
		internal ApplicationParticipationReserveHistories CreateApplicationParticipationReserveHistories(Root root, DataObjectBase Parent)
		{
			ApplicationParticipationReserveHistories _ApplicationParticipationReserveHistories = m_FactoryApplicationData.CreateApplicationParticipationReserveHistories();
			
			if (_ApplicationParticipationReserveHistories != null) {
				_ApplicationParticipationReserveHistories.Init(root, Parent);
				m_ObjectCountApplicationData += 1;
			}
			
			return _ApplicationParticipationReserveHistories;
		}

		/// <summary>
		/// Keyed item routed to m_FactoryPlanning, so a miss increments m_ObjectCountPlanning
		/// rather than the application-data counter.
		/// </summary>
		internal ApplicationPlanning CreateApplicationPlanning(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ApplicationPlanning _ApplicationPlanning;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationPlanning = (ApplicationPlanning)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationPlanning == null) {
				_ApplicationPlanning = m_FactoryPlanning.CreateApplicationPlanning(Parent, ReadOnly);
				
				if (_ApplicationPlanning != null) {
					// m_ObjectCountPlanning counts planning-factory creations only. A hit in the
					// lookup above returns before this block and leaves it unchanged.
					m_ObjectCountPlanning += 1;
					_ApplicationPlanning.Root(m_Root);
					_ApplicationPlanning.Identification(ID);
					m_Root.Cache.AddObject(_ApplicationPlanning);
				}
			}
			
			return _ApplicationPlanning;
		}

		/// <summary>
		/// Collection built by m_FactoryPlanning. It gets a fresh Guid and a cache entry on every
		/// call, and the planning counter rises by one each time.
		/// </summary>
		internal ApplicationPlannings CreateApplicationPlannings(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationPlannings _ApplicationPlannings = m_FactoryPlanning.CreateApplicationPlannings(Parent, ReadOnly);
			
			if (_ApplicationPlannings != null) {
				m_ObjectCountPlanning += 1;
				_ApplicationPlannings.Root(m_Root);
				_ApplicationPlannings.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationPlannings);
			}
			
			return _ApplicationPlannings;
		}

		/// <summary>
		/// History entry from m_FactoryPlanning. The root parameter, not m_Root, is applied, and
		/// the entry is not cached.
		/// </summary>
		internal ApplicationPlanningHistory CreateApplicationPlanningHistory(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningHistory _ApplicationPlanningHistory = m_FactoryPlanning.CreateApplicationPlanningHistory(Parent);
			
			if (_ApplicationPlanningHistory != null) {
				_ApplicationPlanningHistory.SetRoot(root);
				m_ObjectCountPlanning += 1;
			}
			
			return _ApplicationPlanningHistory;
		}

		/// <summary>
		/// Histories container from m_FactoryPlanning. Because the sub-factory call takes no
		/// Parent, Init is the only place root and Parent reach the object.
		/// </summary>
		internal ApplicationPlanningHistories CreateApplicationPlanningHistories(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningHistories _ApplicationPlanningHistories = m_FactoryPlanning.CreateApplicationPlanningHistories();
			
			if (_ApplicationPlanningHistories != null) {
				_ApplicationPlanningHistories.Init(root, Parent);
				m_ObjectCountPlanning += 1;
			}
			
			return _ApplicationPlanningHistories;
		}

		/// <summary>
		/// Keyed item from m_FactoryPlanning. For example, calls with IDs A, B and then A again
		/// create two objects, raise m_ObjectCountPlanning by 2, and the third call returns the
		/// object from the first.
		/// </summary>
		internal ApplicationPlanningActivityLog CreateApplicationPlanningActivityLog(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ApplicationPlanningActivityLog _ApplicationPlanningActivityLog;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationPlanningActivityLog = (ApplicationPlanningActivityLog)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationPlanningActivityLog == null) {
				// On a miss the new object is built with the caller's Parent and ReadOnly; on a
				// hit neither argument has any effect.
				_ApplicationPlanningActivityLog = m_FactoryPlanning.CreateApplicationPlanningActivityLog(Parent, ReadOnly);
				
				if (_ApplicationPlanningActivityLog != null) {
					m_ObjectCountPlanning += 1;
					_ApplicationPlanningActivityLog.Root(m_Root);
					_ApplicationPlanningActivityLog.Identification(ID);
					m_Root.Cache.AddObject(_ApplicationPlanningActivityLog);
				}
			}
			
			return _ApplicationPlanningActivityLog;
		}

		/// <summary>
		/// Collection from m_FactoryPlanning, identified by a new Guid and cached. No caller ID
		/// exists, so this object can be found later only by whoever records that generated Guid.
		/// </summary>
		internal ApplicationPlanningActivityLogs CreateApplicationPlanningActivityLogs(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationPlanningActivityLogs _ApplicationPlanningActivityLogs = m_FactoryPlanning.CreateApplicationPlanningActivityLogs(Parent, ReadOnly);
			
			if (_ApplicationPlanningActivityLogs != null) {
				m_ObjectCountPlanning += 1;
				_ApplicationPlanningActivityLogs.Root(m_Root);
				_ApplicationPlanningActivityLogs.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationPlanningActivityLogs);
			}
			
			return _ApplicationPlanningActivityLogs;
		}

		/// <summary>
		/// Keyed item from m_FactoryPlanning, following the lookup-then-build path and counted in
		/// m_ObjectCountPlanning on a miss.
		/// </summary>
		internal ApplicationPlanningDefinition CreateApplicationPlanningDefinition(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ApplicationPlanningDefinition _ApplicationPlanningDefinition;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationPlanningDefinition = (ApplicationPlanningDefinition)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationPlanningDefinition == null) {
				_ApplicationPlanningDefinition = m_FactoryPlanning.CreateApplicationPlanningDefinition(Parent, ReadOnly);
				
				if (_ApplicationPlanningDefinition != null) {
					m_ObjectCountPlanning += 1;
					_ApplicationPlanningDefinition.Root(m_Root);
					_ApplicationPlanningDefinition.Identification(ID);
					// Caching happens last, after counting, rooting and identifying, so the cache
					// never holds an object without its root and ID set.
					m_Root.Cache.AddObject(_ApplicationPlanningDefinition);
				}
			}
			
			return _ApplicationPlanningDefinition;
		}

		/// <summary>
		/// Collection from m_FactoryPlanning, always new, with a fresh Guid, one planning-count
		/// increment and one cache entry per call.
		/// </summary>
		internal ApplicationPlanningDefinitions CreateApplicationPlanningDefinitions(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationPlanningDefinitions _ApplicationPlanningDefinitions = m_FactoryPlanning.CreateApplicationPlanningDefinitions(Parent, ReadOnly);
			
			if (_ApplicationPlanningDefinitions != null) {
				m_ObjectCountPlanning += 1;
				_ApplicationPlanningDefinitions.Root(m_Root);
				_ApplicationPlanningDefinitions.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationPlanningDefinitions);
			}
			
			return _ApplicationPlanningDefinitions;
		}

		/// <summary>
		/// Uncached history entry from m_FactoryPlanning, rooted at the caller's root.
		/// </summary>
		internal ApplicationPlanningDefinitionHistory CreateApplicationPlanningDefinitionHistory(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningDefinitionHistory _ApplicationPlanningDefinitionHistory = m_FactoryPlanning.CreateApplicationPlanningDefinitionHistory(Parent);
			
			if (_ApplicationPlanningDefinitionHistory != null) {
				_ApplicationPlanningDefinitionHistory.SetRoot(root);
				m_ObjectCountPlanning += 1;
			}
			
			return _ApplicationPlanningDefinitionHistory;
		}

		/// <summary>
		/// Histories container from m_FactoryPlanning. It is bound with Init(root, Parent) and
		/// counted, but not identified or cached.
		/// </summary>
		internal ApplicationPlanningDefinitionHistories CreateApplicationPlanningDefinitionHistories(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningDefinitionHistories _ApplicationPlanningDefinitionHistories = m_FactoryPlanning.CreateApplicationPlanningDefinitionHistories();
			
			if (_ApplicationPlanningDefinitionHistories != null) {
				_ApplicationPlanningDefinitionHistories.Init(root, Parent);
				m_ObjectCountPlanning += 1;
			}
			
			return _ApplicationPlanningDefinitionHistories;
		}

		/// <summary>
		/// Keyed item built by m_FactoryProject and counted in m_ObjectCountProject, not in the
		/// planning factory and counter used by the builders above.
		/// </summary>
		internal ApplicationPlanningPreferredRole CreateApplicationPlanningPreferredRole(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ApplicationPlanningPreferredRole _ApplicationPlanningPreferredRole;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationPlanningPreferredRole = (ApplicationPlanningPreferredRole)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationPlanningPreferredRole == null) {
				// On a miss m_FactoryProject builds the object. A null here leaves
				// m_ObjectCountProject and the cache untouched and returns null.
				_ApplicationPlanningPreferredRole = m_FactoryProject.CreateApplicationPlanningPreferredRole(Parent, ReadOnly);
				
				if (_ApplicationPlanningPreferredRole != null) {
					m_ObjectCountProject += 1;
					_ApplicationPlanningPreferredRole.Root(m_Root);
					_ApplicationPlanningPreferredRole.Identification(ID);
					m_Root.Cache.AddObject(_ApplicationPlanningPreferredRole);
				}
			}
			
			return _ApplicationPlanningPreferredRole;
		}

		/// <summary>
		/// Collection from m_FactoryProject. Each call creates a new object with a fresh Guid,
		/// caches it, and adds one to m_ObjectCountProject.
		/// </summary>
		internal ApplicationPlanningPreferredRoles CreateApplicationPlanningPreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationPlanningPreferredRoles _ApplicationPlanningPreferredRoles = m_FactoryProject.CreateApplicationPlanningPreferredRoles(Parent, ReadOnly);
			
			if (_ApplicationPlanningPreferredRoles != null) {
				m_ObjectCountProject += 1;
				_ApplicationPlanningPreferredRoles.Root(m_Root);
				_ApplicationPlanningPreferredRoles.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationPlanningPreferredRoles);
			}
			
			return _ApplicationPlanningPreferredRoles;
		}

		/// <summary>
		/// History entry from m_FactoryProject, rooted at the caller's root through SetRoot and
		/// left out of the cache.
		/// </summary>
		internal ApplicationPlanningPreferredRoleHistory CreateApplicationPlanningPreferredRoleHistory(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningPreferredRoleHistory _ApplicationPlanningPreferredRoleHistory = m_FactoryProject.CreateApplicationPlanningPreferredRoleHistory(Parent);
			
			if (_ApplicationPlanningPreferredRoleHistory != null) {
				_ApplicationPlanningPreferredRoleHistory.SetRoot(root);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningPreferredRoleHistory;
		}

		/// <summary>
		/// Histories container from m_FactoryProject. Init supplies root and Parent, and the
		/// counter moves only when construction succeeded.
		/// </summary>
		internal ApplicationPlanningPreferredRoleHistories CreateApplicationPlanningPreferredRoleHistories(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningPreferredRoleHistories _ApplicationPlanningPreferredRoleHistories = m_FactoryProject.CreateApplicationPlanningPreferredRoleHistories();
			
			if (_ApplicationPlanningPreferredRoleHistories != null) {
				_ApplicationPlanningPreferredRoleHistories.Init(root, Parent);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningPreferredRoleHistories;
		}

		/// <summary>
		/// Keyed item served by m_FactorySecurity, so a miss increments m_ObjectCountSecurity.
		/// Cache hits return the stored instance with no counting.
		/// </summary>
		internal ApplicationPlanningRegisterredRolePermission CreateApplicationPlanningRegisterredRolePermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ApplicationPlanningRegisterredRolePermission _ApplicationPlanningRegisterredRolePermission;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationPlanningRegisterredRolePermission = (ApplicationPlanningRegisterredRolePermission)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationPlanningRegisterredRolePermission == null) {
				// Parent and ReadOnly reach m_FactorySecurity only here, on a cache miss.
				_ApplicationPlanningRegisterredRolePermission = m_FactorySecurity.CreateApplicationPlanningRegisterredRolePermission(Parent, ReadOnly);
				
				if (_ApplicationPlanningRegisterredRolePermission != null) {
					m_ObjectCountSecurity += 1;
					_ApplicationPlanningRegisterredRolePermission.Root(m_Root);
					_ApplicationPlanningRegisterredRolePermission.Identification(ID);
					m_Root.Cache.AddObject(_ApplicationPlanningRegisterredRolePermission);
				}
			}
			
			return _ApplicationPlanningRegisterredRolePermission;
		}

		/// <summary>
		/// Collection from m_FactorySecurity: built every call, given a new Guid, cached, and
		/// counted in m_ObjectCountSecurity.
		/// </summary>
		internal ApplicationPlanningRegisterredRolePermissions CreateApplicationPlanningRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationPlanningRegisterredRolePermissions _ApplicationPlanningRegisterredRolePermissions = m_FactorySecurity.CreateApplicationPlanningRegisterredRolePermissions(Parent, ReadOnly);
			
			if (_ApplicationPlanningRegisterredRolePermissions != null) {
				m_ObjectCountSecurity += 1;
				_ApplicationPlanningRegisterredRolePermissions.Root(m_Root);
				_ApplicationPlanningRegisterredRolePermissions.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationPlanningRegisterredRolePermissions);
			}
			
			return _ApplicationPlanningRegisterredRolePermissions;
		}

		/// <summary>
		/// Uncached history entry from m_FactorySecurity, rooted at the caller's root and counted
		/// in m_ObjectCountSecurity.
		/// </summary>
		internal ApplicationPlanningRegisterredRolePermissionHistory CreateApplicationPlanningRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningRegisterredRolePermissionHistory _ApplicationPlanningRegisterredRolePermissionHistory = m_FactorySecurity.CreateApplicationPlanningRegisterredRolePermissionHistory(Parent);
			
			if (_ApplicationPlanningRegisterredRolePermissionHistory != null) {
				_ApplicationPlanningRegisterredRolePermissionHistory.SetRoot(root);
				m_ObjectCountSecurity += 1;
			}
			
			return _ApplicationPlanningRegisterredRolePermissionHistory;
		}

		/// <summary>
		/// Histories container from m_FactorySecurity. It is built without arguments, initialised
		/// with root and Parent, and never cached.
		/// </summary>
		internal ApplicationPlanningRegisterredRolePermissionHistories CreateApplicationPlanningRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningRegisterredRolePermissionHistories _ApplicationPlanningRegisterredRolePermissionHistories = m_FactorySecurity.CreateApplicationPlanningRegisterredRolePermissionHistories();
			
			if (_ApplicationPlanningRegisterredRolePermissionHistories != null) {
				_ApplicationPlanningRegisterredRolePermissionHistories.Init(root, Parent);
				m_ObjectCountSecurity += 1;
			}
			
			return _ApplicationPlanningRegisterredRolePermissionHistories;
		}

		/// <summary>
		/// Keyed item from m_FactoryProject. For example, a roles collection plus three items with
		/// distinct IDs raises m_ObjectCountProject by 4; asking again for any of those IDs returns
		/// the cached item and adds nothing.
		/// </summary>
		internal ApplicationPlanningRole CreateApplicationPlanningRole(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ApplicationPlanningRole _ApplicationPlanningRole;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationPlanningRole = (ApplicationPlanningRole)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationPlanningRole == null) {
				_ApplicationPlanningRole = m_FactoryProject.CreateApplicationPlanningRole(Parent, ReadOnly);
				
				if (_ApplicationPlanningRole != null) {
					m_ObjectCountProject += 1;
					_ApplicationPlanningRole.Root(m_Root);
					// Identifying with the incoming ID ties this object to the key used in the
					// lookup above, which is what lets the next lookup hit.
					_ApplicationPlanningRole.Identification(ID);
					m_Root.Cache.AddObject(_ApplicationPlanningRole);
				}
			}
			
			return _ApplicationPlanningRole;
		}

		/// <summary>
		/// Collection from m_FactoryProject, always new and cached under Guid.NewGuid, with one
		/// m_ObjectCountProject increment per call.
		/// </summary>
		internal ApplicationPlanningRoles CreateApplicationPlanningRoles(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationPlanningRoles _ApplicationPlanningRoles = m_FactoryProject.CreateApplicationPlanningRoles(Parent, ReadOnly);
			
			if (_ApplicationPlanningRoles != null) {
				m_ObjectCountProject += 1;
				_ApplicationPlanningRoles.Root(m_Root);
				_ApplicationPlanningRoles.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationPlanningRoles);
			}
			
			return _ApplicationPlanningRoles;
		}

		/// <summary>
		/// History entry from m_FactoryProject. It keeps the caller's root and stays out of
		/// m_Root.Cache.
		/// </summary>
		internal ApplicationPlanningRoleHistory CreateApplicationPlanningRoleHistory(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningRoleHistory _ApplicationPlanningRoleHistory = m_FactoryProject.CreateApplicationPlanningRoleHistory(Parent);
			
			if (_ApplicationPlanningRoleHistory != null) {
				_ApplicationPlanningRoleHistory.SetRoot(root);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningRoleHistory;
		}

		/// <summary>
		/// Histories container from m_FactoryProject, bound through Init(root, Parent) and counted
		/// on success only.
		/// </summary>
		internal ApplicationPlanningRoleHistories CreateApplicationPlanningRoleHistories(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningRoleHistories _ApplicationPlanningRoleHistories = m_FactoryProject.CreateApplicationPlanningRoleHistories();
			
			if (_ApplicationPlanningRoleHistories != null) {
				_ApplicationPlanningRoleHistories.Init(root, Parent);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningRoleHistories;
		}

		/// <summary>
		/// Keyed item from m_FactoryProject, looked up by ID first and built, identified and cached
		/// only on a miss.
		/// </summary>
		internal ApplicationPlanningRoleAuthorizationObject CreateApplicationPlanningRoleAuthorizationObject(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ApplicationPlanningRoleAuthorizationObject _ApplicationPlanningRoleAuthorizationObject;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationPlanningRoleAuthorizationObject = (ApplicationPlanningRoleAuthorizationObject)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationPlanningRoleAuthorizationObject == null) {
				_ApplicationPlanningRoleAuthorizationObject = m_FactoryProject.CreateApplicationPlanningRoleAuthorizationObject(Parent, ReadOnly);
				
				if (_ApplicationPlanningRoleAuthorizationObject != null) {
					m_ObjectCountProject += 1;
					_ApplicationPlanningRoleAuthorizationObject.Root(m_Root);
					_ApplicationPlanningRoleAuthorizationObject.Identification(ID);
					// Registration under the caller's ID makes this the instance every later call
					// with the same ID returns.
					m_Root.Cache.AddObject(_ApplicationPlanningRoleAuthorizationObject);
				}
			}
			
			return _ApplicationPlanningRoleAuthorizationObject;
		}

		/// <summary>
		/// Collection from m_FactoryProject. Nothing is looked up first, so repeated calls for one
		/// Parent accumulate distinct cached objects.
		/// </summary>
		internal ApplicationPlanningRoleAuthorizationObjects CreateApplicationPlanningRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationPlanningRoleAuthorizationObjects _ApplicationPlanningRoleAuthorizationObjects = m_FactoryProject.CreateApplicationPlanningRoleAuthorizationObjects(Parent, ReadOnly);
			
			if (_ApplicationPlanningRoleAuthorizationObjects != null) {
				m_ObjectCountProject += 1;
				_ApplicationPlanningRoleAuthorizationObjects.Root(m_Root);
				_ApplicationPlanningRoleAuthorizationObjects.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationPlanningRoleAuthorizationObjects);
			}
			
			return _ApplicationPlanningRoleAuthorizationObjects;
		}

		/// <summary>
		/// Uncached history entry from m_FactoryProject, rooted at the caller's root.
		/// </summary>
		internal ApplicationPlanningRoleAuthorizationObjectHistory CreateApplicationPlanningRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningRoleAuthorizationObjectHistory _ApplicationPlanningRoleAuthorizationObjectHistory = m_FactoryProject.CreateApplicationPlanningRoleAuthorizationObjectHistory(Parent);
			
			if (_ApplicationPlanningRoleAuthorizationObjectHistory != null) {
				_ApplicationPlanningRoleAuthorizationObjectHistory.SetRoot(root);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningRoleAuthorizationObjectHistory;
		}

		/// <summary>
		/// Histories container from m_FactoryProject. Root and Parent arrive only through Init,
		/// after the null check.
		/// </summary>
		internal ApplicationPlanningRoleAuthorizationObjectHistories CreateApplicationPlanningRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningRoleAuthorizationObjectHistories _ApplicationPlanningRoleAuthorizationObjectHistories = m_FactoryProject.CreateApplicationPlanningRoleAuthorizationObjectHistories();
			
			if (_ApplicationPlanningRoleAuthorizationObjectHistories != null) {
				_ApplicationPlanningRoleAuthorizationObjectHistories.Init(root, Parent);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningRoleAuthorizationObjectHistories;
		}

		/// <summary>
		/// Keyed item from m_FactoryProject. A hit skips the whole creation block, so ReadOnly is
		/// not reapplied to an existing object.
		/// </summary>
		internal ApplicationPlanningRolePermission CreateApplicationPlanningRolePermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ApplicationPlanningRolePermission _ApplicationPlanningRolePermission;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationPlanningRolePermission = (ApplicationPlanningRolePermission)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationPlanningRolePermission == null) {
				// Construction happens only after the lookup has returned null for this ID.
				_ApplicationPlanningRolePermission = m_FactoryProject.CreateApplicationPlanningRolePermission(Parent, ReadOnly);
				
				if (_ApplicationPlanningRolePermission != null) {
					m_ObjectCountProject += 1;
					_ApplicationPlanningRolePermission.Root(m_Root);
					_ApplicationPlanningRolePermission.Identification(ID);
					m_Root.Cache.AddObject(_ApplicationPlanningRolePermission);
				}
			}
			
			return _ApplicationPlanningRolePermission;
		}

		/// <summary>
		/// Collection from m_FactoryProject, cached under a new Guid and counted once per
		/// successful call.
		/// </summary>
		internal ApplicationPlanningRolePermissions CreateApplicationPlanningRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationPlanningRolePermissions _ApplicationPlanningRolePermissions = m_FactoryProject.CreateApplicationPlanningRolePermissions(Parent, ReadOnly);
			
			if (_ApplicationPlanningRolePermissions != null) {
				m_ObjectCountProject += 1;
				_ApplicationPlanningRolePermissions.Root(m_Root);
				_ApplicationPlanningRolePermissions.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationPlanningRolePermissions);
			}
			
			return _ApplicationPlanningRolePermissions;
		}

		/// <summary>
		/// History entry from m_FactoryProject. The root argument is attached and the object is not
		/// added to the cache.
		/// </summary>
		internal ApplicationPlanningRolePermissionHistory CreateApplicationPlanningRolePermissionHistory(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningRolePermissionHistory _ApplicationPlanningRolePermissionHistory = m_FactoryProject.CreateApplicationPlanningRolePermissionHistory(Parent);
			
			if (_ApplicationPlanningRolePermissionHistory != null) {
				_ApplicationPlanningRolePermissionHistory.SetRoot(root);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningRolePermissionHistory;
		}

		/// <summary>
		/// Histories container from m_FactoryProject, initialised with root and Parent and counted
		/// when built.
		/// </summary>
		internal ApplicationPlanningRolePermissionHistories CreateApplicationPlanningRolePermissionHistories(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningRolePermissionHistories _ApplicationPlanningRolePermissionHistories = m_FactoryProject.CreateApplicationPlanningRolePermissionHistories();
			
			if (_ApplicationPlanningRolePermissionHistories != null) {
				_ApplicationPlanningRolePermissionHistories.Init(root, Parent);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningRolePermissionHistories;
		}

		/// <summary>
		/// Keyed item from m_FactoryProject, returned from cache when ID is known and otherwise
		/// built and registered under ID.
		/// </summary>
		internal ApplicationPlanningRoleSetting CreateApplicationPlanningRoleSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ApplicationPlanningRoleSetting _ApplicationPlanningRoleSetting;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationPlanningRoleSetting = (ApplicationPlanningRoleSetting)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationPlanningRoleSetting == null) {
				_ApplicationPlanningRoleSetting = m_FactoryProject.CreateApplicationPlanningRoleSetting(Parent, ReadOnly);
				
				if (_ApplicationPlanningRoleSetting != null) {
					m_ObjectCountProject += 1;
					_ApplicationPlanningRoleSetting.Root(m_Root);
					_ApplicationPlanningRoleSetting.Identification(ID);
					// After this the cache holds the object under ID, so a repeat call returns it
					// without building or counting.
					m_Root.Cache.AddObject(_ApplicationPlanningRoleSetting);
				}
			}
			
			return _ApplicationPlanningRoleSetting;
		}

		/// <summary>
		/// Collection from m_FactoryProject: new object, fresh Guid, cache entry and one
		/// m_ObjectCountProject increment per call.
		/// </summary>
		internal ApplicationPlanningRoleSettings CreateApplicationPlanningRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationPlanningRoleSettings _ApplicationPlanningRoleSettings = m_FactoryProject.CreateApplicationPlanningRoleSettings(Parent, ReadOnly);
			
			if (_ApplicationPlanningRoleSettings != null) {
				m_ObjectCountProject += 1;
				_ApplicationPlanningRoleSettings.Root(m_Root);
				_ApplicationPlanningRoleSettings.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationPlanningRoleSettings);
			}
			
			return _ApplicationPlanningRoleSettings;
		}

		/// <summary>
		/// Uncached history entry from m_FactoryProject, rooted at the caller's root via SetRoot.
		/// </summary>
		internal ApplicationPlanningRoleSettingHistory CreateApplicationPlanningRoleSettingHistory(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningRoleSettingHistory _ApplicationPlanningRoleSettingHistory = m_FactoryProject.CreateApplicationPlanningRoleSettingHistory(Parent);
			
			if (_ApplicationPlanningRoleSettingHistory != null) {
				_ApplicationPlanningRoleSettingHistory.SetRoot(root);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningRoleSettingHistory;
		}

		/// <summary>
		/// Histories container from m_FactoryProject, bound through Init(root, Parent) and not
		/// cached.
		/// </summary>
		internal ApplicationPlanningRoleSettingHistories CreateApplicationPlanningRoleSettingHistories(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningRoleSettingHistories _ApplicationPlanningRoleSettingHistories = m_FactoryProject.CreateApplicationPlanningRoleSettingHistories();
			
			if (_ApplicationPlanningRoleSettingHistories != null) {
				_ApplicationPlanningRoleSettingHistories.Init(root, Parent);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningRoleSettingHistories;
		}

		/// <summary>
		/// Keyed item from m_FactoryProject. A miss followed by a null from the sub-factory returns
		/// null, and the next call with the same ID tries to build again.
		/// </summary>
		internal ApplicationPlanningUserPermission CreateApplicationPlanningUserPermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ApplicationPlanningUserPermission _ApplicationPlanningUserPermission;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationPlanningUserPermission = (ApplicationPlanningUserPermission)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationPlanningUserPermission == null) {
				_ApplicationPlanningUserPermission = m_FactoryProject.CreateApplicationPlanningUserPermission(Parent, ReadOnly);
				
				if (_ApplicationPlanningUserPermission != null) {
					m_ObjectCountProject += 1;
					_ApplicationPlanningUserPermission.Root(m_Root);
					_ApplicationPlanningUserPermission.Identification(ID);
					// This is the only point where the object becomes reachable through
					// m_Root.Cache by its ID.
					m_Root.Cache.AddObject(_ApplicationPlanningUserPermission);
				}
			}
			
			return _ApplicationPlanningUserPermission;
		}

		/// <summary>
		/// Collection from m_FactoryProject, always freshly built, identified with Guid.NewGuid and
		/// cached.
		/// </summary>
		internal ApplicationPlanningUserPermissions CreateApplicationPlanningUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationPlanningUserPermissions _ApplicationPlanningUserPermissions = m_FactoryProject.CreateApplicationPlanningUserPermissions(Parent, ReadOnly);
			
			if (_ApplicationPlanningUserPermissions != null) {
				m_ObjectCountProject += 1;
				_ApplicationPlanningUserPermissions.Root(m_Root);
				_ApplicationPlanningUserPermissions.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationPlanningUserPermissions);
			}
			
			return _ApplicationPlanningUserPermissions;
		}

		/// <summary>
		/// History entry from m_FactoryProject, rooted at the caller's root and counted; it gets no
		/// ID and no cache entry.
		/// </summary>
		internal ApplicationPlanningUserPermissionHistory CreateApplicationPlanningUserPermissionHistory(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningUserPermissionHistory _ApplicationPlanningUserPermissionHistory = m_FactoryProject.CreateApplicationPlanningUserPermissionHistory(Parent);
			
			if (_ApplicationPlanningUserPermissionHistory != null) {
				_ApplicationPlanningUserPermissionHistory.SetRoot(root);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningUserPermissionHistory;
		}

		/// <summary>
		/// Histories container from m_FactoryProject. It is built without arguments and receives
		/// root and Parent in Init.
		/// </summary>
		internal ApplicationPlanningUserPermissionHistories CreateApplicationPlanningUserPermissionHistories(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningUserPermissionHistories _ApplicationPlanningUserPermissionHistories = m_FactoryProject.CreateApplicationPlanningUserPermissionHistories();
			
			if (_ApplicationPlanningUserPermissionHistories != null) {
				_ApplicationPlanningUserPermissionHistories.Init(root, Parent);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningUserPermissionHistories;
		}

		/// <summary>
		/// Keyed item from m_FactoryProject, using the same lookup-then-build path, counted in
		/// m_ObjectCountProject on a miss.
		/// </summary>
		internal ApplicationPlanningUserSetting CreateApplicationPlanningUserSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ApplicationPlanningUserSetting _ApplicationPlanningUserSetting;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationPlanningUserSetting = (ApplicationPlanningUserSetting)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationPlanningUserSetting == null) {
				_ApplicationPlanningUserSetting = m_FactoryProject.CreateApplicationPlanningUserSetting(Parent, ReadOnly);
				
				if (_ApplicationPlanningUserSetting != null) {
					m_ObjectCountProject += 1;
					_ApplicationPlanningUserSetting.Root(m_Root);
					_ApplicationPlanningUserSetting.Identification(ID);
					// Root and ID are already set here, so the cached object is complete when
					// other callers fetch it.
					m_Root.Cache.AddObject(_ApplicationPlanningUserSetting);
				}
			}
			
			return _ApplicationPlanningUserSetting;
		}

		/// <summary>
		/// Collection from m_FactoryProject, one new cached object and one counter increment per
		/// successful call.
		/// </summary>
		internal ApplicationPlanningUserSettings CreateApplicationPlanningUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationPlanningUserSettings _ApplicationPlanningUserSettings = m_FactoryProject.CreateApplicationPlanningUserSettings(Parent, ReadOnly);
			
			if (_ApplicationPlanningUserSettings != null) {
				m_ObjectCountProject += 1;
				_ApplicationPlanningUserSettings.Root(m_Root);
				_ApplicationPlanningUserSettings.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationPlanningUserSettings);
			}
			
			return _ApplicationPlanningUserSettings;
		}

		/// <summary>
		/// Uncached history entry from m_FactoryProject, rooted at the caller's root.
		/// </summary>
		internal ApplicationPlanningUserSettingHistory CreateApplicationPlanningUserSettingHistory(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningUserSettingHistory _ApplicationPlanningUserSettingHistory = m_FactoryProject.CreateApplicationPlanningUserSettingHistory(Parent);
			
			if (_ApplicationPlanningUserSettingHistory != null) {
				_ApplicationPlanningUserSettingHistory.SetRoot(root);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningUserSettingHistory;
		}

		/// <summary>
		/// Histories container from m_FactoryProject, initialised with root and Parent. Only the
		/// counter records it.
		/// </summary>
		internal ApplicationPlanningUserSettingHistories CreateApplicationPlanningUserSettingHistories(Root root, DataObjectBase Parent)
		{
			ApplicationPlanningUserSettingHistories _ApplicationPlanningUserSettingHistories = m_FactoryProject.CreateApplicationPlanningUserSettingHistories();
			
			if (_ApplicationPlanningUserSettingHistories != null) {
				_ApplicationPlanningUserSettingHistories.Init(root, Parent);
				m_ObjectCountProject += 1;
			}
			
			return _ApplicationPlanningUserSettingHistories;
		}

		/// <summary>
		/// Keyed item routed back to m_FactoryApplicationData, so a miss increments
		/// m_ObjectCountApplicationData rather than the project or planning counters.
		/// </summary>
		internal ApplicationReport CreateApplicationReport(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ApplicationReport _ApplicationReport;
			
			 //オブジェクトキャッシュより、取得試行する。

			_ApplicationReport = (ApplicationReport)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_ApplicationReport == null) {
				_ApplicationReport = m_FactoryApplicationData.CreateApplicationReport(Parent, ReadOnly);
				
				if (_ApplicationReport != null) {
					m_ObjectCountApplicationData += 1;
					_ApplicationReport.Root(m_Root);
					_ApplicationReport.Identification(ID);
					// Caching under ID makes repeat calls for this ID return this instance.
					m_Root.Cache.AddObject(_ApplicationReport);
				}
			}
			
			return _ApplicationReport;
		}

		/// <summary>
		/// Collection from m_FactoryApplicationData, always built anew, given a fresh Guid and
		/// cached.
		/// </summary>
		internal ApplicationReports CreateApplicationReports(DataObjectBase Parent, bool ReadOnly)
		{
			ApplicationReports _ApplicationReports = m_FactoryApplicationData.CreateApplicationReports(Parent, ReadOnly);
			
			if (_ApplicationReports != null) {
				m_ObjectCountApplicationData += 1;
				_ApplicationReports.Root(m_Root);
				_ApplicationReports.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_ApplicationReports);
			}
			
			return _ApplicationReports;
		}

		/// <summary>
		/// History entry from m_FactoryApplicationData, rooted at the caller's root and kept out of
		/// the cache.
		/// </summary>
		internal ApplicationReportHistory CreateApplicationReportHistory(Root root, DataObjectBase Parent)
		{
			ApplicationReportHistory _ApplicationReportHistory = m_FactoryApplicationData.CreateApplicationReportHistory(Parent);
			
			if (_ApplicationReportHistory != null) {
				_ApplicationReportHistory.SetRoot(root);
				m_ObjectCountApplicationData += 1;
			}
			
			return _ApplicationReportHistory;
		}

		/// <summary>
		/// Histories container from m_FactoryApplicationData, bound via Init(root, Parent) and
		/// counted on success.
		/// </summary>
		internal ApplicationReportHistories CreateApplicationReportHistories(Root root, DataObjectBase Parent)
		{
			ApplicationReportHistories _ApplicationReportHistories = m_FactoryApplicationData.CreateApplicationReportHistories();
			
			if (_ApplicationReportHistories != null) {
				_ApplicationReportHistories.Init(root, Parent);
				m_ObjectCountApplicationData += 1;
			}
			
			return _ApplicationReportHistories;
		}

		/// <summary>
		/// Keyed item from m_FactorySecurity. A cache hit returns the stored object, while a miss
		/// builds it and increments m_ObjectCountSecurity.
		/// </summary>
		internal AuthorizationObject CreateAuthorizationObject(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			AuthorizationObject _AuthorizationObject;
			
			 //オブジェクトキャッシュより、取得試行する。

			_AuthorizationObject = (AuthorizationObject)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_AuthorizationObject == null) {
				_AuthorizationObject = m_FactorySecurity.CreateAuthorizationObject(Parent, ReadOnly);
				
				if (_AuthorizationObject != null) {
					m_ObjectCountSecurity += 1;
					_AuthorizationObject.Root(m_Root);
					_AuthorizationObject.Identification(ID);
					// Registered under the caller's ID, so a repeated request shares this
					// instance.
					m_Root.Cache.AddObject(_AuthorizationObject);
				}
			}
			
			return _AuthorizationObject;
		}

		/// <summary>
		/// Collection from m_FactorySecurity: a new object per call, a fresh Guid, a cache entry,
		/// and one m_ObjectCountSecurity increment.
		/// </summary>
		internal AuthorizationObjects CreateAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			AuthorizationObjects _AuthorizationObjects = m_FactorySecurity.CreateAuthorizationObjects(Parent, ReadOnly);
			
			if (_AuthorizationObjects != null) {
				m_ObjectCountSecurity += 1;
				_AuthorizationObjects.Root(m_Root);
				_AuthorizationObjects.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_AuthorizationObjects);
			}
			
			return _AuthorizationObjects;
		}

		/// <summary>
		/// Uncached history entry from m_FactorySecurity, rooted at the caller's root.
		/// </summary>
		internal AuthorizationObjectHistory CreateAuthorizationObjectHistory(Root root, DataObjectBase Parent)
		{
			AuthorizationObjectHistory _AuthorizationObjectHistory = m_FactorySecurity.CreateAuthorizationObjectHistory(Parent);
			
			if (_AuthorizationObjectHistory != null) {
				_AuthorizationObjectHistory.SetRoot(root);
				m_ObjectCountSecurity += 1;
			}
			
			return _AuthorizationObjectHistory;
		}

		/// <summary>
		/// Histories container from m_FactorySecurity, built without arguments and bound through
		/// Init(root, Parent).
		/// </summary>
		internal AuthorizationObjectHistories CreateAuthorizationObjectHistories(Root root, DataObjectBase Parent)
		{
			AuthorizationObjectHistories _AuthorizationObjectHistories = m_FactorySecurity.CreateAuthorizationObjectHistories();
			
			if (_AuthorizationObjectHistories != null) {
				_AuthorizationObjectHistories.Init(root, Parent);
				m_ObjectCountSecurity += 1;
			}
			
			return _AuthorizationObjectHistories;
		}

		/// <summary>
		/// Keyed item from m_FactorySecurity, using the lookup-then-build path and counted in
		/// m_ObjectCountSecurity only on a miss.
		/// </summary>
		internal AuthorizationObjectRepositoryRole CreateAuthorizationObjectRepositoryRole(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			AuthorizationObjectRepositoryRole _AuthorizationObjectRepositoryRole;
			
			 //オブジェクトキャッシュより、取得試行する。

			_AuthorizationObjectRepositoryRole = (AuthorizationObjectRepositoryRole)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_AuthorizationObjectRepositoryRole == null) {
				_AuthorizationObjectRepositoryRole = m_FactorySecurity.CreateAuthorizationObjectRepositoryRole(Parent, ReadOnly);
				
				if (_AuthorizationObjectRepositoryRole != null) {
					m_ObjectCountSecurity += 1;
					_AuthorizationObjectRepositoryRole.Root(m_Root);
					_AuthorizationObjectRepositoryRole.Identification(ID);
					// From here on, lookups with this ID return this object instead of building a
					// new one.
					m_Root.Cache.AddObject(_AuthorizationObjectRepositoryRole);
				}
			}
			
			return _AuthorizationObjectRepositoryRole;
		}

		/// <summary>
		/// Collection from m_FactorySecurity, always new, cached under Guid.NewGuid, and counted.
		/// </summary>
		internal AuthorizationObjectRepositoryRoles CreateAuthorizationObjectRepositoryRoles(DataObjectBase Parent, bool ReadOnly)
		{
			AuthorizationObjectRepositoryRoles _AuthorizationObjectRepositoryRoles = m_FactorySecurity.CreateAuthorizationObjectRepositoryRoles(Parent, ReadOnly);
			
			if (_AuthorizationObjectRepositoryRoles != null) {
				m_ObjectCountSecurity += 1;
				_AuthorizationObjectRepositoryRoles.Root(m_Root);
				_AuthorizationObjectRepositoryRoles.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_AuthorizationObjectRepositoryRoles);
			}
			
			return _AuthorizationObjectRepositoryRoles;
		}

		/// <summary>
		/// History entry from m_FactorySecurity, rooted at the caller's root. It is never cached,
		/// so each call returns a distinct object.
		/// </summary>
		internal AuthorizationObjectRepositoryRoleHistory CreateAuthorizationObjectRepositoryRoleHistory(Root root, DataObjectBase Parent)
		{
			AuthorizationObjectRepositoryRoleHistory _AuthorizationObjectRepositoryRoleHistory = m_FactorySecurity.CreateAuthorizationObjectRepositoryRoleHistory(Parent);
			
			if (_AuthorizationObjectRepositoryRoleHistory != null) {
				_AuthorizationObjectRepositoryRoleHistory.SetRoot(root);
				m_ObjectCountSecurity += 1;
			}
			
			return _AuthorizationObjectRepositoryRoleHistory;
		}

		/// <summary>
		/// Histories container from m_FactorySecurity, initialised with root and Parent and counted
		/// on success.
		/// </summary>
		internal AuthorizationObjectRepositoryRoleHistories CreateAuthorizationObjectRepositoryRoleHistories(Root root, DataObjectBase Parent)
		{
			AuthorizationObjectRepositoryRoleHistories _AuthorizationObjectRepositoryRoleHistories = m_FactorySecurity.CreateAuthorizationObjectRepositoryRoleHistories();
			
			if (_AuthorizationObjectRepositoryRoleHistories != null) {
				_AuthorizationObjectRepositoryRoleHistories.Init(root, Parent);
				m_ObjectCountSecurity += 1;
			}
			
			return _AuthorizationObjectRepositoryRoleHistories;
		}

		/// <summary>
		/// Keyed item from m_FactorySecurity. Unlike most kinds in this set, no history or
		/// histories builder for it appears alongside.
		/// </summary>
		internal AuthorizationObjectType CreateAuthorizationObjectType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			AuthorizationObjectType _AuthorizationObjectType;
			
			 //オブジェクトキャッシュより、取得試行する。

			_AuthorizationObjectType = (AuthorizationObjectType)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_AuthorizationObjectType == null) {
				_AuthorizationObjectType = m_FactorySecurity.CreateAuthorizationObjectType(Parent, ReadOnly);
				
				if (_AuthorizationObjectType != null) {
					m_ObjectCountSecurity += 1;
					// Root is attached before identification and caching, the same order as every
					// other cached object here.
					_AuthorizationObjectType.Root(m_Root);
					_AuthorizationObjectType.Identification(ID);
					m_Root.Cache.AddObject(_AuthorizationObjectType);
				}
			}
			
			return _AuthorizationObjectType;
		}

		/// <summary>
		/// Collection from m_FactorySecurity, freshly built every call and cached under a new Guid.
		/// </summary>
		internal AuthorizationObjectTypes CreateAuthorizationObjectTypes(DataObjectBase Parent, bool ReadOnly)
		{
			AuthorizationObjectTypes _AuthorizationObjectTypes = m_FactorySecurity.CreateAuthorizationObjectTypes(Parent, ReadOnly);
			
			if (_AuthorizationObjectTypes != null) {
				m_ObjectCountSecurity += 1;
				_AuthorizationObjectTypes.Root(m_Root);
				_AuthorizationObjectTypes.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_AuthorizationObjectTypes);
			}
			
			return _AuthorizationObjectTypes;
		}

		/// <summary>
		/// Keyed item built by m_FactoryProject and counted in m_ObjectCountProject, although the
		/// other authorization builders above use m_FactorySecurity.
		/// </summary>
		internal AuthorizationSettingValue CreateAuthorizationSettingValue(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			AuthorizationSettingValue _AuthorizationSettingValue;
			
			 //オブジェクトキャッシュより、取得試行する。

			_AuthorizationSettingValue = (AuthorizationSettingValue)m_Root.Cache.GetObject(ID);
			
			 //取得出来なかったら、新規作成

			if (_AuthorizationSettingValue == null) {
				// On a miss the project sub-factory builds the object with the caller's Parent and
				// ReadOnly.
				_AuthorizationSettingValue = m_FactoryProject.CreateAuthorizationSettingValue(Parent, ReadOnly);
				
				if (_AuthorizationSettingValue != null) {
					m_ObjectCountProject += 1;
					_AuthorizationSettingValue.Root(m_Root);
					_AuthorizationSettingValue.Identification(ID);
					m_Root.Cache.AddObject(_AuthorizationSettingValue);
				}
			}
			
			return _AuthorizationSettingValue;
		}

		/// <summary>
		/// Collection from m_FactoryProject, always new, identified with Guid.NewGuid, cached, and
		/// counted in m_ObjectCountProject.
		/// </summary>
		internal AuthorizationSettingValues CreateAuthorizationSettingValues(DataObjectBase Parent, bool ReadOnly)
		{
			AuthorizationSettingValues _AuthorizationSettingValues = m_FactoryProject.CreateAuthorizationSettingValues(Parent, ReadOnly);
			
			if (_AuthorizationSettingValues != null) {
				m_ObjectCountProject += 1;
				_AuthorizationSettingValues.Root(m_Root);
				// The generated Guid is the only key under which this collection is cached.
				_AuthorizationSettingValues.Identification(Guid.NewGuid());
				m_Root.Cache.AddObject(_AuthorizationSettingValues);
			}
			
			return _AuthorizationSettingValues;
		}
		#endregion
	}
}
