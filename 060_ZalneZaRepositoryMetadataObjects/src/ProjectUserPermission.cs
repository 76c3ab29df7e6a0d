/*
 * Represents one project user permission record, which ties a permission and an authorization
 * object to a project or model through stored ids. The id properties read and write raw values,
 * and the matching object properties resolve those ids through each type's GetOrSelect and throw
 * when an id is empty. The object has no child collections, so the child and collection hooks do
 * nothing. Its parent is the project or model, and changing the Project property moves the object
 * to the new parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    #region Using Directives

    using System.Collections;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Exceptions;

    #endregion

    /// <summary>
    /// This class represents a Project_User_permission result object.
    /// </summary>
    public class ProjectUserPermission : DataObjectBase
	{
	   protected internal ProjectUserPermission()
	   {
	   }

	   public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
	   {
		  return ObjectType;
	   }
     
	   internal override int InitialCapacity { get { return 4; } }
	   
	   /// <summary>
	   /// Cleanup only invalidates the raw data.
	   /// </summary>
	   internal override void Cleanup()
	   {
		  RawData.Invalidate();
	   }

      internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
      {
      }

      protected override void FreeChildUnchangedLazyProperties()
      {
      }

       internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
	   {
			ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket); 
	   }

      internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
	  {
	  }

	   /// <summary>
	   /// Never accepts a child object and always returns false.
	   /// </summary>
	   internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
	   {
		  dataObject.GetObjectType();
		  return false;
	   }

	   /// <summary>
	   /// Writes only objects that are valid and either checked out or new, and returns false only
	   /// when that write fails. The recursive flag is not used, since there are no children.
	   /// </summary>
	   internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
	   {
		  if (IsValid)
		  {
			 if (IsCheckedout || IsNew)
			 {
				if (!UpdateData(throwException, immediateCheckin))
				   return false;
			 }
		  }

		  return true;
	   }

	   /// <summary>
	   /// A null parent counts as a match. Otherwise the parent must be the project or model whose
	   /// id is stored here.
	   /// </summary>
	   internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
	   {
		  if(parentObject == null)
		  {
			 return true;
		  }

		  if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
		  {
			 return true;
		  }

		  return false;
	   }

	   internal override void OnObjectParentChanged(UserDescriptor user)
	   {
		  ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
	   }

	   internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData)
	   {
	   }

      /// <summary>
      /// History of checkin operations performed on this object.
      /// </summary>
	  public ProjectUserPermissionHistories History
	  {
		 get { return Repository.Factory.CreateProjectUserPermissionHistories(this.Repository, this); }
	  }

      public ZalneZa.Common.ObjectId PermissionID
	  {
		 get 
		 {
			return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission);
		 }
		 internal set
		 {
			SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission,  value);
		 }
	  }

	  /// <summary>
	  /// The getter throws EmptyMemberPropertyException when no permission id is stored, and
	  /// otherwise resolves the id through the permission cache or a select.
	  /// </summary>
	  public Permission Permission
	  {
		 get 
		 {
			ZalneZa.Common.ObjectId memberId = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission);

			if (ObjectId.IsNullOrEmpty(memberId))
			   throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "Permission");

			return Permissions.GetOrSelect(this.Repository, memberId);
		 }
		 set  
		 {
			ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
			SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission, value.Id);
		 }
	  }
      public ZalneZa.Common.ObjectId AuthorizationObjectID
	  {
		 get 
		 {
			return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject);
		 }
		 internal set
		 {
			SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject,  value);
		 }
	  }

	  /// <summary>
	  /// Throws when no authorization object id is stored, and otherwise resolves the object by id.
	  /// </summary>
	  public AuthorizationObject AuthorizationObject
	  {
		 get 
		 {
			ZalneZa.Common.ObjectId memberId = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject);

			if (ObjectId.IsNullOrEmpty(memberId))
			   throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "AuthorizationObject");

			return AuthorizationObjects.GetOrSelect(this.Repository, memberId);
		 }
		 set  
		 {
			ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
			SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject, value.Id);
		 }
	  }
      public ZalneZa.Common.ObjectId ProjectID
	  {
		 get 
		 {
			return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectOrModel);
		 }
		 internal set
		 {
			SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectOrModel,  value);
		 }
	  }

	  /// <summary>
	  /// The getter throws when the project id is empty. The setter stores the new id first and
	  /// then calls OnObjectParentChanged, which reads that stored id, so swapping the two steps
	  /// would report the old parent.
	  /// </summary>
	  public Project Project
	  {
		 get 
		 {
			ZalneZa.Common.ObjectId memberId = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectOrModel);

			if (ObjectId.IsNullOrEmpty(memberId))
			   throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "Project");

			return Projects.GetOrSelect(this.Repository, memberId);
		 }
		 set  
		 {
			ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "Project");
			SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectOrModel, value.Id);
			OnObjectParentChanged(CurrentUser);
		 }
	  }
	   
	   // reommended for use only internally
	   internal override void InitializeDefaultValues(ArrayList data)
	   {
	   }
		
	  /// <summary>
	  /// Shared descriptor whose Properties give the columns behind every value read here.
	  /// </summary>
	  public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectUserPermission ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectUserPermission;

	}
}
