/*
 * DashboardCatalogRolePermission is a data object that links a dashboard catalog role to a
 * permission. Its values live in RawData slots keyed by ObjectType properties. It implements
 * IPermissionRoleAudit by resolving the role, permission name and catalog through the stored IDs,
 * and by comparing current IDs with their previous values. ApplyCheckin hands that view to a
 * PermissionToRoleAuditor. It owns one child collection of registered role permissions. That
 * collection is built on first access through its property, then invalidated, unloaded, notified,
 * bulk-loaded and recursively saved through the overrides below. Cleanup drops it and invalidates
 * RawData. Setting DashboardCatalogRole re-binds the parent through OnObjectParentChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

using ZalneZa.Common;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

using AuditNS = ZalneZa.Repository.Metadata.Objects.Audit;
using Audit = ZalneZa.Repository.Metadata.Audit;
using Objects = ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Defines the dashboardCatalogRolePermission object (Generated Class)
	/// </summary>
    public class DashboardCatalogRolePermission : DataObjectBase, IPermissionRoleAudit
    {
        #region Member variables
        /// <summary>
        /// Stays null until the DashboardCatalogRoleRegisterredRolePermissions getter builds it.
        /// Cleanup, invalidation, unloading and notifications check for null, so they never force a
        /// load. AddChildObject with initializeCollection and LoadDataFromBulk go through the
        /// property, so they do create it.
        /// </summary>
        DashboardCatalogRegisterredRolePermissions _collRegisterredRolePermissions;
        #endregion

        #region IO
        internal override void ApplyCheckin(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, OperationResult databaseResult)
        {
            // The auditor reads this object through IPermissionRoleAudit. Because it runs before
            // base.ApplyCheckin, it sees the object's state as it stands before the base checkin.
            AuditNonSoa(new PermissionToRoleAuditor(this, Repository));
            base.ApplyCheckin(user, databaseResult);
        }

        IRoleAudit IPermissionRoleAudit.Role
        {
            get { return DashboardCatalogRole; }
        }

        string IPermissionRoleAudit.PermissionName
        {
            get { return Permission.Name; }
        }

        ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel IPermissionRoleAudit.SecurityLevel
        {
            get { return ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel.DashboardCatalog; }
        }

        string IPermissionRoleAudit.SecurityContext
        {
            // The context is reached through DashboardCatalogRole, so an empty role ID throws
            // EmptyMemberPropertyException here rather than returning null.
            get { return DashboardCatalogRole.DashboardCatalog.Name; }
        }

        Project IPermissionRoleAudit.Project
        {
            get { return DashboardCatalogRole.DashboardCatalog.Project; }
        }

        bool IPermissionRoleAudit.CheckPermissionChanged(out string previousName)
        {
            ObjectId previousValue;
            // CheckValueChanged reports whether IDPermission differs from its previous value and
            // outputs that previous ID. The previous ID is then resolved to a Permission so the
            // audit can name the old permission.
            if (RawData.CheckValueChanged(ObjectType.Properties.IDPermission, out previousValue))
            {
                previousName = Permissions.GetOrSelect(Repository, previousValue, true).Name;
                return true;
            }

            previousName = null;
            return false;
        }

        bool IPermissionRoleAudit.CheckRoleChanged(out IRoleAudit previousRole)
        {
            ObjectId previousValue;
            if (RawData.CheckValueChanged(ObjectType.Properties.IDRole, out previousValue))
            {
                // The previous role ID is resolved the same way and returned as an IRoleAudit, so
                // the audit can compare the old role with the current one.
                previousRole = DashboardCatalogRoles.GetOrSelect(Repository, previousValue, true);
                return true;
            }

            previousRole = null;
            return false;
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the DashboardCatalogRolePermission class.
        /// Do not use directly, use Repository.Factory.CreateDashboardCatalogRolePermission.
        /// </summary>
		protected internal DashboardCatalogRolePermission() : base() 
		{
		}
		#endregion
		
		#region ObjectDescriptor support

		
		#region ObjectType
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DashboardCatalogRolePermission ObjectType = ObjectDescriptors.DashboardCatalogRolePermission;
        #endregion

		/// <summary>
		/// Returns the ObjectDescriptor of this object.
		/// </summary>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}
		#endregion
		
		#region Object capacity, IOMode, Cleanup and Collection invalidation
		internal override int InitialCapacity
		{
			get	{ return 6;	}	
		}

		/// <summary>
		/// Clears all referenced collections to free their used RAM memory. This method gets called when the object is checked-in or otherwise unlocked.
		/// </summary>
		internal override void Cleanup()
		{
			#region Object databinding for shared collections and serializable collections

            #region Child collections

            // Dropping the reference means the next read of the property rebuilds the collection
            // from scratch.
            _collRegisterredRolePermissions = null;
            #endregion
			
			#endregion

			#region Eager-Loaded Collections 
			
			#endregion

			#region Collections in collections
			
			#endregion

			RawData.Invalidate();
		}

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            #region Object databinding for shared collections and serializable collections

            #region Child collections
            if(_collRegisterredRolePermissions != null) 
            {
                // The flags are forwarded unchanged, and only to a collection that has already
                // been built.
                _collRegisterredRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            #endregion

            #region Referenced collection
            #endregion

            #endregion

            #region Eager-Loaded Collections 
            #endregion
        }
        #endregion

        #region Lazy loading
        /// <summary>
        /// Clear all lazy-loaded properties to free their used RAM memory. This method gets called when the object is checked-in.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
			#region Object databinding for child collections

            #region Child collections
            if(_collRegisterredRolePermissions != null) 
            {
                // Only a collection that is already loaded is unloaded; a null field means there
                // is nothing to free.
                _collRegisterredRolePermissions.UnloadLazyProperties(true);
            }
            #endregion

			#endregion

			#region RAM memory cleanup for lazy properties
			#region Serializable properties loaded from database
			#endregion
			#endregion
        }
        #endregion

        #region Collection management
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();
            #region Object databinding for initialized child collections

            #region Object databinding for object-to-multiple-objects relationship child collections

            // A notification is forwarded only when the inserted object is a
            // DashboardCatalogRegisterredRolePermission and the collection already exists.
            // Otherwise it is dropped.
            if(_collRegisterredRolePermissions != null && objectType.Equals(ObjectDescriptors.DashboardCatalogRegisterredRolePermission))
			{
				_collRegisterredRolePermissions.OnObjectAdded(notification);
			}
            #endregion
			#endregion
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            #region Object databinding for initialized collections

            #region Object databinding for object-to-multiple-objects relationship child collections
            if(_collRegisterredRolePermissions != null && childObjectType.Equals(ObjectDescriptors.DashboardCatalogRegisterredRolePermission))
            {
                // A bulk insert carries only the child type, not the rows. The loaded collection
                // is therefore invalidated as a whole rather than updated item by item.
                _collRegisterredRolePermissions.Invalidate();
            }
            #endregion
            #endregion
        }

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
            ObjectDescriptor objectType = dataObject.GetObjectType();

            #region Object databinding for initialized child collections

            #region Object databinding for object-to-multiple-objects relationship child collections

            // The add goes ahead when the collection is already loaded or the caller asks for
            // initialization. In the second case, reading the property builds the collection
            // first. Any other object type returns false.
            if(objectType.Equals(ObjectDescriptors.DashboardCatalogRegisterredRolePermission) && (_collRegisterredRolePermissions != null || initializeCollection))
			{
				return DashboardCatalogRoleRegisterredRolePermissions.Add(dataObject);
			}
            #endregion
			#endregion
          
			return false;
		}
		#endregion
		
		#region IO
		/// <summary>
		/// Checks in the object, updates it in the database, forces the database IDs to be generated and releases all references to unused collections in order to free up RAM memory. Returns false when there is nothing to update.</summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) 
		{
			// An invalid object does nothing and reports success. Only checked-out or new objects
			// write their own data. If UpdateData returns false, the children are not touched.
			if(IsValid) 
			{
				if(IsCheckedout || IsNew) 
				{
					if(!UpdateData(throwException, immediateCheckin)) 
					{
						return false;
					} 
				}  
	 			
				#region Recursive update
                // Children are saved only when the collection was loaded. A failed child update
                // returns false for the whole call.
                if(_collRegisterredRolePermissions != null && !DashboardCatalogRoleRegisterredRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin)) 
                {
                    return false;
                }
				#endregion
			}				
			return true;
		}
		#endregion

		#region Parent management
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
            // A null parent counts as a match, so the check passes when no parent is given.
            if (parentObject == null) return true;
			#region Object databinding for object-to-multiple-objects relationships

			// The parent is matched only by the role ID, read for the given user. For example, a
			// role object whose Id equals the stored IDRole returns true.
			if(parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
			{
				return true;
			}
			#endregion
			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			#region Object databinding for object-to-multiple-objects relationships

			// Re-binding uses the role ID as the parent key, the same key IsMyParent compares
			// against.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
			#endregion
		}
		#endregion

		#region Data accessors for bulk
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			#region Object databinding for shared collections and serializable collections
			{
				// Bulk data is passed on only when it holds rows for the child type. Going through
				// the property creates the collection if it was not loaded.
				if(bulkData.ContainsKey(DashboardCatalogRegisterredRolePermission.ObjectType))
				{
					DashboardCatalogRoleRegisterredRolePermissions.LoadDataFromBulk(bulkData);
				}
			}
			#endregion
		}
		#endregion

		#region History
		/// <summary>
		/// Gets the history of this object.
		/// </summary>
		public DashboardCatalogRolePermissionHistories History
		{
			// A new history object is created on every read of this property.
			get { return Repository.Factory.CreateDashboardCatalogRolePermissionHistories(Repository, this); }
		}
		#endregion
		
		#region Properties

		#region System properties	
		#endregion

		#region DashboardCatalogRoleID
		/// <summary>
		/// Gets/Sets DashboardCatalogRoleID property.
		/// </summary>
		public ZalneZa.Common.ObjectId DashboardCatalogRoleID
		{
			get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole); }
			internal set { SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole, value); }
		}

		/// <summary>
		/// Gets/Sets DashboardCatalogRoleID property.
		/// </summary>
		public DashboardCatalogRole DashboardCatalogRole
		{
			get
			{
				var id = GetValue<ObjectId>(ObjectType.Properties.IDRole);
				// An empty role ID throws instead of returning null, so callers of the role getter
				// must have set the role first.
				if(ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DashboardCatalogRole");
				return DashboardCatalogRoles.GetOrSelect(Repository, id);
			}
			set
			{
				// The value is validated and its Id stored before the parent is re-bound. The
				// re-binding then reads the new IDRole under CurrentUser.
				ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
				SetValue<ObjectId>(ObjectType.Properties.IDRole, value.Id);

				OnObjectParentChanged(CurrentUser);
			}
		}

		#endregion

		#region PermissionID
		/// <summary>
		/// Gets/Sets PermissionID property.
		/// </summary>
		public ZalneZa.Common.ObjectId PermissionID
		{
			get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission); }
			internal set { SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission, value); }
		}

		/// <summary>
		/// Gets/Sets PermissionID property.
		/// </summary>
		public Permission Permission
		{
			get
			{
				var id = GetValue<ObjectId>(ObjectType.Properties.IDPermission);
				if(ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");
				return Permissions.GetOrSelect(Repository, id);
			}
			set
			{
				// Unlike the role setter, this setter does not re-bind the parent, because
				// IsMyParent compares only IDRole.
				ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
				SetValue<ObjectId>(ObjectType.Properties.IDPermission, value.Id);
			}
		}

		#endregion

		#region ProjectContentID

        public ZalneZa.Common.ObjectId ProjectContentID
        {
            get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent); }
            internal set { SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent, value); }
        }

        public ProjectContent ProjectContent
        {
            get
            {
                // Unlike the role and permission getters, this one does not check for an empty ID.
                // The raw ID is passed straight to ProjectContents.GetOrSelect.
                return ProjectContents.GetOrSelect(this.Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null ProjectContent is allowed and stores a null ID, which clears the link.
                ObjectId newValue = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, newValue);

            }
        }
		#endregion

		#region ProjectContentState
		
		/// <summary>
		/// Gets/Sets ProjectContentState property.
		/// </summary>
		public ProjectContentState ProjectContentState
		{
			// The state is stored as an int and cast back to the enum. New objects start at 0
			// through InitializeDefaultValues.
			get { return ( ProjectContentState )GetValue<int>(ObjectType.Properties.ProjectContentState); }
			set
			{
				ValidatePropertyValue( ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
                
			}
		}

		#endregion

		#region IsProjectContentProtected
		
		/// <summary>
		/// Gets/Sets IsProjectContentProtected property.
		/// </summary>
		public bool IsProjectContentProtected
		{
			get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}

		#endregion

        #region ContentObjectSetting
        internal override ContentObjectSetting ContentSetting
        {
            // Each read builds a new ContentObjectSetting and looks up ProjectContent again.
            get { return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected); }
        }
        #endregion

		#region RegisterredRolePermission

		/// <summary>
		/// Gets/Sets DashboardCatalogRoleRegisterredRolePermissions property.
		/// </summary>
		public DashboardCatalogRegisterredRolePermissions DashboardCatalogRoleRegisterredRolePermissions
		{
			get
			{
				return EnsureInitialized(ref _collRegisterredRolePermissions, () => 
				{
					DashboardCatalogRegisterredRolePermissions dashboardCatalogRegisterredRolePermissions = null;
						// When Id is null, the lambda creates no collection and returns null.
						if(Id != null)
						{
					dashboardCatalogRegisterredRolePermissions = Repository.Factory.CreateDashboardCatalogRegisterredRolePermissions(this, false);
                    // The child collection takes on this object's partial-loading flag, so
                    // children load the same way as their parent.
                    dashboardCatalogRegisterredRolePermissions.IsPartiallyLoaded = IsPartiallyLoaded;
                    // Children are selected where IDRolePerm equals this object's Id, passed as an
                    // uppercase string. For example, an Id whose string form is "ab" is passed as
                    // "AB".
                    dashboardCatalogRegisterredRolePermissions.Init(	DashboardCatalogRegisterredRolePermission.ObjectType.Properties.IDRolePerm, Id.ToString().ToUpper()
					);
							}
					return dashboardCatalogRegisterredRolePermissions;
				});
			}
		}

		#endregion
		#endregion

		#region Initialize default property values
		internal override void InitializeDefaultValues(ArrayList data)
		{

			// New objects start with state 0 and unprotected content. The slot positions come from
			// each property descriptor's Index.
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
		#endregion
	}
}
