namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Common.Metadata.Generated;
    using ZalneZa.Common.Security;
    using ZalneZa.Repository.Metadata.Exceptions;

    #region PermissionType
    /// <summary>
    /// ObjectType: PermissionType.
    /// </summary>
    public class PermissionType : DataObjectBase
    {
        /// <summary>
        /// The object type
        /// </summary>
        public static readonly ObjectDescriptorClasses.PermissionType ObjectType = ObjectDescriptors.PermissionType;

        #region Creation
        /// <summary>
        /// Called when the object is about to be created or loaded.
        /// </summary>
        protected internal PermissionType()
            : base()
        {
        }
        #endregion

        #region Properties DataObjectBase

        /// <summary>
        /// Gets the name which identifies the object.
        /// </summary>
        public override string IdentificationName
        {
            // Identification uses the Name property, so it follows Name changes.
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        #endregion

        #region Metadata

        /// <summary>
        /// Gets the type of the object.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return PermissionType.ObjectType;
        }

        /// <summary>
        /// When overridden in a derived class, gets an approximate number of properties that the object contains
        /// </summary>
        internal override int InitialCapacity
        {
            // Sizing hint for the property storage only; not a limit.
            get { return 4; }
        }

        #endregion

        #region Object Life Cycle

        /// <summary>
        /// This method will be called before an object gets invalidateded from memory.
        /// This method is redefined, unlike the overloaded one in DataObjectBase it frees the RawData.
        /// </summary>
        internal override void Cleanup()
        {
            // Frees the raw data; reading properties afterwards needs the object reloaded.
            RawData.Invalidate();
        }

        #endregion

        #region Inherited Members

        /// <summary>
        /// Override in derived classes to invalidate all collection childs of this object.
        /// </summary>
        /// <param name="recursive">If true, it also has to invalidate their child collections.</param>
        /// <param name="keepPrivateData">If false, the private DataCollection will also be invalidated, which forces the client to re-read the lazy properties.</param>
        /// <param name="invalidationType">The type of the invalidation: a) if hard invalidation (invalidate all collections memebers and clear the object's contents completely because of version changing), 
        /// b) if soft invalidation (invalidate only the private lazy members and init them from the server during access)</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// Is overriden just to re-read the relational data connected with the owned collections of the object.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// Unwraps the object type packet of the notification.
        /// </summary>
        /// <param name="notification">Update packet container</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Only the object type packet is unwrapped; no child is added since this type owns no
            // collections.
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
        }

        /// <summary>
        /// Event handler which is called when the ObjectLoader has finished with loading of bulk objects.
        /// </summary>
        /// <param name="childObjectType">Child object type</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Descendants can override this method with the opportunity to update themselves when a collection for them is added.
        /// </summary>
        /// <param name="dataObject">The object to be added to the collection.</param>
        /// <param name="initializeCollection">Used to cordinate the loading of the collection, preventing repeated loading.
        /// It is usually true, if both the owner object will init the collection, otherwise - false.</param>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
			// The object type is read but the method never claims the child, so it always returns
			// false.
			ObjectDescriptor objectType = dataObject.GetObjectType();

    	bool processed = false;
            return processed;
    }

        /// <summary>
        /// Performs the actual updating of the object to database.
        /// Does not wait for check-in, before returning the method (but should be called only from a call that does)
        /// and if the paramenter <paramref name="throwException">throwException</paramref> is false, after a failed update or check-in, instead of throwing exceptions,
        /// <c>false</c> is returned.
        /// </summary>
        /// <param name="recursive">If <c>true</c> then the children objects will also be updated to database</param>
        /// <param name="throwException">If <c>false</c> and the check-in of the object fails, the method should not throw exceptions.</param>
        /// <param name="immediateCheckin">If the object has its own lock, the child might not need to wait to be checked in before returning from this method.</param>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Invalid objects report success without writing anything.
            if (IsValid)
            {
                // Only checked-out or new objects are written; unchanged ones return true.
                if (IsCheckedout || IsNew)
                {
                    // UpdateData returns false instead of throwing when throwException is false,
                    // and that is passed on.
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }
            }
            return true;
        }


        #endregion

        #region Protected methods
        /// <summary>
        /// Determines whether the specified parent is the parent of this object.
        /// </summary>
        /// <param name="user">The current repository user to check against. May be <c>null</c> only on Client side.</param>
		/// <param name="parentObject">Specific parent for the compare.</param>
        /// <returns><c>True</c>, if the notification belongs to this object for specified user otherwise <c>false</c>.</returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // This type only accepts no parent; any non-null parent is rejected.
            if (parentObject == null)
                return true;
            return false;
        }
        /// <summary>
        /// This event is called when the new parent of the object is already achieved. If the object has some private cached data that
        /// has to be synchronized between the clients should be before it will be reused, this operations should be evaluated here.
        /// </summary>
        /// <param name="user">The current repository user context.</param>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }
        #endregion

        #region Data

        /// <summary>
        /// Loads data from the bulk load collection into the object.
        /// </summary>
        /// <param name="bulkData">The collection with all types properties.</param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// Inf invalid value <exception cref="ValidationException">ValidationException</exception>
        /// </value>
        /// <returns>System.String.</returns>
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set 
            {
                // Validation runs before the store, so an invalid value throws and leaves the old
                // one.
                this.ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value); 
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// Inf invalid value <exception cref="ValidationException">ValidationException</exception>
        /// </value>
        /// <returns>System.String.</returns>
        public string Description
        {
            get { return GetValue<string>(ObjectType.Properties.Description); }
            set 
            {
                // Validation runs before the store, so an invalid value leaves the old one.
                this.ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue<string>(ObjectType.Properties.Description, value); 
            }
        }

        /// <summary>
        /// Specified Enum member value
        /// </summary>
        /// <value>
        /// Specified Enum member value <exception cref="ValidationException">ValidationException</exception>
        /// </value>
        /// <returns>System.Int32.</returns>
        public int Enum
        {
            get { return GetValue<int>(ObjectType.Properties.Enum); }
            set 
            {
                // Validation runs before the store, so an invalid value leaves the old one.
                this.ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");
                SetValue<int>(ObjectType.Properties.Enum, value); 
            }
        }

        #endregion

        /// <summary>
        /// Populates the defaults property values to the working data.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New objects start with an empty name and enum 0; Description is left unset.
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.Enum.Index] = 0;
        }
    }

    #endregion

}
