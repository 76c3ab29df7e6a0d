using System;
using System.Collections;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Provides access to "PFolderReport" database objects.
	/// </summary>
	public class ReportingFolder : DataObjectPermissionsBase
	{
		/// <summary>
		/// Provides static access to the meta-information about 'PFolderReport' objects.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingFolder ObjectType = ObjectDescriptors.ReportingFolder;

		#region private - current child objects

		private ReportingFolderPrints _collReportingFolderPrints;
		private ReportingPOVs _collReportingPOVs;
		private ReportingFolderUserPermissions _collReportingFolderUserPermissions;
		private ReportingFolderRolePermissions _collReportingFolderRolePermissions;
		private ReportingReports _collReportingReports;
		private ReportingFolders _collReportingFolders;
		private ReportingFolderRoleSettings _collReportingFolderRoleSettings;
		private ReportingFolderUserSettings _collReportingFolderUserSettings;

		#endregion

		#region public

		/// <summary>
		/// The effective <see cref="Permissions"/> for the given user.
		/// </summary>
		/// <param name="userOrGroup">AuthorizationObject with ObjectType.ReportingFolderUserPermission or ObjectType.ReportingFolderRolePermission</param>
		/// <param name="whatIf">If true, the effective permissions are returned "as if" the current folder were a child of the (new) parent folder; current parent-folder will be ignored.
		/// Thereby, permissions of the parent folder(s) and application role will be taken into account.</param>
		/// <returns>Summary of the effective permissions for the given principle.</returns>
		/// <exception cref="PermissionsNotActiveException">Thrown when <see cref="Permissions"/> are not enable for this object; for instance when this object is already deleted or not asessable.</exception>
		/// <exception cref="GenericExceptions.NotEvaluatedException">Thrown when <see cref="Permissions"/> for requested principle cannot be evaluated. Internal error.</exception>
		public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
		{
			return GetUserGroupPermissions(PermissionTypeID.ObjectPermission, userOrGroup, whatIf);
		}

		/// <summary>
		/// The effective <see cref="Permissions"/> for the given application-role.
		/// </summary>
		/// <param name="role">The application role.</param>
		/// <param name="whatIf">If true, the effective permissions are returned "as if" the current folder were a child of the (new) parent folder; current parent-folder will be ignored.
		/// Thereby, permissions of the parent folder(s) and application role will be taken into account.</param>
		/// <returns>Summary of the effective permissions for the given principle.</returns>
		/// <exception cref="PermissionsNotActiveException">Thrown when <see cref="Permissions"/> are not enable for this object; for instance when this object is already deleted or not asessable.</exception>
		/// <exception cref="GenericExceptions.NotEvaluatedException">Thrown when <see cref="Permissions"/> for requested principle cannot be evaluated. Internal error.</exception>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="role"/> is null</exception>
		/// <exception cref="InconsistentMemberPropertyException">Thrown if <see cref="DataObjectPermissionsBase"/> object and <see cref="ReportingRole"/> object are not in the same repository.</exception>
		public Permissions GetEffectivePermissions(ReportingRole role, bool whatIf)
		{
			// The role must come from the same Reporting as this folder. The check is passed as a
			// delegate, so it runs only inside GetRolePermissions.
			return GetRolePermissions(PermissionTypeID.ObjectPermission, role, () => role.Reporting.Id == Reporting.Id, whatIf);
		}

		/// <summary>
		/// Returns a read-only collection of the user permissions of this reporting folder
		/// </summary>
		/// <param name="user">The user for which the permissions are required</param>
		/// <returns>Permissions or null if the collection can not be created</returns>
		public ReportingFolderUserPermissions GetUserPermissions(AuthorizationObject user)
		{
			// A null user returns null instead of throwing, so callers must handle a null result.
			if (user == null)
			{
				return null;
			}

			// A standalone collection with no owner is created for each call, and nothing caches
			// it. It is filtered on both the folder and the authorization object, then made
			// read-only so callers cannot change permissions through it.
			ReportingFolderUserPermissions permissions = Repository.Factory.CreateReportingFolderUserPermissions(null, true);

			if (permissions != null)
			{
				permissions.Init(ObjectDescriptors.ReportingFolderUserPermission.Properties.IDFolderReport, Id.ToString().ToUpper(),
							 ObjectDescriptors.ReportingFolderUserPermission.Properties.IDAuthorizationObject, user.Id.ToString().ToUpper());
				permissions.IsReadOnly = true;
			}

			return permissions;
		}

		/// <summary>
		/// Identifies whether this <paramref name="permission"/> is inherited permission or this object's own permission.
		/// </summary>
		/// <param name="permission">Folder permission object that was evaluated for this object</param>
		/// <returns>True if this permission was created for this object, false if this permission was created for some other folder (inherited).</returns>
		/// <exception cref="InconsistentMemberPropertyException">Thrown if ReportingFolder provided as parameter is from a different repository.</exception>
		public bool GetInheritedPermission(Permission permission)
		{
			// A null permission is treated as not this folder's own permission, without a lookup.
			if (permission == null)
			{
				return false;
			}

			return GetInheritedPermission(permission.Id);
		}

		/// <summary>
		/// Identifies whether the permission is inherited permission or this reporting folder's own permission.
		/// </summary>
		/// <param name="permissionId">Permission Id that was evaluated for this object</param>
		/// <returns>True if this permission was created for this object, false if this permission was created for some other folder (inherited).</returns>
		public bool GetInheritedPermission(ObjectId permissionId)
		{
			// The result is true only when the id is one of this folder's own object permissions,
			// and false when it is inherited or unknown.
			return HasObjectPermission(PermissionTypeID.ObjectPermission, permissionId);
		}

		/// <inheritdoc/>
		public override IEnumerable<ObjectId> InheritedPermissions
		{
			get
			{
				return GetCurrentPermissions(PermissionTypeID.ObjectPermission);
			}
		}

		/// <summary>
		/// Returns effective permissions overview for many auth objects
		/// Only the effective permissions are taking into account
		/// The overview will contain only the folder the permission is evaluated for
		/// </summary>
		/// <param name="authorizationObjects">List of authorization objects</param>
		/// <returns>Array of levels</returns>
		public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
		{
			return GetEffectivePermissionsOverview(authorizationObjects, Name);
		}

		/// <summary>
		/// Returns an overview of permissions for specific authorization object
		/// The overview is shown for an folder
		/// Only the inherited permissions are evaluted; effective permissions not taking into account
		/// The overview will contain all folders that define permission for an authorization object
		/// </summary>
		/// <param name="authorizationObject">Authorization Object</param>
		/// <returns>Array of levels</returns>
		public List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
		{
			return GetInheritedPermissionsOverview(authorizationObject, Name);
		}

		#endregion

		/// <inheritdoc/>
		internal override IEnumerable<ObjectId> GetPermissionTypes()
		{
			// Folders take part in only one permission type: object permissions.
			return new List<ObjectId> { PermissionTypeID.ObjectPermission };
		}

		/// <summary>
		/// Create an empty dummy object for reference only
		/// </summary>
		protected internal ReportingFolder() { }



		/// <inheritdoc/>
		public override string IdentificationName
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.Name);
			}
		}



		/// <inheritdoc/>
		public override ObjectDescriptor GetObjectType()
		{
			return ReportingFolder.ObjectType;
		}

		/// <inheritdoc/>
		internal override int InitialCapacity
		{
			// This value is fixed and does not adjust to the number of properties.
			get { return 18; }
		}

		/// <summary>
		/// Enforce unique name for objects of this type
		/// </summary>
		protected override bool MakeNameUnique
		{
			get { return true; }
		}

		/// <inheritdoc/>
		internal override void Cleanup()
		{
			// Dropping the references makes every child collection lazily rebuild on next access.
			// The raw data is invalidated too, so the folder's own values are re-read as well.
			_collReportingFolderPrints = null;
			_collReportingPOVs = null;
			_collReportingFolderUserPermissions = null;
			_collReportingFolderRolePermissions = null;
			_collReportingReports = null;
			_collReportingFolders = null;
			_collReportingFolderRoleSettings = null;
			_collReportingFolderUserSettings = null;

			// Invalidated after the collection fields are cleared, so nothing can reach a
			// collection that still holds data from before the invalidation.
			RawData.Invalidate();
		}

		/// <inheritdoc/>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collReportingFolderPrints != null)
			{
				_collReportingFolderPrints.Invalidate(recursive, keepPrivateData, invalidationType);
			}

			if (_collReportingPOVs != null)
			{
				_collReportingPOVs.Invalidate(recursive, keepPrivateData, invalidationType);
			}

			if (_collReportingFolderUserPermissions != null)
			{
				_collReportingFolderUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
			}

			if (_collReportingFolderRolePermissions != null)
			{
				_collReportingFolderRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
			}

			if (_collReportingReports != null)
			{
				_collReportingReports.Invalidate(recursive, keepPrivateData, invalidationType);
			}

			if (_collReportingFolders != null)
			{
				_collReportingFolders.Invalidate(recursive, keepPrivateData, invalidationType);
			}

			if (_collReportingFolderRoleSettings != null)
			{
				_collReportingFolderRoleSettings.Invalidate(recursive, keepPrivateData, invalidationType);
			}

			if (_collReportingFolderUserSettings != null)
			{
				_collReportingFolderUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}



		/// <inheritdoc/>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collReportingFolderPrints != null)
			{
				_collReportingFolderPrints.UnloadLazyProperties(true);
			}

			if (_collReportingPOVs != null)
			{
				_collReportingPOVs.UnloadLazyProperties(true);
			}

			if (_collReportingFolderUserPermissions != null)
			{
				_collReportingFolderUserPermissions.UnloadLazyProperties(true);
			}

			if (_collReportingFolderRolePermissions != null)
			{
				_collReportingFolderRolePermissions.UnloadLazyProperties(true);
			}

			if (_collReportingReports != null)
			{
				_collReportingReports.UnloadLazyProperties(true);
			}

			if (_collReportingFolders != null)
			{
				_collReportingFolders.UnloadLazyProperties(true);
			}

			if (_collReportingFolderRoleSettings != null)
			{
				_collReportingFolderRoleSettings.UnloadLazyProperties(true);
			}

			if (_collReportingFolderUserSettings != null)
			{
				_collReportingFolderUserSettings.UnloadLazyProperties(true);
			}
		}



		/// <inheritdoc/>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor objType = notification.ObjectTypePacket.Unwrap();

			// Notifications reach only collections that are already loaded. An unloaded collection
			// picks the new object up when it is first read. At most one collection handles each
			// notification, since every type maps to exactly one collection.
			if (_collReportingFolderPrints != null && objType.Equals(ObjectDescriptors.ReportingFolderPrint))
			{
				_collReportingFolderPrints.OnObjectAdded(notification);
				return;
			}

			if (_collReportingPOVs != null && objType.Equals(ObjectDescriptors.ReportingPOV))
			{
				_collReportingPOVs.OnObjectAdded(notification);
				return;
			}

			if (_collReportingFolderUserPermissions != null && objType.Equals(ObjectDescriptors.ReportingFolderUserPermission))
			{
				_collReportingFolderUserPermissions.OnObjectAdded(notification);
				return;
			}

			if (_collReportingFolderRolePermissions != null && objType.Equals(ObjectDescriptors.ReportingFolderRolePermission))
			{
				_collReportingFolderRolePermissions.OnObjectAdded(notification);
				return;
			}

			if (_collReportingReports != null && objType.Equals(ObjectDescriptors.ReportingReport))
			{
				_collReportingReports.OnObjectAdded(notification);
				return;
			}

			if (_collReportingFolders != null && objType.Equals(ObjectDescriptors.ReportingFolder))
			{
				_collReportingFolders.OnObjectAdded(notification);
				return;
			}

			if (_collReportingFolderRoleSettings != null && objType.Equals(ObjectDescriptors.ReportingFolderRoleSetting))
			{
				_collReportingFolderRoleSettings.OnObjectAdded(notification);
				return;
			}

			if (_collReportingFolderUserSettings != null && objType.Equals(ObjectDescriptors.ReportingFolderUserSetting))
			{
				_collReportingFolderUserSettings.OnObjectAdded(notification);
				return;
			}
		}



		/// <inheritdoc/>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			// A bulk insert does not report single objects, so the matching loaded collection is
			// invalidated without recursion, keeping private data, so that it reloads on next
			// access.
			if (_collReportingFolderPrints != null && childObjectType.Equals(ObjectDescriptors.ReportingFolderPrint))
			{
				_collReportingFolderPrints.Invalidate(false, true, InvalidationType.Normal);
				return;
			}

			if (_collReportingPOVs != null && childObjectType.Equals(ObjectDescriptors.ReportingPOV))
			{
				_collReportingPOVs.Invalidate(false, true, InvalidationType.Normal);
				return;
			}

			if (_collReportingFolderUserPermissions != null && childObjectType.Equals(ObjectDescriptors.ReportingFolderUserPermission))
			{
				_collReportingFolderUserPermissions.Invalidate(false, true, InvalidationType.Normal);
				return;
			}

			if (_collReportingFolderRolePermissions != null && childObjectType.Equals(ObjectDescriptors.ReportingFolderRolePermission))
			{
				_collReportingFolderRolePermissions.Invalidate(false, true, InvalidationType.Normal);
				return;
			}

			if (_collReportingReports != null && childObjectType.Equals(ObjectDescriptors.ReportingReport))
			{
				_collReportingReports.Invalidate(false, true, InvalidationType.Normal);
				return;
			}

			if (_collReportingFolders != null && childObjectType.Equals(ObjectDescriptors.ReportingFolder))
			{
				_collReportingFolders.Invalidate(false, true, InvalidationType.Normal);
				return;
			}

			if (_collReportingFolderRoleSettings != null && childObjectType.Equals(ObjectDescriptors.ReportingFolderRoleSetting))
			{
				_collReportingFolderRoleSettings.Invalidate(false, true, InvalidationType.Normal);
				return;
			}

			if (_collReportingFolderUserSettings != null && childObjectType.Equals(ObjectDescriptors.ReportingFolderUserSetting))
			{
				_collReportingFolderUserSettings.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
		}



		/// <inheritdoc/>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor objType = dataObject.GetObjectType();

			if (objType.Equals(ObjectDescriptors.ReportingFolderPrint))
			{
				// A collection that has not been loaded yet is created only when
				// initializeCollection is set. Otherwise the add is skipped and false is returned,
				// so a later lazy load fetches the object from storage instead. Reading the public
				// property is what creates the collection.
				return (_collReportingFolderPrints != null || initializeCollection) && ReportingFolderPrints.Add(dataObject);
			}

			if (objType.Equals(ObjectDescriptors.ReportingPOV))
			{
				return (_collReportingPOVs != null || initializeCollection) && ReportingPOVs.Add(dataObject);
			}

			if (objType.Equals(ObjectDescriptors.ReportingFolderUserPermission))
			{
				return (_collReportingFolderUserPermissions != null || initializeCollection) && ReportingFolderUserPermissions.Add(dataObject);
			}

			if (objType.Equals(ObjectDescriptors.ReportingFolderRolePermission))
			{
				return (_collReportingFolderRolePermissions != null || initializeCollection) && ReportingFolderRolePermissions.Add(dataObject);
			}

			if (objType.Equals(ObjectDescriptors.ReportingReport))
			{
				return (_collReportingReports != null || initializeCollection) && ReportingReports.Add(dataObject);
			}

			if (objType.Equals(ObjectDescriptors.ReportingFolder))
			{
				return (_collReportingFolders != null || initializeCollection) && ReportingFolders.Add(dataObject);
			}

			if (objType.Equals(ObjectDescriptors.ReportingFolderRoleSetting))
			{
				return (_collReportingFolderRoleSettings != null || initializeCollection) && ReportingFolderRoleSettings.Add(dataObject);
			}

			if (objType.Equals(ObjectDescriptors.ReportingFolderUserSetting))
			{
				return (_collReportingFolderUserSettings != null || initializeCollection) && ReportingFolderUserSettings.Add(dataObject);
			}

			// An object of any other type is not a child of this folder, so nothing is added.
			return false;
		}



		/// <inheritdoc/>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// An invalid object, for example a deleted one, skips all saving and still reports
			// success.
			if (IsValid)
			{
                if (IsCheckedout || IsNew)
				{
					// Only checked-out or new objects write their own row. A failed write returns
					// false before any child is touched, so children are never saved under a
					// parent that failed to save.
					if (! UpdateData(throwException, immediateCheckin))
					{
						return false;
					}
				}

				// Prints, reports and subfolders are saved only when recursive is true. POVs,
				// permissions and settings are saved on every update, whatever the flag says.
				// Saving stops at the first child collection that fails, so later collections stay
				// unsaved.
				if (recursive)
				{
					if (_collReportingFolderPrints != null)
					{
						if (! _collReportingFolderPrints.UpdateChilds(recursive, throwException, immediateCheckin))
						{
							return false;
						}
					}
				}

				if (_collReportingPOVs != null)
				{
					if (! _collReportingPOVs.UpdateChilds(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}

				if (_collReportingFolderUserPermissions != null)
				{
					if (! _collReportingFolderUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}

				if (_collReportingFolderRolePermissions != null)
				{
					if (! _collReportingFolderRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}

				if (recursive)
				{
					if (_collReportingReports != null)
					{
						if (! _collReportingReports.UpdateChilds(recursive, throwException, immediateCheckin))
						{
							return false;
						}
					}
				}

				if (recursive)
				{
					if (_collReportingFolders != null)
					{
						if (! _collReportingFolders.UpdateChilds(recursive, throwException, immediateCheckin))
						{
							return false;
						}
					}
				}

				if (_collReportingFolderRoleSettings != null)
				{
					if (! _collReportingFolderRoleSettings.UpdateChilds(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}
				if (_collReportingFolderUserSettings != null)
				{
					if (! _collReportingFolderUserSettings.UpdateChilds(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}
			}
			return true;
		}

        /// Is the passed parent object the actual parent of this object?
		/// <inheritdoc/>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// Return true if there is no parent object or the object's parent folder or parent Reporting matches the required parent object.
			if (parentObject == null)
			{
				return true;
			}

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ReportingFolder.ObjectType.Properties.IDReportingParentFolder))
			{
				return true;
			}

			// A folder sits either under another folder or directly under a Reporting. A Reporting
			// counts as the parent only when the parent-folder id is null. A folder that names
			// both a Reporting and a parent folder therefore belongs only to that folder.
			return parentObject.Id == RawData.GetValue<ObjectId>(user, ReportingFolder.ObjectType.Properties.IDReporting) &&
				   ExtraCollectionFilter(user, ReportingFolder.ObjectType.Properties.IDReportingParentFolder, ZalneZa.Repository.Common.Metadata.Selection.NullCompareLogic.IsNull);
		}

		/// <inheritdoc/>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// The parent folder is always told about the change. The Reporting is notified only
			// when there is no parent folder, following the same rule as IsMyParent, so a nested
			// folder never appears directly in the Reporting's folder list.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ReportingFolder.ObjectType.Properties.IDReportingParentFolder));
			// Only folders can be children of a Reporting, but all objects can be children of a folder
			if (ExtraCollectionFilter(user, ReportingFolder.ObjectType.Properties.IDReportingParentFolder, ZalneZa.Repository.Common.Metadata.Selection.NullCompareLogic.IsNull))
			{
				ApplyParentChanges(RawData.GetValue<ObjectId>(user, ReportingFolder.ObjectType.Properties.IDReporting));
			}
		}

		/// <inheritdoc/>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			// Reading each collection property here creates the collection when needed, unlike the
			// null-checked loops above. A collection is built only when the bulk data actually
			// holds rows of its type.
			if (bulkData.ContainsKey(ReportingFolderPrint.ObjectType))
			{
				ReportingFolderPrints.LoadDataFromBulk(bulkData);
			}

			if (bulkData.ContainsKey(ReportingPOV.ObjectType))
			{
				ReportingPOVs.LoadDataFromBulk(bulkData);
			}

			if (bulkData.ContainsKey(ReportingFolderUserPermission.ObjectType))
			{
				ReportingFolderUserPermissions.LoadDataFromBulk(bulkData);
			}

			if (bulkData.ContainsKey(ReportingFolderRolePermission.ObjectType))
			{
				ReportingFolderRolePermissions.LoadDataFromBulk(bulkData);
			}

			if (bulkData.ContainsKey(ReportingReport.ObjectType))
			{
				ReportingReports.LoadDataFromBulk(bulkData);
			}

			if (bulkData.ContainsKey(ReportingFolder.ObjectType))
			{
				ReportingFolders.LoadDataFromBulk(bulkData);
			}

			if (bulkData.ContainsKey(ReportingFolderRoleSetting.ObjectType))
			{
				ReportingFolderRoleSettings.LoadDataFromBulk(bulkData);
			}

			if (bulkData.ContainsKey(ReportingFolderUserSetting.ObjectType))
			{
				ReportingFolderUserSettings.LoadDataFromBulk(bulkData);
			}
		}

		/// <summary>
		/// The collection of <see cref="ReportingFolderHistory"/> objects associated with this <see cref="ReportingFolder"/>.
		/// </summary>
		public ReportingFolderHistories History
		{
			get { return Repository.Factory.CreateReportingFolderHistories(Repository, this); }
		}

		/// <summary>
		/// The ID value of <see cref="ZalneZa.Repository.Metadata.Objects.ProjectLanguage"/>.
		/// </summary>
		/// <remarks>
		/// Defines the language of associated Project that this Reporting folder belongs to. It is not user changeable.
        /// </remarks>
		public ObjectId ProjectLanguageID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectLanguage); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectLanguage, value); }
		}

		/// <summary>
		/// <see cref="ZalneZa.Repository.Metadata.Objects.ProjectLanguage"/> associated with this <see cref="ReportingFolder"/>.
		/// </summary>
		/// <exception cref="InconsistentMemberPropertyException">Thrown, if <paramref name="value"/> does not belong to the same <see cref="Repository">Repository</see>.</exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown, if no project language is assigned.</exception>
		public ProjectLanguage ProjectLanguage
		{
			get
			{
				var id = GetValue<ObjectId>(ObjectType.Properties.IDProjectLanguage);
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectLanguage");
                }
				return ProjectLanguages.GetOrSelect(Repository, id, true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectLanguage, value, "ProjectLanguage");
				// value.Id is read without a null check here, unlike the optional references
				// below, so a null project language depends on the validation call above throwing
				// first.
				SetValue<ObjectId>(ObjectType.Properties.IDProjectLanguage, value.Id);
			}
		}

		/// <summary>
		/// The name of the Folder. Used as text for tree nodes in Reporting Studio and in Album
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown if string is null, empty or contains only of whitespaces.</exception>
		/// <exception cref="MemberPropertyTooLongException">Thrown if length exceeds <see cref="DataObjectPropertyInfo.MaxLength">MaxLength</see>.</exception>
		/// <exception cref="InonsistentNameException">Thrown when changing name of a group with other children of the same name. Thrown also when moving a group to a new parent's children that are of the same name. (Cannot ensure uniqueness but can make upper case versions unique on save.) </exception>
		/// <exception cref="InvalidCharacterException">Thrown if string contains one or more invalid characters.</exception>
        /// <value type="String">Any valid string.</value>
		/// <remarks>
		/// <b>XRM Table Definition:</b>
		/// <para>'PFolderReport'.'chvName'</para>
		/// 
		/// <b>XRM Description:</b>
		/// <para><img src="XRMIcon255.ico" />The name of the Folder</para>
		/// </remarks>
		/// <example>
		/// The following code shows how to read this property.
		/// <code>
		/// // Retrieve this property value
		/// var value = obj.Name;
		/// </code>
		/// The following code shows how to set this property. Save the changes using <see cref="Repository.Save">Repository.Save</see> or <see cref="DataObjectBase.Update">DataObjectBase.Update</see>.
		/// <code>
		/// // Set this property value
		/// obj.Name = (String)value;
		/// </code>
		/// </example>
		public String Name
		{
			get { return GetValue<String>(ObjectType.Properties.Name); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue<String>(ObjectType.Properties.Name, value);
			}
		}

		/// <summary>
		/// Description of the Folder
		/// </summary>
		/// <exception cref="MemberPropertyTooLongException">Thrown if length exceeds <see cref="DataObjectPropertyInfo.MaxLength">MaxLength</see>.</exception>
		/// <exception cref="NullPropertyValueException">Thrown if string is null.</exception>
		/// <exception cref="InvalidCharacterException">Thrown if string contains one or more invalid characters.</exception>
        /// <value type="String">Any valid string.</value>
		/// <remarks>
		/// <b>XRM Table Definition:</b>
		/// <para>'PFolderReport'.'Description'</para>
		/// 
		/// <b>XRM Description:</b>
		/// <para><img src="XRMIcon255.ico" />Description of the Folder</para>
		/// </remarks>
		/// <example>
		/// The following code shows how to read this property.
		/// <code>
		/// // Retrieve this property value
		/// var value = obj.Description;
		/// </code>
		/// The following code shows how to set this property. Save the changes using <see cref="Repository.Save">Repository.Save</see> or <see cref="DataObjectBase.Update">DataObjectBase.Update</see>.
		/// <code>
		/// // Set this property value
		/// obj.Description = (String)value;
		/// </code>
		/// </example>
		public String Description
		{
			get { return GetValue<String>(ObjectType.Properties.Description); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue<String>(ObjectType.Properties.Description, value);
			}
		}

		/// <summary>
		/// The parent Folder of this Sub-Folder
		/// The parent Folder is required
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown if value is set to null.</exception>
        /// <value type="ObjectId">Any valid ObjectId.</value>
		/// <remarks>
		/// <b>XRM Table Definition:</b>
		/// <para>'PFolderReport'.'idrPFolderReportParent'</para>
		/// 
		/// <b>XRM Description:</b>
		/// <para><img src="XRMIcon255.ico" />The parent Folder of this Sub-Folder - [The parent Folder is required]</para>
		/// </remarks>
		/// <example>
		/// The following code shows how to read this property.
		/// <code>
		/// // Retrieve this property value
		/// var value = obj.IDReportingParentFolder;
		/// </code>
		/// The following code shows how to set this property. Save the changes using <see cref="Repository.Save">Repository.Save</see> or <see cref="DataObjectBase.Update">DataObjectBase.Update</see>.
		/// <code>
		/// // Set this property value
		/// obj.IDReportingParentFolder = (ObjectId)value;
		/// </code>
		/// </example>
		public ObjectId IDReportingParentFolder
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingParentFolder); }
			set
			{
				// The parent is notified only after the value passes validation and is stored,
				// because OnObjectParentChanged reads the new id from the raw data.
				ValidatePropertyValue(ObjectType.Properties.IDReportingParentFolder, value, "IDReportingParentFolder");
				SetValue<ObjectId>(ObjectType.Properties.IDReportingParentFolder, value);
				OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// The parent Folder of this Sub-Folder
		/// The parent Folder is required
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown if value is set to null.</exception>
        /// <value type="ReportingFolder">Any valid ZalneZa.Repository.Metadata.Objects.ReportingFolder</value>
		/// <remarks>
		/// <b>XRM Table Definition:</b>
		/// <para>'PFolderReport'.'idrPFolderReportParent'</para>
		/// 
		/// <b>XRM Description:</b>
		/// <para><img src="XRMIcon255.ico" />The parent Folder of this Sub-Folder - [The parent Folder is required]</para>
		/// </remarks>
		/// <example>
		/// The following code shows how to read this property.
		/// <code>
		/// // Retrieve this property value
		/// var value = obj.ReportingParentFolder;
		/// </code>
		/// The following code shows how to set this property. Save the changes using <see cref="Repository.Save">Repository.Save</see> or <see cref="DataObjectBase.Update">DataObjectBase.Update</see>.
		/// <code>
		/// // Set this property value
		/// obj.ReportingParentFolder = (ReportingFolder)value;
		/// </code>
		/// </example>
		public ReportingFolder ReportingParentFolder
		{
			get
			{
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDReportingParentFolder);
				return ReportingFolders.GetOrSelect(Repository, id, true);
			}
			set
			{
				if (value != null)
				{
					// Both repositories must be the very same instance. An equal but separate
					// repository still throws. A null value throws ArgumentNullException before
					// this check.
					if (ReferenceEquals(Repository, value.Repository))
					{
						IDReportingParentFolder = value.Id;
					}
					else
					{
						throw new InconsistentMemberPropertyException(GetType(), 
							InconsistentMemberPropertyException.Property.Root, 
							ReportingFolder.ObjectType, Repository.Registration.Id, 
							value.Repository.Registration.Id);
					}
				}
				else
				{
					throw new ArgumentNullException("ReportingParentFolder");
				}
			}
		}

		/// <summary>
		/// The parent <see cref="ZalneZa.Repository.Metadata.Objects.Reporting"/> of this Folder.
		/// </summary>
		public Reporting Reporting
		{
			get
			{
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDReporting);
				return Reportings.GetOrSelect(Repository, id, true);
			}
		}

		/// <summary>
		/// The order of this child relative to other children of the same parent
		/// If no order was set the folders are sorted by name (Category first then Pages)
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown if value is set to null.</exception>
		/// <exception cref="MemberPropertyOutOfRangeException">Thrown when attempting to set a property beyond its range.</exception>
        /// <value type="Double">Any double value between 0 and 1E+307.</value>
        /// <remarks>
        /// <b>XRM Table Definition:</b>
        /// <para>'PFolderReport'.'floatChildOrder'</para>
        /// 
        /// <b>XRM Description:</b>
        /// <para><img src="XRMIcon255.ico" />The order of this child relative to other children of the same parent</para>
        /// <para>If no order was set the folders are sorted by name (Category first then Pages)</para>
        /// </remarks>
		/// <example>
		/// The following code shows how to read this property.
		/// <code>
		/// // Retrieve this property value
		/// var value = obj.ChildOrder;
		/// </code>
		/// The following code shows how to set this property. Save the changes using <see cref="Repository.Save">Repository.Save</see> or <see cref="DataObjectBase.Update">DataObjectBase.Update</see>.
		/// <code>
		/// // Set this property value
		/// obj.ChildOrder = (Double)value;
		/// </code>
		/// </example>
		public Double ChildOrder
		{
			get { return GetValue<Double>(ObjectType.Properties.ChildOrder); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ChildOrder, value, "ChildOrder");
				SetValue<Double>(ObjectType.Properties.ChildOrder, value);
			}
		}

		/// <summary>
		/// ID of <see cref="ProjectSharedString"/> containing localized value of <see cref="Name"/>.
		/// </summary>
		public ObjectId ProjectNameSharedStringID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString, value); }
		}

		/// <summary>
		/// <see cref="ProjectSharedString"/> containing localized value of <see cref="Name"/>.
		/// </summary>
		/// <remarks>
		/// The value is null if this property is not used.
		/// </remarks>
		/// <exception cref="InconsistentMemberPropertyException">Thrown, if <paramref name="value"/> does not belong to the same <see cref="Repository">Repository</see>.</exception>
		public ProjectSharedString ProjectNameSharedString
		{
			get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString), true); }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectNameSharedString, value, "ProjectNameSharedString");
				// A null value is allowed here and clears the reference. The same holds for the
				// other optional references below.
				ObjectId val = value != null ? value.Id : null;
				SetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString, val);
			}
		}

		/// <summary>
		/// The parent Reporting of this Folder - for places that the Reporting is the parent of the Folder
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown if value is set to null.</exception>
        /// <value type="ObjectId">Any valid ObjectId.</value>
		/// <remarks>
		/// <b>XRM Table Definition:</b>
		/// <para>'PFolderReport'.'idrPReportInPReport'</para>
		/// 
		/// <b>XRM Description:</b>
		/// <para><img src="XRMIcon255.ico" />The parent Reporting of this Folder - for places that the Reporting is the parent of the Folder</para>
		/// </remarks>
		/// <example>
		/// The following code shows how to read this property.
		/// <code>
		/// // Retrieve this property value
		/// var value = obj.IDReporting;
		/// </code>
		/// The following code shows how to set this property. Save the changes using <see cref="Repository.Save">Repository.Save</see> or <see cref="DataObjectBase.Update">DataObjectBase.Update</see>.
		/// <code>
		/// // Set this property value
		/// obj.IDReporting = (ObjectId)value;
		/// </code>
		/// </example>
		public ObjectId IDReporting
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDReporting); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDReporting, value, "IDReporting");
				SetValue<ObjectId>(ObjectType.Properties.IDReporting, value);
				OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// ID of <see cref="ReportingPOVAreaBackground"/> holding the background image for the list command.
		/// </summary>
		/// <remarks>
		/// Property of the folder type
        /// </remarks>
		public ObjectId ReportingPOVAreaBackgroundID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingPOVAreaBackground); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDReportingPOVAreaBackground, value); }
		}

		/// <summary>
		/// <see cref="ReportingPOVAreaBackground"/> holding the background image for the list command.
		/// </summary>
		/// <remarks>
		/// The value is null if this property is not used.
		///
		/// Property of the folder type
        /// </remarks>
		/// <exception cref="InconsistentMemberPropertyException">Thrown, if <paramref name="value"/> does not belong to the same <see cref="Repository">Repository</see>.</exception>
		public ReportingPOVAreaBackground ReportingPOVAreaBackground
		{
			get { return ReportingPOVAreaBackgrounds.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDReportingPOVAreaBackground), true); }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDReportingPOVAreaBackground, value, "ReportingPOVAreaBackground");
				ObjectId val = value != null ? value.Id : null;
				SetValue<ObjectId>(ObjectType.Properties.IDReportingPOVAreaBackground, val);
			}
		}

		/// <summary>
		/// Is an adhoc Folder - used for H.o.R.
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown if value is set to null.</exception>
        /// <value type="Boolean"><c>true</c> or <c>false</c></value>
        /// <remarks>
        /// <b>XRM Table Definition:</b>
        /// <para>'PFolderReport'.'isAdhoc'</para>
        /// 
        /// <b>XRM Description:</b>
        /// <para><img src="XRMIcon255.ico" />Is an adhoc Folder - used for H.o.R.</para>
        /// </remarks>
		/// <example>
		/// The following code shows how to read this property.
		/// <code>
		/// // Retrieve this property value
		/// var value = obj.IsAdhoc;
		/// </code>
		/// The following code shows how to set this property. Save the changes using <see cref="Repository.Save">Repository.Save</see> or <see cref="DataObjectBase.Update">DataObjectBase.Update</see>.
		/// <code>
		/// // Set this property value
		/// obj.IsAdhoc = (Boolean)value;
		/// </code>
		/// </example>
		public Boolean IsAdhoc
		{
			get { return GetValue<Boolean>(ObjectType.Properties.IsAdhoc); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsAdhoc, value, "IsAdhoc");
				SetValue<Boolean>(ObjectType.Properties.IsAdhoc, value);
			}
		}

		/// <summary>
		/// Folder variables are editable by Users/Groups other than Owner - currently accessable only via Exec
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown if value is set to null.</exception>
        /// <value type="Boolean"><c>true</c> or <c>false</c></value>
        /// <remarks>
        /// <b>XRM Table Definition:</b>
        /// <para>'PFolderReport'.'isListDependent'</para>
        /// 
        /// <b>XRM Description:</b>
        /// <para><img src="XRMIcon255.ico" />Folder variables are editable by Users/Groups other than Owner - currently accessable only via Exec</para>
        /// </remarks>
		/// <example>
		/// The following code shows how to read this property.
		/// <code>
		/// // Retrieve this property value
		/// var value = obj.IsListDependent;
		/// </code>
		/// The following code shows how to set this property. Save the changes using <see cref="Repository.Save">Repository.Save</see> or <see cref="DataObjectBase.Update">DataObjectBase.Update</see>.
		/// <code>
		/// // Set this property value
		/// obj.IsListDependent = (Boolean)value;
		/// </code>
		/// </example>
		public Boolean IsListDependent
		{
			get { return GetValue<Boolean>(ObjectType.Properties.IsListDependent); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsListDependent, value, "IsListDependent");
				SetValue<Boolean>(ObjectType.Properties.IsListDependent, value);
			}
		}

		/// <summary>
		/// It is hidden from the Album for every users
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown if value is set to null.</exception>
        /// <value type="Boolean"><c>true</c> or <c>false</c></value>
        /// <remarks>
        /// <b>XRM Table Definition:</b>
        /// <para>'PFolderReport'.'isPrivate'</para>
        /// 
        /// <b>XRM Description:</b>
        /// <para><img src="XRMIcon255.ico" />It is hidden from the Album for every users</para>
        /// </remarks>
		/// <example>
		/// The following code shows how to read this property.
		/// <code>
		/// // Retrieve this property value
		/// var value = obj.IsPrivate;
		/// </code>
		/// The following code shows how to set this property. Save the changes using <see cref="Repository.Save">Repository.Save</see> or <see cref="DataObjectBase.Update">DataObjectBase.Update</see>.
		/// <code>
		/// // Set this property value
		/// obj.IsPrivate = (Boolean)value;
		/// </code>
		/// </example>
		public Boolean IsPrivate
		{
			get { return GetValue<Boolean>(ObjectType.Properties.IsPrivate); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsPrivate, value, "IsPrivate");
				SetValue<Boolean>(ObjectType.Properties.IsPrivate, value);
			}
		}

		/// <summary>
		/// The Folder is a Template and will be copied when the associated button is pressed in the Album
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown if value is set to null.</exception>
        /// <value type="Boolean"><c>true</c> or <c>false</c></value>
        /// <remarks>
        /// <b>XRM Table Definition:</b>
        /// <para>'PFolderReport'.'isTemplate'</para>
        /// 
        /// <b>XRM Description:</b>
        /// <para><img src="XRMIcon255.ico" />The Folder is a Template and will be copied when the associated button is pressed in the Album</para>
        /// </remarks>
		/// <example>
		/// The following code shows how to read this property.
		/// <code>
		/// // Retrieve this property value
		/// var value = obj.IsTemplate;
		/// </code>
		/// The following code shows how to set this property. Save the changes using <see cref="Repository.Save">Repository.Save</see> or <see cref="DataObjectBase.Update">DataObjectBase.Update</see>.
		/// <code>
		/// // Set this property value
		/// obj.IsTemplate = (Boolean)value;
		/// </code>
		/// </example>
		public Boolean IsTemplate
		{
			get { return GetValue<Boolean>(ObjectType.Properties.IsTemplate); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsTemplate, value, "IsTemplate");
				SetValue<Boolean>(ObjectType.Properties.IsTemplate, value);
			}
		}

		/// <summary>
		/// Value of the Reporting Folder Type Enumerator field
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown if value is set to null.</exception>
        /// <value type="EReportingFolderType">The ZalneZa.Repository.Metadata.Objects.EReportingFolderType value for ReportingFolderType field</value>
        /// <remarks>
        /// <b>XRM Table Definition:</b>
        /// <para>'PFolderReport'.'idtPFolderType'</para>
        /// 
        /// <b>XRM Description:</b>
        /// <para><img src="XRMIcon255.ico" />Value of the Reporting Folder Type Enumerator field</para>
        /// </remarks>
		/// <example>
		/// The following code shows how to read this property.
		/// <code>
		/// // Retrieve this property value
		/// var value = obj.ReportingFolderTypeEnum;
		/// </code>
		/// The following code shows how to set this property. Save the changes using <see cref="Repository.Save">Repository.Save</see> or <see cref="DataObjectBase.Update">DataObjectBase.Update</see>.
		/// <code>
		/// // Set this property value
		/// obj.ReportingFolderTypeEnum = (EReportingFolderType)value;
		/// </code>
		/// </example>
		public EReportingFolderType ReportingFolderTypeEnum
		{
			get
			{
				var id = GetValue<ObjectId>(ObjectType.Properties.IDReportingFolderType);
				// A missing type id maps to EReportingFolderType.Unknown instead of throwing,
				// unlike the ReportingFolderType getter, which throws EmptyMemberPropertyException
				// when the id is null or empty.
				return id != null ? ExtenderEReportingFolderType.Convert(id) : EReportingFolderType.Unknown;
			}
			set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDReportingFolderType, ExtenderEReportingFolderType.Id(value));
				// Changing the folder type can change which concrete subclass should represent
				// this row, so the instance is rebuilt right after the stored id changes. Setting
				// the id first matters because RecreateInstance reads ReportingFolderTypeID
				// through the factory call.
				RecreatedInstance = RecreateInstance();
			}
		}

		/// <summary>
		/// ID of <see cref="ReportingFolderType"/> associated with this <see cref="ReportingFolder"/>.
		/// </summary>
		public ObjectId ReportingFolderTypeID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingFolderType); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDReportingFolderType, value); }
		}

		/// <summary>
		/// <see cref="ReportingFolderType"/> associated with this <see cref="ReportingFolder"/>.
		/// </summary>
		/// <remarks>
		/// <see cref="ReportingFolder"/> childs may change based of this value. New folder can create only childs based of the root, their parent, existing child or plugins.
		/// </remarks>
		/// <exception cref="InconsistentMemberPropertyException">Thrown, if <paramref name="value"/> does not belong to the same <see cref="Repository">Repository</see>.</exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown, if no folder type is assigned.</exception>
		public ReportingFolderType ReportingFolderType
		{
			get
			{
				var id = GetValue<ObjectId>(ObjectType.Properties.IDReportingFolderType);
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingFolderType");
                }
				return ReportingFolderTypes.GetOrSelect(Repository, id, true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDReportingFolderType, value, "ReportingFolderType");
				// value.Id is read without a null check, so this relies on
				// ValidateObjectPropertyValue rejecting a null folder type.
				SetValue<ObjectId>(ObjectType.Properties.IDReportingFolderType, value.Id);
				// The same recreation as in ReportingFolderTypeEnum. The id must be written before
				// RecreateInstance runs, or the factory would build the instance for the old type.
				RecreatedInstance = RecreateInstance();
			}
		}

		/// <summary>
		/// ID of <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent"/> where this object's package is henas association.
		/// </summary>
		/// <remarks>
		/// Foreign key reference to related instance of <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent"/>.
		/// </remarks>
		public ObjectId ProjectContentID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value); }
		}

		/// <summary>
		/// <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent"/> where this object's package is henas association.
		/// </summary>
		/// <remarks>
		/// Foreign key reference to related instance of <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent"/>.
		/// </remarks>
		/// <exception cref="InconsistentMemberPropertyException">Thrown, if <paramref name="value"/> does not belong to the same <see cref="Repository">Repository</see>.</exception>
		public ProjectContent ProjectContent
		{
			get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true); }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				ObjectId val = value != null ? value.Id : null;
				SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, val);
			}
		}

		/// <summary>
		/// State of the associated <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent"/>
		/// </summary>
		/// <remarks>
		/// State defines how the underlaying <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent"/> can be changed through User Interface (when this object is accessed).
		/// </remarks>
		/// <exception cref="ArgumentNullException">Thrown if value is set to null.</exception>
		public ProjectContentState ProjectContentState
		{
			get { return (ProjectContentState) GetValue<Int32>(ObjectType.Properties.ProjectContentState); }
			set
			{
				// The enum is stored as its integer value and cast back when read. Any int can be
				// cast, so a stored value outside the enum is not rejected by the getter.
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int) value, "ProjectContentState");
				SetValue<Int32>(ObjectType.Properties.ProjectContentState, (int) value);
			}
		}

		/// <summary>
		/// ID of <see cref="ZalneZa.Repository.Metadata.Objects.ProjectSharedString"/> containing localized <see cref="Description"/>.
		/// </summary>
		public ObjectId ProjectDescSharedStringID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString, value); }
		}

		/// <summary>
		/// <see cref="ZalneZa.Repository.Metadata.Objects.ProjectSharedString"/> containing localized <see cref="Description"/>.
		/// </summary>
		/// <remarks>
		/// The value is null if this property is not used.
		/// </remarks>
		/// <exception cref="InconsistentMemberPropertyException">Thrown, if <paramref name="value"/> does not belong to the same <see cref="Repository">Repository</see>.</exception>
		public ProjectSharedString ProjectDescSharedString
		{
			get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString), true); }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectDescSharedString, value, "ProjectDescSharedString");
				ObjectId val = value != null ? value.Id : null;
				SetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString, val);
			}
		}

		/// <summary>
		/// If true, <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent"/> associated with this object is protected and cannot be modified.
		/// </summary>
		/// <remarks>
		/// This is a Meta-information attribute intended to be used only by Dorveren Content Management. User must have associated privilege to change this value.
		/// </remarks>
		/// <exception cref="ArgumentNullException">Thrown if value is set to null.</exception>
		public Boolean IsProjectContentProtected
		{
			get { return GetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}


        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                // Built again on every read from the current content, state and protection values,
                // so it never reflects an older state.
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

        /// <summary>
        /// The instance which is returned based on the Reporting Folder Type Enumerator field. Note changing this value dnferrs the object instatnce
        /// </summary>
        protected ReportingFolder RecreatedInstance { get; private set; }

        /// <summary>
        /// Recreates this object as the instance matching its <see cref="ReportingFolderTypeID"/>.
        /// </summary>
        protected ReportingFolder RecreateInstance()
        {
            // An object that is no longer valid cannot build a new instance. If its raw data is
            // marked as recreated, the instance made earlier is returned. Any other invalid state
            // throws InvalidMemberException, so this call is only safe on live or already
            // recreated objects.
            if (!IsValid)
            {
                if (RawData.CheckStatus(RawDataStatus.Recreated, false))
                {
                    return RecreatedInstance;
                }
                else
                {
                    throw new InvalidMemberException(GetType(), GetObjectType(), Id);
                }
            }

            // Outside a service context, with type-determinant recreation enabled, a new instance
            // matching the current ReportingFolderTypeID is built through the factory. Otherwise
            // this same object stays in use, so callers must not assume a different instance comes
            // back after the folder type changes.
            if (!RecreateTypeDeterminantInstance || RepositoryLibraryUserContext.IsService)
            {
                return this;
            }

            return RecreateInstance(() => Repository.Factory.CreateReportingFolder(Id, ReportingFolderTypeID));
        }

        /// <summary>
        /// This folder's <see cref="ReportingFolderPrint">children</see>
        /// </summary>
        public ReportingFolderPrints ReportingFolderPrints
        {
            get { return EnsureInitialized(ref _collReportingFolderPrints, () =>
                {
                    ReportingFolderPrints collection = null;
                    // A new object has no Id yet, so null is passed to EnsureInitialized and no
                    // collection is stored. Once the object has an Id, the next read creates the
                    // collection. The same guard appears in every child collection property below.
                    if (Id != null) // To prevent InvalidOperationException on EnsureInitailized for new objects
                    {
                        collection = Repository.Factory.CreateReportingFolderPrints(this, false);
                        // The child collection takes its partial-load state from this folder, so a
                        // partially loaded folder does not load full child data.
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // The filter value is the folder Id written in upper case. The same form
                        // is used for every child collection and in GetUserPermissions, so they
                        // match stored references in the same way.
                        collection.Init(ReportingFolderPrint.ObjectType.Properties.IDReportingFolder, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
        /// This folder's <see cref="ReportingPOV">children</see>
        /// </summary>
        public ReportingPOVs ReportingPOVs
        {
            get { return EnsureInitialized(ref _collReportingPOVs, () =>
                {
                    ReportingPOVs collection = null;
                    if (Id != null) // To prevent InvalidOperationException on EnsureInitailized for new objects
                    {
                        collection = Repository.Factory.CreateReportingPOVs(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ReportingPOV.ObjectType.Properties.IDReportingFolder, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
        /// This folder's <see cref="ReportingFolderUserPermission">children</see>
        /// </summary>
        public ReportingFolderUserPermissions ReportingFolderUserPermissions
        {
            get { return EnsureInitialized(ref _collReportingFolderUserPermissions, () =>
                {
                    ReportingFolderUserPermissions collection = null;
                    if (Id != null) // To prevent InvalidOperationException on EnsureInitailized for new objects
                    {
                        collection = Repository.Factory.CreateReportingFolderUserPermissions(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ReportingFolderUserPermission.ObjectType.Properties.IDFolderReport, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
        /// This folder's <see cref="ReportingFolderRolePermission">children</see>
        /// </summary>
        public ReportingFolderRolePermissions ReportingFolderRolePermissions
        {
            get { return EnsureInitialized(ref _collReportingFolderRolePermissions, () =>
                {
                    ReportingFolderRolePermissions collection = null;
                    if (Id != null) // To prevent InvalidOperationException on EnsureInitailized for new objects
                    {
                        collection = Repository.Factory.CreateReportingFolderRolePermissions(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ReportingFolderRolePermission.ObjectType.Properties.IDFolderReport, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
        /// This folder's <see cref="ReportingReport">children</see>
        /// </summary>
        public ReportingReports ReportingReports
        {
            get { return EnsureInitialized(ref _collReportingReports, () =>
                {
                    ReportingReports collection = null;
                    if (Id != null) // To prevent InvalidOperationException on EnsureInitailized for new objects
                    {
                        collection = Repository.Factory.CreateReportingReports(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Reports and subfolders point back to this folder through
                        // IDReportingParentFolder. Prints, POVs, permissions and settings use
                        // IDReportingFolder or IDFolderReport instead.
                        collection.Init(ReportingReport.ObjectType.Properties.IDReportingParentFolder, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
        /// This folder's <see cref="ReportingFolder">children</see>
        /// </summary>
        public ReportingFolders ReportingFolders
        {
            get { return EnsureInitialized(ref _collReportingFolders, () =>
                {
                    ReportingFolders collection = null;
                    if (Id != null) // To prevent InvalidOperationException on EnsureInitailized for new objects
                    {
                        collection = Repository.Factory.CreateReportingFolders(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ReportingFolder.ObjectType.Properties.IDReportingParentFolder, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
        /// This folder's <see cref="ReportingFolderRoleSetting">children</see>
        /// </summary>
        public ReportingFolderRoleSettings ReportingFolderRoleSettings
        {
            get { return EnsureInitialized(ref _collReportingFolderRoleSettings, () =>
                {
                    ReportingFolderRoleSettings collection = null;
                    if (Id != null) // To prevent InvalidOperationException on EnsureInitailized for new objects
                    {
                        collection = Repository.Factory.CreateReportingFolderRoleSettings(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ReportingFolderRoleSetting.ObjectType.Properties.IDFolderReport, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
        /// This folder's <see cref="ReportingFolderUserSetting">children</see>
        /// </summary>
        public ReportingFolderUserSettings ReportingFolderUserSettings
        {
            get { return EnsureInitialized(ref _collReportingFolderUserSettings, () =>
                {
                    ReportingFolderUserSettings collection = null;
                    if (Id != null) // To prevent InvalidOperationException on EnsureInitailized for new objects
                    {
                        collection = Repository.Factory.CreateReportingFolderUserSettings(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ReportingFolderUserSetting.ObjectType.Properties.IDFolderReport, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// The new-object defaults are a child order of 0, every flag false and content state
			// 0. Keys, name and type are not set here.
			data[ObjectType.Properties.ChildOrder.Index] = 0d;
			data[ObjectType.Properties.IsAdhoc.Index] = false;
			data[ObjectType.Properties.IsListDependent.Index] = false;
			data[ObjectType.Properties.IsPrivate.Index] = false;
			data[ObjectType.Properties.IsTemplate.Index] = false;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
	}
}
