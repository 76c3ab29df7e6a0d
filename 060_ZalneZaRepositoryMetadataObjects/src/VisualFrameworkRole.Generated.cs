/*
 * Represents a role within a visual framework as a repository data object, whose field values live
 * in RawData and are read and written through the property descriptors of ObjectType. Three child
 * collections (authorization objects, settings and permissions) are built on first access through
 * EnsureInitialized and cached in private fields. The lifecycle overrides act only on collections
 * that are already cached: invalidation, lazy-property unloading, child notifications, adding
 * children and updates. The bulk loader is the exception, because it goes through the public
 * getters. The role's parent is the visual framework whose id is stored in IDProjectOrModel, and
 * on check-in the role audits itself through a RoleAuditor built on its IRoleAudit implementation.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Audit;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Repository.Metadata.Objects.Audit;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// VisualFrameworkRole object
	/// 
	/// </summary>
	public class VisualFrameworkRole
		: DataObjectBase, 
		IRoleAudit
	{
		#region Generated_PrivateFields
        /// <summary>
        /// Cached child collections; null means not yet created or dropped by Cleanup, and the null
        /// checks in the lifecycle methods below depend on that.
        /// </summary>
        private VisualFrameworkRoleAuthorizationObjects _collRoleAuthorizationObjects;
        private VisualFrameworkRoleSettings _collVisualFrameworkRoleSettings;
        private VisualFrameworkRolePermissions _collRolePermissions;

        #endregion

		#region Generated_ChildObjects

        #endregion

        #region ApplyCheckin
        internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
        {
            // The RoleAuditor is built on this object and runs before base.ApplyCheckin, so
            // anything it reads from the IRoleAudit members, such as CheckNameChanged, is read
            // ahead of the base check-in.
            AuditNonSoa(new RoleAuditor(this, Repository));
            base.ApplyCheckin(user, databaseResult);
        }
        #endregion

        #region ApplyChild

        #endregion

        #region IRoleAudit Members

        AuditSecurityLevel IRoleAudit.SecurityLevel
        {
            // Role audits are tagged at the visual-framework level regardless of the role's data.
            get { return AuditSecurityLevel.VisualFramework; }
        }

        string IRoleAudit.SecurityContext
        {
            // Resolves the parent through the VisualFramework getter, so it throws
            // EmptyMemberPropertyException when IDProjectOrModel is null or empty.
            get { return VisualFramework.Name; }
        }

		Project IRoleAudit.Project
        {
            // Goes through VisualFramework as well, with the same lookup and the same exception
            // for an empty parent id.
            get { return VisualFramework.Project; }
        }

		bool IRoleAudit.CheckNameChanged(out string previousName)
        {
            // Relies on RawData change tracking for the Name property; when the result is true,
            // previousName receives the earlier value.
            return RawData.CheckValueChanged(ObjectType.Properties.Name, out previousName);
        }

        #endregion


        #region Generated_Constructor
		/// <summary>
		/// protected Constructor
		/// </summary>
		protected internal VisualFrameworkRole() 
		{
        }

        /// <summary>
        /// Identifying Name
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                // The identifying name is the stored Name value, so renaming the role changes it.
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }

		#endregion

		#region Generated_GetObjectType
		/// <summary>
		/// Get Object Type
		/// </summary>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		#endregion


		#region Generated_DataEntity_Extensions

		internal override int InitialCapacity
		{
			get { return 8; }
		}

        /// <summary>
        /// Turns on the base class's name-uniqueness handling for this type; the handling itself
        /// belongs to DataObjectBase.
        /// </summary>
        protected override bool MakeNameUnique
        {
            get { return true; }
        }

        #endregion

		#region Generated_Cleanup
        /// <summary>
		/// Forces the object to be fully reloaded on the next get or set value
        /// </summary>
		internal override void Cleanup()
		{
            // Dropping the cached collections sends later access back through the
            // EnsureInitialized path in the collection getters, and RawData.Invalidate does the
            // same for the field values.
            _collRoleAuthorizationObjects = null;
            _collVisualFrameworkRoleSettings = null;
            _collRolePermissions = null;
			RawData.Invalidate();
		}
		#endregion

		#region Generated_RecursiveCallMethods
		/// <summary>
		/// Passes the invalidation flags unchanged to each collection that has been created; a
		/// collection that was never created is skipped, because there is no object to call.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collRoleAuthorizationObjects != null)
			{
				_collRoleAuthorizationObjects.Invalidate(recursive, keepPrivateData, invalidationType);
			}
            if (_collVisualFrameworkRoleSettings != null)
            {
                _collVisualFrameworkRoleSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collRolePermissions != null)
            {
                _collRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
		}

		/// <summary>
		/// Asks each created collection to unload its lazy properties with true; uncreated
		/// collections are skipped.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collRoleAuthorizationObjects != null)
			{
				_collRoleAuthorizationObjects.UnloadLazyProperties(true);
			}
            if (_collVisualFrameworkRoleSettings != null)
            {
                _collVisualFrameworkRoleSettings.UnloadLazyProperties(true);
            }
            if (_collRolePermissions != null)
            {
                _collRolePermissions.UnloadLazyProperties(true);
            }
		}
		#endregion

		#region Generated_ChildEvents
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// The notification carries its type as a packet, and unwrapping it yields the
			// descriptor compared below. The else-if chain routes it to at most one collection. A
			// notification is ignored if its collection is not yet created or if its type matches
			// none of the three.
			var childType = notification.ObjectTypePacket.Unwrap();
			if (_collRoleAuthorizationObjects != null && childType.Equals(ObjectDescriptors.VisualFrameworkRoleAuthorizationObject))
			{
				_collRoleAuthorizationObjects.OnObjectAdded(notification);
			}
			else if (_collVisualFrameworkRoleSettings != null && childType.Equals(ObjectDescriptors.VisualFrameworkRoleSetting))
			{
				_collVisualFrameworkRoleSettings.OnObjectAdded(notification);
			}
			else if (_collRolePermissions != null && childType.Equals(ObjectDescriptors.VisualFrameworkRolePermission))
			{
				_collRolePermissions.OnObjectAdded(notification);
			}
		}

		/// <summary>
		/// For a bulk insert, the matching created collection is invalidated non-recursively with
		/// private data kept, rather than being handed the individual objects; at most one
		/// collection is touched.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			if (_collRoleAuthorizationObjects != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkRoleAuthorizationObject))
			{
				_collRoleAuthorizationObjects.Invalidate(false, true, InvalidationType.Normal);
			}
			else if (_collVisualFrameworkRoleSettings != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkRoleSetting))
			{
				_collVisualFrameworkRoleSettings.Invalidate(false, true, InvalidationType.Normal);
			}
			else if (_collRolePermissions != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkRolePermission))
			{
				_collRolePermissions.Invalidate(false, true, InvalidationType.Normal);
			}
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// Example: for a VisualFrameworkRoleSetting, with _collVisualFrameworkRoleSettings
			// null and initializeCollection false, && short-circuits and the method returns false
			// without calling the getter. With initializeCollection true, the getter creates the
			// collection and the result is whatever Add returns. Any other child type returns
			// false.
			ObjectDescriptor dataObjectType = dataObject.GetObjectType();
			if (dataObjectType.Equals(ObjectDescriptors.VisualFrameworkRoleAuthorizationObject))
			{
				return ((_collRoleAuthorizationObjects != null || initializeCollection) && VisualFrameworkRoleAuthorizationObjects.Add(dataObject));
			}
			else if (dataObjectType.Equals(ObjectDescriptors.VisualFrameworkRoleSetting))
			{
				return ((_collVisualFrameworkRoleSettings != null || initializeCollection) && VisualFrameworkRoleSettings.Add(dataObject));
			}
			else if (dataObjectType.Equals(ObjectDescriptors.VisualFrameworkRolePermission))
			{
				return ((_collRolePermissions != null || initializeCollection) && VisualFrameworkRolePermissions.Add(dataObject));
			}
			return false;
		}
		#endregion

		#region Generated_PerformUpdate
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// An invalid object is skipped entirely and still reports true. The object's own data
			// is written only when it is checked out or new, and a failed write returns false
			// before any child collection is updated.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
					{
						return false;
					}
				}
				// Child collections are updated in field order, and the first failure stops the
				// rest; only created collections take part. The settings collection is updated
				// only when recursive is true, while the other two are updated either way.
				if (_collRoleAuthorizationObjects != null && !_collRoleAuthorizationObjects.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
                if (recursive && _collVisualFrameworkRoleSettings != null && !_collVisualFrameworkRoleSettings.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }
                if (_collRolePermissions != null && !_collRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }
			}
			return true;
		}
		#endregion

		#region Generated_ParentHandlers
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent is accepted as a match; otherwise the parent's Id is compared with the
			// IDProjectOrModel value read for the given user.
			if (parentObject == null)
            {
                return true;
            }
			else 
			{
				if (parentObject.Id == (RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel)))
                {
                    return true;
                }
				else
				{
					return false;
				}
			}
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Reads the stored parent id for the user and hands it to ApplyParentChanges; the
			// VisualFramework setter calls this after writing the new id.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
		}
		#endregion

		#region Generated_LoadFromBulk
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			// Each branch goes through a public getter, so a collection is created here when the
			// bulk data holds its type. Types absent from the dictionary leave their collection
			// untouched and uncreated. Each collection receives the whole dictionary.
			if (bulkData.ContainsKey(VisualFrameworkRoleAuthorizationObject.ObjectType))
			{
				VisualFrameworkRoleAuthorizationObjects.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(VisualFrameworkRoleSetting.ObjectType))
			{
				VisualFrameworkRoleSettings.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(VisualFrameworkRolePermission.ObjectType))
			{
				VisualFrameworkRolePermissions.LoadDataFromBulk(bulkData);
			}
		}
		#endregion

		#region Generated_Services

		public VisualFrameworkRoleHistories History
		{
			get
			{
				// Not cached: every read calls the factory again with the repository and this
				// role, and the result is not stored in a field.
				return Repository.Factory.CreateVisualFrameworkRoleHistories(Repository, this);
			}
		}

		#endregion

		#region Generated_FieldProperties

		#region VisualFrameworkID
		/// <summary>
                /// Gets the value for VisualFrameworkID - The unique ID of the project to which this object belongs.  (MSI: IDProject)
		/// </summary>

		public ObjectId VisualFrameworkID
		{
			get
			{
                // Raw parent id. Unlike the VisualFramework getter, this returns null or empty ids
                // as they are. The internal setter writes the id without validation or
                // parent-change handling.
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
			}
			internal set
			{
                SetValue(ObjectType.Properties.IDProjectOrModel, value);
			}
		}
		#endregion

        #region VisualFramework
        /// <summary>
        /// Gets the object reference for VisualFrameworkID - The unique ID of the project to which this object belongs. (MSI: IDProject)
        /// </summary>

        public VisualFramework VisualFramework
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
                // An unset parent id is treated as an error here rather than returned as null, so
                // the audit members that go through this getter throw as well.
                if (ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFramework");
                return VisualFrameworks.GetOrSelect(Repository, id, true);
            }
            set
            {
                // The order is validate, store the id, then call OnObjectParentChanged. That last
                // call reads RawData, so calling it before SetValue would apply the old parent id.
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "VisualFramework");
                SetValue(ObjectType.Properties.IDProjectOrModel, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }
        #endregion

        #region Name
        /// <summary>
                /// Gets the value for Name - The name of the role. (MSI: Name)
		/// </summary>

		public string Name
		{
			get
			{
                return GetValue<string>(ObjectType.Properties.Name);
			}
			set
			{
                // The value is validated against the Name property descriptor before SetValue
                // stores it; Description, ChildOrder and the content properties follow the same
                // pattern.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue(ObjectType.Properties.Name, value);
			}
		}
		#endregion

        #region Description
        /// <summary>
                /// Gets the value for Description - The description for the role. (MSI: Desc)
		/// </summary>

		public string Description
		{
			get
			{
                return GetValue<string>(ObjectType.Properties.Description);
			}
			set
			{
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue(ObjectType.Properties.Description, value);
			}
		}
		#endregion

        #region ChildOrder

        public double? ChildOrder
		{
			get
			{
                return GetValue<double?>(ObjectType.Properties.ChildOrder);
			}
			set
			{
                ValidatePropertyValue<double>(ObjectType.Properties.ChildOrder, value, "ChildOrder");
                SetValue<double?>(ObjectType.Properties.ChildOrder, value);
			}
		}
		#endregion

        #region ProjectContentID
        /// <summary>
                /// Gets the value for ProjectContentID - The unique ID of the content item to which this object is assigned.  (MSI: IDProjectContent)
		/// </summary>

		public ObjectId ProjectContentID
		{
			get
			{
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
			}
			internal set
			{
                SetValue(ObjectType.Properties.IDProjectContent, value);
			}
		}
		#endregion

        #region ProjectContent
        /// <summary>
        /// Gets the object reference for ProjectContentID - The unique ID of the content item to which this object is assigned. (MSI: IDProjectContent)
        /// </summary>

        public ProjectContent ProjectContent
        {
            get
            {
                // Unlike VisualFramework, this getter makes no empty-id check: the stored id, null
                // included, goes straight to ProjectContents.GetOrSelect.
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null content object is allowed and clears the stored id to null.
                ObjectId projectContentId = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, projectContentId);
            }
        }
        #endregion

        #region ProjectContentState
        /// <summary>
                /// Gets the value for ProjectContentState - The current state of this object.  (MSI: ProjContentState)
		/// </summary>

		public ProjectContentState ProjectContentState
		{
			get
			{
                // The state is held as an int in RawData and cast to and from the enum;
                // InitializeDefaultValues sets it to 0 for a new object.
                return (ProjectContentState)(GetValue<int>(ObjectType.Properties.ProjectContentState));
			}
			set
			{
                ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}
		#endregion

        #region IsProjectContentProtected
        /// <summary>
                /// Gets the value for IsProjectContentProtected - Indicates whether this object is protected within the content package. If True, the object is not overwritten when the content package is imported.  (MSI: ProjContentIsProtected)
		/// </summary>

		public bool IsProjectContentProtected
		{
			get
			{
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
			}
			set
			{
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}
		#endregion

        internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            get
            {
                // Built anew on each read from the three content properties, so it reflects
                // current values, and each read resolves ProjectContent through GetOrSelect.
                return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }
		#endregion

		#region Generated_ChildCollectionsProperties
        #region VisualFrameworkRoleAuthorizationObjects
        /// <summary>
        /// Gets the child objects for VisualFrameworkRoleAuthorizationObjects
        /// </summary>
        public VisualFrameworkRoleAuthorizationObjects VisualFrameworkRoleAuthorizationObjects
        {
            get
            {
                // EnsureInitialized takes the cache field by reference together with a factory
                // delegate. The delegate returns null when this object has no Id. Otherwise it
                // gets a collection from the repository factory, copies IsPartiallyLoaded to it,
                // and initializes it with the child type's IDRole property and this role's Id as
                // upper-case text.
                return EnsureInitialized<VisualFrameworkRoleAuthorizationObjects>(ref _collRoleAuthorizationObjects, delegate()
                    {
                        VisualFrameworkRoleAuthorizationObjects result = null;
                        if (Id != null)
                        {
                            result = Repository.Factory.CreateVisualFrameworkRoleAuthorizationObjects(this, false);
                            result.IsPartiallyLoaded = IsPartiallyLoaded;
                            result.Init(VisualFrameworkRoleAuthorizationObject.ObjectType.Properties.IDRole, Id.ToString().ToUpper());
                        }
                        return result;
                    });
            }
        }

        #endregion

        #region VisualFrameworkRoleSettings
        /// <summary>
        /// Gets the child objects for VisualFrameworkRoleSettings
        /// </summary>
        public VisualFrameworkRoleSettings VisualFrameworkRoleSettings
        {
            get
            {
                // Same pattern as the authorization objects, keyed on the setting type's IDRole
                // property.
                return EnsureInitialized<VisualFrameworkRoleSettings>(ref _collVisualFrameworkRoleSettings, delegate()
                    {
                        VisualFrameworkRoleSettings result = null;
                        if (Id != null)
                        {
                            result = Repository.Factory.CreateVisualFrameworkRoleSettings(this, false);
                            result.IsPartiallyLoaded = IsPartiallyLoaded;
                            result.Init(VisualFrameworkRoleSetting.ObjectType.Properties.IDRole, Id.ToString().ToUpper());
                        }
                        return result;
                    });
            }
        }

        #endregion

        #region VisualFrameworkRolePermissions
        /// <summary>
        /// Gets the child objects for VisualFrameworkRolePermissions
        /// </summary>
        public VisualFrameworkRolePermissions VisualFrameworkRolePermissions
        {
            get
            {
                // Same pattern again, keyed on the permission type's IDRole property.
                return EnsureInitialized<VisualFrameworkRolePermissions>(ref _collRolePermissions, delegate()
                    {
                        VisualFrameworkRolePermissions result = null;
                        if (Id != null)
                        {
                            result = Repository.Factory.CreateVisualFrameworkRolePermissions(this, false);
                            result.IsPartiallyLoaded = IsPartiallyLoaded;
                            result.Init(VisualFrameworkRolePermission.ObjectType.Properties.IDRole, Id.ToString().ToUpper());
                        }
                        return result;
                    });
            }
        }

        #endregion
		#endregion

        #region Generated_InitializeDefaultValues
        internal override void InitializeDefaultValues(ArrayList data)
        {
             // Only these three slots get defaults, each indexed by its property descriptor's
             // Index: an empty Name, state 0 and not protected. All other slots in data are left
             // as passed in.
             data[(ObjectType.Properties.Name).Index] = string.Empty;
             data[(ObjectType.Properties.ProjectContentState).Index] = 0;
             data[(ObjectType.Properties.IsProjectContentProtected).Index] = default(Boolean);

        }
        #endregion

		#region Generated_OMClassDescriptor
		/// <summary>
		/// Dataobject Type Descriptor, cached descriptor to the VisualFrameworkRole type descriptor
		/// </summary>
		public new static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkRole ObjectType = ObjectDescriptors.VisualFrameworkRole;
        #endregion
    }
}
