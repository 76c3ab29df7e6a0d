/*
 * Builds the tree's data objects by passing each request to one of several specialised
 * sub-factories and then binding the result to the tree. Item types that take a Guid are first
 * looked up in m_Root.Cache, and a new object is made only when that lookup misses. A new item is
 * tied to m_Root, given the caller's ID and added to the cache, so a later request for the same ID
 * returns the existing instance. Collection types are built fresh on every call, given a new
 * random Guid and cached as well. History objects and history lists take the root as a parameter,
 * are bound through SetRoot or Init, and are neither identified nor cached. Each successful
 * creation raises the counter that belongs to the sub-factory used, and a null from a sub-factory
 * is returned unchanged.
 */
using System;
using System.Data.SqlClient;

namespace AlnoLix.Tree
{
	public sealed partial class ClassFactoryManager
	{
		//========================================================================================
		// AII - CLASS FACTORY - CREATION FUNCTION
		//========================================================================================
		
		internal ModelViewHistory CreateModelViewHistory(Root root, DataObjectBase Parent)
		{
			// The modelling sub-factory receives Parent directly. The root is applied afterwards
			// and comes from the root argument, not from m_Root, so a history can be bound to a
			// root other than the manager's own.
			ModelViewHistory aObjectToReturn = m_FactoryModelling.CreateModelViewHistory(Parent);
			
			// When the sub-factory returns null, binding and counting are both skipped and the
			// caller receives null, so callers must check the result before using it.
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				// Counts only objects actually created here. m_ObjectCountModelling is shared with
				// the project command methods further down, which use the same sub-factory.
				m_ObjectCountModelling++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Unlike the single history, the list is built with no arguments and receives both root
		/// and Parent through Init. Until Init runs it has neither a root nor a parent.
		/// </summary>
		internal ModelViewHistories CreateModelViewHistories(Root root, DataObjectBase Parent)
		{
			ModelViewHistories aObjectToReturn = m_FactoryModelling.CreateModelViewHistories();
			
			if(aObjectToReturn != null)
			{
				// Init has to run before the list is returned; a list taken straight from the
				// sub-factory would carry no root and no parent.
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountModelling++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Returns the cached Permission for ID when there is one. Parent and ReadOnly reach the
		/// sub-factory only on a miss, so on a hit they have no effect.
		/// </summary>
		internal Permission CreatePermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// The explicit cast throws InvalidCastException if the cache holds an object of
			// another type under this ID. A null from GetObject casts to null, which sends control
			// into the creation branch.
			Permission aObjectToReturn = (Permission)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactorySecurity.CreatePermission(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					// Raised only on a cache miss, so repeated requests for one ID count once.
					// Example: the counter is 5, two calls with the same ID run, the first creates
					// and sets it to 6, the second hits the cache and leaves it at 6.
					m_ObjectCountSecurity++;
				
					// The object is bound to the root and given its ID before AddObject, so the
					// cache is handed an object that already carries ID.
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Collections skip the cache lookup entirely. Each call yields a new Permissions with its
		/// own Guid: two calls give two distinct instances, two cache entries and a counter raised
		/// by 2.
		/// </summary>
		internal Permissions CreatePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			Permissions aObjectToReturn = m_FactorySecurity.CreatePermissions(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountSecurity++;
			
				aObjectToReturn.Root(this.m_Root);
				// Guid.NewGuid gives a random ID, so the caller cannot choose it in advance and
				// cannot fetch this collection back by an ID of its own.
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Same steps as the model view history, but counted against the security sub-factory.
		/// There is no ID and no cache entry, so every call builds a new object.
		/// </summary>
		internal PermissionHistory CreatePermissionHistory(Root root, DataObjectBase Parent)
		{
			PermissionHistory aObjectToReturn = m_FactorySecurity.CreatePermissionHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountSecurity++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Parent is not given to the security sub-factory here; it arrives only through Init,
		/// together with root.
		/// </summary>
		internal PermissionHistories CreatePermissionHistories(Root root, DataObjectBase Parent)
		{
			PermissionHistories aObjectToReturn = m_FactorySecurity.CreatePermissionHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountSecurity++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Permission types follow the lookup-then-create path. When the cache already holds ID,
		/// that object is returned whatever ReadOnly is passed.
		/// </summary>
		internal PermissionType CreatePermissionType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			PermissionType aObjectToReturn = (PermissionType)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactorySecurity.CreatePermissionType(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountSecurity++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Parent is a DataObjectBase here, while the item method takes a DataCollectionBase. An
		/// item is created under a collection, and a collection under an object.
		/// </summary>
		internal PermissionTypes CreatePermissionTypes(DataObjectBase Parent, bool ReadOnly)
		{
			PermissionTypes aObjectToReturn = m_FactorySecurity.CreatePermissionTypes(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountSecurity++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Project items come from m_FactoryProject and count under m_ObjectCountProject. Project
		/// contents, content updates, preferred roles and roles in this file use the same
		/// sub-factory and counter.
		/// </summary>
		internal Project CreateProject(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// m_Root must already be set, because the lookup dereferences m_Root.Cache before
			// anything else is tried.
			Project aObjectToReturn = (Project)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryProject.CreateProject(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					// The counter rises before the object is bound and cached. If Root,
					// Identification or AddObject throws, the count still includes an object the
					// caller never receives.
					m_ObjectCountProject++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Each Projects collection is cached under a fresh Guid, so calling this repeatedly adds
		/// one cache entry per call.
		/// </summary>
		internal Projects CreateProjects(DataObjectBase Parent, bool ReadOnly)
		{
			Projects aObjectToReturn = m_FactoryProject.CreateProjects(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountProject++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// The project history is bound with SetRoot(root), unlike the cached types, which are
		/// bound with Root(this.m_Root).
		/// </summary>
		internal ProjectHistory CreateProjectHistory(Root root, DataObjectBase Parent)
		{
			ProjectHistory aObjectToReturn = m_FactoryProject.CreateProjectHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountProject++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The list is initialised with the given root and parent. None of the history methods read
		/// m_Root, so they work from whatever root the caller supplies.
		/// </summary>
		internal ProjectHistories CreateProjectHistories(Root root, DataObjectBase Parent)
		{
			ProjectHistories aObjectToReturn = m_FactoryProject.CreateProjectHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountProject++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Project alias items are produced by the database source sub-factory. They count under
		/// m_ObjectCountDatabaseSource, not under the project counter.
		/// </summary>
		internal ProjectAlias CreateProjectAlias(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectAlias aObjectToReturn = (ProjectAlias)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryDatabaseSource.CreateProjectAlias(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountDatabaseSource++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// ProjectAliass is used as declared. It goes through the same database source sub-factory
		/// and counter as the alias item, but it always gets a new Guid.
		/// </summary>
		internal ProjectAliass CreateProjectAliass(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectAliass aObjectToReturn = m_FactoryDatabaseSource.CreateProjectAliass(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountDatabaseSource++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// The alias history takes Parent in the sub-factory call and root only afterwards through
		/// SetRoot.
		/// </summary>
		internal ProjectAliasHistory CreateProjectAliasHistory(Root root, DataObjectBase Parent)
		{
			ProjectAliasHistory aObjectToReturn = m_FactoryDatabaseSource.CreateProjectAliasHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountDatabaseSource++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Each call returns a new, uncached list, so two lists built for the same parent are
		/// separate objects.
		/// </summary>
		internal ProjectAliasHistories CreateProjectAliasHistories(Root root, DataObjectBase Parent)
		{
			ProjectAliasHistories aObjectToReturn = m_FactoryDatabaseSource.CreateProjectAliasHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountDatabaseSource++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// On a hit the cached ProjectCacheType is returned and m_ObjectCountDatabaseSource is left
		/// alone. Example: the cache holds ID and the counter is 12, so the call returns that
		/// object and the counter stays at 12.
		/// </summary>
		internal ProjectCacheType CreateProjectCacheType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectCacheType aObjectToReturn = (ProjectCacheType)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryDatabaseSource.CreateProjectCacheType(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountDatabaseSource++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Builds a new cache type collection on each call, with no lookup, and registers it under
		/// a newly generated Guid.
		/// </summary>
		internal ProjectCacheTypes CreateProjectCacheTypes(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectCacheTypes aObjectToReturn = m_FactoryDatabaseSource.CreateProjectCacheTypes(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountDatabaseSource++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Calculation items are built by m_FactoryList and counted under m_ObjectCountList, the
		/// same pair used by project lists and list types.
		/// </summary>
		internal ProjectCalculation CreateProjectCalculation(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectCalculation aObjectToReturn = (ProjectCalculation)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryList.CreateProjectCalculation(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountList++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Two calls with the same Parent still produce two collections, because nothing here
		/// checks the cache before creating.
		/// </summary>
		internal ProjectCalculations CreateProjectCalculations(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectCalculations aObjectToReturn = m_FactoryList.CreateProjectCalculations(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountList++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Calculation histories count toward m_ObjectCountList even though they are never cached,
		/// so that counter covers more objects than the cache holds.
		/// </summary>
		internal ProjectCalculationHistory CreateProjectCalculationHistory(Root root, DataObjectBase Parent)
		{
			ProjectCalculationHistory aObjectToReturn = m_FactoryList.CreateProjectCalculationHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountList++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The list sub-factory builds the history list empty, and Init then supplies root and
		/// Parent.
		/// </summary>
		internal ProjectCalculationHistories CreateProjectCalculationHistories(Root root, DataObjectBase Parent)
		{
			ProjectCalculationHistories aObjectToReturn = m_FactoryList.CreateProjectCalculationHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountList++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Project commands go to the modelling sub-factory and share m_ObjectCountModelling with
		/// the model view history methods at the top.
		/// </summary>
		internal ProjectCommand CreateProjectCommand(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectCommand aObjectToReturn = (ProjectCommand)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				// Reached only when GetObject returned null for ID, so an existing command is
				// never replaced by a new one.
				aObjectToReturn = m_FactoryModelling.CreateProjectCommand(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountModelling++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// The collection's Guid comes from Guid.NewGuid and not from the caller, so the collection
		/// can be found in the cache only through a reference the caller keeps.
		/// </summary>
		internal ProjectCommands CreateProjectCommands(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectCommands aObjectToReturn = m_FactoryModelling.CreateProjectCommands(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountModelling++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Command histories are built by the modelling sub-factory from Parent and then bound to
		/// the supplied root.
		/// </summary>
		internal ProjectCommandHistory CreateProjectCommandHistory(Root root, DataObjectBase Parent)
		{
			ProjectCommandHistory aObjectToReturn = m_FactoryModelling.CreateProjectCommandHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountModelling++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The command history list gets root and Parent only through Init, after the sub-factory
		/// has built it without arguments.
		/// </summary>
		internal ProjectCommandHistories CreateProjectCommandHistories(Root root, DataObjectBase Parent)
		{
			ProjectCommandHistories aObjectToReturn = m_FactoryModelling.CreateProjectCommandHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountModelling++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The consolidation types are the only ones here made by m_FactoryApplicationData, and
		/// they are the only ones that raise m_ObjectCountApplicationData.
		/// </summary>
		internal ProjectConsolidation CreateProjectConsolidation(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectConsolidation aObjectToReturn = (ProjectConsolidation)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryApplicationData.CreateProjectConsolidation(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountApplicationData++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Consolidation collections are created and cached on every call; only the item method
		/// reuses cached objects.
		/// </summary>
		internal ProjectConsolidations CreateProjectConsolidations(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectConsolidations aObjectToReturn = m_FactoryApplicationData.CreateProjectConsolidations(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountApplicationData++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// A null from the application data sub-factory is returned without a SetRoot call and
		/// without counting.
		/// </summary>
		internal ProjectConsolidationHistory CreateProjectConsolidationHistory(Root root, DataObjectBase Parent)
		{
			ProjectConsolidationHistory aObjectToReturn = m_FactoryApplicationData.CreateProjectConsolidationHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountApplicationData++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The history list is counted under m_ObjectCountApplicationData once Init has run.
		/// </summary>
		internal ProjectConsolidationHistories CreateProjectConsolidationHistories(Root root, DataObjectBase Parent)
		{
			ProjectConsolidationHistories aObjectToReturn = m_FactoryApplicationData.CreateProjectConsolidationHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountApplicationData++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Content items are taken from the cache by ID, or else built by m_FactoryProject and
		/// counted under m_ObjectCountProject.
		/// </summary>
		internal ProjectContent CreateProjectContent(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectContent aObjectToReturn = (ProjectContent)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryProject.CreateProjectContent(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountProject++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Content collections are not looked up first: every call adds a new cache entry under a
		/// new Guid.
		/// </summary>
		internal ProjectContents CreateProjectContents(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectContents aObjectToReturn = m_FactoryProject.CreateProjectContents(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountProject++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// The content history gets its root from the argument and is not registered in
		/// m_Root.Cache.
		/// </summary>
		internal ProjectContentHistory CreateProjectContentHistory(Root root, DataObjectBase Parent)
		{
			ProjectContentHistory aObjectToReturn = m_FactoryProject.CreateProjectContentHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountProject++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The content history list is built empty by the project sub-factory and then bound to
		/// root and Parent.
		/// </summary>
		internal ProjectContentHistories CreateProjectContentHistories(Root root, DataObjectBase Parent)
		{
			ProjectContentHistories aObjectToReturn = m_FactoryProject.CreateProjectContentHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountProject++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Content update items reuse a cached object when ID is present; otherwise ReadOnly and
		/// Parent go to the project sub-factory.
		/// </summary>
		internal ProjectContentUpdate CreateProjectContentUpdate(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectContentUpdate aObjectToReturn = (ProjectContentUpdate)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryProject.CreateProjectContentUpdate(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountProject++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// The collection is bound to m_Root, not to a root argument, so it always belongs to the
		/// manager's own tree.
		/// </summary>
		internal ProjectContentUpdates CreateProjectContentUpdates(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectContentUpdates aObjectToReturn = m_FactoryProject.CreateProjectContentUpdates(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountProject++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Content update histories take Parent when they are made and the root afterwards.
		/// </summary>
		internal ProjectContentUpdateHistory CreateProjectContentUpdateHistory(Root root, DataObjectBase Parent)
		{
			ProjectContentUpdateHistory aObjectToReturn = m_FactoryProject.CreateProjectContentUpdateHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountProject++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The content update history list is made without arguments and receives root and Parent
		/// through Init.
		/// </summary>
		internal ProjectContentUpdateHistories CreateProjectContentUpdateHistories(Root root, DataObjectBase Parent)
		{
			ProjectContentUpdateHistories aObjectToReturn = m_FactoryProject.CreateProjectContentUpdateHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountProject++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Cube attribute items belong to the database source group, so a miss raises
		/// m_ObjectCountDatabaseSource.
		/// </summary>
		internal ProjectCubeAttribute CreateProjectCubeAttribute(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectCubeAttribute aObjectToReturn = (ProjectCubeAttribute)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryDatabaseSource.CreateProjectCubeAttribute(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountDatabaseSource++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// A fresh collection and a fresh Guid come with every call, even for the same Parent and
		/// ReadOnly.
		/// </summary>
		internal ProjectCubeAttributes CreateProjectCubeAttributes(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectCubeAttributes aObjectToReturn = m_FactoryDatabaseSource.CreateProjectCubeAttributes(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountDatabaseSource++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Cube attribute histories stay outside the cache and carry no ID set here.
		/// </summary>
		internal ProjectCubeAttributeHistory CreateProjectCubeAttributeHistory(Root root, DataObjectBase Parent)
		{
			ProjectCubeAttributeHistory aObjectToReturn = m_FactoryDatabaseSource.CreateProjectCubeAttributeHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountDatabaseSource++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Builds the history list and then hands it root and Parent through Init.
		/// </summary>
		internal ProjectCubeAttributeHistories CreateProjectCubeAttributeHistories(Root root, DataObjectBase Parent)
		{
			ProjectCubeAttributeHistories aObjectToReturn = m_FactoryDatabaseSource.CreateProjectCubeAttributeHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountDatabaseSource++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Takes a second Guid, idIDDatabaseProvider, which is used only on a miss. A cached data
		/// source is returned as it is, even if it was created with a different provider ID.
		/// </summary>
		internal ProjectDataSource CreateProjectDataSource(Guid ID, Guid idIDDatabaseProvider, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectDataSource aObjectToReturn = (ProjectDataSource)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				// The argument order differs from this method's signature: the sub-factory takes
				// Parent first, then the provider ID, then ReadOnly.
				aObjectToReturn = m_FactoryDatabaseSource.CreateProjectDataSource(Parent, idIDDatabaseProvider, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountDatabaseSource++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Data source collections skip the lookup and get a random Guid, so each call adds exactly
		/// one cache entry.
		/// </summary>
		internal ProjectDataSources CreateProjectDataSources(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectDataSources aObjectToReturn = m_FactoryDatabaseSource.CreateProjectDataSources(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountDatabaseSource++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// The data source history is bound to the root argument and counted under the database
		/// source counter.
		/// </summary>
		internal ProjectDataSourceHistory CreateProjectDataSourceHistory(Root root, DataObjectBase Parent)
		{
			ProjectDataSourceHistory aObjectToReturn = m_FactoryDatabaseSource.CreateProjectDataSourceHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountDatabaseSource++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The list is built without arguments and receives root and Parent through Init.
		/// </summary>
		internal ProjectDataSourceHistories CreateProjectDataSourceHistories(Root root, DataObjectBase Parent)
		{
			ProjectDataSourceHistories aObjectToReturn = m_FactoryDatabaseSource.CreateProjectDataSourceHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountDatabaseSource++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Data source setting items are found by ID first; the database source sub-factory is used
		/// only when the lookup returns null.
		/// </summary>
		internal ProjectDataSourceSetting CreateProjectDataSourceSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectDataSourceSetting aObjectToReturn = (ProjectDataSourceSetting)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryDatabaseSource.CreateProjectDataSourceSetting(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountDatabaseSource++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Setting collections are new on every call and are cached under Guid.NewGuid.
		/// </summary>
		internal ProjectDataSourceSettings CreateProjectDataSourceSettings(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectDataSourceSettings aObjectToReturn = m_FactoryDatabaseSource.CreateProjectDataSourceSettings(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountDatabaseSource++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Setting histories are counted when created, but they are not cached and get no ID here.
		/// </summary>
		internal ProjectDataSourceSettingHistory CreateProjectDataSourceSettingHistory(Root root, DataObjectBase Parent)
		{
			ProjectDataSourceSettingHistory aObjectToReturn = m_FactoryDatabaseSource.CreateProjectDataSourceSettingHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountDatabaseSource++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The setting history list gets its root and parent only through Init.
		/// </summary>
		internal ProjectDataSourceSettingHistories CreateProjectDataSourceSettingHistories(Root root, DataObjectBase Parent)
		{
			ProjectDataSourceSettingHistories aObjectToReturn = m_FactoryDatabaseSource.CreateProjectDataSourceSettingHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountDatabaseSource++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Dimension attribute items follow the database source lookup-then-create path, including
		/// the cast that throws when the cached type is wrong.
		/// </summary>
		internal ProjectDimensionAttribute CreateProjectDimensionAttribute(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectDimensionAttribute aObjectToReturn = (ProjectDimensionAttribute)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryDatabaseSource.CreateProjectDimensionAttribute(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountDatabaseSource++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Each call returns a separate dimension attribute collection under a new Guid.
		/// </summary>
		internal ProjectDimensionAttributes CreateProjectDimensionAttributes(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectDimensionAttributes aObjectToReturn = m_FactoryDatabaseSource.CreateProjectDimensionAttributes(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountDatabaseSource++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Dimension attribute histories are bound to the supplied root rather than m_Root.
		/// </summary>
		internal ProjectDimensionAttributeHistory CreateProjectDimensionAttributeHistory(Root root, DataObjectBase Parent)
		{
			ProjectDimensionAttributeHistory aObjectToReturn = m_FactoryDatabaseSource.CreateProjectDimensionAttributeHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountDatabaseSource++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The history list is built empty and then given root and Parent through Init.
		/// </summary>
		internal ProjectDimensionAttributeHistories CreateProjectDimensionAttributeHistories(Root root, DataObjectBase Parent)
		{
			ProjectDimensionAttributeHistories aObjectToReturn = m_FactoryDatabaseSource.CreateProjectDimensionAttributeHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountDatabaseSource++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Language items come from m_FactorySharedString and count under
		/// m_ObjectCountSharedString. A cache hit returns the stored language unchanged.
		/// </summary>
		internal ProjectLanguage CreateProjectLanguage(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectLanguage aObjectToReturn = (ProjectLanguage)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactorySharedString.CreateProjectLanguage(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountSharedString++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Language collections are created on every call, so repeated calls with one Parent yield
		/// separate cached collections.
		/// </summary>
		internal ProjectLanguages CreateProjectLanguages(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectLanguages aObjectToReturn = m_FactorySharedString.CreateProjectLanguages(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountSharedString++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Language histories are counted under m_ObjectCountSharedString but never enter the
		/// cache.
		/// </summary>
		internal ProjectLanguageHistory CreateProjectLanguageHistory(Root root, DataObjectBase Parent)
		{
			ProjectLanguageHistory aObjectToReturn = m_FactorySharedString.CreateProjectLanguageHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountSharedString++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The history list is made by the shared string sub-factory without arguments and gets
		/// root and Parent through Init.
		/// </summary>
		internal ProjectLanguageHistories CreateProjectLanguageHistories(Root root, DataObjectBase Parent)
		{
			ProjectLanguageHistories aObjectToReturn = m_FactorySharedString.CreateProjectLanguageHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountSharedString++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// idIDProjectListType reaches the list sub-factory only on a miss. A cached list for ID is
		/// returned even if it was built with another list type ID.
		/// </summary>
		internal ProjectList CreateProjectList(Guid ID, Guid idIDProjectListType, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectList aObjectToReturn = (ProjectList)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryList.CreateProjectList(Parent, idIDProjectListType, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountList++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// A ProjectLists collection gets a new Guid on each call and is counted under
		/// m_ObjectCountList.
		/// </summary>
		internal ProjectLists CreateProjectLists(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectLists aObjectToReturn = m_FactoryList.CreateProjectLists(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountList++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// List histories are bound to the supplied root and are not identified or cached here.
		/// </summary>
		internal ProjectListHistory CreateProjectListHistory(Root root, DataObjectBase Parent)
		{
			ProjectListHistory aObjectToReturn = m_FactoryList.CreateProjectListHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountList++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The list history list gets its root and parent only through Init.
		/// </summary>
		internal ProjectListHistories CreateProjectListHistories(Root root, DataObjectBase Parent)
		{
			ProjectListHistories aObjectToReturn = m_FactoryList.CreateProjectListHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountList++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// List type items are found by ID or else created by m_FactoryList, which raises
		/// m_ObjectCountList once per new object.
		/// </summary>
		internal ProjectListType CreateProjectListType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectListType aObjectToReturn = (ProjectListType)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryList.CreateProjectListType(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountList++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// List type collections are created without a lookup and cached under a random Guid.
		/// </summary>
		internal ProjectListTypes CreateProjectListTypes(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectListTypes aObjectToReturn = m_FactoryList.CreateProjectListTypes(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountList++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Media type items come from m_FactorySharedMedia and count under
		/// m_ObjectCountSharedMedia, the only types here that use that pair.
		/// </summary>
		internal ProjectMediaType CreateProjectMediaType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectMediaType aObjectToReturn = (ProjectMediaType)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactorySharedMedia.CreateProjectMediaType(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountSharedMedia++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Each call builds and caches a new media type collection with its own Guid.
		/// </summary>
		internal ProjectMediaTypes CreateProjectMediaTypes(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectMediaTypes aObjectToReturn = m_FactorySharedMedia.CreateProjectMediaTypes(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountSharedMedia++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Preferred role items reuse the cached object for ID; only a miss calls the project
		/// sub-factory and raises m_ObjectCountProject.
		/// </summary>
		internal ProjectPreferredRole CreateProjectPreferredRole(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectPreferredRole aObjectToReturn = (ProjectPreferredRole)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryProject.CreateProjectPreferredRole(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountProject++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Preferred role collections are never reused; each call produces and caches another one.
		/// </summary>
		internal ProjectPreferredRoles CreateProjectPreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectPreferredRoles aObjectToReturn = m_FactoryProject.CreateProjectPreferredRoles(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountProject++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Preferred role histories take the root argument and are returned without an ID or a
		/// cache entry.
		/// </summary>
		internal ProjectPreferredRoleHistory CreateProjectPreferredRoleHistory(Root root, DataObjectBase Parent)
		{
			ProjectPreferredRoleHistory aObjectToReturn = m_FactoryProject.CreateProjectPreferredRoleHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountProject++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The history list is built empty and then given root and Parent through Init.
		/// </summary>
		internal ProjectPreferredRoleHistories CreateProjectPreferredRoleHistories(Root root, DataObjectBase Parent)
		{
			ProjectPreferredRoleHistories aObjectToReturn = m_FactoryProject.CreateProjectPreferredRoleHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountProject++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// ProjectRegisterredRolePermission is used as declared. It is made by the security
		/// sub-factory and counted under m_ObjectCountSecurity, like Permission and PermissionType.
		/// </summary>
		internal ProjectRegisterredRolePermission CreateProjectRegisterredRolePermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectRegisterredRolePermission aObjectToReturn = (ProjectRegisterredRolePermission)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactorySecurity.CreateProjectRegisterredRolePermission(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountSecurity++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Its collection gets a new Guid per call and is cached at once, so no lookup can return
		/// an earlier one.
		/// </summary>
		internal ProjectRegisterredRolePermissions CreateProjectRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectRegisterredRolePermissions aObjectToReturn = m_FactorySecurity.CreateProjectRegisterredRolePermissions(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountSecurity++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// These histories are bound to the supplied root and count toward m_ObjectCountSecurity.
		/// </summary>
		internal ProjectRegisterredRolePermissionHistory CreateProjectRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
		{
			ProjectRegisterredRolePermissionHistory aObjectToReturn = m_FactorySecurity.CreateProjectRegisterredRolePermissionHistory(Parent);
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.SetRoot(root);
				m_ObjectCountSecurity++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// The history list receives root and Parent only through Init, after the security
		/// sub-factory has built it.
		/// </summary>
		internal ProjectRegisterredRolePermissionHistories CreateProjectRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
		{
			ProjectRegisterredRolePermissionHistories aObjectToReturn = m_FactorySecurity.CreateProjectRegisterredRolePermissionHistories();
			
			if(aObjectToReturn != null)
			{
				aObjectToReturn.Init(root, Parent);
				m_ObjectCountSecurity++;
			}
	
			return aObjectToReturn;
		}
		/// <summary>
		/// Role items return the cached instance for ID when there is one; otherwise the project
		/// sub-factory builds one, which is counted, bound to m_Root, identified and cached.
		/// </summary>
		internal ProjectRole CreateProjectRole(Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			ProjectRole aObjectToReturn = (ProjectRole)this.m_Root.Cache.GetObject(ID);
			if(aObjectToReturn == null)
			{
				aObjectToReturn = m_FactoryProject.CreateProjectRole(Parent, ReadOnly);
				
				if(aObjectToReturn != null)
				{
					m_ObjectCountProject++;
				
					aObjectToReturn.Root(this.m_Root);
					aObjectToReturn.Identification(ID);
					this.m_Root.Cache.AddObject(aObjectToReturn);
				}
			}
			return aObjectToReturn;
		}
		/// <summary>
		/// Role collections follow the collection path: no lookup, a new Guid and a cache entry on
		/// every call.
		/// </summary>
		internal ProjectRoles CreateProjectRoles(DataObjectBase Parent, bool ReadOnly)
		{
			ProjectRoles aObjectToReturn = m_FactoryProject.CreateProjectRoles(Parent, ReadOnly);
			
			if(aObjectToReturn != null)
			{
				m_ObjectCountProject++;
			
				aObjectToReturn.Root(this.m_Root);
				aObjectToReturn.Identification(Guid.NewGuid());
				this.m_Root.Cache.AddObject(aObjectToReturn);
			}
			return aObjectToReturn;
		}
	}
}
