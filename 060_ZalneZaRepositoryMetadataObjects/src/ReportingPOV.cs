/*
 * Models one ReportingPOV repository object and keeps its property values in RawData, read and
 * written through GetValue and SetValue keyed by the ReportingPOV descriptor's properties. It owns
 * one child collection, ReportingPOVSettings, which is created on first read by filtering settings
 * on this object's Id. After that, the invalidate, unload, child-added, bulk-added, update and
 * bulk-load overrides keep the collection in step. Most of them do nothing while the collection
 * has not been created yet. The object's parent is the reporting folder named by
 * IDReportingFolder, and PerformUpdate writes this object before its settings.
 */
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
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ReportingPOVClass = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingPOV;

namespace ZalneZa.Repository.Metadata.Objects
{
    //
    // ReportingPOV
    //

    /// <summary>
    /// Class that represents the repository object type ReportingPOV.
    /// <para />Description:
    /// <para />Remarks:
    /// </summary>
    public class ReportingPOV : DataObjectBase
    {
        #region Public Static Fields
        /// <summary>
        /// Gets the ReportingPOV repository object type.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        /// <returns></returns>       
        public static readonly ReportingPOVClass ObjectType = ObjectDescriptors.ReportingPOV;
        #endregion Public Static Fields

        #region Protected/Internal Constructors
		protected internal ReportingPOV()
            : base()
        {
        }
        #endregion Protected/Internal Constructors

        #region Internal Properties
        internal override int InitialCapacity
        {
            get
            {
                return 6;
            }
        }

        #endregion Internal Properties

        #region Protected Properties
        protected override bool MakeNameUnique
        {
            get { return true; }
        }
        #endregion Protected Properties

        #region Internal Methods
        /// <summary>
        /// Clears the settings field so a later read of ReportingPOVSettings goes through the lazy
        /// initializer again, and then invalidates the raw property data.
        /// </summary>
        internal override void Cleanup()
        {
            _collReportingPOVSettings = null;




            RawData.Invalidate();
        }

        /// <summary>
        /// Invalidation is forwarded only to a settings collection that has already been created. A
        /// collection that was never read has nothing loaded to invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            if (_collReportingPOVSettings != null)
                _collReportingPOVSettings.Invalidate(recursive, keepPrivateData, invalidationType);
        }

        /// <summary>
        /// The unload is likewise skipped when the settings collection was never created, so this
        /// call never forces it to be built.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collReportingPOVSettings != null)
                _collReportingPOVSettings.UnloadLazyProperties(true);
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The notification carries the child's type in wrapped form, and it must be unwrapped
            // before it can be compared with a descriptor.
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();

            // Only inserts of ReportingPOVSetting children are passed on, and only to an existing
            // collection. Notifications for other child types, or those arriving before the
            // collection exists, are dropped here.
            if (_collReportingPOVSettings != null && childObjectType.Equals(ObjectDescriptors.ReportingPOVSetting))
            {
                _collReportingPOVSettings.OnObjectAdded(notification);
                return;
            }
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            // A bulk insert of settings is not merged member by member. Instead the loaded
            // collection is invalidated, non-recursively and keeping private data, so it refreshes
            // its contents.
            if (_collReportingPOVSettings != null && childObjectType.Equals(ObjectDescriptors.ReportingPOVSetting))
            {
                _collReportingPOVSettings.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            return;
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor childType = dataObject.GetObjectType();

            if (childType.Equals(ObjectDescriptors.ReportingPOVSetting))
            {
                // If the collection does not exist and initializeCollection is false, the child is
                // refused without building it. Otherwise reading ReportingPOVSettings creates the
                // collection if needed, and Add's result decides the return value. Any other child
                // type also returns false.
                if ((_collReportingPOVSettings != null || initializeCollection) && ReportingPOVSettings.Add(dataObject))
                    return true;

                return false;
            }

            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An object that is not valid skips all work and reports success. A valid one writes
            // its own data only when it is checked out or new.
            if (IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }

                // Settings are updated only after this object's own write has succeeded, and only
                // when recursive is set. A failing child update makes the whole call return false.
                if (recursive && _collReportingPOVSettings != null &&
                    !_collReportingPOVSettings.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent always counts as a match. Otherwise the parent's Id must equal the
            // folder ID as seen by the given user.
            if (parentObject == null)
                return true;
            
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingFolder))
                return true;
            
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Re-reads the folder ID in the given user's view and hands it to ApplyParentChanges
            // to re-link this object under that folder.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingFolder));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // Settings are loaded only when the bulk data has an entry for the ReportingPOVSetting
            // type. Reading ReportingPOVSettings here builds the collection if it does not exist
            // yet.
            if (bulkData.ContainsKey(ReportingPOVSetting.ObjectType))
                ReportingPOVSettings.LoadDataFromBulk(bulkData);
        }
        #endregion Internal Methods

        #region Public Properties
        /// <summary>
        /// Gets the previous versions of this ReportingPOV instance.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public new ReportingPOVHistories History
        {
            // Each read asks the factory for a history collection; nothing is cached in this
            // object.
            get { return Repository.Factory.CreateReportingPOVHistories(Repository, this); }
        }

        /// <summary>
        /// Gets or sets the unique identifier of the ProjectSharedString object.
        /// <para />Description: Project shared string identifier
        /// <para />Remarks: Refer to the ProjectSharedString member to get the object itself.
        /// </summary>
        public ObjectId ProjectSharedStringID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString); }
            // The ID setter is internal, so outside code changes the reference through the
            // ProjectSharedString setter, which validates the object first.
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString, value); }
        }

        /// <summary>
        /// Gets or sets the ProjectSharedString object.
        /// <para />Description: Project shared string
        /// <para />Remarks: Refer to the ProjectSharedStringID member to get the unique identifier of the object.
        /// </summary>
        public ProjectSharedString ProjectSharedString
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString);
                // Unlike the ReportingFolder getter, a null or empty ID raises
                // EmptyMemberPropertyException here instead of being passed on to the lookup.
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectSharedString");

                return ProjectSharedStrings.GetOrSelect(Repository, id);
            }
            set
            {
                // The object is validated against the ID property, and only its Id is stored.
                ValidateObjectPropertyValue(
                    ObjectType.Properties.IDProjectSharedString,
                    value,
                    "ProjectSharedString");

                SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString, value.Id);
            }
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
        /// Gets or sets the unique identifier of the ReportingFolder object.
        /// <para />Description: 
        /// <para />Remarks: Refer to the ReportingFolder member to get the object itself.
        /// </summary>
        public ObjectId IDReportingFolder
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingFolder); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDReportingFolder, value, "IDReportingFolder");

                SetValue<ObjectId>(ObjectType.Properties.IDReportingFolder, value);

                // This call must follow SetValue, because OnObjectParentChanged reads the folder
                // ID back from RawData to re-link the parent.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets the ReportingFolder object.
        /// <para />Description: 
        /// <para />Remarks: Refer to the IDReportingFolder member to get the unique identifier of the object.
        /// </summary>
        public ReportingFolder ReportingFolder
        {
            // The stored ID is passed to the lookup without any empty check.
            get { return ReportingFolders.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDReportingFolder)); }
        }
        

        /// <summary>
        /// Gets or sets the ChildOrder property.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public double ChildOrder
        {
            get { return GetValue<Double>(ObjectType.Properties.ChildOrder); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ChildOrder, value, "ChildOrder");

                SetValue<Double>(ObjectType.Properties.ChildOrder, value);
            }
        }


        #region ReportingPOVSettings
        /// <summary>
        /// Stays null until ReportingPOVSettings is first read, and Cleanup resets it to null. The
        /// other overrides test this field so that they do not create the collection as a side
        /// effect.
        /// </summary>
        private ReportingPOVSettings _collReportingPOVSettings;
        /// <summary>
        /// Gets the ReportingPOVSettings collection.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public ReportingPOVSettings ReportingPOVSettings
        {
            get
            {
                return this.EnsureInitialized<ReportingPOVSettings>(ref _collReportingPOVSettings,
                                                                    () =>
                                                                    {
                                                                        ReportingPOVSettings col = null;

                                                                        // With a null Id the initializer returns null, so
                                                                        // the property can yield null for an object that has
                                                                        // no ID.
                                                                        if (Id != null)
                                                                        {
                                                                            col =
                                                                                Repository.Factory.
                                                                                    CreateReportingPOVSettings(this, false);
                                                                            // The collection inherits this object's
                                                                            // partial-loading state.
                                                                            col.IsPartiallyLoaded = IsPartiallyLoaded;
                                                                            // Restricts the collection to settings whose
                                                                            // IDReportingPOV equals this object's Id, which is
                                                                            // passed as upper-cased text.
                                                                            col.Init(ReportingPOVSetting.ObjectType.Properties.IDReportingPOV,
                                                                                                                Id.ToString().ToUpper());
                                                                        }

                                                                        return col;
                                                                    });
            }
        }
        #endregion ReportingPOVSettings

        #endregion Public Properties

        #region Public Methods
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // A new object starts with ChildOrder 0.0; the other data slots are left as the caller
            // set them.
            data[ObjectType.Properties.ChildOrder.Index] = 0.0;

        }
        #endregion Public Methods

        #region Public Events
        #endregion Public Events

        #region Public Overrides
        public override String IdentificationName
        {
            // The object is identified by its Name value.
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }
        #endregion Public Overrides
    }
}
