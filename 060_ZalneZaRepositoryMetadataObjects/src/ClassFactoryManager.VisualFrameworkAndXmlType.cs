/*
 * Builds repository metadata objects for visual framework elements and XML types by asking one of
 * two factories for an instance and then initializing it. Objects looked up by an ObjectId go
 * through the repository cache's GetOrAddObject, with construction placed in a delegate;
 * collections, histories and history lists are built fresh on every call. Role settings, user
 * permissions, user settings and XML types come from _factoryProject, while status bar, subsystem,
 * toolbar and tree node types come from _factoryVisualFramework. Whenever a factory returns a
 * non-null object, the matching in-use flag is set to true; a null result skips Init and the flag
 * and is returned unchanged.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed partial class ClassFactoryManager
	{
		/// <summary>
		/// Returns the role setting for id through the repository cache. The object is built inside
		/// the delegate, so whether a given call reaches the factory is decided by GetOrAddObject.
		/// The trailing true argument is passed the same way by every cached creator in this file,
		/// and its meaning is defined by the cache.
		/// </summary>
		internal VisualFrameworkRoleSetting CreateVisualFrameworkRoleSetting(ObjectId id)
		{
			return _repository.Cache.GetOrAddObject<VisualFrameworkRoleSetting>(id, delegate
			{
				// The factory takes no arguments for cached objects, so the new instance has no
				// identity until Init binds it to the repository and id below.
				VisualFrameworkRoleSetting visualFrameworkRoleSetting = _factoryProject.CreateVisualFrameworkRoleSetting();
				// A null from the factory skips both the flag and Init, and that null is what the
				// delegate hands back to the cache.
				if (visualFrameworkRoleSetting != null)
				{
					// The flag is set before Init, so if Init throws, the project factory is still
					// marked as in use. No code in this file ever sets it back to false.
					_factoryInUseProject = true;
					// Uses the manager's own _repository field, unlike the history creators, which
					// initialize with a repository passed in by the caller.
					visualFrameworkRoleSetting.Init(_repository, id);
				}

				return visualFrameworkRoleSetting;
			}, true);
		}

		/// <summary>
		/// Collections bypass the cache: each call asks the factory for a new instance bound to
		/// parent. isTemporary is not examined here and is only forwarded to Init.
		/// </summary>
		internal VisualFrameworkRoleSettings CreateVisualFrameworkRoleSettings(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory rather than to Init, so it is the factory that ties
			// the collection to its owner.
			VisualFrameworkRoleSettings visualFrameworkRoleSettings = _factoryProject.CreateVisualFrameworkRoleSettings(parent);
			if (visualFrameworkRoleSettings != null)
			{
				_factoryInUseProject = true;
				// Init gets _repository and isTemporary; the parent has already been supplied at
				// construction.
				visualFrameworkRoleSettings.Init(_repository, isTemporary);
			}

			return visualFrameworkRoleSettings;
		}

		/// <summary>
		/// History creators take the repository as a parameter and initialize with it instead of
		/// _repository. The parent goes to the factory, and Init receives only the repository.
		/// </summary>
		internal VisualFrameworkRoleSettingHistory CreateVisualFrameworkRoleSettingHistory(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkRoleSettingHistory visualFrameworkRoleSettingHistory = _factoryProject.CreateVisualFrameworkRoleSettingHistory(parent);
			if (visualFrameworkRoleSettingHistory != null)
			{
				visualFrameworkRoleSettingHistory.Init(repository);
				// Here the flag is set after Init, the reverse of the cached and collection
				// creators, so an exception from Init leaves the flag at its previous value.
				_factoryInUseProject = true;
			}

			return visualFrameworkRoleSettingHistory;
		}

		/// <summary>
		/// Unlike a single history, the history list is built with no factory arguments, and both
		/// the repository and the parent are attached through Init.
		/// </summary>
		internal VisualFrameworkRoleSettingHistories CreateVisualFrameworkRoleSettingHistories(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkRoleSettingHistories visualFrameworkRoleSettingHistories = _factoryProject.CreateVisualFrameworkRoleSettingHistories();
			if (visualFrameworkRoleSettingHistories != null)
			{
				// Parent reaches the list only here, so a list coming from the factory has no
				// owner until this call finishes.
				visualFrameworkRoleSettingHistories.Init(repository, parent);
				_factoryInUseProject = true;
			}

			return visualFrameworkRoleSettingHistories;
		}

		/// <summary>
		/// Same cached pattern as the role setting, but status bar items come from
		/// _factoryVisualFramework, so success marks _factoryInUseVisualFramework instead of the
		/// project flag.
		/// </summary>
		internal VisualFrameworkStatusBarItem CreateVisualFrameworkStatusBarItem(ObjectId id)
		{
			return _repository.Cache.GetOrAddObject<VisualFrameworkStatusBarItem>(id, delegate
			{
				// If _factoryVisualFramework returns null for every request,
				// _factoryInUseVisualFramework keeps whatever value it had before, because only a
				// non-null result sets it.
				VisualFrameworkStatusBarItem visualFrameworkStatusBarItem = _factoryVisualFramework.CreateVisualFrameworkStatusBarItem();
				if (visualFrameworkStatusBarItem != null)
				{
					_factoryInUseVisualFramework = true;
					visualFrameworkStatusBarItem.Init(_repository, id);
				}

				return visualFrameworkStatusBarItem;
			}, true);
		}

		/// <summary>
		/// New status bar item collection for parent on every call; isTemporary is only passed on
		/// to Init.
		/// </summary>
		internal VisualFrameworkStatusBarItems CreateVisualFrameworkStatusBarItems(DataObjectBase parent, bool isTemporary)
		{
			VisualFrameworkStatusBarItems visualFrameworkStatusBarItems = _factoryVisualFramework.CreateVisualFrameworkStatusBarItems(parent);
			if (visualFrameworkStatusBarItems != null)
			{
				_factoryInUseVisualFramework = true;
				visualFrameworkStatusBarItems.Init(_repository, isTemporary);
			}

			return visualFrameworkStatusBarItems;
		}

		/// <summary>
		/// History of a status bar item, initialized with the caller's repository; the flag is set
		/// only after Init returns.
		/// </summary>
		internal VisualFrameworkStatusBarItemHistory CreateVisualFrameworkStatusBarItemHistory(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkStatusBarItemHistory visualFrameworkStatusBarItemHistory = _factoryVisualFramework.CreateVisualFrameworkStatusBarItemHistory(parent);
			if (visualFrameworkStatusBarItemHistory != null)
			{
				visualFrameworkStatusBarItemHistory.Init(repository);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkStatusBarItemHistory;
		}

		/// <summary>
		/// List of status bar item histories; the factory call takes no arguments and parent is
		/// supplied through Init.
		/// </summary>
		internal VisualFrameworkStatusBarItemHistories CreateVisualFrameworkStatusBarItemHistories(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkStatusBarItemHistories visualFrameworkStatusBarItemHistories = _factoryVisualFramework.CreateVisualFrameworkStatusBarItemHistories();
			if (visualFrameworkStatusBarItemHistories != null)
			{
				visualFrameworkStatusBarItemHistories.Init(repository, parent);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkStatusBarItemHistories;
		}

		/// <summary>
		/// Cached status bar item action for id. Calling this twice with the same id passes the
		/// same key to the cache both times, and GetOrAddObject decides whether the second call
		/// returns the first instance.
		/// </summary>
		internal VisualFrameworkStatusBarItemAction CreateVisualFrameworkStatusBarItemAction(ObjectId id)
		{
			return _repository.Cache.GetOrAddObject<VisualFrameworkStatusBarItemAction>(id, delegate
			{
				VisualFrameworkStatusBarItemAction visualFrameworkStatusBarItemAction = _factoryVisualFramework.CreateVisualFrameworkStatusBarItemAction();
				if (visualFrameworkStatusBarItemAction != null)
				{
					_factoryInUseVisualFramework = true;
					visualFrameworkStatusBarItemAction.Init(_repository, id);
				}

				return visualFrameworkStatusBarItemAction;
			}, true);
		}

		/// <summary>
		/// Action collections follow the collection pattern: the parent is given to the factory and
		/// isTemporary is given to Init.
		/// </summary>
		internal VisualFrameworkStatusBarItemActions CreateVisualFrameworkStatusBarItemActions(DataObjectBase parent, bool isTemporary)
		{
			VisualFrameworkStatusBarItemActions visualFrameworkStatusBarItemActions = _factoryVisualFramework.CreateVisualFrameworkStatusBarItemActions(parent);
			if (visualFrameworkStatusBarItemActions != null)
			{
				_factoryInUseVisualFramework = true;
				visualFrameworkStatusBarItemActions.Init(_repository, isTemporary);
			}

			return visualFrameworkStatusBarItemActions;
		}

		/// <summary>
		/// Action history built from the visual framework factory; unlike the cached creators, it
		/// uses the repository parameter rather than _repository.
		/// </summary>
		internal VisualFrameworkStatusBarItemActionHistory CreateVisualFrameworkStatusBarItemActionHistory(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkStatusBarItemActionHistory visualFrameworkStatusBarItemActionHistory = _factoryVisualFramework.CreateVisualFrameworkStatusBarItemActionHistory(parent);
			if (visualFrameworkStatusBarItemActionHistory != null)
			{
				visualFrameworkStatusBarItemActionHistory.Init(repository);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkStatusBarItemActionHistory;
		}

		/// <summary>
		/// Action history list; Init receives both the repository and the parent because the
		/// factory call takes neither.
		/// </summary>
		internal VisualFrameworkStatusBarItemActionHistories CreateVisualFrameworkStatusBarItemActionHistories(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkStatusBarItemActionHistories visualFrameworkStatusBarItemActionHistories = _factoryVisualFramework.CreateVisualFrameworkStatusBarItemActionHistories();
			if (visualFrameworkStatusBarItemActionHistories != null)
			{
				visualFrameworkStatusBarItemActionHistories.Init(repository, parent);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkStatusBarItemActionHistories;
		}

		/// <summary>
		/// Cached status bar item type. This file defines only the single-object and collection
		/// creators for item types, with no history creators.
		/// </summary>
		internal VisualFrameworkStatusBarItemType CreateVisualFrameworkStatusBarItemType(ObjectId id)
		{
			return _repository.Cache.GetOrAddObject<VisualFrameworkStatusBarItemType>(id, delegate
			{
				VisualFrameworkStatusBarItemType visualFrameworkStatusBarItemType = _factoryVisualFramework.CreateVisualFrameworkStatusBarItemType();
				if (visualFrameworkStatusBarItemType != null)
				{
					_factoryInUseVisualFramework = true;
					visualFrameworkStatusBarItemType.Init(_repository, id);
				}

				return visualFrameworkStatusBarItemType;
			}, true);
		}

		/// <summary>
		/// Collection of status bar item types for parent, created anew on each call with no cache
		/// lookup.
		/// </summary>
		internal VisualFrameworkStatusBarItemTypes CreateVisualFrameworkStatusBarItemTypes(DataObjectBase parent, bool isTemporary)
		{
			VisualFrameworkStatusBarItemTypes visualFrameworkStatusBarItemTypes = _factoryVisualFramework.CreateVisualFrameworkStatusBarItemTypes(parent);
			if (visualFrameworkStatusBarItemTypes != null)
			{
				_factoryInUseVisualFramework = true;
				visualFrameworkStatusBarItemTypes.Init(_repository, isTemporary);
			}

			return visualFrameworkStatusBarItemTypes;
		}

		/// <summary>
		/// Cached subsystem for id, produced by the visual framework factory and bound to
		/// _repository and id only when non-null.
		/// </summary>
		internal VisualFrameworkSubSystem CreateVisualFrameworkSubSystem(ObjectId id)
		{
			return _repository.Cache.GetOrAddObject<VisualFrameworkSubSystem>(id, delegate
			{
				VisualFrameworkSubSystem visualFrameworkSubSystem = _factoryVisualFramework.CreateVisualFrameworkSubSystem();
				if (visualFrameworkSubSystem != null)
				{
					_factoryInUseVisualFramework = true;
					visualFrameworkSubSystem.Init(_repository, id);
				}

				return visualFrameworkSubSystem;
			}, true);
		}

		/// <summary>
		/// Subsystem collection; a null from the factory is returned without Init and without
		/// touching the visual framework flag.
		/// </summary>
		internal VisualFrameworkSubSystems CreateVisualFrameworkSubSystems(DataObjectBase parent, bool isTemporary)
		{
			VisualFrameworkSubSystems visualFrameworkSubSystems = _factoryVisualFramework.CreateVisualFrameworkSubSystems(parent);
			if (visualFrameworkSubSystems != null)
			{
				_factoryInUseVisualFramework = true;
				visualFrameworkSubSystems.Init(_repository, isTemporary);
			}

			return visualFrameworkSubSystems;
		}

		/// <summary>
		/// Subsystem history: the parent goes to the factory, the repository goes to Init, and the
		/// flag follows Init.
		/// </summary>
		internal VisualFrameworkSubSystemHistory CreateVisualFrameworkSubSystemHistory(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkSubSystemHistory visualFrameworkSubSystemHistory = _factoryVisualFramework.CreateVisualFrameworkSubSystemHistory(parent);
			if (visualFrameworkSubSystemHistory != null)
			{
				visualFrameworkSubSystemHistory.Init(repository);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkSubSystemHistory;
		}

		/// <summary>
		/// Subsystem history list; the parent is attached through Init because the factory gets no
		/// arguments.
		/// </summary>
		internal VisualFrameworkSubSystemHistories CreateVisualFrameworkSubSystemHistories(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkSubSystemHistories visualFrameworkSubSystemHistories = _factoryVisualFramework.CreateVisualFrameworkSubSystemHistories();
			if (visualFrameworkSubSystemHistories != null)
			{
				visualFrameworkSubSystemHistories.Init(repository, parent);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkSubSystemHistories;
		}

		/// <summary>
		/// Cached toolbar for id; the delegate runs the factory, sets the visual framework flag and
		/// calls Init in that order.
		/// </summary>
		internal VisualFrameworkToolBar CreateVisualFrameworkToolBar(ObjectId id)
		{
			return _repository.Cache.GetOrAddObject<VisualFrameworkToolBar>(id, delegate
			{
				VisualFrameworkToolBar visualFrameworkToolBar = _factoryVisualFramework.CreateVisualFrameworkToolBar();
				if (visualFrameworkToolBar != null)
				{
					_factoryInUseVisualFramework = true;
					visualFrameworkToolBar.Init(_repository, id);
				}

				return visualFrameworkToolBar;
			}, true);
		}

		/// <summary>
		/// Toolbar collection for parent; isTemporary is forwarded untouched to Init.
		/// </summary>
		internal VisualFrameworkToolBars CreateVisualFrameworkToolBars(DataObjectBase parent, bool isTemporary)
		{
			VisualFrameworkToolBars visualFrameworkToolBars = _factoryVisualFramework.CreateVisualFrameworkToolBars(parent);
			if (visualFrameworkToolBars != null)
			{
				_factoryInUseVisualFramework = true;
				visualFrameworkToolBars.Init(_repository, isTemporary);
			}

			return visualFrameworkToolBars;
		}

		/// <summary>
		/// Toolbar history initialized with the caller's repository rather than the manager's
		/// _repository field.
		/// </summary>
		internal VisualFrameworkToolBarHistory CreateVisualFrameworkToolBarHistory(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkToolBarHistory visualFrameworkToolBarHistory = _factoryVisualFramework.CreateVisualFrameworkToolBarHistory(parent);
			if (visualFrameworkToolBarHistory != null)
			{
				visualFrameworkToolBarHistory.Init(repository);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkToolBarHistory;
		}

		/// <summary>
		/// Toolbar history list; a null list is returned as-is and leaves
		/// _factoryInUseVisualFramework unchanged.
		/// </summary>
		internal VisualFrameworkToolBarHistories CreateVisualFrameworkToolBarHistories(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkToolBarHistories visualFrameworkToolBarHistories = _factoryVisualFramework.CreateVisualFrameworkToolBarHistories();
			if (visualFrameworkToolBarHistories != null)
			{
				visualFrameworkToolBarHistories.Init(repository, parent);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkToolBarHistories;
		}

		/// <summary>
		/// Cached toolbar item for id, following the same create, flag and Init order as the other
		/// cached creators.
		/// </summary>
		internal VisualFrameworkToolBarItem CreateVisualFrameworkToolBarItem(ObjectId id)
		{
			return _repository.Cache.GetOrAddObject<VisualFrameworkToolBarItem>(id, delegate
			{
				VisualFrameworkToolBarItem visualFrameworkToolBarItem = _factoryVisualFramework.CreateVisualFrameworkToolBarItem();
				if (visualFrameworkToolBarItem != null)
				{
					_factoryInUseVisualFramework = true;
					visualFrameworkToolBarItem.Init(_repository, id);
				}

				return visualFrameworkToolBarItem;
			}, true);
		}

		/// <summary>
		/// New toolbar item collection on each call, bound to parent by the factory.
		/// </summary>
		internal VisualFrameworkToolBarItems CreateVisualFrameworkToolBarItems(DataObjectBase parent, bool isTemporary)
		{
			VisualFrameworkToolBarItems visualFrameworkToolBarItems = _factoryVisualFramework.CreateVisualFrameworkToolBarItems(parent);
			if (visualFrameworkToolBarItems != null)
			{
				_factoryInUseVisualFramework = true;
				visualFrameworkToolBarItems.Init(_repository, isTemporary);
			}

			return visualFrameworkToolBarItems;
		}

		/// <summary>
		/// Toolbar item history; since the flag is set after Init, an exception from Init leaves it
		/// unset for this call.
		/// </summary>
		internal VisualFrameworkToolBarItemHistory CreateVisualFrameworkToolBarItemHistory(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkToolBarItemHistory visualFrameworkToolBarItemHistory = _factoryVisualFramework.CreateVisualFrameworkToolBarItemHistory(parent);
			if (visualFrameworkToolBarItemHistory != null)
			{
				visualFrameworkToolBarItemHistory.Init(repository);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkToolBarItemHistory;
		}

		/// <summary>
		/// Toolbar item history list, owned through Init(repository, parent) rather than through
		/// the factory.
		/// </summary>
		internal VisualFrameworkToolBarItemHistories CreateVisualFrameworkToolBarItemHistories(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkToolBarItemHistories visualFrameworkToolBarItemHistories = _factoryVisualFramework.CreateVisualFrameworkToolBarItemHistories();
			if (visualFrameworkToolBarItemHistories != null)
			{
				visualFrameworkToolBarItemHistories.Init(repository, parent);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkToolBarItemHistories;
		}

		/// <summary>
		/// Cached toolbar item type; like the status bar item type, it has no history creators in
		/// this file.
		/// </summary>
		internal VisualFrameworkToolBarItemType CreateVisualFrameworkToolBarItemType(ObjectId id)
		{
			return _repository.Cache.GetOrAddObject<VisualFrameworkToolBarItemType>(id, delegate
			{
				VisualFrameworkToolBarItemType visualFrameworkToolBarItemType = _factoryVisualFramework.CreateVisualFrameworkToolBarItemType();
				if (visualFrameworkToolBarItemType != null)
				{
					_factoryInUseVisualFramework = true;
					visualFrameworkToolBarItemType.Init(_repository, id);
				}

				return visualFrameworkToolBarItemType;
			}, true);
		}

		/// <summary>
		/// Toolbar item type collection, created per call and initialized with _repository and
		/// isTemporary.
		/// </summary>
		internal VisualFrameworkToolBarItemTypes CreateVisualFrameworkToolBarItemTypes(DataObjectBase parent, bool isTemporary)
		{
			VisualFrameworkToolBarItemTypes visualFrameworkToolBarItemTypes = _factoryVisualFramework.CreateVisualFrameworkToolBarItemTypes(parent);
			if (visualFrameworkToolBarItemTypes != null)
			{
				_factoryInUseVisualFramework = true;
				visualFrameworkToolBarItemTypes.Init(_repository, isTemporary);
			}

			return visualFrameworkToolBarItemTypes;
		}

		/// <summary>
		/// Cached tree node for id, created by the visual framework factory inside the cache
		/// delegate.
		/// </summary>
		internal VisualFrameworkTreeNode CreateVisualFrameworkTreeNode(ObjectId id)
		{
			return _repository.Cache.GetOrAddObject<VisualFrameworkTreeNode>(id, delegate
			{
				VisualFrameworkTreeNode visualFrameworkTreeNode = _factoryVisualFramework.CreateVisualFrameworkTreeNode();
				if (visualFrameworkTreeNode != null)
				{
					_factoryInUseVisualFramework = true;
					visualFrameworkTreeNode.Init(_repository, id);
				}

				return visualFrameworkTreeNode;
			}, true);
		}

		/// <summary>
		/// Tree node collection for parent; the collection is never cached, so two calls yield two
		/// separate factory results.
		/// </summary>
		internal VisualFrameworkTreeNodes CreateVisualFrameworkTreeNodes(DataObjectBase parent, bool isTemporary)
		{
			VisualFrameworkTreeNodes visualFrameworkTreeNodes = _factoryVisualFramework.CreateVisualFrameworkTreeNodes(parent);
			if (visualFrameworkTreeNodes != null)
			{
				_factoryInUseVisualFramework = true;
				visualFrameworkTreeNodes.Init(_repository, isTemporary);
			}

			return visualFrameworkTreeNodes;
		}

		/// <summary>
		/// Tree node history built with the parent at construction and the caller's repository at
		/// Init.
		/// </summary>
		internal VisualFrameworkTreeNodeHistory CreateVisualFrameworkTreeNodeHistory(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkTreeNodeHistory visualFrameworkTreeNodeHistory = _factoryVisualFramework.CreateVisualFrameworkTreeNodeHistory(parent);
			if (visualFrameworkTreeNodeHistory != null)
			{
				visualFrameworkTreeNodeHistory.Init(repository);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkTreeNodeHistory;
		}

		/// <summary>
		/// Tree node history list; both the repository and the parent are supplied through Init.
		/// </summary>
		internal VisualFrameworkTreeNodeHistories CreateVisualFrameworkTreeNodeHistories(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkTreeNodeHistories visualFrameworkTreeNodeHistories = _factoryVisualFramework.CreateVisualFrameworkTreeNodeHistories();
			if (visualFrameworkTreeNodeHistories != null)
			{
				visualFrameworkTreeNodeHistories.Init(repository, parent);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkTreeNodeHistories;
		}

		/// <summary>
		/// Cached tree node action for id; a null from the factory is stored or returned by the
		/// cache according to GetOrAddObject.
		/// </summary>
		internal VisualFrameworkTreeNodeAction CreateVisualFrameworkTreeNodeAction(ObjectId id)
		{
			return _repository.Cache.GetOrAddObject<VisualFrameworkTreeNodeAction>(id, delegate
			{
				VisualFrameworkTreeNodeAction visualFrameworkTreeNodeAction = _factoryVisualFramework.CreateVisualFrameworkTreeNodeAction();
				if (visualFrameworkTreeNodeAction != null)
				{
					_factoryInUseVisualFramework = true;
					visualFrameworkTreeNodeAction.Init(_repository, id);
				}

				return visualFrameworkTreeNodeAction;
			}, true);
		}

		/// <summary>
		/// Tree node action collection for parent; isTemporary only travels on to Init.
		/// </summary>
		internal VisualFrameworkTreeNodeActions CreateVisualFrameworkTreeNodeActions(DataObjectBase parent, bool isTemporary)
		{
			VisualFrameworkTreeNodeActions visualFrameworkTreeNodeActions = _factoryVisualFramework.CreateVisualFrameworkTreeNodeActions(parent);
			if (visualFrameworkTreeNodeActions != null)
			{
				_factoryInUseVisualFramework = true;
				visualFrameworkTreeNodeActions.Init(_repository, isTemporary);
			}

			return visualFrameworkTreeNodeActions;
		}

		/// <summary>
		/// Tree node action history, initialized with the repository parameter before the flag is
		/// set.
		/// </summary>
		internal VisualFrameworkTreeNodeActionHistory CreateVisualFrameworkTreeNodeActionHistory(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkTreeNodeActionHistory visualFrameworkTreeNodeActionHistory = _factoryVisualFramework.CreateVisualFrameworkTreeNodeActionHistory(parent);
			if (visualFrameworkTreeNodeActionHistory != null)
			{
				visualFrameworkTreeNodeActionHistory.Init(repository);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkTreeNodeActionHistory;
		}

		/// <summary>
		/// Tree node action history list, with the last visual framework flag assignment in this
		/// file.
		/// </summary>
		internal VisualFrameworkTreeNodeActionHistories CreateVisualFrameworkTreeNodeActionHistories(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkTreeNodeActionHistories visualFrameworkTreeNodeActionHistories = _factoryVisualFramework.CreateVisualFrameworkTreeNodeActionHistories();
			if (visualFrameworkTreeNodeActionHistories != null)
			{
				visualFrameworkTreeNodeActionHistories.Init(repository, parent);
				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkTreeNodeActionHistories;
		}

		/// <summary>
		/// User permissions return to _factoryProject, so success marks _factoryInUseProject;
		/// otherwise it is the same cached pattern keyed by id.
		/// </summary>
		internal VisualFrameworkUserPermission CreateVisualFrameworkUserPermission(ObjectId id)
		{
			return _repository.Cache.GetOrAddObject<VisualFrameworkUserPermission>(id, delegate
			{
				VisualFrameworkUserPermission visualFrameworkUserPermission = _factoryProject.CreateVisualFrameworkUserPermission();
				if (visualFrameworkUserPermission != null)
				{
					_factoryInUseProject = true;
					visualFrameworkUserPermission.Init(_repository, id);
				}

				return visualFrameworkUserPermission;
			}, true);
		}

		/// <summary>
		/// User permission collection built by the project factory for parent, then initialized
		/// with _repository and isTemporary.
		/// </summary>
		internal VisualFrameworkUserPermissions CreateVisualFrameworkUserPermissions(DataObjectBase parent, bool isTemporary)
		{
			VisualFrameworkUserPermissions visualFrameworkUserPermissions = _factoryProject.CreateVisualFrameworkUserPermissions(parent);
			if (visualFrameworkUserPermissions != null)
			{
				_factoryInUseProject = true;
				visualFrameworkUserPermissions.Init(_repository, isTemporary);
			}

			return visualFrameworkUserPermissions;
		}

		/// <summary>
		/// User permission history; the project flag is set only after Init succeeds.
		/// </summary>
		internal VisualFrameworkUserPermissionHistory CreateVisualFrameworkUserPermissionHistory(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkUserPermissionHistory visualFrameworkUserPermissionHistory = _factoryProject.CreateVisualFrameworkUserPermissionHistory(parent);
			if (visualFrameworkUserPermissionHistory != null)
			{
				visualFrameworkUserPermissionHistory.Init(repository);
				_factoryInUseProject = true;
			}

			return visualFrameworkUserPermissionHistory;
		}

		/// <summary>
		/// User permission history list; the factory receives no parent, which is attached through
		/// Init.
		/// </summary>
		internal VisualFrameworkUserPermissionHistories CreateVisualFrameworkUserPermissionHistories(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkUserPermissionHistories visualFrameworkUserPermissionHistories = _factoryProject.CreateVisualFrameworkUserPermissionHistories();
			if (visualFrameworkUserPermissionHistories != null)
			{
				visualFrameworkUserPermissionHistories.Init(repository, parent);
				_factoryInUseProject = true;
			}

			return visualFrameworkUserPermissionHistories;
		}

		/// <summary>
		/// Cached user setting for id, created by the project factory inside the cache delegate.
		/// </summary>
		internal VisualFrameworkUserSetting CreateVisualFrameworkUserSetting(ObjectId id)
		{
			return _repository.Cache.GetOrAddObject<VisualFrameworkUserSetting>(id, delegate
			{
				VisualFrameworkUserSetting visualFrameworkUserSetting = _factoryProject.CreateVisualFrameworkUserSetting();
				if (visualFrameworkUserSetting != null)
				{
					_factoryInUseProject = true;
					visualFrameworkUserSetting.Init(_repository, id);
				}

				return visualFrameworkUserSetting;
			}, true);
		}

		/// <summary>
		/// User setting collection, created per call with no cache lookup.
		/// </summary>
		internal VisualFrameworkUserSettings CreateVisualFrameworkUserSettings(DataObjectBase parent, bool isTemporary)
		{
			VisualFrameworkUserSettings visualFrameworkUserSettings = _factoryProject.CreateVisualFrameworkUserSettings(parent);
			if (visualFrameworkUserSettings != null)
			{
				_factoryInUseProject = true;
				visualFrameworkUserSettings.Init(_repository, isTemporary);
			}

			return visualFrameworkUserSettings;
		}

		/// <summary>
		/// User setting history, initialized with the caller's repository rather than _repository.
		/// </summary>
		internal VisualFrameworkUserSettingHistory CreateVisualFrameworkUserSettingHistory(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkUserSettingHistory visualFrameworkUserSettingHistory = _factoryProject.CreateVisualFrameworkUserSettingHistory(parent);
			if (visualFrameworkUserSettingHistory != null)
			{
				visualFrameworkUserSettingHistory.Init(repository);
				_factoryInUseProject = true;
			}

			return visualFrameworkUserSettingHistory;
		}

		/// <summary>
		/// User setting history list; a null result skips Init and leaves the project flag as it
		/// was.
		/// </summary>
		internal VisualFrameworkUserSettingHistories CreateVisualFrameworkUserSettingHistories(Repository repository, DataObjectBase parent)
		{
			VisualFrameworkUserSettingHistories visualFrameworkUserSettingHistories = _factoryProject.CreateVisualFrameworkUserSettingHistories();
			if (visualFrameworkUserSettingHistories != null)
			{
				visualFrameworkUserSettingHistories.Init(repository, parent);
				_factoryInUseProject = true;
			}

			return visualFrameworkUserSettingHistories;
		}

		/// <summary>
		/// Cached XML type for id, also taken from the project factory rather than the visual
		/// framework factory.
		/// </summary>
		internal XMLType CreateXMLType(ObjectId id)
		{
			return _repository.Cache.GetOrAddObject<XMLType>(id, delegate
			{
				XMLType xMLType = _factoryProject.CreateXMLType();
				if (xMLType != null)
				{
					_factoryInUseProject = true;
					xMLType.Init(_repository, id);
				}

				return xMLType;
			}, true);
		}

		/// <summary>
		/// XML type collection for parent; the project flag is set before Init, as in the other
		/// collection creators.
		/// </summary>
		internal XMLTypes CreateXMLTypes(DataObjectBase parent, bool isTemporary)
		{
			XMLTypes xMLTypes = _factoryProject.CreateXMLTypes(parent);
			if (xMLTypes != null)
			{
				_factoryInUseProject = true;
				xMLTypes.Init(_repository, isTemporary);
			}

			return xMLTypes;
		}

		/// <summary>
		/// XML type history: the parent goes to the factory, the repository goes to Init, and the
		/// flag is set afterwards.
		/// </summary>
		internal XMLTypeHistory CreateXMLTypeHistory(Repository repository, DataObjectBase parent)
		{
			XMLTypeHistory xMLTypeHistory = _factoryProject.CreateXMLTypeHistory(parent);
			if (xMLTypeHistory != null)
			{
				xMLTypeHistory.Init(repository);
				_factoryInUseProject = true;
			}

			return xMLTypeHistory;
		}

		/// <summary>
		/// XML type history list, the last creator here; like every history list, it gets its
		/// parent through Init rather than from the factory.
		/// </summary>
		internal XMLTypeHistories CreateXMLTypeHistories(Repository repository, DataObjectBase parent)
		{
			XMLTypeHistories xMLTypeHistories = _factoryProject.CreateXMLTypeHistories();
			if (xMLTypeHistories != null)
			{
				xMLTypeHistories.Init(repository, parent);
				_factoryInUseProject = true;
			}

			return xMLTypeHistories;
		}
	}
}
