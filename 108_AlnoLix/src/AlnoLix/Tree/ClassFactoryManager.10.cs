/*
 * Builds reporting and reporting-book tree objects through three factories and keeps one counter
 * per factory of how many objects each has produced. Single items keyed by a Guid are first looked
 * up in the root's cache, and are created and registered only when missing. Collections always get
 * a fresh Guid and are registered in the cache too. History entries and history collections skip
 * the cache: they take the root passed by the caller and attach it through SetRoot or Init. When a
 * factory returns null, counters and cache stay untouched and the null is returned.
 */
using Torvodex.UtilityClasses.Runtime;
using System;

namespace AlnoLix.Tree
{
	public sealed partial class ClassFactoryManager
	{
		/// <summary>
		/// Creates a history collection. The factory call takes no arguments, and root and parent
		/// are supplied afterwards through Init. The collection gets no ID and no cache entry, so
		/// nothing here looks it up again.
		/// </summary>
		internal ReportingBookFolderRoleSettingHistories CreateReportingBookFolderRoleSettingHistories(Root root, DataObjectBase Parent)
		{
			// Parent is not passed to the factory here, unlike the single history entries; it
			// reaches the collection only through Init.
			ReportingBookFolderRoleSettingHistories item = m_FactoryReporting.CreateReportingBookFolderRoleSettingHistories();
			if (item != null)
			{
				// Init receives the root argument, not m_Root, so the caller decides which root
				// the collection hangs under.
				item.Init(root, Parent);
				// Counted against m_FactoryReporting, which produced it. A null result skips both
				// Init and the count.
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create. A cached object under ID is returned as is, with Parent and ReadOnly
		/// ignored and m_ObjectCount unchanged. If the first call's object is found by the cache,
		/// two calls with the same ID yield one instance and raise the count by one in total.
		/// </summary>
		internal ReportingBookFolderType CreateReportingBookFolderType(Guid ID, DataCollectionBase<ReportingBookFolderType> Parent, bool ReadOnly)
		{
			// The as cast turns a cached entry of a different type under the same ID into null, so
			// it is handled like a miss.
			var item = this.m_Root.Cache.GetObject(ID) as ReportingBookFolderType;
			// Only a miss reaches the factory. This is the sole point where Parent and ReadOnly
			// are used.
			if (item == null)
			{
				// This type comes from m_Factory rather than a reporting factory, so it is tallied
				// in m_ObjectCount.
				item = this.m_Factory.CreateReportingBookFolderType(Parent , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCount++;
					// Root and identity are set before AddObject because the cache is handed only
					// the item. The ID must already be on it for a later GetObject(ID) to find it.
					item.Root(this.m_Root);
					item.Identification(ID);
					// Registration comes last, after the item is fully set up, so a lookup never
					// returns a half-initialised object.
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Collections are never looked up. Each call creates a new one, counts it in m_ObjectCount
		/// and registers it in the cache.
		/// </summary>
		internal ReportingBookFolderTypes CreateReportingBookFolderTypes(DataObjectBase Parent, bool ReadOnly)
		{
			// Like the folder type, this collection is built by m_Factory, which keeps the pair on
			// the same counter.
			ReportingBookFolderTypes item = this.m_Factory.CreateReportingBookFolderTypes( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCount++;
				item.Root(this.m_Root);
				// Guid.NewGuid() gives each collection its own identity, so the caller has no way
				// to ask for a specific one later by ID.
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create in the same shape as the folder type, but built by m_FactoryReporting
		/// and counted in m_ObjectCountReporting.
		/// </summary>
		internal ReportingBookFolderUserPermission CreateReportingBookFolderUserPermission(Guid ID, DataCollectionBase<ReportingBookFolderUserPermission> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingBookFolderUserPermission;
			if (item == null)
			{
				// Parent and ReadOnly reach the factory only on a cache miss. A hit keeps whatever
				// parent and read-only state the cached object already has.
				item = this.m_FactoryReporting.CreateReportingBookFolderUserPermission(Parent , ReadOnly);
				if (item != null)
				{
					// The counter tracks objects created, not calls. Cache hits and null results
					// leave it as it was.
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Always creates a new collection from m_FactoryReporting, with a fresh Guid, and
		/// registers it in the cache.
		/// </summary>
		internal ReportingBookFolderUserPermissions CreateReportingBookFolderUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingBookFolderUserPermissions item = this.m_FactoryReporting.CreateReportingBookFolderUserPermissions( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// A single history entry is built from Parent alone. It takes the caller's root through
		/// SetRoot and gets neither an ID nor a cache entry, so every call goes to the factory.
		/// </summary>
		internal ReportingBookFolderUserPermissionHistory CreateReportingBookFolderUserPermissionHistory(Root root, DataObjectBase Parent)
		{
			// ReadOnly is not part of this signature; the factory receives only the parent.
			ReportingBookFolderUserPermissionHistory item = this.m_FactoryReporting.CreateReportingBookFolderUserPermissionHistory(Parent);
			if (item != null)
			{
				// SetRoot is used here, whereas the cached objects get Root(m_Root). This entry
				// follows the root argument instead of the manager's own.
				item.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// History collection for user permissions. It is created empty from the factory, then
		/// attached with Init(root, Parent), and counted once.
		/// </summary>
		internal ReportingBookFolderUserPermissionHistories CreateReportingBookFolderUserPermissionHistories(Root root, DataObjectBase Parent)
		{
			// A null result here skips Init, so callers must handle null themselves.
			ReportingBookFolderUserPermissionHistories item = this.m_FactoryReporting.CreateReportingBookFolderUserPermissionHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a folder user setting. A hit returns the cached instance untouched;
		/// a miss builds, identifies and caches a new one via m_FactoryReporting.
		/// </summary>
		internal ReportingBookFolderUserSetting CreateReportingBookFolderUserSetting(Guid ID, DataCollectionBase<ReportingBookFolderUserSetting> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingBookFolderUserSetting;
			if (item == null)
			{
				item = this.m_FactoryReporting.CreateReportingBookFolderUserSetting(Parent , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// New settings collection per call, with a random Guid, counted in m_ObjectCountReporting
		/// and added to the cache.
		/// </summary>
		internal ReportingBookFolderUserSettings CreateReportingBookFolderUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingBookFolderUserSettings item = this.m_FactoryReporting.CreateReportingBookFolderUserSettings( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// History entry: factory gets Parent, then the caller's root is set. There is no identity
		/// or caching, so repeated calls produce separate factory requests.
		/// </summary>
		internal ReportingBookFolderUserSettingHistory CreateReportingBookFolderUserSettingHistory(Root root, DataObjectBase Parent)
		{
			ReportingBookFolderUserSettingHistory item = this.m_FactoryReporting.CreateReportingBookFolderUserSettingHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// History collection: root and parent are supplied through Init after an argument-less
		/// factory call.
		/// </summary>
		internal ReportingBookFolderUserSettingHistories CreateReportingBookFolderUserSettingHistories(Root root, DataObjectBase Parent)
		{
			ReportingBookFolderUserSettingHistories item = this.m_FactoryReporting.CreateReportingBookFolderUserSettingHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a report, with one extra input: idIDReportingBookReportType is
		/// forwarded to the factory on a miss. On a hit that value is ignored along with Parent and
		/// ReadOnly.
		/// </summary>
		internal ReportingBookReport CreateReportingBookReport(Guid ID, Guid idIDReportingBookReportType, DataCollectionBase<ReportingBookReport> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingBookReport;
			if (item == null)
			{
				// Argument order for this factory call is Parent, type ID, ReadOnly. It differs
				// from the signature of this method, where ID comes first.
				item = this.m_FactoryReportingBook.CreateReportingBookReport( Parent , idIDReportingBookReportType , ReadOnly );
				if (item != null)
				{
					// Objects from m_FactoryReportingBook are tallied separately in
					// m_ObjectCountReportingBook, apart from the other two counters.
					this.m_ObjectCountReportingBook++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// New report collection per call from m_FactoryReportingBook, given a fresh Guid and
		/// registered in the cache.
		/// </summary>
		internal ReportingBookReports CreateReportingBookReports(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingBookReports item = this.m_FactoryReportingBook.CreateReportingBookReports( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReportingBook++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Report history entry from m_FactoryReportingBook. It is rooted at the caller's root, not
		/// cached, and counted on the reporting-book counter.
		/// </summary>
		internal ReportingBookReportHistory CreateReportingBookReportHistory(Root root, DataObjectBase Parent)
		{
			ReportingBookReportHistory item = this.m_FactoryReportingBook.CreateReportingBookReportHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReportingBook++;
			}
			return item;
		}
		/// <summary>
		/// Report history collection from m_FactoryReportingBook, initialised with root and parent
		/// after creation.
		/// </summary>
		internal ReportingBookReportHistories CreateReportingBookReportHistories(Root root, DataObjectBase Parent)
		{
			ReportingBookReportHistories item = this.m_FactoryReportingBook.CreateReportingBookReportHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReportingBook++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a report action through m_FactoryReportingBook. The counter moves
		/// only when a new object is actually built.
		/// </summary>
		internal ReportingBookReportAction CreateReportingBookReportAction(Guid ID, DataCollectionBase<ReportingBookReportAction> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingBookReportAction;
			if (item == null)
			{
				item = this.m_FactoryReportingBook.CreateReportingBookReportAction( Parent , ReadOnly );
				if (item != null)
				{
					this.m_ObjectCountReportingBook++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Report actions collection: always new, random Guid, cached and counted on the
		/// reporting-book counter.
		/// </summary>
		internal ReportingBookReportActions CreateReportingBookReportActions(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingBookReportActions item = this.m_FactoryReportingBook.CreateReportingBookReportActions( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReportingBook++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Report action history entry: factory receives Parent, then the caller's root is applied
		/// through SetRoot. Nothing is cached.
		/// </summary>
		internal ReportingBookReportActionHistory CreateReportingBookReportActionHistory(Root root, DataObjectBase Parent)
		{
			ReportingBookReportActionHistory item = this.m_FactoryReportingBook.CreateReportingBookReportActionHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReportingBook++;
			}
			return item;
		}
		/// <summary>
		/// Report action history collection: created without arguments, then Init binds root and
		/// parent.
		/// </summary>
		internal ReportingBookReportActionHistories CreateReportingBookReportActionHistories(Root root, DataObjectBase Parent)
		{
			ReportingBookReportActionHistories item = this.m_FactoryReportingBook.CreateReportingBookReportActionHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReportingBook++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a report type via m_FactoryReportingBook. The cast means only a
		/// cached ReportingBookReportType under ID counts as a hit.
		/// </summary>
		internal ReportingBookReportType CreateReportingBookReportType(Guid ID, DataCollectionBase<ReportingBookReportType> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingBookReportType;
			if (item == null)
			{
				item = this.m_FactoryReportingBook.CreateReportingBookReportType( Parent , ReadOnly );
				if (item != null)
				{
					this.m_ObjectCountReportingBook++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Report types collection: fresh Guid on every call, so two calls produce two distinct
		/// cache entries.
		/// </summary>
		internal ReportingBookReportTypes CreateReportingBookReportTypes(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingBookReportTypes item = this.m_FactoryReportingBook.CreateReportingBookReportTypes( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReportingBook++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a book role permission. It is built by m_FactoryReporting, not
		/// m_FactoryReportingBook, so it counts toward m_ObjectCountReporting.
		/// </summary>
		internal ReportingBookRolePermission CreateReportingBookRolePermission(Guid ID, DataCollectionBase<ReportingBookRolePermission> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingBookRolePermission;
			if (item == null)
			{
				// On a miss the factory result may still be null, in which case the method returns
				// null with no cache change.
				item = this.m_FactoryReporting.CreateReportingBookRolePermission(Parent , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Role permissions collection from m_FactoryReporting, with a fresh Guid, cached.
		/// </summary>
		internal ReportingBookRolePermissions CreateReportingBookRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingBookRolePermissions item = this.m_FactoryReporting.CreateReportingBookRolePermissions( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Role permission history entry: parent to the factory, root from the caller, counted
		/// after SetRoot.
		/// </summary>
		internal ReportingBookRolePermissionHistory CreateReportingBookRolePermissionHistory(Root root, DataObjectBase Parent)
		{
			ReportingBookRolePermissionHistory item = this.m_FactoryReporting.CreateReportingBookRolePermissionHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Role permission history collection: Init supplies both root and parent.
		/// </summary>
		internal ReportingBookRolePermissionHistories CreateReportingBookRolePermissionHistories(Root root, DataObjectBase Parent)
		{
			ReportingBookRolePermissionHistories item = this.m_FactoryReporting.CreateReportingBookRolePermissionHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a book role setting through m_FactoryReporting.
		/// </summary>
		internal ReportingBookRoleSetting CreateReportingBookRoleSetting(Guid ID, DataCollectionBase<ReportingBookRoleSetting> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingBookRoleSetting;
			if (item == null)
			{
				item = this.m_FactoryReporting.CreateReportingBookRoleSetting(Parent , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Role settings collection: new instance, random identity, cached, counted on the
		/// reporting counter.
		/// </summary>
		internal ReportingBookRoleSettings CreateReportingBookRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingBookRoleSettings item = this.m_FactoryReporting.CreateReportingBookRoleSettings( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Role setting history entry, not cached and not identified.
		/// </summary>
		internal ReportingBookRoleSettingHistory CreateReportingBookRoleSettingHistory(Root root, DataObjectBase Parent)
		{
			ReportingBookRoleSettingHistory item = this.m_FactoryReporting.CreateReportingBookRoleSettingHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Role setting history collection, created empty and then initialised.
		/// </summary>
		internal ReportingBookRoleSettingHistories CreateReportingBookRoleSettingHistories(Root root, DataObjectBase Parent)
		{
			ReportingBookRoleSettingHistories item = this.m_FactoryReporting.CreateReportingBookRoleSettingHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a book type. Like reports and report actions, it uses
		/// m_FactoryReportingBook and its counter.
		/// </summary>
		internal ReportingBookType CreateReportingBookType(Guid ID, DataCollectionBase<ReportingBookType> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingBookType;
			if (item == null)
			{
				item = this.m_FactoryReportingBook.CreateReportingBookType( Parent , ReadOnly );
				if (item != null)
				{
					this.m_ObjectCountReportingBook++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Book types collection from m_FactoryReportingBook, with a fresh Guid, cached.
		/// </summary>
		internal ReportingBookTypes CreateReportingBookTypes(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingBookTypes item = this.m_FactoryReportingBook.CreateReportingBookTypes( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReportingBook++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a book user permission via m_FactoryReporting.
		/// </summary>
		internal ReportingBookUserPermission CreateReportingBookUserPermission(Guid ID, DataCollectionBase<ReportingBookUserPermission> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingBookUserPermission;
			if (item == null)
			{
				item = this.m_FactoryReporting.CreateReportingBookUserPermission(Parent , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// User permissions collection: always created anew and cached under a random Guid.
		/// </summary>
		internal ReportingBookUserPermissions CreateReportingBookUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingBookUserPermissions item = this.m_FactoryReporting.CreateReportingBookUserPermissions( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// User permission history entry using the caller's root.
		/// </summary>
		internal ReportingBookUserPermissionHistory CreateReportingBookUserPermissionHistory(Root root, DataObjectBase Parent)
		{
			ReportingBookUserPermissionHistory item = this.m_FactoryReporting.CreateReportingBookUserPermissionHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// User permission history collection bound through Init.
		/// </summary>
		internal ReportingBookUserPermissionHistories CreateReportingBookUserPermissionHistories(Root root, DataObjectBase Parent)
		{
			ReportingBookUserPermissionHistories item = this.m_FactoryReporting.CreateReportingBookUserPermissionHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a book user setting via m_FactoryReporting.
		/// </summary>
		internal ReportingBookUserSetting CreateReportingBookUserSetting(Guid ID, DataCollectionBase<ReportingBookUserSetting> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingBookUserSetting;
			if (item == null)
			{
				item = this.m_FactoryReporting.CreateReportingBookUserSetting(Parent , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// User settings collection: new object, fresh Guid, cached.
		/// </summary>
		internal ReportingBookUserSettings CreateReportingBookUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingBookUserSettings item = this.m_FactoryReporting.CreateReportingBookUserSettings( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// User setting history entry. A null from the factory returns null without counting.
		/// </summary>
		internal ReportingBookUserSettingHistory CreateReportingBookUserSettingHistory(Root root, DataObjectBase Parent)
		{
			ReportingBookUserSettingHistory item = this.m_FactoryReporting.CreateReportingBookUserSettingHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// User setting history collection, initialised with the given root and parent.
		/// </summary>
		internal ReportingBookUserSettingHistories CreateReportingBookUserSettingHistories(Root root, DataObjectBase Parent)
		{
			ReportingBookUserSettingHistories item = this.m_FactoryReporting.CreateReportingBookUserSettingHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a folder, with idIDReportingFolderType passed to m_FactoryReporting
		/// on a miss. A cache hit ignores it.
		/// </summary>
		internal ReportingFolder CreateReportingFolder(Guid ID, Guid idIDReportingFolderType, DataCollectionBase<ReportingFolder> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingFolder;
			if (item == null)
			{
				// Here the type ID sits between Parent and ReadOnly, matching the report factory
				// call's ordering.
				item = this.m_FactoryReporting.CreateReportingFolder(Parent , idIDReportingFolderType , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Folders collection: each call yields a new, randomly identified, cached collection.
		/// </summary>
		internal ReportingFolders CreateReportingFolders(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingFolders item = this.m_FactoryReporting.CreateReportingFolders( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Folder history entry, rooted at the caller's root and kept out of the cache.
		/// </summary>
		internal ReportingFolderHistory CreateReportingFolderHistory(Root root, DataObjectBase Parent)
		{
			ReportingFolderHistory item = this.m_FactoryReporting.CreateReportingFolderHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Folder history collection: argument-less factory call followed by Init.
		/// </summary>
		internal ReportingFolderHistories CreateReportingFolderHistories(Root root, DataObjectBase Parent)
		{
			ReportingFolderHistories item = this.m_FactoryReporting.CreateReportingFolderHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a folder print through m_FactoryReporting.
		/// </summary>
		internal ReportingFolderPrint CreateReportingFolderPrint(Guid ID, DataCollectionBase<ReportingFolderPrint> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingFolderPrint;
			if (item == null)
			{
				item = this.m_FactoryReporting.CreateReportingFolderPrint(Parent , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Folder prints collection, new per call, cached under Guid.NewGuid().
		/// </summary>
		internal ReportingFolderPrints CreateReportingFolderPrints(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingFolderPrints item = this.m_FactoryReporting.CreateReportingFolderPrints( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Folder print history entry: parent to the factory, root via SetRoot.
		/// </summary>
		internal ReportingFolderPrintHistory CreateReportingFolderPrintHistory(Root root, DataObjectBase Parent)
		{
			ReportingFolderPrintHistory item = this.m_FactoryReporting.CreateReportingFolderPrintHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Folder print history collection bound through Init.
		/// </summary>
		internal ReportingFolderPrintHistories CreateReportingFolderPrintHistories(Root root, DataObjectBase Parent)
		{
			ReportingFolderPrintHistories item = this.m_FactoryReporting.CreateReportingFolderPrintHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a folder role permission. A hit returns the cached object without
		/// touching the counter.
		/// </summary>
		internal ReportingFolderRolePermission CreateReportingFolderRolePermission(Guid ID, DataCollectionBase<ReportingFolderRolePermission> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingFolderRolePermission;
			if (item == null)
			{
				item = this.m_FactoryReporting.CreateReportingFolderRolePermission(Parent , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Folder role permissions collection with a fresh Guid, cached.
		/// </summary>
		internal ReportingFolderRolePermissions CreateReportingFolderRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingFolderRolePermissions item = this.m_FactoryReporting.CreateReportingFolderRolePermissions( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Folder role permission history entry, not cached.
		/// </summary>
		internal ReportingFolderRolePermissionHistory CreateReportingFolderRolePermissionHistory(Root root, DataObjectBase Parent)
		{
			ReportingFolderRolePermissionHistory item = this.m_FactoryReporting.CreateReportingFolderRolePermissionHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Folder role permission history collection, initialised after creation.
		/// </summary>
		internal ReportingFolderRolePermissionHistories CreateReportingFolderRolePermissionHistories(Root root, DataObjectBase Parent)
		{
			ReportingFolderRolePermissionHistories item = this.m_FactoryReporting.CreateReportingFolderRolePermissionHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a folder role setting through m_FactoryReporting.
		/// </summary>
		internal ReportingFolderRoleSetting CreateReportingFolderRoleSetting(Guid ID, DataCollectionBase<ReportingFolderRoleSetting> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingFolderRoleSetting;
			if (item == null)
			{
				item = this.m_FactoryReporting.CreateReportingFolderRoleSetting(Parent , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Folder role settings collection: always new and cached.
		/// </summary>
		internal ReportingFolderRoleSettings CreateReportingFolderRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingFolderRoleSettings item = this.m_FactoryReporting.CreateReportingFolderRoleSettings( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Folder role setting history entry rooted at the caller's root.
		/// </summary>
		internal ReportingFolderRoleSettingHistory CreateReportingFolderRoleSettingHistory(Root root, DataObjectBase Parent)
		{
			ReportingFolderRoleSettingHistory item = this.m_FactoryReporting.CreateReportingFolderRoleSettingHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Folder role setting history collection bound through Init.
		/// </summary>
		internal ReportingFolderRoleSettingHistories CreateReportingFolderRoleSettingHistories(Root root, DataObjectBase Parent)
		{
			ReportingFolderRoleSettingHistories item = this.m_FactoryReporting.CreateReportingFolderRoleSettingHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a folder type. Unlike the book folder type, which uses m_Factory,
		/// this one comes from m_FactoryReporting and its counter.
		/// </summary>
		internal ReportingFolderType CreateReportingFolderType(Guid ID, DataCollectionBase<ReportingFolderType> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingFolderType;
			if (item == null)
			{
				item = this.m_FactoryReporting.CreateReportingFolderType( Parent , ReadOnly );
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Folder types collection from m_FactoryReporting, not m_Factory, so it counts on the
		/// reporting counter.
		/// </summary>
		internal ReportingFolderTypes CreateReportingFolderTypes(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingFolderTypes item = this.m_FactoryReporting.CreateReportingFolderTypes( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a folder user permission.
		/// </summary>
		internal ReportingFolderUserPermission CreateReportingFolderUserPermission(Guid ID, DataCollectionBase<ReportingFolderUserPermission> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingFolderUserPermission;
			if (item == null)
			{
				item = this.m_FactoryReporting.CreateReportingFolderUserPermission(Parent , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Folder user permissions collection, new and cached under a random Guid.
		/// </summary>
		internal ReportingFolderUserPermissions CreateReportingFolderUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingFolderUserPermissions item = this.m_FactoryReporting.CreateReportingFolderUserPermissions( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Folder user permission history entry, no identity or cache entry.
		/// </summary>
		internal ReportingFolderUserPermissionHistory CreateReportingFolderUserPermissionHistory(Root root, DataObjectBase Parent)
		{
			ReportingFolderUserPermissionHistory item = this.m_FactoryReporting.CreateReportingFolderUserPermissionHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Folder user permission history collection, initialised with root and parent.
		/// </summary>
		internal ReportingFolderUserPermissionHistories CreateReportingFolderUserPermissionHistories(Root root, DataObjectBase Parent)
		{
			ReportingFolderUserPermissionHistories item = this.m_FactoryReporting.CreateReportingFolderUserPermissionHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a folder user setting via m_FactoryReporting.
		/// </summary>
		internal ReportingFolderUserSetting CreateReportingFolderUserSetting(Guid ID, DataCollectionBase<ReportingFolderUserSetting> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingFolderUserSetting;
			if (item == null)
			{
				item = this.m_FactoryReporting.CreateReportingFolderUserSetting(Parent , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Folder user settings collection: fresh Guid, cached, counted.
		/// </summary>
		internal ReportingFolderUserSettings CreateReportingFolderUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingFolderUserSettings item = this.m_FactoryReporting.CreateReportingFolderUserSettings( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Folder user setting history entry via SetRoot with the caller's root.
		/// </summary>
		internal ReportingFolderUserSettingHistory CreateReportingFolderUserSettingHistory(Root root, DataObjectBase Parent)
		{
			ReportingFolderUserSettingHistory item = this.m_FactoryReporting.CreateReportingFolderUserSettingHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Folder user setting history collection bound through Init.
		/// </summary>
		internal ReportingFolderUserSettingHistories CreateReportingFolderUserSettingHistories(Root root, DataObjectBase Parent)
		{
			ReportingFolderUserSettingHistories item = this.m_FactoryReporting.CreateReportingFolderUserSettingHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a joined user. A cached entry of another type under ID falls
		/// through to creation because of the as cast.
		/// </summary>
		internal ReportingJoinedUser CreateReportingJoinedUser(Guid ID, DataCollectionBase<ReportingJoinedUser> Parent, bool ReadOnly)
		{
			var item = this.m_Root.Cache.GetObject(ID) as ReportingJoinedUser;
			if (item == null)
			{
				item = this.m_FactoryReporting.CreateReportingJoinedUser(Parent , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
		}
		/// <summary>
		/// Joined users collection, always new and cached under a random Guid.
		/// </summary>
		internal ReportingJoinedUsers CreateReportingJoinedUsers(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingJoinedUsers item = this.m_FactoryReporting.CreateReportingJoinedUsers( Parent , ReadOnly );
			if (item != null)
			{
				this.m_ObjectCountReporting++;
				item.Root(this.m_Root);
				item.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(item);
			}
			return item;
		}
		/// <summary>
		/// Joined user history entry, counted only when the factory returns one.
		/// </summary>
		internal ReportingJoinedUserHistory CreateReportingJoinedUserHistory(Root root, DataObjectBase Parent)
		{
			ReportingJoinedUserHistory item = this.m_FactoryReporting.CreateReportingJoinedUserHistory(Parent);
			if (item != null)
			{
				item.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Joined user history collection: created empty, then Init attaches root and parent.
		/// </summary>
		internal ReportingJoinedUserHistories CreateReportingJoinedUserHistories(Root root, DataObjectBase Parent)
		{
			ReportingJoinedUserHistories item = this.m_FactoryReporting.CreateReportingJoinedUserHistories();
			if (item != null)
			{
				item.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return item;
		}
		/// <summary>
		/// Lookup-or-create for a POV through m_FactoryReporting, in the same sequence as the other
		/// keyed items: cache check, factory on a miss, count, root, identity, cache registration.
		/// </summary>
		internal ReportingPOV CreateReportingPOV(Guid ID, DataCollectionBase<ReportingPOV> Parent, bool ReadOnly)
		{
			// The ID is the cache key. On a hit the cached POV is returned regardless of the
			// Parent and ReadOnly passed now.
			var item = this.m_Root.Cache.GetObject(ID) as ReportingPOV;
			if (item == null)
			{
				item = this.m_FactoryReporting.CreateReportingPOV(Parent , ReadOnly);
				if (item != null)
				{
					this.m_ObjectCountReporting++;
					item.Root(this.m_Root);
					item.Identification(ID);
					// Added to the cache only after Root and Identification, so later calls with
					// this ID can return this instance instead of building another.
					this.m_Root.Cache.AddObject(item);
				}
			}
			return item;
        }
    }
}
