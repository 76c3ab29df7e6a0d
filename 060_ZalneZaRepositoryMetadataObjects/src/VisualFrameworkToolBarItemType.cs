using System.Collections;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents the metadata object: 'VisualFrameworkToolBarItemType'. Can be used to load/access the metadata information.
    /// </summary>
    public class VisualFrameworkToolBarItemType : DataObjectBase
    {
        #region static references

        /// <summary>
        /// Static reference to the corresponding object descriptor.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkToolBarItemType ObjectType = ObjectDescriptors.VisualFrameworkToolBarItemType;

        #endregion

        #region constructor

        /// <summary>
        /// Creates a new instance of the <see cref="VisualFrameworkToolBarItemType"/> class.
        /// </summary>
        protected internal VisualFrameworkToolBarItemType()
        {  
        }

        #endregion

        #region DataObject overrides

        /// <summary>
        /// Gets the identification name of the object.
        /// </summary>
        public override string IdentificationName
        {
            // The identification name is the same stored value as Name, so renaming an item type
            // also changes how it is identified.
            get { return GetValue<string>(ObjectType.Properties.Name);}
        }

        /// <summary>
        /// Gets the object descriptor of the object.
        /// </summary>
        /// <returns>The <see cref="ObjectDescriptor"/> instance.</returns>
        public override ObjectDescriptor GetObjectType()
        {
           return ObjectType;
        }

        #region initialization

        internal override int InitialCapacity
        {
            // Capacity hint for the raw data list; it should cover the property slots filled from
            // the descriptor.
            get { return 4; }
        }

        /// <summary>
        /// Cleans up the current instance.
        /// </summary>
        internal override void Cleanup()
        {
            // Invalidating the raw data means any later read must load the object again before its
            // values can be used.
            RawData.Invalidate();
        }

        #endregion

        #region collection handling

        /// <summary>
        /// An item type owns no child collections, so there is nothing to invalidate here.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The packet is unwrapped but no child is attached, because this type keeps no child
            // collections.
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// An item type never accepts a child object, so the call always returns false whatever
        /// type is passed in.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // get the object type of the child property
            var childObjectType = dataObject.GetObjectType();

            return false;
        }

        /// <summary>
        /// Only a valid object that is checked out or new is written. Every other case reports
        /// success without a round trip.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // A failed write returns false at once, so the caller can tell a failed update
                    // apart from one that was skipped.
                    if (UpdateData(throwException, immediateCheckin) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // Only a missing parent counts as this object's parent, which means item types are not
            // kept under any parent object.
            if (parentObject == null)
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }

        #endregion

        /// <summary>
        /// No dependent data is loaded in bulk for this type.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }


        #endregion

        #region predefined members

        /// <summary>
        /// Gets or sets the 'Name' property of the object.
        /// </summary>
        public string Name
        {
            get
            {
               return GetValue<string>(ObjectType.Properties.Name);
            }
            set
            {
               // Validation runs before the value is stored, so a value the descriptor rejects
               // never reaches the raw data.
               ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
               SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Gets or sets the 'Description' property of the object.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the 'Enum' property of the object.
        /// </summary>
        public int Enum
        {
            get
            {
               return GetValue<int>(ObjectType.Properties.Enum);
            }
            set
            {
               // Enum is validated and stored like the string properties, with a default of 0.
               ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");
               SetValue<int>(ObjectType.Properties.Enum, value);
            }
        }
        #endregion
        #region initialize with default values

        /// <summary>
        /// Defaults for a new object: Name becomes an empty string and Enum becomes 0. Description
        /// gets no default and keeps whatever the list already holds.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.Enum.Index] = 0;
        }
        #endregion

    }
}
