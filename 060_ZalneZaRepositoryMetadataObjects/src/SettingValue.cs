/*
 * Represents one stored value of a setting. Value holds the text, and IDSetting links it to the
 * owning Setting, which the Setting property resolves through Settings.GetOrSelect. It has no
 * child collections, so its child and bulk hooks do nothing. PerformUpdate writes only its own
 * data, and only when the object is valid and either checked out or new. History builds a fresh
 * history collection through the repository factory each time it is read.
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
    /// <summary>Object of type SettingValue.</summary>
    public class SettingValue : DataObjectBase
    {
        public static readonly ObjectDescriptorClasses.SettingValue ObjectType = ObjectDescriptors.SettingValue;

        protected internal SettingValue()
        {
        }


        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get { return 3; }
        }

        internal override void Cleanup()
        {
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

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objectType = dataObject.GetObjectType();

            return false;
        }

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

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // Only a null parent is accepted, so the object is never placed under a parent.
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


        /// <summary>
        /// This is not cached: each read asks the factory for a new SettingValueHistories bound to
        /// this object.
        /// </summary>
        public SettingValueHistories History { get { return Repository.Factory.CreateSettingValueHistories(Repository, this); } }


        public ZalneZa.Common.ObjectId SettingID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDSetting);
            }
            // The internal setter stores the id directly, with none of the validation that the
            // Setting setter applies.
            internal set
            {
                SetValue(ObjectType.Properties.IDSetting, value);
            }
        }

        public Setting Setting
        {
            get
            {
                // The getter works from the raw id so that an empty link can be detected before
                // any lookup.
                var objectId = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDSetting);
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(objectId))
                {
                    // An unset link throws EmptyMemberPropertyException instead of returning null.
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "Setting");
                }

                // The lookup asks for type consistency checking by passing true.
                return Settings.GetOrSelect(Repository, objectId, true);
            }
            set
            {
            	// The whole Setting object is validated, but only its Id is stored, so the link is
            	// kept as an id.
            	ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
				SetValue(ObjectType.Properties.IDSetting, value.Id);
            }
        }
        public string Value
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Value);
            }
            set
            {
            	ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
                SetValue(ObjectType.Properties.Value, value);
            }
        }

        /// <summary>
        /// No defaults are set here, so a new value starts with whatever the data list holds.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
    }
}
