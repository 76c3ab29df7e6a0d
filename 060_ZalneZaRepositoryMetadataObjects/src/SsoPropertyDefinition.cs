using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// A single SSO property definition; it hangs off one SsoPropertyDefinitionSet through
	/// IDSsoPropertyDefinitionSet and keeps its data type as an id.
	/// </summary>
	public class SsoPropertyDefinition : DataObjectBase 
	{
		#region Static Source
		/// <summary>
		/// This static variable keeps the Object Type.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.SsoPropertyDefinition ObjectType = ObjectDescriptors.SsoPropertyDefinition;
		#endregion
	
		#region Constructors
		/// <summary>
		/// Constructor opens for Proxy Dynamic Creation.
		/// </summary>
		protected internal SsoPropertyDefinition() { }
		#endregion
    
		#region Public Properties
		/// <summary>
		/// Gets identification name.
		/// </summary>
		public override string IdentificationName
		{
            get
            {
                return GetValue<String>(ObjectType.Properties.Name);
            }
		}

		public override ObjectDescriptor GetObjectType()
		{
		    return ObjectType;
		}
		#endregion
	
		#region Generics Summaries
		/// <summary>
		/// Gets the System Capacity.
		/// </summary>
		/// <returns>Initial Capacity as Integer.</returns>
		internal override Int32 InitialCapacity
		{
			get
			{
				return 5;
			}
		}
	
		/// <summary>
		/// Cleans up the object.
		/// </summary>
		internal override void Cleanup()
		{
			this.RawData.Invalidate();
		}
		#endregion
	
		#region Collections Summaries
		/// <summary>
		/// Invalidates the collections of the system.
		/// </summary>
		/// <param name="recursive">Indicates whether should the system be recursive in terms of clean.</param>
		/// <param name="keepPrivateData">Indicates whether should the private data (unchecked out) be kept.</param>
		/// <param name="invalidationType">Invalidation type</param>
		internal override void InvalidateCollections(Boolean recursive, Boolean keepPrivateData,  InvalidationType invalidationType)
		{
		}

        /// <summary>
		/// Resets unchanged lazy properties.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
		}
		#endregion

		#region Events Child Collections Notifications
		/// <summary>
		/// Informs to the object that a child object was added.
		/// </summary>
		/// <param name="notification">Notification which contains the inforamtions of the object.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
		    // The unwrapped descriptor is discarded; this type has no child collections to forward
		    // the notification to.
		    ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
		}
		#endregion

		#region Bulk Operations Notifications
		/// <summary>
		/// Informs to the object that a child object was added in bulk.
		/// </summary>
		/// <param name="childObjectType">Child object type.</param>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}
		#endregion

		#region Dynamic Parents Notifications
		/// <summary>
		/// Adds a children to this object. (Only for Dynamic Collections Objects).
		/// </summary>
		/// <param name="dataObject">Data Object.</param>
		/// <param name="initializeCollection">Indicates wheteher or not the collection will be initiliazed in the case that is not.</param>
		/// <returns>True if the system was added. False if the system could not be added.</returns>
		internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
		{
		    // The descriptor is read but not used; this type has no child collections, so every
		    // child is refused.
		    ObjectDescriptor objdesc = dataObject.GetObjectType();
		
		    // By Default Parent
			return false;
		}
		#endregion

		#region Update For Collections
		/// <summary>
		/// Updates the system only and only if new or if checkedout. It can be performed recursivelly.
		/// </summary>
		/// <param name="recursive">Indiactes whether should be performed recursivelly or not. If not it will only update the current (parent) object.</param>
		/// <param name="throwException">Whether or not to throw an error in case the object could not be updated and could not be added in the Transaction Access.</param>
		/// <param name="immediateCheckin">Indicates whether should the check-in should be performed right after that or at the end of the commit.</param>
		/// <returns>True if successfully updated (or in memory in case of transaction) or False if fail to modify (and property throwException set to false).</returns>
		internal override bool PerformUpdate(Boolean recursive, Boolean throwException, Boolean immediateCheckin)
		{
			if (IsValid)
			{
				// Objects that are neither checked out nor new are left untouched and still count
				// as success. There are no child collections, so recursive has no effect here.
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
                    {
						return false;
                    }
				}
            }
			return true;
		}
		#endregion
	
		#region Dynamic Parents
		/// <summary>
		/// Checks if exist the dynamic link to the parent object.
		/// </summary>
		/// <param name="user">User</param>
		/// <param name="parentObject">DataObject.</param>
		/// <returns>True if exist.</returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent matches any object, so a parentless check always succeeds.
			if (parentObject == null)
				return true;
			// The stored set id is read for the given user rather than the current one, so the
			// answer follows that user's view of the data.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDSsoPropertyDefinitionSet))
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// This method is called once the attribute for the parent is modified so we can remove / add the object into the parent dynamic collection.
		/// </summary>
		/// <param name="user">User</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Passes the current set id so the object can be moved out of the old set's collection
			// and into the new one.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDSsoPropertyDefinitionSet));		
		}
		#endregion

		#region Bulk Implementation
		/// <summary>
		/// Requires to load subobject data from the bulk populated.
		/// </summary>
		/// <param name="bulkData">Data populated.</param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}
		#endregion

		#region Children Properties
		/// <summary>
		/// Gets the History.
		/// </summary>
		public SsoPropertyDefinitionHistories History
		{
			get
			{
				// A new history collection is built on every read; callers that iterate more than
				// once should keep the reference.
				return 
					Repository.Factory.CreateSsoPropertyDefinitionHistories(Repository, this);
			}
		}
		#endregion

		#region Normal Properties
		/// <summary>
		/// Gets or sets the name of the SSO property definition.
		/// </summary>
		public String Name  
		{
			get
			{
                return GetValue<string>(ObjectType.Properties.Name);
			}
            set
            {
                // Validation runs before SetValue, so a rejected value never reaches the stored
                // data.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue(ObjectType.Properties.Name, value);
            }
		}

		/// <summary>
		/// Gets or sets the description of the object.
		/// </summary>
		public String Description  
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

		/// <summary>
		/// Gets or sets the identifier of the associated SSO Property Definition Set.
		/// </summary>
		public ObjectId IDSsoPropertyDefinitionSet  
		{
			get
			{
                return GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinitionSet);
			}
            set
            {
				ValidatePropertyValue(ObjectType.Properties.IDSsoPropertyDefinitionSet, value, "IDSsoPropertyDefinitionSet");
                SetValue(ObjectType.Properties.IDSsoPropertyDefinitionSet, value);
				// Must follow SetValue: OnObjectParentChanged reads the id back from RawData, so
				// calling it first would re-apply the old parent.
				OnObjectParentChanged(this.CurrentUser);
            }
		}

		/// <summary>
		/// Gets the associated SSO Property Definition Set.
		/// </summary>
		public SsoPropertyDefinitionSet SsoPropertyDefinitionSet
		{
			get
			{
				return SsoPropertyDefinitionSets.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinitionSet), true);
			}
		}

        /// <summary>
		/// Gets or sets the enum value of the associated SSO property data type.
		/// </summary>
        public ESsoPropertyDataType SsoPropertyDataTypeEnum
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDataType);
                // A missing id maps to Unknown instead of throwing, unlike the SsoPropertyDataType
                // getter below.
                if (id != null)
                    return ExtenderESsoPropertyDataType.Convert(id);
                else
                    return ESsoPropertyDataType.Unknown;
            }
            set
            {
                // The enum is stored as its id, so the enum setter and the SsoPropertyDataTypeID
                // setter write the same field.
                SetValue(ObjectType.Properties.IDSsoPropertyDataType, ExtenderESsoPropertyDataType.Id(value));
            }
        }

	    /// <summary>
		/// Gets the identifier of the associated SSO property data type.
		/// </summary>
		public ObjectId SsoPropertyDataTypeID  
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDataType);
			}
			internal set
            {
                SetValue(ObjectType.Properties.IDSsoPropertyDataType, value);
            }
		}

		/// <summary>
		/// Gets or sets the associated SsoPropertyDataType.
		/// </summary>
		public SsoPropertyDataType SsoPropertyDataType
		{
			get
			{
				var id = GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDataType);
				// A null or empty id throws here; use SsoPropertyDataTypeEnum or
				// SsoPropertyDataTypeID to read without an exception.
				if (ObjectId.IsNullOrEmpty(id))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoPropertyDataType");

				return 
					SsoPropertyDataTypes.GetOrSelect(Repository, id, true);
			}
			set
			{
				// Only the referenced object's Id is stored, so later changes to that object do
				// not pass through this one.
				ValidateObjectPropertyValue(ObjectType.Properties.IDSsoPropertyDataType, value, "SsoPropertyDataType");
				SetValue(ObjectType.Properties.IDSsoPropertyDataType, value.Id);
			}
		}

		#endregion
	
		#region Initialization Methods
		/// <summary>
		/// Sets the default values of the system.
		/// </summary>
		/// <param name="data">Array of dataw eith the object properties.</param>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Name starts as an empty string rather than null, so IdentificationName and Name
			// lookups see a value for new objects.
			data[ObjectType.Properties.Name.Index] = String.Empty;
		}
		#endregion
	}
}
