namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    ///  Class for working with ReportingScheduleDeliveryType objects
    /// </summary>
    public class ReportingScheduleDeliveryType : DataObjectBase
    {
        #region Fields and constructors

        /// <summary>
        /// ReportingScheduleDeliveryType descriptor for database object.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingScheduleDeliveryType ObjectType = ObjectDescriptors.ReportingScheduleDeliveryType;

        /// <summary>
        ///  Initializes a new instance of the <see cref="ReportingScheduleDeliveryType" /> class.
        /// </summary>
        protected internal ReportingScheduleDeliveryType()
        {
        }
        #endregion

        #region Basic information

        /// <summary>
        /// Gets Identification name of ReportingScheduleDeliveryType meta class.
        /// </summary>
        public override string IdentificationName
        {
            // The identification name is the Name value, which is an empty string on a new object
            // until it is set.
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        /// <summary>
        ///  Retrieves object type for this object.
        ///  {@inheritDoc}
        /// </summary>
        /// <returns>The <see cref="ObjectDescriptor"/>.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        #endregion

        #region Data Handling

        internal override int InitialCapacity
        {
            get { return 4; }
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

        /// <summary>
        /// Delivery types accept no child objects; the notification packet is only unwrapped.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        /// <summary>
        /// Only a valid object that is checked out or new is written; in all other states nothing
        /// is saved and the call still reports success.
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

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion

        #region Parent methods and parent related properties

        /// <summary>
        /// A delivery type has no parent, so it belongs only to a collection that has no parent
        /// object.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Nothing to do, because there is no parent id to follow.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }

        #endregion

        #region Property implementations

        /// <summary>
        /// Gets or sets the value of Name property.
        /// </summary>
        /// <value>Value of the Name property.</value>
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of Description property.
        /// </summary>
        /// <value>Value of the Description property.</value>
        public string Description
        {
            get { return GetValue<string>(ObjectType.Properties.Description); }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of Enum property.
        /// </summary>
        /// <value>Value of the Enum property.</value>
        public int Enum
        {
            get { return GetValue<int>(ObjectType.Properties.Enum); }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");
                SetValue(ObjectType.Properties.Enum, value);
            }
        }
        #endregion

        #region Data object life cycle handling

        /// <summary>
        /// New delivery types start with an empty Name and an Enum of 0 so the required fields are
        /// filled before the first save.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Required property without default value.
            data[ObjectType.Properties.Name.Index] = string.Empty;

            // Required property with default value.
            data[ObjectType.Properties.Enum.Index] = 0;
        }
        #endregion
    }
}
