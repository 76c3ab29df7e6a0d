/*
 * A single user permission record inside an application planning. It links three ids: a
 * permission, an authorization object and the owning project or model, which the object descriptor
 * names as its parent column. Each link has two accessors. The ...ID property gets or sets the raw
 * id internally, and the object property resolves the id through the matching collection's
 * GetOrSelect. The object getters throw when the id is empty, and the object setters validate
 * before storing the id. The record has no child collections, so the child hooks do nothing, and
 * saving only updates the record itself.
 */
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Exceptions;
using System.Collections;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects{
	public class ApplicationPlanningUserPermission: DataObjectBase {
		public static readonly PropertyDescriptor IDPermissionProperty = new PropertyDescriptor("IDPermission", 1, false, 0);
		public static readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2, false, 0);
		public static readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 3, false, 0);
		/// <summary>
		/// The third argument is IDProjectOrModelProperty, the same column that IsMyParent and
		/// OnObjectParentChanged read to find the owner.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ApplicationPlanningUserPermission", "ProjectOrModelUserPermission", ApplicationPlanningUserPermission.IDProjectOrModelProperty   , null);
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]{ApplicationPlanningUserPermission.IDPermissionProperty, 
			ApplicationPlanningUserPermission.IDAuthorizationObjectProperty, 
			ApplicationPlanningUserPermission.IDProjectOrModelProperty};


		///<summary>
		/// public constructor
		///</summary>
		protected internal ApplicationPlanningUserPermission() : base() {
		}
		
		public ApplicationPlanningUserPermissionHistories History { 
			get{
				return Repository.Factory.CreateApplicationPlanningUserPermissionHistories(Repository, this);
			}
		}
		
		internal override ObjectDescriptor ObjectTypeDescriptor{
			get { 
				return ObjectType; 
			}
		}
		
		internal override PropertyDescriptor[] PropertyDescriptors{
			get { 
				return AllDescriptors; 
			}
		}
		
		/// <summary>
		/// Tells the base class how much space to reserve for this object's data.
		/// </summary>
		internal override int InitialCapacity{
			get { 
				return 4; 
			}
		}
		
		#region PropertyAccessors	
		public ObjectId PermissionID{ 
				get {
				return GetValue<ObjectId>(IDPermissionProperty);
			}
			internal set {
				SetValue(IDPermissionProperty,  value);
			}
		}		
		
		/// <summary>
		/// The getter throws EmptyMemberPropertyException when no permission id is stored, rather
		/// than returning null. The setter passes value to ValidateObjectPropertyValue before it
		/// reads value.Id.
		/// </summary>
		public Permission Permission{ 
				get {
				ObjectId id = GetValue<ObjectId>(IDPermissionProperty);
				if (ObjectId.IsNullOrEmpty(id)) {
					throw new EmptyMemberPropertyException(GetType(), ObjectTypeDescriptor, Id, "Permission");
				} else {
					return Permissions.GetOrSelect(Repository, id);
				}
			}
			set {
				ValidateObjectPropertyValue(IDPermissionProperty, value, "Permission");
				SetValue(IDPermissionProperty, value.Id);
			}
		}		

		public ObjectId AuthorizationObjectID{ 
				get {
				return GetValue<ObjectId>(IDAuthorizationObjectProperty);
			}
			internal set {
				SetValue(IDAuthorizationObjectProperty,  value);
			}
		}		
		
		/// <summary>
		/// Follows the same rules as Permission: an empty id throws on read, and the value is
		/// validated before its id is stored.
		/// </summary>
		public AuthorizationObject AuthorizationObject{ 
				get {
				ObjectId id = GetValue<ObjectId>(IDAuthorizationObjectProperty);
				if (ObjectId.IsNullOrEmpty(id)) {
					throw new EmptyMemberPropertyException(GetType(), ObjectTypeDescriptor, Id, "AuthorizationObject");
				} else {
					return AuthorizationObjects.GetOrSelect(Repository, id);
				}
			}
			set {
				ValidateObjectPropertyValue(IDAuthorizationObjectProperty, value, "AuthorizationObject");
				SetValue(IDAuthorizationObjectProperty, value.Id);
			}
		}		

		public ObjectId ApplicationPlanningID{ 
				get {
				return GetValue<ObjectId>(IDProjectOrModelProperty);
			}
			internal set {
				SetValue(IDProjectOrModelProperty,  value);
			}
		}		
		
		public ApplicationPlanning ApplicationPlanning{ 
				get {
				ObjectId id = GetValue<ObjectId>(IDProjectOrModelProperty);
				if (ObjectId.IsNullOrEmpty(id)) {
					throw new EmptyMemberPropertyException(GetType(), ObjectTypeDescriptor, Id, "ApplicationPlanning");
				} else {
					return ApplicationPlannings.GetOrSelect(Repository, id);
				}
			}
			// Unlike the other object setters, this one also calls OnObjectParentChanged after
			// storing the id, so the record is moved under the new owner.
			set {
				ValidateObjectPropertyValue(IDProjectOrModelProperty, value, "ApplicationPlanning");
				SetValue(IDProjectOrModelProperty, value.Id);
				OnObjectParentChanged(CurrentUser);
			}
		}		
		#endregion PropertyAccessors
		
		
		#region cleanup implementation
		/// <summary>
		/// Invalidates the raw data, so any reads after this point must reload it.
		/// </summary>
		internal override void Cleanup() {
			RawData.Invalidate();			
		}
		#endregion
		
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
		}
		
		#region UnchangedLists implementation
		protected override void FreeChildUnchangedLazyProperties() {
		}
		#endregion FreeChildUnchangedLazyProperties

		#region adding objects
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification) {
		}
		
		/// <summary>
		/// Returns false for every input because this type accepts no child objects.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
			return false;
		}
		#endregion
		
		#region update objects
		/// <summary>
		/// Calls Update only for a valid object that is new or checked out. In every other case it
		/// returns true without writing. It returns false only when Update reports failure.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					if (!Update(throwException)) {
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// A null parent always counts as a match. Otherwise the parent's id must equal the stored
		/// IDProjectOrModel value, read for the given user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
			if (parentObject == null) {
				return true;
			}
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Passes the owner id, as seen by the user, to ApplyParentChanges. The ApplicationPlanning
		/// setter calls this after every change of the parent id.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user) {
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty));
		}

		#endregion
		
		#region initializing of objects
		internal override void InitializeDefaultValues(ArrayList data){
		}
		#endregion


	}
}
