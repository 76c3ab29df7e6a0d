using ZalneZa.Common;
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class Factory Manager
    /// </summary>
    public sealed partial class ClassFactoryManager
    {
		/// <summary>
		/// Creates the project language histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectLanguageHistories CreateProjectLanguageHistories( Repository repository, DataObjectBase parent )
		{
			// The sub-factory gets no arguments. Repository and parent reach the collection only
			// through Init, so an object that skips Init has neither.
			ProjectLanguageHistories projectLanguageHistories = _factorySharedString.CreateProjectLanguageHistories( );
			// A null from the sub-factory is returned to the caller unchanged, without Init and
			// without marking the shared-string factory as used.
			if ( projectLanguageHistories != null )
			{
				// Init runs before the flag is set, so if Init throws, _factoryInUseSharedString
				// stays as it was.
				projectLanguageHistories.Init( repository, parent );
				// The in-use flags are only ever set to true in these creators; nothing here
				// clears them.
				_factoryInUseSharedString = true;
			}
			return projectLanguageHistories;
		}

		/// <summary>
		/// Creates the project language setting.
		/// </summary>
		/// <returns></returns>
		internal ProjectLanguageSetting CreateProjectLanguageSetting( ObjectId id )
		{
			// The in-use flag and Init sit inside the delegate, so a call that is answered without
			// running the delegate leaves _factoryInUseSharedString as it was and does not
			// initialise the object again.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectLanguageSetting projectLanguageSetting = _factorySharedString.CreateProjectLanguageSetting( );
				if ( projectLanguageSetting != null )
				{
					// In the cached creators the flag is set before Init, so it is already true if
					// Init throws. The history creators set it after Init, so a throwing Init
					// there leaves the flag unchanged. Keep this order in mind before making the
					// two kinds consistent.
					_factoryInUseSharedString = true;
					// This uses the manager's own _repository, not a repository passed in by the
					// caller as the history creators do.
					projectLanguageSetting.Init( _repository, id);
				}
				// A null from the sub-factory is handed to GetOrAddObject as the result, with no
				// flag set and no Init call.
				return projectLanguageSetting;
			}, true );
		}

		/// <summary>
		/// Creates the project language settings.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectLanguageSettings CreateProjectLanguageSettings( DataObjectBase parent, Boolean isTemporary )
		{
			// Unlike the history collections, the parent goes to the sub-factory itself, and Init
			// gets only the repository and the temporary marker.
			ProjectLanguageSettings projectLanguageSettings = _factorySharedString.CreateProjectLanguageSettings( parent );
			if ( projectLanguageSettings != null )
			{
				// For the plain collections the flag comes before Init, so it stays true even if
				// Init throws.
				_factoryInUseSharedString = true;
				// isTemporary is passed straight to Init; this method does not read it.
				projectLanguageSettings.Init( _repository, isTemporary );
			}
			return projectLanguageSettings;
		}

		/// <summary>
		/// Creates the project language setting history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectLanguageSettingHistory CreateProjectLanguageSettingHistory( Repository repository, DataObjectBase parent )
		{
			// The single history item gets its parent from the sub-factory and only the caller's
			// repository from Init, not _repository.
			ProjectLanguageSettingHistory projectLanguageSettingHistory = _factorySharedString.CreateProjectLanguageSettingHistory( parent );
			if ( projectLanguageSettingHistory != null )
			{
				// The repository argument is the caller's and may differ from _repository. A null
				// argument is passed on unchecked.
				projectLanguageSettingHistory.Init( repository );
				_factoryInUseSharedString = true;
			}
			return projectLanguageSettingHistory;
		}

		/// <summary>
		/// Creates the project language setting histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectLanguageSettingHistories CreateProjectLanguageSettingHistories( Repository repository, DataObjectBase parent )
		{
			// Same pattern as the other history collections: parent-less creation, then Init with
			// the caller's repository and parent.
			ProjectLanguageSettingHistories projectLanguageSettingHistories = _factorySharedString.CreateProjectLanguageSettingHistories( );
			if ( projectLanguageSettingHistories != null )
			{
				projectLanguageSettingHistories.Init( repository, parent );
				_factoryInUseSharedString = true;
			}
			return projectLanguageSettingHistories;
		}

		/// <summary>
		/// Creates the project list.
		/// </summary>
		/// <returns></returns>
		internal ProjectList CreateProjectList( ObjectId id, ObjectId idIDProjectListType )
		{
			// Project lists are cached by id and come from the list sub-factory, which sets
			// _factoryInUseList.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				// The cache is keyed on id alone, so idIDProjectListType reaches the sub-factory
				// only when this delegate runs; a later call with the same id and a different type
				// id gets back whatever object is already stored for that id.
				ProjectList projectList = _factoryList.CreateProjectList( idIDProjectListType );
				if ( projectList != null )
				{
					// The flag is set before Init, so a failing Init still marks the list factory
					// as used.
					_factoryInUseList = true;
					projectList.Init( _repository, id);
				}
				return projectList;
			}, true );
		}

		/// <summary>
		/// Creates the project lists.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectLists CreateProjectLists( DataObjectBase parent, Boolean isTemporary )
		{
			// The parent goes to the sub-factory; only the repository and the temporary marker go
			// to Init.
			ProjectLists projectLists = _factoryList.CreateProjectLists( parent );
			if ( projectLists != null )
			{
				_factoryInUseList = true;
				projectLists.Init( _repository, isTemporary );
			}
			return projectLists;
		}

		/// <summary>
		/// Creates the project list history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectListHistory CreateProjectListHistory( Repository repository, DataObjectBase parent )
		{
			// Init gets the caller's repository, not _repository.
			ProjectListHistory projectListHistory = _factoryList.CreateProjectListHistory( parent );
			if ( projectListHistory != null )
			{
				// The list factory is marked only after Init returns normally.
				projectListHistory.Init( repository );
				_factoryInUseList = true;
			}
			return projectListHistory;
		}

		/// <summary>
		/// Creates the project list histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectListHistories CreateProjectListHistories( Repository repository, DataObjectBase parent )
		{
			// The histories collection gets its parent only through Init.
			ProjectListHistories projectListHistories = _factoryList.CreateProjectListHistories( );
			if ( projectListHistories != null )
			{
				projectListHistories.Init( repository, parent );
				_factoryInUseList = true;
			}
			return projectListHistories;
		}

		/// <summary>
		/// Creates the project list type.
		/// </summary>
		/// <returns></returns>
		internal ProjectListType CreateProjectListType( ObjectId id )
		{
			// The list type is cached by id. Unlike ProjectList it needs no extra type id.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectListType projectListType = _factoryList.CreateProjectListType( );
				if ( projectListType != null )
				{
					_factoryInUseList = true;
					projectListType.Init( _repository, id);
				}
				return projectListType;
			}, true );
		}

		/// <summary>
		/// Creates the project list types.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectListTypes CreateProjectListTypes( DataObjectBase parent, Boolean isTemporary )
		{
			ProjectListTypes projectListTypes = _factoryList.CreateProjectListTypes( parent );
			if ( projectListTypes != null )
			{
				_factoryInUseList = true;
				projectListTypes.Init( _repository, isTemporary );
			}
			return projectListTypes;
		}

		/// <summary>
		/// Creates the project media type.
		/// </summary>
		/// <returns></returns>
		internal ProjectMediaType CreateProjectMediaType( ObjectId id )
		{
			// Media types are built by the shared-media sub-factory, so they set
			// _factoryInUseSharedMedia, not a media-type flag.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectMediaType projectMediaType = _factorySharedMedia.CreateProjectMediaType( );
				if ( projectMediaType != null )
				{
					_factoryInUseSharedMedia = true;
					projectMediaType.Init( _repository, id);
				}
				return projectMediaType;
			}, true );
		}

		/// <summary>
		/// Creates the project media types.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectMediaTypes CreateProjectMediaTypes( DataObjectBase parent, Boolean isTemporary )
		{
			// The collection creators do not cache. Each call builds a new collection object if
			// the sub-factory returns one.
			ProjectMediaTypes projectMediaTypes = _factorySharedMedia.CreateProjectMediaTypes( parent );
			if ( projectMediaTypes != null )
			{
				_factoryInUseSharedMedia = true;
				projectMediaTypes.Init( _repository, isTemporary );
			}
			return projectMediaTypes;
		}

		/// <summary>
		/// Creates the project preferred role.
		/// </summary>
		/// <returns></returns>
		internal ProjectPreferredRole CreateProjectPreferredRole( ObjectId id )
		{
			// Preferred roles come from the project sub-factory and mark _factoryInUseProject.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectPreferredRole projectPreferredRole = _factoryProject.CreateProjectPreferredRole( );
				if ( projectPreferredRole != null )
				{
					_factoryInUseProject = true;
					projectPreferredRole.Init( _repository, id);
				}
				return projectPreferredRole;
			}, true );
		}

		/// <summary>
		/// Creates the project preferred roles.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectPreferredRoles CreateProjectPreferredRoles( DataObjectBase parent, Boolean isTemporary )
		{
			// A new collection is built on every call; nothing here is stored in
			// _repository.Cache.
			ProjectPreferredRoles projectPreferredRoles = _factoryProject.CreateProjectPreferredRoles( parent );
			if ( projectPreferredRoles != null )
			{
				_factoryInUseProject = true;
				projectPreferredRoles.Init( _repository, isTemporary );
			}
			return projectPreferredRoles;
		}

		/// <summary>
		/// Creates the project preferred role history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectPreferredRoleHistory CreateProjectPreferredRoleHistory( Repository repository, DataObjectBase parent )
		{
			// The caller's repository is used, and the flag is set only once Init has returned.
			ProjectPreferredRoleHistory projectPreferredRoleHistory = _factoryProject.CreateProjectPreferredRoleHistory( parent );
			if ( projectPreferredRoleHistory != null )
			{
				projectPreferredRoleHistory.Init( repository );
				_factoryInUseProject = true;
			}
			return projectPreferredRoleHistory;
		}

		/// <summary>
		/// Creates the project preferred role histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectPreferredRoleHistories CreateProjectPreferredRoleHistories( Repository repository, DataObjectBase parent )
		{
			// The histories collection gets its parent only through Init.
			ProjectPreferredRoleHistories projectPreferredRoleHistories = _factoryProject.CreateProjectPreferredRoleHistories( );
			if ( projectPreferredRoleHistories != null )
			{
				projectPreferredRoleHistories.Init( repository, parent );
				_factoryInUseProject = true;
			}
			return projectPreferredRoleHistories;
		}

		/// <summary>
		/// Creates the project registerred role permission.
		/// </summary>
		/// <returns></returns>
		internal ProjectRegisterredRolePermission CreateProjectRegisterredRolePermission( ObjectId id )
		{
			// Role permissions are routed to the security sub-factory, unlike
			// ProjectRolePermission, which goes to the project sub-factory.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectRegisterredRolePermission projectRegisterredRolePermission = _factorySecurity.CreateProjectRegisterredRolePermission( );
				if ( projectRegisterredRolePermission != null )
				{
					_factoryInUseSecurity = true;
					projectRegisterredRolePermission.Init( _repository, id);
				}
				return projectRegisterredRolePermission;
			}, true );
		}

		/// <summary>
		/// Creates the project registerred role permissions.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectRegisterredRolePermissions CreateProjectRegisterredRolePermissions( DataObjectBase parent, Boolean isTemporary )
		{
			// This belongs to the security group and sets _factoryInUseSecurity.
			ProjectRegisterredRolePermissions projectRegisterredRolePermissions = _factorySecurity.CreateProjectRegisterredRolePermissions( parent );
			if ( projectRegisterredRolePermissions != null )
			{
				_factoryInUseSecurity = true;
				projectRegisterredRolePermissions.Init( _repository, isTemporary );
			}
			return projectRegisterredRolePermissions;
		}

		/// <summary>
		/// Creates the project registerred role permission history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectRegisterredRolePermissionHistory CreateProjectRegisterredRolePermissionHistory( Repository repository, DataObjectBase parent )
		{
			// The flag is set after Init, so an exception in Init leaves _factoryInUseSecurity
			// unchanged.
			ProjectRegisterredRolePermissionHistory projectRegisterredRolePermissionHistory = _factorySecurity.CreateProjectRegisterredRolePermissionHistory( parent );
			if ( projectRegisterredRolePermissionHistory != null )
			{
				projectRegisterredRolePermissionHistory.Init( repository );
				_factoryInUseSecurity = true;
			}
			return projectRegisterredRolePermissionHistory;
		}

		/// <summary>
		/// Creates the project registerred role permission histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectRegisterredRolePermissionHistories CreateProjectRegisterredRolePermissionHistories( Repository repository, DataObjectBase parent )
		{
			// The parent is not given to the sub-factory here; it arrives through Init.
			ProjectRegisterredRolePermissionHistories projectRegisterredRolePermissionHistories = _factorySecurity.CreateProjectRegisterredRolePermissionHistories( );
			if ( projectRegisterredRolePermissionHistories != null )
			{
				projectRegisterredRolePermissionHistories.Init( repository, parent );
				_factoryInUseSecurity = true;
			}
			return projectRegisterredRolePermissionHistories;
		}

		/// <summary>
		/// Creates the project role.
		/// </summary>
		/// <returns></returns>
		internal ProjectRole CreateProjectRole( ObjectId id )
		{
			// Roles are cached by id, so repeat calls for the same id can return an object built
			// and initialised earlier.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectRole projectRole = _factoryProject.CreateProjectRole( );
				if ( projectRole != null )
				{
					_factoryInUseProject = true;
					projectRole.Init( _repository, id);
				}
				return projectRole;
			}, true );
		}

		/// <summary>
		/// Creates the project roles.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectRoles CreateProjectRoles( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new roles collection.
			ProjectRoles projectRoles = _factoryProject.CreateProjectRoles( parent );
			if ( projectRoles != null )
			{
				_factoryInUseProject = true;
				projectRoles.Init( _repository, isTemporary );
			}
			return projectRoles;
		}

		/// <summary>
		/// Creates the project role history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectRoleHistory CreateProjectRoleHistory( Repository repository, DataObjectBase parent )
		{
			// Init uses the caller's repository argument.
			ProjectRoleHistory projectRoleHistory = _factoryProject.CreateProjectRoleHistory( parent );
			if ( projectRoleHistory != null )
			{
				projectRoleHistory.Init( repository );
				_factoryInUseProject = true;
			}
			return projectRoleHistory;
		}

		/// <summary>
		/// Creates the project role histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectRoleHistories CreateProjectRoleHistories( Repository repository, DataObjectBase parent )
		{
			// The collection is created without a parent and gets it through Init.
			ProjectRoleHistories projectRoleHistories = _factoryProject.CreateProjectRoleHistories( );
			if ( projectRoleHistories != null )
			{
				projectRoleHistories.Init( repository, parent );
				_factoryInUseProject = true;
			}
			return projectRoleHistories;
		}

		/// <summary>
		/// Creates the project role authorization object.
		/// </summary>
		/// <returns></returns>
		internal ProjectRoleAuthorizationObject CreateProjectRoleAuthorizationObject( ObjectId id )
		{
			// Cached by id in the project group.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectRoleAuthorizationObject projectRoleAuthorizationObject = _factoryProject.CreateProjectRoleAuthorizationObject( );
				if ( projectRoleAuthorizationObject != null )
				{
					_factoryInUseProject = true;
					projectRoleAuthorizationObject.Init( _repository, id);
				}
				return projectRoleAuthorizationObject;
			}, true );
		}

		/// <summary>
		/// Creates the project role authorization objects.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectRoleAuthorizationObjects CreateProjectRoleAuthorizationObjects( DataObjectBase parent, Boolean isTemporary )
		{
			// The parent is handed to the sub-factory; Init gets the temporary marker.
			ProjectRoleAuthorizationObjects projectRoleAuthorizationObjects = _factoryProject.CreateProjectRoleAuthorizationObjects( parent );
			if ( projectRoleAuthorizationObjects != null )
			{
				_factoryInUseProject = true;
				projectRoleAuthorizationObjects.Init( _repository, isTemporary );
			}
			return projectRoleAuthorizationObjects;
		}

		/// <summary>
		/// Creates the project role authorization object history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectRoleAuthorizationObjectHistory CreateProjectRoleAuthorizationObjectHistory( Repository repository, DataObjectBase parent )
		{
			// The flag is set after a successful Init.
			ProjectRoleAuthorizationObjectHistory projectRoleAuthorizationObjectHistory = _factoryProject.CreateProjectRoleAuthorizationObjectHistory( parent );
			if ( projectRoleAuthorizationObjectHistory != null )
			{
				projectRoleAuthorizationObjectHistory.Init( repository );
				_factoryInUseProject = true;
			}
			return projectRoleAuthorizationObjectHistory;
		}

		/// <summary>
		/// Creates the project role authorization object histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectRoleAuthorizationObjectHistories CreateProjectRoleAuthorizationObjectHistories( Repository repository, DataObjectBase parent )
		{
			// The histories collection gets its parent only through Init.
			ProjectRoleAuthorizationObjectHistories projectRoleAuthorizationObjectHistories = _factoryProject.CreateProjectRoleAuthorizationObjectHistories( );
			if ( projectRoleAuthorizationObjectHistories != null )
			{
				projectRoleAuthorizationObjectHistories.Init( repository, parent );
				_factoryInUseProject = true;
			}
			return projectRoleAuthorizationObjectHistories;
		}

		/// <summary>
		/// Creates the project role permission.
		/// </summary>
		/// <returns></returns>
		internal ProjectRolePermission CreateProjectRolePermission( ObjectId id )
		{
			// Role permissions are built by the project sub-factory, not the security one used for
			// registered role permissions.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectRolePermission projectRolePermission = _factoryProject.CreateProjectRolePermission( );
				if ( projectRolePermission != null )
				{
					_factoryInUseProject = true;
					projectRolePermission.Init( _repository, id);
				}
				return projectRolePermission;
			}, true );
		}

		/// <summary>
		/// Creates the project role permissions.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectRolePermissions CreateProjectRolePermissions( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new collection.
			ProjectRolePermissions projectRolePermissions = _factoryProject.CreateProjectRolePermissions( parent );
			if ( projectRolePermissions != null )
			{
				_factoryInUseProject = true;
				projectRolePermissions.Init( _repository, isTemporary );
			}
			return projectRolePermissions;
		}

		/// <summary>
		/// Creates the project role permission history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectRolePermissionHistory CreateProjectRolePermissionHistory( Repository repository, DataObjectBase parent )
		{
			// Init uses the caller's repository.
			ProjectRolePermissionHistory projectRolePermissionHistory = _factoryProject.CreateProjectRolePermissionHistory( parent );
			if ( projectRolePermissionHistory != null )
			{
				projectRolePermissionHistory.Init( repository );
				_factoryInUseProject = true;
			}
			return projectRolePermissionHistory;
		}

		/// <summary>
		/// Creates the project role permission histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectRolePermissionHistories CreateProjectRolePermissionHistories( Repository repository, DataObjectBase parent )
		{
			// The parent arrives through Init.
			ProjectRolePermissionHistories projectRolePermissionHistories = _factoryProject.CreateProjectRolePermissionHistories( );
			if ( projectRolePermissionHistories != null )
			{
				projectRolePermissionHistories.Init( repository, parent );
				_factoryInUseProject = true;
			}
			return projectRolePermissionHistories;
		}

		/// <summary>
		/// Creates the project role setting.
		/// </summary>
		/// <returns></returns>
		internal ProjectRoleSetting CreateProjectRoleSetting( ObjectId id )
		{
			// Cached by id in the project group.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectRoleSetting projectRoleSetting = _factoryProject.CreateProjectRoleSetting( );
				if ( projectRoleSetting != null )
				{
					_factoryInUseProject = true;
					projectRoleSetting.Init( _repository, id);
				}
				return projectRoleSetting;
			}, true );
		}

		/// <summary>
		/// Creates the project role settings.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectRoleSettings CreateProjectRoleSettings( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new collection.
			ProjectRoleSettings projectRoleSettings = _factoryProject.CreateProjectRoleSettings( parent );
			if ( projectRoleSettings != null )
			{
				_factoryInUseProject = true;
				projectRoleSettings.Init( _repository, isTemporary );
			}
			return projectRoleSettings;
		}

		/// <summary>
		/// Creates the project role setting history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectRoleSettingHistory CreateProjectRoleSettingHistory( Repository repository, DataObjectBase parent )
		{
			// The flag is set only after Init returns.
			ProjectRoleSettingHistory projectRoleSettingHistory = _factoryProject.CreateProjectRoleSettingHistory( parent );
			if ( projectRoleSettingHistory != null )
			{
				projectRoleSettingHistory.Init( repository );
				_factoryInUseProject = true;
			}
			return projectRoleSettingHistory;
		}

		/// <summary>
		/// Creates the project role setting histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectRoleSettingHistories CreateProjectRoleSettingHistories( Repository repository, DataObjectBase parent )
		{
			// The parent arrives through Init.
			ProjectRoleSettingHistories projectRoleSettingHistories = _factoryProject.CreateProjectRoleSettingHistories( );
			if ( projectRoleSettingHistories != null )
			{
				projectRoleSettingHistories.Init( repository, parent );
				_factoryInUseProject = true;
			}
			return projectRoleSettingHistories;
		}

		/// <summary>
		/// Creates the project shared media.
		/// </summary>
		/// <returns></returns>
		internal ProjectSharedMedia CreateProjectSharedMedia( ObjectId id, ObjectId idIDProjectMediaType )
		{
			// Shared media needs a media type id to build, but it is cached under id only.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				// As with project lists, the media type id is not part of the cache key and only
				// shapes the object built on the first call for this id.
				ProjectSharedMedia projectSharedMedia = _factorySharedMedia.CreateProjectSharedMedia( idIDProjectMediaType );
				if ( projectSharedMedia != null )
				{
					_factoryInUseSharedMedia = true;
					projectSharedMedia.Init( _repository, id);
				}
				return projectSharedMedia;
			}, true );
		}

		/// <summary>
		/// Creates the project shared medias.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectSharedMedias CreateProjectSharedMedias( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new collection marked with isTemporary.
			ProjectSharedMedias projectSharedMedias = _factorySharedMedia.CreateProjectSharedMedias( parent );
			if ( projectSharedMedias != null )
			{
				_factoryInUseSharedMedia = true;
				projectSharedMedias.Init( _repository, isTemporary );
			}
			return projectSharedMedias;
		}

		/// <summary>
		/// Creates the project shared media history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectSharedMediaHistory CreateProjectSharedMediaHistory( Repository repository, DataObjectBase parent )
		{
			// Init uses the caller's repository.
			ProjectSharedMediaHistory projectSharedMediaHistory = _factorySharedMedia.CreateProjectSharedMediaHistory( parent );
			if ( projectSharedMediaHistory != null )
			{
				projectSharedMediaHistory.Init( repository );
				_factoryInUseSharedMedia = true;
			}
			return projectSharedMediaHistory;
		}

		/// <summary>
		/// Creates the project shared media histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectSharedMediaHistories CreateProjectSharedMediaHistories( Repository repository, DataObjectBase parent )
		{
			// The parent arrives through Init.
			ProjectSharedMediaHistories projectSharedMediaHistories = _factorySharedMedia.CreateProjectSharedMediaHistories( );
			if ( projectSharedMediaHistories != null )
			{
				projectSharedMediaHistories.Init( repository, parent );
				_factoryInUseSharedMedia = true;
			}
			return projectSharedMediaHistories;
		}

		/// <summary>
		/// Creates the project shared string.
		/// </summary>
		/// <returns></returns>
		internal ProjectSharedString CreateProjectSharedString( ObjectId id, ObjectId idIDProjectSharedStringType )
		{
			// Shared strings need a type id to build, but they are cached under id only.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				// The shared string type id only affects the object built when this delegate runs;
				// the cache key is id alone.
				ProjectSharedString projectSharedString = _factorySharedString.CreateProjectSharedString( idIDProjectSharedStringType );
				if ( projectSharedString != null )
				{
					_factoryInUseSharedString = true;
					projectSharedString.Init( _repository, id);
				}
				return projectSharedString;
			}, true );
		}

		/// <summary>
		/// Creates the project shared strings.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectSharedStrings CreateProjectSharedStrings( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new collection.
			ProjectSharedStrings projectSharedStrings = _factorySharedString.CreateProjectSharedStrings( parent );
			if ( projectSharedStrings != null )
			{
				_factoryInUseSharedString = true;
				projectSharedStrings.Init( _repository, isTemporary );
			}
			return projectSharedStrings;
		}

		/// <summary>
		/// Creates the project shared string history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectSharedStringHistory CreateProjectSharedStringHistory( Repository repository, DataObjectBase parent )
		{
			// The flag is set after Init.
			ProjectSharedStringHistory projectSharedStringHistory = _factorySharedString.CreateProjectSharedStringHistory( parent );
			if ( projectSharedStringHistory != null )
			{
				projectSharedStringHistory.Init( repository );
				_factoryInUseSharedString = true;
			}
			return projectSharedStringHistory;
		}

		/// <summary>
		/// Creates the project shared string histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectSharedStringHistories CreateProjectSharedStringHistories( Repository repository, DataObjectBase parent )
		{
			// The parent arrives through Init.
			ProjectSharedStringHistories projectSharedStringHistories = _factorySharedString.CreateProjectSharedStringHistories( );
			if ( projectSharedStringHistories != null )
			{
				projectSharedStringHistories.Init( repository, parent );
				_factoryInUseSharedString = true;
			}
			return projectSharedStringHistories;
		}

		/// <summary>
		/// Creates the project shared string type.
		/// </summary>
		/// <returns></returns>
		internal ProjectSharedStringType CreateProjectSharedStringType( ObjectId id )
		{
			// Cached by id in the shared-string group.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectSharedStringType projectSharedStringType = _factorySharedString.CreateProjectSharedStringType( );
				if ( projectSharedStringType != null )
				{
					_factoryInUseSharedString = true;
					projectSharedStringType.Init( _repository, id);
				}
				return projectSharedStringType;
			}, true );
		}

		/// <summary>
		/// Creates the project shared string types.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectSharedStringTypes CreateProjectSharedStringTypes( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new collection.
			ProjectSharedStringTypes projectSharedStringTypes = _factorySharedString.CreateProjectSharedStringTypes( parent );
			if ( projectSharedStringTypes != null )
			{
				_factoryInUseSharedString = true;
				projectSharedStringTypes.Init( _repository, isTemporary );
			}
			return projectSharedStringTypes;
		}

		/// <summary>
		/// Creates the project shared string value.
		/// </summary>
		/// <returns></returns>
		internal ProjectSharedStringValue CreateProjectSharedStringValue( ObjectId id )
		{
			// Shared string values are cached by id and need no type id.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectSharedStringValue projectSharedStringValue = _factorySharedString.CreateProjectSharedStringValue( );
				if ( projectSharedStringValue != null )
				{
					_factoryInUseSharedString = true;
					projectSharedStringValue.Init( _repository, id);
				}
				return projectSharedStringValue;
			}, true );
		}

		/// <summary>
		/// Creates the project shared string values.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectSharedStringValues CreateProjectSharedStringValues( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new collection.
			ProjectSharedStringValues projectSharedStringValues = _factorySharedString.CreateProjectSharedStringValues( parent );
			if ( projectSharedStringValues != null )
			{
				_factoryInUseSharedString = true;
				projectSharedStringValues.Init( _repository, isTemporary );
			}
			return projectSharedStringValues;
		}

		/// <summary>
		/// Creates the project shared string value history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectSharedStringValueHistory CreateProjectSharedStringValueHistory( Repository repository, DataObjectBase parent )
		{
			// Init uses the caller's repository.
			ProjectSharedStringValueHistory projectSharedStringValueHistory = _factorySharedString.CreateProjectSharedStringValueHistory( parent );
			if ( projectSharedStringValueHistory != null )
			{
				projectSharedStringValueHistory.Init( repository );
				_factoryInUseSharedString = true;
			}
			return projectSharedStringValueHistory;
		}

		/// <summary>
		/// Creates the project shared string value histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectSharedStringValueHistories CreateProjectSharedStringValueHistories( Repository repository, DataObjectBase parent )
		{
			// The parent arrives through Init.
			ProjectSharedStringValueHistories projectSharedStringValueHistories = _factorySharedString.CreateProjectSharedStringValueHistories( );
			if ( projectSharedStringValueHistories != null )
			{
				projectSharedStringValueHistories.Init( repository, parent );
				_factoryInUseSharedString = true;
			}
			return projectSharedStringValueHistories;
		}

		/// <summary>
		/// Creates the project status type.
		/// </summary>
		/// <returns></returns>
		internal ProjectStatusType CreateProjectStatusType( ObjectId id )
		{
			// Status types belong to the project group and set _factoryInUseProject.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectStatusType projectStatusType = _factoryProject.CreateProjectStatusType( );
				if ( projectStatusType != null )
				{
					_factoryInUseProject = true;
					projectStatusType.Init( _repository, id);
				}
				return projectStatusType;
			}, true );
		}

		/// <summary>
		/// Creates the project status types.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectStatusTypes CreateProjectStatusTypes( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new collection.
			ProjectStatusTypes projectStatusTypes = _factoryProject.CreateProjectStatusTypes( parent );
			if ( projectStatusTypes != null )
			{
				_factoryInUseProject = true;
				projectStatusTypes.Init( _repository, isTemporary );
			}
			return projectStatusTypes;
		}

		/// <summary>
		/// Creates the project storage alias.
		/// </summary>
		/// <returns></returns>
		internal ProjectStorageAlias CreateProjectStorageAlias( ObjectId id )
		{
			// Storage aliases come from the storage sub-factory and set _factoryInUseStorage.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectStorageAlias projectStorageAlias = _factoryStorage.CreateProjectStorageAlias( );
				if ( projectStorageAlias != null )
				{
					_factoryInUseStorage = true;
					projectStorageAlias.Init( _repository, id);
				}
				return projectStorageAlias;
			}, true );
		}

		/// <summary>
		/// Creates the project storage aliass.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectStorageAliass CreateProjectStorageAliass( DataObjectBase parent, Boolean isTemporary )
		{
			// The sub-factory method and the type keep the ProjectStorageAliass spelling; any
			// rename has to change both together.
			ProjectStorageAliass projectStorageAliass = _factoryStorage.CreateProjectStorageAliass( parent );
			if ( projectStorageAliass != null )
			{
				_factoryInUseStorage = true;
				projectStorageAliass.Init( _repository, isTemporary );
			}
			return projectStorageAliass;
		}

		/// <summary>
		/// Creates the project storage alias history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectStorageAliasHistory CreateProjectStorageAliasHistory( Repository repository, DataObjectBase parent )
		{
			// Init uses the caller's repository.
			ProjectStorageAliasHistory projectStorageAliasHistory = _factoryStorage.CreateProjectStorageAliasHistory( parent );
			if ( projectStorageAliasHistory != null )
			{
				projectStorageAliasHistory.Init( repository );
				_factoryInUseStorage = true;
			}
			return projectStorageAliasHistory;
		}

		/// <summary>
		/// Creates the project storage alias histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectStorageAliasHistories CreateProjectStorageAliasHistories( Repository repository, DataObjectBase parent )
		{
			// The parent arrives through Init.
			ProjectStorageAliasHistories projectStorageAliasHistories = _factoryStorage.CreateProjectStorageAliasHistories( );
			if ( projectStorageAliasHistories != null )
			{
				projectStorageAliasHistories.Init( repository, parent );
				_factoryInUseStorage = true;
			}
			return projectStorageAliasHistories;
		}

		/// <summary>
		/// Creates the project storage alias setting.
		/// </summary>
		/// <returns></returns>
		internal ProjectStorageAliasSetting CreateProjectStorageAliasSetting( ObjectId id )
		{
			// Cached by id in the storage group.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectStorageAliasSetting projectStorageAliasSetting = _factoryStorage.CreateProjectStorageAliasSetting( );
				if ( projectStorageAliasSetting != null )
				{
					_factoryInUseStorage = true;
					projectStorageAliasSetting.Init( _repository, id);
				}
				return projectStorageAliasSetting;
			}, true );
		}

		/// <summary>
		/// Creates the project storage alias settings.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectStorageAliasSettings CreateProjectStorageAliasSettings( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new collection.
			ProjectStorageAliasSettings projectStorageAliasSettings = _factoryStorage.CreateProjectStorageAliasSettings( parent );
			if ( projectStorageAliasSettings != null )
			{
				_factoryInUseStorage = true;
				projectStorageAliasSettings.Init( _repository, isTemporary );
			}
			return projectStorageAliasSettings;
		}

		/// <summary>
		/// Creates the project storage alias setting history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectStorageAliasSettingHistory CreateProjectStorageAliasSettingHistory( Repository repository, DataObjectBase parent )
		{
			// The flag is set after Init.
			ProjectStorageAliasSettingHistory projectStorageAliasSettingHistory = _factoryStorage.CreateProjectStorageAliasSettingHistory( parent );
			if ( projectStorageAliasSettingHistory != null )
			{
				projectStorageAliasSettingHistory.Init( repository );
				_factoryInUseStorage = true;
			}
			return projectStorageAliasSettingHistory;
		}

		/// <summary>
		/// Creates the project storage alias setting histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectStorageAliasSettingHistories CreateProjectStorageAliasSettingHistories( Repository repository, DataObjectBase parent )
		{
			// The parent arrives through Init.
			ProjectStorageAliasSettingHistories projectStorageAliasSettingHistories = _factoryStorage.CreateProjectStorageAliasSettingHistories( );
			if ( projectStorageAliasSettingHistories != null )
			{
				projectStorageAliasSettingHistories.Init( repository, parent );
				_factoryInUseStorage = true;
			}
			return projectStorageAliasSettingHistories;
		}

		/// <summary>
		/// Creates the project storage type.
		/// </summary>
		/// <returns></returns>
		internal ProjectStorageType CreateProjectStorageType( ObjectId id )
		{
			// Cached by id in the storage group.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectStorageType projectStorageType = _factoryStorage.CreateProjectStorageType( );
				if ( projectStorageType != null )
				{
					_factoryInUseStorage = true;
					projectStorageType.Init( _repository, id);
				}
				return projectStorageType;
			}, true );
		}

		/// <summary>
		/// Creates the project storage types.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectStorageTypes CreateProjectStorageTypes( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new collection.
			ProjectStorageTypes projectStorageTypes = _factoryStorage.CreateProjectStorageTypes( parent );
			if ( projectStorageTypes != null )
			{
				_factoryInUseStorage = true;
				projectStorageTypes.Init( _repository, isTemporary );
			}
			return projectStorageTypes;
		}

		/// <summary>
		/// Creates the project string hierarchy.
		/// </summary>
		/// <returns></returns>
		internal ProjectStringHierarchy CreateProjectStringHierarchy( ObjectId id )
		{
			// String hierarchies come from their own sub-factory and set
			// _factoryInUseStringHierarchy.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectStringHierarchy projectStringHierarchy = _factoryStringHierarchy.CreateProjectStringHierarchy( );
				if ( projectStringHierarchy != null )
				{
					_factoryInUseStringHierarchy = true;
					projectStringHierarchy.Init( _repository, id);
				}
				return projectStringHierarchy;
			}, true );
		}

		/// <summary>
		/// Creates the project string hierarchys.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectStringHierarchys CreateProjectStringHierarchys( DataObjectBase parent, Boolean isTemporary )
		{
			// The ProjectStringHierarchys spelling is shared by the type and the sub-factory
			// method.
			ProjectStringHierarchys projectStringHierarchys = _factoryStringHierarchy.CreateProjectStringHierarchys( parent );
			if ( projectStringHierarchys != null )
			{
				_factoryInUseStringHierarchy = true;
				projectStringHierarchys.Init( _repository, isTemporary );
			}
			return projectStringHierarchys;
		}

		/// <summary>
		/// Creates the project string hierarchy history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectStringHierarchyHistory CreateProjectStringHierarchyHistory( Repository repository, DataObjectBase parent )
		{
			// Init uses the caller's repository.
			ProjectStringHierarchyHistory projectStringHierarchyHistory = _factoryStringHierarchy.CreateProjectStringHierarchyHistory( parent );
			if ( projectStringHierarchyHistory != null )
			{
				projectStringHierarchyHistory.Init( repository );
				_factoryInUseStringHierarchy = true;
			}
			return projectStringHierarchyHistory;
		}

		/// <summary>
		/// Creates the project string hierarchy histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectStringHierarchyHistories CreateProjectStringHierarchyHistories( Repository repository, DataObjectBase parent )
		{
			// The parent arrives through Init.
			ProjectStringHierarchyHistories projectStringHierarchyHistories = _factoryStringHierarchy.CreateProjectStringHierarchyHistories( );
			if ( projectStringHierarchyHistories != null )
			{
				projectStringHierarchyHistories.Init( repository, parent );
				_factoryInUseStringHierarchy = true;
			}
			return projectStringHierarchyHistories;
		}

		/// <summary>
		/// Creates the project string hierarchy member.
		/// </summary>
		/// <returns></returns>
		internal ProjectStringHierarchyMember CreateProjectStringHierarchyMember( ObjectId id )
		{
			// Hierarchy members are cached by id independently of their hierarchy.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectStringHierarchyMember projectStringHierarchyMember = _factoryStringHierarchy.CreateProjectStringHierarchyMember( );
				if ( projectStringHierarchyMember != null )
				{
					_factoryInUseStringHierarchy = true;
					projectStringHierarchyMember.Init( _repository, id);
				}
				return projectStringHierarchyMember;
			}, true );
		}

		/// <summary>
		/// Creates the project string hierarchy members.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectStringHierarchyMembers CreateProjectStringHierarchyMembers( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new collection.
			ProjectStringHierarchyMembers projectStringHierarchyMembers = _factoryStringHierarchy.CreateProjectStringHierarchyMembers( parent );
			if ( projectStringHierarchyMembers != null )
			{
				_factoryInUseStringHierarchy = true;
				projectStringHierarchyMembers.Init( _repository, isTemporary );
			}
			return projectStringHierarchyMembers;
		}

		/// <summary>
		/// Creates the project string hierarchy member history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectStringHierarchyMemberHistory CreateProjectStringHierarchyMemberHistory( Repository repository, DataObjectBase parent )
		{
			// The flag is set after Init.
			ProjectStringHierarchyMemberHistory projectStringHierarchyMemberHistory = _factoryStringHierarchy.CreateProjectStringHierarchyMemberHistory( parent );
			if ( projectStringHierarchyMemberHistory != null )
			{
				projectStringHierarchyMemberHistory.Init( repository );
				_factoryInUseStringHierarchy = true;
			}
			return projectStringHierarchyMemberHistory;
		}

		/// <summary>
		/// Creates the project string hierarchy member histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectStringHierarchyMemberHistories CreateProjectStringHierarchyMemberHistories( Repository repository, DataObjectBase parent )
		{
			// The parent arrives through Init.
			ProjectStringHierarchyMemberHistories projectStringHierarchyMemberHistories = _factoryStringHierarchy.CreateProjectStringHierarchyMemberHistories( );
			if ( projectStringHierarchyMemberHistories != null )
			{
				projectStringHierarchyMemberHistories.Init( repository, parent );
				_factoryInUseStringHierarchy = true;
			}
			return projectStringHierarchyMemberHistories;
		}

		/// <summary>
		/// Creates the project user permission.
		/// </summary>
		/// <returns></returns>
		internal ProjectUserPermission CreateProjectUserPermission( ObjectId id )
		{
			// User permissions are built by the project sub-factory, not the security one.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectUserPermission projectUserPermission = _factoryProject.CreateProjectUserPermission( );
				if ( projectUserPermission != null )
				{
					_factoryInUseProject = true;
					projectUserPermission.Init( _repository, id);
				}
				return projectUserPermission;
			}, true );
		}

		/// <summary>
		/// Creates the project user permissions.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectUserPermissions CreateProjectUserPermissions( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new collection.
			ProjectUserPermissions projectUserPermissions = _factoryProject.CreateProjectUserPermissions( parent );
			if ( projectUserPermissions != null )
			{
				_factoryInUseProject = true;
				projectUserPermissions.Init( _repository, isTemporary );
			}
			return projectUserPermissions;
		}

		/// <summary>
		/// Creates the project user permission history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectUserPermissionHistory CreateProjectUserPermissionHistory( Repository repository, DataObjectBase parent )
		{
			// Init uses the caller's repository.
			ProjectUserPermissionHistory projectUserPermissionHistory = _factoryProject.CreateProjectUserPermissionHistory( parent );
			if ( projectUserPermissionHistory != null )
			{
				projectUserPermissionHistory.Init( repository );
				_factoryInUseProject = true;
			}
			return projectUserPermissionHistory;
		}

		/// <summary>
		/// Creates the project user permission histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectUserPermissionHistories CreateProjectUserPermissionHistories( Repository repository, DataObjectBase parent )
		{
			// The parent arrives through Init.
			ProjectUserPermissionHistories projectUserPermissionHistories = _factoryProject.CreateProjectUserPermissionHistories( );
			if ( projectUserPermissionHistories != null )
			{
				projectUserPermissionHistories.Init( repository, parent );
				_factoryInUseProject = true;
			}
			return projectUserPermissionHistories;
		}

		/// <summary>
		/// Creates the project user setting.
		/// </summary>
		/// <returns></returns>
		internal ProjectUserSetting CreateProjectUserSetting( ObjectId id )
		{
			// Cached by id in the project group.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectUserSetting projectUserSetting = _factoryProject.CreateProjectUserSetting( );
				if ( projectUserSetting != null )
				{
					_factoryInUseProject = true;
					projectUserSetting.Init( _repository, id);
				}
				return projectUserSetting;
			}, true );
		}

		/// <summary>
		/// Creates the project user settings.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectUserSettings CreateProjectUserSettings( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new collection.
			ProjectUserSettings projectUserSettings = _factoryProject.CreateProjectUserSettings( parent );
			if ( projectUserSettings != null )
			{
				_factoryInUseProject = true;
				projectUserSettings.Init( _repository, isTemporary );
			}
			return projectUserSettings;
		}

		/// <summary>
		/// Creates the project user setting history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectUserSettingHistory CreateProjectUserSettingHistory( Repository repository, DataObjectBase parent )
		{
			// The flag is set after Init.
			ProjectUserSettingHistory projectUserSettingHistory = _factoryProject.CreateProjectUserSettingHistory( parent );
			if ( projectUserSettingHistory != null )
			{
				projectUserSettingHistory.Init( repository );
				_factoryInUseProject = true;
			}
			return projectUserSettingHistory;
		}

		/// <summary>
		/// Creates the project user setting histories.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		internal ProjectUserSettingHistories CreateProjectUserSettingHistories( Repository repository, DataObjectBase parent )
		{
			// The parent arrives through Init.
			ProjectUserSettingHistories projectUserSettingHistories = _factoryProject.CreateProjectUserSettingHistories( );
			if ( projectUserSettingHistories != null )
			{
				projectUserSettingHistories.Init( repository, parent );
				_factoryInUseProject = true;
			}
			return projectUserSettingHistories;
		}

		/// <summary>
		/// Creates the project variable.
		/// </summary>
		/// <returns></returns>
		internal ProjectVariable CreateProjectVariable( ObjectId id )
		{
			// Variables come from the variable sub-factory and set _factoryInUseVariable.
			return _repository.Cache.GetOrAddObject( id, () =>
			{
				ProjectVariable projectVariable = _factoryVariable.CreateProjectVariable( );
				if ( projectVariable != null )
				{
					_factoryInUseVariable = true;
					projectVariable.Init( _repository, id);
				}
				return projectVariable;
			}, true );
		}

		/// <summary>
		/// Creates the project variables.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isTemporary">if set to <c>true</c> [b temporary].</param>
		/// <returns></returns>
		internal ProjectVariables CreateProjectVariables( DataObjectBase parent, Boolean isTemporary )
		{
			// Each call creates a new collection.
			ProjectVariables projectVariables = _factoryVariable.CreateProjectVariables( parent );
			if ( projectVariables != null )
			{
				_factoryInUseVariable = true;
				projectVariables.Init( _repository, isTemporary );
			}
			return projectVariables;
		}

		/// <summary>
		/// Creates the project variable history.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		internal ProjectVariableHistory CreateProjectVariableHistory( Repository repository, DataObjectBase parent )
		{
			// Init uses the caller's repository, and the variable factory is marked only after
			// Init succeeds.
			ProjectVariableHistory projectVariableHistory = _factoryVariable.CreateProjectVariableHistory( parent );
			if ( projectVariableHistory != null )
			{
				projectVariableHistory.Init( repository );
				_factoryInUseVariable = true;
			}
			return projectVariableHistory;
		}
	}
}
