/*
 * Represents the link between a visual-framework role and a permission as a repository data
 * object, storing the role id in IDRole and the permission id in IDPermission. The role is the
 * parent, so IsMyParent, OnObjectParentChanged and the VisualFrameworkRole setter all work from
 * IDRole. One child collection of registered role permissions is built on first access and cached.
 * The lifecycle overrides act on that collection only once it exists, except the bulk loader,
 * which goes through the getter. On check-in the object audits itself through a
 * PermissionToRoleAuditor, and it implements IPermissionRoleAudit to expose the role, the
 * permission and their earlier values.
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
	/// VisualFrameworkRolePermission object
	/// 
	/// </summary>
	public class VisualFrameworkRolePermission
		: DataObjectBase, 
		IPermissionRoleAudit
	{
		#region Generated_PrivateFields
        /// <summary>
        /// Cached child collection; it is null until first access or after Cleanup, and the
        /// lifecycle methods check it for null before use.
        /// </summary>
        private VisualFrameworkRegisterredRolePermissions _collRegisterredRolePermissions;

        #endregion

		#region Generated_ChildObjects

        #endregion

        #region ApplyCheckin
        internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
        {
            // The auditor is built on this object and runs before base.ApplyCheckin, so anything
            // it reads from the IPermissionRoleAudit members is read ahead of the base check-in.
            AuditNonSoa(new PermissionToRoleAuditor(this, Repository));
            base.ApplyCheckin(user, databaseResult);
        }
        #endregion

        #region ApplyChild

        #endregion

        #region IPermissionRoleAudit Members

        IRoleAudit IPermissionRoleAudit.Role
        {
            // Returns the parent through the VisualFrameworkRole getter, which throws when IDRole
            // is empty; the role object itself serves as the IRoleAudit.
            get { return VisualFrameworkRole; }
        }

        string IPermissionRoleAudit.PermissionName
        {
            // Resolves the permission by id, so it throws EmptyMemberPropertyException when
            // IDPermission is empty.
            get { return Permission.Name; }
        }

        AuditSecurityLevel IPermissionRoleAudit.SecurityLevel
        {
            get { return AuditSecurityLevel.VisualFramework; }
        }

        string IPermissionRoleAudit.SecurityContext
        {
            // Takes two lookups, first the role and then its framework, and either lookup throws
            // if its stored id is empty.
            get { return VisualFrameworkRole.VisualFramework.Name; }
        }

		Project IPermissionRoleAudit.Project
        {
            get { return VisualFrameworkRole.VisualFramework.Project; }
        }
		
		bool IPermissionRoleAudit.CheckPermissionChanged(out string previousName)
        {
            ObjectId previousPermissionId;
            // When RawData reports that IDPermission changed, the earlier id is looked up and its
            // Name returned through previousName. Example: a link moved from permission A to
            // permission B yields A's name and true. With no change, previousName is null and the
            // result is false.
            if (RawData.CheckValueChanged(ObjectType.Properties.IDPermission, out previousPermissionId))
            {
                previousName = Permissions.GetOrSelect(Repository, previousPermissionId, true).Name;
                return true;
            }
            previousName = null;
            return false;
        }

        bool IPermissionRoleAudit.CheckRoleChanged(out IRoleAudit previousRole)
        {
            ObjectId previousRoleId;
            // Same pattern for the role: a changed IDRole yields the earlier role object, loaded
            // through VisualFrameworkRoles.GetOrSelect, which is returned as the IRoleAudit;
            // otherwise the result is null and false.
            if (RawData.CheckValueChanged(ObjectType.Properties.IDRole, out previousRoleId))
            {
                previousRole = VisualFrameworkRoles.GetOrSelect(Repository, previousRoleId, true);
                return true;
            }
            previousRole = null;
            return false;
        }


        #endregion


        #region Generated_Constructor
		/// <summary>
		/// protected Constructor
		/// </summary>
		protected internal VisualFrameworkRolePermission() 
		{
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
			get { return 6; }
		}

        #endregion

		#region Generated_Cleanup
        /// <summary>
		/// Forces the object to be fully reloaded on the next get or set value
        /// </summary>
		internal override void Cleanup()
		{
            // Drops the cached collection and invalidates RawData, so later access goes back
            // through the collection getter and a reload of the field values.
            _collRegisterredRolePermissions = null;
			RawData.Invalidate();
		}
		#endregion

		#region Generated_RecursiveCallMethods
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			// Forwards the flags only if the collection has been created.
			if (_collRegisterredRolePermissions != null)
			{
				_collRegisterredRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collRegisterredRolePermissions != null)
			{
				_collRegisterredRolePermissions.UnloadLazyProperties(true);
			}
		}
		#endregion

		#region Generated_ChildEvents
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var childType = notification.ObjectTypePacket.Unwrap();
			// A notification reaches the collection only if the collection exists and the type is
			// a registered role permission; anything else is dropped.
			if (_collRegisterredRolePermissions != null && childType.Equals(ObjectDescriptors.VisualFrameworkRegisterredRolePermission))
			{
				_collRegisterredRolePermissions.OnObjectAdded(notification);
			}
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			// Invalidates the collection non-recursively with private data kept, instead of adding
			// the inserted objects one by one.
			if (_collRegisterredRolePermissions != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkRegisterredRolePermission))
			{
				_collRegisterredRolePermissions.Invalidate(false, true, InvalidationType.Normal);
			}
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor dataObjectType = dataObject.GetObjectType();
			// When the collection is not yet created and initializeCollection is false, &&
			// short-circuits and false is returned without creating it; every other child type
			// returns false.
			if (dataObjectType.Equals(ObjectDescriptors.VisualFrameworkRegisterredRolePermission))
			{
				return ((_collRegisterredRolePermissions != null || initializeCollection) && VisualFrameworkRoleRegisterredRolePermissions.Add(dataObject));
			}
			return false;
		}
		#endregion

		#region Generated_PerformUpdate
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// An invalid object reports true untouched. The object's own data is written only when
			// it is checked out or new, and a failed write returns false before the child
			// collection is updated.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
					{
						return false;
					}
				}
				if (_collRegisterredRolePermissions != null && !_collRegisterredRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin))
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
			// A null parent counts as a match; otherwise the parent's Id must equal the IDRole
			// value read for the user.
			if (parentObject == null)
            {
                return true;
            }
			else 
			{
				if (parentObject.Id == (RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole)))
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
			// Applies the role id currently stored, so this must run after IDRole has been
			// written, as the VisualFrameworkRole setter does.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
		}
		#endregion

		#region Generated_LoadFromBulk
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			// The getter creates the collection if needed, and the collection then receives the
			// whole bulk dictionary; when the type is absent, the collection stays uncreated.
			if (bulkData.ContainsKey(VisualFrameworkRegisterredRolePermission.ObjectType))
			{
				VisualFrameworkRoleRegisterredRolePermissions.LoadDataFromBulk(bulkData);
			}
		}
		#endregion

		#region Generated_Services

		public VisualFrameworkRolePermissionHistories History
		{
			get
			{
				// Calls the factory on every read; the result is not kept in a field.
				return Repository.Factory.CreateVisualFrameworkRolePermissionHistories(Repository, this);
			}
		}

		#endregion

		#region Generated_FieldProperties

		#region VisualFrameworkRoleID
		/// <summary>
                /// Gets the value for VisualFrameworkRoleID - The unique ID of the parent visual framework role.  (MSI: IDRole)
		/// </summary>

		public ObjectId VisualFrameworkRoleID
		{
			get
			{
                // Raw role id, returned even when null or empty; the internal setter stores it
                // without validation or parent-change handling.
                return GetValue<ObjectId>(ObjectType.Properties.IDRole);
			}
			internal set
			{
                SetValue(ObjectType.Properties.IDRole, value);
			}
		}
		#endregion

        #region VisualFrameworkRole
        /// <summary>
        /// Gets the object reference for VisualFrameworkRoleID - The unique ID of the parent visual framework role. (MSI: IDRole)
        /// </summary>

        public VisualFrameworkRole VisualFrameworkRole
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDRole);
                if (ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkRole");
                return VisualFrameworkRoles.GetOrSelect(Repository, id, true);
            }
            set
            {
                // Validates the value, stores the new role id, then calls OnObjectParentChanged,
                // which reads the id just stored.
                ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
                SetValue(ObjectType.Properties.IDRole, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }
        #endregion

        #region PermissionID

		public ObjectId PermissionID
		{
			get
			{
                return GetValue<ObjectId>(ObjectType.Properties.IDPermission);
			}
			internal set
			{
                SetValue(ObjectType.Properties.IDPermission, value);
			}
		}
		#endregion

        #region Permission
        /// <summary>
        /// Gets the object reference for PermissionID
        /// </summary>

        public Permission Permission
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDPermission);
                // Same empty-id check as the role getter. The Permission setter does not call
                // OnObjectParentChanged, since the permission is not the parent that IsMyParent
                // checks.
                if (ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");
                return Permissions.GetOrSelect(Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
                SetValue(ObjectType.Properties.IDPermission, value.Id);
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
                // No empty-id check is made: the stored id, even null, goes straight to
                // ProjectContents.GetOrSelect, and the setter accepts null and clears the id.
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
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
                // The state is held as an int and cast to the enum; it defaults to 0 in
                // InitializeDefaultValues.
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
                // Built on each read from the current values, resolving ProjectContent every time.
                return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }
		#endregion

		#region Generated_ChildCollectionsProperties
        #region VisualFrameworkRoleRegisterredRolePermissions
        /// <summary>
        /// Gets the child objects for VisualFrameworkRoleRegisterredRolePermissions
        /// </summary>
        public VisualFrameworkRegisterredRolePermissions VisualFrameworkRoleRegisterredRolePermissions
        {
            get
            {
                // The factory delegate returns null when this object has no Id. Otherwise it
                // creates the collection, copies IsPartiallyLoaded, and initializes it with
                // IDRolePerm and this object's Id in upper case. The key field is therefore
                // IDRolePerm rather than the IDRole used by the role's collections.
                return EnsureInitialized<VisualFrameworkRegisterredRolePermissions>(ref _collRegisterredRolePermissions, delegate()
                    {
                        VisualFrameworkRegisterredRolePermissions result = null;
                        if (Id != null)
                        {
                            result = Repository.Factory.CreateVisualFrameworkRegisterredRolePermissions(this, false);
                            result.IsPartiallyLoaded = IsPartiallyLoaded;
                            result.Init(VisualFrameworkRegisterredRolePermission.ObjectType.Properties.IDRolePerm, Id.ToString().ToUpper());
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
             // Only content state and protection get defaults; there is no Name slot as on the
             // role, and the role and permission ids are left as passed in.
             data[(ObjectType.Properties.ProjectContentState).Index] = 0;
             data[(ObjectType.Properties.IsProjectContentProtected).Index] = default(Boolean);

        }
        #endregion

		#region Generated_OMClassDescriptor
		/// <summary>
		/// Dataobject Type Descriptor, cached descriptor to the VisualFrameworkRolePermission type descriptor
		/// </summary>
		public new static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkRolePermission ObjectType = ObjectDescriptors.VisualFrameworkRolePermission;
        #endregion
    }
}
