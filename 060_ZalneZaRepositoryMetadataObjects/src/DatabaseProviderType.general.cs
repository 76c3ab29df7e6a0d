/*
 * Represents one database provider type as a repository data object whose values live in property
 * slots addressed through the shared ObjectType descriptor. Its parent is a project identified by
 * IDProject. Setting IDProject validates and stores the id, then calls OnObjectParentChanged so
 * the parent link is reapplied, and IsMyParent tests candidates against the same stored id. With
 * no child collections, its collection, lazy-property and bulk-loading overrides do nothing and
 * AddChildObject reports false. Reference properties keep only ids and look up the related
 * Project, DatabaseProvider or ProjectContent through a static GetOrSelect on each read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Drawing.Drawing2D;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class DatabaseProviderType : DataObjectBase
	{
		/// <summary>
		/// Shared descriptor whose Properties give the slot of every value read or written here;
		/// DatabaseProviderTypeHistory reads through the same descriptor.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DatabaseProviderType ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DatabaseProviderType;

	
		protected internal DatabaseProviderType() : base() {}	
		#region Identification property
			
		/// <summary>
		/// The identification name is the Name value, so it follows every change made through the
		/// Name setter.
		/// </summary>
		public override string IdentificationName
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.Name);
			}
		}
		#endregion

		#region object type descriptor implementations
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
	    {
	    	get
	    	{
	        	return 10;
	    	}
	    }

	    /// <summary>
	    /// Returning true opts this type into the base class's handling of unique names.
	    /// </summary>
	    protected override bool MakeNameUnique
		{
	    	get
	    	{
				return true;
			}
		}

		#endregion
		
		#region private storage management
		
		/// <summary>
		/// Invalidating RawData is the whole cleanup, since the type holds no collections or lazy
		/// children to release.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();
		
		}

		internal override void InvalidateCollections( bool recursive, bool keepPrivateData, InvalidationType invalidationType )
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		/// <summary>
		/// Only unwraps the notification's type packet; no member is added because this type keeps
		/// no child collections.
		/// </summary>
		internal override void OnChildObjectAdded( ObjectInsertedNotification notification )
		{
			notification.ObjectTypePacket.Unwrap();
	    }

		internal override void OnChildObjectsInBulkAdded( ObjectDescriptor childObjectType )
		{
		}

		/// <summary>
		/// Returns false for any child object, since no child type is handled.
		/// </summary>
		internal override bool AddChildObject( DataObjectBase dataObject, bool initializeCollection )
		{
			ObjectDescriptor objectType = dataObject.GetObjectType();
			
			return false;
		}

		/// <summary>
		/// Returns false only when UpdateData fails for a valid object that is checked out or new.
		/// An invalid object, or a valid one that is neither checked out nor new, is skipped and
		/// counts as success.
		/// </summary>
		internal override bool PerformUpdate( bool recursive, bool throwException, bool immediateCheckin )
		{
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if(!UpdateData(throwException, immediateCheckin))
	                {
						return false;
	                }
	            }
			}
	        return true;
	    }

	    /// <summary>
	    /// A null parent always matches. Otherwise the candidate matches only when its Id equals
	    /// IDProject as read for the given user; a project with any other Id returns false.
	    /// </summary>
	    internal override bool IsMyParent( UserDescriptor user, DataObjectBase parentObject )
		{
			if(parentObject == null)
			{
				return true;
			}
		
			if(parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
			{
				return true;
			}
		
			return false;
		}
		
		/// <summary>
		/// Reads IDProject through the given user's view of RawData and passes it to
		/// ApplyParentChanges.
		/// </summary>
		internal override void OnObjectParentChanged( UserDescriptor user )
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
		}
		
		internal override void LoadDataFromBulk( Dictionary<ObjectDescriptor, BulkLoadData> bulkData )
		{
		}

		#endregion
		#region history
		/// <summary>
		/// Each read asks the repository factory for a new history collection for this object.
		/// </summary>
		public DatabaseProviderTypeHistories History
		{
			get
			{
				return Repository.Factory.CreateDatabaseProviderTypeHistories(Repository, this);
			}
		}
		#endregion
				
		#region member properties	
				
		
		public ObjectId IDProject
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDProject);
			}
			// Validation comes before the store, and OnObjectParentChanged runs last so that it
			// reads the newly stored id under CurrentUser.
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
				
				SetValue<ObjectId>(ObjectType.Properties.IDProject, value);
				
				
				OnObjectParentChanged(CurrentUser);
				
			}
		}
				
		
		public Project Project
		{
			get
			{
				return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject));
			}
		
		}
				
				
		public ObjectId DatabaseProviderID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDDatabaseProvider);
			}
			// The internal setter writes the id without the validation that the DatabaseProvider
			// setter performs.
			internal set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDDatabaseProvider, value);
				
			}
		}
	
		/// <summary>
		/// Unlike Project and ProjectContent, this reference is required: a null or empty id throws
		/// EmptyMemberPropertyException before any lookup is tried.
		/// </summary>
		public DatabaseProvider DatabaseProvider
		{
			get
			{
				var objectId = GetValue<ObjectId>(ObjectType.Properties.IDDatabaseProvider);
		
				if (ObjectId.IsNullOrEmpty(objectId))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DatabaseProvider");
				}
				
				return DatabaseProviders.GetOrSelect(Repository, objectId);
			}
			// value.Id is read directly after validation, so this setter expects a provider
			// object; only its Id is stored.
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDDatabaseProvider, value, "DatabaseProvider");
				
				SetValue<ObjectId>(ObjectType.Properties.IDDatabaseProvider, value.Id);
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
				
				SetValue<string>(ObjectType.Properties.Name, value);
				
				
			}
		}
				
		
		public string Caption
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.Caption);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Caption, value, "Caption");
				
				SetValue<string>(ObjectType.Properties.Caption, value);
				
				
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
				
				SetValue<string>(ObjectType.Properties.Description, value);
				
				
			}
		}
				
		
		public string TestQuery
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.TestQuery);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.TestQuery, value, "TestQuery");
				
				SetValue<string>(ObjectType.Properties.TestQuery, value);
				
				
			}
		}
		#region public references properties
				
				
		public ObjectId ProjectContentID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
			}
			internal set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
				
			}
		}
	
		public ProjectContent ProjectContent
		{
			get
			{
				return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
			}
			// A null value stores a null id, which clears the link, whereas the DatabaseProvider
			// setter reads value.Id directly.
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				var objectId = (value != null ? value.Id : null);
				
				SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, objectId);
			}
		}
		#endregion	
		#region public primitive properties
				
		
		/// <summary>
		/// Stored as an int. The enum is cast in both directions, so the slot holds the enum's
		/// underlying number.
		/// </summary>
		public ProjectContentState ProjectContentState
		{
			get
			{
				return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
			}
			set
			{
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (Int32)value, "ProjectContentState");
				
				SetValue<int>(ObjectType.Properties.ProjectContentState, (Int32)value);
				
				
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
				
				SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
				
				
			}
		}
		#endregion
			
		/// <summary>
		/// Built fresh on every read from the current ProjectContent, state and protection flag, so
		/// ProjectContent is looked up again each time.
		/// </summary>
		internal override ContentPackages.ContentObjectSetting ContentSetting			
		{			
			get			
			{				
				return new ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);			
			}			
		}
				
		/// <summary>
		/// Fills defaults for a new object's row: empty Name and Caption, state 0 and not
		/// protected. Description, TestQuery and the id slots keep whatever the row already holds.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			
			data[ObjectType.Properties.Name.Index] = string.Empty; 
			
			data[ObjectType.Properties.Caption.Index] = string.Empty; 
			
			
			data[ObjectType.Properties.ProjectContentState.Index] = 0; 
			
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false; 
			
		}

		#endregion
	}
}
