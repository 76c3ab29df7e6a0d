/*
 * Stores a record that links a reporting task report to a reporting POV and holds start and stop
 * member names. It also defines the record's read-only history entries and the collection that
 * loads, creates and filters these records. Values sit in RawData slots addressed by the static
 * descriptor indexes. The report link is the parent key: its setter calls OnObjectParentChanged
 * and IsMyParent checks against it. The POV link is a plain reference resolved on demand. The
 * collection is filled from data rows, from insert notifications or by Add, and a filtered view is
 * a separate read-only collection.
 */
using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Leaf object: it owns no child collections, so the overrides for children and collection
    /// invalidation are empty or return false.
    /// </summary>
    public class ReportingTaskPOV : DataObjectBase
    {
        #region Constructors
        protected internal ReportingTaskPOV()
        {
        }
        #endregion Constructors
        #region Properties held in an object
        #endregion Properties held in an object
        #region Enrich base class

        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ObjectType; }
        }

        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }

        /// <summary>
        /// Five slots for four descriptors whose indexes are 1 through 4.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 5; }
        }

        /// <summary>
        /// Only RawData needs invalidating, since no collection fields exist.
        /// </summary>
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
        }

        /// <summary>
        /// Returns false for every object, so nothing can be attached here as a child.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        /// <summary>
        /// Calls Update only for a valid object that is checked out or new, and returns false only
        /// when that Update fails. The recursive flag is unused because there are no children to
        /// walk.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                    if (!Update(throwException)) return false;
            }

            return true;
        }
        
        /// <summary>
        /// A null parent always matches. Otherwise the answer is whether the parent's Id equals the
        /// report link read from RawData for the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
          if (parentObject == null)
            return true;

          if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDReportingTaskReportProperty))
            return true;
                    
          return false;
        }
        #region Navigation


        /// <summary>
        /// Resolves the POV through ReportingPOVs.GetOrSelect on each read and throws
        /// EmptyMemberPropertyException when no POV id is stored, rather than returning null.
        /// </summary>
        public ReportingPOV ReportingPov
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(IDReportingPovProperty);
                if (ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingPov");
                return ReportingPOVs.GetOrSelect(Repository, id, true);
            }
            // The value is validated before its Id is read and stored. Unlike the report link,
            // this setter does not call OnObjectParentChanged.
            set
            {
                ValidateObjectPropertyValue(IDReportingPovProperty, value, "ReportingPov");
                SetValue(IDReportingPovProperty, value.Id);
            }
        }

        #endregion Navigation

        /// <summary>
        /// Passes the report link, read for the given user, to ApplyParentChanges so the record
        /// sits under the report that the value names.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDReportingTaskReportProperty));
        }
        #endregion Enrich base class

        #region History

        /// <summary>
        /// Builds a new history collection through the factory on every read.
        /// </summary>
        public ReportingTaskPOVHistories History
        {
            get { return Repository.Factory.CreateReportingTaskPOVHistories(Repository, this); }
        }

        #endregion History

        #region IDReportingTaskReport Property Members

        /// <summary>
        /// Parent key that ReportingTaskReport.ReportingTaskPOVs matches against the report's Id
        /// when it loads its members.
        /// </summary>
        public ObjectId IDReportingTaskReport
        {
            get { return GetValue<ObjectId>(IDReportingTaskReportProperty); }
            set
            {
                ValidatePropertyValue(IDReportingTaskReportProperty, value, "IDReportingTaskReport");
                SetValue(IDReportingTaskReportProperty, value);
                // Runs after SetValue so that OnObjectParentChanged reads the new link from
                // RawData, not the previous one.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Looked up again on each read through ReportingTaskReports.GetOrSelect with type checking
        /// enabled.
        /// </summary>
        public ReportingTaskReport ReportingTaskReport
        {
            get
            {
                return ReportingTaskReports.GetOrSelect(Repository, GetValue<ObjectId>(IDReportingTaskReportProperty), true);
            }
        }



        #endregion IDReportingTaskReport Property Members
        #region IDReportingPov Property Members

        /// <summary>
        /// Raw id of the POV link stored under IDReportingPovProperty; the history class exposes
        /// the same slot as IDReportingPov.
        /// </summary>
        public ObjectId ReportingPovID
        {
            get { return GetValue<ObjectId>(IDReportingPovProperty); }
            // The internal setter writes directly, without ValidatePropertyValue and without the
            // empty check that the ReportingPov getter makes.
            internal set
            {
                SetValue(IDReportingPovProperty, value);
            }
        }
        #endregion IDReportingPov Property Members
        #region StartUniqueMemberName Property Members

        /// <summary>
        /// The descriptor for this name carries 255 as its fourth argument, as does the stop name.
        /// </summary>
        public string StartUniqueMemberName
        {
            get { return GetValue<string>(StartUniqueMemberNameProperty); }
            set
            {
                ValidatePropertyValue(StartUniqueMemberNameProperty, value, "StartUniqueMemberName");
                SetValue(StartUniqueMemberNameProperty, value);
            }
        }
        #endregion StartUniqueMemberName Property Members
        #region StopUniqueMemberName Property Members

        public string StopUniqueMemberName
        {
            get { return GetValue<string>(StopUniqueMemberNameProperty); }
            set
            {
                ValidatePropertyValue(StopUniqueMemberNameProperty, value, "StopUniqueMemberName");
                SetValue(StopUniqueMemberNameProperty, value);
            }
        }
        #endregion StopUniqueMemberName Property Members
        #region Internal Members
        /// <summary>
        /// A new data row gets only StartUniqueMemberName set, to the empty string. Both id links
        /// and StopUniqueMemberName keep whatever the row holds.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
                    data[StartUniqueMemberNameProperty.Index] = string.Empty;
        }
        #endregion Internal Members

        #region Object Descriptors
        /// <summary>
        /// Slot index 1; the history class repeats each descriptor privately with the same name and
        /// index.
        /// </summary>
        public static readonly PropertyDescriptor IDReportingTaskReportProperty = new PropertyDescriptor("IDReportingTaskReport", 1, false, 0);
        public static readonly PropertyDescriptor IDReportingPovProperty = new PropertyDescriptor("IDReportingPov", 2, false, 0);
        public static readonly PropertyDescriptor StartUniqueMemberNameProperty = new PropertyDescriptor("StartUniqueMemberName", 3, false, 255);
        public static readonly PropertyDescriptor StopUniqueMemberNameProperty = new PropertyDescriptor("StopUniqueMemberName", 4, true, 255);
        /// <summary>
        /// The report link descriptor is given to the type descriptor, matching the property used
        /// for parent checks.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ReportingTaskPOV", "ReportingTaskPOV", IDReportingTaskReportProperty, null);
        /// <summary>
        /// Returned by PropertyDescriptors, so any added descriptor must also appear here.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]
        {
            IDReportingTaskReportProperty, 
            IDReportingPovProperty, 
            StartUniqueMemberNameProperty, 
            StopUniqueMemberNameProperty, 
        };
        #endregion Object Descriptors
    }
    /// <summary>
    /// History collection for one ReportingTaskPOV; each entry comes from the repository factory,
    /// bound to the collection's Parent.
    /// </summary>
    public class ReportingTaskPOVHistories : HistoryCollectionBase<ReportingTaskPOVHistory>
    {
        #region Abstract methods

        protected override ReportingTaskPOVHistory CreateHistory()
        {
            return Repository.Factory.CreateReportingTaskPOVHistory(Repository, Parent);
        }

        #endregion Abstract methods
        #region Constructors
        public ReportingTaskPOVHistories()
        {
            
        }
        #endregion Constructors
    }

    /// <summary>
    /// Read-only view of the four record properties; OnAccess runs before each RawData read.
    /// </summary>
    public class ReportingTaskPOVHistory : HistoryBase
    {
        #region Constructors
        internal ReportingTaskPOVHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion Constructors
        #region IDReportingTaskReport
        public ObjectId IDReportingTaskReport
        {
            get { OnAccess(); return RawData.GetValue<ObjectId>(IDReportingTaskReportProperty); }
        }
        #endregion IDReportingTaskReport
        #region IDReportingPov
        public ObjectId IDReportingPov
        {
            get { OnAccess(); return RawData.GetValue<ObjectId>(IDReportingPovProperty); }
        }
        #endregion IDReportingPov
        #region StartUniqueMemberName
        public string StartUniqueMemberName
        {
            get { OnAccess(); return RawData.GetValue<string>(StartUniqueMemberNameProperty); }
        }
        #endregion StartUniqueMemberName
        #region StopUniqueMemberName
        public string StopUniqueMemberName
        {
            get { OnAccess(); return RawData.GetValue<string>(StopUniqueMemberNameProperty); }
        }
        #endregion StopUniqueMemberName
        #region Object Descriptors
        private static readonly PropertyDescriptor IDReportingTaskReportProperty = new PropertyDescriptor("IDReportingTaskReport", 1, false, 0);
        private static readonly PropertyDescriptor IDReportingPovProperty = new PropertyDescriptor("IDReportingPov", 2, false, 0);
        private static readonly PropertyDescriptor StartUniqueMemberNameProperty = new PropertyDescriptor("StartUniqueMemberName", 3, false, 255);
        private static readonly PropertyDescriptor StopUniqueMemberNameProperty = new PropertyDescriptor("StopUniqueMemberName", 4, true, 255);
        #endregion Object Descriptors
    }

    #region Collections
    public class ReportingTaskPOVs : DataCollectionBase<ReportingTaskPOV>
    {
        /// <summary>
        /// Finds one record by id and returns null for a null or empty id. A cached object visible
        /// to the repository's current user is returned directly. Otherwise a parentless collection
        /// initialized with the id yields the answer through GetOnlyOne, or null if the factory
        /// gives no collection.
        /// </summary>
        internal new static ReportingTaskPOV GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingTaskPOV loadedObject;
                // The current user is resolved from the repository's registration id, and the
                // cache visibility check uses that user.
                var currentUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(currentUser, id, out loadedObject, checkTypeConsistency))
                    return loadedObject;

                var reportingTaskPOVs
                    = repository.Factory.CreateReportingTaskPOVs(null, true);

                if (reportingTaskPOVs != null)
                {
                    reportingTaskPOVs.Init(id);
                    return reportingTaskPOVs.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors
        protected internal ReportingTaskPOVs(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion Constructors
        #region Public Methods
        #endregion Public Methods
        #region Enrich base class

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ReportingTaskPOV.ObjectType; }
        }

        /// <summary>
        /// The row's Id slot is converted to string and parsed into an ObjectId before the factory
        /// is asked for the instance.
        /// </summary>
        internal override ReportingTaskPOV CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());

            ReportingTaskPOV obj = Repository.Factory.CreateReportingTaskPOV(id);
            
            // An already valid object is returned unchanged, so a second load of the same row does
            // not overwrite its data; a null from the factory is returned as null.
            if (obj != null && obj.IsValid != true )
            {
                obj.InitObjectData(data, loadingType);
            }
            return obj;
        }
        #endregion Enrich base class

        /// <summary>
        /// Shorthand for Add(ObjectId) with an id from ObjectId.NewId.
        /// </summary>
        public ReportingTaskPOV Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException when the collection is read-only. Gives null and
        /// adds nothing if the factory returns null or an object that is already valid.
        /// </summary>
        public ReportingTaskPOV Add(ObjectId id)
        {
            ReportingTaskPOV dataObject = null;

            if (!IsReadOnly)
            {
                var newReportingTaskPOV = Repository.Factory.CreateReportingTaskPOV(id);

                if (newReportingTaskPOV != null && newReportingTaskPOV.IsValid != true)
                {
                    newReportingTaskPOV.InitNewObject();

                    // Going through the public setter validates the owner's Id and calls
                    // OnObjectParentChanged before AddMemberToCollection.
                    newReportingTaskPOV.IDReportingTaskReport = ParentObject.Id;

                    AddMemberToCollection(newReportingTaskPOV, true);

                    dataObject = newReportingTaskPOV;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }

            return dataObject;
        }

        /// <summary>
        /// Ignored when the collection is read-only or a refresh is requested; an object the
        /// factory returns already valid is not re-added.
        /// </summary>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // Cast, not parsed: the notification's Id slot must already hold an ObjectId,
                // whereas CreateMember parses a string.
                ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                ReportingTaskPOV newReportingTaskPOV = Repository.Factory.CreateReportingTaskPOV(id);
                if (newReportingTaskPOV != null && newReportingTaskPOV.IsValid != true )
                {
                    newReportingTaskPOV.InitObjectData(notification);

                    AddMemberToCollection(newReportingTaskPOV, true);
                }
            }
        }
        #region View Factory
        /// <summary>
        /// Each read creates a new factory over this collection.
        /// </summary>
        public ReportingTaskPOVsViewFactory ViewFactory { get { return new ReportingTaskPOVsViewFactory(this); } }

        public sealed class ReportingTaskPOVsViewFactory : CollectionViewFactory<ReportingTaskPOVs, ReportingTaskPOV>
        {
            internal ReportingTaskPOVsViewFactory(ReportingTaskPOVs collection)
                : base(collection)
            {
            }

            /// <summary>
            /// A null filter throws through ArgumentValidator. The result is a parentless
            /// collection initialized from the source collection, with the filter's string form
            /// added to CustomFilters, or null if the factory yields none.
            /// </summary>
            public ReportingTaskPOVs CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ReportingTaskPOVs collection
                    = Collection.Repository.Factory.CreateReportingTaskPOVs(null, true);

                if (collection != null)
                {
                    collection.Init(Collection);

                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Set last, so the view rejects Add with CollectionIsReadOnlyException and
                    // skips insert notifications.
                    collection.IsReadOnly = true;
                }

                return collection;
            }
        }
        #endregion View Factory
    }
    #endregion Collections
}
