using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <remarks/>
	[System.Diagnostics.DebuggerStepThrough()]
	[System.ComponentModel.DesignerCategory("code")]
	[ZalneZa.Repository.Common.Metadata.MetadataObjectImplementation()]
	[System.SerializableAttribute()]
	public class ProjectAlias : DataObjectBase
	{
		/// <summary>
		/// Each child collection stays null until its property is first read; every member below
		/// that walks the collections skips a null one, so no collection is loaded just to be
		/// invalidated, freed or updated.
		/// </summary>
		private ProjectCubeAttributes _collProjectCubeAttributes;
		private ProjectDimensionAttributes _collProjectDimensionAttributes;
		private ProjectCalculations _collProjectCalculations;
		
		#region Constructors and Initialization Methods
		
		/// <summary>
		/// Constructor for a ProjectAlias
		/// </summary>
		protected internal ProjectAlias()
		{
		}
		#endregion
		
		#region Check Existing Data
		
		/// <summary>
		/// The textual name that will be presented in a GUI when this object is displayed
		/// Implementing classes should return a principal value of this object, typically the 'name' or 'caption' of this object.
		/// If there is no such textual identification available return an empty string.
		/// </summary>
		public override string IdentificationName
		{
			// The display name is the stored Name value, so it follows any change made through the
			// Name setter.
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}
		/// <summary>
		/// Returns the ObjectDescriptor for a ProjectAlias
		/// </summary>
		/// <returns>The meta data type</returns>
		public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
		{
			return  ObjectType;
		}
		#endregion
		
		#region Access and Query Data
		/// <summary>
		/// The recommended initial capacity of the property (varying data storage) array.
		/// </summary>
		internal override int InitialCapacity
		{
			get
			{
				// Sizes the property array to 10 slots.
				return 10;
			}
		}
		/// <summary>
		/// Whether the name of this object is made unique.
		/// </summary>
		protected override bool MakeNameUnique
		{
			get
			{
				// Returning true makes the base class keep this object's name unique.
				return true;
			}
		}
		#endregion
		#region Handling of Cached and Invalidation
		/// <summary>
		/// Invalidate hard, does not care about checkout state
		/// </summary>
		internal override void Cleanup()
		{
			// Dropping the references discards the cached children; the next read of a collection
			// property builds a fresh one from the repository.
			_collProjectCubeAttributes = null;
			_collProjectDimensionAttributes = null;
			_collProjectCalculations = null;
			RawData.Invalidate();
		}
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			// Only collections already built are invalidated; a null one has nothing cached.
			if (_collProjectCubeAttributes != null)
			{
				_collProjectCubeAttributes.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collProjectDimensionAttributes != null)
			{
				_collProjectDimensionAttributes.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collProjectCalculations != null)
			{
				_collProjectCalculations.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			// Children are only freed where their collection has been loaded.
			if (_collProjectCubeAttributes != null)
			{
				_collProjectCubeAttributes.UnloadLazyProperties(true);
			}
			if (_collProjectDimensionAttributes != null)
			{
				_collProjectDimensionAttributes.UnloadLazyProperties(true);
			}
			if (_collProjectCalculations != null)
			{
				_collProjectCalculations.UnloadLazyProperties(true);
			}
		}
		#endregion
		
		#region Collections / Related Objects
		internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// The notification is routed to at most one collection, chosen by the unwrapped child
			// type; a type that matches none, or whose collection is not yet loaded, is ignored.
			var objectType = notification.ObjectTypePacket.Unwrap();
			if (_collProjectCubeAttributes != null
				&& objectType.Equals( ObjectDescriptors.ProjectCubeAttribute ))
			{
				_collProjectCubeAttributes.OnObjectAdded( notification );
				return;
			}
			if (_collProjectDimensionAttributes != null
				&& objectType.Equals( ObjectDescriptors.ProjectDimensionAttribute ))
			{
				_collProjectDimensionAttributes.OnObjectAdded( notification );
				return;
			}
			if (_collProjectCalculations != null
				&& objectType.Equals( ObjectDescriptors.ProjectCalculation ))
			{
				_collProjectCalculations.OnObjectAdded( notification );
				return;
			}
		}
		/// <summary>
		/// A bulk insert sends no per-object data, so the matching collection is invalidated with
		/// private data kept and is reloaded on next access.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType)
		{
			if (_collProjectCubeAttributes != null
				&& childObjectType.Equals( ObjectDescriptors.ProjectCubeAttribute ))
			{
				_collProjectCubeAttributes.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if (_collProjectDimensionAttributes != null
				&& childObjectType.Equals( ObjectDescriptors.ProjectDimensionAttribute ))
			{
				_collProjectDimensionAttributes.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if (_collProjectCalculations != null
				&& childObjectType.Equals( ObjectDescriptors.ProjectCalculation ))
			{
				_collProjectCalculations.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			return;
		}
		/// <summary>
		/// This method is for internal object system use only.
		/// Clients should <b>not</b> use it but set the parents in constructors.
		/// Adds this child object to the matching collection of the parent.
		/// </summary>
		/// <param name="dataObject">The data object to add as a child.</param>
		/// <param name="initializeCollection">Whether the initialization of a collection is requested</param>
		/// <returns>Whether the child object could be added</returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			var dataObjectType = dataObject.GetObjectType();
			if (dataObjectType.Equals( ObjectDescriptors.ProjectCubeAttribute ))
			{
				// The collection getter is reached only when the collection is already loaded or
				// initialization is asked for, so adding never silently forces a load.
				return ( _collProjectCubeAttributes != null || initializeCollection ) && ProjectCubeAttributes.Add(dataObject);
			}
			if (dataObjectType.Equals( ObjectDescriptors.ProjectDimensionAttribute ))
			{
				return ( _collProjectDimensionAttributes != null || initializeCollection ) && ProjectDimensionAttributes.Add(dataObject);
			}
			if (dataObjectType.Equals( ObjectDescriptors.ProjectCalculation ))
			{
				return ( _collProjectCalculations != null || initializeCollection ) && ProjectCalculations.Add(dataObject);
			}
			// Any other child type does not belong to a project alias.
			return false;
		}
		/// <summary>
		/// Update the changed data of this object.
		/// </summary>
		/// <param name="recursive">True if child objects should be updated also. False just updates the object itself.</param>
		/// <param name="throwException">True to throw an exception if an error occurs. False to provide only a return value as the result indicator.</param>
		/// <returns>Returns true if the update succeeded. Returns false if the update fails but throwException is false. If throwException is true, failure will throw an exception instead of returning false.</returns>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// An invalid object is neither saved nor walks its children, and counts as success.
			if (IsValid)
			{
				// Only a checked-out or new object has own data to write; otherwise only the
				// children are processed.
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
					{
						return false;
					}
				}
				// Children are updated in the fixed order cube attributes, dimension attributes,
				// calculations, and the first failure stops the rest.
				if ( recursive && _collProjectCubeAttributes != null && !_collProjectCubeAttributes.UpdateChilds(recursive, throwException, immediateCheckin) )
				{
					return false;
				}
				if ( recursive && _collProjectDimensionAttributes != null && !_collProjectDimensionAttributes.UpdateChilds(recursive, throwException, immediateCheckin) )
				{
					return false;
				}
				if ( recursive && _collProjectCalculations != null && !_collProjectCalculations.UpdateChilds(recursive, throwException, immediateCheckin) )
				{
					return false;
				}
			}
			return true;
		}
		#endregion
		#region Parent Child Handling
		
		/// <summary>
		/// Returns whether the specified parent object fits with the specified data.
		/// </summary>
		/// <param name="user">
		/// The correct user to take data from.
		/// </param>
		/// <param name="parentObject">
		/// The parent data object candidate to check whether the specified data match the ids of this child data object in regards to the parent bindings.
		/// </param>
		internal override bool IsMyParent( ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
		{
			// An object is a child of the parent whose id equals its stored IDProjectDataSource.
			if (parentObject == null) { return true; } // optional child links cannot be checked
			// The parent id is read for the given user, not the current one.
			if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProjectDataSource)) return true;
			return false;
		}
		/// <summary>
		/// Sets the actual parent object that is linked with child object binding to this child object.
		/// </summary>
		/// <param name="user">
		/// The correct user to take data from.
		/// </param>
		internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user)
		{
			// The parent link follows the IDProjectDataSource value as seen by the given user.
			ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProjectDataSource));
		}
		#endregion
		#region Bulk
		/// <summary>
		/// Loads the bulk data of the child collections
		/// </summary>
		/// <param name="bulkData">The loaded bulk data per object type</param>
		internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData)
		{
			// Each child collection loads only when the bulk data holds an entry for its type;
			// reading the property creates the collection if needed.
			if (bulkData.ContainsKey(ProjectCubeAttribute.ObjectType))
			{
				this.ProjectCubeAttributes.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ProjectDimensionAttribute.ObjectType))
			{
				this.ProjectDimensionAttributes.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ProjectCalculation.ObjectType))
			{
				this.ProjectCalculations.LoadDataFromBulk(bulkData);
			}
		}
		#endregion
		#region Query Functionality

		/// <summary>
		/// Returns an optional ProjectAliasHistories collection
		/// </summary>
		public ProjectAliasHistories History
		{
			get
			{
				// A new history collection is created on every read, nothing is cached.
				return Repository.Factory.CreateProjectAliasHistories(Repository, this);
			}
		}

		/// <summary>
		/// This method is for internal use only
		/// </summary>
		public ZalneZa.Common.ObjectId IDProjectDataSource
		{
			get
			{
				return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectDataSource);
			}
			set
			{
				// After the value is stored the parent binding is re-applied for the current user,
				// so the object follows its new data source.
				ValidatePropertyValue(ObjectType.Properties.IDProjectDataSource, value, "IDProjectDataSource");
				SetValue(ObjectType.Properties.IDProjectDataSource, value);
				OnObjectParentChanged(CurrentUser);
			}
		}
		
		public ProjectDataSource ProjectDataSource
		{
			get
			{
				// Looked up on every read by the stored id through the cache or a selection.
				return ProjectDataSources.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectDataSource), true);
			}
		}

		public string Name
		{ 
			get
			{
				return GetValue<string>(ObjectType.Properties.Name);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		public string Description
		{ 
			get
			{
				return GetValue<string>(ObjectType.Properties.Description);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue(ObjectType.Properties.Description, value);
			}
		}

		public string DatabaseName
		{ 
			get
			{
				return GetValue<string>(ObjectType.Properties.DatabaseName);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.DatabaseName, value, "DatabaseName");
				SetValue(ObjectType.Properties.DatabaseName, value);
			}
		}

		/// <summary>
		/// This method is for internal use only
		/// </summary>
		public ZalneZa.Common.ObjectId ProjectID
		{
			get
			{
				// Raw project id; the Project property below throws instead of returning null when
				// it is empty.
				return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProject);
			}
			internal set
			{
				SetValue(ObjectType.Properties.IDProject, value);
			}
		}
		
		public Project Project
		{
			get
			{
				var id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProject);
				// A project alias always needs a project, so an empty id is reported as an error
				// rather than returning null.
				if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
				{
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "Project");
				}
				return Projects.GetOrSelect(Repository, id, true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProject, value, "Project");
				// The setter reads value.Id without a null check, so it expects a non-null
				// project.
				SetValue(ObjectType.Properties.IDProject, value.Id);
			}
		}

		public string OldName
		{ 
			get
			{
				return GetValue<string>(ObjectType.Properties.OldName);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.OldName, value, "OldName");
				SetValue(ObjectType.Properties.OldName, value);
			}
		}

		/// <summary>
		/// This method is for internal use only
		/// </summary>
		public ZalneZa.Common.ObjectId ProjectContentID
		{
			get
			{
				return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent);
			}
			internal set
			{
				SetValue(ObjectType.Properties.IDProjectContent, value);
			}
		}
		
		public ProjectContent ProjectContent
		{
			get
			{
				return ProjectContents.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent), true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				// Unlike Project, a null content is allowed and clears the stored id.
				var id =  value != null ? value.Id : null;
				SetValue(ObjectType.Properties.IDProjectContent, id);
			}
		}

		public ProjectContentState ProjectContentState
		{ 
			get
			{
				// Stored as an int and cast to the enum; the default written on creation is 0.
				return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				SetValue(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}

		public bool IsProjectContentProtected
		{ 
			get
			{
				return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}
		/// <summary>
		/// This Method is for internal use only
		/// </summary>
		internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
		{
			get
			{
				// Built anew on each read from the current content, state and protection flag.
				return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting( ProjectContent, ProjectContentState, IsProjectContentProtected );					
			}
		}

		public ProjectCubeAttributes ProjectCubeAttributes
		{
			get
			{
				// The collection is created once and cached in the field; while Id is null the
				// factory returns null and nothing is created.
				return EnsureInitialized(ref _collProjectCubeAttributes, () =>
				{
					ProjectCubeAttributes collection = null;
					if (Id != null)
					{
						collection = Repository.Factory.CreateProjectCubeAttributes(this, false);
						collection.IsPartiallyLoaded = IsPartiallyLoaded;
						// Children are selected by their IDProjectAlias matching this id in upper
						// case.
						collection.Init(ProjectCubeAttribute.ObjectType.Properties.IDProjectAlias, Id.ToString().ToUpper());
					}

					return collection;

				});
			}
		} 

		public ProjectDimensionAttributes ProjectDimensionAttributes
		{
			get
			{
				return EnsureInitialized(ref _collProjectDimensionAttributes, () =>
				{
					ProjectDimensionAttributes collection = null;
					if (Id != null)
					{
						collection = Repository.Factory.CreateProjectDimensionAttributes(this, false);
						collection.IsPartiallyLoaded = IsPartiallyLoaded;
						// Same filter as the cube attributes: IDProjectAlias equal to the
						// upper-case id.
						collection.Init(ProjectDimensionAttribute.ObjectType.Properties.IDProjectAlias, Id.ToString().ToUpper());
					}

					return collection;

				});
			}
		} 

		public ProjectCalculations ProjectCalculations
		{
			get
			{
				return EnsureInitialized(ref _collProjectCalculations, () =>
				{
					ProjectCalculations collection = null;
					if (Id != null)
					{
						collection = Repository.Factory.CreateProjectCalculations(this, false);
						collection.IsPartiallyLoaded = IsPartiallyLoaded;
						// Same filter as the other collections: IDProjectAlias equal to the
						// upper-case id.
						collection.Init(ProjectCalculation.ObjectType.Properties.IDProjectAlias, Id.ToString().ToUpper());
					}

					return collection;

				});
			}
		} 
		#endregion
		#region DataContract Validation
		internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{
			// New objects start with an empty name, state 0 and not protected; the other
			// properties keep whatever the array holds.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
		#endregion
	
		#region Other
			
		/// <summary>
		/// <see cref="ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectAlias"/>
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectAlias ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectAlias;
		#endregion
	}
}
