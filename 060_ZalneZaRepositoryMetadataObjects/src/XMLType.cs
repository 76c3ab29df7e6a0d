using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Repository record describing an XML content kind by name, version, description, XSD schema
    /// and default XML.
    /// </summary>
    public class XMLType : DataObjectBase
    {
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.XMLType ObjectType = ObjectDescriptors.XMLType;

		protected internal XMLType()
		{
		}

		public override string IdentificationName
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.Name);
			}
		}

        /// <summary>
        /// Get the type of the current instance for reflection 
		/// epurposes
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

/////// BEGIN WRITABLE SECTION -->> Description: Put your code in this section (do not delete this comment)]

        /// <summary>
		/// Gets the number of properties contained in the object. This 
		/// value is used to optimize internal structures initialization.
        /// </summary>
		internal override int InitialCapacity
		{
			get 
			{
				// Counts regular properties only; the lazy ones are counted in
				// InitialLazyCapacity.
				return 4;
			}
		}

        /// <summary>
        /// Gets the number of lazy properties contained in the object. This 
		/// value is used to optimize internal structures initialization.
        /// </summary>
		internal override int InitialLazyCapacity
		{
			get 
			{
				return 2;
			}
		}

        /// <summary>
        /// Invalidates the raw data contained in the object.
        /// </summary>
        internal override void Cleanup() 
        {
            RawData.Invalidate();
        }

		/// <summary>
		/// Invalidates and may refreshes the collections of Members.
		/// </summary>
		/// <param name="recursive">Try to refresh the collections that are
		/// loaded only. If Datareturn is Complete then this parameter is not used</param>
		/// <param name="keepPrivateData">Indicates if private data must be 
		/// preserved when collections are refreshed (may composition of centrals).</param>
		/// <param name="invalidationType">Indicates the reason why
        /// collections are invalidated.</param>
		internal override void InvalidateCollections( bool recursive, bool keepPrivateData, InvalidationType invalidationType) 
		{
								
		}

        /// <summary>
        /// Free all child-unchanged loaded lazy properties.
        /// Notes: composition member properties are skipped.
        // </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            
        }

        /// <summary>
        /// Notify the object when on child object has been added.
        /// </summary>
        /// <param name="notification">The new member notification.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The unwrapped type is not used; this record owns no child collections.
            var objectType = notification.ObjectTypePacket.Unwrap();
        }

        /// <summary>
        /// Notify the object when a bulk of child objects has been added.
        /// </summary>
        /// <param name="childObjectType">The type of the added child objects.</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {

        }

        /// <summary>
        /// Add the object passed as argument to local collections and checks if parent is changed. 
        /// </summary>
        /// <param name="dataObject">Child Member Data object.</param>
        /// <param name="initializeCollection">Indicates whether to initialize the collection.</param>
        /// <returns><c>True</c> if parent has been changed in the new object <c>False</c> otherwise.</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objectType = dataObject.GetObjectType();
            // Never reports a parent change, because this type keeps no child collections.
            return false;
        }

        #region Persistence
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
			// An invalid object is skipped but still reports success.
			if (IsValid)
			{
				// If the object has been checkedout then it is dirty by definition
				if (IsCheckedout || IsNew)
				{
					// Checked-out or new objects are always written; a failed write returns false.
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}
			}

			return true;
        }
        #endregion

        #region IsMyParent
        /// <summary>
        /// Determines whether this instance is my parent on composition member 
		/// properties
        /// </summary>
        /// <param name="user">The session user.</param>
        /// <param name="parentObject">The parent property value.</param>
        /// <returns>
        ///   <c>True</c> if this instance is my parent; otherwise, <c>false</c>.
        /// </returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // This type has no owner property, so only a null parent is accepted.
            if (parentObject == null)
                return true; // No parent set
			
			// Parent object is not valid for this property.
            return false;
        }

        /// <summary>
        /// This method is called when an object is about to be attached into one composition ownership.
        /// Call the ApplyParentChanges after this method call to update the ownership.
        /// </summary>
        /// <param name="user"></param>
        /// <remarks>
        /// This allow the user to interact with the object collections in
        /// the same way he does when object graph is checked-out locally.
        /// </remarks>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // There is no owner to update, so parent changes do nothing.
            return;
        }
		#endregion

		#region Bulk Loading

		/// <summary>
		/// Load into member availables data in cachedData.
		/// </summary>
		/// <param name="bulkData">The whole data of bulk loading.</param>
		/// <see cref="ObjectCacheAccess.LoadDataFromBulk" />
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{ }
		#endregion
		
/////// END WRITABLE SECTION <<-- Description: Put your code in this section (do not delete this comment)

		public XMLTypeHistories History
		{
			get 
			{
				// A new history collection is built on every read, so callers should keep the
				// result.
				return Repository.Factory.CreateXMLTypeHistories(Repository, this);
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
		public string Version
		{
			get 
			{
			    return GetValue<string>(ObjectType.Properties.Version);
			}
			set
			{	
				ValidatePropertyValue(ObjectType.Properties.Version, value, "Version");
				SetValue(ObjectType.Properties.Version, value);
				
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
		public string XSD
		{
			get 
			{
			    return GetValue<string>(ObjectType.Properties.XSD);
			}
			set
			{	
				ValidatePropertyValue(ObjectType.Properties.XSD, value, "XSD");
				SetValue(ObjectType.Properties.XSD, value);
				
			}
		}

        public string DefaultXML
		{
			get 
			{
			    return GetValue<string>(ObjectType.Properties.DefaultXML);
			}
			set
			{	
				ValidatePropertyValue(ObjectType.Properties.DefaultXML, value, "DefaultXML");
				SetValue(ObjectType.Properties.DefaultXML, value);
				
			}
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Name and Version start as empty strings, so they read as empty rather than null on
			// new records.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.Version.Index] = string.Empty;
		}
	}
}
