/*
 * Represents a role held by an application planning as a data object. Its seven values live in an
 * indexed raw-data array that is read and written through the static descriptors, and the
 * planning's id serves as its parent key. The role owns three child collections (settings,
 * authorization objects and permissions), and each is built only on first access. Every base-class
 * hook here (cleanup, invalidation, unloading, child notifications, adding and saving) forwards to
 * a collection only if it already exists, so none of these hooks loads data. Setting the parent
 * through ApplicationPlanning stores the new key and then calls OnObjectParentChanged, which
 * passes the key to ApplyParentChanges.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ApplicationPlanningRole : DataObjectBase
	{
		/// <summary>
		/// Each descriptor's second argument is its slot in the raw-data array, 1 through 7 in this
		/// class, and none of them uses slot 0. The length argument matches the validation
		/// attributes further down, for example 50 for Name and 200 for Description.
		/// </summary>
		public static readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 1, false, 0);
		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
		public static readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 4, true, 0);
		public static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);
		public static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);
		public static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);
		/// <summary>
		/// The parent key descriptor passed here is the same one that IsMyParent and
		/// OnObjectParentChanged read. Changing the parent key of this type therefore means
		/// changing all three together.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ApplicationPlanningRole", "ProjectOrModelRole", IDProjectOrModelProperty, null);
		/// <summary>
		/// Kept in index order. The history class declares the same names and indexes, so adding or
		/// moving a descriptor here calls for the same change there.
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { IDProjectOrModelProperty, NameProperty, DescriptionProperty, ChildOrderProperty, IDProjectContentProperty, ProjectContentStateProperty, IsProjectContentProtectedProperty };
		/// <summary>
		/// Null until the matching property is first read. The null checks in the hooks below rely
		/// on this to skip collections that were never loaded.
		/// </summary>
		private ApplicationPlanningRoleSettings _collApplicationPlanningRoleSettings;
		private ApplicationPlanningRoleAuthorizationObjects _collRoleAuthorizationObjects;
		private ApplicationPlanningRolePermissions _collRolePermissions;

		#region [  CONSTRUCTORS  ]
        
		protected internal ApplicationPlanningRole()
		{
		}

		#endregion
		#region [  CLASS METHODS  ]

		/// <summary>
		/// Returns the role's Name, so the identifying text changes whenever Name is set.
		/// </summary>
		public override string IdentificationName
		{
			get
			{
				return GetValue<string>(NameProperty);
			}
		}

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
		/// Eight covers slot 0 plus the seven descriptor indexes 1 through 7.
		/// </summary>
		internal override int InitialCapacity
		{
			get
			{
				return 8;
			}
		}

		protected override bool MakeNameUnique
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Dropping the three references makes the next property read build fresh collections
		/// through EnsureInitialized. The raw data is invalidated after the references are cleared.
		/// </summary>
		internal override void Cleanup()
		{
			_collApplicationPlanningRoleSettings = null;
			_collRoleAuthorizationObjects = null;
			_collRolePermissions = null;
			RawData.Invalidate();
		}

		/// <summary>
		/// Only collections that were already loaded are invalidated, each with the same flags.
		/// Collections that were never loaded stay null rather than being created.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collRoleAuthorizationObjects != null)
			{
				_collRoleAuthorizationObjects.Invalidate(recursive, keepPrivateData, invalidationType);
			}

			if (_collApplicationPlanningRoleSettings != null)
			{
				_collApplicationPlanningRoleSettings.Invalidate(recursive, keepPrivateData, invalidationType);
			}

			if (_collRolePermissions != null)
			{
				_collRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

		/// <summary>
		/// Asks each loaded child collection to unload its lazy properties, passing true.
		/// Collections that were never read are skipped.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collApplicationPlanningRoleSettings != null)
			{
				_collApplicationPlanningRoleSettings.UnloadLazyProperties(true);
			}

			if (_collRoleAuthorizationObjects != null)
			{
				_collRoleAuthorizationObjects.UnloadLazyProperties(true);
			}

			if (_collRolePermissions != null)
			{
				_collRolePermissions.UnloadLazyProperties(true);
			}
		}

		/// <summary>
		/// The notification goes to at most one collection, the first whose member type matches the
		/// inserted object's type. If that collection has not been loaded, the notification is
		/// dropped here, since there is no loaded list to update.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			if (_collApplicationPlanningRoleSettings != null && notification.ObjectType.ClassTypeEquals(ApplicationPlanningRoleSetting.ObjectType))
			{
				_collApplicationPlanningRoleSettings.OnObjectAdded(notification);
				return;
			}

			if (_collRoleAuthorizationObjects != null && notification.ObjectType.ClassTypeEquals(ApplicationPlanningRoleAuthorizationObject.ObjectType))
			{
				_collRoleAuthorizationObjects.OnObjectAdded(notification);
				return;
			}

			if (_collRolePermissions != null && notification.ObjectType.ClassTypeEquals(ApplicationPlanningRolePermission.ObjectType))
			{
				_collRolePermissions.OnObjectAdded(notification);
				return;
			}
		}

		/// <summary>
		/// Routes the object by its type. For example, given a setting while the settings
		/// collection is not loaded and initializeCollection is false, it returns false and creates
		/// nothing. With initializeCollection true, the ApplicationPlanningRoleSettings getter
		/// creates the collection and the result of its Add is returned. Objects of any other type
		/// return false.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ApplicationPlanningRoleSetting.ObjectType))
			{
				return (_collApplicationPlanningRoleSettings != null || initializeCollection) && ApplicationPlanningRoleSettings.Add(dataObject);
			}

			if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ApplicationPlanningRoleAuthorizationObject.ObjectType))
			{
				return (_collRoleAuthorizationObjects != null || initializeCollection) && ApplicationPlanningRoleAuthorizationObjects.Add(dataObject);
			}

			if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ApplicationPlanningRolePermission.ObjectType))
			{
				return (_collRolePermissions != null || initializeCollection) && ApplicationPlanningRolePermissions.Add(dataObject);
			}

			return false;
		}

		/// <summary>
		/// Returns true without doing anything when the object is not valid. Otherwise the role
		/// itself is saved before any child collection, and only if it is checked out or new.
		/// Authorization objects and permissions are updated whenever they are loaded, while
		/// settings are updated only when recursive is true. The first false result stops the
		/// sequence, and later collections are not updated.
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

				if (_collRoleAuthorizationObjects != null)
				{
					if (!_collRoleAuthorizationObjects.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}

				if (recursive && _collApplicationPlanningRoleSettings != null)
				{
					if (!_collApplicationPlanningRoleSettings.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}

				if (_collRolePermissions != null)
				{
					if (!_collRolePermissions.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// A null parent always counts as a match. Otherwise the parent's Id is compared with the
		/// parent key as the given user sees it in the raw data.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
				return true;
			}

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Reads the parent key as seen by the given user and hands it to ApplyParentChanges.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty));
		}

		#endregion
		#region [  PUBLIC PROPERTIES AND METHODS  ]

		/// <summary>
		/// Each read creates a new history collection for this role from the factory, and nothing
		/// is cached.
		/// </summary>
		public ApplicationPlanningRoleHistories History
		{
			get
			{
				return Repository.Factory.CreateApplicationPlanningRoleHistories(Repository, this);
			}
		}

		/// <summary>
		/// Accesses the raw of the <inheritdoc cref="PropertyDescriptor.Name" /> property.
		/// </summary>
		[ContentProperty] //IDProjectOrModelProperty(PROJECTORMODELROLE_IDMODELCHAR_IDPROJECT)
		public ObjectId ApplicationPlanningID
		{
			get
			{
				return GetValue<ObjectId>(IDProjectOrModelProperty);
			}
			internal set
			{
				SetValue<ObjectId>(IDProjectOrModelProperty, value);
			}
		}

		/// <summary>
		/// Accesses the parent object (named <c>ApplicationPlanning</c>) by getting/setting the value of the <c>ApplicationPlanningID</c> property.
		/// </summary>
		[Parent]
		[NavigationProperty("FK_PROJECTORMODELROLE_IDMODELCHAR_IDPROJECT")]
		[ContentProperty] //IDProjectOrModelProperty(PROJECTORMODELROLE_IDMODELCHAR_IDPROJECT)
		public ApplicationPlanning ApplicationPlanning
		{
			// An empty parent key throws instead of returning null, so a role without a planning
			// fails here. Otherwise the planning is fetched by id through
			// ApplicationPlannings.GetOrSelect.
			get
			{
				ObjectId id = GetValue<ObjectId>(IDProjectOrModelProperty);
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ApplicationPlanning");
				}
               
				return ApplicationPlannings.GetOrSelect(Repository, id);
			}
			set
			{
                // Validation runs before the key is stored, and OnObjectParentChanged runs after
                // it, so the parent change is applied with the new key already in place.
                ValidateObjectPropertyValue<ApplicationPlanning>(IDProjectOrModelProperty, value, "ApplicationPlanning");
                SetValue<ObjectId>(IDProjectOrModelProperty, value.Id);
                OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Accesses the value of the <inheritdoc cref="PropertyDescriptor.Name" /> property.
		/// </summary>
		[Required(ErrorMessage = StringTableErrors.EmptyUserPlanningRoleNameErrorMessage), MaxLength(50, ErrorMessage = StringTableErrors.ItemsNameLengthErrorMessage), StringLength(50, ErrorMessage = StringTableErrors.ItemsNameLengthErrorMessage)]
		[RegularExpression(@"^[^\/\\""<>:?*''&|%;+=\[\]##§°’!~(),\^$`´{}&#8220;&#8221; ]+$", ErrorMessage = StringTableErrors.InvalidCharactersItemsNameLengthErrorMessage)]
		[ContentProperty] //NameProperty(NAME)
		public String Name
		{
			get
			{
				return GetValue<String>(NameProperty);
			}
			set
			{
                ValidatePropertyValue<string>(NameProperty, value, "Name");
				SetValue<String>(NameProperty, value);
			}
		}

		/// <summary>
		/// Accesses the value of the <inheritdoc cref="PropertyDescriptor.Name" /> property.
		/// </summary>
		[DataType(DataType.MultilineText)]
		[MaxLength(200, ErrorMessage = StringTableErrors.DescriptionLengthErrorMessage), StringLength(200, ErrorMessage = StringTableErrors.DescriptionLengthErrorMessage)]
		[ContentProperty] //DescriptionProperty(DESCRIPTION2)
		public String Description
		{
			get
			{
				return GetValue<String>(DescriptionProperty);
			}
			set
			{
                ValidatePropertyValue<string>(DescriptionProperty, value, "Description");
				SetValue<String>(DescriptionProperty, value);
			}
		}

		/// <summary>
		/// Accesses the value of the <inheritdoc cref="PropertyDescriptor.Name" /> property.
		/// </summary>
		[ContentProperty] //ChildOrderProperty(CHILDORDER)
		public System.Double? ChildOrder
		{
			get
			{
				return GetValue<System.Double?>(ChildOrderProperty);
			}
			set
			{
				ValidatePropertyValue<System.Double>(ChildOrderProperty, value, "ChildOrder");
				SetValue<System.Double?>(ChildOrderProperty, value);
			}
		}

		/// <summary>
		/// Accesses the raw of the <inheritdoc cref="PropertyDescriptor.Name" /> property.
		/// </summary>
		[InternalProperty]
		[ContentProperty] //IDProjectContentProperty(FK_PROJECTORMODELCONTENT_PMODELROLE)
		public ObjectId ProjectContentID
		{
			get
			{
				return GetValue<ObjectId>(IDProjectContentProperty);
			}
			internal set
			{
				SetValue<ObjectId>(IDProjectContentProperty, value);
			}
		}

		/// <summary>
		/// Accesses the parent object (named <c>ProjectContent</c>)
		/// by getting/setting the value of the <c>ProjectContentID</c> property.
		/// </summary>
		[NavigationProperty("FK_PROJECTORMODELCONTENT_PMODELROLE")]
		[ContentProperty] //IDProjectContentProperty(FK_PROJECTORMODELCONTENT_PMODELROLE)
		public ProjectContent ProjectContent
		{
			get
			{
				// Unlike ApplicationPlanning, an empty content key does not throw here. The key is
				// passed to ProjectContents.GetOrSelect as it is.
				return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectContentProperty));
			}
			set
			{
                ValidateObjectPropertyValue<ProjectContent>(IDProjectContentProperty, value, "ProjectContent");
				// A null value clears the content key. No parent change is raised, because
				// ProjectContent is not the parent link.
				ObjectId id = (value != null) ? value.Id : null;
				SetValue<ObjectId>(IDProjectContentProperty, id);
			}
		}

		/// <summary>
		/// Accesses the value of the <inheritdoc cref="PropertyDescriptor.Name" /> property.
		/// </summary>
		[ContentProperty] //ProjectContentStateProperty(STATE)
		public ProjectContentState ProjectContentState
		{
			get
			{
				// The state is stored as an Int32 and cast to the enum on read and back on write,
				// so the raw data holds the number, not the enum.
				return (ProjectContentState) GetValue<Int32>(ProjectContentStateProperty);
			}
			set
			{
				ValidatePropertyValue<Int32>(ProjectContentStateProperty, (Int32) value, "ProjectContentState");
				SetValue<Int32>(ProjectContentStateProperty, (Int32) value);
			}
		}

		/// <summary>
		/// Accesses the value of the <inheritdoc cref="PropertyDescriptor.Name" /> property.
		/// </summary>
		[Required(ErrorMessage = "Missing required value (IsProjectContentProtected)")]
		[ContentProperty] //IsProjectContentProtectedProperty(ISPROTECTED)
		public Boolean IsProjectContentProtected
		{
			get
			{
				return GetValue<Boolean>(IsProjectContentProtectedProperty);
			}
			set
			{
				ValidatePropertyValue<Boolean>(IsProjectContentProtectedProperty, value, "IsProjectContentProtected");
				SetValue<Boolean>(IsProjectContentProtectedProperty, value);
			}
		}

		internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
		{
			get
			{
				// Built anew from the current values on each read. Reading it also reads
				// ProjectContent, which looks up the content object through GetOrSelect.
				return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
			}
		}

		/// <summary>
		/// Accesses the children objects (named <c>ApplicationPlanningRoleSettings</c>).
		/// </summary>
		[Children]
		[NavigationProperty("FK_PROJECTORMODELROLESETTING_PMODELROLE")]
		public ApplicationPlanningRoleSettings ApplicationPlanningRoleSettings
		{
			get
			{
				// EnsureInitialized stores the lambda's result in the field. When Id is null the
				// lambda returns null without calling the factory. Otherwise the new collection is
				// initialized with the child's IDRole descriptor and this role's Id converted to
				// upper case.
				return EnsureInitialized(ref _collApplicationPlanningRoleSettings, () =>
				{
					ApplicationPlanningRoleSettings settings = null;
					if (Id != null)
					{
						settings = Repository.Factory.CreateApplicationPlanningRoleSettings(this, false);
						settings.Init(ApplicationPlanningRoleSetting.IDRoleProperty, Id.ToString().ToUpper());
					}

					return settings;
				});
			}
		}

		/// <summary>
		/// Accesses the children objects (named <c>ApplicationPlanningRolePermissions</c>).
		/// </summary>
		[Children]
		[NavigationProperty("FK_PROJECTORMODELROLEPERMISSION_PMODELROLE")]
		public ApplicationPlanningRolePermissions ApplicationPlanningRolePermissions
		{
			get
			{
				// Built the same way as the settings collection, keyed by the permission's IDRole
				// descriptor and this role's upper-case Id.
				return EnsureInitialized(ref _collRolePermissions, () =>
				{
					ApplicationPlanningRolePermissions permissions = null;
					if (Id != null)
					{
						permissions = Repository.Factory.CreateApplicationPlanningRolePermissions(this, false);
						permissions.Init(ApplicationPlanningRolePermission.IDRoleProperty, Id.ToString().ToUpper());
					}

					return permissions;
				});
			}
		}

		/// <summary>
		/// Accesses the children objects (named <c>ApplicationPlanningRoleAuthorizationObjects</c>).
		/// </summary>
		[Children]
		[NavigationProperty("FK_PROJECTORMODELROLEAUTHOBJECT_PMODELROLE")]
		public ApplicationPlanningRoleAuthorizationObjects ApplicationPlanningRoleAuthorizationObjects
		{
			get
			{
				// Built the same way as the settings collection, keyed by the authorization
				// object's IDRole descriptor and this role's upper-case Id.
				return EnsureInitialized(ref _collRoleAuthorizationObjects, () =>
				{
					ApplicationPlanningRoleAuthorizationObjects authorizationObjects = null;
					if (Id != null)
					{
						authorizationObjects = Repository.Factory.CreateApplicationPlanningRoleAuthorizationObjects(this, false);
						authorizationObjects.Init(ApplicationPlanningRoleAuthorizationObject.IDRoleProperty, Id.ToString().ToUpper());
					}

					return authorizationObjects;
				});
			}
		}

		#endregion
		#region [  STATIC INITIALIZATION HANDLERS  ]
        
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Only Name, state and protection get defaults, and the other slots are left as given.
			// The empty Name is rejected by the Required attribute on Name until a name is
			// assigned.
			data[NameProperty.Index] = String.Empty;
			data[ProjectContentStateProperty.Index] = 0;
			data[IsProjectContentProtectedProperty.Index] = false;
		}

		#endregion
	}
}
