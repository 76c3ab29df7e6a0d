using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Cache;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Object class which is used for persistence management of a <see cref="ModelRolePermission"/>.
	/// </summary>
	public class ModelRolePermission : DataObjectBase
	{
        #region Constants
		/// <summary>	
		/// Property descriptor of the IDRole column.	
		/// </summary>	
		public static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1, false, 0);	
		/// <summary>	
		/// Property descriptor of the IDPermission column.	
		/// </summary>	
		public static readonly PropertyDescriptor IDPermissionProperty = new PropertyDescriptor("IDPermission", 2, false, 0);	
		/// <summary>	
		/// Property descriptor of the IDProjectContent column.	
		/// </summary>	
		public static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 3, true, 0);	
		/// <summary>	
		/// Property descriptor of the ProjectContentState column.	
		/// </summary>	
		public static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 4, false, 0);	
		/// <summary>	
		/// Property descriptor of the IsProjectContentProtected column.	
		/// </summary>	
		public static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 5, false, 0);
		/// <summary>	
		/// Object descriptor of a <see cref="ModelRolePermission"/>.	
		/// </summary>	
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelRolePermission", "ProjectOrModelRolePermission", IDRoleProperty, null);

		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] {
			IDRoleProperty,IDPermissionProperty,IDProjectContentProperty,ProjectContentStateProperty,IsProjectContentProtectedProperty		};
        #endregion

        #region Collection holders
		private ModelRegisterredRolePermissions _collRegisterredRolePermissions;
        #endregion

        #region Constructors/Destructors
		/// <summary>
		/// For internal use only.
		/// </summary>
		protected internal ModelRolePermission()
		{
		}

        #endregion

        #region Object layer implementation
      
		internal override ObjectDescriptor ObjectTypeDescriptor
		{
			get { return ObjectType; }
		}
		
		internal override PropertyDescriptor[] PropertyDescriptors
		{
			get { return AllDescriptors; }
		}

		/// <summary>
		/// This is one more than the five columns, because column index 0 is taken by the Id
		/// (descriptors start at index 1).
		/// </summary>
		internal override int InitialCapacity
		{
			get { return 6; }
		}

		/// <summary>
		/// The child collection is dropped before the data is invalidated, so the next access
		/// rebuilds it from fresh data.
		/// </summary>
		internal override void Cleanup()
		{
			_collRegisterredRolePermissions = null;

			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collRegisterredRolePermissions != null) _collRegisterredRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);

		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		
			if (_collRegisterredRolePermissions != null) _collRegisterredRolePermissions.UnloadLazyProperties(true);

		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{

			// A notification is forwarded only to a collection that has already been loaded. An
			// unloaded collection picks the object up when it is first selected.
			if (_collRegisterredRolePermissions != null && notification.ObjectType.ClassTypeEquals(ModelRegisterredRolePermission.ObjectType))
				_collRegisterredRolePermissions.OnObjectAdded(notification);
		}
		
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{

			// A child is added only when its type matches. The lazy collection must already exist
			// or initializeCollection must be true. The add goes through the public property, so
			// that property may create the collection first.
			return (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelRegisterredRolePermission.ObjectType) && (_collRegisterredRolePermissions != null || initializeCollection)
					&& ModelRoleRegisterredRolePermissions.Add(dataObject));
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// Only new or checked-out objects write themselves. Children are still updated
				// afterwards, and the first failure stops the cascade with false.
				if (IsCheckedout || IsNew) if (!Update(throwException)) return false;

				if (_collRegisterredRolePermissions != null && !_collRegisterredRolePermissions.UpdateChilds(recursive, throwException)) return false;

			}

			return true;
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent counts as a match, so a check without a parent always passes.
			// Otherwise the parent's Id must equal the IDRole value as seen by the given user.
			if (parentObject is null) return true;
	
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDRoleProperty)) return true;
			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
		
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDRoleProperty));
		}
        #endregion

        #region Properties
		/// <summary>
		/// Gets the history object of this object.
		/// </summary>
		public ModelRolePermissionHistories History {
			// A new history wrapper is created on every access. It is not cached.
			get {
		        return Repository.Factory.CreateModelRolePermissionHistories(Repository, this);
			}
		}

		/// <summary>
		/// Gets or sets the value of the IDRole column.
		/// </summary>
		public ObjectId ModelRoleID {
			get { return GetValue<ObjectId>(IDRoleProperty);}
			internal set { SetValue<ObjectId>(IDRoleProperty, value); }
		}

		/// <summary>
		/// Gets or sets the object reference of a related <see cref="ModelRole"></see>.
		/// </summary>
		public ModelRole ModelRole
		    {
		        get 
		        {
    				// An empty role reference throws here instead of returning null, because
    				// IDRole is a non-nullable column.
    				ObjectId relatedId = GetValue<ObjectId>(IDRoleProperty);
    				if (ObjectId.IsNullOrEmpty(relatedId))
    					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelRole");
        
					return ModelRoles.GetOrSelect(Repository, relatedId);        
                }
				set
				{ 
					this.ValidateObjectPropertyValue(IDRoleProperty, value, "IDRole");
					SetValue<ObjectId>(IDRoleProperty, value.Id);
					// Changing the role moves this object to another parent, so the parent links
					// are applied right after the new Id is stored.
					OnObjectParentChanged(CurrentUser);
				}
		}

		/// <summary>
		/// Gets or sets the value of the IDPermission column.
		/// </summary>
		public ObjectId PermissionID {
			get { return GetValue<ObjectId>(IDPermissionProperty);}
			internal set { SetValue<ObjectId>(IDPermissionProperty, value); }
		}

		/// <summary>
		/// Gets or sets the object reference of a related <see cref="Permission"></see>.
		/// </summary>
		public Permission Permission
		    {
		        get 
		        {
    				ObjectId relatedId = GetValue<ObjectId>(IDPermissionProperty);
    				if (ObjectId.IsNullOrEmpty(relatedId))
    					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");
        
					return Permissions.GetOrSelect(Repository, relatedId);        
                }
				set
				{ 
					this.ValidateObjectPropertyValue(IDPermissionProperty, value, "Permission");
					SetValue<ObjectId>(IDPermissionProperty, value.Id);
				}
		}

		/// <summary>
		/// Gets or sets the value of the IDProjectContent column.
		/// </summary>
		public ObjectId ProjectContentID {
			get { return GetValue<ObjectId>(IDProjectContentProperty);}
			internal set { SetValue<ObjectId>(IDProjectContentProperty, value); }
		}

		/// <summary>
		/// Gets or sets the object reference of a related <see cref="ProjectContent"></see>.
		/// </summary>
		public ProjectContent ProjectContent
		{
		    // ProjectContent is optional because its descriptor is nullable. The getter leaves an
		    // empty Id to GetOrSelect, which returns null for it, and the setter stores null when
		    // given null.
		    get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectContentProperty), true); }
		    set
				{ 
					this.ValidateObjectPropertyValue(IDProjectContentProperty, value, "ProjectContent");
					// A null value clears the link. It must be stored as a null Id, because
					// value.Id would throw on null.
					ObjectId relatedId = (value is null) ? null : value.Id;
					SetValue<ObjectId>(IDProjectContentProperty, relatedId);
				}
		}

		/// <summary>
		/// Gets or sets the value of the ProjectContentState column.
		/// </summary>
		public ProjectContentState ProjectContentState {
			get { return (ProjectContentState)GetValue<int>(ProjectContentStateProperty); }
			set { 
				ValidatePropertyValue(ProjectContentStateProperty, (int)value, "ProjectContentState");
				SetValue<int>(ProjectContentStateProperty, (int)value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the IsProjectContentProtected column.
		/// </summary>
		public Boolean IsProjectContentProtected {
			get { return GetValue<Boolean>(IsProjectContentProtectedProperty); }
			set { 
				ValidatePropertyValue(IsProjectContentProtectedProperty, value, "IsProjectContentProtected");
				SetValue<Boolean>(IsProjectContentProtectedProperty, value);
			}
		}

		internal override ContentObjectSetting ContentSetting 
		{ 
			// This reads the ProjectContent property, so it can run a select when the content is
			// not in the cache.
			get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
		}
		/// <summary>
		/// Gets or sets the object collection of a related <see cref="ModelRegisterredRolePermission"></see>.
		/// </summary>
		public ModelRegisterredRolePermissions ModelRoleRegisterredRolePermissions
		{
		    get { 
			    // The collection is created on first access only. For an object without an Id the
			    // factory yields null, so the property stays null and later lookups try again.
			    return EnsureInitialized(ref this._collRegisterredRolePermissions, () =>
			    {
    				ModelRegisterredRolePermissions newCollection = null;
    				if(Id != null) 
    				{
        				newCollection = Repository.Factory.CreateModelRegisterredRolePermissions(this, false);
    					// Children are selected by their IDRolePerm column. The key is this
    					// object's Id as an upper-case string, so the comparison does not depend
    					// on how the Id was first written.
    					newCollection.Init(ModelRegisterredRolePermission.IDRolePermProperty, Id.ToString().ToUpper());
    				}
    				return newCollection;
		        });
			}
		}
        #endregion

        #region Default values
		/// <summary>
		/// New objects start with content state 0 and are not protected. Columns that are not set
		/// here stay as the base class leaves them.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ProjectContentStateProperty.Index] = 0;
			data[IsProjectContentProtectedProperty.Index] = false;
		}
        #endregion
	}
}
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Object collection class which is used for persistence management of <see cref="ModelRolePermission"/>.
	/// </summary>
    public class ModelRolePermissions : DataCollectionBase<ModelRolePermission>
    {
        /// <summary>
        /// A null or empty id returns null. The shared cache is checked first for an object this
        /// repository's user may see. Only on a miss is a single-row select made by id, and a null
        /// factory result also yields null.
        /// </summary>
        internal static ModelRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
			if (!ObjectId.IsNullOrEmpty(id))
	        {
            	ModelRolePermission obj;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
            	if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency)) return obj;
    
				ModelRolePermissions newCollection = repository.Factory.CreateModelRolePermissions(null, true);
				if (newCollection != null)
				{
					newCollection.Init(id);
					return newCollection.GetOnlyOne();
				}
			}
            return null;
        }

        #region Constructors/Destructors
		/// <summary>
		/// For internal use only.
		/// </summary>
        protected internal ModelRolePermissions(DataObjectBase parent): base(parent)
		{

		}

        #endregion

        #region Object layer implementation
   
		internal override ObjectDescriptor ContentTypeDescriptor
		{
			get { return ModelRolePermission.ObjectType; }
		}

        /// <summary>
        /// The DataContract will call this method when it needs to create a new business object from
        /// the result of a select command.
        /// </summary>
        internal override ModelRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {

			ObjectId objectId = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());

            //First lets create an instance of the object
			ModelRolePermission obj = Repository.Factory.CreateModelRolePermission(objectId);
			// An instance that is already valid keeps its data, and the loaded row is not applied
			// over it.
			if (!(obj is null) && !obj.IsValid) 
				obj.InitObjectData(data, loadingType);
				
			return obj;
		}

        /// <summary>
        /// Adds a new object with a new id to the collection.
        /// </summary>
        public ModelRolePermission Add()
        {
		    // Each call makes a fresh id, so repeated calls never collide.
		    return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new object and adds it to the collection. The Object will be of the same type as the
        /// other members added so far. But if this is a collection of type DataObject (without own type),
        /// the ObjecTypeIdentifier will be used to create a new object of specialized type.
        /// </summary>
        /// <param name="id">The persistent object Id.</param>
        /// <returns>The reference to the newly created object.</returns>
        public ModelRolePermission Add(ObjectId id)
        {
			ModelRolePermission newMember = null;
			// A read-only collection, such as a filtered view, throws instead of adding. If the
			// factory returns null or an object that is already valid, nothing is added and null
			// is returned.
			if (!IsReadOnly)
			{
				ModelRolePermission created = Repository.Factory.CreateModelRolePermission(id);
				if(!(created is null) && !created.IsValid)
				{
					created.InitNewObject();
					// When the collection belongs to a role, the new entry is linked to that role
					// before it is added. This keeps IsMyParent true for the owning collection.
					if (ParentObject is ModelRole) 
                        created.ModelRole = (ModelRole) ParentObject;
					AddMemberToCollection(created, true);
					newMember = created;
				}
			}
			else
			{
	 			throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}
			return newMember;
        }
        
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
			// Notifications are ignored while a refresh is pending, since the reload will bring in
			// the row anyway. They are also ignored on read-only views.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId objectID = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];

				ModelRolePermission newMember = Repository.Factory.CreateModelRolePermission(objectID);
				// An object that is already valid is taken as already present, so a repeated
				// notification does not add a duplicate.
				if (!(newMember is null) && !newMember.IsValid)
				{
					newMember.InitObjectData(notification);
					AddMemberToCollection(newMember, true);
				}
			}
        }
        #endregion

        #region View factory methods

		/// <summary>
		/// Gets the view factory functionality of this object.
		/// </summary>
		public ModelRolePermissionsViewFactory ViewFactory 
		{ 
			get { return new ModelRolePermissionsViewFactory(this); }
		}

		/// <summary>
		/// View factory class of this object type.
		/// </summary>
		public sealed class ModelRolePermissionsViewFactory : CollectionViewFactory<ModelRolePermissions, ModelRolePermission>
		{
			internal ModelRolePermissionsViewFactory(ModelRolePermissions collection):
			 base(collection)
			{
			
			}

			/// <summary>
			/// Creates a data container (<see cref="ModelRolePermissions"/>) that shows a subset
			/// from records of the internal data in the <see cref="ModelRolePermissions"/>. The internal data will 
			/// be reused for view.
			/// <remarks>
			/// The <see cref="SelectionFilter"/> structure will be verified by the Server for validation against injection attacks.
			/// </remarks>
			/// </summary>
			/// <param name="filter">The filter string.</param>
			/// <returns>A reference to a <see cref="ModelRolePermissions"/> with a filtered view of the current
			/// <see cref="ModelRolePermission"/> objects.</returns>
			public ModelRolePermissions CreateFilteredView ( SelectionFilter filter )
			{
				ArgumentValidator.IsNotNull("filter", filter);
				
				// The filtered view shares the source collection's data through Init(Collection),
				// adds the filter text as a custom filter and is marked read-only, so Add on the
				// view throws CollectionIsReadOnlyException. If the factory returns null, null is
				// returned to the caller.
				ModelRolePermissions newCollection = Collection.Repository.Factory.CreateModelRolePermissions(null, true);
				if (newCollection != null)
				{
					newCollection.Init(Collection);
					// The filter is stored as its string form, so any later change to the
					// SelectionFilter object has no effect on this view.
					newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
					newCollection.IsReadOnly = true;
				}
				return newCollection;
			}
		}
		#endregion

	}
	
}
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// History collection class of <see cref="ModelRolePermission"/>.
	/// </summary>
	public class ModelRolePermissionHistories  : HistoryCollectionBase<ModelRolePermissionHistory>
	{
		/// <summary>	
		/// Function for internal use only.	
		/// </summary>	
		protected override ModelRolePermissionHistory CreateHistory()
		{
			return Repository.Factory.CreateModelRolePermissionHistory(Repository, Parent);
		}

		/// <summary>	
		/// Constructor for internal use only.	
		/// </summary>	
		public ModelRolePermissionHistories () 
		{
		}
	}

	/// <summary>
	/// History object class of <see cref="ModelRolePermission"/>.
	/// </summary>
	public class ModelRolePermissionHistory : HistoryBase
	{
		/// <summary>
		/// Internal constructor
		/// </summary>
		internal ModelRolePermissionHistory(DataObjectBase parent):
		base(parent)
		{

		}

		/// <summary>	
		/// Returns the OLD value of <see cref="ModelRolePermission.IDRoleProperty"/>.	
		/// </summary>	
		public ObjectId IDRole
		{
			get 
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDRoleProperty);
			}
		}

		/// <summary>	
		/// Returns the OLD value of <see cref="ModelRolePermission.IDPermissionProperty"/>.	
		/// </summary>	
		public ObjectId IDPermission
		{
			get 
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDPermissionProperty);
			}
		}

		/// <summary>	
		/// Returns the OLD value of <see cref="ModelRolePermission.IDProjectContentProperty"/>.	
		/// </summary>	
		public ObjectId IDProjectContent
		{
			get 
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDProjectContentProperty);
			}
		}

		/// <summary>	
		/// Returns the OLD value of <see cref="ModelRolePermission.ProjectContentStateProperty"/>.	
		/// </summary>	
		public int ProjectContentState
		{
			get 
			{
				OnAccess();
				return RawData.GetValue<int>(ProjectContentStateProperty);
			}
		}

		/// <summary>	
		/// Returns the OLD value of <see cref="ModelRolePermission.IsProjectContentProtectedProperty"/>.	
		/// </summary>	
		public Boolean IsProjectContentProtected
		{
			get 
			{
				OnAccess();
				return RawData.GetValue<Boolean>(IsProjectContentProtectedProperty);
			}
		}
		/// <summary>
		/// These indexes must stay equal to those on ModelRolePermission, since the history reads
		/// the same raw row layout.
		/// </summary>
		private static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1, false, 0);
		private static readonly PropertyDescriptor IDPermissionProperty = new PropertyDescriptor("IDPermission", 2, false, 0);
		private static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 3, true, 0);
		private static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 4, false, 0);
		private static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 5, false, 0);
	}
}
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Object class which is used for persistence management of a <see cref="ModelRoleSetting"/>.
	/// </summary>
	public class ModelRoleSetting : DataObjectBase
	{
        #region Constants
		/// <summary>	
		/// Property descriptor of the IDRole column.	
		/// </summary>	
		public static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1, false, 0);	
		/// <summary>	
		/// Property descriptor of the IDSetting column.	
		/// </summary>	
		public static readonly PropertyDescriptor IDSettingProperty = new PropertyDescriptor("IDSetting", 2, false, 0);	
		/// <summary>	
		/// Property descriptor of the Value column.	
		/// </summary>	
		public static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 3, true, 2000);	
		/// <summary>	
		/// Property descriptor of the IDProjectContent column.	
		/// </summary>	
		public static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 4, true, 0);	
		/// <summary>	
		/// Property descriptor of the ProjectContentState column.	
		/// </summary>	
		public static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 5, false, 0);	
		/// <summary>	
		/// Property descriptor of the IsProjectContentProtected column.	
		/// </summary>	
		public static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 6, false, 0);
		/// <summary>	
		/// Object descriptor of a <see cref="ModelRoleSetting"/>.	
		/// </summary>	
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelRoleSetting", "ProjectOrModelRoleSetting", IDRoleProperty, null);

		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] {
			IDRoleProperty,IDSettingProperty,ValueProperty,IDProjectContentProperty,ProjectContentStateProperty,IsProjectContentProtectedProperty		};
        #endregion

        #region Constructors/Destructors
		/// <summary>
		/// For internal use only.
		/// </summary>
		protected internal ModelRoleSetting()
		{
		}

        #endregion

        #region Object layer implementation
      
		internal override ObjectDescriptor ObjectTypeDescriptor
		{
			get { return ObjectType; }
		}
		
		internal override PropertyDescriptor[] PropertyDescriptors
		{
			get { return AllDescriptors; }
		}

		/// <summary>
		/// This is one more than the six columns, because column index 0 is taken by the Id.
		/// </summary>
		internal override int InitialCapacity
		{
			get { return 7; }
		}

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
		
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{

			return false;
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew) if (!Update(throwException)) return false;

			}

			return true;
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject is null) return true;
	
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDRoleProperty)) return true;
			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
		
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDRoleProperty));
		}
        #endregion

        #region Properties
		/// <summary>
		/// Gets the history object of this object.
		/// </summary>
		public ModelRoleSettingHistories History {
			get {
		        return Repository.Factory.CreateModelRoleSettingHistories(Repository, this);
			}
		}

		/// <summary>
		/// Gets or sets the value of the IDRole column.
		/// </summary>
		public ObjectId IDRole {
			get { return GetValue<ObjectId>(IDRoleProperty); }
			set { 
				ValidatePropertyValue(IDRoleProperty, value, "IDRole");
				SetValue<ObjectId>(IDRoleProperty, value);
					// Changing the role moves this object to another parent, so the parent links
					// are applied right after the new Id is stored.
					OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Gets the object reference of a related <see cref="ModelRole"></see>.
		/// </summary>
		public ModelRole Role
		{
		    // Unlike the other reference getters, an empty IDRole gives null here instead of
		    // throwing.
		    get { return ModelRoles.GetOrSelect(Repository, GetValue<ObjectId>(IDRoleProperty), true); }
		}

		/// <summary>
		/// Gets or sets the value of the IDSetting column.
		/// </summary>
		public ObjectId SettingID {
			get { return GetValue<ObjectId>(IDSettingProperty);}
			internal set { SetValue<ObjectId>(IDSettingProperty, value); }
		}

		/// <summary>
		/// Gets or sets the object reference of a related <see cref="Setting"></see>.
		/// </summary>
		public Setting Setting
		    {
		        get 
		        {
    				ObjectId relatedId = GetValue<ObjectId>(IDSettingProperty);
    				if (ObjectId.IsNullOrEmpty(relatedId))
    					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Setting");
        
					return Settings.GetOrSelect(Repository, relatedId);        
                }
				set
				{ 
					this.ValidateObjectPropertyValue(IDSettingProperty, value, "Setting");
					SetValue<ObjectId>(IDSettingProperty, value.Id);
				}
		}

		/// <summary>
		/// Gets or sets the value of the Value column.
		/// </summary>
		public String Value {
			get { return GetValue<String>(ValueProperty); }
			set { 
				ValidatePropertyValue(ValueProperty, value, "Value");
				SetValue<String>(ValueProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the IDProjectContent column.
		/// </summary>
		public ObjectId ProjectContentID {
			get { return GetValue<ObjectId>(IDProjectContentProperty);}
			internal set { SetValue<ObjectId>(IDProjectContentProperty, value); }
		}

		/// <summary>
		/// Gets or sets the object reference of a related <see cref="ProjectContent"></see>.
		/// </summary>
		public ProjectContent ProjectContent
		{
		    get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectContentProperty), true); }
		    set
				{ 
					this.ValidateObjectPropertyValue(IDProjectContentProperty, value, "ProjectContent");
					ObjectId relatedId = (value is null) ? null : value.Id;
					SetValue<ObjectId>(IDProjectContentProperty, relatedId);
				}
		}

		/// <summary>
		/// Gets or sets the value of the ProjectContentState column.
		/// </summary>
		public ProjectContentState ProjectContentState {
			get { return (ProjectContentState)GetValue<int>(ProjectContentStateProperty); }
			set { 
				ValidatePropertyValue(ProjectContentStateProperty, (int)value, "ProjectContentState");
				SetValue<int>(ProjectContentStateProperty, (int)value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the IsProjectContentProtected column.
		/// </summary>
		public Boolean IsProjectContentProtected {
			get { return GetValue<Boolean>(IsProjectContentProtectedProperty); }
			set { 
				ValidatePropertyValue(IsProjectContentProtectedProperty, value, "IsProjectContentProtected");
				SetValue<Boolean>(IsProjectContentProtectedProperty, value);
			}
		}

		internal override ContentObjectSetting ContentSetting 
		{ 
			get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
		}
        #endregion

        #region Default values
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ProjectContentStateProperty.Index] = 0;
			data[IsProjectContentProtectedProperty.Index] = false;
		}
        #endregion
	}
}
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Object collection class which is used for persistence management of <see cref="ModelRole"/>.
	/// </summary>
    public class ModelRoles : DataCollectionBase<ModelRole>
    {
        /// <summary>
        /// A null or empty id returns null. The shared cache is checked first for an object this
        /// repository's user may see. Only on a miss is a single-row select made by id, and a null
        /// factory result also yields null.
        /// </summary>
        internal static ModelRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
			if (!ObjectId.IsNullOrEmpty(id))
	        {
            	ModelRole obj;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
            	if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency)) return obj;
    
				ModelRoles newCollection = repository.Factory.CreateModelRoles(null, true);
				if (newCollection != null)
				{
					newCollection.Init(id);
					return newCollection.GetOnlyOne();
				}
			}
            return null;
        }

        #region Constructors/Destructors
		/// <summary>
		/// For internal use only.
		/// </summary>
        protected internal ModelRoles(DataObjectBase parent): base(parent)
		{

		}

        #endregion

        #region Properties indexed by name
        
		/// <summary>	
		/// Returns a member of the collection indexed by the member column name value.	
		/// </summary>	
		public ModelRole this[string memberName]
		{
			get
			{
				// A missing name yields null unless the repository is set to throw from indexers.
				// TryGet and ContainsName never throw.
				ModelRole member = Name( memberName );
				if (member is null && Repository.IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
				
				return member;
			}
		}

        /// <summary>	
        /// Returns a true if a member with the <see cref="Name"/> exists into the collection.	
        /// </summary>	
        public bool ContainsName ( string name )
        {
        	return Name( name ) != null;
        }

		/// <summary>
		/// Returns a member from the <see cref="ModelRoles"/> indexed by <see cref="Name"/>.
		/// </summary>
		/// <param name="name">The indexing property value of the object being found.</param>
		/// <param name="item">An outgoing member or <c>null</c> if an object is not found.</param>
		/// <returns>
		///	A boolean indicating if the selection has been successfully made.
		/// </returns>
		public bool TryGet(string name, out ModelRole item)
		{
			item = Name( name );
			return (item != null);
		}
		
		/// <summary>
		/// Returns a member from the <see cref="ModelRoles"/> indexed by <see cref="Name"/>.
		/// </summary>
		/// <param name="name">The indexing property value of the object being found.</param>
		/// <returns>
		///	The requested member or <c>null</c> if an object is not found.
		/// </returns>
		public ModelRole TryGet(string name)
		{
			return Name( name );
		}
		
		/// <summary>
		/// The match ignores case by upper-casing both sides, so "Admin" and "ADMIN" find the same
		/// role. The members are scanned in order and the first match wins, so duplicate names
		/// resolve to the earliest member. A null name, or members with no name, never match.
		/// </summary>
		private ModelRole Name ( string membername )
		{
		    if (membername is null) return null;
			foreach (ModelRole member in this)
			{
				if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
				{	
					return member;
				}
			}
			return null;
		}
        #endregion

        #region Object layer implementation
   
		internal override ObjectDescriptor ContentTypeDescriptor
		{
			get { return ModelRole.ObjectType; }
		}

        /// <summary>
        /// The DataContract will call this method when it needs to create a new business object from
        /// the result of a select command.
        /// </summary>
        internal override ModelRole CreateMember(ArrayList data, DataLoadingType loadingType)
        {

			ObjectId objectId = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());

            //First lets create an instance of the object
			ModelRole obj = Repository.Factory.CreateModelRole(objectId);
			if (!(obj is null) && !obj.IsValid) 
				obj.InitObjectData(data, loadingType);
				
			return obj;
		}

        /// <summary>
        /// Adds a new object with a new id to the collection.
        /// </summary>
        public ModelRole Add()
        {
		    return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new object and adds it to the collection. The Object will be of the same type as the
        /// other members added so far. But if this is a collection of type DataObject (without own type),
        /// the ObjecTypeIdentifier will be used to create a new object of specialized type.
        /// </summary>
        /// <param name="id">The persistent object Id.</param>
        /// <returns>The reference to the newly created object.</returns>
        public ModelRole Add(ObjectId id)
        {
			ModelRole newMember = null;
			if (!IsReadOnly)
			{
				ModelRole created = Repository.Factory.CreateModelRole(id);
				if(!(created is null) && !created.IsValid)
				{
					created.InitNewObject();
					// When the collection belongs to a model, the new role is linked to it before
					// it is added.
					if (ParentObject is Model) 
						created.Model = (Model) ParentObject;
					AddMemberToCollection(created, true);
					newMember = created;
				}
			}
			else
			{
	 			throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}
			return newMember;
        }
        
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId objectID = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];

				ModelRole newMember = Repository.Factory.CreateModelRole(objectID);
				if (!(newMember is null) && !newMember.IsValid)
				{
					newMember.InitObjectData(notification);
					AddMemberToCollection(newMember, true);
				}
			}
        }
        #endregion

        #region View factory methods

		/// <summary>
		/// Gets the view factory functionality of this object.
		/// </summary>
		public ModelRolesViewFactory ViewFactory 
		{ 
			get { return new ModelRolesViewFactory(this); }
		}

		/// <summary>
		/// View factory class of this object type.
		/// </summary>
		public sealed class ModelRolesViewFactory : CollectionViewFactory<ModelRoles, ModelRole>
		{
			internal ModelRolesViewFactory(ModelRoles collection):
			 base(collection)
			{
			
			}

			/// <summary>
			/// Creates a data container (<see cref="ModelRoles"/>) that shows a subset
			/// from records of the internal data in the <see cref="ModelRoles"/>. The internal data will 
			/// be reused for view.
			/// <remarks>
			/// The <see cref="SelectionFilter"/> structure will be verified by the Server for validation against injection attacks.
			/// </remarks>
			/// </summary>
			/// <param name="filter">The filter string.</param>
			/// <returns>A reference to a <see cref="ModelRoles"/> with a filtered view of the current
			/// <see cref="ModelRole"/> objects.</returns>
			public ModelRoles CreateFilteredView ( SelectionFilter filter )
			{
				ArgumentValidator.IsNotNull("filter", filter);
				
				// The view is created with no parent, so Add on it could never assign a Model even
				// if the view were writable.
				ModelRoles newCollection = Collection.Repository.Factory.CreateModelRoles(null, true);
				if (newCollection != null)
				{
					newCollection.Init(Collection);
					newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
					newCollection.IsReadOnly = true;
				}
				return newCollection;
			}
		}
		#endregion

	}
	
}
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// History collection class of <see cref="ModelRoleSetting"/>.
	/// </summary>
	public class ModelRoleSettingHistories  : HistoryCollectionBase<ModelRoleSettingHistory>
	{
		/// <summary>	
		/// Function for internal use only.	
		/// </summary>	
		protected override ModelRoleSettingHistory CreateHistory()
		{
			return Repository.Factory.CreateModelRoleSettingHistory(Repository, Parent);
		}

		/// <summary>	
		/// Constructor for internal use only.	
		/// </summary>	
		public ModelRoleSettingHistories () 
		{
		}
	}

	/// <summary>
	/// History object class of <see cref="ModelRoleSetting"/>.
	/// </summary>
	public class ModelRoleSettingHistory : HistoryBase
	{
		/// <summary>
		/// Internal constructor
		/// </summary>
		internal ModelRoleSettingHistory(DataObjectBase parent):
		base(parent)
		{

		}

		/// <summary>	
		/// Returns the OLD value of <see cref="ModelRoleSetting.IDRoleProperty"/>.	
		/// </summary>	
		public ObjectId IDRole
		{
			get 
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDRoleProperty);
			}
		}

		/// <summary>	
		/// Returns the OLD value of <see cref="ModelRoleSetting.IDSettingProperty"/>.	
		/// </summary>	
		public ObjectId IDSetting
		{
			get 
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDSettingProperty);
			}
		}

		/// <summary>	
		/// Returns the OLD value of <see cref="ModelRoleSetting.ValueProperty"/>.	
		/// </summary>	
		public String Value
		{
			get 
			{
				OnAccess();
				return RawData.GetValue<String>(ValueProperty);
			}
		}

		/// <summary>	
		/// Returns the OLD value of <see cref="ModelRoleSetting.IDProjectContentProperty"/>.	
		/// </summary>	
		public ObjectId IDProjectContent
		{
			get 
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDProjectContentProperty);
			}
		}

		/// <summary>	
		/// Returns the OLD value of <see cref="ModelRoleSetting.ProjectContentStateProperty"/>.	
		/// </summary>	
		public int ProjectContentState
		{
			get 
			{
				OnAccess();
				return RawData.GetValue<int>(ProjectContentStateProperty);
			}
		}

		/// <summary>	
		/// Returns the OLD value of <see cref="ModelRoleSetting.IsProjectContentProtectedProperty"/>.	
		/// </summary>	
		public Boolean IsProjectContentProtected
		{
			get 
			{
				OnAccess();
				return RawData.GetValue<Boolean>(IsProjectContentProtectedProperty);
			}
		}
		/// <summary>
		/// These indexes must stay equal to those on ModelRoleSetting, since the history reads the
		/// same raw row layout.
		/// </summary>
		private static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1, false, 0);
		private static readonly PropertyDescriptor IDSettingProperty = new PropertyDescriptor("IDSetting", 2, false, 0);
		private static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 3, true, 2000);
		private static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 4, true, 0);
		private static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 5, false, 0);
		private static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 6, false, 0);
	}
}
