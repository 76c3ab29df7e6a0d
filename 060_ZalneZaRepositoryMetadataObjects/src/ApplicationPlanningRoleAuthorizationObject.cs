/*
 * Links a role to an authorization object: slot 1 holds the role id, which is the parent key, and
 * slot 2 holds the authorization object id. The object owns no child collections, so every child
 * hook is empty or returns false, and saving touches only the object itself. Setting
 * ApplicationPlanningRole stores the key and then calls OnObjectParentChanged, while setting
 * AuthorizationObject only stores its key.
 */
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ApplicationPlanningRoleAuthorizationObject : DataObjectBase
	{
		/// <summary>
		/// Slot 1. The ApplicationPlanningRole collection getter passes this descriptor to Init
		/// together with the role's Id, and IsMyParent compares against it.
		/// </summary>
		public static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1, false, 0);
		public static readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2, false, 0);
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ApplicationPlanningRoleAuthorizationObject", "ModelRoleAuthorizationObject", IDRoleProperty, null);
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { IDRoleProperty, IDAuthorizationObjectProperty };

		#region [  CONSTRUCTORS  ]
        
		protected internal ApplicationPlanningRoleAuthorizationObject()
		{
		}

		#endregion
		#region [  CLASS METHODS  ]

		internal override ObjectDescriptor ObjectTypeDescriptor
		{
			get
			{
				return ObjectType;
			}
		}

		internal override PropertyDescriptor[] PropertyDescriptors
		{
			get
			{
				return AllDescriptors;
			}
		}

		/// <summary>
		/// Three covers slot 0 plus the two descriptor indexes 1 and 2.
		/// </summary>
		internal override int InitialCapacity
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// With no child collections, cleanup only invalidates the raw data.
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
		}

		/// <summary>
		/// Always false, because this type holds no child collections.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			return false;
		}

		/// <summary>
		/// Returns true without saving when the object is not valid. Otherwise it saves itself only
		/// if it is checked out or new, and returns false if that save fails.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// A null parent matches. Otherwise the parent's Id is compared with the role key as the
		/// given user sees it.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
				return true;
			}

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDRoleProperty))
			{
				return true;
			}

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDRoleProperty));
		}

		#endregion
		#region [  PUBLIC PROPERTIES AND METHODS  ]

		/// <summary>
		/// Each read creates a new history collection for this link.
		/// </summary>
		public ApplicationPlanningRoleAuthorizationObjectHistories History
		{
			get
			{
				return Repository.Factory.CreateApplicationPlanningRoleAuthorizationObjectHistories(Repository, this);
			}
		}

		/// <summary>
		/// Accesses the raw of the <inheritdoc cref="PropertyDescriptor.Name" /> property.
		/// </summary>
		[ContentProperty] //IDRoleProperty(PROJECTORMODELROLEAUTHOBJECT_IDROLE)
		public ObjectId ApplicationPlanningRoleID
		{
			get
			{
				return GetValue<ObjectId>(IDRoleProperty);
			}
			internal set
			{
				SetValue<ObjectId>(IDRoleProperty, value);
			}
		}

		/// <summary>
		/// Accesses the parent object (named <c>ApplicationPlanningRole</c>) by getting/setting the value of the <c>ApplicationPlanningRoleID</c> property.
		/// </summary>
		[Parent]
		[NavigationProperty("FK_PROJECTORMODELROLEAUTHOBJECT_PMODELROLE")]
		[ContentProperty] //IDRoleProperty(PROJECTORMODELROLEAUTHOBJECT_IDROLE)
		public ApplicationPlanningRole ApplicationPlanningRole
		{
			get
			{
				// An empty role key throws rather than returning null. Otherwise the role is
				// fetched through ApplicationPlanningRoles.GetOrSelect.
				ObjectId id = GetValue<ObjectId>(IDRoleProperty);
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ApplicationPlanningRole");
				}
               
				return ApplicationPlanningRoles.GetOrSelect(Repository, id);
			}
			set
			{
                ValidateObjectPropertyValue<ApplicationPlanningRole>(IDRoleProperty, value, "IDRole");
                SetValue<ObjectId>(IDRoleProperty, value.Id);
                // Called after the key is stored, so ApplyParentChanges receives the new role id.
                OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Accesses the raw of the <inheritdoc cref="PropertyDescriptor.Name" /> property.
		/// </summary>
		[InternalProperty]
		[ContentProperty] //IDAuthorizationObjectProperty(FK_PROJECTORMODELROL_PROJECTORMODELAUT)
		public ObjectId AuthorizationObjectID
		{
			get
			{
				return GetValue<ObjectId>(IDAuthorizationObjectProperty);
			}
			internal set
			{
				SetValue<ObjectId>(IDAuthorizationObjectProperty, value);
			}
		}

		/// <summary>
		/// Accesses the parent object (named <c>AuthorizationObject</c>) by getting/setting the value of the <c>AuthorizationObjectID</c> property.
		/// </summary>
		[NavigationProperty("FK_PROJECTORMODELROL_PROJECTORMODELAUT")]
		[ContentProperty] //IDAuthorizationObjectProperty(FK_PROJECTORMODELROL_PROJECTORMODELAUT)
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				// As with the role, an empty key throws instead of returning null.
				ObjectId id = GetValue<ObjectId>(IDAuthorizationObjectProperty);
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
				}
               
				return AuthorizationObjects.GetOrSelect(Repository, id);
			}
			set
			{
                ValidateObjectPropertyValue<AuthorizationObject>(IDAuthorizationObjectProperty, value, "AuthorizationObject");
                // Only the key is stored. No parent change is raised, because the authorization
                // object is not the parent link.
                SetValue<ObjectId>(IDAuthorizationObjectProperty, value.Id);
			}
		}

		#endregion
		#region [  STATIC INITIALIZATION HANDLERS  ]
        
		/// <summary>
		/// No defaults are set, so both keys stay as the data gives them until assigned.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
		}

		#endregion
	}
}
