/*
 * Represents one permission assignment: a dashboard folder, a catalog role and a system
 * permission, plus exported-content fields. Getters and setters read and write raw values through
 * GetValue and SetValue. Reference properties turn ids into repository objects through the
 * matching collection's GetOrSelect. The folder, role and permission getters throw
 * EmptyMemberPropertyException when their id is null or empty. The folder id is the parent link:
 * IsMyParent compares it with a candidate parent, and setting DashboardFolder re-applies the
 * parent. The child-handling overrides take no action on their input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class DashboardFolderRolePermission : DataObjectBase
	{


        /// <summary>
        /// Shared descriptor; its Properties entries are the keys for every value this class reads
        /// or writes, and GetObjectType returns it.
        /// </summary>
        public static readonly ObjectDescriptorClasses.DashboardFolderRolePermission ObjectType= ObjectDescriptors.DashboardFolderRolePermission;

		#region " Constructors "

		/// <summary />
		protected internal DashboardFolderRolePermission()
            : base()
        {

        }
    
		#endregion

		#region " Overrideable methods & properties "
		
		public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get
            {
                return 7;
            }
        }

        /// <summary>
        /// Cleanup only invalidates the raw value store.
        /// </summary>
        internal override void Cleanup()
        {
			RawData.Invalidate();
        }

        /// <summary>
        /// There are no held collections to invalidate or free here; History is requested from the
        /// factory on each access.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {            
        }

        protected override void FreeChildUnchangedLazyProperties()
        {

        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var objectPacket = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }   
  
		/// <summary>
		/// Add member to collection.
		/// </summary>
		/// <param name="dataObject">New member.</param>
		/// <param name="initializeCollection">If <B>True</B> collection will be initialized from database.</param>
		/// <returns>True if this member object was recognized as child and 
		/// was added straightly to the collection.</returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// Returns false for every object, so no object type is taken as a direct child here.
			var objectType = dataObject.GetObjectType();
		    return false;
		}
        
	    /// <summary>
	    /// Data is written only when the object is valid and also either checked out or new; in
	    /// every other case it returns true without doing anything. A false from UpdateData is
	    /// passed back as false.
	    /// </summary>
	    internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {

            if (IsValid)
            {
                if (IsCheckedout || IsNew) // Object in data source
                {
					if (!UpdateData(throwException, immediateCheckin))
						return false;
                }
            }

            return true;
        }

        /// <summary>
        /// With no parent given it returns true, since nothing can be checked. Otherwise the
        /// parent's Id must equal the IDFolderOrDashboard value read for the given user. Example:
        /// parent Id A with stored folder A gives true; with stored folder B it gives false.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true; // We are not able to verify, so we'll return true
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderOrDashboard))
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Reads the folder id as seen by the given user and hands it to ApplyParentChanges, so
            // the object follows a change of folder.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderOrDashboard));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion

		#region " Properties "

		#region " Child collection - Important properties "

		#region " Collection of DashboardFolderRolePermissionHistory objects "

        /// <summary>
		/// Collection of DashboardFolderRolePermissionHistory objects.
		/// </summary>
        public DashboardFolderRolePermissionHistories History
		{ 
		    get
            {
                // A history collection for this permission is requested from the factory on every
                // get.
                return Repository.Factory.CreateDashboardFolderRolePermissionHistories(Repository, this);
            }
		}
		#endregion

		#endregion // Child collection - Important properties
		#region " Public properties "
#region " ZalneZa.Common.ObjectId "
		public ObjectId DashboardFolderID 
		{ 
            get { return GetValue<ObjectId>(ObjectType.Properties.IDFolderOrDashboard); } 
            // The internal setter writes the raw id with no validation and no parent-change
            // handling, unlike the DashboardFolder setter.
            internal set { SetValue(ObjectType.Properties.IDFolderOrDashboard, value); } 
		}
#endregion //ZalneZa.Common.ObjectId

#region " DashboardFolder "
		public DashboardFolder DashboardFolder 
		{             
			
				get 
				{ 
					
					ZalneZa.Common.ObjectId id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderOrDashboard);
					// The folder is required: a null or empty id throws before any lookup is made.
					if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id)) 
					    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DashboardFolder");
					return DashboardFolders.GetOrSelect(Repository, id);
                }             set
            {
                // Validates the value, stores value.Id and then calls OnObjectParentChanged for
                // the current user, so the new folder becomes the applied parent. A null value is
                // dereferenced at value.Id unless validation has already rejected it.
                ValidateObjectPropertyValue(ObjectType.Properties.IDFolderOrDashboard, value, "DashboardFolder");
                SetValue(ObjectType.Properties.IDFolderOrDashboard, value.Id);
                OnObjectParentChanged(this.CurrentUser);
            }
		}
#endregion // DashboardFolder


#region " ZalneZa.Common.ObjectId "
        /// <summary>
		/// ID of catalog role to which permission is assigned.
		/// </summary> 
		public ObjectId DashboardCatalogRoleID 
		{ 
            get { return GetValue<ObjectId>(ObjectType.Properties.IDModelRole); } 
            internal set { SetValue(ObjectType.Properties.IDModelRole, value); } 
		}
#endregion //ZalneZa.Common.ObjectId

#region " DashboardCatalogRole "
        /// <summary>
		/// ID of catalog role to which permission is assigned. . 
		/// </summary> 
		public DashboardCatalogRole DashboardCatalogRole 
		{             
			
				get 
				{ 
					
					ZalneZa.Common.ObjectId id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDModelRole);
					// The role is required just like the folder: a null or empty IDModelRole
					// throws EmptyMemberPropertyException.
					if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id)) 
					    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DashboardCatalogRole");
					return DashboardCatalogRoles.GetOrSelect(Repository, id);
                }             set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDModelRole, value, "DashboardCatalogRole");
                // The id is taken from value directly, with no null check as in ProjectContent. No
                // parent change follows, because the parent link is the folder, not the role.
                SetValue(ObjectType.Properties.IDModelRole, value.Id);
            }
		}
#endregion // DashboardCatalogRole


#region " ZalneZa.Common.ObjectId "
        /// <summary>
		/// Guid of system permission (Edit, Delete etc.). .
		/// </summary> 
		public ObjectId PermissionID 
		{ 
            get { return GetValue<ObjectId>(ObjectType.Properties.IDPermission); } 
            internal set { SetValue(ObjectType.Properties.IDPermission, value); } 
		}
#endregion //ZalneZa.Common.ObjectId

#region " Permission "
        /// <summary>
		/// Guid of system permission (Edit, Delete etc.). . 
		/// </summary> 
		public Permission Permission 
		{             
			
				get 
				{ 
					
					ZalneZa.Common.ObjectId id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission);
					// The permission is required too: an empty IDPermission throws instead of
					// returning null.
					if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id)) 
					    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");
					return Permissions.GetOrSelect(Repository, id);
                }             set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
                SetValue(ObjectType.Properties.IDPermission, value.Id);
            }
		}
#endregion // Permission

#region " ZalneZa.Common.ObjectId "
        /// <summary>
		/// Identifier of exported object (content). .
		/// </summary> 
		public ObjectId ProjectContentID 
		{ 
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); } 
            internal set { SetValue(ObjectType.Properties.IDProjectContent, value); } 
		}
#endregion //ZalneZa.Common.ObjectId

#region " ProjectContent "
        /// <summary>
		/// Container of exported authorization setting (see description of ContentParentID). . 
		/// </summary> 
		public ProjectContent ProjectContent 
		{             
			
				get 
				{ 
					// ProjectContent is optional: the id goes to ProjectContents.GetOrSelect
					// without an empty check.
					ZalneZa.Common.ObjectId id =
GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent);
					return ProjectContents.GetOrSelect(Repository, id);
                }             set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // Given null, the setter stores a null id, which clears the content link.
                var objId = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, objId);
            }
		}
#endregion // ProjectContent

#region " ProjectContentState " 
		/// <summary>
		/// Indicator of state of exported authorization setting. Values:  0 - New   1 - Incoming copy    2 - Unsatisfied reference .
		/// </summary> 
		public ProjectContentState ProjectContentState 
		{ 
			// Stored as Int32 and cast to the enum. The cast does not check the number, so a
			// stored value with no matching enum member comes back as that bare number.
			get { return (ProjectContentState)GetValue<Int32>(ObjectType.Properties.ProjectContentState); }
			set 
            { 
                // Validation and storage both use the Int32 form, which matches what the getter
                // reads.
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (Int32)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (Int32)value);
            } 
		}
#endregion //Int32

#region " Boolean " 
		/// <summary>
		/// Flag indicating the exported authorization setting is protected.
		/// </summary> 
		public Boolean IsProjectContentProtected 
		{ 
			get { return GetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected); }
			set 
            { 
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            } 
		}
		
#endregion //Boolean

        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                // Reading ContentSetting resolves ProjectContent, so it runs the same repository
                // lookup as that getter.
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
			}
		}
		#endregion


        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New objects start with state 0 and not protected; the other slots of data are left
            // as the caller filled them.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
        #endregion

	}
}
