using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ReportingPOVAreaBackgroundClass = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingPOVAreaBackground;

namespace ZalneZa.Repository.Metadata.Objects
{
    //
    // ReportingPOVAreaBackground
    //

    /// <summary>
    /// Class that represents the repository object type ReportingPOVAreaBackground.
    /// <para />Description:
    /// <para />Remarks:
    /// </summary>
    public class ReportingPOVAreaBackground : DataObjectBase
    {
        #region Public Static Fields
        /// <summary>
        /// Gets the ReportingPOVAreaBackground repository object type.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        /// <returns></returns>       
        public static readonly ReportingPOVAreaBackgroundClass ObjectType = ObjectDescriptors.ReportingPOVAreaBackground;
        #endregion Public Static Fields

        #region Protected/Internal Constructors
		/// <summary>
		/// Instances are built through the repository factory, which is why the constructor is not
		/// public.
		/// </summary>
		protected internal ReportingPOVAreaBackground()
            : base()
        {
        }
        #endregion Protected/Internal Constructors

        #region Internal Properties
        /// <summary>
        /// Sized for four regular values; InitialLazyCapacity below reserves one slot for a lazily
        /// loaded value.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                return 4;
            }
        }

        internal override int InitialLazyCapacity
        {
            get
            {
                return 1;
            }
        }
        #endregion Internal Properties

        #region Internal Methods
        /// <summary>
        /// This type has no child collections, so only the raw values are invalidated.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// Left empty because this type has no child collections to invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// This type has no child types, so the notification is not used.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// No child types are accepted, so this always returns false.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor childType = dataObject.GetObjectType();

            return false;
        }

        /// <summary>
        /// Same rules as for other objects: an invalid object returns true without saving, and only
        /// checked-out or new objects are written.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }

            }
            return true;
        }

        /// <summary>
        /// A null parent is treated as a match; otherwise the stored Reporting id for the user must
        /// equal the parent's id.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;
            
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReporting))
                return true;
            
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Re-links the object under the Reporting whose id is now stored.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReporting));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion Internal Methods

        #region Public Properties
        /// <summary>
        /// Gets the previous versions of this ReportingPOVAreaBackground instance.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public new ReportingPOVAreaBackgroundHistories History
        {
            // A new history collection is built on every read.
            get { return Repository.Factory.CreateReportingPOVAreaBackgroundHistories(Repository, this); }
        }

        /// <summary>
        /// Gets or sets the unique identifier of the Reporting object.
        /// <para />Description: 
        /// <para />Remarks: Refer to the Reporting member to get the object itself.
        /// </summary>
        public ObjectId IDReporting
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDReporting); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDReporting, value, "IDReporting");

                SetValue<ObjectId>(ObjectType.Properties.IDReporting, value);

                // Changing the Reporting id also re-links the object's parent right away.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets the Reporting object.
        /// <para />Description: 
        /// <para />Remarks: Refer to the IDReporting member to get the unique identifier of the object.
        /// </summary>
        public Reporting Reporting
        {
            // Passes the stored id straight to the lookup, so an empty id gives null.
            get { return Reportings.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDReporting)); }
        }
        

        /// <summary>
        /// Gets or sets the Name property.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");

                SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Gets or sets the Description property.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public string Description
        {
            get { return GetValue<string>(ObjectType.Properties.Description); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");

                SetValue<string>(ObjectType.Properties.Description, value);
            }
        }


        /// <summary>
        /// Gets or sets the Stream property.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public byte[] Stream
        {
            // The image data is returned as stored; the same array may be shared with the object's
            // raw data.
            get { return GetValue<byte[]>(ObjectType.Properties.Stream); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Stream, value, "Stream");

                SetValue<byte[]>(ObjectType.Properties.Stream, value);
            }
        }
        #endregion Public Properties

        #region Public Methods
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // A new background starts with an empty name instead of null, so the name lookup and
            // IdentificationName see a string.
            data[ObjectType.Properties.Name.Index] = String.Empty;

        }
        #endregion Public Methods

        #region Public Events
        #endregion Public Events

        #region Public Overrides
        public override String IdentificationName
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }
        #endregion Public Overrides
    }

    /// <summary>
    /// Class that represents the collection of the ReportingPOVAreaBackground history instances.
    /// In this context, 'history' means previous versions of a object instance.
    /// </summary>
    public class ReportingPOVAreaBackgroundHistories : HistoryCollectionBase<ReportingPOVAreaBackgroundHistory>
    {
        #region Protected Methods
        /// <summary>
        /// Each history entry is created by the factory for the parent object.
        /// </summary>
        protected override ReportingPOVAreaBackgroundHistory CreateHistory()
        {
            return Repository.Factory.CreateReportingPOVAreaBackgroundHistory(Repository, Parent);
        }
        #endregion Protected Methods
    }
    
    /// <summary>
    /// Class that represents the previous version of a repository ReportingPOVAreaBackground instance.
    /// In this context, 'history' means previous versions of a object instance.
    /// </summary>
    public class ReportingPOVAreaBackgroundHistory : HistoryBase
    {
        #region Internal Constructors
        /// <summary>
        /// Created by the factory, tied to the object whose earlier versions it reads.
        /// </summary>
        internal ReportingPOVAreaBackgroundHistory(DataObjectBase parent) : base(parent) { }
        #endregion Internal Constructors

        #region Public Properties

        /// <summary>
        /// Gets the IDReporting property.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public ObjectId IDReporting
        {
            // Each getter calls OnAccess before reading the stored value.
            get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingPOVAreaBackground.Properties.IDReporting); }
        }
        

        /// <summary>
        /// Gets the Name property.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public string Name
        {
            get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ReportingPOVAreaBackground.Properties.Name); }
        }

        /// <summary>
        /// Gets the Description property.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public string Description
        {
            get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ReportingPOVAreaBackground.Properties.Description); }
        }


        /// <summary>
        /// Gets the Stream property.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public byte[] Stream
        {
            get { OnAccess(); return RawData.GetValue<byte[]>(ObjectDescriptors.ReportingPOVAreaBackground.Properties.Stream); }
        }
        #endregion Public Properties
    }
}
