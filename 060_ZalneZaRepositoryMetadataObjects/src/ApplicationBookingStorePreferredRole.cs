/*
 * Defines a repository data object that links an application booking store, an authorization
 * object and a role through three ID properties, and exposes a history of past values. Each link
 * has a raw ObjectId property and a navigation property. The navigation property resolves the ID
 * through the target collection's GetOrSelect and throws EmptyMemberPropertyException when the ID
 * is null or empty. The store ID doubles as the parent link: IsMyParent compares against it, and
 * its navigation setter hands it to ApplyParentChanges through OnObjectParentChanged. The child
 * and bulk overrides of DataObjectBase do little or nothing, as the type declares no child
 * collections.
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
	/// Instances come from Repository.Factory; the constructor is protected internal, so outside
	/// code reaches objects through a collection's Add or through GetOrSelect.
	/// </summary>
	public class ApplicationBookingStorePreferredRole : DataObjectBase
	{
		#region Constructors

		protected internal ApplicationBookingStorePreferredRole()
		{
		}
		#endregion

		#region DataPacketExtension
		
        /// <summary>
        /// Returns the shared static descriptor, so every instance reports the same type object.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get
            {
                return 4;
            }
        }

	    /// <summary>
	    /// Invalidates the raw property store, which holds all the per-object values this class
	    /// keeps, since it declares no instance fields.
	    /// </summary>
	    internal override void Cleanup()
		{
			RawData.Invalidate();
		}

        /// <summary>
        /// Left empty because the type declares no collections of its own, whatever the recursive
        /// flag or invalidation type.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// Only unwraps the notification's type packet; nothing is stored, as this type holds no
        /// child collections.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            notification.ObjectTypePacket.Unwrap();
            
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

	    /// <summary>
	    /// Returns false for every object passed in, after only reading its type, so no child is
	    /// attached here.
	    /// </summary>
	    internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			dataObject.GetObjectType();
			return false;
		}

        /// <summary>
        /// Writes only a valid object that is checked out or new. Returns false only when
        /// UpdateData fails, and true otherwise, including when nothing needed writing; the
        /// recursive flag is not read, as there are no children to walk.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if ((IsValid) && ((IsCheckedout) || (IsNew)))            
                if (!UpdateData(throwException, immediateCheckin))
                    return false;                
            return true;
        }

        /// <summary>
        /// A null parent always matches. Otherwise the parent's Id is compared with the store ID
        /// read for the given user: a parent whose Id equals this object's IDProjectOrModel returns
        /// true, and any other parent returns false.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;
            if ((parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
                        ) return true;
            return false;
        }

	    /// <summary>
	    /// Passes the store ID, read for the given user, to ApplyParentChanges.
	    /// </summary>
	    internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
		}

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion

        #region Properties

        #region History
        
        /// <summary>
        /// Asks the factory for a histories collection on every read; the object keeps no reference
        /// to it.
        /// </summary>
        public ApplicationBookingStorePreferredRoleHistories History
        {
            get
            {
                return Repository.Factory.CreateApplicationBookingStorePreferredRoleHistories(Repository, this);
            }
        }
        
        #endregion

        #region ApplicationBookingStoreID

         
        /// <summary>
        /// The internal setter writes the raw ID without the validation and parent-change step that
        /// the navigation setter performs.
        /// </summary>
        public ObjectId ApplicationBookingStoreID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel, value);
            }
        }
                
        


        
        public ApplicationBookingStore ApplicationBookingStore
        {
            get
            {            
                // An unset store ID raises EmptyMemberPropertyException instead of returning null;
                // a set ID is looked up with type checking on.
                ObjectId value = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
                if (ObjectId.IsNullOrEmpty(value))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ApplicationBookingStore");
                return ApplicationBookingStores.GetOrSelect(Repository, value, true);
            }
            set
            {
                // Validation runs before value.Id is read. After the ID is written,
                // OnObjectParentChanged applies the new parent. The collection's Add calls this
                // setter when its parent object is an ApplicationBookingStore.
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "ApplicationBookingStore");
                SetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }
        


        #endregion
        #region AuthorizationObjectID

         
        public ObjectId AuthorizationObjectID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject, value);
            }
        }
                
        


        
        public AuthorizationObject AuthorizationObject
        {
            get
            {            
                // Same pattern as the store getter: an empty ID throws, and any other ID is
                // resolved through AuthorizationObjects.GetOrSelect.
                ObjectId value = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
                if (ObjectId.IsNullOrEmpty(value))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
                return AuthorizationObjects.GetOrSelect(Repository, value, true);
            }
            set
            {
                // Unlike the store setter, this one does not call OnObjectParentChanged, since the
                // parent check uses only the store ID.
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject, value.Id);
            }
        }
        


        #endregion
        #region ApplicationBookingStoreRoleID

         
        public ObjectId ApplicationBookingStoreRoleID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDRole);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDRole, value);
            }
        }
                
        


        
        public ApplicationBookingStoreRole ApplicationBookingStoreRole
        {
            get
            {            
                // An empty role ID throws; any other ID is resolved through
                // ApplicationBookingStoreRoles.GetOrSelect.
                ObjectId value = GetValue<ObjectId>(ObjectType.Properties.IDRole);
                if (ObjectId.IsNullOrEmpty(value))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ApplicationBookingStoreRole");
                return ApplicationBookingStoreRoles.GetOrSelect(Repository, value, true);
            }
            set
            {
                // Validates, then writes only the role ID; parent handling is left untouched.
                ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "ApplicationBookingStoreRole");
                SetValue<ObjectId>(ObjectType.Properties.IDRole, value.Id);
            }
        }
        


        #endregion

        #endregion

        #region Static Members

        /// <summary>
        /// Empty, so a new object gets no default values from this class.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

        /// <summary>
        /// Shared descriptor whose Properties supply the keys for every GetValue, SetValue and
        /// RawData call in this class.
        /// </summary>
        public static readonly ObjectDescriptorClasses.ApplicationBookingStorePreferredRole ObjectType = ObjectDescriptors.ApplicationBookingStorePreferredRole;
        
        #endregion Static Members
	}
}
