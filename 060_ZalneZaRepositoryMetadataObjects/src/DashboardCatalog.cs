/*
 * Represents a dashboard catalog as a repository metadata object. Permission and role questions
 * are answered by base-class helpers, using the dashboard permission type or filtered data-layer
 * lookups. Six child collections are created lazily on first property access and kept in fields.
 * The invalidation, notification, bulk-load and update hooks act only on collections that have
 * already been loaded. Per-user setting values are resolved through a nested singleton factory
 * that caches effective settings per session. Saving a user setting writes it inside a transaction
 * and then replaces that cached entry, so later reads see the new value.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Cache;
using ZalneZa.Repository.Metadata.Exceptions;
using System.Linq;
using System.Threading.Tasks;
using ZalneZa.Repository.Contracts;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// DashboardCatalog
	/// </summary>
	public class DashboardCatalog : DataObjectPermissionsBase
	{
		public static readonly ObjectId BuiltInContentConnectionProviderId = new ObjectId("0D8B4BA3-10DE-48BE-B106-6CC8E23707D4");

		/// <summary>
		/// Static type description object
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DashboardCatalog ObjectType = ObjectDescriptors.DashboardCatalog;

		/// <summary>
		/// Lazily created child collections. Each stays null until its property getter runs, and
		/// Cleanup sets them back to null. The invalidation, unload, notification and update hooks
		/// below check for null so they only touch collections a caller has already loaded.
		/// </summary>
		private DashboardCatalogPreferredRoles _collDashboardCatalogPreferredRoles;
		private DashboardCatalogRoles _collDashboardCatalogRoles;
		private DashboardCatalogUserSettings _collDashboardCatalogUserSettings;
		private DashboardCatalogUserPermissions _collDashboardCatalogUserPermissions;
		private DashboardThemes _collDashboardThemes;
		private DashboardFolders _collDashboardFolders;

		/// <summary>
		/// Gets a dashboard catalog role collection containing roles that effectively apply to userOrGroup and this DashboardCatalog.
		/// </summary>
		/// <param name="userOrGroup"></param>
		/// <returns>Effective DashboardCatalog roles.</returns>
		public DashboardCatalogRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
		{
			// A null user or group gives null, not an empty collection.
			if (userOrGroup == null)
			{
				return null;
			}
			// The collection is created without a parent object. If the factory returns null, the
			// method returns null too.
			DashboardCatalogRoles result = Repository.Factory.CreateDashboardCatalogRoles(null, true);
			if (result != null)
			{
				// Role ids come from the data layer, keyed by this catalog's Id and the user or
				// group Id. The collection is filled from these ids and then marked read-only, so
				// callers cannot add to the effective set.
				List<ObjectId> modelRolesIds = Repository.Data.GetModelRoles(Authentication, Id, userOrGroup.Id);
				result.Init(modelRolesIds);
				result.IsReadOnly = true;
			}
			return result;
		}

		/// <summary>
		/// Gets a preferred DashboardCatalog role applicable to user and this DashboardCatalog.
		/// </summary>
		/// <param name="user"></param>
		/// <returns></returns>
		public DashboardCatalogRole GetPreferredRole(AuthorizationObject user)
		{
			// Looks up the single preferred-role row whose IDProjectOrModel is this catalog's Id
			// and whose IDAuthorizationObject is the user's Id. User must not be null, because its
			// Id is read without a check. With no matching row, or a null factory result, the
			// method returns null.
			DashboardCatalogPreferredRole result = null;
			DashboardCatalogPreferredRoles pref = this.Repository.Factory.CreateDashboardCatalogPreferredRoles(null, true);
			if (pref != null)
			{
				pref.Init(ObjectDescriptors.DashboardCatalogPreferredRole.Properties.IDProjectOrModel, Id.ToString(), ObjectDescriptors.DashboardCatalogPreferredRole.Properties.IDAuthorizationObject, user.Id.ToString());
				result = pref.GetOnlyOne();
			}
			return result != null ? result.DashboardCatalogRole : null;
		}

		/// <summary>
		///  Returns the effective permissions overview that applies to this DashboardCatalog for each of the authorizationObjects. 
		/// </summary>
		/// <param name="authorizationObjects"></param>
		/// <returns></returns>
		public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
		{
			// Passes the catalog Name to the base overview as its label.
			return base.GetEffectivePermissionsOverview(authorizationObjects, Name);
		}

		/// <summary>
		/// Returns the inherited permission overview that are in effect for this DashboardCatalog for the given authorizationObject
		/// </summary>
		/// <param name="authorizationObject"></param>
		/// <returns></returns>
		public List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
		{
			return base.GetInheritedPermissionsOverview(authorizationObject, Name);
		}

		/// <summary>
		/// Retrieve the DashboardCatalog permissions set that will effectively apply to the userOrGroup for this DashboardCatalog.
		/// </summary>
		/// <param name="userOrGroup">user or group to get the permissions for</param>
		/// <param name="whatIf">true if the permissions is for informational purposes, false if it is for checking if an operation on this DashboardCatalog is allowed to the user now</param>
		/// <returns>Effective user/group permissions.</returns>
		public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
		{
			return GetUserGroupPermissions(PermissionTypeID.DashboardPermission, userOrGroup, whatIf);
		}

		/// <summary>
		/// Retrieve the DashboardCatalog permissions in a specific role.
		/// </summary>
		/// <param name="role">Role to get the permissions for</param>
		/// <param name="whatIf">true if the permissions is for informational purposes, false if it is for checking if an operation on this DashboardCatalog is allowed to the user now</param>
		/// <returns>Permissions in the specified projectRole</returns>
		public Permissions GetEffectivePermissions(DashboardCatalogRole role, bool whatIf)
		{
			// The delegate lets the base check that the role belongs to this catalog: the role's
			// catalog Id must equal this Id.
			return GetRolePermissions(PermissionTypeID.DashboardPermission, role, delegate() { return role.DashboardCatalog.Id == Id; }, whatIf);
		}

		/// <summary>
		/// Finds an inherited permission from parent.
		/// </summary>
		/// <param name="permission">The permission to retrieve</param>
		/// <returns>True if user/group matches this object or any of its parents has the given permission; otherwise - false</returns>
		public bool GetInheritedPermission(Permission permission)
		{
			// A null permission answers false. Otherwise the check runs by the permission's Id.
			if (permission == null)
			{
				return false;
			}
			return GetInheritedPermission(permission.Id);
		}

		/// <summary>
		/// Finds an inherited permission type from parent.
		/// </summary>
		/// <param name="permissionId">The ID of the permission to retrieve</param>
		/// <returns>True if user/group matches this object or any of its parents has the given permission; otherwise - false</returns>
		public bool GetInheritedPermission(ObjectId permissionId)
		{
			return HasObjectPermission(PermissionTypeID.DashboardPermission, permissionId);
		}

		/// <summary>
		/// Reports the current permissions of the dashboard permission type only.
		/// </summary>
		public override IEnumerable<ObjectId> InheritedPermissions
		{
			get
			{
				return GetCurrentPermissions(PermissionTypeID.DashboardPermission);
			}
		}

		/// <summary>
		/// Builds a new list on each call. It names the two permission types this object takes part
		/// in: general object permissions and dashboard permissions.
		/// </summary>
		internal override IEnumerable<ObjectId> GetPermissionTypes()
		{
			return new List<ObjectId> { PermissionTypeID.ObjectPermission, PermissionTypeID.DashboardPermission };
		}

		/// <summary>
		/// Finds an inherited setting from parent.
		/// </summary>
		/// <param name="setting">Setting to get</param>
		/// <returns>Setting value that applies to this disconnected object</returns>
		public string GetInheritedSetting(Setting setting)
		{
			// A null setting gives null. Otherwise the value is resolved through the per-session
			// settings cache in GetEffectiveSettingValue.
			return (setting == null) ? null : GetEffectiveSettingValue(setting);
		}

		/// <summary>
		/// Finds an inherited settings from the parent.
		/// </summary>
		/// <param name="connection">Connection string to get</param>
		/// <returns>Connection string that applies to this disconnected object</returns>
		public ProjectContentConnectionSetting GetInheritedContentConnectionSetting(ProjectContentConnection connection)
		{
			// Resolution is done by the connection itself, with this catalog passed as the object
			// to resolve for.
			return (connection == null) ? null : connection.GetEffectiveSetting(this);
		}

		/// <summary>
		/// Retrieve dashboard folder by Id.
		/// </summary>
		/// <param name="folderId"></param>
		/// <returns></returns>
		public DashboardFolder SelectDashboardFolder(ObjectId folderId)
		{
			// Tries the cache first, filtered by what CurrentUser may see. If the cache answers,
			// the folder is returned only when it belongs to this catalog, and no database query
			// follows. For example, a cached folder whose catalog Id differs gives null. Only when
			// the cache does not answer is the folder queried by Id and by this catalog's Id.
			DashboardFolder df;
			if (Repository.Cache.GetObjectIfVisible(CurrentUser, folderId, out df))
			{
				if (df != null && df.DashboardCatalog != null && df.DashboardCatalog.Id == Id)
				{
					return df;
				}
			}
			else
			{
				DashboardFolders dashboardFolders = Repository.Factory.CreateDashboardFolders(null, true);
				if (dashboardFolders != null)
				{
					dashboardFolders.Init(ObjectDescriptors.DashboardFolder.Properties.Id, folderId.ToString(), ObjectDescriptors.DashboardFolder.Properties.IDDashboardCatalog, Id.ToString());
					return dashboardFolders.GetOnlyOne();
				}
			}
			return null;

		}
		/// <summary>
		/// Retrieve DashboardFolder by Name
		/// </summary>
		/// <param name="folderName"></param>
		/// <returns></returns>
		public DashboardFolder SelectDashboardFolder(string folderName)
		{
			// Name lookups skip the cache. A null or empty name returns null without querying. The
			// query filters on Name and this catalog's Id, and may match a folder at any nesting
			// level.
			if (!string.IsNullOrEmpty(folderName))
			{
				DashboardFolders dashboardFolders = Repository.Factory.CreateDashboardFolders(null, true);
				if (dashboardFolders != null)
				{
					dashboardFolders.Init(ObjectDescriptors.DashboardFolder.Properties.Name, folderName, ObjectDescriptors.DashboardFolder.Properties.IDDashboardCatalog, Id.ToString());
					return dashboardFolders.GetOnlyOne();
				}
			}
			return null;
		}

		/// <summary>
		/// Retrieve Dashboard by Id
		/// </summary>
		/// <param name="dashboardId"></param>
		/// <returns></returns>
		public Dashboard SelectDashboard(ObjectId dashboardId)
		{
			Dashboard dashboard;
			// On a cache answer, a non-null dashboard is returned without checking its parent,
			// unlike the folder lookup by id. Otherwise the query filters by Id and by the generic
			// parent-id property set to this catalog's Id.
			if (Repository.Cache.GetObjectIfVisible(CurrentUser, dashboardId, out dashboard))
			{
				if (dashboard != null)
				{
					return dashboard;
				}
			}
			else
			{
				Dashboards dashboards = Repository.Factory.CreateDashboards(null, true);
				if (dashboards != null)
				{
					dashboards.Init(ObjectDescriptors.Dashboard.Properties.Id, dashboardId.ToString(), ObjectProperties.UcParentIdProperty, Id.ToString());
					return dashboards.GetOnlyOne();
				}
			}
			return null;
		}

		/// <summary>
		/// Retrieve Dashboard by Name
		/// </summary>
		/// <param name="dashboardName"></param>
		/// <returns></returns>
		public Dashboard SelectDashboard(string dashboardName)
		{
			// A null or empty name returns null. Otherwise the query uses Name plus the generic
			// parent-id property, with no cache step.
			if (!string.IsNullOrEmpty(dashboardName))
			{
				Dashboards dashboards = Repository.Factory.CreateDashboards(null, true);
				if (dashboards != null)
				{
					dashboards.Init(ObjectDescriptors.Dashboard.Properties.Name, dashboardName, ObjectProperties.UcParentIdProperty, Id.ToString());
					return dashboards.GetOnlyOne();
				}
			}
			return null;
		}

		/// <summary>
		/// Writes an audit entry for this object usage
		/// </summary>
		public void AuditModelUsage()
		{
			// Audits against the owning Project, which is resolved from IDProject on each access.
			ApplicationUsageAudit.AuditModelUsage(Project, this);
		}

		#region Childs and Initializer

		internal override Boolean IsFirstTimeCheckinRecursive
		{
			get { return true; }
		}

		internal override void ExecuteOnInserted()
		{
			// On insertion, a catalog initializer is created and run before the base handling. It
			// stays reachable through Initializer until the first checkin from the Inserted state.
			Initializer = new Initializer.DashboardCatalogInitializer(this);
			Initializer.Initialize();
			base.ExecuteOnInserted();
		}

		internal override void ExecuteOnCheckedin(ObjectStatus oldStatus)
		{
			// The initializer is dropped only on the checkin that follows insertion. Checkins from
			// any other status leave the property as it is.
			if (oldStatus == ObjectStatus.Inserted)
			{
				Initializer = null;
			}
			base.ExecuteOnCheckedin(oldStatus);
		}

		/// <summary>
		/// Non-null only between ExecuteOnInserted and the first checkin from the Inserted state.
		/// </summary>
		internal Initializer.DashboardCatalogInitializer Initializer { get; private set; }

		#endregion

		#region Constructors

		protected internal DashboardCatalog()
		{

		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Retrieves identification name
		/// </summary>
		public override string IdentificationName
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}
		#endregion

		#region Public Methods

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		#endregion

		#region Collections of related objects
		internal override int InitialCapacity
		{
			get { return 8; }
		}

		protected override bool MakeNameUnique
		{
			get { return true; }
		}

		#region Invalidation
		/// <summary>
		/// Drops all six cached collections, so the next property access rebuilds each one with its
		/// filter, and then invalidates the raw property data.
		/// </summary>
		internal override void Cleanup()
		{
			_collDashboardCatalogPreferredRoles = null;
			_collDashboardCatalogRoles = null;
			_collDashboardCatalogUserSettings = null;
			_collDashboardCatalogUserPermissions = null;
			_collDashboardThemes = null;
			_collDashboardFolders = null;
			RawData.Invalidate();
		}

		/// <summary>
		/// Forwards the invalidation to loaded collections only. A collection that was never
		/// accessed stays null and is not created here.
		/// </summary>
		internal override void InvalidateCollections(Boolean recursive, Boolean keepPrivateData, InvalidationType invalidationType)
		{
			if (_collDashboardCatalogPreferredRoles != null)
			{
				_collDashboardCatalogPreferredRoles.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collDashboardCatalogRoles != null)
			{
				_collDashboardCatalogRoles.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collDashboardCatalogUserSettings != null)
			{
				_collDashboardCatalogUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collDashboardCatalogUserPermissions != null)
			{
				_collDashboardCatalogUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collDashboardThemes != null)
			{
				_collDashboardThemes.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collDashboardFolders != null)
			{
				_collDashboardFolders.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

		/// <summary>
		/// Same null-guarded pattern as invalidation: only collections already built have their
		/// unchanged lazy properties unloaded.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collDashboardCatalogPreferredRoles != null)
			{
				_collDashboardCatalogPreferredRoles.UnloadLazyProperties(true);
			}
			if (_collDashboardCatalogRoles != null)
			{
				_collDashboardCatalogRoles.UnloadLazyProperties(true);
			}
			if (_collDashboardCatalogUserSettings != null)
			{
				_collDashboardCatalogUserSettings.UnloadLazyProperties(true);
			}
			if (_collDashboardCatalogUserPermissions != null)
			{
				_collDashboardCatalogUserPermissions.UnloadLazyProperties(true);
			}
			if (_collDashboardThemes != null)
			{
				_collDashboardThemes.UnloadLazyProperties(true);
			}
			if (_collDashboardFolders != null)
			{
				_collDashboardFolders.UnloadLazyProperties(true);
			}
		}
		#endregion

		/// <summary>
		/// The child's type descriptor picks the one loaded collection that receives the inserted
		/// object. If that collection has not been built yet, the notification is ignored here, and
		/// the collection is built with its filter when it is first accessed.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var descr = notification.ObjectTypePacket.Unwrap();
			if (_collDashboardCatalogPreferredRoles != null && descr.Equals(ObjectDescriptors.DashboardCatalogPreferredRole))
			{
				_collDashboardCatalogPreferredRoles.OnObjectAdded(notification);
			}
			else if (_collDashboardCatalogRoles != null && descr.Equals(ObjectDescriptors.DashboardCatalogRole))
			{
				_collDashboardCatalogRoles.OnObjectAdded(notification);
			}
			else if (_collDashboardCatalogUserSettings != null && descr.Equals(ObjectDescriptors.DashboardCatalogUserSetting))
			{
				_collDashboardCatalogUserSettings.OnObjectAdded(notification);
			}
			else if (_collDashboardCatalogUserPermissions != null && descr.Equals(ObjectDescriptors.DashboardCatalogUserPermission))
			{
				_collDashboardCatalogUserPermissions.OnObjectAdded(notification);
			}
			else if (_collDashboardThemes != null && descr.Equals(ObjectDescriptors.DashboardTheme))
			{
				_collDashboardThemes.OnObjectAdded(notification);
			}
			else if (_collDashboardFolders != null && descr.Equals(ObjectDescriptors.DashboardFolder))
			{
				_collDashboardFolders.OnObjectAdded(notification);
			}
		}

		/// <summary>
		/// A bulk insert of one child type invalidates the matching loaded collection as a whole,
		/// instead of adding items one by one. Unloaded collections are left alone.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			if (_collDashboardCatalogPreferredRoles != null && childObjectType.Equals(ObjectDescriptors.DashboardCatalogPreferredRole))
			{
				_collDashboardCatalogPreferredRoles.Invalidate(false, true);
			}
			else if (_collDashboardCatalogRoles != null && childObjectType.Equals(ObjectDescriptors.DashboardCatalogRole))
			{
				_collDashboardCatalogRoles.Invalidate(false, true);
			}
			else if (_collDashboardCatalogUserSettings != null && childObjectType.Equals(ObjectDescriptors.DashboardCatalogUserSetting))
			{
				_collDashboardCatalogUserSettings.Invalidate(false, true);
			}
			else if (_collDashboardCatalogUserPermissions != null && childObjectType.Equals(ObjectDescriptors.DashboardCatalogUserPermission))
			{
				_collDashboardCatalogUserPermissions.Invalidate(false, true);
			}
			else if (_collDashboardThemes != null && childObjectType.Equals(ObjectDescriptors.DashboardTheme))
			{
				_collDashboardThemes.Invalidate(false, true);
			}
			else if (_collDashboardFolders != null && childObjectType.Equals(ObjectDescriptors.DashboardFolder))
			{
				_collDashboardFolders.Invalidate(false, true);
			}
		}

		/// <summary>
		/// A child is added only when its collection already exists or initializeCollection is
		/// true. In the second case, reading the property creates the collection through
		/// EnsureInitialized. The check short-circuits, so with a null field and false the getter
		/// is never called, nothing is loaded, and the result is false. Children of any other type
		/// also return false.
		/// </summary>
		internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
		{
			ObjectDescriptor descr = dataObject.GetObjectType();
			if (descr.Equals(ObjectDescriptors.DashboardCatalogPreferredRole))
			{
				return (_collDashboardCatalogPreferredRoles != null || initializeCollection) && DashboardCatalogPreferredRoles.Add(dataObject);
			}
			else if (descr.Equals(ObjectDescriptors.DashboardCatalogRole))
			{
				return (_collDashboardCatalogRoles != null || initializeCollection) && DashboardCatalogRoles.Add(dataObject);
			}
			else if (descr.Equals(ObjectDescriptors.DashboardCatalogUserSetting))
			{
				return (_collDashboardCatalogUserSettings != null || initializeCollection) && DashboardCatalogUserSettings.Add(dataObject);
			}
			else if (descr.Equals(ObjectDescriptors.DashboardCatalogUserPermission))
			{
				return (_collDashboardCatalogUserPermissions != null || initializeCollection) && DashboardCatalogUserPermissions.Add(dataObject);
			}
			else if (descr.Equals(ObjectDescriptors.DashboardTheme))
			{
				return (_collDashboardThemes != null || initializeCollection) && DashboardThemes.Add(dataObject);
			}
			else if (descr.Equals(ObjectDescriptors.DashboardFolder))
			{
				return (_collDashboardFolders != null || initializeCollection) && DashboardFolders.Add(dataObject);
			}
			return false;
		}

		/// <summary>
		/// An invalid object returns true without doing anything. A checked-out or new object saves
		/// its own data first. Children then update in a fixed order, and the first failure returns
		/// false, so later collections are skipped. The roles collection updates whenever it is
		/// loaded, even if recursive is false. The other five update only when recursive is true.
		/// </summary>
		internal override Boolean PerformUpdate(Boolean recursive, Boolean throwException, Boolean immediateCheckin)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
					{
						return false;
					}
				}

				if (recursive && _collDashboardCatalogPreferredRoles != null)
				{
					if (!_collDashboardCatalogPreferredRoles.UpdateChilds(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}
				if (_collDashboardCatalogRoles != null)
				{
					if (!_collDashboardCatalogRoles.UpdateChilds(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}
				if (recursive && _collDashboardCatalogUserSettings != null)
				{
					if (!_collDashboardCatalogUserSettings.UpdateChilds(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}
				if (recursive && _collDashboardCatalogUserPermissions != null)
				{
					if (!_collDashboardCatalogUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}
				if (recursive && _collDashboardThemes != null)
				{
					if (!_collDashboardThemes.UpdateChilds(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}
				if (recursive && _collDashboardFolders != null)
				{
					if (!_collDashboardFolders.UpdateChilds(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// A null parent always counts as this object's parent. Otherwise the parent must have the
		/// IDProject value that the given user sees in raw data.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
				return true;
			}
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Re-links this object to the project whose id the given user sees in raw data.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
		}

		/// <summary>
		/// For each child type present as a key, the collection getter runs (creating the
		/// collection if needed) and receives the whole bulk dictionary. Types missing from the
		/// dictionary are not touched and not created.
		/// </summary>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
		{
			if (bulkData.ContainsKey(DashboardCatalogPreferredRole.ObjectType))
			{
				DashboardCatalogPreferredRoles.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(DashboardCatalogRole.ObjectType))
			{
				DashboardCatalogRoles.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(DashboardCatalogUserSetting.ObjectType))
			{
				DashboardCatalogUserSettings.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(DashboardCatalogUserPermission.ObjectType))
			{
				DashboardCatalogUserPermissions.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(DashboardTheme.ObjectType))
			{
				DashboardThemes.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(DashboardFolder.ObjectType))
			{
				DashboardFolders.LoadDataFromBulk(bulkData);
			}
		}

		#endregion

		#region Data Properties

		/// <summary>
		/// History collection containing versions and log information for this object.
		/// </summary>
		public DashboardCatalogHistories History
		{
			// A new history collection is created on every access. It is not cached in a field.
			get { return Repository.Factory.CreateDashboardCatalogHistories(Repository, this); }
		}

		/// <summary>
		/// Gets or sets the project ID (IDProject)
		/// </summary>
		public ObjectId IDProject
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDProject);
			}
			set
			{
				// The order matters. The value is validated, then stored, then the parent change
				// is applied. Applying it before SetValue would re-link using the old project id.
				ValidatePropertyValue(ObjectType.Properties.IDProject, value, ObjectType.Properties.IDProject.Name);
				SetValue(ObjectType.Properties.IDProject, value);
				OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Gets the project object (IDProject)
		/// </summary>
		public Project Project
		{
			get
			{
				// The project is resolved from the stored id through Projects.GetOrSelect on each
				// read.
				return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject));
			}
		}

		/// <summary>
		/// Gets or sets the name of the DashboardCatalog
		/// </summary>
		public String Name
		{
			get
			{
				return GetValue<String>(ObjectType.Properties.Name);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, ObjectType.Properties.Name.Name);
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		/// <summary>
		/// Gets or sets the description of the DashboardCatalog
		/// </summary>
		public String Description
		{
			get
			{
				return GetValue<String>(ObjectType.Properties.Description);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, ObjectType.Properties.Description.Name);
				SetValue(ObjectType.Properties.Description, value);
			}
		}

		/// <summary>
		/// Gets or sets the UpgradeVersion
		/// </summary>
		public Int32 UpgradeVersion
		{
			get
			{
				return GetValue<Int32>(ObjectType.Properties.UpgradeVersion);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.UpgradeVersion, value, ObjectType.Properties.UpgradeVersion.Name);
				SetValue(ObjectType.Properties.UpgradeVersion, value);
			}
		}

		/// <summary>
		/// Gets or sets the project content ID (IDProjectContent)
		/// </summary>
		public ObjectId ProjectContentID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
			}
			internal set
			{
				// The internal setter stores the raw id without the validation the public setters
				// perform.
				SetValue(ObjectType.Properties.IDProjectContent, value);
			}
		}

		/// <summary>
		/// Gets or sets the project content object (IDProjectContent)
		/// </summary>
		public ProjectContent ProjectContent
		{
			get
			{
				return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
			}
			set
			{
				// The object is validated and then only its Id is stored. Assigning null stores a
				// null id.
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				ObjectId objectId = value != null ? value.Id : null;
				SetValue(ObjectType.Properties.IDProjectContent, objectId);
			}
		}

		/// <summary>
		/// Gets or sets the project content state
		/// </summary>
		public ProjectContentState ProjectContentState
		{
			get
			{
				// Stored as Int32 and cast to the enum. The setter casts back before validation
				// and storage. New objects start at 0 via InitializeDefaultValues.
				return (ProjectContentState)GetValue<Int32>(ObjectType.Properties.ProjectContentState);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (Int32)value, ObjectType.Properties.ProjectContentState.Name);
				SetValue(ObjectType.Properties.ProjectContentState, (Int32)value);
			}
		}

		/// <summary>
		/// Gets or sets the is project content protected
		/// </summary>
		public Boolean IsProjectContentProtected
		{
			get
			{
				return GetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, ObjectType.Properties.IsProjectContentProtected.Name);
				SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}

		internal override ContentObjectSetting ContentSetting
		{
			// Built fresh on each read from the current content object, state and protection flag.
			// ProjectContent itself is resolved through GetOrSelect.
			get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
		}
		#endregion

		#region Child Collections
		/// <summary>
		/// Preferred roles of authorization objects for this DashboardCatalog
		/// </summary>
		public DashboardCatalogPreferredRoles DashboardCatalogPreferredRoles
		{
			get
			{
				// EnsureInitialized stores the built collection in the field. While Id is null,
				// the factory returns null and no collection is created. The collection takes this
				// catalog as its parent, copies IsPartiallyLoaded, and filters IDProjectOrModel by
				// the upper-cased Id string. The other per-catalog collections below follow the
				// same pattern.
				return EnsureInitialized(ref _collDashboardCatalogPreferredRoles, () =>
				{
					DashboardCatalogPreferredRoles result = null;
					if (Id != null)
					{
						result = Repository.Factory.CreateDashboardCatalogPreferredRoles(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						result.Init(DashboardCatalogPreferredRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
					}
					return result;
				});
			}
		}

		/// <summary>
		/// Roles of authorization objects (i.e. user or group) in relation to this DashboardCatalog
		/// </summary>
		public DashboardCatalogRoles DashboardCatalogRoles
		{
			get
			{
				return EnsureInitialized(ref _collDashboardCatalogRoles, () =>
				{
					DashboardCatalogRoles result = null;
					if (Id != null)
					{
						result = Repository.Factory.CreateDashboardCatalogRoles(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						result.Init(DashboardCatalogRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
					}
					return result;
				});
			}
		}

		/// <summary>
		/// User specific settings of this DashboardCatalog
		/// </summary>
		public DashboardCatalogUserSettings DashboardCatalogUserSettings
		{
			get
			{
				return EnsureInitialized(ref _collDashboardCatalogUserSettings, () =>
				{
					DashboardCatalogUserSettings result = null;
					if (Id != null)
					{
						result = Repository.Factory.CreateDashboardCatalogUserSettings(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						result.Init(DashboardCatalogUserSetting.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
					}
					return result;
				});
			}
		}

		/// <summary>
		/// User specific permissions of this DashboardCatalog
		/// </summary>
		public DashboardCatalogUserPermissions DashboardCatalogUserPermissions
		{
			get
			{
				return EnsureInitialized(ref _collDashboardCatalogUserPermissions, () =>
				{
					DashboardCatalogUserPermissions result = null;
					if (Id != null)
					{
						result = Repository.Factory.CreateDashboardCatalogUserPermissions(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						result.Init(DashboardCatalogUserPermission.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
					}
					return result;
				});
			}
		}

		/// <summary>
		/// Themes of this DashboardCatalog
		/// </summary>
		public DashboardThemes DashboardThemes
		{
			get
			{
				return EnsureInitialized(ref _collDashboardThemes, () =>
				{
					DashboardThemes result = null;
					if (Id != null)
					{
						result = Repository.Factory.CreateDashboardThemes(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						// Themes are keyed by IDDashboardCatalog, not by the IDProjectOrModel used
						// for roles and settings.
						result.Init(DashboardTheme.ObjectType.Properties.IDDashboardCatalog, Id.ToString().ToUpper());
					}
					return result;
				});
			}
		}

		public DashboardFolders DashboardFolders
		{
			get
			{
				return EnsureInitialized(ref _collDashboardFolders, () =>
				{
					DashboardFolders result = null;
					if (Id != null)
					{
						// Only top-level folders are included: the folder's catalog id must equal
						// this Id and its parent-folder id must be null. Nested folders are
						// reached through SelectDashboardFolder, which filters on the catalog
						// alone.
						SelectionFilter dashboardCatalogIdFilter = new SelectionFilter(DashboardFolder.ObjectType.Properties.IDDashboardCatalog, CompareLogic.Equal, Id).And(new SelectionFilter(DashboardFolder.ObjectType.Properties.IDDashboardParentFolder, NullCompareLogic.IsNull));
						result = Repository.Factory.CreateDashboardFolders(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						result.Init(dashboardCatalogIdFilter);
					}
					return result;
				});
			}
		}
		#endregion

		#region Private and Protected Methods

		/// <summary>
		/// Initializes the default values for all properties in the given DataBlock
		/// </summary>
		/// <remarks>
		/// This method is called during a NEW operation, a DELETE operation and after Update if ObjectStatus IsPartiallyRetrieved
		/// </remarks>
		/// <param name="data">Data Block containing Properties that have to be initialized with a default value</param>
		internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{
			// Only these four slots get defaults: empty Name, zero UpgradeVersion, zero content
			// state and not protected. IDProject, Description and IDProjectContent are left as
			// they are in the block.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.UpgradeVersion.Index] = 0;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Creates user specific setting and saves it.
		/// </summary>
		/// <param name="setting">The setting to create.</param>
		/// <param name="value">The value to set.</param>
		/// <param name="checkin">if set to <c>true</c> user setting is checked in, otherwise - just updated in DB.</param>
		/// <returns></returns>
		public DashboardCatalogUserSetting CreateUserSettingValue(Setting setting, String value, Boolean checkin = false)
		{
			// Builds a new user setting for the current user, bound to this catalog's Id, and
			// saves it inside one transaction. If saving raises MemberAlreadyExistsException, a
			// row for this user, setting and catalog already exists. That row is selected and
			// updated instead, and it is returned. If the fallback lookup finds nothing, null is
			// returned.
			DashboardCatalogUserSettings userSettings = Repository.Factory.CreateDashboardCatalogUserSettings(this, true);
			if (userSettings == null)
			{
				// If the factory returns null, the method returns null before any transaction
				// starts.
				return null;
			}
			DashboardCatalogUserSetting userSetting = userSettings.Add();
			userSetting.AuthorizationObject = Metadata.User;
			userSetting.Setting = setting;
			userSetting.IDProjectOrModel = Id;
			using (ITransaction transaction = Metadata.BeginTransaction())
			{
				try
				{
					UpdateUserSettingValue(setting, userSetting, value, checkin);
				}
				catch (MemberAlreadyExistsException)
				{
					// Replaces the new, unsaved object with the stored row so that
					// UpdateUserSettingValue checks the row out before changing it.
					userSetting = SelectUserSetting(setting);
					if (userSetting != null)
					{
						UpdateUserSettingValue(setting, userSetting, value, checkin);
					}
				}
				// Commit runs after either path. Any other exception skips Commit, and the
				// transaction is disposed when the using block ends.
				transaction.Commit();
			}
			return userSetting;
		}

		/// <summary>
		/// Starts calculation of setting values for current user asynchronously.
		/// </summary>
		/// <returns></returns>
		public async Task CalculateEffectiveSettingsValuesAsync()
		{
			// Fills the per-session cache ahead of use. GetObjectsAsync below uses the
			// asynchronous data interface when the data layer offers it.
			await DashboardSettingFactory.Instance.GetCacheAsync(SessionData, this);
		}

		/// <summary>
		/// Starts calculation of setting values for current user synchronously.
		/// </summary>
		public void CalculateEffectiveSettingsValues()
		{
			DashboardSettingFactory.Instance.GetCache(SessionData, this);
		}

		/// <summary>
		/// Returns value of the given setting for current user in this dashboard.
		/// </summary>
		/// <param name="setting">The setting for which value to obtain.</param>
		/// <returns></returns>
		public string GetEffectiveSettingValue(Setting setting)
		{
			// Maps the resolved object to a string. A user setting or a role setting gives its
			// Value, and a plain Setting (the fallback) gives its DefaultValue. For example, a
			// cached user setting with Value "x" gives "x", while no cached entry gives
			// setting.DefaultValue. Any other object type gives null.
			DataObjectBase dashboardSetting = GetEffectiveSetting(setting);
			if (dashboardSetting == null)
			{
				return setting.DefaultValue;
			}
			if (dashboardSetting is DashboardCatalogUserSetting)
			{
				return (dashboardSetting as DashboardCatalogUserSetting).Value;
			}
			else if (dashboardSetting is DashboardCatalogRoleSetting)
			{
				return (dashboardSetting as DashboardCatalogRoleSetting).Value;
			}
			else if (dashboardSetting is Setting)
			{
				return (dashboardSetting as Setting).DefaultValue;
			}
			return null;
		}

		/// <summary>
		/// Returns the effective setting
		/// </summary>
		/// <param name="setting"></param>
		/// <returns></returns>
		public DataObjectBase GetEffectiveSetting(Setting setting)
		{
			ArgumentValidator.IsNotNull("setting", setting);
			// A null setting is rejected by the validator. When the session cache yields no object
			// for the setting's Id, the Setting itself is returned, so a non-null setting never
			// leads to a null result.
			return DashboardSettingFactory.Instance.GetCachedUserObject(SessionData, this, setting.Id) ?? setting;
		}

		private DashboardCatalogUserSetting SelectUserSetting(Setting setting)
		{
			// Narrows the query to this catalog, the given setting and the current user. Ids are
			// upper-cased strings, matching the form used in the collection filters above.
			SelectionFilter filter = new SelectionFilter(DashboardCatalogUserSetting.ObjectType.Properties.IDProjectOrModel, CompareLogic.Equal, Id.ToString().ToUpper());
			filter.And(DashboardCatalogUserSetting.ObjectType.Properties.IDSetting, CompareLogic.Equal, setting.Id.ToString().ToUpper());
			filter.And(DashboardCatalogUserSetting.ObjectType.Properties.IDAuthorizationObject, CompareLogic.Equal, Metadata.User.Id.ToString().ToUpper());
			DashboardCatalogUserSettings userSettings = Repository.Factory.CreateDashboardCatalogUserSettings(this, false);
			userSettings.Init(filter);
			return userSettings.GetOnlyOne();
		}

		private void UpdateUserSettingValue(Setting setting, DashboardCatalogUserSetting userSetting, String value, Boolean checkin)
		{
			// A stored setting must be checked out before it can change. A new one is saved
			// directly.
			if (!userSetting.IsNew)
			{
				userSetting.Checkout();
			}
			userSetting.Value = value;
			// With checkin, the change is checked in. Otherwise it is only updated in the
			// database.
			if (checkin)
			{
				userSetting.Checkin();
			}
			else
			{
				userSetting.Update();
			}
			// After the save, the cached entry for this setting is replaced, so
			// GetEffectiveSetting sees the new value without reloading the whole cache.
			DashboardSettingFactory.Instance.Replace(SessionData, this, setting.Id, new DashboardSetting(setting.Id, userSetting));
		}

		#endregion

		/// <summary>
		/// Supplies the data-access hooks used by UserObjectsFactory: one effective setting, all of
		/// them, or all of them asynchronously. It also turns typed rows into DashboardSetting
		/// entries keyed by setting id. The shared Instance serves every catalog, and each call
		/// passes the catalog as parent.
		/// </summary>
		private class DashboardSettingFactory: UserObjectsFactory<DashboardSetting, DataObjectBase, DashboardCatalog>
		{
			public static readonly DashboardSettingFactory Instance = new DashboardSettingFactory();

			protected override TypedObjectData GetObject(DashboardCatalog parent, ObjectId objectId)
			{
				// Fetches one effective setting for the parent catalog's Id and the requested
				// setting id.
				return parent.Repository.Data.GetEffectiveModelSetting(parent.Id, objectId);
			}
			protected override List<TypedObjectData> GetObjects(DashboardCatalog parent)
			{
				return parent.Repository.Data.GetEffectiveModelSettings(parent.Id);
			}
			protected override async Task<List<TypedObjectData>> GetObjectsAsync(DashboardCatalog parent)
			{
				// If the data layer does not implement the async interface, the call falls back to
				// the base implementation.
				IRepositoryAccessAsync asyncModel = parent.Repository.Data as IRepositoryAccessAsync;
				if (asyncModel == null)
				{
					return await base.GetObjectsAsync(parent);
				}
				else
				{
					return await asyncModel.GetEffectiveModelSettingsAsync(parent.Id);
				}
			}
			protected override DashboardSetting CreateObject(DashboardCatalog parent, ObjectId userObjectId, TypedObjectData data)
			{
				// The row's descriptor decides the wrapper. User and role setting rows both read
				// the setting id from their own IDSetting slot and build the matching object from
				// the row data. Rows of any other type give null.
				var descr = data.ObjectTypePacket.Unwrap();
				if (descr == ObjectDescriptors.DashboardCatalogUserSetting)
				{
					ObjectId settingId = (ObjectId)data.Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDSetting.Index];
					var userSetting = parent.Repository.Factory.CreateDashboardCatalogUserSetting(userObjectId).TryInitObjectData(data.Data);
					return new DashboardSetting(settingId, userSetting);
				}
				else if (descr == ObjectDescriptors.DashboardCatalogRoleSetting)
				{
					ObjectId settingId = (ObjectId)data.Data[ObjectDescriptors.DashboardCatalogRoleSetting.Properties.IDSetting.Index];
					var userSetting = parent.Repository.Factory.CreateDashboardCatalogRoleSetting(userObjectId).TryInitObjectData(data.Data);
					return new DashboardSetting(settingId, userSetting);
				}
				return null;
			}
			/// <summary>
			/// A placeholder that records the setting id with no data object attached.
			/// </summary>
			protected override DashboardSetting CreateNullObject(DashboardCatalog parent, ObjectId id)
			{
				return new DashboardSetting(id, null);
			}
			protected override IEnumerable<ObjectId> GetAvailableObjects(DashboardCatalog parent)
			{
				// Every setting id known to the repository is a candidate entry for the cache.
				return parent.Repository.Settings.Select(s => s.Id);
			}
		}

		/// <summary>
		/// Pairs a setting id with the user or role setting that resolved for it, or with null for
		/// the placeholder.
		/// </summary>
		private class DashboardSetting : IdProvider<DataObjectBase>
		{
			public DashboardSetting(ObjectId settingId, DataObjectBase dataObject)
				: base(settingId, dataObject)
			{
			}
		}
	}
}
