/*
 * A top-level data object that stores a name, a description and an integer Enum value in the base
 * class's typed property store, keyed by this type's descriptor. It holds no child collections.
 * AddChildObject returns false for any object, and IsMyParent accepts only a null parent.
 * PerformUpdate writes only when the object is valid and either new or checked out, and reports
 * false only when that write fails. New data rows start with an empty name and an Enum of 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Cryptography;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using PostSharp;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class SettingDataType : DataObjectBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected internal SettingDataType() : base()
        {
        }

        public override string IdentificationName
        {
            get
            {
                // Returns the same stored value as Name, which serves as the object's identifying
                // name.
                return GetValue<String>(ObjectType.Properties.Name);
            }
        }
        
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Returns type of object
        /// </summary>
        /// <returns>type of object</returns>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.SettingDataType ObjectType = ObjectDescriptors.SettingDataType;
		
        internal override int InitialCapacity
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Invalidating the raw data is the whole cleanup, since there are no child collections.
        /// </summary>
        internal override void Cleanup()
        {
            // Remove actual data
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // No collections, no implementation needed
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            // No child collections, method is empty
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Make sure we know the type of object that was passed
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Checks if specified dataObject is direct child of this object
        /// and if true assign it as child object
        /// </summary>
        /// <param name="dataObject">data object</param>
        /// <param name="initializeCollection">if true initialize collection</param>
        /// <returns>true if it is child</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            dataObject.GetObjectType();

            // Not found
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object, or one that is neither new nor checked out, is treated as up to
            // date and returns true with nothing written.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // A failed write returns false. Whether it also throws is governed by
                    // throwException, which is passed straight to UpdateData.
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
            //No parent
            if (parentObject == null)
            {
                // Only a null parent matches, so the object is treated as having no parent.
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // No-op - No data from another object can be loaded with this class
        }

        #region User properties

        public String Name
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.Name);
            }
            set
            {
                // Validation against the Name descriptor comes before the store.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
SetValue<String>(ObjectType.Properties.Name, value);
            }
        }
        
        public String Description
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.Description);
            }
            set
            {
                // The description goes through the same validate-then-store step as Name.
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
SetValue<String>(ObjectType.Properties.Description, value);
            }
        }
        
        public Int32 Enum
        {
            get
            {
                return GetValue<Int32>(ObjectType.Properties.Enum);
            }
            set
            {
                // The integer is validated against the Enum descriptor before it is written.
                ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");
SetValue<Int32>(ObjectType.Properties.Enum, value);
            }
        }
        
        #endregion

        #region Link properties
        #endregion

        /// <summary>
        /// Initialize default values
        /// </summary>
        /// <param name="data">data array</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            
            // Name and Enum get defaults in the row. Description is not set here.
            data[(int)ObjectType.Properties.Name.Index] = String.Empty;
            data[(int)ObjectType.Properties.Enum.Index] = 0;
        }
    }
}
