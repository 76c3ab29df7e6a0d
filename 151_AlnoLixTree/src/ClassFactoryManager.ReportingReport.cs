/*
 * Builds the reporting-area objects of the tree by delegating construction to factory objects and
 * then wiring each result into the shared root. Four shapes recur. Get-or-create methods look up a
 * Guid in m_Root.Cache and only build, root, identify and cache an object when the lookup misses.
 * Collection methods build on every call, give the result a fresh Guid and cache it. History
 * methods attach a caller-supplied root without caching, and history-collection methods build an
 * empty collection and call Init with root and parent. Each successful build bumps one per-area
 * counter, while a null from a factory is returned as null with no counter change.
 */
using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public sealed partial class ClassFactoryManager
	{
		/// <summary>
		/// Creates the folder role settings collection for a parent without any cache lookup, so
		/// each call yields a distinct instance under a new random Guid; Parent and ReadOnly go
		/// straight to the reporting factory.
		/// </summary>
		internal ReportingFolderRoleSettings CreateReportingFolderRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingFolderRoleSettings TempObject = m_FactoryReporting.CreateReportingFolderRoleSettings(Parent, ReadOnly);
			// A null from the factory ends the call here, before the counter, root or cache are
			// touched, so a failed build leaves no trace in this class.
			if (TempObject == null)
				return null;
			// Counts only objects that were actually built; m_ObjectCountReporting is the tally
			// shared by every reporting-factory creation in this class.
			++m_ObjectCountReporting;
			// Root and Identification are set before AddObject, so the object enters m_Root.Cache
			// already carrying its owner and its ID.
			TempObject.Root(m_Root);
			// A fresh Guid means two calls for the same parent produce two separate cached
			// collections rather than one shared collection.
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// History entries take their root from the caller rather than from m_Root, and they are
		/// neither identified nor cached here, so a caller that needs the entry later must keep the
		/// returned reference.
		/// </summary>
		internal ReportingFolderRoleSettingHistory CreateReportingFolderRoleSettingHistory(Root root, DataObjectBase Parent)
		{
			ReportingFolderRoleSettingHistory Object = m_FactoryReporting.CreateReportingFolderRoleSettingHistory(Parent);
			if (Object == null)
				return null;
			// The root argument is used as given; if a caller passes a root other than m_Root, the
			// entry is tied to that root.
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// The history-collection factory takes no arguments, so root and Parent reach the
		/// collection only through the Init call that follows.
		/// </summary>
		internal ReportingFolderRoleSettingHistories CreateReportingFolderRoleSettingHistories(Root root, DataObjectBase Parent)
		{
			ReportingFolderRoleSettingHistories Collection = m_FactoryReporting.CreateReportingFolderRoleSettingHistories();
			if (Collection == null)
				return null;
			// Init runs before the counter and the return, so callers receive a collection already
			// bound to its root and parent.
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create keyed by ID. On a cache hit the existing object is returned untouched and
		/// Parent and ReadOnly are ignored; they matter only when a new object has to be built.
		/// </summary>
		internal ReportingFolderType CreateReportingFolderType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// A miss yields null and falls through to creation; if the cache holds an object of
			// another type under this ID, the direct cast throws InvalidCastException.
			ReportingFolderType TempObject = (ReportingFolderType)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingFolderType(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				// The caller's ID, not a new Guid, is stamped on the object, which is what lets a
				// later call with the same ID find it in the cache.
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			// Example: calling twice with Guid G first misses, builds the object, raises
			// m_ObjectCountReporting from n to n+1 and caches it; the second call finds it and
			// returns the same instance with the counter still n+1.
			return TempObject;
		}

		/// <summary>
		/// Builds a folder type collection on every call; unlike CreateReportingFolderType it never
		/// consults the cache, so repeated calls add separate collections to m_Root.Cache, each
		/// under its own new Guid.
		/// </summary>
		internal ReportingFolderTypes CreateReportingFolderTypes(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingFolderTypes TempObject = m_FactoryReporting.CreateReportingFolderTypes(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// Returns the cached folder user permission for ID when present; only a miss reaches the
		/// reporting factory, and only then does the reporting counter grow.
		/// </summary>
		internal ReportingFolderUserPermission CreateReportingFolderUserPermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingFolderUserPermission TempObject = (ReportingFolderUserPermission)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingFolderUserPermission(Parent, ReadOnly);
				// Returning null here leaves the cache without an entry for ID, so a later call
				// with the same ID asks the factory again.
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// Collection counterpart of CreateReportingFolderUserPermission: a new instance on every
		/// successful call, given a new Guid and cached.
		/// </summary>
		internal ReportingFolderUserPermissions CreateReportingFolderUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingFolderUserPermissions TempObject = m_FactoryReporting.CreateReportingFolderUserPermissions(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// History entry for a folder user permission, rooted at the root argument; it stays
		/// outside m_Root.Cache and receives no ID here.
		/// </summary>
		internal ReportingFolderUserPermissionHistory CreateReportingFolderUserPermissionHistory(Root root, DataObjectBase Parent)
		{
			ReportingFolderUserPermissionHistory Object = m_FactoryReporting.CreateReportingFolderUserPermissionHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// The factory returns an empty collection which is bound to root and Parent by Init;
		/// nothing here adds it to m_Root.Cache.
		/// </summary>
		internal ReportingFolderUserPermissionHistories CreateReportingFolderUserPermissionHistories(Root root, DataObjectBase Parent)
		{
			ReportingFolderUserPermissionHistories Collection = m_FactoryReporting.CreateReportingFolderUserPermissionHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for folder user settings keyed by ID, following the same lookup, build and
		/// cache order as CreateReportingFolderType.
		/// </summary>
		internal ReportingFolderUserSetting CreateReportingFolderUserSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingFolderUserSetting TempObject = (ReportingFolderUserSetting)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingFolderUserSetting(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// Unconditional build of a folder user settings collection; the new Guid keeps it from
		/// colliding with any ID-keyed object in the cache.
		/// </summary>
		internal ReportingFolderUserSettings CreateReportingFolderUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingFolderUserSettings TempObject = m_FactoryReporting.CreateReportingFolderUserSettings(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// Folder user setting history entry built from Parent; its root comes from the argument,
		/// and only the counter is updated here.
		/// </summary>
		internal ReportingFolderUserSettingHistory CreateReportingFolderUserSettingHistory(Root root, DataObjectBase Parent)
		{
			ReportingFolderUserSettingHistory Object = m_FactoryReporting.CreateReportingFolderUserSettingHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// Builds and initialises the folder user setting history collection; a null from the
		/// factory skips Init and the counter.
		/// </summary>
		internal ReportingFolderUserSettingHistories CreateReportingFolderUserSettingHistories(Root root, DataObjectBase Parent)
		{
			ReportingFolderUserSettingHistories Collection = m_FactoryReporting.CreateReportingFolderUserSettingHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Joined users are looked up by ID first; the cached object is returned even if the caller
		/// passes a different Parent or ReadOnly value than the one it was built with.
		/// </summary>
		internal ReportingJoinedUser CreateReportingJoinedUser(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingJoinedUser TempObject = (ReportingJoinedUser)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingJoinedUser(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				// Increments only on the miss path, so the counter reflects objects built rather
				// than lookups served.
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// Joined users collection built on every call and stored in the cache under a new random
		/// Guid.
		/// </summary>
		internal ReportingJoinedUsers CreateReportingJoinedUsers(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingJoinedUsers TempObject = m_FactoryReporting.CreateReportingJoinedUsers(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// Joined user history entry with a caller-supplied root; not identified and not cached.
		/// </summary>
		internal ReportingJoinedUserHistory CreateReportingJoinedUserHistory(Root root, DataObjectBase Parent)
		{
			ReportingJoinedUserHistory Object = m_FactoryReporting.CreateReportingJoinedUserHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// Joined user history collection; Init supplies root and Parent because the factory call
		/// receives neither.
		/// </summary>
		internal ReportingJoinedUserHistories CreateReportingJoinedUserHistories(Root root, DataObjectBase Parent)
		{
			ReportingJoinedUserHistories Collection = m_FactoryReporting.CreateReportingJoinedUserHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for a POV keyed by ID through m_Root.Cache, with the reporting factory
		/// used only on a miss.
		/// </summary>
		internal ReportingPOV CreateReportingPOV(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingPOV TempObject = (ReportingPOV)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingPOV(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// POV collection built on every successful call; because there is no lookup, callers that
		/// want one collection per parent must keep the returned instance.
		/// </summary>
		internal ReportingPOVs CreateReportingPOVs(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingPOVs TempObject = m_FactoryReporting.CreateReportingPOVs(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// POV history entry tied to the given root; it does not enter the cache, so it cannot be
		/// found later by ID through this class.
		/// </summary>
		internal ReportingPOVHistory CreateReportingPOVHistory(Root root, DataObjectBase Parent)
		{
			ReportingPOVHistory Object = m_FactoryReporting.CreateReportingPOVHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// POV history collection, created empty and then initialised with root and Parent before
		/// it is counted.
		/// </summary>
		internal ReportingPOVHistories CreateReportingPOVHistories(Root root, DataObjectBase Parent)
		{
			ReportingPOVHistories Collection = m_FactoryReporting.CreateReportingPOVHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for a POV area background keyed by ID; the cast from the cache result
		/// assumes the stored object under this ID is of this type.
		/// </summary>
		internal ReportingPOVAreaBackground CreateReportingPOVAreaBackground(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingPOVAreaBackground TempObject = (ReportingPOVAreaBackground)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingPOVAreaBackground(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// POV area background collection: fresh instance, fresh Guid, cached and counted on
		/// success.
		/// </summary>
		internal ReportingPOVAreaBackgrounds CreateReportingPOVAreaBackgrounds(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingPOVAreaBackgrounds TempObject = m_FactoryReporting.CreateReportingPOVAreaBackgrounds(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// POV area background history entry using the root argument rather than m_Root.
		/// </summary>
		internal ReportingPOVAreaBackgroundHistory CreateReportingPOVAreaBackgroundHistory(Root root, DataObjectBase Parent)
		{
			ReportingPOVAreaBackgroundHistory Object = m_FactoryReporting.CreateReportingPOVAreaBackgroundHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// POV area background history collection; a factory null returns before Init, leaving the
		/// counter unchanged.
		/// </summary>
		internal ReportingPOVAreaBackgroundHistories CreateReportingPOVAreaBackgroundHistories(Root root, DataObjectBase Parent)
		{
			ReportingPOVAreaBackgroundHistories Collection = m_FactoryReporting.CreateReportingPOVAreaBackgroundHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for a POV layout keyed by ID; the object is rooted at m_Root, not at a
		/// caller-supplied root.
		/// </summary>
		internal ReportingPOVLayout CreateReportingPOVLayout(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingPOVLayout TempObject = (ReportingPOVLayout)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingPOVLayout(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// POV layout collection built on every call and registered in the cache under a new Guid.
		/// </summary>
		internal ReportingPOVLayouts CreateReportingPOVLayouts(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingPOVLayouts TempObject = m_FactoryReporting.CreateReportingPOVLayouts(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// POV layout history entry; SetRoot is the only wiring done, and the entry is counted
		/// after it.
		/// </summary>
		internal ReportingPOVLayoutHistory CreateReportingPOVLayoutHistory(Root root, DataObjectBase Parent)
		{
			ReportingPOVLayoutHistory Object = m_FactoryReporting.CreateReportingPOVLayoutHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// POV layout history collection bound through Init to the given root and parent.
		/// </summary>
		internal ReportingPOVLayoutHistories CreateReportingPOVLayoutHistories(Root root, DataObjectBase Parent)
		{
			ReportingPOVLayoutHistories Collection = m_FactoryReporting.CreateReportingPOVLayoutHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for POV layout media keyed by ID, building through the reporting factory
		/// only when the cache has nothing for ID.
		/// </summary>
		internal ReportingPOVLayoutMedia CreateReportingPOVLayoutMedia(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingPOVLayoutMedia TempObject = (ReportingPOVLayoutMedia)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingPOVLayoutMedia(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// POV layout media collection, always newly built and cached under a random Guid.
		/// </summary>
		internal ReportingPOVLayoutMedias CreateReportingPOVLayoutMedias(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingPOVLayoutMedias TempObject = m_FactoryReporting.CreateReportingPOVLayoutMedias(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// POV layout media history entry with the caller's root; not cached.
		/// </summary>
		internal ReportingPOVLayoutMediaHistory CreateReportingPOVLayoutMediaHistory(Root root, DataObjectBase Parent)
		{
			ReportingPOVLayoutMediaHistory Object = m_FactoryReporting.CreateReportingPOVLayoutMediaHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// POV layout media history collection, initialised with root and Parent and then counted.
		/// </summary>
		internal ReportingPOVLayoutMediaHistories CreateReportingPOVLayoutMediaHistories(Root root, DataObjectBase Parent)
		{
			ReportingPOVLayoutMediaHistories Collection = m_FactoryReporting.CreateReportingPOVLayoutMediaHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for a POV setting keyed by ID; a hit costs one cache lookup and creates
		/// nothing.
		/// </summary>
		internal ReportingPOVSetting CreateReportingPOVSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingPOVSetting TempObject = (ReportingPOVSetting)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingPOVSetting(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// POV settings collection built on every call, identified by a new Guid and cached.
		/// </summary>
		internal ReportingPOVSettings CreateReportingPOVSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingPOVSettings TempObject = m_FactoryReporting.CreateReportingPOVSettings(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// POV setting history entry, rooted at the root argument and counted.
		/// </summary>
		internal ReportingPOVSettingHistory CreateReportingPOVSettingHistory(Root root, DataObjectBase Parent)
		{
			ReportingPOVSettingHistory Object = m_FactoryReporting.CreateReportingPOVSettingHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// POV setting history collection, initialised before it is counted and returned.
		/// </summary>
		internal ReportingPOVSettingHistories CreateReportingPOVSettingHistories(Root root, DataObjectBase Parent)
		{
			ReportingPOVSettingHistories Collection = m_FactoryReporting.CreateReportingPOVSettingHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for a preferred role keyed by ID; unlike the reporting methods above it
		/// builds through m_FactoryProject.
		/// </summary>
		internal ReportingPreferredRole CreateReportingPreferredRole(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingPreferredRole TempObject = (ReportingPreferredRole)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				// On a miss the project factory builds the object, so Parent and ReadOnly are
				// passed to that factory instead of the reporting one.
				TempObject = m_FactoryProject.CreateReportingPreferredRole(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				// Counted under m_ObjectCountProject, so preferred-role objects do not change the
				// reporting counter even though they are created in this reporting file.
				++m_ObjectCountProject;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// Preferred roles collection from the project factory, counted under m_ObjectCountProject
		/// and cached under a new Guid.
		/// </summary>
		internal ReportingPreferredRoles CreateReportingPreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingPreferredRoles TempObject = m_FactoryProject.CreateReportingPreferredRoles(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountProject;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// Preferred role history entry from the project factory; the root argument is attached and
		/// the project counter is bumped.
		/// </summary>
		internal ReportingPreferredRoleHistory CreateReportingPreferredRoleHistory(Root root, DataObjectBase Parent)
		{
			ReportingPreferredRoleHistory Object = m_FactoryProject.CreateReportingPreferredRoleHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountProject;
			return Object;
		}

		/// <summary>
		/// Preferred role history collection from the project factory, initialised with root and
		/// Parent and counted as a project object.
		/// </summary>
		internal ReportingPreferredRoleHistories CreateReportingPreferredRoleHistories(Root root, DataObjectBase Parent)
		{
			ReportingPreferredRoleHistories Collection = m_FactoryProject.CreateReportingPreferredRoleHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountProject;
			return Collection;
		}

		/// <summary>
		/// Get-or-create keyed by ID whose miss path uses m_FactorySecurity, keeping these role
		/// permissions out of both the reporting and the project counts.
		/// </summary>
		internal ReportingRegisterredRolePermission CreateReportingRegisterredRolePermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingRegisterredRolePermission TempObject = (ReportingRegisterredRolePermission)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactorySecurity.CreateReportingRegisterredRolePermission(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				// The security counter grows only when the security factory actually returns an
				// object.
				++m_ObjectCountSecurity;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// Role permissions collection built through the security factory, identified by a new Guid
		/// and cached.
		/// </summary>
		internal ReportingRegisterredRolePermissions CreateReportingRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingRegisterredRolePermissions TempObject = m_FactorySecurity.CreateReportingRegisterredRolePermissions(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountSecurity;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// Role permission history entry from the security factory, rooted at the argument and
		/// counted under m_ObjectCountSecurity.
		/// </summary>
		internal ReportingRegisterredRolePermissionHistory CreateReportingRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
		{
			ReportingRegisterredRolePermissionHistory Object = m_FactorySecurity.CreateReportingRegisterredRolePermissionHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountSecurity;
			return Object;
		}

		internal ReportingRegisterredRolePermissionHistories CreateReportingRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
		{
			// Security-factory history collection; root and Parent are applied by Init after
			// creation.
			ReportingRegisterredRolePermissionHistories Collection = m_FactorySecurity.CreateReportingRegisterredRolePermissionHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountSecurity;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for a report keyed by ID; idIDReportingReportType is the one extra
		/// argument, and it is used only when the cache misses.
		/// </summary>
		internal ReportingReport CreateReportingReport(Guid ID, Guid idIDReportingReportType, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingReport TempObject = (ReportingReport)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				// The report-type ID goes to the factory together with Parent and ReadOnly; a
				// cached report is returned as is, even if the caller passes a different type ID.
				TempObject = m_FactoryReporting.CreateReportingReport(Parent, idIDReportingReportType, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// Reports collection, built on every call and cached under a random Guid.
		/// </summary>
		internal ReportingReports CreateReportingReports(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingReports TempObject = m_FactoryReporting.CreateReportingReports(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// Report history entry rooted at the given root; no ID is assigned and the cache is not
		/// touched.
		/// </summary>
		internal ReportingReportHistory CreateReportingReportHistory(Root root, DataObjectBase Parent)
		{
			ReportingReportHistory Object = m_FactoryReporting.CreateReportingReportHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// Report history collection, bound to root and Parent by Init before being counted.
		/// </summary>
		internal ReportingReportHistories CreateReportingReportHistories(Root root, DataObjectBase Parent)
		{
			ReportingReportHistories Collection = m_FactoryReporting.CreateReportingReportHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for a report print keyed by ID, rooted at m_Root when newly built.
		/// </summary>
		internal ReportingReportPrint CreateReportingReportPrint(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingReportPrint TempObject = (ReportingReportPrint)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingReportPrint(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// Report prints collection, fresh on every successful call and stored in the cache.
		/// </summary>
		internal ReportingReportPrints CreateReportingReportPrints(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingReportPrints TempObject = m_FactoryReporting.CreateReportingReportPrints(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// Report print history entry with the caller's root; counted under the reporting counter.
		/// </summary>
		internal ReportingReportPrintHistory CreateReportingReportPrintHistory(Root root, DataObjectBase Parent)
		{
			ReportingReportPrintHistory Object = m_FactoryReporting.CreateReportingReportPrintHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// Report print history collection; a null factory result returns null without calling
		/// Init.
		/// </summary>
		internal ReportingReportPrintHistories CreateReportingReportPrintHistories(Root root, DataObjectBase Parent)
		{
			ReportingReportPrintHistories Collection = m_FactoryReporting.CreateReportingReportPrintHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for a report role permission keyed by ID through m_Root.Cache.
		/// </summary>
		internal ReportingReportRolePermission CreateReportingReportRolePermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingReportRolePermission TempObject = (ReportingReportRolePermission)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingReportRolePermission(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// Report role permissions collection built on every call, so each call adds one cached
		/// collection and one to the reporting counter.
		/// </summary>
		internal ReportingReportRolePermissions CreateReportingReportRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingReportRolePermissions TempObject = m_FactoryReporting.CreateReportingReportRolePermissions(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// Report role permission history entry attached to the given root only.
		/// </summary>
		internal ReportingReportRolePermissionHistory CreateReportingReportRolePermissionHistory(Root root, DataObjectBase Parent)
		{
			ReportingReportRolePermissionHistory Object = m_FactoryReporting.CreateReportingReportRolePermissionHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// Report role permission history collection, initialised with root and Parent.
		/// </summary>
		internal ReportingReportRolePermissionHistories CreateReportingReportRolePermissionHistories(Root root, DataObjectBase Parent)
		{
			ReportingReportRolePermissionHistories Collection = m_FactoryReporting.CreateReportingReportRolePermissionHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for a report role setting keyed by ID; the reporting factory runs only on
		/// a cache miss.
		/// </summary>
		internal ReportingReportRoleSetting CreateReportingReportRoleSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingReportRoleSetting TempObject = (ReportingReportRoleSetting)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingReportRoleSetting(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// Report role settings collection built on every call and cached under a new Guid.
		/// </summary>
		internal ReportingReportRoleSettings CreateReportingReportRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingReportRoleSettings TempObject = m_FactoryReporting.CreateReportingReportRoleSettings(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// Report role setting history entry using the root argument; not cached.
		/// </summary>
		internal ReportingReportRoleSettingHistory CreateReportingReportRoleSettingHistory(Root root, DataObjectBase Parent)
		{
			ReportingReportRoleSettingHistory Object = m_FactoryReporting.CreateReportingReportRoleSettingHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// Report role setting history collection, initialised and then counted.
		/// </summary>
		internal ReportingReportRoleSettingHistories CreateReportingReportRoleSettingHistories(Root root, DataObjectBase Parent)
		{
			ReportingReportRoleSettingHistories Collection = m_FactoryReporting.CreateReportingReportRoleSettingHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for a report script keyed by ID; the object is cached under the caller's
		/// ID once built.
		/// </summary>
		internal ReportingReportScript CreateReportingReportScript(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingReportScript TempObject = (ReportingReportScript)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingReportScript(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// Report scripts collection, always a new cached instance under a random Guid.
		/// </summary>
		internal ReportingReportScripts CreateReportingReportScripts(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingReportScripts TempObject = m_FactoryReporting.CreateReportingReportScripts(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// Report script history entry, rooted at the argument and counted.
		/// </summary>
		internal ReportingReportScriptHistory CreateReportingReportScriptHistory(Root root, DataObjectBase Parent)
		{
			ReportingReportScriptHistory Object = m_FactoryReporting.CreateReportingReportScriptHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// Report script history collection bound through Init to root and Parent.
		/// </summary>
		internal ReportingReportScriptHistories CreateReportingReportScriptHistories(Root root, DataObjectBase Parent)
		{
			ReportingReportScriptHistories Collection = m_FactoryReporting.CreateReportingReportScriptHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for a report type keyed by ID, the kind of object whose ID
		/// CreateReportingReport receives as idIDReportingReportType.
		/// </summary>
		internal ReportingReportType CreateReportingReportType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingReportType TempObject = (ReportingReportType)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingReportType(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// Report types collection built on every call and cached under a new Guid.
		/// </summary>
		internal ReportingReportTypes CreateReportingReportTypes(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingReportTypes TempObject = m_FactoryReporting.CreateReportingReportTypes(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// Get-or-create for a report user permission keyed by ID, built by the reporting factory
		/// on a miss.
		/// </summary>
		internal ReportingReportUserPermission CreateReportingReportUserPermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingReportUserPermission TempObject = (ReportingReportUserPermission)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingReportUserPermission(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// Report user permissions collection, new on every successful call and cached.
		/// </summary>
		internal ReportingReportUserPermissions CreateReportingReportUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingReportUserPermissions TempObject = m_FactoryReporting.CreateReportingReportUserPermissions(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}

		/// <summary>
		/// Report user permission history entry tied to the given root and kept out of the cache.
		/// </summary>
		internal ReportingReportUserPermissionHistory CreateReportingReportUserPermissionHistory(Root root, DataObjectBase Parent)
		{
			ReportingReportUserPermissionHistory Object = m_FactoryReporting.CreateReportingReportUserPermissionHistory(Parent);
			if (Object == null)
				return null;
			Object.SetRoot(root);
			++m_ObjectCountReporting;
			return Object;
		}

		/// <summary>
		/// Report user permission history collection, initialised with root and Parent before being
		/// counted.
		/// </summary>
		internal ReportingReportUserPermissionHistories CreateReportingReportUserPermissionHistories(Root root, DataObjectBase Parent)
		{
			ReportingReportUserPermissionHistories Collection = m_FactoryReporting.CreateReportingReportUserPermissionHistories();
			if (Collection == null)
				return null;
			Collection.Init(root, Parent);
			++m_ObjectCountReporting;
			return Collection;
		}

		/// <summary>
		/// Get-or-create for a report user setting keyed by ID; a second call with the same ID
		/// returns the first call's instance.
		/// </summary>
		internal ReportingReportUserSetting CreateReportingReportUserSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ReportingReportUserSetting TempObject = (ReportingReportUserSetting)m_Root.Cache.GetObject(ID);
			if (TempObject == null)
			{
				TempObject = m_FactoryReporting.CreateReportingReportUserSetting(Parent, ReadOnly);
				if (TempObject == null)
					return null;
				++m_ObjectCountReporting;
				TempObject.Root(m_Root);
				TempObject.Identification(ID);
				m_Root.Cache.AddObject(TempObject);
			}
			return TempObject;
		}

		/// <summary>
		/// Report user settings collection, built on every call, given a fresh Guid, cached and
		/// counted under the reporting counter.
		/// </summary>
		internal ReportingReportUserSettings CreateReportingReportUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ReportingReportUserSettings TempObject = m_FactoryReporting.CreateReportingReportUserSettings(Parent, ReadOnly);
			if (TempObject == null)
				return null;
			++m_ObjectCountReporting;
			TempObject.Root(m_Root);
			TempObject.Identification(Guid.NewGuid());
			m_Root.Cache.AddObject(TempObject);
			return TempObject;
		}
	}
}
