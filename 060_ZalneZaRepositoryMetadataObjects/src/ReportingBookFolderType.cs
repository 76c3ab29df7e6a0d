namespace ZalneZa.Repository.Metadata.Objects
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;

    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Generated;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;

    #endregion

    /// <summary>
    /// Defines methods and properties of class for ReportingBookFolderType metadata object.
    /// </summary>
    public class ReportingBookFolderType : DataObjectBase
    {
        #region Fields

        /// <summary>
        /// Gets an object that describes the metadata type. This property is normally accessed on a type object, for example:
        /// <code language="C#">var propertyDataLength = ReportingBookFolderType.ObjectType.Properties.Name.DataLength.</code> 
        /// </summary>
        public static readonly ObjectDescriptorClasses.ReportingBookFolderType ObjectType = ObjectDescriptors.ReportingBookFolderType;

        #endregion

        #region Initialization

        /// <summary>
        /// Prevents the default instantiation of objects based on this type.
        /// </summary>
        protected internal ReportingBookFolderType()
        {
        }

        #endregion

        #region DataObjectBase members

        /// <summary>
        /// Gets an identification string which uniquely identifies this object.
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                // The identity is the Name value, the same value the collection's name lookup
                // matches on, though that lookup ignores case.
                return this.GetValue<string>(ObjectType.Properties.Name);
            }
        }

        /// <summary>
        /// Gets an object that describes the metadata type.
        /// </summary>
        /// <returns></returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Initial capacity of values collection
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 4; }
        }

        internal override void Cleanup()
        {
            // Drops this object's cached raw property values.
            this.RawData.Invalidate();
        }

        /// <summary>
        /// Performs the invalidation (and/or refreshing) of properties that are collections.
        /// </summary>
        /// <param name="recursive">Indicates whether the invalidation should also include all loaded child collections.</param>
        /// <param name="keepPrivateData">Indicates whether the data that is considered private for the current user should be kept or not.</param>
        /// <param name="invalidationType">Specifies the type of invalidation (or refreshing) to be done.</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// Frees data of child objects that are not part of repository transaction.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var packet = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var type = dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// Only a valid object that is checked out or new is written. Any other state counts as
        /// success, so callers see false only when UpdateData fails. The recursive flag is not used
        /// because this type adds no child collections.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    bool success = UpdateData(throwException, immediateCheckin);
                    if (!success)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This type has no owning object, so only a null parent is accepted as its parent.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion

        #region Public static methods
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the value of the property that describes 
        /// </summary>
        public string Name
        {
            get { return this.GetValue<string>(ObjectType.Properties.Name); }
            set 
            {
                // The value is validated before it is stored, so a rejected value never reaches
                // the data. The name string labels the validation error.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                this.SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the property that describes 
        /// </summary>
        public string Description
        {
            get { return this.GetValue<string>(ObjectType.Properties.Description); }
            set 
            {
                // Validated against the Description property before storing, like Name.
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                this.SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the property that describes 
        /// </summary>
        public int Enum
        {
            get { return this.GetValue<int>(ObjectType.Properties.Enum); }
            set 
            {
                // Validation runs before storing, so a rejected number leaves the stored value
                // unchanged.
                this.ValidatePropertyValue<int>(ObjectType.Properties.Enum, value, "Enum");
                this.SetValue<int>(ObjectType.Properties.Enum, value);
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Name starts as an empty string rather than null, so IdentificationName and the name
        /// lookup have a string to compare. Enum starts at 0. Description is left unset.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[ObjectType.Properties.Name.Index] = String.Empty;
            data[ObjectType.Properties.Enum.Index] = 0;
        }

        #endregion
    }
}
