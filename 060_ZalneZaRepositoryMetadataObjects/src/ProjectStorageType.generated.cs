using System;
using System.Collections.Generic;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Resources;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region BO: ProjectStorageType

    /// <summary>
    /// This is an internal class used by Repository API. It is indirectly implementing mapping of generated business classes
    ///  to the appropriate storage in the Repository Core (business object cache). This class should not be used explicitly.
    /// </summary>
    public class ProjectStorageType : DataObjectBase
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Initializes a new instance of the ProjectStorageType class. This constructor should not
        ///  be used explicitly. Use Repository.Factory.Create method to obtain a new instance of this class.
        /// </summary>
        protected internal ProjectStorageType() : base()
        {
        } 
        #endregion CONSTRUCTORS
        
        #region PROPERTIES
        #endregion //PROPERTIES
        #region IDENTIFICATION MEMBER
        /// <summary>
        /// Returns locale based string identifying the object.
        /// </summary>
        public override string IdentificationName
        {
            // The identification name is the Name property, so it is the stored name and not a
            // localised one.
            get { return (string)this.GetValue<string>(ObjectType.Properties.Name); }
        }
        #endregion //IDENTIFICATION MEMBER

        #region GET TYPE
        /// <summary>
        /// Method for getting of object type
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ProjectStorageType.ObjectType;
        }
        #endregion //GET TYPE
        #region INTERNAL THINGS

        /// <summary>
        /// The initial capacity is small because this type has no child collections.
        /// </summary>
        internal override int InitialCapacity { get { return 4; } }

        internal override void Cleanup()
        {
            // Cleanup only invalidates the raw data. There are no child collections to clear.
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The unwrapped packet is not used, so notifications about child objects have no
            // effect on this type.
            ObjectDescriptorPacket wrappedPacket = notification.ObjectTypePacket.Unwrap();
       
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }
       
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor childObjectType = dataObject.GetObjectType();           
            // This type never accepts child objects.
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Invalid objects are skipped and count as a successful update.
            if (IsValid)
            {
                    // Only new or checked-out objects are written. Anything else counts as success
                    // without a write.
                    if (IsCheckedout || IsNew)
                    {                    
                       // A failed write returns false only when UpdateData itself returns false.
                       // Whether it throws instead depends on throwException.
                       if (!UpdateData(throwException, immediateCheckin))
                       {
                          return false;
                       }
                    }
            }
            return true;
        }
        
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A storage type has no parent, so only a null parent is recognised as its own.
            if (parentObject == null)
            {
                return true;
            }
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }
       
        /// <summary>
        /// This is internal method that is used by Repository API for bulk loading of data
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            
        } 
        #endregion //INTERNAL THINGS
  
        #region MEMBERS MAPPING
        /// <summary>
        /// Mapping to property Name
        /// The name of the content type
        /// </summary> 
        public string Name 
        {
            get { return (string)this.GetValue<string>(ObjectType.Properties.Name); }
            set { 
            // The value is validated against the Name descriptor before it is stored. Invalid
            // values are refused before SetValue runs.
            ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");            
            this.SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Mapping to property Description
        /// The description of the content type
        /// </summary> 
        public string Description 
        {
            get { return (string)this.GetValue<string>(ObjectType.Properties.Description); }
            set { 
            ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");            
            this.SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// Mapping to property Enum
        /// The enum value for the content type
        /// </summary> 
        public int Enum 
        {
            get { return (int)this.GetValue<int>(ObjectType.Properties.Enum); }
            set { 
            // Uses the generic validator for the integer property.
            this.ValidatePropertyValue<int>(ObjectType.Properties.Enum, value, "Enum");            
            this.SetValue<int>(ObjectType.Properties.Enum, value);
            }
        }
        #endregion //MEMBERS MAPPING
        #region INITIALIZE DEFAULT VALUES
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New objects start with an empty name, not null, and Enum 0. Description is left
            // unset.
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.Enum.Index] = 0;
        }
        #endregion

        #region OBJECT DESCRIPTOR
        /// <summary>
        /// The public descriptor handle that the members above use for their property lookups.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectStorageType ObjectType = ObjectDescriptors.ProjectStorageType;
        #endregion
    }
    #endregion //ProjectStorageType
}
