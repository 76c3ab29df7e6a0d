namespace AlnoLix.Tree
{
    using System;
    using QuateTo.Tools;
    using AlnoLix.Resource;
    using AlnoLix.Tools;
    using AlnoLix.LogAPI;
    using AlnoLix.ServerAPI;

	#region partial Class ClassFactoryManager

	/// <summary>
	/// (Persistence) Creates the persistent objects of the tree and counts them per factory.
	/// </summary>
	public sealed partial class ClassFactoryManager
	{
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRoleHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectRoleHistory.</returns>
		internal ProjectRoleHistory CreateProjectRoleHistory(Root root, DataObjectBase Parent)
		{
			ProjectRoleHistory New;
			// History objects bypass the cache and get no ID here. Two calls always yield two
			// separate objects, and each one is counted.
			New = this.m_FactoryProject.CreateProjectRoleHistory(Parent);
			if (New != null)
			{
				// The root comes from the root argument, not from m_Root as for cached objects. A
				// history can therefore be attached to a root other than this manager's.
				New.SetRoot(root);
				// Unlike the cached objects, the counter is raised after the root is set. A
				// throwing SetRoot leaves the count unchanged.
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRoleHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectRoleHistories.</returns>
		internal ProjectRoleHistories CreateProjectRoleHistories(Root root, DataObjectBase Parent)
		{
			ProjectRoleHistories New;
			// The factory receives no parent for a history collection. Root and owner are both
			// supplied afterwards through Init, so the result is unattached until Init runs.
			New = this.m_FactoryProject.CreateProjectRoleHistories();
			if (New != null)
			{
				// Init must run before the collection is handed out, because the factory's product
				// has neither root nor parent. The collection is not registered in the cache.
				New.Init(root, Parent);
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRoleAuthorizationObject.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectRoleAuthorizationObject.</returns>
		internal ProjectRoleAuthorizationObject CreateProjectRoleAuthorizationObject(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// The cache is consulted before the factory, so asking twice for the same ID returns
			// the same instance. A cache hit skips creation entirely: Parent and ReadOnly are
			// ignored and the Project counter is not incremented. The direct cast throws
			// InvalidCastException if the cache holds an object of another type under this ID.
			ProjectRoleAuthorizationObject New = (ProjectRoleAuthorizationObject) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				// The factory is reached only on a cache miss. A null result falls through to the
				// return, so the caller gets null and nothing is counted or cached.
				New = this.m_FactoryProject.CreateProjectRoleAuthorizationObject(Parent, ReadOnly);
				if (New != null)
				{
					// The counter is raised before the root, ID and cache registration are
					// applied. If any of those three calls throws, the count already includes an
					// object that never reached the cache.
					this.m_ObjectCountProject++;
					New.Root(this.m_Root);
					// The ID must be assigned before AddObject. Later calls find the object only
					// through GetObject(ID), so registering it without its ID would break the
					// reuse on the next request.
					New.Identification(ID);
					// Once registered here, every later CreateProjectRoleAuthorizationObject call
					// with this ID returns this instance instead of building a new one.
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRoleAuthorizationObjects.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectRoleAuthorizationObjects.</returns>
		internal ProjectRoleAuthorizationObjects CreateProjectRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectRoleAuthorizationObjects New;
			// Collections are never looked up in the cache. Each call builds a new collection and
			// counts it, even for the same Parent.
			New = this.m_FactoryProject.CreateProjectRoleAuthorizationObjects(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountProject++;
				New.Root(this.m_Root);
				// A fresh Guid is used because a collection has no key passed in. Its cache entry
				// therefore can never be found by a caller that only knows a business ID.
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRoleAuthorizationObjectHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectRoleAuthorizationObjectHistory.</returns>
		internal ProjectRoleAuthorizationObjectHistory CreateProjectRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
		{
			ProjectRoleAuthorizationObjectHistory New;
			// The history factory receives the parent directly. Only the root is attached here.
			New = this.m_FactoryProject.CreateProjectRoleAuthorizationObjectHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRoleAuthorizationObjectHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectRoleAuthorizationObjectHistories.</returns>
		internal ProjectRoleAuthorizationObjectHistories CreateProjectRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent)
		{
			ProjectRoleAuthorizationObjectHistories New;
			// No parent is passed to the factory. Init supplies both root and parent afterwards.
			New = this.m_FactoryProject.CreateProjectRoleAuthorizationObjectHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRolePermission.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectRolePermission.</returns>
		internal ProjectRolePermission CreateProjectRolePermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// The same cache rule applies: a hit returns the cached ProjectRolePermission
			// unchanged, and the factory and counter are left untouched.
			ProjectRolePermission New = (ProjectRolePermission) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				New = this.m_FactoryProject.CreateProjectRolePermission(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountProject++;
					New.Root(this.m_Root);
					// The ID passed in becomes the cache key, so it must be set before AddObject.
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRolePermissions.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectRolePermissions.</returns>
		internal ProjectRolePermissions CreateProjectRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectRolePermissions New;
			New = this.m_FactoryProject.CreateProjectRolePermissions(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountProject++;
				New.Root(this.m_Root);
				// Each permission collection gets a new random ID and its own cache entry.
				// Repeated calls therefore add further entries rather than replacing one.
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRolePermissionHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectRolePermissionHistory.</returns>
		internal ProjectRolePermissionHistory CreateProjectRolePermissionHistory(Root root, DataObjectBase Parent)
		{
			ProjectRolePermissionHistory New;
			New = this.m_FactoryProject.CreateProjectRolePermissionHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRolePermissionHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectRolePermissionHistories.</returns>
		internal ProjectRolePermissionHistories CreateProjectRolePermissionHistories(Root root, DataObjectBase Parent)
		{
			ProjectRolePermissionHistories New;
			New = this.m_FactoryProject.CreateProjectRolePermissionHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRoleSetting.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectRoleSetting.</returns>
		internal ProjectRoleSetting CreateProjectRoleSetting(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// A hit reuses the cached setting. ReadOnly from this call has no effect on an
			// instance loaded earlier.
			ProjectRoleSetting New = (ProjectRoleSetting) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				New = this.m_FactoryProject.CreateProjectRoleSetting(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountProject++;
					New.Root(this.m_Root);
					New.Identification(ID);
					// After this registration, the same ID resolves to this setting for the whole
					// root.
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRoleSettings.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectRoleSettings.</returns>
		internal ProjectRoleSettings CreateProjectRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectRoleSettings New;
			New = this.m_FactoryProject.CreateProjectRoleSettings(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountProject++;
				New.Root(this.m_Root);
				// The random ID makes every settings collection distinct, even for the same
				// parent.
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRoleSettingHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectRoleSettingHistory.</returns>
		internal ProjectRoleSettingHistory CreateProjectRoleSettingHistory(Root root, DataObjectBase Parent)
		{
			ProjectRoleSettingHistory New;
			New = this.m_FactoryProject.CreateProjectRoleSettingHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectRoleSettingHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectRoleSettingHistories.</returns>
		internal ProjectRoleSettingHistories CreateProjectRoleSettingHistories(Root root, DataObjectBase Parent)
		{
			ProjectRoleSettingHistories New;
			New = this.m_FactoryProject.CreateProjectRoleSettingHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedMedia.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectSharedMedia.</returns>
		/// <param name="idIDProjectMediaType">Part of unique identification. Referenced object (ProjectMediaType)</param>
		internal ProjectSharedMedia CreateProjectSharedMedia(System.Guid ID, System.Guid idIDProjectMediaType, DataCollectionBase Parent, bool ReadOnly)
		{
			// The media-type key takes no part in the lookup. A cached object with this ID is
			// returned even if it was created with a different idIDProjectMediaType.
			ProjectSharedMedia New = (ProjectSharedMedia) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				// The media-type key reaches the factory only here, on a miss, together with
				// Parent and ReadOnly.
				New = this.m_FactorySharedMedia.CreateProjectSharedMedia(Parent, idIDProjectMediaType, ReadOnly);
				if (New != null)
				{
					// Shared media objects are counted under SharedMedia, not Project, although
					// the type name starts with Project.
					this.m_ObjectCountSharedMedia++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedMedias.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectSharedMedias.</returns>
		internal ProjectSharedMedias CreateProjectSharedMedias(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectSharedMedias New;
			New = this.m_FactorySharedMedia.CreateProjectSharedMedias(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountSharedMedia++;
				New.Root(this.m_Root);
				// The media collection is registered under a new Guid. It is counted under
				// SharedMedia.
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedMediaHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectSharedMediaHistory.</returns>
		internal ProjectSharedMediaHistory CreateProjectSharedMediaHistory(Root root, DataObjectBase Parent)
		{
			ProjectSharedMediaHistory New;
			// Media histories bypass the cache and are counted under SharedMedia.
			New = this.m_FactorySharedMedia.CreateProjectSharedMediaHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountSharedMedia++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedMediaHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectSharedMediaHistories.</returns>
		internal ProjectSharedMediaHistories CreateProjectSharedMediaHistories(Root root, DataObjectBase Parent)
		{
			ProjectSharedMediaHistories New;
			// Init attaches the collection to the given root and parent before it is counted.
			New = this.m_FactorySharedMedia.CreateProjectSharedMediaHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountSharedMedia++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedString.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectSharedString.</returns>
		/// <param name="idIDProjectSharedStringType">Part of unique identification. Referenced object (ProjectSharedStringType)</param>
		internal ProjectSharedString CreateProjectSharedString(System.Guid ID, System.Guid idIDProjectSharedStringType, DataCollectionBase Parent, bool ReadOnly)
		{
			// The lookup uses ID alone. idIDProjectSharedStringType is applied only when a new
			// object is built, so a cached string keeps the type it was created with.
			ProjectSharedString New = (ProjectSharedString) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				New = this.m_FactorySharedString.CreateProjectSharedString(Parent, idIDProjectSharedStringType, ReadOnly);
				if (New != null)
				{
					// All shared-string objects are counted under SharedString: strings, their
					// types, their values, and all of their collections and histories.
					this.m_ObjectCountSharedString++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedStrings.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectSharedStrings.</returns>
		internal ProjectSharedStrings CreateProjectSharedStrings(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectSharedStrings New;
			New = this.m_FactorySharedString.CreateProjectSharedStrings(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountSharedString++;
				New.Root(this.m_Root);
				// Shared-string collections are counted and cached on every call, never reused.
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedStringHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectSharedStringHistory.</returns>
		internal ProjectSharedStringHistory CreateProjectSharedStringHistory(Root root, DataObjectBase Parent)
		{
			ProjectSharedStringHistory New;
			New = this.m_FactorySharedString.CreateProjectSharedStringHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountSharedString++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedStringHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectSharedStringHistories.</returns>
		internal ProjectSharedStringHistories CreateProjectSharedStringHistories(Root root, DataObjectBase Parent)
		{
			ProjectSharedStringHistories New;
			New = this.m_FactorySharedString.CreateProjectSharedStringHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountSharedString++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedStringType.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectSharedStringType.</returns>
		internal ProjectSharedStringType CreateProjectSharedStringType(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// The cast assumes the ID belongs to a ProjectSharedStringType. A different type
			// cached under this ID makes the cast throw.
			ProjectSharedStringType New = (ProjectSharedStringType) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				New = this.m_FactorySharedString.CreateProjectSharedStringType(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountSharedString++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedStringTypes.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectSharedStringTypes.</returns>
		internal ProjectSharedStringTypes CreateProjectSharedStringTypes(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectSharedStringTypes New;
			New = this.m_FactorySharedString.CreateProjectSharedStringTypes(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountSharedString++;
				New.Root(this.m_Root);
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedStringValue.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectSharedStringValue.</returns>
		internal ProjectSharedStringValue CreateProjectSharedStringValue(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// A cached value is returned as is. A new one is built only when nothing with this ID
			// is in the cache.
			ProjectSharedStringValue New = (ProjectSharedStringValue) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				New = this.m_FactorySharedString.CreateProjectSharedStringValue(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountSharedString++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedStringValues.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectSharedStringValues.</returns>
		internal ProjectSharedStringValues CreateProjectSharedStringValues(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectSharedStringValues New;
			New = this.m_FactorySharedString.CreateProjectSharedStringValues(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountSharedString++;
				New.Root(this.m_Root);
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedStringValueHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectSharedStringValueHistory.</returns>
		internal ProjectSharedStringValueHistory CreateProjectSharedStringValueHistory(Root root, DataObjectBase Parent)
		{
			ProjectSharedStringValueHistory New;
			New = this.m_FactorySharedString.CreateProjectSharedStringValueHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountSharedString++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectSharedStringValueHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectSharedStringValueHistories.</returns>
		internal ProjectSharedStringValueHistories CreateProjectSharedStringValueHistories(Root root, DataObjectBase Parent)
		{
			ProjectSharedStringValueHistories New;
			New = this.m_FactorySharedString.CreateProjectSharedStringValueHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountSharedString++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectStringHierarchy.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectStringHierarchy.</returns>
		internal ProjectStringHierarchy CreateProjectStringHierarchy(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// String hierarchies and their members have a factory and a counter of their own
			// (StringHierarchy), separate from SharedString.
			ProjectStringHierarchy New = (ProjectStringHierarchy) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				New = this.m_FactoryStringHierarchy.CreateProjectStringHierarchy(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountStringHierarchy++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectStringHierarchys.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectStringHierarchys.</returns>
		internal ProjectStringHierarchys CreateProjectStringHierarchys(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectStringHierarchys New;
			New = this.m_FactoryStringHierarchy.CreateProjectStringHierarchys(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountStringHierarchy++;
				New.Root(this.m_Root);
				// Hierarchy collections are never reused from the cache, since the random ID is
				// unknown to callers.
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectStringHierarchyHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectStringHierarchyHistory.</returns>
		internal ProjectStringHierarchyHistory CreateProjectStringHierarchyHistory(Root root, DataObjectBase Parent)
		{
			ProjectStringHierarchyHistory New;
			// Hierarchy histories are not cached, so every call creates and counts a new one.
			New = this.m_FactoryStringHierarchy.CreateProjectStringHierarchyHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountStringHierarchy++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectStringHierarchyHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectStringHierarchyHistories.</returns>
		internal ProjectStringHierarchyHistories CreateProjectStringHierarchyHistories(Root root, DataObjectBase Parent)
		{
			ProjectStringHierarchyHistories New;
			New = this.m_FactoryStringHierarchy.CreateProjectStringHierarchyHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountStringHierarchy++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectStringHierarchyMember.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectStringHierarchyMember.</returns>
		internal ProjectStringHierarchyMember CreateProjectStringHierarchyMember(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// Members are reused by ID, so one member object can be shared by every caller that
			// asks for the same ID.
			ProjectStringHierarchyMember New = (ProjectStringHierarchyMember) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				New = this.m_FactoryStringHierarchy.CreateProjectStringHierarchyMember(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountStringHierarchy++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectStringHierarchyMembers.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectStringHierarchyMembers.</returns>
		internal ProjectStringHierarchyMembers CreateProjectStringHierarchyMembers(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectStringHierarchyMembers New;
			New = this.m_FactoryStringHierarchy.CreateProjectStringHierarchyMembers(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountStringHierarchy++;
				New.Root(this.m_Root);
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectStringHierarchyMemberHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectStringHierarchyMemberHistory.</returns>
		internal ProjectStringHierarchyMemberHistory CreateProjectStringHierarchyMemberHistory(Root root, DataObjectBase Parent)
		{
			ProjectStringHierarchyMemberHistory New;
			New = this.m_FactoryStringHierarchy.CreateProjectStringHierarchyMemberHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountStringHierarchy++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectStringHierarchyMemberHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectStringHierarchyMemberHistories.</returns>
		internal ProjectStringHierarchyMemberHistories CreateProjectStringHierarchyMemberHistories(Root root, DataObjectBase Parent)
		{
			ProjectStringHierarchyMemberHistories New;
			New = this.m_FactoryStringHierarchy.CreateProjectStringHierarchyMemberHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountStringHierarchy++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectTask.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectTask.</returns>
		internal ProjectTask CreateProjectTask(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// A task is reused by ID. A new one is created and counted under Project only on a
			// miss.
			ProjectTask New = (ProjectTask) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				New = this.m_FactoryProject.CreateProjectTask(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountProject++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectTasks.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectTasks.</returns>
		internal ProjectTasks CreateProjectTasks(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectTasks New;
			New = this.m_FactoryProject.CreateProjectTasks(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountProject++;
				New.Root(this.m_Root);
				// Task collections get a new identity per call and add to the Project count.
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectTaskHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectTaskHistory.</returns>
		internal ProjectTaskHistory CreateProjectTaskHistory(Root root, DataObjectBase Parent)
		{
			ProjectTaskHistory New;
			// Task histories receive their root from the argument, which may differ from m_Root.
			New = this.m_FactoryProject.CreateProjectTaskHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectTaskHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectTaskHistories.</returns>
		internal ProjectTaskHistories CreateProjectTaskHistories(Root root, DataObjectBase Parent)
		{
			ProjectTaskHistories New;
			New = this.m_FactoryProject.CreateProjectTaskHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectTaskUser.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectTaskUser.</returns>
		internal ProjectTaskUser CreateProjectTaskUser(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectTaskUser New = (ProjectTaskUser) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				// ProjectTaskUser is created by the Reporting factory and counted under Reporting.
				// Project tasks themselves go to the Project factory and counter.
				New = this.m_FactoryReporting.CreateProjectTaskUser(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountReporting++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectTaskUsers.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectTaskUsers.</returns>
		internal ProjectTaskUsers CreateProjectTaskUsers(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectTaskUsers New;
			New = this.m_FactoryReporting.CreateProjectTaskUsers(Parent, ReadOnly);
			if (New != null)
			{
				// Task-user collections follow the same split and add to the Reporting count.
				this.m_ObjectCountReporting++;
				New.Root(this.m_Root);
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectTaskUserHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectTaskUserHistory.</returns>
		internal ProjectTaskUserHistory CreateProjectTaskUserHistory(Root root, DataObjectBase Parent)
		{
			ProjectTaskUserHistory New;
			New = this.m_FactoryReporting.CreateProjectTaskUserHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				// Task-user histories are also counted under Reporting, keeping every
				// ProjectTaskUser-related object in one area.
				this.m_ObjectCountReporting++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectTaskUserHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectTaskUserHistories.</returns>
		internal ProjectTaskUserHistories CreateProjectTaskUserHistories(Root root, DataObjectBase Parent)
		{
			ProjectTaskUserHistories New;
			New = this.m_FactoryReporting.CreateProjectTaskUserHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountReporting++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectUserPermission.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectUserPermission.</returns>
		internal ProjectUserPermission CreateProjectUserPermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// A user permission found in the cache is returned without being counted again, so the
			// counter reflects creations, not requests.
			ProjectUserPermission New = (ProjectUserPermission) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				New = this.m_FactoryProject.CreateProjectUserPermission(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountProject++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectUserPermissions.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectUserPermissions.</returns>
		internal ProjectUserPermissions CreateProjectUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectUserPermissions New;
			New = this.m_FactoryProject.CreateProjectUserPermissions(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountProject++;
				New.Root(this.m_Root);
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectUserPermissionHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectUserPermissionHistory.</returns>
		internal ProjectUserPermissionHistory CreateProjectUserPermissionHistory(Root root, DataObjectBase Parent)
		{
			ProjectUserPermissionHistory New;
			New = this.m_FactoryProject.CreateProjectUserPermissionHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectUserPermissionHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectUserPermissionHistories.</returns>
		internal ProjectUserPermissionHistories CreateProjectUserPermissionHistories(Root root, DataObjectBase Parent)
		{
			ProjectUserPermissionHistories New;
			New = this.m_FactoryProject.CreateProjectUserPermissionHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectUserSetting.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectUserSetting.</returns>
		internal ProjectUserSetting CreateProjectUserSetting(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// A cache hit ignores Parent. The cached setting keeps the owner it was created with.
			ProjectUserSetting New = (ProjectUserSetting) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				New = this.m_FactoryProject.CreateProjectUserSetting(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountProject++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectUserSettings.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectUserSettings.</returns>
		internal ProjectUserSettings CreateProjectUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectUserSettings New;
			New = this.m_FactoryProject.CreateProjectUserSettings(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountProject++;
				New.Root(this.m_Root);
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectUserSettingHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectUserSettingHistory.</returns>
		internal ProjectUserSettingHistory CreateProjectUserSettingHistory(Root root, DataObjectBase Parent)
		{
			ProjectUserSettingHistory New;
			New = this.m_FactoryProject.CreateProjectUserSettingHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectUserSettingHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectUserSettingHistories.</returns>
		internal ProjectUserSettingHistories CreateProjectUserSettingHistories(Root root, DataObjectBase Parent)
		{
			ProjectUserSettingHistories New;
			New = this.m_FactoryProject.CreateProjectUserSettingHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountProject++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectVariable.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectVariable.</returns>
		internal ProjectVariable CreateProjectVariable(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// A cached variable with this ID short-circuits creation. The cast throws if the
			// cached object is not a ProjectVariable.
			ProjectVariable New = (ProjectVariable) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				// Variables and their value and role-value objects use the Variable factory and
				// counter.
				New = this.m_FactoryVariable.CreateProjectVariable(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountVariable++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectVariables.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectVariables.</returns>
		internal ProjectVariables CreateProjectVariables(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectVariables New;
			New = this.m_FactoryVariable.CreateProjectVariables(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountVariable++;
				New.Root(this.m_Root);
				// Variable collections are cached under a random ID and counted under Variable.
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectVariableHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectVariableHistory.</returns>
		internal ProjectVariableHistory CreateProjectVariableHistory(Root root, DataObjectBase Parent)
		{
			ProjectVariableHistory New;
			// Variable histories are counted under Variable once their root is set.
			New = this.m_FactoryVariable.CreateProjectVariableHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountVariable++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectVariableHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectVariableHistories.</returns>
		internal ProjectVariableHistories CreateProjectVariableHistories(Root root, DataObjectBase Parent)
		{
			ProjectVariableHistories New;
			New = this.m_FactoryVariable.CreateProjectVariableHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountVariable++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectVariableRoleValue.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectVariableRoleValue.</returns>
		internal ProjectVariableRoleValue CreateProjectVariableRoleValue(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// The lookup uses ID only. A role value is created and counted only when the cache has
			// none.
			ProjectVariableRoleValue New = (ProjectVariableRoleValue) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				New = this.m_FactoryVariable.CreateProjectVariableRoleValue(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountVariable++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectVariableRoleValues.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectVariableRoleValues.</returns>
		internal ProjectVariableRoleValues CreateProjectVariableRoleValues(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectVariableRoleValues New;
			New = this.m_FactoryVariable.CreateProjectVariableRoleValues(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountVariable++;
				New.Root(this.m_Root);
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectVariableRoleValueHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectVariableRoleValueHistory.</returns>
		internal ProjectVariableRoleValueHistory CreateProjectVariableRoleValueHistory(Root root, DataObjectBase Parent)
		{
			ProjectVariableRoleValueHistory New;
			New = this.m_FactoryVariable.CreateProjectVariableRoleValueHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountVariable++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectVariableRoleValueHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectVariableRoleValueHistories.</returns>
		internal ProjectVariableRoleValueHistories CreateProjectVariableRoleValueHistories(Root root, DataObjectBase Parent)
		{
			ProjectVariableRoleValueHistories New;
			New = this.m_FactoryVariable.CreateProjectVariableRoleValueHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountVariable++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectVariableValue.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectVariableValue.</returns>
		internal ProjectVariableValue CreateProjectVariableValue(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// A variable value is reused per ID, like every other keyed object in this class.
			ProjectVariableValue New = (ProjectVariableValue) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				New = this.m_FactoryVariable.CreateProjectVariableValue(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountVariable++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectVariableValues.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type ProjectVariableValues.</returns>
		internal ProjectVariableValues CreateProjectVariableValues(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectVariableValues New;
			New = this.m_FactoryVariable.CreateProjectVariableValues(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountVariable++;
				New.Root(this.m_Root);
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectVariableValueHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectVariableValueHistory.</returns>
		internal ProjectVariableValueHistory CreateProjectVariableValueHistory(Root root, DataObjectBase Parent)
		{
			ProjectVariableValueHistory New;
			New = this.m_FactoryVariable.CreateProjectVariableValueHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountVariable++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ProjectVariableValueHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ProjectVariableValueHistories.</returns>
		internal ProjectVariableValueHistories CreateProjectVariableValueHistories(Root root, DataObjectBase Parent)
		{
			ProjectVariableValueHistories New;
			New = this.m_FactoryVariable.CreateProjectVariableValueHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountVariable++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type RegisterredApplication.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type RegisterredApplication.</returns>
		internal RegisterredApplication CreateRegisterredApplication(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// A registered application already in the cache is returned without a call to the
			// Security factory.
			RegisterredApplication New = (RegisterredApplication) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				// Registered applications are created by the Security factory and counted under
				// Security.
				New = this.m_FactorySecurity.CreateRegisterredApplication(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountSecurity++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type RegisterredApplications.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type RegisterredApplications.</returns>
		internal RegisterredApplications CreateRegisterredApplications(DataObjectBase Parent, bool ReadOnly)
		{
			RegisterredApplications New;
			New = this.m_FactorySecurity.CreateRegisterredApplications(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountSecurity++;
				New.Root(this.m_Root);
				// Application collections are counted under Security and cached under a new Guid.
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type RegisterredApplicationHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type RegisterredApplicationHistory.</returns>
		internal RegisterredApplicationHistory CreateRegisterredApplicationHistory(Root root, DataObjectBase Parent)
		{
			RegisterredApplicationHistory New;
			// Application histories are counted under Security and never registered in the cache.
			New = this.m_FactorySecurity.CreateRegisterredApplicationHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountSecurity++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type RegisterredApplicationHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type RegisterredApplicationHistories.</returns>
		internal RegisterredApplicationHistories CreateRegisterredApplicationHistories(Root root, DataObjectBase Parent)
		{
			RegisterredApplicationHistories New;
			New = this.m_FactorySecurity.CreateRegisterredApplicationHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountSecurity++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type RegisterredRolePermission.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type RegisterredRolePermission.</returns>
		internal RegisterredRolePermission CreateRegisterredRolePermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			RegisterredRolePermission New = (RegisterredRolePermission) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				// Registered role permissions also go to the Security factory and counter, not the
				// Project counter used for ProjectRolePermission.
				New = this.m_FactorySecurity.CreateRegisterredRolePermission(Parent, ReadOnly);
				if (New != null)
				{
					this.m_ObjectCountSecurity++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type RegisterredRolePermissions.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type RegisterredRolePermissions.</returns>
		internal RegisterredRolePermissions CreateRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			RegisterredRolePermissions New;
			New = this.m_FactorySecurity.CreateRegisterredRolePermissions(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountSecurity++;
				New.Root(this.m_Root);
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type RegisterredRolePermissionHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type RegisterredRolePermissionHistory.</returns>
		internal RegisterredRolePermissionHistory CreateRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
		{
			RegisterredRolePermissionHistory New;
			New = this.m_FactorySecurity.CreateRegisterredRolePermissionHistory(Parent);
			if (New != null)
			{
				New.SetRoot(root);
				this.m_ObjectCountSecurity++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type RegisterredRolePermissionHistories.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type RegisterredRolePermissionHistories.</returns>
		internal RegisterredRolePermissionHistories CreateRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
		{
			RegisterredRolePermissionHistories New;
			// The factory produces a bare collection. Init must attach root and owner before use.
			New = this.m_FactorySecurity.CreateRegisterredRolePermissionHistories();
			if (New != null)
			{
				New.Init(root, Parent);
				this.m_ObjectCountSecurity++;
			}
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type Reporting.
		/// </summary>
		/// <param name="ID">The primary key of the object. If a object with this key is already in the memory, a reference to the object is returned. 
		/// If this is false ,no new object gets created.</param>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type Reporting.</returns>
		/// <param name="idType">Part of unique identification. Referenced object (ReportingType)</param>
		internal Reporting CreateReporting(System.Guid ID, System.Guid idType, DataCollectionBase Parent, bool ReadOnly)
		{
			// The cache is searched by ID only. idType is used only when the Reporting factory has
			// to build a new object, so a cached Reporting keeps its original type.
			Reporting New = (Reporting) m_Root.Cache.GetObject(ID);
			if (New == null)
			{
				// On a miss, the type key is forwarded after Parent and before ReadOnly, matching
				// the factory's parameter order rather than this method's.
				New = this.m_FactoryReporting.CreateReporting(Parent, idType, ReadOnly);
				if (New != null)
				{
					// Reportings are counted under Reporting, together with the task-user objects
					// that the same factory creates.
					this.m_ObjectCountReporting++;
					New.Root(this.m_Root);
					New.Identification(ID);
					this.m_Root.Cache.AddObject(New);
				};
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type Reportings.
		/// </summary>
		/// <param name="Parent">The object that owns this object.</param>
		/// <param name="ReadOnly">If true the object load the object as read only, this can reduce the memeory footprint.</param>
		/// <returns>a uninitialized object of the type Reportings.</returns>
		internal Reportings CreateReportings(DataObjectBase Parent, bool ReadOnly)
		{
			Reportings New;
			New = this.m_FactoryReporting.CreateReportings(Parent, ReadOnly);
			if (New != null)
			{
				this.m_ObjectCountReporting++;
				New.Root(this.m_Root);
				// Reporting collections get a random ID, so each call yields a separate cached
				// collection.
				New.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(New);
			};
			return New;
		}
		/// <summary>
		/// Create (Persistence) a new  object of the type ReportingHistory.
		/// </summary>
		/// <param name="root">The root of the object.</param>
		/// <param name="Parent">The object that owns this object. Mostly root.</param>
		/// <returns>a uninitialized object of the type ReportingHistory.</returns>
		internal ReportingHistory CreateReportingHistory(Root root, DataObjectBase Parent)
		{
			ReportingHistory New;
			// The single history receives its Parent from the factory. Only the root is set here,
			// so Parent is fixed at creation.
			New = this.m_FactoryReporting.CreateReportingHistory(Parent);
			if (New != null)
			{
				// As with every history, the root is set before counting, and the object stays out
				// of the cache.
				New.SetRoot(root);
				this.m_ObjectCountReporting++;
			}
			return New;
		}
	}

	#endregion
}
