/*
 * Represents a stored link between a visual framework, an authorization object and a role, with
 * each end held as an ObjectId in the object's data. IDProjectOrModel acts as the parent link.
 * IsMyParent compares a candidate parent against it, and assigning VisualFramework writes it and
 * then calls OnObjectParentChanged so ApplyParentChanges sees the new id. Each typed getter
 * resolves its id through the matching collection's GetOrSelect, or throws when the id is null or
 * empty. Saving goes through PerformUpdate, which writes data only for valid objects that are new
 * or checked out.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Objects.Serialization;
	using ZalneZa.Common;
	using ZalneZa.Common.Security;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Exceptions;


#pragma warning disable 1591
#pragma warning disable 62008 // Interface property set on field

	public class VisualFrameworkPreferredRole : DataObjectBase
	{
		/// <summary>
		/// Exposes the generated descriptor as a static field, so GetObjectType and all property
		/// lookups below share the same descriptor instance.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkPreferredRole ObjectType = ObjectDescriptors.VisualFrameworkPreferredRole;

		protected internal VisualFrameworkPreferredRole() : base()
		{
		}
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity 
		{
			get { return 4; }
		}	

		/// <summary>
		/// Cleanup only invalidates the raw data store; this type holds no child collections or
		/// other state that needs releasing.
		/// </summary>
		internal override void Cleanup()
		{
			this.RawData.Invalidate();
		}

		/// <summary>
		/// Left empty, like FreeChildUnchangedLazyProperties, OnChildObjectsInBulkAdded and
		/// LoadDataFromBulk below, so requests from the base class to these hooks do nothing for
		/// this type.
		/// </summary>
		internal override void InvalidateCollections(System.Boolean recursive, System.Boolean keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		#region Unwrap Packets

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var temp = notification.ObjectTypePacket.Unwrap();
		}

		#endregion
		#region Events Handling

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}
		#endregion
		#region Child objects addition

		/// <summary > 
		/// Adds a child object to this one using the object descriptor
		/// </summary>
		/// <param name = "dataObject">The objects data collection to be added</param>
		/// <param name = "initializeCollection">Should new collection be initialized on add if null</param>
		internal override System.Boolean AddChildObject(DataObjectBase dataObject, System.Boolean initializeCollection)
		{
			ObjectDescriptor objectType = dataObject.GetObjectType();
			// Returns false whatever the child's type, so no child object is ever attached to a
			// preferred role.
			return false;
		}
		#endregion

		/// <summary>
		/// Returns true in two cases: when no update was needed, because the object is invalid or
		/// is neither new nor checked out, and when UpdateData succeeds. For example, a valid new
		/// object returns whatever UpdateData returns, while a valid object that is only loaded
		/// returns true without writing.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Does the update only for objects that are valid (unless subobjects should be saved)
			if (IsValid)
			{
				// Since this object knows in what states should be its updates performed, makes it responsible for making the decision
				if (IsCheckedout || IsNew)
				{
					if (!this.UpdateData(throwException, immediateCheckin))
					{
						// Passes a failed UpdateData result on to the caller as false; in that
						// case throwException decides whether UpdateData raised an exception
						// instead.
						return false;
					}
				}
			}
			return true;
		}

		internal override System.Boolean IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null candidate counts as a parent, so callers passing no parent never filter this
			// object out.
			if(parentObject == null)
			{
				return true;
			}
			
			// Reads IDProjectOrModel on behalf of the given user, so the parent match uses that
			// user's view of the data rather than CurrentUser's.
			if(parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
			{
				return true;
			}
			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Newly created objects are not filtered by raw data errors
			this.ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
		}

		#region Object data loading

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData)
		{
		}
		#endregion
		#region History

		/// <summary>
		/// Each read calls the factory again rather than caching the result, so keep one reference
		/// when you iterate it more than once.
		/// </summary>
		public VisualFrameworkPreferredRoleHistories History
		{
			get 
			{
				return this.Repository.Factory.CreateVisualFrameworkPreferredRoleHistories(this.Repository, this);
			}
		}
		#endregion
		#region Association IDProjectOrModel operations

		/// <summary>
		/// Gets the ZalneZa.Common.ObjectId value of the VisualFramework object
		/// </summary>
		public ZalneZa.Common.ObjectId VisualFrameworkID
		{
			get
			{
				return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectOrModel);
			}
			// Unlike the VisualFramework setter, this internal setter writes the id without
			// validation and without calling OnObjectParentChanged, so parent changes are not
			// applied.
			internal set
			{
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectOrModel, value);
			}
		}

		/// <summary>
		/// Gets/Sets the VisualFramework object
		/// </summary>
		public VisualFramework VisualFramework
		{
			get
			{
				// An empty or null id throws EmptyMemberPropertyException rather than returning
				// null, so check VisualFrameworkID first when the link may be unset.
				ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectOrModel);
				if(ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
				{
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "VisualFramework");
				}
				else
				{
					return VisualFrameworks.GetOrSelect(this.Repository, id, checkTypeConsistency: true);
				}
			}
			set
			{
				// The order matters: validate, then store the new id, then call
				// OnObjectParentChanged, which reads IDProjectOrModel back. Calling it before
				// SetValue would apply the old parent.
				this.ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "VisualFramework");
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectOrModel, value.Id);
				this.OnObjectParentChanged(this.CurrentUser);
			}
		}
		#endregion
		#region Association IDAuthorizationObject operations

		/// <summary>
		/// Gets the ZalneZa.Common.ObjectId value of the AuthorizationObject object
		/// </summary>
		public ZalneZa.Common.ObjectId AuthorizationObjectID
		{
			get
			{
				return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject);
			}
			internal set
			{
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject, value);
			}
		}

		/// <summary>
		/// Gets/Sets the AuthorizationObject object
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject);
				if(ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
				{
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "AuthorizationObject");
				}
				else
				{
					return AuthorizationObjects.GetOrSelect(this.Repository, id, checkTypeConsistency: true);
				}
			}
			set
			{
				// No parent-change call follows, because only IDProjectOrModel serves as the
				// parent link in IsMyParent and OnObjectParentChanged.
				this.ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject, value.Id);
			}
		}
		#endregion
		#region Association IDRole operations

		/// <summary>
		/// Gets the ZalneZa.Common.ObjectId value of the VisualFrameworkRole object
		/// </summary>
		public ZalneZa.Common.ObjectId VisualFrameworkRoleID
		{
			get
			{
				return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole);
			}
			internal set
			{
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole, value);
			}
		}

		/// <summary>
		/// Gets/Sets the VisualFrameworkRole object
		/// </summary>
		public VisualFrameworkRole VisualFrameworkRole
		{
			get
			{
				// Uses the same empty-id rule as VisualFramework: a null or empty IDRole throws
				// instead of looking up a role.
				ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole);
				if(ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
				{
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "VisualFrameworkRole");
				}
				else
				{
					return VisualFrameworkRoles.GetOrSelect(this.Repository, id, checkTypeConsistency: true);
				}
			}
			set
			{
				this.ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "VisualFrameworkRole");
				this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole, value.Id);
			}
		}
		#endregion

		/// <summary>
		/// Initializes this data object with all database mapped default values
		/// </summary>
		/// <param name="data">The data to de initialized</param>
		internal override void InitializeDefaultValues(ArrayList data)
		{}

#pragma warning restore 0108
#pragma warning restore 62008
#pragma warning restore 1591
	}
}
