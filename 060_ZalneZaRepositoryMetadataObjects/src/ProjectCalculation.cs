/*
 * ProjectCalculation is a repository data object whose values live in a raw data row, read and
 * written through GetValue/SetValue using the property entries of its static ObjectType
 * descriptor. Its parent is a project alias identified by the stored IDProjectAlias, and changing
 * that id re-applies the parent link at once. Reference properties store only ObjectIds; the
 * referenced objects are looked up on each read through the matching collection's GetOrSelect,
 * which tries the cache first and then a single-item query. Updates are written only for a valid
 * object that is checked out or new, and most child-object hooks do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq.Expressions;
using System.Data;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using Common = ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;

using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Resources;

using T = ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// ProjectCalculation object implementation
	/// </summary>
	public class ProjectCalculation : DataObjectBase
	{
		/// <summary>
		/// Every accessor in this class goes through this descriptor, whose property entries give
		/// the value slots, for example the Index positions filled by InitializeDefaultValues.
		/// </summary>
		public static readonly global::ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectCalculation ObjectType = ObjectDescriptors.ProjectCalculation;

		#region Construction

		/// <summary>
		/// Internal constructor - can only be created by repository application and metadata
		/// </summary>
		protected internal ProjectCalculation()
		{
		}
		
		#endregion
		
		#region IDataObject Implementation
		
		/// <summary>
		/// Gets the identification name of object (typically its name)
		/// </summary>
		public override string IdentificationName 
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}
		
		/// <summary>
		/// Returns object type descriptor of the object
		/// </summary>
		/// <returns></returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}
		
		#endregion
		
		//initialization of unchanged lazy data loader
		internal override int InitialCapacity  
		{
			get { return 11; }
		}
		internal override int InitialLazyCapacity 
		{
			get { return 1; }
		}
		
		#region Implementation
		
		protected override bool MakeNameUnique 
		{
			get { return true; }
		}

		/// <summary>
		/// Only the raw data is invalidated, because this object keeps no child collections of its
		/// own.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();
		}

		/// <summary>
		/// Nothing to invalidate: History builds a new collection on each access instead of caching
		/// one.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}
		
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			dataObject.GetObjectType();
			return false;
		}

		/// <summary>
		/// The recursive flag is not used, since there are no children to update. The result is
		/// false only when UpdateData fails; a valid object that is neither checked out nor new
		/// returns true without writing anything.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}
			}
			return true;
		}
		#endregion
		
		#region Parent handling
		
		/// <summary>
		/// A null parent counts as a match. Otherwise the parent's Id is compared with
		/// IDProjectAlias as seen by the given user, so a parent with Id X matches only when the
		/// stored alias is also X.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null) return true;

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectAlias)) return true;

			return false;
		}
		
		/// <summary>
		/// Reads the alias id back from raw data, so it must run after the new IDProjectAlias value
		/// has been stored.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectAlias));
		}
		
		#endregion

		#region Bulk operations

		/// <summary>
		/// Left empty because no child data is loaded from bulk results for this type.
		/// </summary>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		#endregion

		#region Collections

		/// <summary>
		/// Each get asks the factory for a new history collection, so callers that read it
		/// repeatedly should keep the returned instance.
		/// </summary>
		public ProjectCalculationHistories History 
		{
			get
			{
				return Repository.Factory.CreateProjectCalculationHistories(Repository, this);
			}
		}
		#endregion

		
		#region Properties

		
		/// <summary>
		/// Gets or sets IDProjectAlias property value
		/// </summary>
		public ObjectId IDProjectAlias
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectAlias); }
			set 
			{ 
				// Validation runs before SetValue so a rejected value never reaches the raw data.
				ValidatePropertyValue(ObjectType.Properties.IDProjectAlias, value, "IDProjectAlias");
 				SetValue<ObjectId>(ObjectType.Properties.IDProjectAlias, value);
				// Runs after SetValue because OnObjectParentChanged reads the alias id back from
				// raw data; reversing the two would apply the old parent.
				OnObjectParentChanged(CurrentUser);
			}
			
		}
		
		/// <summary>
		/// Gets ProjectAlias property value
		/// </summary>
		public T.ProjectAlias ProjectAlias
		{
			get
			{
				// Resolved from the stored id on every read; GetOrSelect returns null when the id
				// is null or empty.
				return ProjectAliass.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectAlias));
			}
		}
		
		/// <summary>
		/// Gets or sets Name property value
		/// </summary>
		public string Name
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
			set 
			{ 
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
 				SetValue<string>(ObjectType.Properties.Name, value);
			}
			
		}
		
		/// <summary>
		/// Gets or sets Description property value
		/// </summary>
		public string Description
		{
			get { return GetValue<string>(ObjectType.Properties.Description); }
			set 
			{ 
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
 				SetValue<string>(ObjectType.Properties.Description, value);
			}
		}
		
		/// <summary>
		/// Gets IDXMLDefinition property value
		/// </summary>
		public ObjectId XMLDefinitionID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition); }
			// The internal setter writes the id directly, skipping the validation done by the
			// XMLDefinition setter.
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition, value); }
		}
		
		/// <summary>
		/// Gets or sets XMLDefinition property value
		/// </summary>
		public XMLType XMLDefinition
		{
			get
			{
				return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition));
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDXMLDefinition, value, "XMLDefinition");
				// A null XMLType clears the reference by storing a null id.
				ObjectId id = (value != null) ? value.Id : null;
				SetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition, id);
			}
		}
		
		/// <summary>
		/// Gets or sets OwnerID property value
		/// </summary>
		public string OwnerID
		{
			get { return GetValue<string>(ObjectType.Properties.OwnerID); }
			set 
			{ 
				ValidatePropertyValue(ObjectType.Properties.OwnerID, value, "OwnerID");
 				SetValue<string>(ObjectType.Properties.OwnerID, value);
			}
			
		}
		
		/// <summary>
		/// Gets IDProject property value
		/// </summary>
		public ObjectId ProjectID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDProject, value); }
		}
		
		/// <summary>
		/// Gets or sets Project property value
		/// </summary>
		public T.Project Project
		{
			get
			{
				// Unlike the other reference getters, which return null for an empty id, Project
				// throws EmptyMemberPropertyException when IDProject is null or empty.
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDProject);
				if (ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Project");
				return T.Projects.GetOrSelect(Repository, id);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProject, value, "Project");
				SetValue<ObjectId>(ObjectType.Properties.IDProject, value.Id);
			}
		}
		
		/// <summary>
		/// Gets or sets OldName property value
		/// </summary>
		public string OldName
		{
			get { return GetValue<string>(ObjectType.Properties.OldName); }
			set 
			{ 
				ValidatePropertyValue(ObjectType.Properties.OldName, value, "OldName");
 				SetValue<string>(ObjectType.Properties.OldName, value);
			}
		}
		
		/// <summary>
		/// Gets IDProjectContent property value
		/// </summary>
		public ObjectId ProjectContentID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value); }
		}
		
		/// <summary>
		/// Gets or sets ProjectContent property value
		/// </summary>
		public ProjectContent ProjectContent
		{
			get
			{
				return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				// Assigning null clears the content link by storing a null id.
				ObjectId id = (value != null) ? value.Id : null;
				SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, id);
			}
		}
		
		/// <summary>
		/// Gets or sets ProjectContentState property value
		/// </summary>
		public T.ProjectContentState ProjectContentState
		{
			// The enum is kept as an int in raw data and cast both ways, so an int with no named
			// enum member comes back as an unnamed enum value.
			get { return (T.ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
			set 
			{ 
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}
		
		/// <summary>
		/// Gets or sets IsProjectContentProtected property value
		/// </summary>
		public bool IsProjectContentProtected
		{
			get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
			set 
			{ 
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}
		
		/// <summary>
		/// Gets or sets XML property value
		/// </summary>
		public string XML
		{
			get { return GetValue<string>(ObjectType.Properties.XML); }
			set 
			{ 
				ValidatePropertyValue(ObjectType.Properties.XML, value, "XML");
 				SetValue<string>(ObjectType.Properties.XML, value);
			}
		}
		
		// content support
		internal override ContentObjectSetting ContentSetting
		{
			// A new setting is built on each read, and reading ProjectContent here performs the id
			// lookup again.
			get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
		}

		#endregion

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Name is set to an empty string rather than left null, so IdentificationName and the
			// collection's name search see a string; the content state starts at 0 and protection
			// starts off, while other slots keep whatever the list already holds.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
	}
}
