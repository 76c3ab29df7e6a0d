/*
 * AleaPreferredRole is a leaf data object that links an Alea, stored in IDProjectOrModel, to an
 * authorization object and a role. It has no children, so the overrides for collections, lazy
 * properties, child additions and bulk child loading do nothing. Each reference property stores
 * only an id. Its getter throws when that id is empty and otherwise resolves the object through
 * the matching collection's GetOrSelect. Setting Alea also re-applies parent membership, and an
 * update writes data only for a valid object that is checked out or new.
 */
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
	using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
	
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;

	using ZalneZa.Repository.Metadata;

	/// <summary>
	///	An object representing AleaPreferredRole objects.
	/// </summary>
	public class AleaPreferredRole : DataObjectBase
	{
		#region Constructors
		internal protected AleaPreferredRole() 
		{
        }
		#endregion
	
		#region DataObjectBase Overrides

	    public override ObjectDescriptor GetObjectType()
	    {
	        return ObjectType;
	    }

		internal override int InitialCapacity
		{
			get { return 4; }
		}

		internal override void Cleanup()
		{
			// Only the raw property data is invalidated, because this object holds no collections
			// that would need releasing.
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{			
			// Nothing to invalidate
		}

		protected override  void FreeChildUnchangedLazyProperties()
		{
			// No lazy properties in the object
		}
		#endregion

		#region Internal Api
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var desc = notification.ObjectTypePacket.Unwrap();

			// Nothing to do, no children
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			// Nothing to do, no children
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
            ObjectDescriptor type = dataObject.GetObjectType();

			// Nothing to add, no children
			return false; // No child object was added
		}

		/// <summary>
		/// The recursive flag has no effect since there are no children. The method returns false
		/// only when UpdateData fails; an invalid object, or one that is neither checked out nor
		/// new, counts as success with nothing written.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid == true)
			{
				if (IsCheckedout || IsNew)
				{
					if (UpdateData(throwException, immediateCheckin) == false)
					{
						return false;
					}
				}
			}
			
			return true;
		}

		/// <summary>
		/// A null parent matches any object. Otherwise the parent's Id is compared with
		/// IDProjectOrModel read for the given user, so only the owning Alea qualifies.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
				return true;
			}
			else if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
			{
				return true;
			}

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// The Alea id held in IDProjectOrModel is the parent id handed to ApplyParentChanges.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
		}
		#endregion

        #region Reading from

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion

		#region Properties

		public AleaPreferredRoleHistories History 
		{ 
			get
			{
				// A new history collection with this object as parent is built on every access, so
				// callers should keep the result rather than read the property repeatedly.
				return Repository.Factory.CreateAleaPreferredRoleHistories(Repository, this);
			}
		}
		
		/// <summary>
		/// Gets or sets related object Alea.
		/// </summary>
		public ObjectId AleaID
		{
			// AleaID and Alea share IDProjectOrModel. The internal id setter, unlike the Alea
			// setter, does not call OnObjectParentChanged.
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel); }
			internal set { SetValue(ObjectType.Properties.IDProjectOrModel, value); }
		}

		/// <summary>
		/// Gets or sets related object Alea.
		/// </summary>
		public Alea Alea
		{
			get 
			{
			    ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);

				// An unset link throws instead of returning null, so check AleaID first wherever
				// the link may be empty.
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Alea");
				}

				// Nothing is stored on this object; the id is resolved again on every read.
				return Aleas.GetOrSelect(Repository, id);
			}
			set
			{
				// The order matters: validate, store the new id, then call OnObjectParentChanged
				// so that the parent change reads the id just written.
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "Alea");
				SetValue(ObjectType.Properties.IDProjectOrModel, value.Id);
				OnObjectParentChanged(CurrentUser);
			}
		}
		
		/// <summary>
		/// Gets or sets related object AuthorizationObject.
		/// </summary>
		public ObjectId AuthorizationObjectID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
			internal set { SetValue(ObjectType.Properties.IDAuthorizationObject, value); }
		}

		/// <summary>
		/// Gets or sets related object AuthorizationObject.
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get 
			{
			    ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);

				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
				}

				return AuthorizationObjects.GetOrSelect(Repository, id);
			}
			set
			{
				// No parent change follows, because the authorization object is not this object's
				// parent.
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
				SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
			}
		}
		
		/// <summary>
		/// Gets or sets unique identifier of role
		/// </summary>
		public ObjectId AleaRoleID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDRole); }
			internal set { SetValue(ObjectType.Properties.IDRole, value); }
		}

		/// <summary>
		/// Gets or sets related object AleaRole.
		/// </summary>
		public AleaRole AleaRole
		{
			get 
			{
			    ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDRole);

				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AleaRole");
				}

				// Like the other reference getters, this resolves through the collection's
				// GetOrSelect on each read and throws when IDRole is empty.
				return AleaRoles.GetOrSelect(Repository, id);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "AleaRole");
				// Only value.Id is stored; later reads of AleaRole fetch the object again by that
				// id.
				SetValue(ObjectType.Properties.IDRole, value.Id);
			}
		}
		#endregion

        #region Default Values
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{
		}
        #endregion

		#region ObjectType
		/// <summary>
		/// Returns object descriptor for AleaPreferredRole object type.
		/// </summary>
		/// <returns>Object descriptor of AleaPreferredRole type.</returns>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.AleaPreferredRole ObjectType = ObjectDescriptors.AleaPreferredRole;
		#endregion
	}
}
