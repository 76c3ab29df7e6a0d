/*
 * Represents one ReportingBookReportType data object whose Name, Description and Enum are read and
 * written through the base value store. It acts as a leaf: only a null parent is accepted,
 * AddChildObject returns false, and the invalidation and bulk-load hooks are empty. Updates go
 * through UpdateData only when the object is valid and either checked out or new.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingBookReportType : DataObjectBase
    {

        /// <summary>
        /// Descriptor shared by every instance; its Properties entries key all value reads, writes
        /// and defaults below.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingBookReportType ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReportType;


        #region Constructors

        protected internal ReportingBookReportType()
        {
        }

        #endregion

        /// <summary>
        /// Returns the same value as Name, so renaming the type changes how it is identified.
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                return this.GetValue<string>(ObjectType.Properties.Name);
            }
        }

        /// <summary>
        /// Gets the type of this metadata object.
        /// </summary>
        /// <returns>Type object of metadata object.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Fixed capacity value handed to the base class for this type.
        /// </summary>
        internal override int InitialCapacity { get { return 4; } }

        #region Cleanup

        internal override void Cleanup()
        {
            // Cleanup touches only the raw property data.
            RawData.Invalidate();
        }

        #endregion

        #region Invalidation

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        #endregion

        #region OnChildObjectAdded

        /// <summary>
        /// The unwrapped packet is discarded, so no child is recorded here.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            notification.ObjectTypePacket.Unwrap();
        }
        #endregion

        #region OnChildObjectsInBulkAdded
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }
        #endregion

        #region AddChildObject

        /// <summary>
        /// Always returns false, whatever object is passed.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            dataObject.GetObjectType();
            return false;
        }
        #endregion

        #region PerformUpdate

        /// <summary>
        /// Returns false only when UpdateData fails. An invalid object, or a valid one that is
        /// neither checked out nor new, is left alone and reports true.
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

        #endregion

        #region Access helper

        /// <summary>
        /// Only a null parent counts, so any actual parent object is rejected.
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

        #endregion

        #region LoadDataFromBulk
        /// <summary>
        /// Loads data from a bulk load provider to the local object data fetcher.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion

        /// <summary>
        /// Gets or sets the 'Name' property.
        /// </summary>
        public string Name
        {
            get
            {
                return this.GetValue<string>(ObjectType.Properties.Name);
            }

            set
            {
                // Validation runs before the value is stored, with the property name passed as
                // text for reporting.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                this.SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Gets or sets the 'Description' property.
        /// </summary>
        public string Description
        {
            get
            {
                return this.GetValue<string>(ObjectType.Properties.Description);
            }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                this.SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// Gets or sets the 'Enum' property.
        /// </summary>
        public int Enum
        {
            get
            {
                return this.GetValue<int>(ObjectType.Properties.Enum);
            }

            set
            {
                // Same validate-then-store order as the string properties, using the generic int
                // overload.
                ValidatePropertyValue<int>(ObjectType.Properties.Enum, value, "Enum");
                this.SetValue<int>(ObjectType.Properties.Enum, value);
            }
        }

        /// <summary>
        /// Initializes default values of object properties.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New objects start with an empty Name and an Enum of 0; Description is left as the
            // row already holds it.
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.Enum.Index] = 0;
        }
    }
}
