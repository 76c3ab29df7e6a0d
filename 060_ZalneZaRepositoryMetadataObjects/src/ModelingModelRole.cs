using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Utils;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;
using ZalneZa.Log;
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	// TYPE c_ModelingModelRole
	public class ModelingModelRole : DataObjectBase
	{
		#region Private Properties

        // internal properties which hold child collections
		ModelingModelRoleAuthorizationObjects _collRoleAuthorizationObjects;
		/// <summary>
		/// Child collections are created lazily by their navigation properties and stay null until
		/// first touched; the null checks below depend on that.
		/// </summary>
		ModelingModelRoleSettings _collModelingModelRoleSettings;
		ModelingModelRolePermissions _collRolePermissions;
		#endregion
		#region Constructors
        /// <summary>
        /// Do not remove this constructor. It is also used by reflection to create instances of this class
        /// </summary>
        protected internal ModelingModelRole()
        {
        }
		#endregion // Constructors

		#region Interface implementations
		public override string IdentificationName { get { return GetValue<string>(ObjectType.Properties.Name); } }
		#endregion // Interface implementations

		#region Overridden members
		public override ObjectDescriptor GetObjectType()
		{
			// Always the static descriptor, so every instance of this type reports the same object
			// type.
			return ObjectType;
		}

		// this is a type independend property used when a new object of this
		// type is constructed to reserve memory in the object data structure
		// Set it to the real number of properties of this object
		internal override int InitialCapacity
		{
			// Number of slots reserved in the raw property list when a new object is built; keep
			// it in step with the properties this type reads and writes.
			get { return 8; }
		}


		// Tells that Name should be made unique when saving
		protected override bool MakeNameUnique { get { return true; } }

		// This function frees the memory allocated by child collections, e.g. IndicatorChartItems.
		// You don't have to override this if this object doesn't contain collections
		internal override void Cleanup()
		{
			
				
			// Dropping the references lets the next access to a child collection rebuild it
			// through EnsureInitialized instead of reusing stale data.
			_collRoleAuthorizationObjects = null;
			_collModelingModelRoleSettings = null;
			_collRolePermissions = null;
			RawData.Invalidate();
					
			
			

		}

		// sets the "Invalid" flag on all child collections the code will take care that they are resynchronized when needed
		// Call with recursive = true from <ObjectType>.GetList or AddToCollections to pass information about previous object operation
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			// A collection that was never loaded has nothing to mark invalid, so it is skipped
			// rather than created here.
			if (_collRoleAuthorizationObjects != null)
			{
				_collRoleAuthorizationObjects.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collModelingModelRoleSettings != null)
			{
				_collModelingModelRoleSettings.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collRolePermissions != null)
			{
				_collRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}
        
		/// <summary>
        /// UNLOADS the child objects of the unchanged lazy property
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            // Only collections that are already loaded are unloaded; touching the public
            // properties here would load them first.
            if (_collRoleAuthorizationObjects != null)
            {
                _collRoleAuthorizationObjects.UnloadLazyProperties(true);
            }
            if (_collModelingModelRoleSettings != null)
            {
                _collModelingModelRoleSettings.UnloadLazyProperties(true);
            }
            if (_collRolePermissions != null)
            {
                _collRolePermissions.UnloadLazyProperties(true);
            }
        }

	    // called on the parent instance when an object was added
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// Notifications for a collection that was never loaded are ignored; it will read the
			// new child when it is first built.
			ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();
			if (_collRoleAuthorizationObjects != null && objectType.Equals(ObjectDescriptors.ModelingModelRoleAuthorizationObject))
			{
				_collRoleAuthorizationObjects.OnObjectAdded(notification);
			}
			else
			if (_collModelingModelRoleSettings != null && objectType.Equals(ObjectDescriptors.ModelingModelRoleSetting))
			{
				_collModelingModelRoleSettings.OnObjectAdded(notification);
			}
			else
			if (_collRolePermissions != null && objectType.Equals(ObjectDescriptors.ModelingModelRolePermission))
			{
				_collRolePermissions.OnObjectAdded(notification);
			}
			
		}

		// called on the parent instance when an array of objects is added
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			// A bulk insert is not merged item by item; the matching loaded collection is only
			// marked invalid and reloads on next use.
			if (_collRoleAuthorizationObjects != null && childObjectType.Equals(ObjectDescriptors.ModelingModelRoleAuthorizationObject))
			{
				_collRoleAuthorizationObjects.Invalidate(false, true, InvalidationType.Normal);
			}
			else
			if (_collModelingModelRoleSettings != null && childObjectType.Equals(ObjectDescriptors.ModelingModelRoleSetting))
			{
				_collModelingModelRoleSettings.Invalidate(false, true, InvalidationType.Normal);
			}
			else
			if (_collRolePermissions != null && childObjectType.Equals(ObjectDescriptors.ModelingModelRolePermission))
			{
				_collRolePermissions.Invalidate(false, true, InvalidationType.Normal);
			}
			
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor objectType = dataObject.GetObjectType();

			if (objectType.Equals( ObjectDescriptors.ModelingModelRoleAuthorizationObject))
			{
				// Without initializeCollection, an unloaded collection is left alone and false is
				// returned; with it, the property getter creates the collection before adding.
				return (_collRoleAuthorizationObjects != null || initializeCollection) && ModelingModelRoleAuthorizationObjects.Add(dataObject);
			}
			else if (objectType.Equals(ObjectDescriptors.ModelingModelRoleSetting))
			{
				return (_collModelingModelRoleSettings != null || initializeCollection) && ModelingModelRoleSettings.Add(dataObject);
			}
			else if (objectType.Equals(ObjectDescriptors.ModelingModelRolePermission))
			{
				return (_collRolePermissions != null || initializeCollection) && ModelingModelRolePermissions.Add(dataObject);
			}
			
			// Objects of any other type are not children of a role, so false tells the caller
			// nothing was added.
			return false;
		}

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				// The role's own row is written first, and only when it is checked out or new; an
				// unchanged role still lets its children update.
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
					{
						return false;
					}
				}
                // Authorization objects and permissions are written even when recursive is false;
                // settings are written only in the recursive case.
                if (_collRoleAuthorizationObjects != null)
                {
                    if (!_collRoleAuthorizationObjects.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
                // The first failing child collection stops the update and returns false, so later
                // collections are not written.
                if (recursive && _collModelingModelRoleSettings != null && !_collModelingModelRoleSettings.UpdateChilds(recursive,throwException,immediateCheckin))
                {
                    return false;
                }
                if (_collRolePermissions != null)
                {
                    if (!_collRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
               
            }
			// An invalid role reports success without writing anything.
			return true;
		}
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is treated as a match.
            if (parentObject == null)
            {
                return true;
            }
            // The parent link is read per user, so a pending change by that user counts.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Same per-user parent id as IsMyParent, so parent collections follow the change.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
			// Each collection is loaded only when the bulk data holds rows of its type; this uses
			// the public properties, so the collection is created if needed.
			if (bulkData.ContainsKey(ModelingModelRoleAuthorizationObject.ObjectType))
			{
				ModelingModelRoleAuthorizationObjects.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ModelingModelRoleSetting.ObjectType))
			{
				ModelingModelRoleSettings.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ModelingModelRolePermission.ObjectType))
			{
				ModelingModelRolePermissions.LoadDataFromBulk(bulkData);
			}
        }

		#endregion  // Overridden members

		#region Navigation properties

		/// <summary>
		/// Access to the history table
		/// </summary>
		public ModelingModelRoleHistories History => Repository.Factory.CreateModelingModelRoleHistories(Repository, this);

		/// <summary>
		/// Same stored property as the ModelingModel parent link; setting it here does not raise
		/// OnObjectParentChanged.
		/// </summary>
		public ObjectId ModelingModelID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel); }
			internal set { SetValue(ObjectType.Properties.IDProjectOrModel, value); }
		}

		/// <summary>
		/// Parent: ModelingModel
		/// </summary>
		/// <exception cref="EmptyMemberPropertyException">Thrown if no parent refererence was set</exception>
		public ModelingModel ModelingModel
		{
			get
			{
				// Unlike ProjectContent, a missing model id throws instead of returning a lookup
				// on an empty key.
				ObjectId key = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);

				if (ObjectId.IsNullOrEmpty(key))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelingModel");
				}
				return ModelingModels.GetOrSelect(Repository, key);
			}

			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "ModelingModel");
				SetValue(ObjectType.Properties.IDProjectOrModel, value.Id);
			    // Parent collections are notified only after the new id is stored.
			    OnObjectParentChanged(CurrentUser);
            }
		}
		#endregion
		#region Parent Properties

		public ObjectId ProjectContentID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
			internal set { SetValue(ObjectType.Properties.IDProjectContent, value); }
		}

		/// <summary>
		/// Navigates to parent object. Can navigate to the following objects: ProjectContent
		/// </summary>
		public ProjectContent ProjectContent
		{
			get
			{
				// No empty check here; the lookup is given whatever id is stored, null included.
				return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
			}
		
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				// Assigning null clears the content package link.
				ObjectId id = value != null ? value.Id : null;
				SetValue(ObjectType.Properties.IDProjectContent, id);
			}
		}
		#endregion // Parent Properties
		#region Child collections

		/// <summary>
		/// Child collection
		/// </summary>
		public ModelingModelRoleAuthorizationObjects ModelingModelRoleAuthorizationObjects
		{
			get
			{
                return EnsureInitialized(ref _collRoleAuthorizationObjects,()=> 
             	{
             			ModelingModelRoleAuthorizationObjects collection = null;
     			// A role without an Id gets a null collection, and EnsureInitialized receives null
     			// for it.
     			if (Id != null)
					{
					collection = Repository.Factory.CreateModelingModelRoleAuthorizationObjects(this, false);
     				collection.IsPartiallyLoaded = IsPartiallyLoaded;
        			// Children are filtered by their IDRole column against the role id in upper
        			// case; for example an id "ab12" is matched as "AB12".
        			collection.Init(ModelingModelRoleAuthorizationObject.ObjectType.Properties.IDRole, Id.ToString().ToUpper());
					}
					return collection;
				});
			}
		}
		/// <summary>
		/// Child collection
		/// </summary>
		public ModelingModelRoleSettings ModelingModelRoleSettings
		{
			get
			{
                return EnsureInitialized(ref _collModelingModelRoleSettings,()=> 
             	{
             			ModelingModelRoleSettings collection = null;
     			if (Id != null)
					{
					collection = Repository.Factory.CreateModelingModelRoleSettings(this, false);
     				collection.IsPartiallyLoaded = IsPartiallyLoaded;
        			collection.Init(ModelingModelRoleSetting.ObjectType.Properties.IDRole, Id.ToString().ToUpper());
					}
					return collection;
				});
			}
		}
		/// <summary>
		/// Child collection
		/// </summary>
		public ModelingModelRolePermissions ModelingModelRolePermissions
		{
			get
			{
                return EnsureInitialized(ref _collRolePermissions,()=> 
             	{
             			ModelingModelRolePermissions collection = null;
     			if (Id != null)
					{
					collection = Repository.Factory.CreateModelingModelRolePermissions(this, false);
     				collection.IsPartiallyLoaded = IsPartiallyLoaded;
        			collection.Init(ModelingModelRolePermission.ObjectType.Properties.IDRole, Id.ToString().ToUpper());
					}
					return collection;
				});
			}
		}
		#endregion // Child collections

		#region Simple properties

		public string Name
		{
			get{ return GetValue<string>(ObjectType.Properties.Name); }
			set
			{
				// It is usefull to have this validation step, because it raises an understandable exception.
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		public string Description
		{
			get{ return GetValue<string>(ObjectType.Properties.Description); }
			set
			{
				// It is usefull to have this validation step, because it raises an understandable exception.
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue(ObjectType.Properties.Description, value);
			}
		}

		public Double? ChildOrder
		{
			get{ return GetValue<Double?>(ObjectType.Properties.ChildOrder); }
			set
			{
				// It is usefull to have this validation step, because it raises an understandable exception.
				ValidatePropertyValue<Double>(ObjectType.Properties.ChildOrder, value, "ChildOrder");
				SetValue(ObjectType.Properties.ChildOrder, value);
			}
		}

		public ProjectContentState ProjectContentState
		{
			// Stored as an int and cast back, so any stored number outside the enum's members
			// comes back as an undefined value.
			get{ return (ProjectContentState) GetValue<int>(ObjectType.Properties.ProjectContentState); }
			set
			{
				// It is usefull to have this validation step, because it raises an understandable exception.
				ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				SetValue(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}

		public bool IsProjectContentProtected
		{
			get{ return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
			set
			{
				// It is usefull to have this validation step, because it raises an understandable exception.
				ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}



		#endregion

        #region Content management

        internal override Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            get
            {
                // A new snapshot is built on every read; later changes to the role do not update
                // one already taken.
                return new Metadata.ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }
        #endregion

		/// <summary>
		/// Only Name, ProjectContentState and IsProjectContentProtected get defaults; the other
		/// slots keep whatever the list already holds.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// An empty name instead of null; MakeNameUnique turns it into a unique name on save.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
		#region Public static fields
        /// <summary>
        /// Use this as a first parameter this if you want it to point to this objectDescriptor
        /// </summary>
		public static readonly ObjectDescriptorClasses.ModelingModelRole ObjectType = ObjectDescriptors.ModelingModelRole;
		#endregion
		
	}
}
#pragma warning restore 1591
