namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Generated;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Resources;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// This object represents a SSO property data type in the means repository.
    /// </summary>
    public class SsoPropertyDataType : DataObjectBase
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the SsoPropertyDataType class.
        /// </summary>
        protected internal SsoPropertyDataType()
        {
        }

        /// <summary>
        /// Gets the object type.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.SsoPropertyDataType ObjectType = ObjectDescriptors.SsoPropertyDataType;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the identification name of this object for displaying purposes.
        /// </summary>
        public override string IdentificationName
        {
            // The display name is the raw Name value, so it can be empty, as Name defaults to an
            // empty string.
            get { return this.GetValue<string>(ObjectType.Properties.Name); }
        }

        /// <summary>
        /// Gets the type of this object.
        /// </summary>
        /// <returns>The type of the object describing this object.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Number of collections that this object can have.
        /// <remarks>For some objects created from the Meadows, this number is deviating from the real count of collections in the object.</remarks>
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                // A fixed capacity hint for the collection slots of this object; it is not counted
                // from collections this type actually holds.
                return 4;
            }
        }

        /// <summary>
        /// Performs cleanup on this object.
        /// </summary>
        internal override void Cleanup()
        {
            // Cleanup only invalidates the raw data; this type holds no child collections to
            // release.
            this.RawData.Invalidate();
        }

        /// <summary>
        /// Called when the collections of this object are invalidated and allows subclasses to invalidate the fields used to store the collections.
        /// <para>This is a callback method that the base class uses to notify the subclasses that they should invalidate/dispose all cached collections that they have.</para>
        /// </summary>
        /// <param name="recursive">True if the invalidation applies recursively to the sub-levels of the object structure; otherwise false.</param>
        /// <param name="keepPrivateData">True if we need to keep the private data of the object which is not shared with repository (not visible by other objects or users).</param>
        /// <param name="invalidationType">The type of invalidation we should perform. Depending on this parameter single value or collection of values will be removed.</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// Called when the object has been written to the persistent storage and now receives the notification that a new child object has been added.
        /// <para>This is a callback method that the base class uses to notify the subclasses that they should notify all wrapping objects in their object structure about the inserted object.</para>
        /// </summary>
        /// <param name="notification">The notification about the insertion of the child object.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Child insert notifications are only unwrapped; no collection of this object is
            // updated.
            notification.ObjectTypePacket.Unwrap();
        }
        
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Adds the dataObject to this once it is initialized.
        /// </summary>
        /// <param name="dataObject"> The data Object of the objectBase type.</param>
        /// <param name="initializeCollection"> The initialize collection of bool type.</param>
        /// <returns>Status of the operation.</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // This type accepts no children: every call returns false, whatever the descriptor is.
            ObjectDescriptor objectDescriptor = dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// Stores this object to the database if it has been changed, is valid and it can be get written (has no errors).
        /// </summary>
        /// <param name="recursive">if set to true the action will be done recursively.</param>
        /// <param name="throwException">if set to true an exception is thrown if the real update occurs and the process is unsuccessful.</param>
        /// <param name="immediateCheckin">if set to true an object will be checked in after write is successfully done.</param>
        /// <returns>True if the object is updated successfully or if it is not necessary to update the object (the object has not been updated).</returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Invalid objects are skipped and still count as success. Only checked-out or new
            // objects are written.
            if (this.IsValid)
            {
                // Invalid objects are not updated.
                if (this.IsCheckedout || this.IsNew)
                {
                    // Update this object if some value has been changed
                    if (!this.UpdateData(throwException, immediateCheckin))
                    {
                        // False is returned only when a write was tried and failed.
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether this user can read the object model.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="parentObject">The new parent object.</param>
        /// <returns>True if it is in the same branch, false otherwise.</returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // intended to disable assign child action

            // this object is "static" so it does not have any of mandatory links
            if (parentObject == null)
            {
                // A null parent is the only one accepted. Any real parent returns false, which
                // blocks assigning this object under another.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called when the parent of this object has been changed and the object model for the current user has been changed accordingly..
        /// </summary>
        /// <param name="user">The user.</param>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion

        #region Name

        /// <summary>
        /// Gets/sets the value of the Name property.
        /// </summary>
        /// <value>The value of the Name property.</value>
        /// <remarks>
        /// <para>
        /// This is a <see cref="DataObjectPropertyTypes.Unknown"/> mutable property.
        /// </para>
        /// <para> Maximum length of this property is 50 characters.</para>
        /// </remarks>
        /// <exception cref="RepositoryMemberIsNotAccessibleException">
        /// <para>The current user does not have the privileges to access the object that owns this property. Check Security Driver for details about this exception.</para> 
        /// <para> -or -</para> 
        /// <para>The current user does not have the privileges which are specified for this property.</para>
        /// </exception>
        public string Name
        {
            get
            {
                return this.GetValue<string>(ObjectType.Properties.Name);
            }

            set
            {
                // Validation runs before the value is stored, so a rejected value leaves the old
                // Name in place.
                this.ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                this.SetValue<string>(ObjectType.Properties.Name, value);
            }
        }
        #endregion

        #region Description

        /// <summary>
        /// Gets/sets the value of the Description property.
        /// </summary>
        /// <value>The value of the Description property.</value>
        /// <remarks>
        /// <para>
        /// This is a <see cref="DataObjectPropertyTypes.Unknown"/> mutable property.
        /// </para>
        /// <para>Max length of this property is 4096 characters.</para>
        /// </remarks>
        /// <exception cref="RepositoryMemberIsNotAccessibleException">
        /// <para>The current user does not have the privileges to access the object that owns this property. Check Security Driver for details about this exception.</para> 
        /// <para> -or -</para> 
        /// <para>The current user does not have the privileges which are specified for this property.</para>
        /// </exception>
        public string Description
        {
            get
            {
                return this.GetValue<string>(ObjectType.Properties.Description);
            }

            set
            {
                // The value is validated before being set.
                this.ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                this.SetValue<string>(ObjectType.Properties.Description, value);
            }
        }
        #endregion

        #region Enum

        /// <summary>
        /// Gets/sets the value of the Enum property.
        /// </summary>
        /// <value>The value of the Enum property.</value>
        /// <remarks>
        /// <para>
        /// This is a <see cref="DataObjectPropertyTypes.Unknown"/> immutable property.
        /// </para>
        /// </remarks>
        /// <exception cref="RepositoryMemberIsNotAccessibleException">
        /// <para>The current user does not have the privileges to access the object that owns this property. Check Security Driver for details about this exception.</para> 
        /// <para> -or -</para> 
        /// <para>The current user does not have the privileges which are specified for this property.</para>
        /// </exception>
        /// <exception cref="SpecificPropertyIsImmutableException">This property is immutable and it can not be changed.</exception>
        public int Enum
        {
            get
            {
                return this.GetValue<int>(ObjectType.Properties.Enum);
            }

            set
            {
                // The setter validates first; because Enum is marked immutable, changing it on an
                // existing object may be refused.
                this.ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");
                this.SetValue<int>(ObjectType.Properties.Enum, value);
            }
        }
        #endregion





        /// <summary>
        /// Initializes the default values of the properties.
        /// </summary>
        /// <param name="data">Data to fill with default values.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New objects start with an empty Name and an Enum of 0; Description is left unset.
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.Enum.Index] = 0;
        }
    }
}
