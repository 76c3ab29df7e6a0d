/*
 * Defines a repository data object that links an application booking store role permission to a
 * registered application, and exposes a history of its values. Each link has a raw ObjectId
 * property and a navigation property. The navigation property resolves the ID through the target
 * collection's GetOrSelect and throws EmptyMemberPropertyException when the ID is null or empty.
 * The role permission ID is the parent link: IsMyParent compares against it, and its navigation
 * setter hands it to ApplyParentChanges through OnObjectParentChanged. The child and bulk
 * overrides of DataObjectBase do little or nothing, as the type declares no child collections.
 */
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation; 
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Created through Repository.Factory; the constructor is protected internal.
	/// </summary>
	public class ApplicationBookingStoreRegisterredRolePermission : DataObjectBase
	{
		#region Constructors

		protected internal ApplicationBookingStoreRegisterredRolePermission()
		{
		}
		#endregion

		#region DataPacketExtension
		
        /// <summary>
        /// Every instance returns the same static descriptor.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get
            {
                return 3;
            }
        }

	    /// <summary>
	    /// Invalidates the raw property store, which holds all per-object values kept by this
	    /// class.
	    /// </summary>
	    internal override void Cleanup()
		{
			RawData.Invalidate();
		}

        /// <summary>
        /// Empty, as there are no collections on this type to invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// Only unwraps the type packet; no child is recorded.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            notification.ObjectTypePacket.Unwrap();
            
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

	    /// <summary>
	    /// Returns false for every argument after reading its type, so nothing is attached as a
	    /// child.
	    /// </summary>
	    internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			dataObject.GetObjectType();
			return false;
		}

        /// <summary>
        /// Writes only a valid object that is checked out or new, and returns false only when
        /// UpdateData fails; in every other case it returns true.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if ((IsValid) && ((IsCheckedout) || (IsNew)))            
                if (!UpdateData(throwException, immediateCheckin))
                    return false;                
            return true;
        }

        /// <summary>
        /// A null parent matches. Otherwise the parent's Id must equal the role permission ID read
        /// for the given user; any other Id gives false.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;
            if ((parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRolePerm))
                        ) return true;
            return false;
        }

	    /// <summary>
	    /// Passes the role permission ID, read for the given user, to ApplyParentChanges.
	    /// </summary>
	    internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRolePerm));
		}

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion

        #region Properties

        #region History
        
        /// <summary>
        /// The factory is asked for a histories collection on each read.
        /// </summary>
        public ApplicationBookingStoreRegisterredRolePermissionHistories History
        {
            get
            {
                return Repository.Factory.CreateApplicationBookingStoreRegisterredRolePermissionHistories(Repository, this);
            }
        }
        
        #endregion

        #region ApplicationBookingStoreRolePermissionID

         
        /// <summary>
        /// The internal setter skips the validation and parent-change step of the navigation
        /// setter.
        /// </summary>
        public ObjectId ApplicationBookingStoreRolePermissionID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDRolePerm);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDRolePerm, value);
            }
        }
                
        


        
        public ApplicationBookingStoreRolePermission ApplicationBookingStoreRolePermission
        {
            get
            {            
                // An empty ID throws rather than returning null; a set ID is resolved with type
                // checking on.
                ObjectId value = GetValue<ObjectId>(ObjectType.Properties.IDRolePerm);
                if (ObjectId.IsNullOrEmpty(value))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ApplicationBookingStoreRolePermission");
                return ApplicationBookingStoreRolePermissions.GetOrSelect(Repository, value, true);
            }
            set
            {
                // Validation comes before value.Id is read. After the ID is written,
                // OnObjectParentChanged re-applies the parent from the new value.
                ValidateObjectPropertyValue(ObjectType.Properties.IDRolePerm, value, "IDRolePerm");
                SetValue<ObjectId>(ObjectType.Properties.IDRolePerm, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }
        


        #endregion
        #region RegisterredApplicationID

         
        public ObjectId RegisterredApplicationID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDRegisterredApplication);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDRegisterredApplication, value);
            }
        }
                
        


        
        public RegisterredApplication RegisterredApplication
        {
            get
            {            
                // An empty ID throws; any other ID is resolved through
                // RegisterredApplications.GetOrSelect.
                ObjectId value = GetValue<ObjectId>(ObjectType.Properties.IDRegisterredApplication);
                if (ObjectId.IsNullOrEmpty(value))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "RegisterredApplication");
                return RegisterredApplications.GetOrSelect(Repository, value, true);
            }
            set
            {
                // Validates, then writes the ID; unlike the role permission setter, there is no
                // parent-change call, since IsMyParent uses only IDRolePerm.
                ValidateObjectPropertyValue(ObjectType.Properties.IDRegisterredApplication, value, "RegisterredApplication");
                SetValue<ObjectId>(ObjectType.Properties.IDRegisterredApplication, value.Id);
            }
        }
        


        #endregion

        #endregion

        #region Static Members

        /// <summary>
        /// Empty, so no defaults are set for new objects here.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

        /// <summary>
        /// Shared descriptor whose Properties give the keys used by every value read and write in
        /// this class.
        /// </summary>
        public static readonly ObjectDescriptorClasses.ApplicationBookingStoreRegisterredRolePermission ObjectType = ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission;
        
        #endregion Static Members
	}
}
