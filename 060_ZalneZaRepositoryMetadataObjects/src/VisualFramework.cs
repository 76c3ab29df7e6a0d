using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Cache;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.Initializer;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// The object definition of the "Visual Framework" object.
	/// </summary>
	public class VisualFramework :
		DataObjectPermissionsBase
	{
		#region Private Fields

		private VisualFrameworkSubSystems _collVisualFrameworkSubSystems;
		private VisualFrameworkMenus _collVisualFrameworkMenus;
		private VisualFrameworkTreeNodes _collVisualFrameworkTreeNodes;
		private VisualFrameworkMainMenus _collVisualFrameworkMainMenus;
		private VisualFrameworkStatusBarItems _collVisualFrameworkStatusBarItems;
		private VisualFrameworkToolBars _collVisualFrameworkToolBars;
		private VisualFrameworkRoles _collVisualFrameworkRoles;
		private VisualFrameworkUserSettings _collVisualFrameworkUserSettings;
		private VisualFrameworkUserPermissions _collVisualFrameworkUserPermissions;
		private VisualFrameworkPreferredRoles _collVisualFrameworkPreferredRoles;

		#endregion

		/// <summary>
		/// The Descriptor of the "VisualFramework" object definition.
		/// </summary>
		public static readonly ObjectDescriptorClasses.VisualFramework ObjectType = ObjectDescriptors.VisualFramework;

		#region Implementation-Dependant

		/// <summary>
		/// Creates or updates (upsertion) the value of a user setting.
		/// </summary>
		/// <param name="setting">The setting to create a user value for.</param>
		/// <param name="value">The value to set.</param>
		/// <param name="checkin">Indicates if the setting value should be checked in after the update.</param>
		/// <returns>The previously existing, or newly created, user setting instance.</returns>
		public VisualFrameworkUserSetting CreateUserSettingValue(Setting setting, string value, bool checkin = false)
		{
			// Create the initialization userSetting
			// LazyInit is set to true because we first need to check if the userSetting 
			// already have been retrieved from the (deferred) collection.
			VisualFrameworkUserSettings userSettingsCollection = Repository.Factory.CreateVisualFrameworkUserSettings(this, true);
			// The factory may return no collection. The caller then gets null and nothing is
			// written.
			if (userSettingsCollection == null)
				return null;
			// The new instance is created in memory and stays new until UpdateUserSettingValue
			// writes it. Add adds it to the lazily initialised collection without loading existing
			// rows first.
			var userSetting = userSettingsCollection.Add();
			userSetting.AuthorizationObject = Metadata.User;
			userSetting.Setting = setting;
			// The row is keyed by framework, setting and the current Metadata.User.
			// SelectUserSetting uses the same three values to find the competing row after a
			// conflict.
			userSetting.IDProjectOrModel = Id;
			// The upsert below runs inside a single transaction. The first write and the retry
			// after a conflict are then committed together, and any exception other than
			// MemberAlreadyExistsException leaves the transaction uncommitted.
			using (var transaction = Metadata.BeginTransaction())
			{
				try
				{
					// Making these two calls is important for handling the case when 2 users
					// Save the same user setting at the same time
					UpdateUserSettingValue(setting, userSetting, value, checkin);
				}
				catch (MemberAlreadyExistsException)
				{
					// Another user just created this UserSetting. We'll have to update that
					// one instead
					userSetting = SelectUserSetting(setting);
					// The conflicting row can be missing again by the time it is selected, for
					// example if it was deleted in between. Then nothing is updated, and the
					// unsaved new instance from Add is replaced by null as the return value.
					if (userSetting != null)
						UpdateUserSettingValue(setting, userSetting, value, checkin);
				}
				// The commit is reached on both the normal path and the conflict path. If the
				// retry also fails, its exception propagates and this line is skipped.
				transaction.Commit();
			}
			return userSetting;
		}

		/// <summary>
		/// Applies the current <see cref="AuthorizationObject"/> for each <see cref="Setting"/>, so that
		/// <see cref="GetEffectiveSetting"/> and <see cref="GetEffectiveSettingValue"/> becomes possible to use honoring the
		/// current <see cref="AuthorizationObject"/>.
		/// <para>Always call this method after you have finsished setting <see cref="ObjectMetadataContainer.User"/>, but before you use 
		/// <see cref="GetEffectiveSetting"/> and <see cref="GetEffectiveSettingValue"/>, when the
		/// UserObject has been set to a different value. This is a preload method; values are pulled
		/// automatically the first time you use <see cref="GetEffectiveSetting"/> and <see cref="GetEffectiveSettingValue"/>
		/// so calling this method is not necessary but may improve overall performance. After extensive
		/// updates of the setting hierarchy in a <see cref="Repository"/> (changing of role and user
		/// configuration for instance) you should also re-call this method when you start using 
		/// <see cref="GetEffectiveSetting"/> and <see cref="GetEffectiveSettingValue"/> again, as the cache will not
		/// refresh automatically.</para>
		/// </summary>
		/// <returns>
		/// Doesn't return anything.
		/// </returns>
		public void CalculateEffectiveSettingsValues()
		{
			// Filling the cache has no other effect. The singleton holds it per SessionData and
			// framework, so a later GetEffectiveSetting call in the same session reads the
			// preloaded entries.
			VisualFrameworkSettingFactory factory = VisualFrameworkSettingFactory.Instance;
			factory.GetCache(SessionData, this);
		}

		/// <summary>
		/// Returns the value for this <paramref name="setting"/> for the <see cref="ObjectMetadataContainer.User"/> linked
		/// to this <see cref="Repository"/>. The value returned is either the value of the personalized user setting,
		/// or if it's not found, the value of the first personalized value found in all assigned roles, or if it's still not found,
		/// the value of the default setting.
		/// <para>Returns <c>null</c> if no setting is found or if the value for the effective setting is empty.</para>
		/// </summary>
		/// <param name="setting">A <see cref="Setting"/> object.</param>
		/// <returns>
		/// The value for a setting, honoring that the current <see cref="ObjectMetadataContainer.User"/> may be either an
		/// end user or an AD group.
		/// </returns>
		public string GetEffectiveSettingValue(Setting setting)
		{
			// A null setting is rejected here, before the dereference of setting.DefaultValue
			// below.
			ArgumentValidator.IsNotNull("setting", setting, null);
			var effectiveSetting = GetEffectiveSetting(setting);
			// When nothing is cached for the setting, the setting's own default is returned.
			// GetEffectiveSetting falls back to the setting itself, so this branch covers a null
			// return from it.
			if (effectiveSetting == null)
				return setting.DefaultValue;
			// The checks run from the most personal level outward: user value, then role value,
			// then the setting's default. The final null is only reached for an effective object
			// of any other type.
			if (effectiveSetting is VisualFrameworkUserSetting)
				return (effectiveSetting as VisualFrameworkUserSetting).Value;
			if (effectiveSetting is VisualFrameworkRoleSetting)
				return (effectiveSetting as VisualFrameworkRoleSetting).Value;
			if (effectiveSetting is Setting)
				return (effectiveSetting as Setting).DefaultValue;
			return null;
		}

		/// <summary>
		/// Returns the effective setting for the <see cref="ObjectMetadataContainer.User"/> linked
		/// to this <see cref="Repository"/>. The value returned is either the value of the personalized user setting,
		/// or if it's not found, the value of the first personalized value found in all assigned roles, or if it's still not found,
		/// the value of the default setting.
		/// <para>Returns <c>null</c> if no setting is found.</para>
		/// </summary>
		/// <param name="setting">A <see cref="Setting"/> object.</param>
		/// <returns>
		/// The effective setting, honoring that the current <see cref="ObjectMetadataContainer.User"/> may be either an
		/// end user or an AD group.
		/// </returns>
		public DataObjectBase GetEffectiveSetting(Setting setting)
		{
			ArgumentValidator.IsNotNull("setting", setting, null);
			// The cache holds either a VisualFrameworkUserSetting, a VisualFrameworkRoleSetting,
			// or a null entry created by CreateNullObject. A null entry means neither the user nor
			// a role overrides the setting, and the setting itself is returned.
			var userobject = VisualFrameworkSettingFactory.Instance.GetCachedUserObject(SessionData, this, setting.Id);
			return userobject ?? setting;
		}

		/// <summary>
		/// Looks up the current user's stored value for one setting in this framework. Used after a
		/// concurrent insert, so the row it finds was written by another session, not by this call.
		/// Ids are compared in upper-case string form, as the navigation queries also do. Returns
		/// null when no row matches.
		/// </summary>
		private VisualFrameworkUserSetting SelectUserSetting(Setting setting)
		{
			SelectionFilter filter = new SelectionFilter(VisualFrameworkUserSetting.ObjectType.Properties.IDProjectOrModel, CompareLogic.Equal, Id.ToString().ToUpper());
			filter.And(VisualFrameworkUserSetting.ObjectType.Properties.IDSetting, CompareLogic.Equal, setting.Id.ToString().ToUpper());
			filter.And(VisualFrameworkUserSetting.ObjectType.Properties.IDAuthorizationObject, CompareLogic.Equal, Metadata.User.Id.ToString().ToUpper());
			VisualFrameworkUserSettings performances = Repository.Factory.CreateVisualFrameworkUserSettings(this, false);
			performances.Init(filter);
			return performances.GetOnlyOne();
		}

		/// <summary>
		/// Writes the value and then replaces this setting's entry in the shared effective-setting
		/// cache with the user setting. Later GetEffectiveSetting calls see the new value without a
		/// reload. The cache is only updated after Checkin or Update returns, so a failed write
		/// leaves the cache as it was.
		/// </summary>
		private void UpdateUserSettingValue(Setting setting, VisualFrameworkUserSetting userSetting, string value, bool checkin)
		{
			// An existing row must be checked out before it can be changed. A new row has nothing
			// to check out and is inserted by Checkin or Update.
			if (!userSetting.IsNew)
				userSetting.Checkout(true);
			userSetting.Value = value;
			// With checkin the change is written and released in one step. Otherwise it is written
			// and stays checked out.
			if (checkin)
			{
				userSetting.Checkin(true);
			}
			else
			{
				userSetting.Update(true);
			}
			VisualFrameworkSettingFactory factory = VisualFrameworkSettingFactory.Instance;
			// The entry now points at the user setting even if a role setting was effective
			// before. The user's own value takes precedence in the effective-setting order
			// described on GetEffectiveSetting.
			factory.Replace(SessionData, this, setting.Id, new VisualFrameworkSetting(setting.Id, userSetting));
		}

		/// <summary>
		/// Retrieves the roles of this visual framework that are effective for a user or group.
		/// </summary>
		/// <param name="userOrGroup">The user instance or group instance to find roles for.</param>
		/// <returns>A read-only collection of the effective roles, or <c>null</c> if no user or group is given.</returns>
		public VisualFrameworkRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
		{
			// With no user or group there is nothing to resolve, and null is returned rather than
			// an empty collection.
			if (userOrGroup == null)
				return null;
			// The collection has no parent and is filled only from the role ids returned by the
			// data layer.
			VisualFrameworkRoles roles = Repository.Factory.CreateVisualFrameworkRoles(null, true);
			if (roles != null)
			{
				List<ObjectId> roleIds = Repository.Data.GetModelRoles(Authentication, Id, userOrGroup.Id);
				// It is marked read-only because it is a computed view and not the framework's own
				// role list. Adding to it must not create roles.
				roles.Init(roleIds);
				roles.IsReadOnly = true;
			}
			return roles;
		}

		#region Inner Classes
		/// <summary>
		/// Cache entry that pairs a setting id with the object whose value applies for the current
		/// user. The object may be null when no override exists.
		/// </summary>
		private class VisualFrameworkSetting
			: IdProvider<DataObjectBase>
		{
			public VisualFrameworkSetting(ObjectId settingId, DataObjectBase dataObject)
				: base(settingId, dataObject) { }
		}

		/// <summary>
		/// Shared singleton that loads and caches the effective user or role setting for each
		/// setting of a framework. The cache is kept per session and framework.
		/// </summary>
		private class VisualFrameworkSettingFactory
			: UserObjectsFactory<VisualFrameworkSetting, DataObjectBase, VisualFramework>
		{
			public static readonly VisualFrameworkSettingFactory Instance = new VisualFrameworkSettingFactory();

			protected override TypedObjectData GetObject(VisualFramework parent, ObjectId objectId)
			{
				return parent.Repository.Data.GetEffectiveModelSetting(parent.Id, objectId);
			}


			protected override List<TypedObjectData> GetObjects(VisualFramework parent)
			{
				return parent.Repository.Data.GetEffectiveModelSettings(parent.Id);
			}

			/// <summary>
			/// Builds a cache entry from a row returned by the effective-settings query. The row
			/// type decides whether it becomes a user setting or a role setting. The cache key is
			/// the IDSetting column of the row, not userObjectId, which is the id of the user or
			/// role setting row itself.
			/// </summary>
			protected override VisualFrameworkSetting CreateObject(VisualFramework parent, ObjectId userObjectId, TypedObjectData data)
			{
				ObjectDescriptor objectType = data.ObjectTypePacket.Unwrap();
				if (objectType == VisualFrameworkUserSetting.ObjectType)
				{
					ObjectId settingId = (ObjectId)data.Data[VisualFrameworkUserSetting.ObjectType.Properties.IDSetting.Index];
					VisualFrameworkUserSetting visualFrameworkUserSetting =
						parent.Repository.Factory.CreateVisualFrameworkUserSetting(userObjectId).TryInitObjectData<VisualFrameworkUserSetting>(data.Data, default(DataLoadingType));
					return new VisualFrameworkSetting(settingId, visualFrameworkUserSetting);
				}
				if (objectType == VisualFrameworkRoleSetting.ObjectType)
				{
					ObjectId settingId = (ObjectId)data.Data[VisualFrameworkRoleSetting.ObjectType.Properties.IDSetting.Index];
					VisualFrameworkRoleSetting visualFrameworkRoleSetting =
						parent.Repository.Factory.CreateVisualFrameworkRoleSetting(userObjectId).TryInitObjectData<VisualFrameworkRoleSetting>(data.Data, default(DataLoadingType));
					return new VisualFrameworkSetting(settingId, visualFrameworkRoleSetting);
				}
				// Any other row type yields no entry.
				return null;
			}

			/// <summary>
			/// Marks a setting as having no override. GetEffectiveSetting then falls back to the
			/// Setting itself.
			/// </summary>
			protected override VisualFrameworkSetting CreateNullObject(VisualFramework parent, ObjectId id)
			{
				return new VisualFrameworkSetting(id, null);
			}

			/// <summary>
			/// Every setting known to the repository is a possible key. This includes settings that
			/// have no user or role value.
			/// </summary>
			protected override IEnumerable<ObjectId> GetAvailableObjects(VisualFramework parent)
			{
				return parent.Repository.Settings.Select(s => s.Id);
			}
		}
		#endregion
		#endregion

		#region Permissions
		/// <summary>
		/// Retrieves an <see cref="AuthorizationObject"/>s effective permissions.
		/// </summary>
		/// <param name="userOrGroup">The user instance or group instance to find permissions for.</param>
		/// <param name="whatIf">Returns the permissions as if they where actually set (the state within the cache).</param>
		/// <returns>A collection of effective permissions.</returns>        
		public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
		{
			return GetUserGroupPermissions(PermissionTypeID.VisualFrameworkPermission, userOrGroup, whatIf);
		}

		/// <summary>
		/// Retrieves a role's effective permissions.
		/// </summary>
		/// <param name="role">The user instance or group instance to find permissions for.</param>
		/// <param name="whatIf">Returns the permissions as if they where actually set (the state within the cache).</param>
		/// <returns>A collection of effective permissions.</returns>        
		public Permissions GetEffectivePermissions(VisualFrameworkRole role, bool whatIf)
		{
			// The predicate lets the base class check that the role belongs to this framework
			// before it reports permissions for the role.
			return GetRolePermissions(PermissionTypeID.VisualFrameworkPermission, role, () => role.VisualFramework.Id == Id, whatIf);
		}


		/// <summary>
		/// Checks if a permission is inherited by this visual framework.
		/// </summary>
		/// <param name="permission">The permission to check.</param>
		/// <returns>True if the permission is inherited, or false if it isn't.</returns>
		public bool GetInheritedPermission(Permission permission)
		{
			if (permission == null)
				return false;
			return GetInheritedPermission(permission.Id);
		}

		/// <summary>
		/// Checks if a permission is inherited by this visual framework - by identifier.
		/// </summary>
		/// <param name="permissionId">The unique identifier of the permission to check.</param>
		/// <returns>True if the permission is inherited, or false if it isn't.</returns>
		public bool GetInheritedPermission(ObjectId permissionId)
		{
			return HasObjectPermission(PermissionTypeID.VisualFrameworkPermission, permissionId);
		}

		/// <summary>
		/// Retrieves all the inherited permissions for the <see cref="VisualFramework"/> (all attributes).
		/// Does not consider set permission on role/user level.
		/// </summary>
		/// <returns>The result of the operation.</returns>
		public override IEnumerable<ObjectId> InheritedPermissions
		{
			get { return GetCurrentPermissions(PermissionTypeID.VisualFrameworkPermission); }
		}

		/// <summary>
		/// Provides a display of effective permissions for a list of users or groups on this visual framework.
		/// </summary>
		/// <param name="authorizationObjects">The list of users and groups the overview should contain.</param>
		/// <returns>The result of the operation.</returns>
		public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
		{
			return GetEffectivePermissionsOverview(authorizationObjects, Name);
		}

		/// <summary>
		/// Provides a display of inherited permissions for a list of users or groups on this visual framework.
		/// </summary>
		/// <param name="authorizationObject">The users or group to retrieve the permission overview for.</param>
		/// <returns>The result of the operation.</returns>
		public List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
		{
			return GetInheritedPermissionsOverview(authorizationObject, Name);
		}

		/// <summary>
		/// Permissions of both the general object type and the visual-framework-specific type apply
		/// to this object.
		/// </summary>
		internal override IEnumerable<ObjectId> GetPermissionTypes()
		{
			return new List<ObjectId>
		{
			PermissionTypeID.ObjectPermission
			, PermissionTypeID.VisualFrameworkPermission
		};
		}
		#endregion

		/// <summary>
		/// The initializer runs before the base notification, so the child structure it creates
		/// already exists when the insert completes.
		/// </summary>
		internal override void ExecuteOnInserted()
		{
			VisualFrameworkInitializer initializer = new VisualFrameworkInitializer(this);
			initializer.Initialize();
			base.ExecuteOnInserted();
		}

		#region Generated stuff
		#region Constructor and properties

		/// <summary>
		/// Initializes a new instance of the <see cref="VisualFramework" />. Internal use only.
		/// </summary>
		protected internal VisualFramework() 
			:base()
		{
					}

		/// <summary>
		/// Gets the identification property (name) if set.
		/// </summary>
		public override string IdentificationName
		{
                        get { return GetValue<string>(ObjectType.Properties.Name); }
		}

		/// <summary>
		/// Retrieves the <see cref="VisualFramework"/> object descriptor (meta data).
		/// </summary>
		/// <returns>The object descriptor instance.</returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		/// <summary>
		/// Size hint used by the base class when it allocates storage for this object.
		/// </summary>
		internal override int InitialCapacity
		{
			get { return 5; }
		}

		/// <summary>
		/// Gets a value indicating if the <see cref="Name"/> property of this object
		/// should always be unique.
		/// </summary>
		protected override bool MakeNameUnique
		{
			get { return true; }
		}

		#endregion

		#region Cleanup

		/// <summary>
		/// Drops every cached child collection so that each one is queried again on next access.
		/// Cleared fields are not invalidated first; only the raw data is.
		/// </summary>
		internal override void Cleanup()
		{
			_collVisualFrameworkSubSystems = null;
			_collVisualFrameworkMenus = null;
			_collVisualFrameworkTreeNodes = null;
			_collVisualFrameworkMainMenus = null;
			_collVisualFrameworkStatusBarItems = null;
			_collVisualFrameworkToolBars = null;
			_collVisualFrameworkRoles = null;
			_collVisualFrameworkUserSettings = null;
			_collVisualFrameworkUserPermissions = null;
			_collVisualFrameworkPreferredRoles = null;
			RawData.Invalidate();
		}

		/// <summary>
		/// Only collections that have already been loaded are invalidated. Unloaded ones are
		/// fetched fresh anyway.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collVisualFrameworkSubSystems != null)
			{
				_collVisualFrameworkSubSystems.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collVisualFrameworkMenus != null)
			{
				_collVisualFrameworkMenus.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collVisualFrameworkTreeNodes != null)
			{
				_collVisualFrameworkTreeNodes.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collVisualFrameworkMainMenus != null)
			{
				_collVisualFrameworkMainMenus.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collVisualFrameworkStatusBarItems != null)
			{
				_collVisualFrameworkStatusBarItems.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collVisualFrameworkToolBars != null)
			{
				_collVisualFrameworkToolBars.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collVisualFrameworkRoles != null)
			{
				_collVisualFrameworkRoles.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collVisualFrameworkUserSettings != null)
			{
				_collVisualFrameworkUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collVisualFrameworkUserPermissions != null)
			{
				_collVisualFrameworkUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collVisualFrameworkPreferredRoles != null)
			{
				_collVisualFrameworkPreferredRoles.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collVisualFrameworkSubSystems != null)
			{
				_collVisualFrameworkSubSystems.UnloadLazyProperties(true);
			}
			if (_collVisualFrameworkMenus != null)
			{
				_collVisualFrameworkMenus.UnloadLazyProperties(true);
			}
			if (_collVisualFrameworkTreeNodes != null)
			{
				_collVisualFrameworkTreeNodes.UnloadLazyProperties(true);
			}
			if (_collVisualFrameworkMainMenus != null)
			{
				_collVisualFrameworkMainMenus.UnloadLazyProperties(true);
			}
			if (_collVisualFrameworkStatusBarItems != null)
			{
				_collVisualFrameworkStatusBarItems.UnloadLazyProperties(true);
			}
			if (_collVisualFrameworkToolBars != null)
			{
				_collVisualFrameworkToolBars.UnloadLazyProperties(true);
			}
			if (_collVisualFrameworkRoles != null)
			{
				_collVisualFrameworkRoles.UnloadLazyProperties(true);
			}
			if (_collVisualFrameworkUserSettings != null)
			{
				_collVisualFrameworkUserSettings.UnloadLazyProperties(true);
			}
			if (_collVisualFrameworkUserPermissions != null)
			{
				_collVisualFrameworkUserPermissions.UnloadLazyProperties(true);
			}
			if (_collVisualFrameworkPreferredRoles != null)
			{
				_collVisualFrameworkPreferredRoles.UnloadLazyProperties(true);
			}
		}
		#endregion

		#region Collection handling

		/// <summary>
		/// A child insert is forwarded only if the matching collection is already loaded. Otherwise
		/// the child appears when the collection is first queried. The early returns mean at most
		/// one collection handles the notification.
		/// </summary>
		internal override void OnChildObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			var objectType = notification.ObjectTypePacket.Unwrap();
			if (_collVisualFrameworkSubSystems != null && objectType.Equals(ObjectDescriptors.VisualFrameworkSubSystem))
			{
				this._collVisualFrameworkSubSystems.OnObjectAdded(notification);
				return;
			}
			if (_collVisualFrameworkMenus != null && objectType.Equals(ObjectDescriptors.VisualFrameworkMenu))
			{
				this._collVisualFrameworkMenus.OnObjectAdded(notification);
				return;
			}
			if (_collVisualFrameworkTreeNodes != null && objectType.Equals(ObjectDescriptors.VisualFrameworkTreeNode))
			{
				this._collVisualFrameworkTreeNodes.OnObjectAdded(notification);
				return;
			}
			if (_collVisualFrameworkMainMenus != null && objectType.Equals(ObjectDescriptors.VisualFrameworkMainMenu))
			{
				this._collVisualFrameworkMainMenus.OnObjectAdded(notification);
				return;
			}
			if (_collVisualFrameworkStatusBarItems != null && objectType.Equals(ObjectDescriptors.VisualFrameworkStatusBarItem))
			{
				this._collVisualFrameworkStatusBarItems.OnObjectAdded(notification);
				return;
			}
			if (_collVisualFrameworkToolBars != null && objectType.Equals(ObjectDescriptors.VisualFrameworkToolBar))
			{
				this._collVisualFrameworkToolBars.OnObjectAdded(notification);
				return;
			}
			if (_collVisualFrameworkRoles != null && objectType.Equals(ObjectDescriptors.VisualFrameworkRole))
			{
				this._collVisualFrameworkRoles.OnObjectAdded(notification);
				return;
			}
			if (_collVisualFrameworkUserSettings != null && objectType.Equals(ObjectDescriptors.VisualFrameworkUserSetting))
			{
				this._collVisualFrameworkUserSettings.OnObjectAdded(notification);
				return;
			}
			if (_collVisualFrameworkUserPermissions != null && objectType.Equals(ObjectDescriptors.VisualFrameworkUserPermission))
			{
				this._collVisualFrameworkUserPermissions.OnObjectAdded(notification);
				return;
			}
			if (_collVisualFrameworkPreferredRoles != null && objectType.Equals(ObjectDescriptors.VisualFrameworkPreferredRole))
			{
				this._collVisualFrameworkPreferredRoles.OnObjectAdded(notification);
				return;
			}
		}

		/// <summary>
		/// After a bulk insert the loaded collection is invalidated instead of patched. Its private
		/// data is kept, and it is not invalidated recursively.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			if (_collVisualFrameworkSubSystems != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkSubSystem))
			{
				this._collVisualFrameworkSubSystems.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if (_collVisualFrameworkMenus != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkMenu))
			{
				this._collVisualFrameworkMenus.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if (_collVisualFrameworkTreeNodes != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkTreeNode))
			{
				this._collVisualFrameworkTreeNodes.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if (_collVisualFrameworkMainMenus != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkMainMenu))
			{
				this._collVisualFrameworkMainMenus.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if (_collVisualFrameworkStatusBarItems != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkStatusBarItem))
			{
				this._collVisualFrameworkStatusBarItems.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if (_collVisualFrameworkToolBars != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkToolBar))
			{
				this._collVisualFrameworkToolBars.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if (_collVisualFrameworkRoles != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkRole))
			{
				this._collVisualFrameworkRoles.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if (_collVisualFrameworkUserSettings != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkUserSetting))
			{
				this._collVisualFrameworkUserSettings.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if (_collVisualFrameworkUserPermissions != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkUserPermission))
			{
				this._collVisualFrameworkUserPermissions.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if (_collVisualFrameworkPreferredRoles != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkPreferredRole))
			{
				this._collVisualFrameworkPreferredRoles.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
		}

		/// <summary>
		/// Returns false for unknown child types. It also returns false when the collection is not
		/// loaded and initializeCollection is false, so the child is not added and the collection
		/// is not loaded as a side effect.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor objectType = dataObject.GetObjectType();
			if (objectType.Equals(ObjectDescriptors.VisualFrameworkSubSystem))
			{
				return (_collVisualFrameworkSubSystems != null || initializeCollection) && this.VisualFrameworkSubSystems.Add(dataObject);
			}
			if (objectType.Equals(ObjectDescriptors.VisualFrameworkMenu))
			{
				return (_collVisualFrameworkMenus != null || initializeCollection) && this.VisualFrameworkMenus.Add(dataObject);
			}
			if (objectType.Equals(ObjectDescriptors.VisualFrameworkTreeNode))
			{
				return (_collVisualFrameworkTreeNodes != null || initializeCollection) && this.VisualFrameworkTreeNodes.Add(dataObject);
			}
			if (objectType.Equals(ObjectDescriptors.VisualFrameworkMainMenu))
			{
				return (_collVisualFrameworkMainMenus != null || initializeCollection) && this.VisualFrameworkMainMenus.Add(dataObject);
			}
			if (objectType.Equals(ObjectDescriptors.VisualFrameworkStatusBarItem))
			{
				return (_collVisualFrameworkStatusBarItems != null || initializeCollection) && this.VisualFrameworkStatusBarItems.Add(dataObject);
			}
			if (objectType.Equals(ObjectDescriptors.VisualFrameworkToolBar))
			{
				return (_collVisualFrameworkToolBars != null || initializeCollection) && this.VisualFrameworkToolBars.Add(dataObject);
			}
			if (objectType.Equals(ObjectDescriptors.VisualFrameworkRole))
			{
				return (_collVisualFrameworkRoles != null || initializeCollection) && this.VisualFrameworkRoles.Add(dataObject);
			}
			if (objectType.Equals(ObjectDescriptors.VisualFrameworkUserSetting))
			{
				return (_collVisualFrameworkUserSettings != null || initializeCollection) && this.VisualFrameworkUserSettings.Add(dataObject);
			}
			if (objectType.Equals(ObjectDescriptors.VisualFrameworkUserPermission))
			{
				return (_collVisualFrameworkUserPermissions != null || initializeCollection) && this.VisualFrameworkUserPermissions.Add(dataObject);
			}
			if (objectType.Equals(ObjectDescriptors.VisualFrameworkPreferredRole))
			{
				return (_collVisualFrameworkPreferredRoles != null || initializeCollection) && this.VisualFrameworkPreferredRoles.Add(dataObject);
			}
			return false;
		}
		#endregion

		#region Update

		/// <summary>
		/// An invalid object saves nothing and still reports success. The object itself is saved
		/// before its children. The first child collection that fails stops the rest and returns
		/// false.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}

				if (recursive && _collVisualFrameworkSubSystems != null)
				{
					if (!_collVisualFrameworkSubSystems.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}

				if (recursive && _collVisualFrameworkMenus != null)
				{
					if (!_collVisualFrameworkMenus.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}

				if (recursive && _collVisualFrameworkTreeNodes != null)
				{
					if (!_collVisualFrameworkTreeNodes.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}

				if (recursive && _collVisualFrameworkMainMenus != null)
				{
					if (!_collVisualFrameworkMainMenus.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}

				if (recursive && _collVisualFrameworkStatusBarItems != null)
				{
					if (!_collVisualFrameworkStatusBarItems.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}

				if (recursive && _collVisualFrameworkToolBars != null)
				{
					if (!_collVisualFrameworkToolBars.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}

				// Roles are updated whenever they are loaded, even when the update is not
				// recursive. Their UpdateChilds call still receives the recursive flag.
				if (_collVisualFrameworkRoles != null)
				{
					if (!_collVisualFrameworkRoles.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}

				if (recursive && _collVisualFrameworkUserSettings != null)
				{
					if (!_collVisualFrameworkUserSettings.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}

				if (recursive && _collVisualFrameworkUserPermissions != null)
				{
					if (!_collVisualFrameworkUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}

				if (recursive && _collVisualFrameworkPreferredRoles != null)
				{
					if (!_collVisualFrameworkPreferredRoles.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A null parent counts as a match. Otherwise the parent must be the project whose id is
		/// stored in IDProject for this user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
				return true;
			}

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, VisualFramework.ObjectType.Properties.IDProject))
			{
				return true;
			}
			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, VisualFramework.ObjectType.Properties.IDProject));
		}
		#endregion

		#region Bulk Support

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			if (bulkData.ContainsKey(VisualFrameworkSubSystem.ObjectType))
			{
				this.VisualFrameworkSubSystems.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(VisualFrameworkMenu.ObjectType))
			{
				this.VisualFrameworkMenus.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(VisualFrameworkTreeNode.ObjectType))
			{
				this.VisualFrameworkTreeNodes.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(VisualFrameworkMainMenu.ObjectType))
			{
				this.VisualFrameworkMainMenus.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(VisualFrameworkStatusBarItem.ObjectType))
			{
				this.VisualFrameworkStatusBarItems.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(VisualFrameworkToolBar.ObjectType))
			{
				this.VisualFrameworkToolBars.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(VisualFrameworkRole.ObjectType))
			{
				this.VisualFrameworkRoles.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(VisualFrameworkUserSetting.ObjectType))
			{
				this.VisualFrameworkUserSettings.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(VisualFrameworkUserPermission.ObjectType))
			{
				this.VisualFrameworkUserPermissions.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(VisualFrameworkPreferredRole.ObjectType))
			{
				this.VisualFrameworkPreferredRoles.LoadDataFromBulk(bulkData);
			}
		}
		#endregion

		/// <summary>
		/// Retrieves a <see cref="VisualFrameworkHistories"/> instance containing an history of the <see cref="VisualFramework"/> (that is, the item's changes).
		/// </summary>
		public VisualFrameworkHistories History
		{
			get
			{
				return Repository.Factory.CreateVisualFrameworkHistories(Repository, this);
			}
		}

		#region Property access

		/// <summary>
		/// Gets or sets the value of the "IDProject" property (Database name is IDProject").
		/// </summary>
		public ObjectId IDProject
		{
                        get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
				SetValue(ObjectType.Properties.IDProject, value);
				// Changing the project id moves the object under a new parent, so the parent
				// collections are told right away.
				OnObjectParentChanged(CurrentUser);
			}
		}
			
		/// <summary>
		/// Gets the value of the "IDProject" navigation property (Project "Project").
		/// </summary>
		public Project Project
		{
			get { return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true); }
		}

		/// <summary>
		/// Gets or sets the value of the "Name" property (Database name is Name").
		/// </summary>
		public string Name
		{
                        get { return GetValue<string>(ObjectType.Properties.Name); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the "Description" property (Database name is Description").
		/// </summary>
		public string Description
		{
                        get { return GetValue<string>(ObjectType.Properties.Description); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue(ObjectType.Properties.Description, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the "IDProjectSharedString" property (Database name is IDProjectSharedString").
		/// </summary>
		public ObjectId ProjectSharedStringID
		{
                        get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString); }
                        internal set { SetValue(ObjectType.Properties.IDProjectSharedString, value); }
		}

		/// <summary>
		/// Gets or sets the value of the "IDProjectSharedString" navigation property (ProjectSharedString "ProjectSharedString").
		/// </summary>
		public ProjectSharedString ProjectSharedString
		{
			get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString), true); }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectSharedString, value, "ProjectSharedString");
				// Assigning null clears the reference.
				ObjectId val = value == null ? null : value.Id;
				SetValue(ObjectType.Properties.IDProjectSharedString, val);
			}
		}
		#endregion

		#region Navigation Queries

		/// <summary>
		/// Invokes a query to retrieve any <see cref="VisualFrameworkSubSystem"/> that is related to this <see cref="VisualFramework"/> by the "IDVisualFramework" reference.
		/// </summary>
		public VisualFrameworkSubSystems VisualFrameworkSubSystems
		{
			get
			{
				return EnsureInitialized(ref _collVisualFrameworkSubSystems, () =>
	{
		VisualFrameworkSubSystems result = null;
		if (Id != null)
		{
			// Only top-level subsystems are loaded here, those with no parent subsystem. Nested
			// ones belong to their parent's collection.
			var filter = new SelectionFilter(VisualFrameworkSubSystem.ObjectType.Properties.IDVisualFramework, CompareLogic.Equal, Id);
			filter.And(new SelectionFilter(VisualFrameworkSubSystem.ObjectType.Properties.IDParentSubSystem, NullCompareLogic.IsNull));
			result = this.Repository.Factory.CreateVisualFrameworkSubSystems(this, false);
			result.IsPartiallyLoaded = IsPartiallyLoaded;
			result.Init(filter);
		}
		return result;
	}
				);
			}
		}
		/// <summary>
		/// Invokes a query to retrieve any <see cref="VisualFrameworkMenu"/> that is related to this <see cref="VisualFramework"/> by the "IDVisualFramework" reference.
		/// </summary>
		public VisualFrameworkMenus VisualFrameworkMenus
		{
			get
			{
				return EnsureInitialized(ref _collVisualFrameworkMenus, () =>
	{
		VisualFrameworkMenus result = null;
		if (Id != null)
		{
			result = this.Repository.Factory.CreateVisualFrameworkMenus(this, false);
			result.IsPartiallyLoaded = IsPartiallyLoaded;
			// The Id is passed in upper-case string form for this query, as in the other
			// single-reference collections.
			result.Init(VisualFrameworkMenu.ObjectType.Properties.IDVisualFramework, Id.ToString().ToUpper());
		}
		return result;
	}
				);
			}
		}
		/// <summary>
		/// Invokes a query to retrieve any <see cref="VisualFrameworkTreeNode"/> that is related to this <see cref="VisualFramework"/> by the "IDVisualFramework" reference.
		/// </summary>
		public VisualFrameworkTreeNodes VisualFrameworkTreeNodes
		{
			get
			{
				return EnsureInitialized(ref _collVisualFrameworkTreeNodes, () =>
	{
		VisualFrameworkTreeNodes result = null;
		if (Id != null)
		{
			var filter = new SelectionFilter(VisualFrameworkTreeNode.ObjectType.Properties.IDVisualFramework, CompareLogic.Equal, Id);
			// Only root tree nodes are loaded, those with no parent node.
			filter.And(new SelectionFilter(VisualFrameworkTreeNode.ObjectType.Properties.IDParentTreeNode, NullCompareLogic.IsNull));
			result = this.Repository.Factory.CreateVisualFrameworkTreeNodes(this, false);
			result.IsPartiallyLoaded = IsPartiallyLoaded;
			result.Init(filter);
		}
		return result;
	}
				);
			}
		}
		/// <summary>
		/// Invokes a query to retrieve any <see cref="VisualFrameworkMainMenu"/> that is related to this <see cref="VisualFramework"/> by the "IDVisualFramework" reference.
		/// </summary>
		public VisualFrameworkMainMenus VisualFrameworkMainMenus
		{
			get
			{
				return EnsureInitialized(ref _collVisualFrameworkMainMenus, () =>
	{
		VisualFrameworkMainMenus result = null;
		if (Id != null)
		{
			result = this.Repository.Factory.CreateVisualFrameworkMainMenus(this, false);
			result.IsPartiallyLoaded = IsPartiallyLoaded;
			result.Init(VisualFrameworkMainMenu.ObjectType.Properties.IDVisualFramework, Id.ToString().ToUpper());
		}
		return result;
	}
				);
			}
		}
		/// <summary>
		/// Invokes a query to retrieve any <see cref="VisualFrameworkStatusBarItem"/> that is related to this <see cref="VisualFramework"/> by the "IDVisualFramework" reference.
		/// </summary>
		public VisualFrameworkStatusBarItems VisualFrameworkStatusBarItems
		{
			get
			{
				return EnsureInitialized(ref _collVisualFrameworkStatusBarItems, () =>
	{
		VisualFrameworkStatusBarItems result = null;
		if (Id != null)
		{
			result = this.Repository.Factory.CreateVisualFrameworkStatusBarItems(this, false);
			result.IsPartiallyLoaded = IsPartiallyLoaded;
			result.Init(VisualFrameworkStatusBarItem.ObjectType.Properties.IDVisualFramework, Id.ToString().ToUpper());
		}
		return result;
	}
				);
			}
		}
		/// <summary>
		/// Invokes a query to retrieve any <see cref="VisualFrameworkToolBar"/> that is related to this <see cref="VisualFramework"/> by the "IDVisualFramework" reference.
		/// </summary>
		public VisualFrameworkToolBars VisualFrameworkToolBars
		{
			get
			{
				return EnsureInitialized(ref _collVisualFrameworkToolBars, () =>
	{
		VisualFrameworkToolBars result = null;
		if (Id != null)
		{
			result = this.Repository.Factory.CreateVisualFrameworkToolBars(this, false);
			result.IsPartiallyLoaded = IsPartiallyLoaded;
			result.Init(VisualFrameworkToolBar.ObjectType.Properties.IDVisualFramework, Id.ToString().ToUpper());
		}
		return result;
	}
				);
			}
		}
		/// <summary>
		/// Invokes a query to retrieve any <see cref="VisualFrameworkRole"/> that is related to this <see cref="VisualFramework"/> by the "IDProjectOrModel" reference.
		/// </summary>
		public VisualFrameworkRoles VisualFrameworkRoles
		{
			get
			{
				return EnsureInitialized(ref _collVisualFrameworkRoles, () =>
	{
		VisualFrameworkRoles result = null;
		if (Id != null)
		{
			result = this.Repository.Factory.CreateVisualFrameworkRoles(this, false);
			result.IsPartiallyLoaded = IsPartiallyLoaded;
			result.Init(VisualFrameworkRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
		}
		return result;
	}
				);
			}
		}
		/// <summary>
		/// Invokes a query to retrieve any <see cref="VisualFrameworkUserSetting"/> that is related to this <see cref="VisualFramework"/> by the "IDProjectOrModel" reference.
		/// </summary>
		public VisualFrameworkUserSettings VisualFrameworkUserSettings
		{
			get
			{
				return EnsureInitialized(ref _collVisualFrameworkUserSettings, () =>
	{
		VisualFrameworkUserSettings result = null;
		if (Id != null)
		{
			result = this.Repository.Factory.CreateVisualFrameworkUserSettings(this, false);
			result.IsPartiallyLoaded = IsPartiallyLoaded;
			result.Init(VisualFrameworkUserSetting.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
		}
		return result;
	}
				);
			}
		}
		/// <summary>
		/// Invokes a query to retrieve any <see cref="VisualFrameworkUserPermission"/> that is related to this <see cref="VisualFramework"/> by the "IDProjectOrModel" reference.
		/// </summary>
		public VisualFrameworkUserPermissions VisualFrameworkUserPermissions
		{
			get
			{
				return EnsureInitialized(ref _collVisualFrameworkUserPermissions, () =>
	{
		VisualFrameworkUserPermissions result = null;
		if (Id != null)
		{
			result = this.Repository.Factory.CreateVisualFrameworkUserPermissions(this, false);
			result.IsPartiallyLoaded = IsPartiallyLoaded;
			result.Init(VisualFrameworkUserPermission.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
		}
		return result;
	}
				);
			}
		}
		/// <summary>
		/// Invokes a query to retrieve any <see cref="VisualFrameworkPreferredRole"/> that is related to this <see cref="VisualFramework"/> by the "IDProjectOrModel" reference.
		/// </summary>
		public VisualFrameworkPreferredRoles VisualFrameworkPreferredRoles
		{
			get
			{
				return EnsureInitialized(ref _collVisualFrameworkPreferredRoles, () =>
	{
		VisualFrameworkPreferredRoles result = null;
		if (Id != null)
		{
			result = this.Repository.Factory.CreateVisualFrameworkPreferredRoles(this, false);
			result.IsPartiallyLoaded = IsPartiallyLoaded;
			result.Init(VisualFrameworkPreferredRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
		}
		return result;
	}
				);
			}
		}
		#endregion
		#region Data Initialization

		/// <summary>
		/// A new framework starts with an empty name instead of null. MakeNameUnique applies to
		/// this name.
		/// </summary>
		internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{
			data[ObjectType.Properties.Name.Index] = string.Empty;
		}
		#endregion
		#endregion
	}
}
