using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// The object describes type of the Report
    /// </summary>
    public class ReportingReportType : DataObjectBase
    {
        #region Constructor

        /// <summary>
        /// Not public constructor to ensure the use of a factory
        /// </summary>
        protected internal ReportingReportType()
        {
        }

        #endregion

        #region Core


        /// <summary>
        /// Name identification of object
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                // Objects of this type are identified by Name, and that is the key the collection
                // indexer uses.
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }

        #endregion

        #region Object metadata
        
        /// <summary>
        /// Returns the type descriptor of the object.
        /// </summary>
        /// <returns>The type of the object.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Property for describing initial lists capacity
        /// </summary>
        internal override int InitialCapacity
        {
            // Pre-sizes internal lists; affects allocation only.
            get { return 4; }
        }

        /// <summary>
        /// Cleanup resources. Invoke before releases
        /// The result: all object invalidated , next access - null reference
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// Invadlidates collections pointed from object.
        /// </summary>
        /// <param name="recursive">Flag indicates recursive invalidation</param>
        /// <param name="keepPrivateData">Flag indicates protection of references from removing</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// Sets all not changed properties to state: unloaded
        /// So, it will requery repository on next access
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// Processing of the child object added notification
        /// </summary>
        /// <param name="notification">Notification data</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptorPacket childObjectTypePacket = notification.ObjectTypePacket;
            // The descriptor is unwrapped but not used, because this type keeps no child
            // collections.
            ObjectDescriptor childObjectType = childObjectTypePacket.Unwrap();
        }

        /// <summary>
        /// Processing of notification about changes of the subordinate objects set
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Add  new or linked the subordinate object (object of slave type) of repository
        /// </summary>
        /// <param name="dataObject">The object</param>
        /// <param name="initializeCollection">It initializes collection in which there was no object</param>
        /// <returns>true if subordinate collection is relevant of change application service</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor relatedObjectType = dataObject.GetObjectType();

            // Always false, because no subordinate collections exist for this type.
            return false;
        }

        /// <summary>
        /// Method of saving data of the object. It is used in CheckIn to save own data of the object
        /// </summary>
        /// <param name="recursive">Perform recursive save</param> 
        /// <param name="throwException">Indicates need to throw exception in case of failure or keep error in library</param>
        /// <param name="immediateCheckin">Flag indicates to check-in immediately</param>
        /// <returns>
        /// True if saved successfully, false in case of failure
        /// </returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // save data
            if (IsValid)
            {
                // logic for checkedout or new objects
                if(IsCheckedout || IsNew)
                {
                    // Only checked-out or new objects are written; a failed write returns false.
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true if supplied object is our parent object
        /// </summary>
        /// <param name="user"></param>
        /// <param name="parentObject"></param>
        /// <returns></returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // Only a null parent matches; any real parent returns false, so this type can only
            // exist at top level.
            if (parentObject == null)
                return true; //everything can be topLevel (no validation is needed)

            
            return false;
        }

        /// <summary>
        /// Reaction to changing of context of the parent object. Updates own obtained data from repository
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }

        /// <summary>
        /// Load bulk data
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        /// <summary>
        /// Metadata of type of object
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingReportType ObjectType = ObjectDescriptors.ReportingReportType;

        #endregion Object metadata

        #region Object properties

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value);
            } 
        }
        /// <summary>
        /// Description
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
        /// Enumeration value
        /// </summary>
        public int Enum
        {
            get
            {
                return GetValue<int>(ObjectType.Properties.Enum);
            }
            set
            {
                ValidatePropertyValue<int>(ObjectType.Properties.Enum, value, "Enum");
                SetValue<int>(ObjectType.Properties.Enum, value);
            } 
        }


        #endregion Object properties

        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
                // Initialize the values that should not be null
            data[ObjectType.Properties.Name.Index] = string.Empty;
            
            // New objects start with an empty name and an enum value of 0, so neither reads as
            // null; Description is left unset.
            data[ObjectType.Properties.Enum.Index] = 0;
        }
    }
}
