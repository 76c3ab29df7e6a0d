using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// ApplicationBookingStoreUserPermission object.
	/// </summary>
	/// <threadsafety instance="true">
	/// Please, be carefull!!!! All the library objects are accessed via singleton objects that handle multithread
	/// accesses to the data. When you got the object form the collection you have to check IsValid and IsChangeBlocked
	/// properties to make sure that object is not deleted, or it is in some other way changed in another thread.
	/// If you get the object from collection in one thread and than go to another thread and do just some
	/// val = objectA.SomeProp operation. You should get the actual value of the property but you have to check
	/// the objectA.IsValid property first to be sure that the object really exists. Also before using
   /// any updatable method, check the objectA.IsChangeBlocked to make sure that the object or collection are
   /// blocked by some other thread.
	/// In this case if you are sure that the object is valid and you try to change some of the properties of the object,
	/// another thread can delete the object and than you will get an exception while trying to change something
	/// in the object.
	/// </threadsafety>	
    public class ApplicationBookingStoreUserPermission : DataObjectBase
    {
		/// <summary>
		/// Unique id of ApplicationBookingStoreUserPermission class.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationBookingStoreUserPermission ObjectType = ObjectDescriptors.ApplicationBookingStoreUserPermission;

		
		#region Constructors 
	  /// <summary>
      /// Internal constructor with repository, parent as a parameter and a unkown number of properties.
      /// </summary>
		protected internal ApplicationBookingStoreUserPermission()
		{
		}	
		#endregion

		/// <summary>
		/// Gets the type id of the object.
		/// </summary>
		/// <returns>Value of ObjectType property.</returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

      /// <summary>
      /// Maximum number of properties in this class of objects. 
      /// Returns max number of properties of the object.
      /// </summary>        
      /// <value>Maximum number of properties in this class of objects.</value>
		internal override int InitialCapacity
		{
			// The object holds four property slots: permission, authorization object, project or
			// model, and one more slot the base class uses.
			get { return 4; }
		}	

		/// <summary>
		/// Invalidates an object.
		/// </summary>
		internal override void Cleanup()
		{
		    RawData.Invalidate();
		}

		/// <summary>
        /// Invalidates all collections that are holding this object.
        /// string is invalidated.
        /// </summary>
		/// <param name="recursive">Boolean value for indicating whether the child object should be invalidated.</param>
		/// <param name="keepPrivateData">Boolean value for indicationg whether the data on client should be kept or not.</param>
		/// <param name="invalidationType">InvalidationType value for specifing how it should be invalidated.</param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		/// <summary>
		/// Clears all unchanged, loaded lazy properties (collection) in all associated child objects.
		/// This method will clear lazy loaded properties in the first level of child objects and
		/// also in all second (and higher) level child objects.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			
		}

		/// <summary>
		///  An event fired from child object notifing the parent that an object has been created.
		/// </summary>
		/// <param name="notification">Object created notification</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
		}

	    /// <summary>
	    /// An event fired from child object collection notifing the parent that a bulk add has been performed.
	    /// </summary>
	    internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
	    {
	        
	    }

	    /// <summary>
	    /// This object never accepts child objects, so this always returns false.
	    /// </summary>
	    internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
        ObjectDescriptor childObjectType = dataObject.GetObjectType();
	      return false;
		}	

		/// <summary>
		/// Updates the object in underlying database storage. Also ensures that lazy loaded properties
		/// are invalidated afterwards so that eagerly loaded properties are refreshed. In optimistic
		/// concurrency mode, only non-eagerly loaded properties can be changed.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// An object that is no longer valid is reported as updated, so callers get true even
			// though nothing was written.
			if (IsValid)
			{
				// Only checked-out or new objects are written; any other valid object counts as
				// already up to date.
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}
								
			}

			return true;
		}
		
        ///<summary>
        ///Checks if parent object is my parent
        ///</summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent is treated as a match.
			if (parentObject == null)
				return true;

			// The parent check is made against the project or model id, which is the same slot
			// used by ApplicationBookingStoreID.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
				return true;

			return false;
		}
	
        /// <summary>
        /// Method for parent data changed
        /// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
		}

        /// <summary>
        /// Method for loading the data from bulk object
        /// </summary>
        /// <param name="bulkData">Dictionary containing loaded data</param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}
		
		#region Object properties

      /// <summary>
      /// Returns Histories that allow you to access values of ApplicationBookingStoreUserPermission properties in the past
      /// </summary>
      public ApplicationBookingStoreUserPermissionHistories History
		{
			get
			{ 		
				// A new history collection is created on every read of this property.
				return Repository.Factory.CreateApplicationBookingStoreUserPermissionHistories(Repository, this); 
			}
		}

		#region IDPermission

		/// <summary>
		/// Gets or sets the ID property of the Permission. Pemissions are part of the system
		/// using role based security.
		/// IMPORTANT message: Use this member only if you want to avoid loading of related
		/// object. Otherwise use <see cref="Permission"/>.
		/// </summary>
        /// <value>ObjectId value of PermissionID or an exception is thrown if value equals to ObjectId.Empty.</value>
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

		/// <summary>
		/// Gets or sets the <see cref="Permission"/> value.
		/// </summary>
		/// <value>MemberObjectValue value of Permission.</value>
		/// <exception cref="EmptyMemberPropertyException">
		/// Thrown when the Permission identifier is not set or the Permission does not exists or
		/// the user does not have the permission to read Permission.
		/// </exception>
		public Permission Permission
        {
			get
			{
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDPermission);

				// Reading the related object throws when the id is missing, while PermissionID
				// returns the id without checking it.
				if (ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");
                
				// Returns null when the permission is neither cached and visible nor found by the
				// query.
				return Permissions.GetOrSelect(Repository, id);
			}
			set
			{
                // The value is validated before its Id is read, so invalid values are rejected
                // before the stored id changes.
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
    				SetValue(ObjectType.Properties.IDPermission, value.Id);
			}
        }
		#endregion

		#region IDAuthorizationObject

		/// <summary>
		/// Gets or sets the ID property of the AuthorizationObject. AuthorizationObject will determine which
		/// share should be used by a user to perform a command on the repository.
		/// IMPORTANT message: Use this member only if you want to avoid loading of related
		/// object. Otherwise use <see cref="AuthorizationObject"/>.
		/// </summary>
        /// <value>ObjectId value of AuthorizationObjectID or an exception is thrown if value equals to ObjectId.Empty.</value>
		public ObjectId AuthorizationObjectID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
			}
			internal set
			{
				SetValue(ObjectType.Properties.IDAuthorizationObject, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="AuthorizationObject"/> value.
		/// </summary>
		/// <value>MemberObjectValue value of AuthorizationObject.</value>
		/// <exception cref="EmptyMemberPropertyException">
		/// Thrown when the AuthorizationObject identifier is not set or the AuthorizationObject does not exists or
		/// the user does not have the permission to read AuthorizationObject.
		/// </exception>
		public AuthorizationObject AuthorizationObject
        {
			get
			{
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);

				// Reading the related object throws when the id is missing, while
				// AuthorizationObjectID returns the id without checking it.
				if (ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
                
				// Returns null when the authorization object is neither cached and visible nor
				// found by the query.
				return AuthorizationObjects.GetOrSelect(Repository, id);
			}
			set
			{
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
    				SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
			}
        }
		#endregion

		#region IDProjectOrModel

		/// <summary>
		/// Gets or sets the ID property of the ApplicationBookingStore.
		/// IMPORTANT message: Use this member only if you want to avoid loading of related
		/// object. Otherwise use <see cref="ApplicationBookingStore"/>.
		/// </summary>
        /// <value>ObjectId value of ApplicationBookingStoreID or an exception is thrown if value equals to ObjectId.Empty.</value>
		public ObjectId ApplicationBookingStoreID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
			}
			internal set
			{
				SetValue(ObjectType.Properties.IDProjectOrModel, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="ApplicationBookingStore"/> value.
		/// </summary>
		/// <value>MemberObjectValue value of ApplicationBookingStore.</value>
		/// <exception cref="EmptyMemberPropertyException">
		/// Thrown when the ApplicationBookingStore identifier is not set or the ApplicationBookingStore does not exists or
		/// the user does not have the permission to read ApplicationBookingStore.
		/// </exception>
		public ApplicationBookingStore ApplicationBookingStore
        {
			get
			{
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);

				// Reading the related store throws when the id is missing, while
				// ApplicationBookingStoreID returns the id without checking it.
				if (ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ApplicationBookingStore");
                
				// Returns null when the store is neither cached and visible nor found by the
				// query.
				return ApplicationBookingStores.GetOrSelect(Repository, id);
			}
			set
			{
                // The value is validated before its Id is read, so invalid values are rejected
                // before the stored id changes.
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "ApplicationBookingStore");
    				SetValue(ObjectType.Properties.IDProjectOrModel, value.Id);
				// Only this setter moves the object to a new parent, and it runs after the id is
				// stored so the new id is the one applied. The internal ApplicationBookingStoreID
				// setter does not do this.
				OnObjectParentChanged(CurrentUser);
			}
        }
		#endregion
		#endregion

	  /// <summary>
      /// Internal speed performance hint method. If you create properties that are lazy loaded in this method you will 
      /// significantly improve performance when objects are loading.
      /// </summary>
      /// <param name="data">Array of initial data</param>
        internal override void InitializeDefaultValues(ArrayList data)
            {
            }
	}
}
