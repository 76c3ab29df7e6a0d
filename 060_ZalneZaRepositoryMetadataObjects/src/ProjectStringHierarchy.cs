using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// The .Net type that represents a ProjectStringHierarchy. 
	/// </summary>
	public class ProjectStringHierarchy : DataObjectBase
	{
		#region Public ObjectType Property

		/// <summary>
		/// Gets a ObjectType descriptor that represents the ProjectStringHierarchy object type.
		/// </summary>
		public static readonly ObjectDescriptorClasses.ProjectStringHierarchy ObjectType = ObjectDescriptors.ProjectStringHierarchy;

		#endregion

		#region Private Member Variables
		/// <summary>
		/// This is loaded lazily on first access and is null until then; cleanup resets it to null.
		/// </summary>
		private ProjectStringHierarchyMembers _collProjectStringHierarchyMembers;
		#endregion

		#region Constructors
		/// <summary>
		/// Do not use. This is used internally to the repository.
		/// Use Repository.CreateProjectStringHierarchy to create a new ProjectStringHierarchy
		/// and use GetProjectStringHierarchys to get an instance of an existing collection.
		/// </summary>
		protected internal ProjectStringHierarchy()
		{
		}

		#endregion

		#region IDataObjectBase Members


		/// <summary>
		/// Gets the Name of the ProjectStringHierarchy.
		/// </summary>
		public override string IdentificationName
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}

		/// <summary>
		/// Gets the ObjectType descriptor for the ProjectStringHierarchy.
		/// </summary>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		/// <summary>
		/// Gets the default initial capacity for the underlying data container.
		/// </summary>
		internal override int InitialCapacity
		{
			// The data container starts with room for 8 entries, or 1 for lazy loading.
			get	{ return 8; }
		}
		
		/// <summary>
		/// Gets the default initial lnumber of entries in the lazy loaded data container.
		/// </summary>
		internal override int InitialLazyCapacity
		{
			get { return 1; }
		}	

		/// <summary>
		/// Indicates whether this type supports the MakeUnique construction template (using the name property as the base name value).
		/// </summary>
		protected override bool MakeNameUnique
		{
			get { return true; }
		}

		/// <summary>
		/// Called by the framework during cache cleanup to cleanup any loaded children of the object.
		/// </summary>
		internal override void Cleanup()
		{
			// Dropping the child collection and invalidating the raw data make the next access
			// reload both.
			_collProjectStringHierarchyMembers = null;
			RawData.Invalidate();
		}

		/// <summary>
		/// Called by the framework when the object is invalidated to invalidate all loaded children of the object.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			// Only a collection that has already been loaded is invalidated; one that was never
			// loaded has nothing to refresh.
			if (_collProjectStringHierarchyMembers != null)
			{
				_collProjectStringHierarchyMembers.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

		/// <summary>
		/// Invoked when objects children needs to free unchanged lazy properties (due to memory conservation).
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collProjectStringHierarchyMembers != null)
			{
				_collProjectStringHierarchyMembers.UnloadLazyProperties();
			}
		}

		/// <summary>
		/// Called by framework to add a child object as a result of a ObjectInsertedNotification.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor notificationType = notification.ObjectTypePacket.Unwrap();
			// A member insert is forwarded only when the collection is already loaded; otherwise
			// the member is picked up on the first load.
			if (_collProjectStringHierarchyMembers != null && notificationType.Equals(ObjectDescriptors.ProjectStringHierarchyMember))
			{
				_collProjectStringHierarchyMembers.OnObjectAdded(notification);
			}
		}

		/// <summary>
		/// Called by framework after multiple objects of the given type were added (e.g. bulk).
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			if (_collProjectStringHierarchyMembers != null && childObjectType.Equals(ObjectDescriptors.ProjectStringHierarchyMember))
			{
				// After a bulk add the members are invalidated rather than merged, and only the
				// top level is invalidated while private data is kept.
				_collProjectStringHierarchyMembers.Invalidate(false, true, InvalidationType.Normal);
			}
		}
		
		/// <summary>
		/// Called by framework in order to add the child object to the correct instance of a collection on the object.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor childObjectType = dataObject.GetObjectType();
			
			// Reading the ProjectStringHierarchyMembers property creates the collection when
			// initializeCollection is set, because the getter initialises it lazily.
			if (childObjectType.Equals(ObjectDescriptors.ProjectStringHierarchyMember) && 
				(_collProjectStringHierarchyMembers != null || initializeCollection) &&
				ProjectStringHierarchyMembers.Add(dataObject))
			{
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Called by the framework during object updates.
		/// <remarks>
		/// Will recursively call PerformUpdate for children of this object.
		/// </remarks>
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// An invalid object is skipped and counted as success.
			if (IsValid)
			{
				// Self
				if ((IsCheckedout || IsNew) && !UpdateData(throwException, immediateCheckin))
				{
					return false;
				}
				
				// Childen
				if (recursive)
				{
					// Only children that are already loaded are saved, since a collection that was
					// never loaded has no pending changes.
					if (_collProjectStringHierarchyMembers != null && !_collProjectStringHierarchyMembers.UpdateChilds(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}
			}
			
			return true;
		}

		/// <summary>
		/// Called by framework to determine if an object is correct child of a parent instance.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent always counts as a match.
			if (parentObject == null)
			{
				return true;
			}
			
			// The parent is the Project whose Id equals IDProject, read for the given user.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Called by framework when the object is modified so that the object can update it's own children.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
		}

		/// <summary>
		/// Called by the framework during a newly created object is inserted or after updates and inserts.
		/// </summary>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			if (bulkData.ContainsKey(ProjectStringHierarchyMember.ObjectType))
			{
				ProjectStringHierarchyMembers.LoadDataFromBulk(bulkData);
			}
		}

		#endregion

		#region Public Properties
	
		/// <summary>
		/// Gets the histories for the ProjectStringHierarchy object.
		/// </summary>
		public ProjectStringHierarchyHistories History
		{
			get { return Repository.Factory.CreateProjectStringHierarchyHistories(Repository, this); }
		}
		
		/// <summary>
		/// Gets or sets the IDProject property.
		/// </summary>
		public ObjectId IDProject
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
				SetValue(ObjectType.Properties.IDProject, value); 
			
 				// Parent changes are applied only after the new IDProject has been stored, because
 				// they read it back from the data.
 				OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Gets the Project object.
		/// </summary>
		public Project Project
		{
			// This returns null when IDProject is null or empty, following the GetOrSelect rule.
			get { return Projects.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject));  }
		}

		/// <summary>
		/// Gets or sets the Name property.
		/// </summary>
		public string Name
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
			set	{ ValidatePropertyValue(ObjectType.Properties.Name, value, "Name"); SetValue(ObjectType.Properties.Name, value); }
		}
		
		/// <summary>
		/// Gets or sets the Description property.
		/// </summary>
		public string Description
		{
			get { return GetValue<string>(ObjectType.Properties.Description); }
			set	{ ValidatePropertyValue(ObjectType.Properties.Description, value, "Description"); SetValue(ObjectType.Properties.Description, value); }
		}
		
		/// <summary>
		/// Gets the IDXMLDefinition property.
		/// </summary>
		public ObjectId XMLDefinitionID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition); }
			internal set { SetValue(ObjectType.Properties.IDXMLDefinition, value); }
		}

		/// <summary>
		/// Gets or sets the XMLType object.
		/// </summary>
		public XMLType XMLDefinition
		{
			get { return XMLTypes.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition));  }
			// Assigning null clears the stored id.
			set	{ ValidateObjectPropertyValue(ObjectType.Properties.IDXMLDefinition, value, "XMLDefinition"); ObjectId id = (value != null) ? value.Id : null; SetValue(ObjectType.Properties.IDXMLDefinition, id);}
		}				

		/// <summary>
		/// Gets or sets the ProjectContentState property.
		/// </summary>
		public ProjectContentState ProjectContentState
		{
			get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
			set	{ ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState"); SetValue(ObjectType.Properties.ProjectContentState, (int)value); }
		}
		
		/// <summary>
		/// Gets the IDProjectContent property.
		/// </summary>
		public ObjectId ProjectContentID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
			internal set { SetValue(ObjectType.Properties.IDProjectContent, value); }
		}

		/// <summary>
		/// Gets or sets the ProjectContent object.
		/// </summary>
		public ProjectContent ProjectContent
		{
			get { return ProjectContents.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent)); }
			// Assigning null clears the stored id.
			set	{ ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent"); ObjectId id = (value != null) ? value.Id : null; SetValue(ObjectType.Properties.IDProjectContent, id);}
		}				

		/// <summary>
		/// Gets or sets the IsProjectContentProtected property.
		/// </summary>
		public bool IsProjectContentProtected
		{
			get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
			set	{ ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected"); SetValue(ObjectType.Properties.IsProjectContentProtected, value); }
		}
		
		/// <summary>
		/// Gets or sets the XML property.
		/// </summary>
		public string XML
		{
			get { return GetValue<string>(ObjectType.Properties.XML); }
			set	{ ValidatePropertyValue(ObjectType.Properties.XML, value, "XML"); SetValue(ObjectType.Properties.XML, value); }
		}

		internal override ContentObjectSetting ContentSetting
		{
			// A new setting is built on every read from the current content, state and protection
			// values.
			get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
		} 

		#endregion

		#region Collections

		/// <summary>
		/// Gets the master objects and has a container for the relation between the ProjectStringHierarchyMember and ProjectStringHierarchy.
		/// </summary>
		public ProjectStringHierarchyMembers ProjectStringHierarchyMembers
		{
			get
			{
				return EnsureInitialized(ref _collProjectStringHierarchyMembers, () =>
				{
					ProjectStringHierarchyMembers members = null;
					// An object without an Id gets no member collection, so the property returns
					// null.
					if (Id != null)
					{
						// Only the top-level members are loaded, meaning those with no parent
						// member; nested members are reached through their parents.
						SelectionFilter filter = new SelectionFilter(ProjectStringHierarchyMember.ObjectType.Properties.IDProjectStringHierarchy, CompareLogic.Equal, Id).And(ProjectStringHierarchyMember.ObjectType.Properties.IDParentStringHierarchyMember, NullCompareLogic.IsNull);
						members = Repository.Factory.CreateProjectStringHierarchyMembers(this, false);
						// The members inherit the partial-load mode of this hierarchy.
						members.IsPartiallyLoaded = this.IsPartiallyLoaded;
						members.Init(filter);
					}
					return members;
				});
			}
		}
		#endregion
		
		#region Var Defaults
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New objects start with an empty name, state 0 and no protection; the other fields
			// keep whatever the data list holds.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
		#endregion
	}
}
