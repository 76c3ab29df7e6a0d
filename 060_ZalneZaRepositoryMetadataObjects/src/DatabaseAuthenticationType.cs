using System;
using System.Collections;
using System.Collections.Generic;


using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Data object for one database authentication type. It has no child collections and no parent
    /// other than the repository root, so most overrides are empty or return fixed results.
    /// </summary>
    public class DatabaseAuthenticationType : DataObjectBase
    {
        public String Caption 
        {
            get
            {
                // The resource key is "DBAuthType" followed by the decimal Enum value, so Enum 3
                // looks up "DBAuthType3" in the current user's culture. A missing key yields null
                // rather than an exception, so Caption can be null for values with no resource
                // entry.
                String ret = ZalneZa.Repository.Resources.Strings_Metadata.ResourceManager.GetString(String.Format(@"DBAuthType{0}", Enum), ZalneZa.Common.Application.UserContext.Culture);
                return ret;
            }
        }

        /// <summary>
        /// Default constructor. It initializes a new instance of the DatabaseAuthenticationType object as 'new' (not persisted to database).
        /// </summary>
        protected internal DatabaseAuthenticationType()
        {
        }
        #region DataObject Implementation

        // Static helper property to access metadata
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.DatabaseAuthenticationType ObjectType = Common.Metadata.ObjectDescriptors.DatabaseAuthenticationType;

        // Implementation for DataObject's abstract IdentificationName property
        /// <summary />
        public override string IdentificationName
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        // Implementation for DataObject's abstract GetObjectType method
        /// <summary />
        public override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        // Implementation for DataObject's abstract InitialCapacity property
        /// <summary />
        internal override int InitialCapacity
        {
            // Four slots hold the stored property values; keep this in step with the number of
            // properties the descriptor defines.
            get { return 4; }
        }

        // Implementation for DataObject's Cleanup method
        /// <summary />
        internal override void Cleanup()
        {
            // Only the raw property data is dropped, because this type holds no child collections
            // to release.
            RawData.Invalidate();
        }

        // Implementation for DataObject's InvalidateCollections method
        /// <summary />
        internal override void InvalidateCollections(Boolean recursive, Boolean keepPrivateData, InvalidationType invalidationType)
        {
            // No child collections
        }

        // Implementation for DataObject's FreeChildUnchangedLazyProperties method
        /// <summary />
        protected override void FreeChildUnchangedLazyProperties()
        {
            // No child collections
        }

        // Implementation for DataObject's OnChildObjectAdded method
        /// <summary />
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The descriptor is unwrapped only to match the shape of the other overrides; with no
            // child collections, no branch uses it.
            Common.Metadata.ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();

            // There are no sub-types inside DataObject

            // No child collections
        }

        // Implementation for DataObject's OnChildObjectsInBulkAdded method
        /// <summary />
        internal override void OnChildObjectsInBulkAdded(Common.Metadata.ObjectDescriptor childObjectType)
        {
            // No child collections
        }

        // Implementation for DataObject's AddChildObject method
        /// <summary />
        internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
        {
            // No child type is accepted, so every add is refused and the caller sees false.
            Common.Metadata.ObjectDescriptor objectType = dataObject.GetObjectType();

            // There are no sub-types inside DataObject

            // No child collections
            return false;
        }

        // Implementation for DataObject's PerformUpdate method
        /// <summary />
        internal override Boolean PerformUpdate(Boolean recursive, Boolean throwException, Boolean immediateCheckin)
        {
            // Invalid objects are skipped yet reported as success. Only checked-out or new objects
            // are written, and a failed write returns false without throwing unless throwException
            // asks for it.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (UpdateData(throwException, immediateCheckin) == false) return false;
                }
            }

            return true;
        }

        // Implementation for DataObject's IsMyParent method
        /// <summary />
        internal override Boolean IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
        {
            // A top-level object: only a null parent counts as its parent.
            if (parentObject == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // Implementation for DataObject's OnObjectParentChanged method
        /// <summary />
        internal override void OnObjectParentChanged(Contracts.DataContracts.UserDescriptor user)
        {
        }

        // Implementation for DataObject's LoadDataFromBulk method
        /// <summary />
        internal override void LoadDataFromBulk(Dictionary<Common.Metadata.ObjectDescriptor, BulkLoadData> bulkData)
        {
            // No child collections
        }
        #endregion DataObject Implementation
        #region Non-Collection Properties

        // Property
        /// <summary>
        /// Gets and sets Name
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, @"Name");
                SetValue(ObjectType.Properties.Name, value);
            }
        }

        // Property
        /// <summary>
        /// Gets and sets Description
        /// </summary>
        public string Description
        {
            get { return GetValue<string>(ObjectType.Properties.Description); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, @"Description");
                SetValue(ObjectType.Properties.Description, value);
            }
        }

        // Property
        /// <summary>
        /// Gets and sets Enum
        /// </summary>
        public int Enum
        {
            get { return GetValue<int>(ObjectType.Properties.Enum); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Enum, value, @"Enum");
                SetValue(ObjectType.Properties.Enum, value);
            }
        }

        #endregion Non-Collection Properties

        // Implementation for DataObject's InitializeDefaultValues method
        /// <summary />
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Name gets an empty string and Enum gets zero, so a new object never returns null for
            // them. With Enum zero, Caption looks up "DBAuthType0".
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.Enum.Index] = default(int);
        }
    }
}
