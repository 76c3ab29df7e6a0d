/*
 * Holds a stored object with three string properties, Name, Description and Key, each read through
 * GetValue and written through SetValue after property validation. Its only child collection
 * accessor is History, so the invalidation, child-notification and bulk-loading hooks do nothing
 * and AddChildObject refuses every child. Saving writes its own data only when it is valid and
 * either checked out or new, and it accepts only a null parent. New objects start with empty Name
 * and Key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents RegisterredApplication object.
    /// </summary>
    [Serializable]
    public class RegisterredApplication : DataObjectBase
    {
        #region Constructors

        /// <summary>
        /// Creates new instance of object
        /// </summary>
        protected internal RegisterredApplication()
        {
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// Defines identifications property name for this object.
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                // Name doubles as the identification value, so changing Name changes how the
                // object is identified.
                return GetValue<string>(RegisterredApplication.ObjectType.Properties.Name);
            }
        }

        /// <summary>
        /// Returns object descriptor of the object.
        /// </summary>
        /// <returns>Object descriptor</returns>
        public override ObjectDescriptor GetObjectType()
        {
            // Returns the static descriptor shared by every instance, not a per-object value.
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get { return 4; }
        }

        /// <summary>
        /// Makes cleanup of data.
        /// </summary>
        internal override void Cleanup()
        {
            // Only the raw property data is invalidated; no child collections are held to release.
            RawData.Invalidate();
        }

        /// <summary>
        /// Nothing to invalidate: no collection is stored in a field, and History asks the factory
        /// again on each access.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        #endregion


        #region Internal methods

        #region Notification service

        /// <summary>
        /// An inserted child causes no change to this object's state.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var type = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        #endregion


        #region Save

        /// <summary>
        /// Returns false for every child object, whatever its type or the initializeCollection
        /// flag, so no child is ever attached here.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// The recursive flag is ignored because there are no children to save. An invalid object,
        /// or a valid one that is neither checked out nor new, counts as success without writing
        /// anything; only a failed UpdateData makes the result false.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {

            if (IsValid)
            {
                if ((IsCheckedout) || (IsNew))
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion


        /// <summary>
        /// Only a null parent matches, so the object behaves as top-level: any non-null
        /// parentObject gives false, whatever the user.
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


        /// <summary>
        /// Bulk data is ignored; nothing is read from the dictionary.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion

        #region Child collections

        #region History

        /// <summary>Gets history collection of RegisterredApplication
        /// </summary>
        public RegisterredApplicationHistories History
        {
            // The factory is called on every access instead of keeping a field here, so callers
            // that iterate more than once can keep the returned reference.
            get { return Repository.Factory.CreateRegisterredApplicationHistories(Repository, this); }
        }

        #endregion

        #endregion

        /// <summary>
        /// Gets reference to object descriptor of this object
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.RegisterredApplication ObjectType = ObjectDescriptors.RegisterredApplication;

        #region Properties getters and setters

            #region Name

            /// <summary>
            /// Gets value of Name property.
            /// </summary>
            public string Name
            {
                get
                {
                    return GetValue<string>(ObjectType.Properties.Name);

                }
                set
                {
                    // Validation against the property descriptor runs before SetValue, so the
                    // value is checked before it is stored; the same order holds for Description
                    // and Key.
                    ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                    SetValue(ObjectType.Properties.Name, value);
                }
            }
            #endregion
        

            #region Description

            /// <summary>
            /// Gets value of Description property.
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
                    SetValue(ObjectType.Properties.Description, value);
                }
            }
            #endregion
        

            #region Key

            /// <summary>
            /// Gets value of Key property.
            /// </summary>
            public string Key
            {
                get
                {
                    return GetValue<string>(ObjectType.Properties.Key);

                }
                set
                {
                    ValidatePropertyValue(ObjectType.Properties.Key, value, "Key");
                    SetValue(ObjectType.Properties.Key, value);
                }
            }
        #endregion

        #endregion

        #region Overridden - InitializeDefaultValues

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Name and Key start as empty strings instead of null, while Description keeps
            // whatever the data array already holds.
            data[ObjectType.Properties.Name.Index] = String.Empty;
            data[ObjectType.Properties.Key.Index] = String.Empty;
        }

        #endregion

    }
}
