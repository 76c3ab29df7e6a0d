#region File Header

//---------------------------------------------------------------------
//
// File="ClassFactoryManager.cs"
//
// Version="1.11.1.0"
//
// Date="Sunday, June 23, 2013 7:51:40 AM"
//
//---------------------------------------------------------------------
#endregion
using System;

using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects {
	/// <summary> ZalneZa.Repository.Metadata.Objects.ClassFactoryManager class
	/// </summary>
	/// <remarks> Version="1.11.1.0"
	/// </remarks>
	public sealed partial class ClassFactoryManager
	{
		#region Reporting.ReportingBookUserSettingHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingBookUserSettingHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingBookUserSettingHistory instance
		/// 
		/// </returns>
		internal ReportingBookUserSettingHistory CreateReportingBookUserSettingHistory(Repository repository, DataObjectBase parent)
		{
            // Builds one history entry. The Reporting factory receives the parent when it
            // constructs the object. Init then receives the repository the caller passed in, not
            // this manager's own _repository, so the entry is bound to whichever repository
            // instance the caller supplies.
            ReportingBookUserSettingHistory value = _factoryReporting.CreateReportingBookUserSettingHistory(parent);
            
			if (value != null)
			{
				// Init runs before the in-use flag is set. If Init throws, the flag keeps its
				// previous value and the caller never receives the partly built object.
				value.Init(repository);
				
				// Records that the Reporting factory has produced an object. No method in this
				// part of the class resets it, so after any successful Reporting creator call it
				// stays true.
				_factoryInUseReporting = true;
			}
			
			// When the factory returns null, null goes straight back to the caller, Init is not
			// called and the flag is unchanged.
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingBookUserSettingHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingBookUserSettingHistories instance 
		/// </returns>
		internal ReportingBookUserSettingHistories CreateReportingBookUserSettingHistories(Repository repository, DataObjectBase parent)
		{
			// The collection is constructed without arguments. It only learns its parent through
			// Init(repository, parent) below, so the parent link does not exist until that call
			// succeeds.
			ReportingBookUserSettingHistories value = _factoryReporting.CreateReportingBookUserSettingHistories();
			
			if (value != null)
			{
				// Both the caller's repository and the parent arrive here together. The parent
				// given to this method therefore reaches the object only through Init, never
				// through the factory.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			// A null factory result is passed back as null, with the flag left as it was.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingFolder class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolder instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolder instance
		/// 
		/// </returns>
		internal ReportingFolder CreateReportingFolder(ObjectId id, ObjectId idIDReportingFolderType)
		{
            // The folder is built inside a delegate handed to the repository cache together with
            // id. The factory, the flag and Init therefore run only when the cache invokes the
            // delegate, and the caller always gets whatever the cache returns for id. The closure
            // captures both ids: the folder type id goes to the factory, while id goes only to
            // Init and to the cache key.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                // Only this creator and the report creator pass a type id into the factory. The
                // other cached creators call their factory with no arguments.
                ReportingFolder value = _factoryReporting.CreateReportingFolder(idIDReportingFolderType);
			
			    if (value != null)
			    {
				    // In the cached creators the flag is set before Init, the reverse of the
				    // history creators. A throwing Init therefore still leaves the flag true.
				    _factoryInUseReporting = true;
				
				    // Init binds the folder to this manager's _repository and to id. Because the
				    // same id is the cache key, the object's id and the key it is stored under
				    // always match.
				    value.Init(_repository, id);
			    }
			
			    // When the factory yields null, the delegate hands null to the cache. This method
			    // returns the cache's result without further checks.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolders instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolders instance 
		/// </returns>
		internal ReportingFolders CreateReportingFolders(DataObjectBase parent, bool isTemporary)
		{
			// Collection creators give parent to the factory and isTemporary to Init. They bind to
			// this manager's _repository rather than to a repository supplied by the caller.
			ReportingFolders value = _factoryReporting.CreateReportingFolders(parent);
			
			if (value != null)
			{
				// The flag is set before Init here as well. If Init fails after this line, the
				// Reporting factory still counts as in use.
				_factoryInUseReporting = true;
				
				// isTemporary is forwarded unchanged. This method gives it no meaning of its own.
				value.Init(_repository, isTemporary);
			}
			
			// The collection is returned directly and never goes through the repository cache.
			// Each call with the same parent yields a separate factory result.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingFolderHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderHistory instance
		/// 
		/// </returns>
		internal ReportingFolderHistory CreateReportingFolderHistory(Repository repository, DataObjectBase parent)
		{
            // Same shape as the other history creators: the parent goes to the factory, and the
            // caller's repository goes to Init.
            ReportingFolderHistory value = _factoryReporting.CreateReportingFolderHistory(parent);
            
			if (value != null)
			{
				// Init takes only the repository, because the parent was already supplied at
				// construction on the line above.
				value.Init(repository);
				
				// The flag is raised only after Init returns normally.
				_factoryInUseReporting = true;
			}
			
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderHistories instance 
		/// </returns>
		internal ReportingFolderHistories CreateReportingFolderHistories(Repository repository, DataObjectBase parent)
		{
			// The folder history collection gets its parent through Init rather than through the
			// factory, unlike the single folder history above.
			ReportingFolderHistories value = _factoryReporting.CreateReportingFolderHistories();
			
			if (value != null)
			{
				// If Init throws here, the exception reaches the caller and the flag stays
				// unchanged.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingFolderPrint class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderPrint instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderPrint instance
		/// 
		/// </returns>
		internal ReportingFolderPrint CreateReportingFolderPrint(ObjectId id)
		{
            // Cached by id alone. The factory takes no arguments, so id reaches the object only
            // through Init inside the delegate.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingFolderPrint value = _factoryReporting.CreateReportingFolderPrint();
			
			    if (value != null)
			    {
				    // The flag is set inside the delegate, so it changes only on calls where the
				    // cache actually invokes the delegate.
				    _factoryInUseReporting = true;
				
				    // Uses the manager's _repository captured by the closure, not a parameter.
				    // This method has no repository parameter.
				    value.Init(_repository, id);
			    }
			
			    // A null result is returned to the cache as is.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderPrints instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderPrints instance 
		/// </returns>
		internal ReportingFolderPrints CreateReportingFolderPrints(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes into the factory, and isTemporary into Init. Nothing here consults
			// the cache, even though the single print objects are cached.
			ReportingFolderPrints value = _factoryReporting.CreateReportingFolderPrints(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// The manager's own repository is bound here. Callers cannot redirect it to
				// another repository.
				value.Init(_repository, isTemporary);
			}
			
			return value;
		}
		
		#endregion

        #region Reporting.ReportingFolderPrintHistory class

        /// <summary> 
        /// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderPrintHistory instance
        /// </summary>
        /// <returns> 
        /// ZalneZa.Repository.Metadata.Objects.ReportingFolderPrintHistory instance
        /// 
        /// </returns>
        internal ReportingFolderPrintHistory CreateReportingFolderPrintHistory(Repository repository, DataObjectBase parent)
        {
            // The print history entry follows the history pattern: the parent goes to the factory,
            // and the caller's repository goes to Init.
            ReportingFolderPrintHistory value = _factoryReporting.CreateReportingFolderPrintHistory(parent);
            
            if (value != null)
            {
                // Init completes before the flag changes. A failure here leaves the flag
                // untouched.
                value.Init(repository);
                
                _factoryInUseReporting = true;
            }
            
            // The caller receives null when the factory declined to create the entry.
            return value;
        }

        /// <summary> 
        /// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderPrintHistories instance 
        /// </summary>
        /// <returns> 
        /// ZalneZa.Repository.Metadata.Objects.ReportingFolderPrintHistories instance 
        /// </returns>
        internal ReportingFolderPrintHistories CreateReportingFolderPrintHistories(Repository repository, DataObjectBase parent)
        {
            // Parentless construction is followed by Init(repository, parent). The order matters
            // because the object has no parent until Init runs.
            ReportingFolderPrintHistories value = _factoryReporting.CreateReportingFolderPrintHistories();
            
            if (value != null)
            {
                value.Init(repository, parent);
                
                // Set only after Init returns. A null factory result skips both lines.
                _factoryInUseReporting = true;
            }
            
            return value;
        }
		
		#endregion
		
		#region Reporting.ReportingFolderRolePermission class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderRolePermission instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderRolePermission instance
		/// 
		/// </returns>
		internal ReportingFolderRolePermission CreateReportingFolderRolePermission(ObjectId id)
		{
            // Role permissions are cached per id. The cache call decides whether the delegate, and
            // therefore the factory, runs at all.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingFolderRolePermission value = _factoryReporting.CreateReportingFolderRolePermission();
			
			    if (value != null)
			    {
				    // Because the flag is set inside the delegate, a call whose delegate is not
				    // invoked leaves the flag as it was.
				    _factoryInUseReporting = true;
				
				    // The id that keys the cache entry is the same id given to Init.
				    value.Init(_repository, id);
			    }
			
			    // A null from the factory becomes the delegate's result.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderRolePermissions instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderRolePermissions instance 
		/// </returns>
		internal ReportingFolderRolePermissions CreateReportingFolderRolePermissions(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, so this collection is tied to its owner from
			// construction onward.
			ReportingFolderRolePermissions value = _factoryReporting.CreateReportingFolderRolePermissions(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// isTemporary is passed through without interpretation.
				value.Init(_repository, isTemporary);
			}
			
			// The result is returned uncached, null included.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingFolderRolePermissionHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderRolePermissionHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderRolePermissionHistory instance
		/// 
		/// </returns>
		internal ReportingFolderRolePermissionHistory CreateReportingFolderRolePermissionHistory(Repository repository, DataObjectBase parent)
		{
            // The caller's repository, not _repository, is what Init receives here.
            ReportingFolderRolePermissionHistory value = _factoryReporting.CreateReportingFolderRolePermissionHistory(parent);
            
			if (value != null)
			{
				// Init before flag: if this throws, _factoryInUseReporting keeps its earlier
				// value.
				value.Init(repository);
				
				_factoryInUseReporting = true;
			}
			
			// Null passes straight through, with no Init call and no flag change.
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderRolePermissionHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderRolePermissionHistories instance 
		/// </returns>
		internal ReportingFolderRolePermissionHistories CreateReportingFolderRolePermissionHistories(Repository repository, DataObjectBase parent)
		{
			// The factory builds the collection without a parent. Init on the next lines supplies
			// both the repository and the parent.
			ReportingFolderRolePermissionHistories value = _factoryReporting.CreateReportingFolderRolePermissionHistories();
			
			if (value != null)
			{
				// Init is the only place the parent reaches this collection.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			// The collection is returned as created, or null.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingFolderRoleSetting class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderRoleSetting instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderRoleSetting instance
		/// 
		/// </returns>
		internal ReportingFolderRoleSetting CreateReportingFolderRoleSetting(ObjectId id)
		{
            // Cached per id. Each id maps to the object produced by the first delegate run the
            // cache keeps.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingFolderRoleSetting value = _factoryReporting.CreateReportingFolderRoleSetting();
			
			    if (value != null)
			    {
				    // The flag is raised before Init, so it stays true even if Init fails.
				    _factoryInUseReporting = true;
				
				    // Init ties the object to the manager's repository and to the cache key id.
				    value.Init(_repository, id);
			    }
			
			    // Null flows back to the cache when the factory produced nothing.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderRoleSettings instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderRoleSettings instance 
		/// </returns>
		internal ReportingFolderRoleSettings CreateReportingFolderRoleSettings(DataObjectBase parent, bool isTemporary)
		{
			// isTemporary is not given to the factory. Only Init sees it, after construction.
			ReportingFolderRoleSettings value = _factoryReporting.CreateReportingFolderRoleSettings(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// The repository bound here is always the manager's _repository.
				value.Init(_repository, isTemporary);
			}
			
			// Each call returns a new factory result and never a cached one.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingFolderRoleSettingHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderRoleSettingHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderRoleSettingHistory instance
		/// 
		/// </returns>
		internal ReportingFolderRoleSettingHistory CreateReportingFolderRoleSettingHistory(Repository repository, DataObjectBase parent)
		{
            // The parent goes into the factory constructor path. The repository supplied by the
            // caller goes into Init.
            ReportingFolderRoleSettingHistory value = _factoryReporting.CreateReportingFolderRoleSettingHistory(parent);
            
			if (value != null)
			{
				// The flag is set only after this call succeeds.
				value.Init(repository);
				
				_factoryInUseReporting = true;
			}
			
			// A null result leaves the flag and the caller's state untouched.
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderRoleSettingHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderRoleSettingHistories instance 
		/// </returns>
		internal ReportingFolderRoleSettingHistories CreateReportingFolderRoleSettingHistories(Repository repository, DataObjectBase parent)
		{
			// A parentless factory call; the parent arrives via Init below.
			ReportingFolderRoleSettingHistories value = _factoryReporting.CreateReportingFolderRoleSettingHistories();
			
			if (value != null)
			{
				// If the factory returned null, this Init is skipped and the parent is never used.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			// The caller must handle null here, as with every creator in this class.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingFolderType class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderType instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderType instance
		/// 
		/// </returns>
		internal ReportingFolderType CreateReportingFolderType(ObjectId id)
		{
            // Folder types are cached by id. The factory gets no type id of its own, unlike the
            // folder creator, which needs one.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingFolderType value = _factoryReporting.CreateReportingFolderType();
			
			    if (value != null)
			    {
				    // Set inside the delegate, before Init.
				    _factoryInUseReporting = true;
				
				    // The id given to Init equals the cache key, which keeps lookups and object
				    // identity consistent.
				    value.Init(_repository, id);
			    }
			
			    // The delegate's return value, null included, is what the cache receives.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderTypes instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderTypes instance 
		/// </returns>
		internal ReportingFolderTypes CreateReportingFolderTypes(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory; the temporary flag is applied later, in Init.
			ReportingFolderTypes value = _factoryReporting.CreateReportingFolderTypes(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// Binds to the manager's repository and forwards isTemporary unchanged.
				value.Init(_repository, isTemporary);
			}
			
			// Not cached: two calls give two factory results.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingFolderUserPermission class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderUserPermission instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderUserPermission instance
		/// 
		/// </returns>
		internal ReportingFolderUserPermission CreateReportingFolderUserPermission(ObjectId id)
		{
            // Cached per id through the repository cache. The factory is reached only inside the
            // delegate.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingFolderUserPermission value = _factoryReporting.CreateReportingFolderUserPermission();
			
			    if (value != null)
			    {
				    // The flag changes only when the delegate runs and the factory returns an
				    // object.
				    _factoryInUseReporting = true;
				
				    // Init receives the captured id, so the object and its cache entry share one
				    // identifier.
				    value.Init(_repository, id);
			    }
			
			    // The delegate returns null unchanged when the factory gives null.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderUserPermissions instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderUserPermissions instance 
		/// </returns>
		internal ReportingFolderUserPermissions CreateReportingFolderUserPermissions(DataObjectBase parent, bool isTemporary)
		{
			// Same collection pattern: the parent goes to the factory, and isTemporary goes to
			// Init with _repository.
			ReportingFolderUserPermissions value = _factoryReporting.CreateReportingFolderUserPermissions(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// Init follows the flag assignment, so a throwing Init still leaves the flag set.
				value.Init(_repository, isTemporary);
			}
			
			// The result is returned directly, without caching.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingFolderUserPermissionHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderUserPermissionHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderUserPermissionHistory instance
		/// 
		/// </returns>
		internal ReportingFolderUserPermissionHistory CreateReportingFolderUserPermissionHistory(Repository repository, DataObjectBase parent)
		{
            // The user permission history takes the caller's repository, which may differ from
            // this manager's _repository.
            ReportingFolderUserPermissionHistory value = _factoryReporting.CreateReportingFolderUserPermissionHistory(parent);
            
			if (value != null)
			{
				// The flag is set only after Init returns normally.
				value.Init(repository);
				
				_factoryInUseReporting = true;
			}
			
			// A null from the factory reaches the caller unchanged.
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderUserPermissionHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderUserPermissionHistories instance 
		/// </returns>
		internal ReportingFolderUserPermissionHistories CreateReportingFolderUserPermissionHistories(Repository repository, DataObjectBase parent)
		{
			// The collection is built parentless and receives the parent in Init.
			ReportingFolderUserPermissionHistories value = _factoryReporting.CreateReportingFolderUserPermissionHistories();
			
			if (value != null)
			{
				// The caller's repository and parent are both bound here. Skipped entirely when
				// the factory returned null.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			// Returned as is.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingFolderUserSetting class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderUserSetting instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderUserSetting instance
		/// 
		/// </returns>
		internal ReportingFolderUserSetting CreateReportingFolderUserSetting(ObjectId id)
		{
            // The cache is keyed by id, and the delegate below builds the user setting only when
            // the cache calls it.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingFolderUserSetting value = _factoryReporting.CreateReportingFolderUserSetting();
			
			    if (value != null)
			    {
				    // The flag is set before Init, in keeping with the other cached creators.
				    _factoryInUseReporting = true;
				
				    // _repository comes from the manager. Callers of this method cannot supply
				    // another repository.
				    value.Init(_repository, id);
			    }
			
			    // A null factory result is handed to the cache, and the method returns whatever
			    // the cache yields.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderUserSettings instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderUserSettings instance 
		/// </returns>
		internal ReportingFolderUserSettings CreateReportingFolderUserSettings(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and isTemporary is saved for Init.
			ReportingFolderUserSettings value = _factoryReporting.CreateReportingFolderUserSettings(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// isTemporary reaches the collection only through this Init call.
				value.Init(_repository, isTemporary);
			}
			
			// Uncached, so each call produces a separate collection.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingFolderUserSettingHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderUserSettingHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderUserSettingHistory instance
		/// 
		/// </returns>
		internal ReportingFolderUserSettingHistory CreateReportingFolderUserSettingHistory(Repository repository, DataObjectBase parent)
		{
            // History entry: the parent goes to the factory, and the supplied repository goes to
            // Init.
            ReportingFolderUserSettingHistory value = _factoryReporting.CreateReportingFolderUserSettingHistory(parent);
            
			if (value != null)
			{
				// Init precedes the flag, so a failure here leaves the flag unchanged.
				value.Init(repository);
				
				_factoryInUseReporting = true;
			}
			
			// Null is returned as is.
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingFolderUserSettingHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingFolderUserSettingHistories instance 
		/// </returns>
		internal ReportingFolderUserSettingHistories CreateReportingFolderUserSettingHistories(Repository repository, DataObjectBase parent)
		{
			// The parent is deferred to Init, since the factory method takes no arguments.
			ReportingFolderUserSettingHistories value = _factoryReporting.CreateReportingFolderUserSettingHistories();
			
			if (value != null)
			{
				// Binds the caller's repository and the parent in one call.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			// The caller receives the collection or null.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingJoinedUser class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingJoinedUser instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingJoinedUser instance
		/// 
		/// </returns>
		internal ReportingJoinedUser CreateReportingJoinedUser(ObjectId id)
		{
            // The joined user is cached per id. The factory produces it only when the cache
            // invokes the delegate.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingJoinedUser value = _factoryReporting.CreateReportingJoinedUser();
			
			    if (value != null)
			    {
				    // The flag is set only on delegate runs that yield an object.
				    _factoryInUseReporting = true;
				
				    // Init uses the same id that keys the cache entry.
				    value.Init(_repository, id);
			    }
			
			    // A null result goes back into the cache call.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingJoinedUsers instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingJoinedUsers instance 
		/// </returns>
		internal ReportingJoinedUsers CreateReportingJoinedUsers(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and the temporary flag goes to Init.
			ReportingJoinedUsers value = _factoryReporting.CreateReportingJoinedUsers(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// Always the manager's own repository, never a caller's.
				value.Init(_repository, isTemporary);
			}
			
			// The collection is not cached.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingJoinedUserHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingJoinedUserHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingJoinedUserHistory instance
		/// 
		/// </returns>
		internal ReportingJoinedUserHistory CreateReportingJoinedUserHistory(Repository repository, DataObjectBase parent)
		{
            // The caller's repository is used here rather than _repository.
            ReportingJoinedUserHistory value = _factoryReporting.CreateReportingJoinedUserHistory(parent);
            
			if (value != null)
			{
				// Init completes before the flag is raised.
				value.Init(repository);
				
				_factoryInUseReporting = true;
			}
			
			// Null passes through without Init or a flag change.
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingJoinedUserHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingJoinedUserHistories instance 
		/// </returns>
		internal ReportingJoinedUserHistories CreateReportingJoinedUserHistories(Repository repository, DataObjectBase parent)
		{
			// A parentless construction; the parent comes via Init.
			ReportingJoinedUserHistories value = _factoryReporting.CreateReportingJoinedUserHistories();
			
			if (value != null)
			{
				// This is the only binding of the parent to the collection.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			// Returned as created.
			return value;
		}
		
		#endregion
		#region Reporting.ReportingPOV class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPOV instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPOV instance
		/// 
		/// </returns>
		internal ReportingPOV CreateReportingPOV(ObjectId id)
		{
            // POVs are cached by id. The delegate is the only path to the factory here.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingPOV value = _factoryReporting.CreateReportingPOV();
			
			    if (value != null)
			    {
				    // The flag is set before Init, so a throwing Init still leaves it true.
				    _factoryInUseReporting = true;
				
				    // The cache key and the object's id come from the same parameter.
				    value.Init(_repository, id);
			    }
			
			    // Null is handed to the cache when the factory creates nothing.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVs instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPOVs instance 
		/// </returns>
		internal ReportingPOVs CreateReportingPOVs(DataObjectBase parent, bool isTemporary)
		{
			// The parent is given at construction, and isTemporary after construction.
			ReportingPOVs value = _factoryReporting.CreateReportingPOVs(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// _repository and isTemporary are bound together.
				value.Init(_repository, isTemporary);
			}
			
			// Each call returns a new factory result.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingPOVHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPOVHistory instance
		/// 
		/// </returns>
		internal ReportingPOVHistory CreateReportingPOVHistory(Repository repository, DataObjectBase parent)
		{
            // The POV history takes its repository from the caller.
            ReportingPOVHistory value = _factoryReporting.CreateReportingPOVHistory(parent);
            
			if (value != null)
			{
				// The flag stays unchanged if this Init throws.
				value.Init(repository);
				
				_factoryInUseReporting = true;
			}
			
			// Null reaches the caller directly.
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPOVHistories instance 
		/// </returns>
		internal ReportingPOVHistories CreateReportingPOVHistories(Repository repository, DataObjectBase parent)
		{
			// Built without a parent, then bound by Init(repository, parent).
			ReportingPOVHistories value = _factoryReporting.CreateReportingPOVHistories();
			
			if (value != null)
			{
				// Skipped when the factory returned null.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			// Returned unchanged.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingPOVAreaBackground class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVAreaBackground instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPOVAreaBackground instance
		/// 
		/// </returns>
		internal ReportingPOVAreaBackground CreateReportingPOVAreaBackground(ObjectId id)
		{
            // Area backgrounds are cached per id. Factory construction happens only inside the
            // delegate.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingPOVAreaBackground value = _factoryReporting.CreateReportingPOVAreaBackground();
			
			    if (value != null)
			    {
				    // Raised only when the delegate runs and yields an object.
				    _factoryInUseReporting = true;
				
				    // Init receives the manager's repository and the cache key id.
				    value.Init(_repository, id);
			    }
			
			    // The delegate returns null when the factory does.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVAreaBackgrounds instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPOVAreaBackgrounds instance 
		/// </returns>
		internal ReportingPOVAreaBackgrounds CreateReportingPOVAreaBackgrounds(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and isTemporary goes to Init.
			ReportingPOVAreaBackgrounds value = _factoryReporting.CreateReportingPOVAreaBackgrounds(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// Uses _repository regardless of the parent's repository.
				value.Init(_repository, isTemporary);
			}
			
			// Not routed through the cache.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingPOVAreaBackgroundHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVAreaBackgroundHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPOVAreaBackgroundHistory instance
		/// 
		/// </returns>
		internal ReportingPOVAreaBackgroundHistory CreateReportingPOVAreaBackgroundHistory(Repository repository, DataObjectBase parent)
		{
            // The caller's repository is bound here. The parent was already given to the factory.
            ReportingPOVAreaBackgroundHistory value = _factoryReporting.CreateReportingPOVAreaBackgroundHistory(parent);
            
			if (value != null)
			{
				// Init runs before the flag assignment.
				value.Init(repository);
				
				_factoryInUseReporting = true;
			}
			
			// Null is returned without side effects.
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVAreaBackgroundHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPOVAreaBackgroundHistories instance 
		/// </returns>
		internal ReportingPOVAreaBackgroundHistories CreateReportingPOVAreaBackgroundHistories(Repository repository, DataObjectBase parent)
		{
			// The parent arrives only through Init.
			ReportingPOVAreaBackgroundHistories value = _factoryReporting.CreateReportingPOVAreaBackgroundHistories();
			
			if (value != null)
			{
				// Both arguments come from the caller.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			// Returned as is, or null.
			return value;
		}
		
		#endregion

        #region Reporting.ReportingPOVLayout class

        /// <summary> 
        /// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVLayout instance
        /// </summary>
        /// <returns> 
        /// ZalneZa.Repository.Metadata.Objects.ReportingPOVLayout instance
        /// 
        /// </returns>
        internal ReportingPOVLayout CreateReportingPOVLayout(ObjectId id)
        {
            // Layouts are cached by id, and the delegate builds one only when the cache calls it.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingPOVLayout value = _factoryReporting.CreateReportingPOVLayout();
            
                if (value != null)
                {
                    // The flag is set before Init, matching the other cached creators.
                    _factoryInUseReporting = true;
                
                    // The same id serves as both the cache key and the object's id.
                    value.Init(_repository, id);
                }
            
                // A null factory result is passed to the cache unchanged.
                return value;
            }, true);
        }

        /// <summary> 
        /// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVLayouts instance 
        /// </summary>
        /// <returns> 
        /// ZalneZa.Repository.Metadata.Objects.ReportingPOVLayouts instance 
        /// </returns>
        internal ReportingPOVLayouts CreateReportingPOVLayouts(DataObjectBase parent, bool isTemporary)
        {
            // The parent goes to the factory, and the temporary flag is deferred to Init.
            ReportingPOVLayouts value = _factoryReporting.CreateReportingPOVLayouts(parent);
            
            if (value != null)
            {
                _factoryInUseReporting = true;
                
                // Binds to the manager's repository.
                value.Init(_repository, isTemporary);
            }
            
            // Each call yields its own factory result.
            return value;
        }
        
        #endregion
        
        #region Reporting.ReportingPOVLayoutHistory class
        
        /// <summary> 
        /// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVLayoutHistory instance
        /// </summary>
        /// <returns> 
        /// ZalneZa.Repository.Metadata.Objects.ReportingPOVLayoutHistory instance
        /// 
        /// </returns>
        internal ReportingPOVLayoutHistory CreateReportingPOVLayoutHistory(Repository repository, DataObjectBase parent)
        {
            // A history entry tied to the caller's repository.
            ReportingPOVLayoutHistory value = _factoryReporting.CreateReportingPOVLayoutHistory(parent);
            
            if (value != null)
            {
                // The flag is raised only after this succeeds.
                value.Init(repository);
                
                _factoryInUseReporting = true;
            }
            
            // Null flows back to the caller.
            return value;
        }

        /// <summary> 
        /// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVLayoutHistories instance 
        /// </summary>
        /// <returns> 
        /// ZalneZa.Repository.Metadata.Objects.ReportingPOVLayoutHistories instance 
        /// </returns>
        internal ReportingPOVLayoutHistories CreateReportingPOVLayoutHistories(Repository repository, DataObjectBase parent)
        {
            // Parentless construction, then the parent is bound in Init.
            ReportingPOVLayoutHistories value = _factoryReporting.CreateReportingPOVLayoutHistories();
            
            if (value != null)
            {
                // This Init supplies the parent the factory did not receive.
                value.Init(repository, parent);
                
                _factoryInUseReporting = true;
            }
            
            // The result is returned directly.
            return value;
        }
        
        #endregion
        
        #region Reporting.ReportingPOVLayoutMedia class
        
        /// <summary> 
        /// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVLayoutMedia instance
        /// </summary>
        /// <returns> 
        /// ZalneZa.Repository.Metadata.Objects.ReportingPOVLayoutMedia instance
        /// 
        /// </returns>
        internal ReportingPOVLayoutMedia CreateReportingPOVLayoutMedia(ObjectId id)
        {
            // Layout media are cached per id. The factory runs only inside the delegate.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingPOVLayoutMedia value = _factoryReporting.CreateReportingPOVLayoutMedia();
            
                if (value != null)
                {
                    // The flag changes only on delegate runs that produce an object.
                    _factoryInUseReporting = true;
                
                    // The id given to Init is the cache key.
                    value.Init(_repository, id);
                }
            
                // Null is returned into the cache call.
                return value;
            }, true);
        }

        /// <summary> 
        /// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVLayoutMedias instance 
        /// </summary>
        /// <returns> 
        /// ZalneZa.Repository.Metadata.Objects.ReportingPOVLayoutMedias instance 
        /// </returns>
        internal ReportingPOVLayoutMedias CreateReportingPOVLayoutMedias(DataObjectBase parent, bool isTemporary)
        {
            // The parent goes to the factory, and isTemporary goes to Init.
            ReportingPOVLayoutMedias value = _factoryReporting.CreateReportingPOVLayoutMedias(parent);
            
            if (value != null)
            {
                _factoryInUseReporting = true;
                
                // The manager's _repository is always used here.
                value.Init(_repository, isTemporary);
            }
            
            // The collection is not cached.
            return value;
        }
        
        #endregion
        
        #region Reporting.ReportingPOVLayoutMediaHistory class
        
        /// <summary> 
        /// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVLayoutMediaHistory instance
        /// </summary>
        /// <returns> 
        /// ZalneZa.Repository.Metadata.Objects.ReportingPOVLayoutMediaHistory instance
        /// 
        /// </returns>
        internal ReportingPOVLayoutMediaHistory CreateReportingPOVLayoutMediaHistory(Repository repository, DataObjectBase parent)
        {
            // The caller decides which repository this history entry binds to.
            ReportingPOVLayoutMediaHistory value = _factoryReporting.CreateReportingPOVLayoutMediaHistory(parent);
            
            if (value != null)
            {
                // A failing Init leaves the flag unchanged.
                value.Init(repository);
                
                _factoryInUseReporting = true;
            }
            
            // Null is returned without touching the flag.
            return value;
        }

        /// <summary> 
        /// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVLayoutMediaHistories instance 
        /// </summary>
        /// <returns> 
        /// ZalneZa.Repository.Metadata.Objects.ReportingPOVLayoutMediaHistories instance 
        /// </returns>
        internal ReportingPOVLayoutMediaHistories CreateReportingPOVLayoutMediaHistories(Repository repository, DataObjectBase parent)
        {
            // The factory takes no parent; Init below provides it.
            ReportingPOVLayoutMediaHistories value = _factoryReporting.CreateReportingPOVLayoutMediaHistories();
            
            if (value != null)
            {
                // Skipped when value is null, so the parent is then unused.
                value.Init(repository, parent);
                
                _factoryInUseReporting = true;
            }
            
            // Returned as created.
            return value;
        }
		
		#endregion

		#region Reporting.ReportingPOVSetting class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVSetting instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPOVSetting instance
		/// 
		/// </returns>
		internal ReportingPOVSetting CreateReportingPOVSetting(ObjectId id)
		{
            // POV settings are cached per id, and the delegate is the only factory path.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingPOVSetting value = _factoryReporting.CreateReportingPOVSetting();
			
			    if (value != null)
			    {
				    // Set before Init, so it remains true if Init throws.
				    _factoryInUseReporting = true;
				
				    // The cache key and the object's id come from the same id.
				    value.Init(_repository, id);
			    }
			
			    // Null goes back to the cache as is.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVSettings instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPOVSettings instance 
		/// </returns>
		internal ReportingPOVSettings CreateReportingPOVSettings(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and isTemporary goes to Init with _repository.
			ReportingPOVSettings value = _factoryReporting.CreateReportingPOVSettings(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// isTemporary is forwarded without interpretation.
				value.Init(_repository, isTemporary);
			}
			
			// Returned uncached.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingPOVSettingHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVSettingHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPOVSettingHistory instance
		/// 
		/// </returns>
		internal ReportingPOVSettingHistory CreateReportingPOVSettingHistory(Repository repository, DataObjectBase parent)
		{
            // The history entry binds to the caller's repository.
            ReportingPOVSettingHistory value = _factoryReporting.CreateReportingPOVSettingHistory(parent);
            
			if (value != null)
			{
				// The flag follows only a successful Init.
				value.Init(repository);
				
				_factoryInUseReporting = true;
			}
			
			// Null reaches the caller unchanged.
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPOVSettingHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPOVSettingHistories instance 
		/// </returns>
		internal ReportingPOVSettingHistories CreateReportingPOVSettingHistories(Repository repository, DataObjectBase parent)
		{
			// Built parentless; the parent comes through Init.
			ReportingPOVSettingHistories value = _factoryReporting.CreateReportingPOVSettingHistories();
			
			if (value != null)
			{
				// The caller's repository and parent are bound here.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			// Returned directly.
			return value;
		}
		
		#endregion
		
		#region Project.ReportingPreferredRole class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPreferredRole instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPreferredRole instance
		/// 
		/// </returns>
		internal ReportingPreferredRole CreateReportingPreferredRole(ObjectId id)
		{
            // Unlike the Reporting creators, this one uses _factoryProject and its own
            // _factoryInUseProject flag. Creating preferred roles therefore never changes
            // _factoryInUseReporting. The object is still cached per id through the same
            // repository cache.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingPreferredRole value = _factoryProject.CreateReportingPreferredRole();
			
			    if (value != null)
			    {
				    // Marks the Project factory as used, not the Reporting one.
				    _factoryInUseProject = true;
				
				    // Init binds the manager's repository and the cache key id.
				    value.Init(_repository, id);
			    }
			
			    // Null from the Project factory is handed to the cache.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPreferredRoles instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPreferredRoles instance 
		/// </returns>
		internal ReportingPreferredRoles CreateReportingPreferredRoles(DataObjectBase parent, bool isTemporary)
		{
			// The preferred role collection also comes from _factoryProject, with the parent at
			// construction.
			ReportingPreferredRoles value = _factoryProject.CreateReportingPreferredRoles(parent);
			
			if (value != null)
			{
				// Only the Project flag changes here.
				_factoryInUseProject = true;
				
				// isTemporary is applied after construction with the manager's repository.
				value.Init(_repository, isTemporary);
			}
			
			// Returned uncached.
			return value;
		}
		
		#endregion
		
		#region Project.ReportingPreferredRoleHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPreferredRoleHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPreferredRoleHistory instance
		/// 
		/// </returns>
		internal ReportingPreferredRoleHistory CreateReportingPreferredRoleHistory(Repository repository, DataObjectBase parent)
		{
            // The Project factory builds the history entry with the parent. Init gets the caller's
            // repository.
            ReportingPreferredRoleHistory value = _factoryProject.CreateReportingPreferredRoleHistory(parent);
            
			if (value != null)
			{
				value.Init(repository);
				
				// _factoryInUseProject is raised only after Init succeeds.
				_factoryInUseProject = true;
			}
			
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingPreferredRoleHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingPreferredRoleHistories instance 
		/// </returns>
		internal ReportingPreferredRoleHistories CreateReportingPreferredRoleHistories(Repository repository, DataObjectBase parent)
		{
			// A parentless Project factory call; the parent is bound in Init.
			ReportingPreferredRoleHistories value = _factoryProject.CreateReportingPreferredRoleHistories();
			
			if (value != null)
			{
				value.Init(repository, parent);
				
				// Only the Project flag is affected.
				_factoryInUseProject = true;
			}
			
			return value;
		}
		
		#endregion
		
		#region Security.ReportingRegisterredRolePermission class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingRegisterredRolePermission instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingRegisterredRolePermission instance
		/// 
		/// </returns>
		internal ReportingRegisterredRolePermission CreateReportingRegisterredRolePermission(ObjectId id)
		{
            // Registered role permissions come from _factorySecurity and raise
            // _factoryInUseSecurity instead of the Reporting flag. They are cached per id like the
            // others.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingRegisterredRolePermission value = _factorySecurity.CreateReportingRegisterredRolePermission();
			
			    if (value != null)
			    {
				    // Marks the Security factory as used, before Init runs.
				    _factoryInUseSecurity = true;
				
				    // Init uses the manager's repository and the cache key id.
				    value.Init(_repository, id);
			    }
			
			    // Null from the Security factory goes back to the cache.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingRegisterredRolePermissions instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingRegisterredRolePermissions instance 
		/// </returns>
		internal ReportingRegisterredRolePermissions CreateReportingRegisterredRolePermissions(DataObjectBase parent, bool isTemporary)
		{
			// The Security factory builds the collection from the parent; isTemporary goes to
			// Init.
			ReportingRegisterredRolePermissions value = _factorySecurity.CreateReportingRegisterredRolePermissions(parent);
			
			if (value != null)
			{
				// Only _factoryInUseSecurity changes here.
				_factoryInUseSecurity = true;
				
				value.Init(_repository, isTemporary);
			}
			
			return value;
		}
		
		#endregion
		
		#region Security.ReportingRegisterredRolePermissionHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingRegisterredRolePermissionHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingRegisterredRolePermissionHistory instance
		/// 
		/// </returns>
		internal ReportingRegisterredRolePermissionHistory CreateReportingRegisterredRolePermissionHistory(Repository repository, DataObjectBase parent)
		{
            // A Security history entry: the parent goes to the factory, and the caller's
            // repository goes to Init.
            ReportingRegisterredRolePermissionHistory value = _factorySecurity.CreateReportingRegisterredRolePermissionHistory(parent);
            
			if (value != null)
			{
				value.Init(repository);
				
				// Raised only after Init returns normally.
				_factoryInUseSecurity = true;
			}
			
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingRegisterredRolePermissionHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingRegisterredRolePermissionHistories instance 
		/// </returns>
		internal ReportingRegisterredRolePermissionHistories CreateReportingRegisterredRolePermissionHistories(Repository repository, DataObjectBase parent)
		{
			// A parentless Security factory call, followed by Init with the parent.
			ReportingRegisterredRolePermissionHistories value = _factorySecurity.CreateReportingRegisterredRolePermissionHistories();
			
			if (value != null)
			{
				value.Init(repository, parent);
				
				// A null factory result skips this line, leaving the Security flag unchanged.
				_factoryInUseSecurity = true;
			}
			
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingReport class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReport instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReport instance
		/// 
		/// </returns>
		internal ReportingReport CreateReportingReport(ObjectId id, ObjectId idIDReportingReportType)
		{
            // Like the folder creator, the report needs a type id at construction. The closure
            // carries idIDReportingReportType to the factory and id to Init and the cache key.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                // The report type id decides what the factory builds. It is not passed to Init.
                ReportingReport value = _factoryReporting.CreateReportingReport(idIDReportingReportType);
			
			    if (value != null)
			    {
				    // The flag is set before Init, as in the other cached creators.
				    _factoryInUseReporting = true;
				
				    // Init binds the report to _repository and its cache key.
				    value.Init(_repository, id);
			    }
			
			    // Null reaches the cache when the factory declines.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReports instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReports instance 
		/// </returns>
		internal ReportingReports CreateReportingReports(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and isTemporary goes to Init.
			ReportingReports value = _factoryReporting.CreateReportingReports(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// Binds to the manager's repository.
				value.Init(_repository, isTemporary);
			}
			
			// Returned uncached, so each call gives a new factory result.
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingReportHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportHistory instance
		/// 
		/// </returns>
		internal ReportingReportHistory CreateReportingReportHistory(Repository repository, DataObjectBase parent)
		{
            // The report history binds to the caller's repository.
            ReportingReportHistory value = _factoryReporting.CreateReportingReportHistory(parent);
            
			if (value != null)
			{
				// The flag stays unchanged if this throws.
				value.Init(repository);
				
				_factoryInUseReporting = true;
			}
			
			// Null is returned without side effects.
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportHistories instance 
		/// </returns>
		internal ReportingReportHistories CreateReportingReportHistories(Repository repository, DataObjectBase parent)
		{
			// The parent reaches the collection only through Init below.
			ReportingReportHistories value = _factoryReporting.CreateReportingReportHistories();
			
			if (value != null)
			{
				// Skipped when the factory gave null.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingReportPrint class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportPrint instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportPrint instance
		/// 
		/// </returns>
		internal ReportingReportPrint CreateReportingReportPrint(ObjectId id)
		{
            // Report prints are cached per id. The factory runs only when the cache invokes the
            // delegate.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingReportPrint value = _factoryReporting.CreateReportingReportPrint();
			
			    if (value != null)
			    {
				    // The flag is raised inside the delegate, so it does not change on calls where
				    // the delegate is not invoked.
				    _factoryInUseReporting = true;
				
				    // The id given to Init matches the cache key.
				    value.Init(_repository, id);
			    }
			
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportPrints instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportPrints instance 
		/// </returns>
		internal ReportingReportPrints CreateReportingReportPrints(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and the temporary flag to Init.
			ReportingReportPrints value = _factoryReporting.CreateReportingReportPrints(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// Uses _repository, not a caller-supplied repository.
				value.Init(_repository, isTemporary);
			}
			
			return value;
		}
		
		#endregion

        #region Reporting.ReportingReportPrintHistory class

        /// <summary> 
        /// Create ZalneZa.Repository.Metadata.Objects.ReportingReportPrintHistory instance
        /// </summary>
        /// <returns> 
        /// ZalneZa.Repository.Metadata.Objects.ReportingReportPrintHistory instance
        /// 
        /// </returns>
        internal ReportingReportPrintHistory CreateReportingReportPrintHistory(Repository repository, DataObjectBase parent)
        {
            // A history entry with the parent at construction and the caller's repository at Init.
            ReportingReportPrintHistory value = _factoryReporting.CreateReportingReportPrintHistory(parent);
            
            if (value != null)
            {
                // Init completes before the flag changes.
                value.Init(repository);
                
                _factoryInUseReporting = true;
            }
            
            return value;
        }

        /// <summary> 
        /// Create ZalneZa.Repository.Metadata.Objects.ReportingReportPrintHistories instance 
        /// </summary>
        /// <returns> 
        /// ZalneZa.Repository.Metadata.Objects.ReportingReportPrintHistories instance 
        /// </returns>
        internal ReportingReportPrintHistories CreateReportingReportPrintHistories(Repository repository, DataObjectBase parent)
        {
            // Built parentless and bound in Init.
            ReportingReportPrintHistories value = _factoryReporting.CreateReportingReportPrintHistories();
            
            if (value != null)
            {
                // The caller's repository and parent are both applied here.
                value.Init(repository, parent);
                
                _factoryInUseReporting = true;
            }
            
            return value;
        }
		
		#endregion
		
		#region Reporting.ReportingReportRolePermission class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportRolePermission instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportRolePermission instance
		/// 
		/// </returns>
		internal ReportingReportRolePermission CreateReportingReportRolePermission(ObjectId id)
		{
            // Cached per id. The factory path lies only inside the delegate.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingReportRolePermission value = _factoryReporting.CreateReportingReportRolePermission();
			
			    if (value != null)
			    {
				    // Set before Init, so it survives an Init failure.
				    _factoryInUseReporting = true;
				
				    // The cache key id becomes the object's id.
				    value.Init(_repository, id);
			    }
			
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportRolePermissions instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportRolePermissions instance 
		/// </returns>
		internal ReportingReportRolePermissions CreateReportingReportRolePermissions(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and isTemporary is deferred to Init.
			ReportingReportRolePermissions value = _factoryReporting.CreateReportingReportRolePermissions(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// isTemporary is passed through unchanged.
				value.Init(_repository, isTemporary);
			}
			
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingReportRolePermissionHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportRolePermissionHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportRolePermissionHistory instance
		/// 
		/// </returns>
		internal ReportingReportRolePermissionHistory CreateReportingReportRolePermissionHistory(Repository repository, DataObjectBase parent)
		{
            // The history entry uses the caller's repository.
            ReportingReportRolePermissionHistory value = _factoryReporting.CreateReportingReportRolePermissionHistory(parent);
            
			if (value != null)
			{
				// The flag is raised only after this call succeeds.
				value.Init(repository);
				
				_factoryInUseReporting = true;
			}
			
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportRolePermissionHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportRolePermissionHistories instance 
		/// </returns>
		internal ReportingReportRolePermissionHistories CreateReportingReportRolePermissionHistories(Repository repository, DataObjectBase parent)
		{
			// Parentless construction, with the parent supplied by Init.
			ReportingReportRolePermissionHistories value = _factoryReporting.CreateReportingReportRolePermissionHistories();
			
			if (value != null)
			{
				// Not reached when the factory returned null.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingReportRoleSetting class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportRoleSetting instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportRoleSetting instance
		/// 
		/// </returns>
		internal ReportingReportRoleSetting CreateReportingReportRoleSetting(ObjectId id)
		{
            // Report role settings are cached by id and built only inside the delegate.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingReportRoleSetting value = _factoryReporting.CreateReportingReportRoleSetting();
			
			    if (value != null)
			    {
				    // Changes only when the delegate runs and the factory returns an object.
				    _factoryInUseReporting = true;
				
				    // Binds the manager's repository and the cache key.
				    value.Init(_repository, id);
			    }
			
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportRoleSettings instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportRoleSettings instance 
		/// </returns>
		internal ReportingReportRoleSettings CreateReportingReportRoleSettings(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and isTemporary goes to Init.
			ReportingReportRoleSettings value = _factoryReporting.CreateReportingReportRoleSettings(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// Always the manager's repository.
				value.Init(_repository, isTemporary);
			}
			
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingReportRoleSettingHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportRoleSettingHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportRoleSettingHistory instance
		/// 
		/// </returns>
		internal ReportingReportRoleSettingHistory CreateReportingReportRoleSettingHistory(Repository repository, DataObjectBase parent)
		{
            // The caller-supplied repository is bound to this history entry.
            ReportingReportRoleSettingHistory value = _factoryReporting.CreateReportingReportRoleSettingHistory(parent);
            
			if (value != null)
			{
				// A throwing Init leaves the flag unchanged.
				value.Init(repository);
				
				_factoryInUseReporting = true;
			}
			
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportRoleSettingHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportRoleSettingHistories instance 
		/// </returns>
		internal ReportingReportRoleSettingHistories CreateReportingReportRoleSettingHistories(Repository repository, DataObjectBase parent)
		{
			// The factory takes no parent; Init provides it together with the repository.
			ReportingReportRoleSettingHistories value = _factoryReporting.CreateReportingReportRoleSettingHistories();
			
			if (value != null)
			{
				// This binding is skipped entirely when value is null.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingReportScript class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportScript instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportScript instance
		/// 
		/// </returns>
		internal ReportingReportScript CreateReportingReportScript(ObjectId id)
		{
            // Report scripts are cached per id, with the factory reached only via the delegate.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingReportScript value = _factoryReporting.CreateReportingReportScript();
			
			    if (value != null)
			    {
				    // Set before Init, consistent with the other cached creators.
				    _factoryInUseReporting = true;
				
				    // Init receives the same id that keys the cache entry.
				    value.Init(_repository, id);
			    }
			
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportScripts instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportScripts instance 
		/// </returns>
		internal ReportingReportScripts CreateReportingReportScripts(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and the temporary flag to Init.
			ReportingReportScripts value = _factoryReporting.CreateReportingReportScripts(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// Binds to _repository and forwards isTemporary unchanged.
				value.Init(_repository, isTemporary);
			}
			
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingReportScriptHistory class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportScriptHistory instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportScriptHistory instance
		/// 
		/// </returns>
		internal ReportingReportScriptHistory CreateReportingReportScriptHistory(Repository repository, DataObjectBase parent)
		{
            // The script history binds to the repository the caller passes in.
            ReportingReportScriptHistory value = _factoryReporting.CreateReportingReportScriptHistory(parent);
            
			if (value != null)
			{
				// The flag follows a successful Init only.
				value.Init(repository);
				
				_factoryInUseReporting = true;
			}
			
			return value;
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportScriptHistories instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportScriptHistories instance 
		/// </returns>
		internal ReportingReportScriptHistories CreateReportingReportScriptHistories(Repository repository, DataObjectBase parent)
		{
			// Built without a parent; Init below attaches it.
			ReportingReportScriptHistories value = _factoryReporting.CreateReportingReportScriptHistories();
			
			if (value != null)
			{
				// The caller's repository and parent are bound together.
				value.Init(repository, parent);
				
				_factoryInUseReporting = true;
			}
			
			return value;
		}
		
		#endregion
		
		#region Reporting.ReportingReportType class
		
		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportType instance
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportType instance
		/// 
		/// </returns>
		internal ReportingReportType CreateReportingReportType(ObjectId id)
		{
            // Report types are cached per id. Unlike reports, their factory takes no type
            // argument.
            return _repository.Cache.GetOrAddObject(id, delegate()
            {
                ReportingReportType value = _factoryReporting.CreateReportingReportType();
			
			    if (value != null)
			    {
				    // Raised inside the delegate, before Init.
				    _factoryInUseReporting = true;
				
				    // Init ties the type to the manager's repository and its cache key.
				    value.Init(_repository, id);
			    }
			
			    // Null from the factory is handed to the cache unchanged.
			    return value;
            }, true);
		}

		/// <summary> 
		/// Create ZalneZa.Repository.Metadata.Objects.ReportingReportTypes instance 
		/// </summary>
		/// <returns> 
		/// ZalneZa.Repository.Metadata.Objects.ReportingReportTypes instance 
		/// </returns>
		internal ReportingReportTypes CreateReportingReportTypes(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and isTemporary goes to Init with the manager's
			// repository.
			ReportingReportTypes value = _factoryReporting.CreateReportingReportTypes(parent);
			
			if (value != null)
			{
				_factoryInUseReporting = true;
				
				// isTemporary is applied only after the collection exists.
				value.Init(_repository, isTemporary);
			}
			
			// The collection is returned directly, never cached, and may be null.
			return value;
		}
		
		#endregion
	}
}
