/*
 * Defines two repository object types, ModelingDataSet and ModelingDataSetHierarchy, and the
 * history collection for the second type. Each type keeps its property values in RawData slots
 * that static PropertyDescriptor fields describe. A ModelingDataSet owns a lazily built collection
 * of ModelingDataSetHierarchy objects. Each of those objects points back to a data set through
 * IDModelingDataSet and to a ModelingHierarchy through IDModelingHierarchy. Setters for
 * parent-link ids store the value and then call OnObjectParentChanged, so ApplyParentChanges sees
 * the new parent. Saving runs through UpdateWithChildCollections, which updates a referenced
 * object first, then the object itself, then its loaded child collection.
 */
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Holds one parent link (IDModelingModel), a name, a shared-string reference, a description
	/// and content-package settings. The child collection is the only state kept in a field outside
	/// RawData.
	/// </summary>
	public class ModelingDataSet : DataObjectBase
	{
		/// <summary>
		/// Cached child collection. It stays null until the ModelingDataSetHierarchys getter builds
		/// it, and Cleanup sets it back to null. The invalidate, unload and notification overrides
		/// below skip their work while it is null, so they never force a load.
		/// </summary>
		private ModelingDataSetHierarchys _collModelingDataSetHierarchys;

		protected internal ModelingDataSet()
			: base() { }

		/// <summary>
		/// The identification name is the Name value, read from the same slot the Name getter
		/// reads.
		/// </summary>
		public override string IdentificationName => GetValue<string>(NameProperty);

	    #region Object metadata
		
		internal override ZalneZa.Repository.Common.ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ObjectType; }
        }

        internal override ZalneZa.Repository.Common.PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }

        internal override int InitialCapacity
        {
            get { return 8; }
        }

	    protected override bool MakeNameUnique
	    {
	        get { return true; }
	    }

        /// <summary>
        /// Sets the collection field back to null, the state the lazy getter starts from, before
        /// invalidating RawData.
        /// </summary>
        internal override void Cleanup()
		{
			_collModelingDataSetHierarchys = null;
			this.RawData.Invalidate();
		}

		/// <summary>
		/// Forwards to the child collection only when it has been loaded, passing the arguments
		/// through unchanged.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collModelingDataSetHierarchys != null)
				_collModelingDataSetHierarchys.Invalidate(recursive, keepPrivateData, invalidationType);
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if( _collModelingDataSetHierarchys != null)
				_collModelingDataSetHierarchys.UnloadLazyProperties(true);
		}

		/// <summary>
		/// An insert notification reaches the collection only if its type matches
		/// ModelingDataSetHierarchy and the collection is already loaded. Otherwise this method
		/// ignores it.
		/// </summary>
		internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			if (_collModelingDataSetHierarchys != null && notification.ObjectType.ClassTypeEquals(ModelingDataSetHierarchy.ObjectType))
				_collModelingDataSetHierarchys.OnObjectAdded(notification);
		}

		/// <summary>
		/// The short-circuit order matters. An object of another type returns false at once. If the
		/// collection is not loaded and initializeCollection is false, the getter is never touched,
		/// so no collection is created. Only when one of those two holds does the
		/// ModelingDataSetHierarchys getter run and the object get added; the Add result is
		/// returned.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			return (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelingDataSetHierarchy.ObjectType)) 
				&& ((_collModelingDataSetHierarchys != null || initializeCollection)
				&& ModelingDataSetHierarchys.Add((ModelingDataSetHierarchy)dataObject));
		}

		/// <summary>
		/// An invalid object does nothing and reports success. Otherwise the method saves in a
		/// fixed order and returns false at the first failure. With recursive false, only this
		/// object's own Update can run.
		/// </summary>
		internal override bool UpdateWithChildCollections(Boolean recursive, Boolean throwException)
		{
			if (IsValid)
			{
				// The shared string is saved before this object, and a deleted one is skipped
				// rather than saved.
				if (recursive && NameProjectSharedString != null && !NameProjectSharedString.IsDeleted && !NameProjectSharedString.UpdateWithChildCollections(recursive, throwException))
				        return false;
				
				// Only a checked-out or new object is written; any other valid object goes
				// straight on to its children.
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
				
				// Child objects are saved after this object, and only if the collection was
				// already loaded, so unloaded children are not fetched just to save them.
				if (recursive && _collModelingDataSetHierarchys != null)
				{
					if (!_collModelingDataSetHierarchys.UpdateChilds(recursive, throwException))
						return false;
				}
			}

			return true;
		}
		
		/// <summary>
		/// A null parent always counts as a match. Otherwise the parent matches only when its Id
		/// equals the IDModelingModel value read for the given user.
		/// </summary>
		internal override bool IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
				return true;
			if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelingModelProperty))
				return true;
			return false;
		}

		/// <summary>
		/// Passes the IDModelingModel value, as read for the user, to ApplyParentChanges. The
		/// IDModelingModel setter calls this after storing the value, so the new id is the one
		/// applied.
		/// </summary>
		internal override void OnObjectParentChanged(Contracts.DataContracts.UserDescriptor user)
		{
			this.ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelingModelProperty));
		}
		#endregion

		#region Objects history information
        
		/// <summary>
		/// Builds a new history collection from the repository factory on every access. Hold the
		/// returned instance if you need to reuse it.
		/// </summary>
		public ModelingDataSetHistories History
        {
            get { return Repository.Factory.CreateModelingDataSetHistories(Repository, this); }
        }

		#endregion

		#region Data properties
		/// <summary>
		/// Parent-link id. The ObjectType descriptor names this property as the type's link
		/// property.
		/// </summary>
		public ZalneZa.Common.ObjectId IDModelingModel
        {
            get { return GetValue<ZalneZa.Common.ObjectId>(IDModelingModelProperty); }
            set
            {
                // Order matters here: the value is stored before OnObjectParentChanged runs,
                // because that method reads the id back from RawData rather than taking it as an
                // argument.
                ValidatePropertyValue(IDModelingModelProperty, value, "IDModelingModel");
                SetValue<ZalneZa.Common.ObjectId>(IDModelingModelProperty, value);

                //Apply 1:n parent object link
                OnObjectParentChanged(CurrentUser);
            }
        }
        
        public ModelingModel ModelingModel
        {
            // Looks up the parent by the stored id on each access. There is no setter, so the link
            // is changed through IDModelingModel.
            get { return ModelingModels.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(IDModelingModelProperty)); }
        }
        
		public String Name
        {
            get { return GetValue<string>(NameProperty); }
            set
            {
                ValidatePropertyValue(NameProperty, value, "Name");
                SetValue<string>(NameProperty, value);
            }
        }

	    public ZalneZa.Common.ObjectId NameProjectSharedStringID
	    {
	        get { return GetValue<ZalneZa.Common.ObjectId>(IDNameProjectSharedStringProperty); }
	        // The internal setter writes the raw id without the validation that the
	        // NameProjectSharedString setter performs.
	        internal set { SetValue(IDNameProjectSharedStringProperty, value); }
	    }
        
        public ProjectSharedString NameProjectSharedString
        {
            get
            {
                // Throws EmptyMemberPropertyException when no id is stored instead of returning
                // null, so the reference must be set before it is read.
                var id = GetValue<ZalneZa.Common.ObjectId>(IDNameProjectSharedStringProperty);
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
                    throw new Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "NameProjectSharedString");
                
                return ProjectSharedStrings.GetOrSelect(Repository, id);
            }
            set
            {
                // Stores only the referenced object's Id. Unlike the ProjectContent setter, it has
                // no branch that maps null to a null id.
                ValidateObjectPropertyValue(IDNameProjectSharedStringProperty, value, "NameProjectSharedString");
                SetValue(IDNameProjectSharedStringProperty, value.Id);
            }
        }
		
		public String Description
        {
            get { return GetValue<string>(DescriptionProperty); }
            set
            {
                ValidatePropertyValue(DescriptionProperty, value, "Description");
                SetValue<string>(DescriptionProperty, value);
            }
        }

	    public ZalneZa.Common.ObjectId ProjectContentID
	    {
	        get { return GetValue<ZalneZa.Common.ObjectId>(IDProjectContentProperty); }
	        internal set { SetValue(IDProjectContentProperty, value); }
	    }
        
        public ProjectContent ProjectContent
        {
            // Unlike NameProjectSharedString, this getter does not check for an empty id; the
            // stored id goes straight to ProjectContents.GetOrSelect.
            get { return ProjectContents.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(IDProjectContentProperty)); }
            set
            {
                ValidateObjectPropertyValue(IDProjectContentProperty, value, "ProjectContent");
                // Null is accepted and clears the link by storing a null id.
                // IDProjectContentProperty is one of the two descriptors built with true as the
                // third argument.
                var id = value == null ? null : value.Id;
                SetValue(IDProjectContentProperty, id);
            }
        }
        
		public ProjectContentState ProjectContentState
        {
            // Stored as an int in RawData and cast to and from the enum. InitializeDefaultValues
            // seeds this slot with 0.
            get { return (ProjectContentState) GetValue<int>(ProjectContentStateProperty); }
            set
            {
                ValidatePropertyValue(ProjectContentStateProperty, (int)value, "ProjectContentState");
                SetValue(ProjectContentStateProperty, (int) value);
            }
        }
        
		public Boolean IsProjectContentProtected
        {
            get { return GetValue<bool>(IsProjectContentProtectedProperty); }
            set
            {
                ValidatePropertyValue(IsProjectContentProtectedProperty, value, "IsProjectContentProtected");
                SetValue<bool>(IsProjectContentProtectedProperty, value);
            }
        }
        internal override Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            // Creates a new setting on each access, and each read resolves ProjectContent through
            // a fresh lookup.
            get { return new Metadata.ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
        }

		#endregion

		#region Collection 1:n

        
        /// <summary>
        /// Built lazily through EnsureInitialized with the lambda below. For an object whose Id is
        /// null the lambda yields null, so callers must handle a null collection. Otherwise the
        /// collection is created with this object as its parent and initialized to select the
        /// members whose IDModelingDataSet matches this Id.
        /// </summary>
        public ModelingDataSetHierarchys ModelingDataSetHierarchys
		{
			get { return this.EnsureInitialized<ModelingDataSetHierarchys>(ref _collModelingDataSetHierarchys,
				() => { 
							ModelingDataSetHierarchys collection = null;
							//If the id is not empty is not a new object
							if (Id != null)
							{
								collection = this.Repository.Factory.CreateModelingDataSetHierarchys(this, false);
								//Initialize the collection
								collection.Init(ModelingDataSetHierarchy.IDModelingDataSetProperty, (Id).ToString().ToUpper());
							}
					return collection;
				});}
		}
		#endregion

		#region Internal methods
		internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{
			// Seeds three slots: Name gets an empty string, ProjectContentState gets 0 and
			// IsProjectContentProtected gets false. The id references and Description are left as
			// they are in data.
			data[NameProperty.Index] = String.Empty;
			data[ProjectContentStateProperty.Index] = 0;
			data[IsProjectContentProtectedProperty.Index] = false;
		}
		#endregion

		#region Metadata
		/// <summary>
		/// Each descriptor gets a distinct number from 1 to 7 as its second argument. The getters,
		/// the setters and InitializeDefaultValues all reach RawData through these descriptors.
		/// </summary>
		public static readonly Common.PropertyDescriptor IDModelingModelProperty = new Common.PropertyDescriptor("IDModelingModel", 1, false, 0);
		public static readonly Common.PropertyDescriptor NameProperty = new Common.PropertyDescriptor("Name", 2, false, 50);
		public static readonly Common.PropertyDescriptor IDNameProjectSharedStringProperty = new Common.PropertyDescriptor("IDNameProjectSharedString", 3, false, 0);
		public static readonly Common.PropertyDescriptor DescriptionProperty = new Common.PropertyDescriptor("Description", 4, true, 200);
		public static readonly Common.PropertyDescriptor IDProjectContentProperty = new Common.PropertyDescriptor("IDProjectContent", 5, true, 0);
		public static readonly Common.PropertyDescriptor ProjectContentStateProperty = new Common.PropertyDescriptor("ProjectContentState", 6, false, 0);
		public static readonly Common.PropertyDescriptor IsProjectContentProtectedProperty = new Common.PropertyDescriptor("IsProjectContentProtected", 7, false, 0);

        /// <summary>
        /// IDModelingModelProperty is passed as the only link property, the same one that
        /// IsMyParent and OnObjectParentChanged read.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.ObjectDescriptor ObjectType = new ZalneZa.Repository.Common.ObjectDescriptor("ModelingDataSet", "ModelingDataSet", IDModelingModelProperty);
	    /// <summary>
	    /// The order matches the numbers 1 to 7. PropertyDescriptors returns this shared static
	    /// array.
	    /// </summary>
	    private static readonly Common.PropertyDescriptor[] AllDescriptors = { IDModelingModelProperty, NameProperty, IDNameProjectSharedStringProperty, DescriptionProperty, IDProjectContentProperty, ProjectContentStateProperty, IsProjectContentProtectedProperty };
		#endregion
	}

	/// <summary>
	/// Object with two parent links, one to a ModelingDataSet and one to a ModelingHierarchy, plus
	/// an ordering value, a flag and content-package settings. It has no child collections, so its
	/// child-related overrides do nothing.
	/// </summary>
	public class ModelingDataSetHierarchy : DataObjectBase
	{
		protected internal ModelingDataSetHierarchy() : base() {}


        #region Object metadata
		internal override ZalneZa.Repository.Common.ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ObjectType; }
        }

        internal override ZalneZa.Repository.Common.PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }

        internal override int InitialCapacity
        {
            get { return 8; }
        }

        internal override void Cleanup()
        {
            this.RawData.Invalidate();
        }

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
        {
        }

		internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
        }

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// Always false, because this type accepts no child objects.
			return false;
		}

		/// <summary>
		/// Same save rule as ModelingDataSet, minus the referenced-object and child steps. An
		/// invalid object reports success; a checked-out or new one returns the result of Update.
		/// </summary>
		internal override bool UpdateWithChildCollections(Boolean recursive, Boolean throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}

			return true;
		}
		
		/// <summary>
		/// Matches a null parent, or a parent whose Id equals either the IDModelingDataSet or the
		/// IDModelingHierarchy value read for the user. The data-set id is checked first.
		/// </summary>
		internal override bool IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
				return true;
			if(parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelingDataSetProperty))
				return true;
			if(parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelingHierarchyProperty))
				return true;
			return false;
		}

		internal override void OnObjectParentChanged(Contracts.DataContracts.UserDescriptor user)
		{
			// Applies both parent ids, data set first, so a change to either link re-applies both.
			this.ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelingDataSetProperty));
			this.ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelingHierarchyProperty));
		}
		#endregion

		#region Objects history information
        
		public ModelingDataSetHierarchyHistories History
        {
            get { return Repository.Factory.CreateModelingDataSetHierarchyHistories(Repository, this); }
        }

		#endregion

		#region Data properties
		public ZalneZa.Common.ObjectId ModelingDataSetID
        {
            get { return GetValue<ZalneZa.Common.ObjectId>(IDModelingDataSetProperty); }
            internal set { SetValue<ZalneZa.Common.ObjectId>(IDModelingDataSetProperty, value); }
        }

		public ModelingDataSet ModelingDataSet
		{
			get { 
                // Throws EmptyMemberPropertyException when no data-set id is stored. The setter
                // stores the new id and then re-applies both parent links.
                var id = GetValue<ZalneZa.Common.ObjectId>(IDModelingDataSetProperty);
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
                    throw new Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelingDataSet");
                
                return ModelingDataSets.GetOrSelect(Repository, id); }
            set
            {
                ValidateObjectPropertyValue(IDModelingDataSetProperty, value, "ModelingDataSet");
                SetValue(IDModelingDataSetProperty, value.Id);

                //Apply 1:n parent object link
                OnObjectParentChanged(CurrentUser);
            }
        }
		public ZalneZa.Common.ObjectId ModelingHierarchyID
        {
            get { return GetValue<ZalneZa.Common.ObjectId>(IDModelingHierarchyProperty); }
            internal set { SetValue<ZalneZa.Common.ObjectId>(IDModelingHierarchyProperty, value); }
        }

		public ModelingHierarchy ModelingHierarchy
		{
			get { 
                // Mirrors ModelingDataSet: an empty id throws on read, and setting the value
                // re-applies both parent links through OnObjectParentChanged.
                var id = GetValue<ZalneZa.Common.ObjectId>(IDModelingHierarchyProperty);
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
                    throw new Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelingHierarchy");
                
                return ModelingHierarchys.GetOrSelect(Repository, id); }
            set
            {
                ValidateObjectPropertyValue(IDModelingHierarchyProperty, value, "ModelingHierarchy");
                SetValue(IDModelingHierarchyProperty, value.Id);

                //Apply 1:n parent object link
                OnObjectParentChanged(CurrentUser);
            }
        }
		public Double ChildOrder
        {
            get { return GetValue<double>(ChildOrderProperty); }
            set
            {
                ValidatePropertyValue(ChildOrderProperty, value, "ChildOrder");
                SetValue<double>(ChildOrderProperty, value);
            }
        }
		public Boolean IsMeasure
        {
            get { return GetValue<bool>(IsMeasureProperty); }
            set
            {
                ValidatePropertyValue(IsMeasureProperty, value, "IsMeasure");
                SetValue<bool>(IsMeasureProperty, value);
            }
        }

	    public ZalneZa.Common.ObjectId ProjectContentID
	    {
	        get { return GetValue<ZalneZa.Common.ObjectId>(IDProjectContentProperty); }
	        internal set { SetValue(IDProjectContentProperty, value); }
	    }
        
        public ProjectContent ProjectContent
        {
            get { return ProjectContents.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(IDProjectContentProperty)); }
            set
            {
                ValidateObjectPropertyValue(IDProjectContentProperty, value, "ProjectContent");
                var id = value == null ? null : value.Id;
                SetValue(IDProjectContentProperty, id);
            }
        }
        
		public ProjectContentState ProjectContentState
        {
            // As on ModelingDataSet, the enum is kept in RawData as an int.
            get { return (ProjectContentState) GetValue<int>(ProjectContentStateProperty); }
            set
            {
                ValidatePropertyValue(ProjectContentStateProperty, (int)value, "ProjectContentState");
                SetValue(ProjectContentStateProperty, (int) value);
            }
        }
        
		public Boolean IsProjectContentProtected
        {
            get { return GetValue<bool>(IsProjectContentProtectedProperty); }
            set
            {
                ValidatePropertyValue(IsProjectContentProtectedProperty, value, "IsProjectContentProtected");
                SetValue<bool>(IsProjectContentProtectedProperty, value);
            }
        }
        internal override Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            get { return new Metadata.ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
        }

		#endregion

		#region Internal methods
		internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{
			// Seeds the four scalar slots. Both parent ids and IDProjectContent are left for the
			// setters or for the collection's Add to fill.
			data[ChildOrderProperty.Index] = 0.0d;
			data[IsMeasureProperty.Index] = false;
			data[ProjectContentStateProperty.Index] = 0;
			data[IsProjectContentProtectedProperty.Index] = false;
		}
		#endregion

		#region Metadata
		public static readonly Common.PropertyDescriptor IDModelingDataSetProperty = new Common.PropertyDescriptor("IDModelingDataSet", 1, false, 0); 
		public static readonly Common.PropertyDescriptor IDModelingHierarchyProperty = new Common.PropertyDescriptor("IDModelingHierarchy", 2, false, 0); 
		public static readonly Common.PropertyDescriptor ChildOrderProperty = new Common.PropertyDescriptor("ChildOrder", 3, false, 0); 
		public static readonly Common.PropertyDescriptor IsMeasureProperty = new Common.PropertyDescriptor("IsMeasure", 4, false, 0); 
		public static readonly Common.PropertyDescriptor IDProjectContentProperty = new Common.PropertyDescriptor("IDProjectContent", 5, true, 0); 
		public static readonly Common.PropertyDescriptor ProjectContentStateProperty = new Common.PropertyDescriptor("ProjectContentState", 6, false, 0); 
		public static readonly Common.PropertyDescriptor IsProjectContentProtectedProperty = new Common.PropertyDescriptor("IsProjectContentProtected", 7, false, 0); 

        /// <summary>
        /// Lists both link properties, the same two that IsMyParent and OnObjectParentChanged read.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.ObjectDescriptor ObjectType = new ZalneZa.Repository.Common.ObjectDescriptor("ModelingDataSetHierarchy", "ModelingDataSetHierarchy", IDModelingDataSetProperty, IDModelingHierarchyProperty);
		private static readonly Common.PropertyDescriptor[] AllDescriptors = { IDModelingDataSetProperty, IDModelingHierarchyProperty, ChildOrderProperty, IsMeasureProperty, IDProjectContentProperty, ProjectContentStateProperty, IsProjectContentProtectedProperty };
		#endregion
	}

	/// <summary>
	/// Supplies ModelingDataSetHierarchyHistory entries to the base collection. Each call builds
	/// one through the repository factory for the same Parent.
	/// </summary>
	public class ModelingDataSetHierarchyHistories : HistoryCollectionBase<ModelingDataSetHierarchyHistory>
	{
		#region Internal
		protected override ModelingDataSetHierarchyHistory CreateHistory()
		{
			return Repository.Factory.CreateModelingDataSetHierarchyHistory(Repository, Parent);
		}
		#endregion
	}

	/// <summary>
	/// Read-only snapshot of a ModelingDataSetHierarchy. Every getter calls OnAccess before reading
	/// its RawData slot. The private descriptors repeat the names, numbers and flags of the live
	/// type's descriptors.
	/// </summary>
	public class ModelingDataSetHierarchyHistory : HistoryBase
	{
		#region Internal
		internal ModelingDataSetHierarchyHistory(DataObjectBase parent)
			: base(parent) { }
		#endregion

		#region Properties

		#region IDModelingDataSet
				
		public ZalneZa.Common.ObjectId IDModelingDataSet
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelingDataSetProperty);
            }
        }

		private static readonly Common.PropertyDescriptor IDModelingDataSetProperty = 
			new Common.PropertyDescriptor("IDModelingDataSet",
			1,
			false, 0);
		#endregion

		#region IDModelingHierarchy
				
		public ZalneZa.Common.ObjectId IDModelingHierarchy
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelingHierarchyProperty);
            }
        }

		private static readonly Common.PropertyDescriptor IDModelingHierarchyProperty = 
			new Common.PropertyDescriptor("IDModelingHierarchy",
			2,
			false, 0);
		#endregion

		#region ChildOrder
				
		public Double ChildOrder
        {
            get
            {
                OnAccess();
                return RawData.GetValue<double>(ChildOrderProperty);
            }
        }

		private static readonly Common.PropertyDescriptor ChildOrderProperty = 
			new Common.PropertyDescriptor("ChildOrder",
			3,
			false, 0);
		#endregion

		#region IsMeasure
				
		public Boolean IsMeasure
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(IsMeasureProperty);
            }
        }

		private static readonly Common.PropertyDescriptor IsMeasureProperty = 
			new Common.PropertyDescriptor("IsMeasure",
			4,
			false, 0);
		#endregion

		#region IDProjectContent
				
		public ZalneZa.Common.ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(IDProjectContentProperty);
            }
        }

		private static readonly Common.PropertyDescriptor IDProjectContentProperty = 
			new Common.PropertyDescriptor("IDProjectContent",
			5,
			true, 0);
		#endregion

		#region ProjectContentState
				
		/// <summary>
		/// Returned as the raw int rather than cast to ProjectContentState as on the live object.
		/// </summary>
		public Int32 ProjectContentState
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ProjectContentStateProperty);
            }
        }

		private static readonly Common.PropertyDescriptor ProjectContentStateProperty = 
			new Common.PropertyDescriptor("ProjectContentState",
			6,
			false, 0);
		#endregion

		#region IsProjectContentProtected
				
		public Boolean IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(IsProjectContentProtectedProperty);
            }
        }

		private static readonly Common.PropertyDescriptor IsProjectContentProtectedProperty = 
			new Common.PropertyDescriptor("IsProjectContentProtected",
			7,
			false, 0);
		#endregion

		#endregion

	}
}
