using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using System;
using System.Collections;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a <see cref='Repository'/> <c>Model element</c> of type <c>ModelingHierarchyView</c>.
	/// </summary>
	/// <remarks>
	///  Do not use this type for VersionAudit    
	/// </remarks>
	public class ModelingHierarchyView : DataObjectBase
	{
		protected  internal ModelingHierarchyView()
		{
		}
		
		public override string IdentificationName { get { return GetValue<string>(NameProperty); } }

		/// <summary>
		/// The <see cref="ObjectDescriptor"/> instance of this member class.
		/// </summary>
		internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }

		internal override ZalneZa.Repository.Common.PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }
			
		/// <summary>
		/// Initial raw data capacity for this element's stored properties.
		/// </summary>
		internal override int InitialCapacity { get { return 8; } }
		/// <summary>
		/// Capacity for the lazily loaded properties of this element.
		/// </summary>
		internal override int InitialLazyCapacity { get { return 1; } }
			
		/// <summary>
		/// Asks the base class to keep names of these views unique.
		/// </summary>
		protected override bool MakeNameUnique { get { return true; } }
		#region Cleanup
		/// <summary>
		/// The cached column collection is dropped before the raw data, so the next access rebuilds
		/// it from the store.
		/// </summary>
		internal override void Cleanup()
		{
			// Cleared before the raw data is invalidated.
			_collModelingHierarchyViewColumns = null;
			
			RawData.Invalidate();
		}
		#endregion

		#region InvalidateCollections
		/// <summary>
		/// Only a column collection that has already been loaded is invalidated. If it was never
		/// loaded, there is nothing stale.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collModelingHierarchyViewColumns != null)
			{
				_collModelingHierarchyViewColumns.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}
		#endregion

		#region Unload
		/// <summary>
		/// Unloads lazy properties of loaded columns only; this never forces the column collection
		/// to load.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collModelingHierarchyViewColumns != null)
			{
				_collModelingHierarchyViewColumns.UnloadLazyProperties(true);
			}
			
		}
		#endregion

		#region OnChildObjectAdded
		/// <summary>
		/// Only column inserts are forwarded, and only when the column collection is already
		/// loaded. An unloaded collection picks the insert up on its first select.
		/// </summary>
		internal override void OnChildObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			if (_collModelingHierarchyViewColumns != null && notification.ObjectType.ClassTypeEquals(ModelingHierarchyViewColumn.ObjectType))
			{
				_collModelingHierarchyViewColumns.OnObjectAdded(notification);
			}
		}
		#endregion

		#region AddChildObject
		/// <summary>
		/// Accepts only column objects. When the collection is not loaded it adds only if
		/// initializeCollection is true, in which case the ModelingHierarchyViewColumns accessor
		/// loads it first.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			return 
				dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelingHierarchyViewColumn.ObjectType) &&
				(_collModelingHierarchyViewColumns != null || initializeCollection) &&
				ModelingHierarchyViewColumns.Add(dataObject);
		}
		#endregion
		#region UpdateWithChildCollections
		/// <summary>
		/// Saves this view and, when recursive, the shared name string it references.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid view is skipped and counts as success.
			if (IsValid)
			{
				// The referenced shared string is saved before this view, so this row is not
				// written pointing at an unsaved string. It is skipped when missing or deleted.
				if (recursive && NameProjectSharedString != null && !NameProjectSharedString.IsDeleted)
				{
					// The shared string's getter throws on an empty id; the null test above never
					// sees that case.
					if (!NameProjectSharedString.UpdateWithChildCollections(recursive, throwException))
					{
						return false;
					}
				}
				
				// The view's own row is written only if it is checked out or new. Columns below
				// are still visited either way.
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
	
				// Loaded columns are saved after the view, so the parent row exists first. Columns
				// that were never loaded are not touched.
				if (_collModelingHierarchyViewColumns != null)
				{
					if (!_collModelingHierarchyViewColumns.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
			}
			return true;
		}
		#endregion

		#region IsMyParent
		/// <summary>
		/// Parent check against the user's own value of IDModelingHierarchy, so private edits by
		/// one user do not affect another.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent is always accepted.
			if (parentObject == null)
			{
				return true;
			}
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelingHierarchyProperty))
			{
				return true;
			}
			return false;
		}
		#endregion
		
		#region OnObjectParentChanged
		/// <summary>
		/// Applies the changed parent of the Model element.
		/// </summary>
		/// <param name="user">The user context of the change.</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Reapplies the parent using this user's current hierarchy id.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelingHierarchyProperty));
		}
		#endregion
		#region Collection accessor

		/// <summary>
		/// Loaded lazily by ModelingHierarchyViewColumns and reset by Cleanup.
		/// </summary>
		private ModelingHierarchyViewColumns _collModelingHierarchyViewColumns;
		#endregion
		#region Collection Properties
		/// <summary>
		/// Gets the history collection of this Model element.
		/// </summary>
		/// <value>A <see cref="ModelingHierarchyViewHistories"/> collection.</value>
		public ModelingHierarchyViewHistories History
		{ get { return this.Repository.Factory.CreateModelingHierarchyViewHistories(this.Repository, this); } }
		#endregion
		#region Properties
		
		/// <summary>
		/// Gets or sets the value for the property IDModelingHierarchy of the Model element.
		/// </summary>
		/// <value>The <see cref="ObjectId"/> value of the property IDModelingHierarchy.</value>
		/// <exception cref="RangeException">If the new value is null or empty.</exception>
		/// <exception cref="InvalidRepositoryIdException">If the new value is null or empty.</exception>
		/// <remarks>
		/// This property accesses specific data depending on the <see cref='ZalneZa.Repository.Metadata.Repository.IsPrivate'/> mode and the active <see cref='VersionInfo'/>.
		/// In any case the property accesses the active <see cref='DatabaseContent.ContentVersion'/> of the <see cref='Repository.Database'>repository database</see>. 
		/// <para>
		/// This property must be set when the Model element is created.
		/// </para>
		/// </remarks>
		public ObjectId IDModelingHierarchy
		{ 
			// Getter and setter use the foreign key descriptor that the ObjectType names as the
			// parent key.
			get { return GetValue<ObjectId>(IDModelingHierarchyProperty); }
			set 
			{ 
				// Validated before storing, so an empty id is rejected and never stored.
				ValidatePropertyValue(IDModelingHierarchyProperty, value, "IDModelingHierarchy");
				SetValue<ObjectId>(IDModelingHierarchyProperty, value);
				// Called after the new value is stored, so the parent change sees the new
				// hierarchy id.
				OnObjectParentChanged(this.CurrentUser);
			}
		}
	
		/// <summary>
		/// Gets the value for the foreign key property IDModelingHierarchy of the Model element.
		/// </summary>
		/// <value>The <see cref="ModelingHierarchy"/> instance of the property result.</value>
		/// <remarks>
		/// <para>
		/// This property is an implicit accessor for the referenced
		/// element with the complete metadata information.
		/// </para>
		/// <para>
		/// This property is the replacement for the older <b>ObjectId</b> setter accessor.
		/// </para>
		/// </remarks>
		public ModelingHierarchy ModelingHierarchy
		{ get { return ModelingHierarchys.GetOrSelect(this.Repository, GetValue<ObjectId>(IDModelingHierarchyProperty), true); }}
	
		/// <summary>
		/// Gets or sets the value for the property Name of the Model element.
		/// </summary>
		/// <value>The string value of the property Name.</value>
		/// <exception cref="RangeException">If the new value of the property is null, empty or larger as allowed for this property value.</exception>
		/// <remarks>
		/// This property accesses specific data depending on the <see cref='ZalneZa.Repository.Metadata.Repository.IsPrivate'/> mode and the active <see cref='VersionInfo'/>.
		/// In any case the property accesses the active <see cref='DatabaseContent.ContentVersion'/> of the <see cref='Repository.Database'>repository database</see>. 
		/// </remarks>
		public string Name
		{ 
			get { return GetValue<string>(NameProperty); }
			set 
			{ 
				// Validated against NameProperty, which has a limit of 50.
				ValidatePropertyValue(NameProperty, value, "Name");
				SetValue<string>(NameProperty, value);
			}
		}
	
		/// <summary>
		/// Gets or sets the value for the property IDNameProjectSharedString of the Model element.
		/// </summary>
		/// <value>The <see cref="ObjectId"/> value of the property IDNameProjectSharedString.</value>
		/// <remarks>
		/// This property accesses specific data depending on the <see cref='ZalneZa.Repository.Metadata.Repository.IsPrivate'/> mode and the active <see cref='VersionInfo'/>.
		/// In any case the property accesses the active <see cref='DatabaseContent.ContentVersion'/> of the <see cref='Repository.Database'>repository database</see>. 
		/// </remarks>
		public ObjectId NameProjectSharedStringID
		{ 
			get { return GetValue<ObjectId>(IDNameProjectSharedStringProperty); }
			// Only internal code can set the raw id; public callers go through
			// NameProjectSharedString.
			internal set { SetValue<ObjectId>(IDNameProjectSharedStringProperty, value); }
		}
	
		/// <summary>
		/// Gets the value for the foreign key property IDNameProjectSharedString of the Model element.
		/// </summary>
		/// <value>The <see cref="ProjectSharedString"/> instance of the property result.</value>
		/// <exception cref="EmptyMemberPropertyException">If the getter of this foreign key property is called and the ID value is null or empty.</exception>
		/// <remarks>
		/// <para>
		/// This property is an implicit accessor for the referenced
		/// element with the complete metadata information.
		/// </para>
		/// <para>
		/// This property is the replacement for the older <b>ObjectId</b> setter accessor.
		/// </para>
		/// </remarks>
		public ProjectSharedString NameProjectSharedString
		{ 
			get 
			{ 
				ObjectId id = GetValue<ObjectId>(IDNameProjectSharedStringProperty);
				// Unlike the other foreign keys, an empty id here throws instead of returning
				// null.
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "NameProjectSharedString");
				}
				// Resolved through the cache or a select on each access.
				return ProjectSharedStrings.GetOrSelect(this.Repository, id, true);
			}
			set 
			{ 
				// Validated against the id descriptor before the id of value is stored.
				ValidateObjectPropertyValue(IDNameProjectSharedStringProperty, value, "NameProjectSharedString");
				SetValue<ObjectId>(IDNameProjectSharedStringProperty, value.Id);
			}
		}
	
		/// <summary>
		/// Gets or sets the value for the property Description of the Model element.
		/// </summary>
		/// <value>The string value of the property Description.</value>
		/// <remarks>
		/// This property accesses specific data depending on the <see cref='ZalneZa.Repository.Metadata.Repository.IsPrivate'/> mode and the active <see cref='VersionInfo'/>.
		/// In any case the property accesses the active <see cref='DatabaseContent.ContentVersion'/> of the <see cref='Repository.Database'>repository database</see>. 
		/// </remarks>
		public string Description
		{ 
			get { return GetValue<string>(DescriptionProperty); }
			set 
			{ 
				ValidatePropertyValue(DescriptionProperty, value, "Description");
				SetValue<string>(DescriptionProperty, value);
			}
		}
	
		/// <summary>
		/// Gets or sets the value for the property IDProjectContent of the Model element.
		/// </summary>
		/// <value>The <see cref="ObjectId"/> value of the property IDProjectContent.</value>
		/// <remarks>
		/// This property accesses specific data depending on the <see cref='ZalneZa.Repository.Metadata.Repository.IsPrivate'/> mode and the active <see cref='VersionInfo'/>.
		/// In any case the property accesses the active <see cref='DatabaseContent.ContentVersion'/> of the <see cref='Repository.Database'>repository database</see>. 
		/// </remarks>
		public ObjectId ProjectContentID
		{ 
			get { return GetValue<ObjectId>(IDProjectContentProperty); }
			// Only internal code can set the raw id; public callers use ProjectContent.
			internal set { SetValue<ObjectId>(IDProjectContentProperty, value); }
		}
	
		/// <summary>
		/// Gets or sets the value for the foreign key property IDProjectContent of the Model element.
		/// </summary>
		/// <value>The <see cref="ProjectContent"/> instance of the property result.</value>
		/// <remarks>
		/// <para>
		/// This property is an implicit accessor for the referenced
		/// element with the complete metadata information.
		/// </para>
		/// <para>
		/// This property is the replacement for the older <b>ObjectId</b> setter accessor.
		/// </para>
		/// </remarks>
		public ProjectContent ProjectContent
		{ 
			// An unset id passes through GetOrSelect and yields null.
			get { return ProjectContents.GetOrSelect(this.Repository, GetValue<ObjectId>(IDProjectContentProperty), true); }
			set 
			{ 
				ValidateObjectPropertyValue(IDProjectContentProperty, value, "ProjectContent");
				// A null content is stored as a null id, which clears the reference.
				this.SetValue<ObjectId>(IDProjectContentProperty, value == null ? null : value.Id);
			}
		}
	
		/// <summary>
		/// Gets or sets the value for the property ProjectContentState of the Model element.
		/// </summary>
		/// <value>The <see cref="ProjectContentState"/> value of the property ProjectContentState.</value>
		/// <exception cref="ArgumentOutOfRangeException">If the new value of the property is out of range.</exception>
		/// <exception cref="RangeException">If the new value of the property is out of the enumeration range.</exception>
		/// <remarks>
		/// This property accesses specific data depending on the <see cref='ZalneZa.Repository.Metadata.Repository.IsPrivate'/> mode and the active <see cref='VersionInfo'/>.
		/// In any case the property accesses the active <see cref='DatabaseContent.ContentVersion'/> of the <see cref='Repository.Database'>repository database</see>. 
		/// </remarks>
		public ProjectContentState ProjectContentState
		{ 
			// Stored as int and cast to the enum. The default value 0 is what new elements read
			// back.
			get { return (ProjectContentState)GetValue<int>(ProjectContentStateProperty); } 
			set 
			{ 
				// The int value is validated so it is checked against the descriptor's range
				// before being stored.
				ValidatePropertyValue(ProjectContentStateProperty, (int)value, "ProjectContentState");
				SetValue<int>(ProjectContentStateProperty, (int)value);
			}
		}
	
		/// <summary>
		/// Gets or sets the value for the property IsProjectContentProtected of the Model element.
		/// </summary>
		/// <value>The bool value of the property IsProjectContentProtected.</value>
		/// <remarks>
		/// This property accesses specific data depending on the <see cref='ZalneZa.Repository.Metadata.Repository.IsPrivate'/> mode and the active <see cref='VersionInfo'/>.
		/// In any case the property accesses the active <see cref='DatabaseContent.ContentVersion'/> of the <see cref='Repository.Database'>repository database</see>. 
		/// </remarks>
		public bool IsProjectContentProtected
		{ 
			get { return GetValue<bool>(IsProjectContentProtectedProperty); } 
			set 
			{ 
				ValidatePropertyValue(IsProjectContentProtectedProperty, value, "IsProjectContentProtected");
				SetValue<bool>(IsProjectContentProtectedProperty, value);
			}
		}
	
		/// <summary>
		/// Gets or sets the value for the property FilterDef of the Model element.
		/// </summary>
		/// <value>The string value of the property FilterDef.</value>
		/// <exception cref="RangeException">If the new value of the property is null, empty or larger as allowed for this property value.</exception>
		/// <remarks>
		/// This property accesses specific data depending on the <see cref='ZalneZa.Repository.Metadata.Repository.IsPrivate'/> mode and the active <see cref='VersionInfo'/>.
		/// In any case the property accesses the active <see cref='DatabaseContent.ContentVersion'/> of the <see cref='Repository.Database'>repository database</see>. 
		/// </remarks>
		public string FilterDef
		{ 
			get { return GetValue<string>(FilterDefProperty); }
			set 
			{ 
				// Validated against FilterDefProperty, which has a length limit of 1073741823.
				ValidatePropertyValue(FilterDefProperty, value, "FilterDef");
				SetValue<string>(FilterDefProperty, value);
			}
		}
		
		#region ContentProperties
		/// <summary>
		/// Gets the content setting of this object.
		/// </summary>
		/// <value>A <see cref="ContentObjectSetting"/> instance.</value>
		internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
		{
			// A new setting object is built from the current values on each access. It resolves
			// ProjectContent, so a select can run.
			get { return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent, this.ProjectContentState,
					this.IsProjectContentProtected);
			}
		}
		#endregion
		#endregion
		#region Child Collection Accessors
		public ModelingHierarchyViewColumns ModelingHierarchyViewColumns
		{ 
			get 
			{ 
				// EnsureInitialized fills the field once and reuses it on later accesses.
				return this.EnsureInitialized<ModelingHierarchyViewColumns>(
					ref _collModelingHierarchyViewColumns, 
					() => {
						ModelingHierarchyViewColumns collection = null;
						// Without an id there is nothing to select by, so the factory returns
						// null.
						if (this.Id != null)
						{
							// The collection is created with this view as its parent.
							collection = this.Repository.Factory.CreateModelingHierarchyViewColumns(this, false);
							// Columns are selected by the view id in upper case, matching the
							// string form the column key is compared against.
							collection.Init(ModelingHierarchyViewColumn.IDModelingHierarchyViewProperty, this.Id.ToString().ToUpper());
						}
						return collection;
					});							
			}
		}
		#endregion

		#region Initialization

		/// <summary>
		/// Name becomes an empty string, ProjectContentState 0 and IsProjectContentProtected false.
		/// The ids, Description and FilterDef stay unset.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[NameProperty.Index] = string.Empty;
			data[ProjectContentStateProperty.Index] = 0;
			data[IsProjectContentProtectedProperty.Index] = false;
		}
		#endregion

		#region Descriptors
		/// <summary>
		/// Exports the property descriptor for the property IDModelingHierarchy of the Model element.
		/// <para>
		/// Initialization parameter, must be set at creation of the Model element.
		/// </para>
		/// <para>
		/// This is a detail property (child property of the Model element), it is 
		/// loaded and saved with the parent Model element (Master). The Master property has to be checked out before checkout or saving is possible! 
		/// Checkout and <see cref="DataObjectBase.IsCheckedout">IsCheckedout</see> checks are
		/// executed from the master property.
		/// The locking user of a detail is
		/// <ul>
		/// <li>the user who checked out the Master Property,</li>
		/// <li>the root user ( <see cref="Repository.BIUserManager" /> ) if no user checked out the Master Property.</li>
		/// </ul>
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property does <b>not</b> support multilanguage.
		/// </para>
		/// </remarks>
		public static readonly PropertyDescriptor IDModelingHierarchyProperty = new PropertyDescriptor("IDModelingHierarchy", 1, false, 0);
	
		/// <summary>
		/// Exports the property descriptor for the property Name of the Model element.
		/// <para>
		/// This is a detail property (child property of the Model element), it is 
		/// loaded and saved with the parent Model element (Master). The Master property has to be checked out before checkout or saving is possible! 
		/// Checkout and <see cref="DataObjectBase.IsCheckedout">IsCheckedout</see> checks are
		/// executed from the master property.
		/// The locking user of a detail is
		/// <ul>
		/// <li>the user who checked out the Master Property,</li>
		/// <li>the root user ( <see cref="Repository.BIUserManager" /> ) if no user checked out the Master Property.</li>
		/// </ul>
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property does <b>not</b> support multilanguage.
		/// </para>
		/// </remarks>
		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
	
		/// <summary>
		/// Exports the property descriptor for the property IDNameProjectSharedString of the Model element.
		/// <para>
		/// This is a detail property (child property of the Model element), it is 
		/// loaded and saved with the parent Model element (Master). The Master property has to be checked out before checkout or saving is possible! 
		/// Checkout and <see cref="DataObjectBase.IsCheckedout">IsCheckedout</see> checks are
		/// executed from the master property.
		/// The locking user of a detail is
		/// <ul>
		/// <li>the user who checked out the Master Property,</li>
		/// <li>the root user ( <see cref="Repository.BIUserManager" /> ) if no user checked out the Master Property.</li>
		/// </ul>
		/// </para>
		/// <para>
		/// This property does <b>not</b> support multilanguage and multiversion.
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property does <b>not</b> support multiversion.
		/// </para>
		/// </remarks>
		public static readonly PropertyDescriptor IDNameProjectSharedStringProperty = new PropertyDescriptor("IDNameProjectSharedString", 3, false, 0);
	
		/// <summary>
		/// Exports the property descriptor for the property Description of the Model element.
		/// <para>
		/// This is a detail property (child property of the Model element), it is 
		/// loaded and saved with the parent Model element (Master). The Master property has to be checked out before checkout or saving is possible! 
		/// Checkout and <see cref="DataObjectBase.IsCheckedout">IsCheckedout</see> checks are
		/// executed from the master property.
		/// The locking user of a detail is
		/// <ul>
		/// <li>the user who checked out the Master Property,</li>
		/// <li>the root user ( <see cref="Repository.BIUserManager" /> ) if no user checked out the Master Property.</li>
		/// </ul>
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property does <b>not</b> support multilanguage.
		/// </para>
		/// </remarks>
		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);
	
		/// <summary>
		/// Exports the property descriptor for the property IDProjectContent of the Model element.
		/// <para>
		/// This is a detail property (child property of the Model element), it is 
		/// loaded and saved with the parent Model element (Master). The Master property has to be checked out before checkout or saving is possible! 
		/// Checkout and <see cref="DataObjectBase.IsCheckedout">IsCheckedout</see> checks are
		/// executed from the master property.
		/// The locking user of a detail is
		/// <ul>
		/// <li>the user who checked out the Master Property,</li>
		/// <li>the root user ( <see cref="Repository.BIUserManager" /> ) if no user checked out the Master Property.</li>
		/// </ul>
		/// </para>
		/// <para>
		/// This property does <b>not</b> support multilanguage and multiversion.
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property does <b>not</b> support multiversion.
		/// </para>
		/// </remarks>
		public static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);
	
		/// <summary>
		/// Exports the property descriptor for the property ProjectContentState of the Model element.
		/// <para>
		/// This is a detail property (child property of the Model element), it is 
		/// loaded and saved with the parent Model element (Master). The Master property has to be checked out before checkout or saving is possible! 
		/// Checkout and <see cref="DataObjectBase.IsCheckedout">IsCheckedout</see> checks are
		/// executed from the master property.
		/// The locking user of a detail is
		/// <ul>
		/// <li>the user who checked out the Master Property,</li>
		/// <li>the root user ( <see cref="Repository.BIUserManager" /> ) if no user checked out the Master Property.</li>
		/// </ul>
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property does <b>not</b> support multilanguage.
		/// </para>
		/// </remarks>
		public static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);
	
		/// <summary>
		/// Exports the property descriptor for the property IsProjectContentProtected of the Model element.
		/// <para>
		/// This is a detail property (child property of the Model element), it is 
		/// loaded and saved with the parent Model element (Master). The Master property has to be checked out before checkout or saving is possible! 
		/// Checkout and <see cref="DataObjectBase.IsCheckedout">IsCheckedout</see> checks are
		/// executed from the master property.
		/// The locking user of a detail is
		/// <ul>
		/// <li>the user who checked out the Master Property,</li>
		/// <li>the root user ( <see cref="Repository.BIUserManager" /> ) if no user checked out the Master Property.</li>
		/// </ul>
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property does <b>not</b> support multilanguage.
		/// </para>
		/// </remarks>
		public static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);
	
		/// <summary>
		/// Exports the property descriptor for the property FilterDef of the Model element.
		/// <para>
		/// This is a detail property (child property of the Model element), it is 
		/// loaded and saved with the parent Model element (Master). The Master property has to be checked out before checkout or saving is possible! 
		/// Checkout and <see cref="DataObjectBase.IsCheckedout">IsCheckedout</see> checks are
		/// executed from the master property.
		/// The locking user of a detail is
		/// <ul>
		/// <li>the user who checked out the Master Property,</li>
		/// <li>the root user ( <see cref="Repository.BIUserManager" /> ) if no user checked out the Master Property.</li>
		/// </ul>
		/// </para>
		/// <para>
		/// This property does <b>not</b> support multilanguage and multiversion.
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property does <b>not</b> support multiversion.
		/// </para>
		/// </remarks>
		public static readonly PropertyDescriptor FilterDefProperty = new PropertyDescriptor("FilterDef", 16, false, 1073741823);
	
		/// <summary>
		/// Exports the <see cref="ObjectDescriptor"/> of this Model element class.
		/// <para>
		/// The <see cref="ObjectDescriptor"/> stores additional information about the complete class of Model element. 
		/// It also contains the <see cref="ObjectDescriptor.PropertyDescriptors"/> collection of all <see cref="PropertyDescriptor">properties</see>
		/// of Model element class, which in return exports the meta data descriptors for each properties. 
		/// </para>
		/// <para>
		/// This is a detail property (child property of the Model element), it is 
		/// loaded and saved with the parent Model element (Master). The Master property has to be checked out before checkout or saving is possible! 
		/// Checkout and <see cref="DataObjectBase.IsCheckedout">IsCheckedout</see> checks are
		/// executed from the master property.
		/// The locking user of a detail is
		/// <ul>
		/// <li>the user who checked out the Master Property,</li>
		/// <li>the root user ( <see cref="Repository.BIUserManager" /> ) if no user checked out the Master Property.</li>
		/// </ul>
		/// </para>
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelingHierarchyView", "ModelingHierarchyView", IDModelingHierarchyProperty, null);


		// Collection of internally stored properties 
		static readonly PropertyDescriptor[] AllDescriptors =
		{
			IDModelingHierarchyProperty,
			NameProperty,
			IDNameProjectSharedStringProperty,
			DescriptionProperty,
			IDProjectContentProperty,
			ProjectContentStateProperty,
			IsProjectContentProtectedProperty,
			FilterDefProperty
		};
		#endregion
	}
}
