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
	/// Groups SSO property definitions; it is a root object with no parent and owns a lazily built
	/// collection of its definitions.
	/// </summary>
	public class SsoPropertyDefinitionSet : DataObjectBase 
	{
		#region Private Members
		private SsoPropertyDefinitions _collSsoPropertyDefinitions;
		#endregion
	
		#region Static Source
		/// <summary>
		/// This static variable keeps the Object Type.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.SsoPropertyDefinitionSet ObjectType = ObjectDescriptors.SsoPropertyDefinitionSet;
		#endregion
	
		#region Constructors
		/// <summary>
		/// Constructor opens for Proxy Dynamic Creation.
		/// </summary>
		protected internal SsoPropertyDefinitionSet() { }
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
				return 3;
			}
		}
	
		/// <summary>
		/// Cleans up the object.
		/// </summary>
		internal override void Cleanup()
		{
			// Dropping the collection makes the next SsoPropertyDefinitions read rebuild it from
			// the current Id.
			_collSsoPropertyDefinitions = null;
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
			// Only a collection that was already built is invalidated; an unbuilt one has nothing
			// cached.
			if (_collSsoPropertyDefinitions != null)
			{
				_collSsoPropertyDefinitions.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

        /// <summary>
		/// Resets unchanged lazy properties.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collSsoPropertyDefinitions != null)
			{
				_collSsoPropertyDefinitions.UnloadLazyProperties(true);
			}
		}
		#endregion

		#region Events Child Collections Notifications
		/// <summary>
		/// Informs to the object that a child object was added.
		/// </summary>
		/// <param name="notification">Notification which contains the inforamtions of the object.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
		    ObjectDescriptor objdesc = ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
		
		    // Only definition inserts are forwarded, and only if the collection is loaded; an
		    // unbuilt one picks the object up when first read.
		    if (_collSsoPropertyDefinitions != null && objdesc.Equals(ObjectDescriptors.SsoPropertyDefinition))
		        _collSsoPropertyDefinitions.OnObjectAdded(notification);
		
		}
		#endregion

		#region Bulk Operations Notifications
		/// <summary>
		/// Informs to the object that a child object was added in bulk.
		/// </summary>
		/// <param name="childObjectType">Child object type.</param>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		    // After a bulk insert the loaded collection is invalidated with keepPrivateData true,
		    // so unsaved local changes survive the reload.
		    if (_collSsoPropertyDefinitions != null && childObjectType.Equals(ObjectDescriptors.SsoPropertyDefinition))
		        _collSsoPropertyDefinitions.Invalidate(false, true, InvalidationType.Normal);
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
		    ObjectDescriptor objdesc = dataObject.GetObjectType();
		
		    if (objdesc.Equals(ObjectDescriptors.SsoPropertyDefinition))
		    {
		        // Without initializeCollection, a child is added only to an already built
		        // collection; otherwise the property getter builds it first.
		        if (_collSsoPropertyDefinitions != null || initializeCollection)
					return (SsoPropertyDefinitions.Add(dataObject));
		    }
		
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
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
                    {
						return false;
                    }
				}
                // Children are updated only when recursive is set and the collection was built,
                // since an unbuilt collection has no changes.
                if (recursive && _collSsoPropertyDefinitions != null)
                {
                    if (!_collSsoPropertyDefinitions.UpdateChilds(recursive, throwException, immediateCheckin))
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
			// A set is a root: it belongs only to a null parent.
			if ((parentObject != null))
				return false;
			else
				return true;
		}
		
		/// <summary>
		/// This method is called once the attribute for the parent is modified so we can remove / add the object into the parent dynamic collection.
		/// </summary>
		/// <param name="user">User</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
		}
		#endregion

		#region Bulk Implementation
		/// <summary>
		/// Requires to load subobject data from the bulk populated.
		/// </summary>
		/// <param name="bulkData">Data populated.</param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			// Touching SsoPropertyDefinitions builds the collection, so it is only read when the
			// bulk data holds definitions.
			if (bulkData.ContainsKey(SsoPropertyDefinition.ObjectType))
				SsoPropertyDefinitions.LoadDataFromBulk(bulkData);
		}
		#endregion

		#region Children Properties
		/// <summary>
		/// Gets the History.
		/// </summary>
		public SsoPropertyDefinitionSetHistories History
		{
			get
			{
				return 
					Repository.Factory.CreateSsoPropertyDefinitionSetHistories(Repository, this);
			}
		}
		#endregion

		#region Normal Properties
		/// <summary>
		/// Gets or sets the name of the SSO property definition set.
		/// </summary>
		public String Name  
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
		/// Gets the collection of the associated SSO Property Definition.
		/// </summary>
		public SsoPropertyDefinitions SsoPropertyDefinitions
		{
			get
			{
				// Built on first read; stays null while Id is null, so a set without an id returns
				// no collection.
				return EnsureInitialized(ref _collSsoPropertyDefinitions,
				() =>
				{
					SsoPropertyDefinitions collection = null;
					if (Id != null)
					{
						collection = 
							Repository.Factory.CreateSsoPropertyDefinitions(this, false);
						// The partial-load state of the set is passed on so its children load to
						// the same depth.
						collection.IsPartiallyLoaded = IsPartiallyLoaded;
						// Children are found by their IDSsoPropertyDefinitionSet equal to this
						// set's id, written upper case; a set id of "ab" is matched as "AB".
						collection.Init(SsoPropertyDefinition.ObjectType.Properties.IDSsoPropertyDefinitionSet, Id.ToString().ToUpper());
					}
					return collection;
				});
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
			// Name starts as an empty string rather than null for new sets.
			data[ObjectType.Properties.Name.Index] = String.Empty;
			
		}
		#endregion
	}
}
