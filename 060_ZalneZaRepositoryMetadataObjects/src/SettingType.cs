/*
 * Represents one setting-type record whose values live in the base class's store. Getters read
 * through GetValue; setters first pass ValidatePropertyValue and then call SetValue. The type has
 * no child collections, so the inherited collection, child and bulk hooks are empty or return
 * false. PerformUpdate writes only this object's own data. New records start from
 * InitializeDefaultValues with an empty Name and an Enum of 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;


#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>Object of type SettingType.</summary>
    public class SettingType : DataObjectBase
    {
        /// <summary>
        /// All property accessors and GetObjectType share this one static descriptor.
        /// </summary>
        public static readonly ObjectDescriptorClasses.SettingType ObjectType = ObjectDescriptors.SettingType;

        protected internal SettingType()
        {
        }

        /// <summary>
        /// The identifying name is simply the stored Name value.
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }

        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get { return 4; }
        }

        internal override void Cleanup()
        {
            // Cleanup releases only this object's raw data, since it owns no child collections.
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
            var descriptor = ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
        }

        internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Whatever object is offered, none is adopted as a child.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objectType = dataObject.GetObjectType();

            return false;
        }

        /// <summary>
        /// Only a valid object that is checked out or new is written. Any other state returns true
        /// without writing, and false comes back only when UpdateData fails. For example, a valid
        /// object that is neither checked out nor new returns true untouched. The recursive flag
        /// has no children to reach here.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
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
            }

            return true;
        }

        /// <summary>
        /// Only a null parent is accepted; any non-null candidate parent is rejected.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {

        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }


        public string Name
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
            set
            {
            	// Validation runs before SetValue, so the value is checked before it is stored.
            	ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue(ObjectType.Properties.Name, value);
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

        /// <summary>
        /// Enum is stored as an int, and new records default it to 0.
        /// </summary>
        public int Enum
        {
            get
            {
                return GetValue<int>(ObjectType.Properties.Enum);
            }
            set
            {
            	ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");
                SetValue(ObjectType.Properties.Enum, value);
            }
        }

        /// <summary>
        /// Defaults are written straight into the data list at each property's Index. Name becomes
        /// string.Empty and Enum becomes 0, while Description keeps whatever the list already
        /// holds.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.Enum.Index] = 0;
        }
    }
}
