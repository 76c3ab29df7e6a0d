using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Repository.Resources;

using ZalneZa.Common;
using ZalneZa.Common.Validation;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;

using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Type class ProjectContentWidgetTemplate.
	/// </summary>
    public class ProjectContentWidgetTemplate : DataObjectBase
    {
		/// <summary>
		/// Type descriptor for this type.
		/// </summary>
        public static readonly ObjectDescriptorClasses.ProjectContentWidgetTemplate ObjectType = ObjectDescriptors.ProjectContentWidgetTemplate;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectContentWidgetTemplate"/> class.
		/// </summary>
		protected internal ProjectContentWidgetTemplate() { }
		
		/// <summary>
        /// Gets the descriptor of this data type.
        /// </summary>
		/// <returns>The object descriptor of this member type.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }
		
        /// <summary>
        /// Gets the initial capacity of property through which this object can be accessed.
        /// </summary>
		/// <value>Initial property capacity.</value>
		internal override int InitialCapacity
        {
            // Six properties are reserved up front for this type's property storage.
            get { return 6; }
        }
		

		/// <summary>
		/// Gets the initial lazy capacity.
		/// </summary>
		/// <value>The initial lazy capacity.</value>
		internal override int InitialLazyCapacity
		{
			// Two of those properties are lazy: Properties and XMLConfiguration.
			get { return 2; }
		}

		/// <summary>
		/// Cleanup this instance.
		/// </summary>
		internal override void Cleanup()
		{
			// Cleanup only drops the raw data; there are no child collections to release.
			RawData.Invalidate();
		}


		/// <summary>
        /// Invalidates all collections.
        /// </summary>
        /// <param name="recursive">Invalidate child collections recursively.</param>
        /// <param name="keepPrivateData">If true, the private data will be kept.</param>
        /// <param name="invalidationType">Type of the invalidation.</param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			
		}
		
		/// <summary>
		/// Frees the properties which are lazy, unchanged and connected to child collections
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			
		}

        /// <summary>
        /// Invoked when a new child object is inserted in the database.
        /// </summary>
        /// <param name="notification">The notification which has the data for the new object.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// This type has no children, so the packet is only unwrapped and nothing is added.
			notification.ObjectTypePacket.Unwrap();
		}

        /// <summary>
        /// Raises the ChildObjectInsertedEvent event that is invoked when a new child object is inserted into the database.
        /// </summary>
        /// <param name="childObjectType">Type of the child object.</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        	
        }

		/// <summary>
		/// Adds the child object.
		/// </summary>
		/// <param name="dataObject">The data object.</param>
		/// <param name="initializeCollection">if set to <c>true</c> [initialize collection].</param>
		/// <returns>Always false, as this type has no child collections.</returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			var objType = dataObject.GetObjectType();
			// Always false, so child objects of any type are never attached here.
			return false;
		}


        /// <summary>
        /// Updates this object on the server. 
        /// </summary>
        /// <param name="recursive">If set to true, the update is performed recursively.</param>
        /// <param name="throwException">If set to true, the MetadataSynchronizationException is thrown; otherwise, it returns false. If data is not consistent during the update, MetadataSynchronizationException is thrown.</param>
        /// <param name="immediateCheckin">If set to true, data is immediately checked-in after update.</param>
        /// <returns>True if the update is successful; otherwise, false.</returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                // Only checked-out or new objects are sent; others count as a successful no-op
                // update.
                if (IsCheckedout || IsNew)
				{
 					// A failed update returns false unless throwException makes UpdateData throw.
 					if (!UpdateData(throwException, immediateCheckin))
 						return false;
				}

				// no special collection handling

            } 

			return true;
        }

		/// <summary>
		/// Returns true if an item is a child of a given parent.
		/// </summary>
		/// <param name="user">The user which owns the object.</param>
		/// <param name="parentObject">The parent object.</param>
		/// <returns>True if the data object is a child of the given parent, false otherwise.</returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent counts as a match, so parentless lookups accept every item.
			if (parentObject == null)
				return true;

			// The parent is identified solely by the IDProjectContentConnection value seen by the
			// given user.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectContentConnection))
				return true;
			return false;
		}
		/// <summary>
		/// Reacts to the situation when the parent is changed.
		/// </summary>
		/// <param name="user">User which owns this object.</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// 1 o2o parent navigation property
        	ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectContentConnection));	
		}
        
		/// <summary>
		/// Loads the data for this type from the bulk's data.
		/// </summary>
		/// <param name="bulkData"> The bulk's data.</param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Metadata.Objects.Bulk.BulkLoadData> bulkData)
		{
			
		}

		/// <summary>
		/// Gets the history container. Returns null if undo/redo functionality is disabled on a type level.
		/// </summary>
		public ProjectContentWidgetTemplateHistories History
		{
			// A new history container is created on every read, not cached.
			get { return Repository.Factory.CreateProjectContentWidgetTemplateHistories(Repository, this); }
		}

		/// <summary>
		/// Initializes the members with the default values.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New objects start with an empty WidgetType rather than null.
			data[ObjectType.Properties.WidgetType.Index] = String.Empty;
		}
		
        #region Reverse Navigation
        
		/// <summary>
		/// Gets or sets the IDProjectContentConnection property value.
		/// </summary>
		public ObjectId IDProjectContentConnection
		{
		   get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContentConnection); }
			
			set
			{
			   	ValidatePropertyValue(ObjectType.Properties.IDProjectContentConnection, value, "IDProjectContentConnection");
			 	SetValue(ObjectType.Properties.IDProjectContentConnection, value);
			   	// Changing the connection id re-links the object to its new parent immediately
			   	// after the value is stored.
			   	OnObjectParentChanged(CurrentUser);
			}
		}
		
		/// <summary>
		/// Gets the value of the ProjectContentConnection reverse navigation property.
		/// </summary>
		public Metadata.Objects.ProjectContentConnection ProjectContentConnection { get { return ProjectContentConnections.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContentConnection)); } }
        
		#endregion
		
		#region Data Properties
        
		/// <summary>
		/// Gets or sets the WidgetType property value.
		/// </summary>
		public String WidgetType
		{
			get { return GetValue<String>(ObjectType.Properties.WidgetType); }
			set
			{
			   	ValidatePropertyValue(ObjectType.Properties.WidgetType, value, "WidgetType");
			    SetValue(ObjectType.Properties.WidgetType, value);
			}
		}
		#endregion	
		#region Data Navigation Properties
        
		/// <summary>
		/// Gets the raw identifier property value of the CaptionProjectSharedString navigation property. Access this property only when you are interested in the id of the related object and do not want to retrieve whole object using the related navigation property.
		/// </summary>
		public ObjectId CaptionProjectSharedStringID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDCaptionProjectSharedString); }
			internal set { SetValue(ObjectType.Properties.IDCaptionProjectSharedString, value); }
		}
        
        /// <summary>
		/// Gets or sets the value of the CaptionProjectSharedString navigation property. Purpose of this object in the connection is defined in the ProjectContentWidgetTemplate
		/// The set accessor of this property is generated due to the fact that in this class there is a property in relation with the wanted object and there doesn't exist any other property which has also references this object with the same purpose.
		/// </summary>
		public Metadata.Objects.ProjectSharedString CaptionProjectSharedString
		{
			get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDCaptionProjectSharedString)); }
			set
			{
			   	ValidateObjectPropertyValue(ObjectType.Properties.IDCaptionProjectSharedString, value, "CaptionProjectSharedString");
			   	// Assigning null clears the stored id instead of throwing.
			   	ObjectId id = value != null ? value.Id : null;
			   	SetValue<ObjectId>(ObjectType.Properties.IDCaptionProjectSharedString, id);
			}
		}
		/// <summary>
		/// Gets the raw identifier property value of the DescProjectSharedString navigation property. Access this property only when you are interested in the id of the related object and do not want to retrieve whole object using the related navigation property.
		/// </summary>
		public ObjectId DescProjectSharedStringID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString); }
			internal set { SetValue(ObjectType.Properties.IDDescProjectSharedString, value); }
		}
        
        /// <summary>
		/// Gets or sets the value of the DescProjectSharedString navigation property. Purpose of this object in the connection is defined in the ProjectContentWidgetTemplate
		/// The set accessor of this property is generated due to the fact that in this class there is a property in relation with the wanted object and there doesn't exist any other property which has also references this object with the same purpose.
		/// </summary>
		public Metadata.Objects.ProjectSharedString DescProjectSharedString
		{
			get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString)); }
			set
			{
			   	ValidateObjectPropertyValue(ObjectType.Properties.IDDescProjectSharedString, value, "DescProjectSharedString");
			   	// Null clears the description link.
			   	ObjectId id = value != null ? value.Id : null;
			   	SetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString, id);
			}
		}
		/// <summary>
		/// Gets the raw identifier property value of the XMLConfigurationDefinition navigation property. Access this property only when you are interested in the id of the related object and do not want to retrieve whole object using the related navigation property.
		/// </summary>
		public ObjectId XMLConfigurationDefinitionID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLConfigurationDefinition); }
			internal set { SetValue(ObjectType.Properties.IDXMLConfigurationDefinition, value); }
		}
        
        /// <summary>
		/// Gets or sets the value of the XMLConfigurationDefinition navigation property. Purpose of this object in the connection is defined in the ProjectContentWidgetTemplate_XMLConfigurationDefinition
		/// The set accessor of this property is generated due to the fact that in this class there is a property in relation with the wanted object and there doesn't exist any other property which has also references this object with the same purpose.
		/// </summary>
		public Metadata.Objects.XMLType XMLConfigurationDefinition
		{
			get { return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLConfigurationDefinition)); }
			set
			{
			   	ValidateObjectPropertyValue(ObjectType.Properties.IDXMLConfigurationDefinition, value, "XMLConfigurationDefinition");
			   	// Null clears the configuration definition link.
			   	ObjectId id = value != null ? value.Id : null;
			   	SetValue<ObjectId>(ObjectType.Properties.IDXMLConfigurationDefinition, id);
			}
		}
		#endregion	
		#region Lazy Value Properties
        
		/// <summary>
		/// Gets or sets the Properties property value.
		/// </summary>
		public String Properties
		{
			// Lazy value, loaded on demand rather than with the object's other data.
			get { return GetValue<String>(ObjectType.Properties.Properties); }
			set
			{
			   	ValidatePropertyValue(ObjectType.Properties.Properties, value, "Properties");
			    SetValue(ObjectType.Properties.Properties, value);
			}
		}
		
		/// <summary>
		/// Gets or sets the XMLConfiguration property value.
		/// </summary>
		public String XMLConfiguration
		{
			get { return GetValue<String>(ObjectType.Properties.XMLConfiguration); }
			set
			{
			   	ValidatePropertyValue(ObjectType.Properties.XMLConfiguration, value, "XMLConfiguration");
			    SetValue(ObjectType.Properties.XMLConfiguration, value);
			}
		}
		#endregion
	}
}
