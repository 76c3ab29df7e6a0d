using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A visualization object owned by a project, holding a name, thumbnail, XML manifest, binary
    /// stream and content package state.
    /// </summary>
    public class ProjectVisualizationObject : DataObjectBase
    {        
		#region TypeSafeWrappers

        /// <summary>
        /// Gets Manifest XMLManifestValue
        /// </summary>
        public ProjectVisualizationObjectManifest Manifest
        {
            get
            {
                // A new manifest is parsed from XMLManifest on every access, so changes to the
                // returned object are not stored back; assign XMLManifest to persist them.
                var manifest = new ProjectVisualizationObjectManifest();
                manifest.Load(XMLManifest, true);
                return manifest;
            }
        }
        #endregion

        /// <summary>
        /// Construstor for visualization object.
        /// </summary>
        protected internal ProjectVisualizationObject()
        {
        }

        /// <summary>
        /// Gets the value of System.Name property.
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                return this.GetValue<string>(ObjectType.Properties.Name);
            }
        }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            // Initial size of the property storage for this object.
            get { return 8; }
        }

        internal override int InitialLazyCapacity
        {
            get { return 1; }
        }

        /// <summary>
        /// Gets the value indicating whether new name for an object is unique. By default the property is false.
        /// Override it for every object that should have its new name unique.
        /// </summary>
        protected override bool MakeNameUnique
        {
            // Names of new visualization objects are made unique.
            get { return true; }
        }

        /// <summary>
        /// Cleans up this object by invalidating its child objects.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
		/// Removes all members from child collections.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData,
													 InvalidationType invalidationType)
		{

		}

		protected override void FreeChildUnchangedLazyProperties()
        {
            
		}

		/// <summary>
		/// Notifies this object about the new child added from server.
		/// </summary>
		/// <param name="notification">Various values from the server.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var objectType = notification.ObjectTypePacket.Unwrap();
		}

		/// <summary>
		/// Notifies a parent object regarding newly created object from bulk operation.
		/// </summary>
		/// <param name="childObjectType">ObjectDescriptor of a child object created.</param>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{

		}

		/// <summary>
		/// Notifies this object about the new child object added from current client process.
		/// </summary>
		/// <param name="dataObject">New child object.</param>
		/// <param name="initializeCollection">Indicates whether child object should initialize its lazy collections from data on this object.</param>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
            ObjectDescriptor childType = dataObject.GetObjectType();
            
            return false;
		}

		/// <summary>
		/// Handles update of a currently checked out object using the UpdateData method.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Only valid objects that are checked out or new are written; otherwise the call
			// returns true without saving.
			if (IsValid && (IsCheckedout || IsNew))
			{
                if (!UpdateData(throwException, immediateCheckin))
                    return false;
			}

		    return true;
		}

		/// <summary>
		/// Checks if this object has a parent.
		/// </summary>
		/// <param name="user">Credentials of a logged in user.</param>
		/// <param name="parentObject">Another Report Catalog object.</param>
		/// <returns>True if objects are parent-child; otherwise false.</returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if(parentObject == null)
		       return true; 
            
            // The parent is the project, matched by the project id stored for this user's view of
            // the data.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
                return true; 
			
			return false;
		}

		/// <summary>
		/// Called upon a change in parent object.
		/// </summary>
		/// <param name="user">Current user.</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
		}		
		
		/// <summary>
		/// Populates this object with data from bulk load object.
		/// </summary>
		/// <param name="bulkData">Bulk load data.</param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{}		
		
        #region Navigation properties

		#region Catalog item histories

		/// <summary>
        /// Returns collection of all histories for this object.
        /// </summary>
        public ProjectVisualizationObjectHistories History
        {
            get { return this.Repository.Factory.CreateProjectVisualizationObjectHistories(Repository, this); }
        }

		#endregion


	    /// <summary>
        /// Gets and sets the value of the Project ID property.
        /// </summary>
		public ObjectId IDProject
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDProject);
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
				this.SetValue(ObjectType.Properties.IDProject, value);
				// Setting the project id re-parents the object at once, so the project collections
				// stay in step with the stored value.
				OnObjectParentChanged(CurrentUser);
			}
		}

	    /// <summary>
        /// Gets the value of the Project property.
        /// </summary>
		public Project Project
		{
			get
			{
			    // Unlike the role link, an empty project id is not rejected here; GetOrSelect
			    // returns null for it.
			    Project member = Projects.GetOrSelect(Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProject));
			    return member;
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProject, value, "Project");
				SetValue<ObjectId>(ObjectType.Properties.IDProject, value.Id);
			}
		}

	    /// <summary>
        /// Gets and sets the value of the Name property.
        /// </summary>
		public string Name
		{
			get
			{
				return this.GetValue<string>(ObjectType.Properties.Name);
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				this.SetValue(ObjectType.Properties.Name, value);
			}
		}

	    /// <summary>
        /// Gets and sets the value of the Thumbnail property.
        /// </summary>
		public byte[] Thumbnail
		{
			get
			{
				return this.GetValue<byte[]>(ObjectType.Properties.Thumbnail);
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Thumbnail, value, "Thumbnail");
				this.SetValue(ObjectType.Properties.Thumbnail, value);
			}
		}

	    /// <summary>
        /// Gets and sets the value of the XMLManifest property.
        /// </summary>
		public string XMLManifest
		{
			get
			{
				return this.GetValue<string>(ObjectType.Properties.XMLManifest);
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.XMLManifest, value, "XMLManifest");
				this.SetValue(ObjectType.Properties.XMLManifest, value);
			}
		}

	    /// <summary>
        /// Gets and sets the value of the ProjectContentID ID property.
        /// </summary>
		public ObjectId ProjectContentID
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
			}
			internal set 
			{
				this.SetValue(ObjectType.Properties.IDProjectContent, value);
			}
		}

	    /// <summary>
        /// Gets and sets the value of the ProjectContent property.
        /// </summary>
		public ProjectContent ProjectContent
		{
			get
			{
			    ProjectContent member = ProjectContents.GetOrSelect(Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
			    return member;
			}
			set 
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				// Assigning null clears the content link instead of throwing.
				ObjectId id = value != null ? value.Id : null;
				this.SetValue(ObjectType.Properties.IDProjectContent, id);
			}
		}

	    /// <summary>
        /// Gets and sets the value of the ProjectContentState property.
        /// </summary>
		public ProjectContentState ProjectContentState
		{
			get
			{
				// The state is stored as an integer, and values outside the enum are passed
				// through the cast unchanged.
				return (ProjectContentState)this.GetValue<Int32>(ObjectType.Properties.ProjectContentState);
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (Int32)value, "ProjectContentState");
				this.SetValue(ObjectType.Properties.ProjectContentState, (Int32)value);
			}
		}

	    /// <summary>
        /// Gets and sets the value of the IsProjectContentProtected property.
        /// </summary>
		public Boolean IsProjectContentProtected
		{
			get
			{
				return this.GetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected);
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				this.SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}

	    /// <summary>
        /// Gets and sets the value of the Stream property.
        /// </summary>
		public byte[] Stream
		{
			get
			{
				return this.GetValue<byte[]>(ObjectType.Properties.Stream);
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Stream, value, "Stream");
				this.SetValue(ObjectType.Properties.Stream, value);
			}
		}

		#endregion
	    
		#region Overrided methods

        internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
		{
            get
            {
                // Reading ContentSetting loads the ProjectContent object, which may query the
                // server.
                return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
            }
		}

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New objects start with an empty name and manifest rather than null, state 0 and not
            // protected; the thumbnail stays null.
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.Thumbnail.Index] = null;
            data[ObjectType.Properties.XMLManifest.Index] = string.Empty;
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
		#endregion

		#region Static properties

		/// <summary>
		/// Gets the ObjectDescriptor for this object.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectVisualizationObject ObjectType = ObjectDescriptors.ProjectVisualizationObject;

		#endregion

    }
}
