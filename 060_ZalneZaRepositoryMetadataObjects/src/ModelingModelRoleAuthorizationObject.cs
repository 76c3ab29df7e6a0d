using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
	///<summary>
	/// There are no comments for ModelingModelRoleAuthorizationObject in the schema.
	///</summary>
	public class ModelingModelRoleAuthorizationObject : DataObjectBase
	{
		///<summary>
		/// Default initialization constructor for ModelingModelRoleAuthorizationObject.
		///</summary>
		protected internal ModelingModelRoleAuthorizationObject()
		{
		}

		/// <summary>
		/// Gets property meta information for the current object type.
		/// </summary>
		/// <returns>Property meta information for the current object type.</returns>
		public override ObjectDescriptor GetObjectType() { return ObjectType; }

		/// <summary>
		/// Override for the data initialization.
		/// </summary>
		/// <param name="data">List of data from the provider.</param>
		internal override void InitializeDefaultValues(ArrayList data)
		{
		}

		/// <summary>
		/// A static instance of ModelingModelRoleAuthorizationObject object type.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ModelingModelRoleAuthorizationObject ObjectType = ObjectDescriptors.ModelingModelRoleAuthorizationObject;

		/// <summary>
		/// Contains ModelingModelRoleAuthorizationObject property names usage statistics.
		/// </summary>
		internal override int InitialCapacity { get { return 3; } }

		/// <summary>
		/// Releases the object's memory.
		/// </summary>
		internal override void Cleanup()
		{
			// Only the raw property values are dropped; this object has no collection properties
			// of its own to release.
			RawData.Invalidate();
		}

		/// <summary>
		/// Force invalidation of collection properties.
		/// </summary>
		/// <param name="recursive">Do the cache invalidation on child objects.</param>
		/// <param name="keepPrivateData">Allow unattached child objects to remain in memory (for the disconnected scenario).</param>
		/// <param name="invalidationType">Invalidation type.</param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}


		/// <summary>
		/// Sets IsLoaded property for all unchanged Lazy children to false.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		/// <summary>
		/// Raised by the inner update mechanism of the child object.
		/// </summary>
		/// <param name="notification">Object insertion notification data.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// The unwrapped type is not used further, because this object owns no child
			// collections that could take the new child.
			var collectionType = notification.ObjectTypePacket.Unwrap();
		}

		/// <summary>
		/// Raised by the inner update mechanism of the child object.
		/// </summary>
		/// <param name="childObjectType">Child object type.</param>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// Adds a child object to this object.
		/// </summary>
		/// <param name="dataObject">Child object.</param>
		/// <param name="initializeCollection">Also initializes the parent collection if <c>true</c>.</param>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// This type has no child collections, so every child is refused and false is returned
			// whatever its type.
			var dataObjectType = dataObject.GetObjectType();
			return false;
		}

		/// <summary>
		/// Updates the object and all its children or only dependent objects.
		/// </summary>
		/// <param name="recursive">Do the update on child objects too.</param>
		/// <param name="throwException">Throw exception on failure.</param>
		/// <param name="immediateCheckin">Force immediate check-in of the object, regardless of check-in mode.</param>
		/// <returns><c>true</c> if all object are updated successfully.</returns>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Invalid objects and loaded objects that are not checked out are left alone and count
			// as a success.
			if (IsValid && (IsCheckedout || IsNew))
			{
				// A failed save ends the update with false; when throwException is true,
				// UpdateData is asked to throw instead.
				if (!UpdateData(throwException, immediateCheckin))
					return false;
			}
			// The recursive flag is ignored, because there are no children to update.
			return true;
		}

		/// <summary>
		/// Checks if the passed object is the parent of this object.
		/// </summary>
		/// <param name="user">Requesting user.</param>
		/// <param name="parentObject">Parent object</param>
		/// <returns><c>true</c> if it is. <c>false</c> if it's not.</returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent is accepted as a match, so callers without a parent never exclude this
			// object.
			if (parentObject==null)
				return true;

			// The parent link is held only through IDRole; the authorization object id plays no
			// part in parenthood.
			if (parentObject.Id==RawData.GetValue<ObjectId>(user,ObjectType.Properties.IDRole)) 
				return true;

			return false;
		}

		/// <summary>
		/// Acceptance point for the parent object change.
		/// </summary>
		/// <param name="user">Requesting user.</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Pushes the current IDRole value to the parent-tracking logic so the object follows
			// its new owning role.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
		}

		/// <summary>
		/// Bulk load of the values implementation for collection loading benefit.
		/// </summary>
		/// <param name="bulkData">Dictionary of already Bulk-loaded data for various class property
		/// sets.</param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		/// <summary>
		/// History for this object instance.
		/// </summary>
		public ModelingModelRoleAuthorizationObjectHistories History { get { return this.Repository.Factory.CreateModelingModelRoleAuthorizationObjectHistories(this.Repository,this); } }

		#region ModelingModelRoleID

		/// <summary>
		/// There are no comments for IDRole in the schema.
		/// </summary>
        public ObjectId ModelingModelRoleID 
		{ 
			get 
			{ 
				return GetValue<ObjectId>(ObjectType.Properties.IDRole);
			}
			internal set 
			{ 
				SetValue(ObjectType.Properties.IDRole, value);
			}
		}

		#endregion

		#region ModelingModelRole

		/// <summary>
		/// There are no comments for ModelingModelRole in the schema.
		/// </summary>
		public ModelingModelRole ModelingModelRole 
		{ 
			get 
			{ 
				// The role is resolved from its id on every read and is never held as a reference.
				var id = GetValue<ObjectId>(ObjectType.Properties.IDRole);
				// An unset link throws instead of returning null, so callers can rely on a
				// non-null result.
				if (ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelingModelRole");
				
				return ModelingModelRoles.GetOrSelect(this.Repository, id);
			}
			set 
			{
				// The value is validated before its Id is read, so the following lines never run
				// with a rejected value.
				ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
				SetValue(ObjectType.Properties.IDRole, value.Id);
				// Only this link is a parent link, so only this setter reports a parent change;
				// the authorization object setter does not.
				OnObjectParentChanged(CurrentUser);
			}
		}

		#endregion

		#region AuthorizationObjectID

		/// <summary>
		/// There are no comments for IDAuthorizationObject in the schema.
		/// </summary>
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

		#endregion

		#region AuthorizationObject

		/// <summary>
		/// There are no comments for AuthorizationObject in the schema.
		/// </summary>
		public AuthorizationObject AuthorizationObject 
		{ 
			get 
			{ 
				// The authorization object is resolved from its id on every read, through the
				// cache or a fresh select.
				var id = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
				if (ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
				
				return AuthorizationObjects.GetOrSelect(this.Repository, id);
			}
			set 
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
				// The authorization object is a plain reference, not a parent, so no parent change
				// is raised here.
				SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
			}
		}

		#endregion
	}
}
