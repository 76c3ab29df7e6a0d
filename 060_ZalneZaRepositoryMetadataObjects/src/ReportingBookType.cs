namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using ReportingBookTypeClass = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingBookType;

    /// <summary> 
    /// Represents a single readonly data object
    /// </summary>
    public class ReportingBookType : DataObjectBase
    {
        /// <summary> 
        /// Meta-definition of the data object.
        /// </summary>
        public static readonly ReportingBookTypeClass ObjectType = ObjectDescriptors.ReportingBookType;

        /// <summary> 
        /// Creates a new object instance.
        /// </summary>
        protected internal ReportingBookType()
        {
        }

        /// <summary>
        /// Data object Id.
        /// </summary>
        public override string IdentificationName
        {
            // The name identifies the object, so it must be set for the object to be found by
            // name.
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }

        /// <summary>
        /// Return data object meta information.
        /// </summary>
        /// <returns>Data object meta information.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }


        /// <summary>
        /// Initial capacity (number of property slots in the data object data)
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                // Slot count for the property data; it must cover every property index this type
                // uses, including ID, Name, Description and Enum.
                return 4;
            }
        }

        /// <summary>
        /// Cleanup.
        /// </summary>
        internal override void Cleanup()
        {
            // Only the raw data is invalidated; there are no child collections to release.
            RawData.Invalidate();
        }

        /// <summary>
        /// Invalidate data object collections.
        /// </summary>
        /// <param name="recursive">Recursive.</param>
        /// <param name="keepPrivateData">Keep private data.</param>
        /// <param name="invalidationType">Invalidation type.</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// Frees lazy loaded child properties that are unchanged and can be reloaded on demand.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }


        /// <summary>
        /// Called when a child object is added to this object.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The packet is unwrapped, but nothing is done with the result; no child collection
            // exists to receive the child.
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
        }

        /// <summary>
        /// Called when a bulk of child objects is added to this object.
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Adds a child data object to the respective collection within this parent data object based on type.
        /// </summary>
        /// <param name="dataObject">Data object.</param>
        /// <param name="initializeCollection">Initialize collection if it doesn't exist yet.</param>
        /// <returns>True if the child data object was added.</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // No child type belongs to this object, so it always returns false.
            ObjectDescriptor descriptor = dataObject.GetObjectType();
            return false;
        }


        /// <summary>
        /// Validates properties and writes them to AE if changed. Object should be checked out before calling this method.
        /// NOTE: Only called by repository for root data objects.
        /// </summary>
        /// <param name="recursive">Update child data objects.</param>
        /// <param name="throwException">Throw exception if validation is not successful.</param>
        /// <param name="immediateCheckin">Do checkin immediately after checkout (keep object readonly).</param>
        /// <returns>True if all objects updated successfully, false if validation error occurs and no exception is thrown.</returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Invalid objects are treated as a success with nothing written. Valid ones write only
            // when checked out or new.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // A false result means validation failed while throwException was false; the
                    // caller sees false.
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks if parent from Repository is the same as current object's attribute.
        /// </summary>
        /// <param name="user">User.</param>
        /// <param name="parentObject">Repository parent object.</param>
        /// <returns>True if parent from Repository is the same as current object's attribute.</returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // This object counts only a null parent as its own; any real parent object gives
            // false.
            if (parentObject == null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method is called when repository notifies the data object about a parent change.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }


        /// <summary>
        /// Loads data from bulk data for just the current data object, all arrangement for 1:N collections are created during the bulk deserialize.
        /// </summary>
        /// <param name="bulkData">Bulk data for multiple data objects, all 1:N collections are already parsed and stored in this bulk as a data collections.</param>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }



        /// <summary>
        /// Gets the value of the <see cref="Name"/> property.
        /// </summary>
        public string Name
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }

            set
            {
                // Validated against the property's metadata before storing, so an invalid value is
                // never stored.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue(ObjectType.Properties.Name, value);
            }
        }


        /// <summary>
        /// Gets the value of the <see cref="Description"/> property.
        /// </summary>
        public string Description
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Description);
            }

            set
            {
                // Validated against the property's metadata before storing.
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue(ObjectType.Properties.Description, value);
            }
        }


        /// <summary>
        /// Gets the value of the <see cref="Enum"/> property.
        /// </summary>
        public int Enum
        {
            get
            {
                return GetValue<int>(ObjectType.Properties.Enum);
            }

            set
            {
                // This number is what EReportingBookType values are matched against, so changing
                // it affects enum lookups.
                ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");
                SetValue(ObjectType.Properties.Enum, value);
            }
        }



        /// <summary>
        /// Initialize default values in the data for the object which is not loaded from AE yet.
        /// </summary>
        /// <param name="data">Property data.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Description gets no default value here; only Name (empty string) and Enum (0) are
            // set.
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.Enum.Index] = 0;
            }
    }
}
