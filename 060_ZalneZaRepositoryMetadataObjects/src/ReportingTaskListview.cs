/*
 * Stores a record that links a reporting task report to a list view number and to start and stop
 * member names. It also defines the record's read-only history entries and the collection that
 * loads, creates and filters these records. Property values live in RawData slots addressed by the
 * static PropertyDescriptor indexes, and the public accessors validate before calling SetValue.
 * The report link is the parent key: setting it calls OnObjectParentChanged, and IsMyParent tests
 * a candidate parent against it. The collection is filled from data rows, from insert
 * notifications or by Add, and a filtered view is a separate read-only collection.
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
    /// Leaf object with no child collections, so the child-related overrides below either do
    /// nothing or return false.
    /// </summary>
    public class ReportingTaskListview : DataObjectBase
    {
        #region Constructors
        protected internal ReportingTaskListview()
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
        /// Five slots, one more than the four descriptors declared at the bottom of the class,
        /// whose indexes run from 1 to 4.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 5; }
        }

        /// <summary>
        /// Only RawData is invalidated, because this object holds no child collection references to
        /// drop.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }


        /// <summary>
        /// Empty because there are no child collections to invalidate; the two empty overrides
        /// after it are empty for the same reason.
        /// </summary>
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
        /// Always returns false, so no object can be attached here as a child.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        /// <summary>
        /// Saves only when the object is valid and is either checked out or new; the recursive flag
        /// has nothing to walk here. An invalid or unchanged object reports true, and only an
        /// Update that returns false makes this return false.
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
        /// A null parent counts as a match. Otherwise the parent's Id must equal the report link,
        /// read from RawData for the given user rather than through GetValue.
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



        #endregion Navigation

        /// <summary>
        /// Hands the report link, as read for the given user, to ApplyParentChanges, so the record
        /// is placed under whichever report the stored value names.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDReportingTaskReportProperty));
        }
        #endregion Enrich base class

        #region History

        /// <summary>
        /// Each read builds a new history collection through the factory, so callers that use it
        /// more than once should keep the result.
        /// </summary>
        public ReportingTaskListviewHistories History
        {
            get { return Repository.Factory.CreateReportingTaskListviewHistories(Repository, this); }
        }

        #endregion History

        #region IDReportingTaskReport Property Members

        /// <summary>
        /// Parent key; ReportingTaskReport.ReportingTaskListviews selects its members by matching
        /// this property against the report's Id.
        /// </summary>
        public ObjectId IDReportingTaskReport
        {
            get { return GetValue<ObjectId>(IDReportingTaskReportProperty); }
            set
            {
                ValidatePropertyValue(IDReportingTaskReportProperty, value, "IDReportingTaskReport");
                SetValue(IDReportingTaskReportProperty, value);
                // Must follow SetValue, because OnObjectParentChanged reads the link back from
                // RawData; called earlier, it would apply the old parent.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Resolves the linked report on every read through ReportingTaskReports.GetOrSelect with
        /// type checking on; no reference is kept in this object.
        /// </summary>
        public ReportingTaskReport ReportingTaskReport
        {
            get
            {
                return ReportingTaskReports.GetOrSelect(Repository, GetValue<ObjectId>(IDReportingTaskReportProperty), true);
            }
        }



        #endregion IDReportingTaskReport Property Members
        #region IDListview Property Members

        /// <summary>
        /// Plain integer value; changing it triggers no parent handling, unlike the report link.
        /// </summary>
        public int IDListview
        {
            get { return GetValue<int>(IDListviewProperty); }
            set
            {
                ValidatePropertyValue(IDListviewProperty, value, "IDListview");
                SetValue(IDListviewProperty, value);
            }
        }
        #endregion IDListview Property Members
        #region StartUniqueMemberName Property Members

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
        /// Sets defaults in a new data row: IDListview becomes 0 and StartUniqueMemberName the
        /// empty string. The report link and StopUniqueMemberName are not touched here.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
                  data[IDListviewProperty.Index] = 0;
        data[StartUniqueMemberNameProperty.Index] = string.Empty;
        }
        #endregion Internal Members

        #region Object Descriptors
        /// <summary>
        /// The number is the slot index into RawData; the history class declares private
        /// descriptors with the same names and indexes.
        /// </summary>
        public static readonly PropertyDescriptor IDReportingTaskReportProperty = new PropertyDescriptor("IDReportingTaskReport", 1, false, 0);
        public static readonly PropertyDescriptor IDListviewProperty = new PropertyDescriptor("IDListview", 2, false, 0);
        public static readonly PropertyDescriptor StartUniqueMemberNameProperty = new PropertyDescriptor("StartUniqueMemberName", 3, false, 255);
        /// <summary>
        /// Differs from the start-name descriptor above only in the third constructor argument.
        /// </summary>
        public static readonly PropertyDescriptor StopUniqueMemberNameProperty = new PropertyDescriptor("StopUniqueMemberName", 4, true, 255);
        /// <summary>
        /// The report link descriptor is handed to the type descriptor; it is the same property
        /// that IsMyParent and OnObjectParentChanged read.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ReportingTaskListview", "ReportingTaskListview", IDReportingTaskReportProperty, null);
        /// <summary>
        /// PropertyDescriptors returns this array, so every new descriptor must be listed here too.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]
        {
            IDReportingTaskReportProperty, 
            IDListviewProperty, 
            StartUniqueMemberNameProperty, 
            StopUniqueMemberNameProperty, 
        };
        #endregion Object Descriptors
    }
    /// <summary>
    /// History collection for one ReportingTaskListview; CreateHistory makes each entry through the
    /// repository factory, bound to the collection's Parent.
    /// </summary>
    public class ReportingTaskListviewHistories : HistoryCollectionBase<ReportingTaskListviewHistory>
    {
        #region Abstract methods

        protected override ReportingTaskListviewHistory CreateHistory()
        {
            return Repository.Factory.CreateReportingTaskListviewHistory(Repository, Parent);
        }

        #endregion Abstract methods
        #region Constructors
        public ReportingTaskListviewHistories()
        {
            
        }
        #endregion Constructors
    }

    /// <summary>
    /// Read-only view of the four record properties at some point in history; every getter calls
    /// OnAccess before reading RawData.
    /// </summary>
    public class ReportingTaskListviewHistory : HistoryBase
    {
        #region Constructors
        internal ReportingTaskListviewHistory(DataObjectBase parent)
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
        #region IDListview
        public int IDListview
        {
            get { OnAccess(); return RawData.GetValue<int>(IDListviewProperty); }
        }
        #endregion IDListview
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
        private static readonly PropertyDescriptor IDListviewProperty = new PropertyDescriptor("IDListview", 2, false, 0);
        private static readonly PropertyDescriptor StartUniqueMemberNameProperty = new PropertyDescriptor("StartUniqueMemberName", 3, false, 255);
        private static readonly PropertyDescriptor StopUniqueMemberNameProperty = new PropertyDescriptor("StopUniqueMemberName", 4, true, 255);
        #endregion Object Descriptors
    }

    #region Collections
    public class ReportingTaskListviews : DataCollectionBase<ReportingTaskListview>
    {
        /// <summary>
        /// Finds one record by id. A null or empty id gives null at once, and a cached object
        /// visible to the repository's current user is returned as is. Otherwise a parentless
        /// collection is initialized with the id and GetOnlyOne supplies the result. `new` hides
        /// the base class method of the same name.
        /// </summary>
        internal new static ReportingTaskListview GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingTaskListview loadedObject;
                // The user is resolved per repository registration, and the cache lookup judges
                // visibility for that user.
                var currentUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(currentUser, id, out loadedObject, checkTypeConsistency))
                    return loadedObject;

                // Also returns null when the factory yields no collection.
                var reportingTaskListviews
                    = repository.Factory.CreateReportingTaskListviews(null, true);

                if (reportingTaskListviews != null)
                {
                    reportingTaskListviews.Init(id);
                    return reportingTaskListviews.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors
        protected internal ReportingTaskListviews(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion Constructors
        #region Public Methods
        #endregion Public Methods
        #region Enrich base class

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ReportingTaskListview.ObjectType; }
        }

        /// <summary>
        /// Builds a member from a loaded data row: the id is parsed from the string form of the
        /// row's Id slot, and the factory supplies the instance.
        /// </summary>
        internal override ReportingTaskListview CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());

            ReportingTaskListview obj = Repository.Factory.CreateReportingTaskListview(id);
            
            // An object that is already valid keeps its data and ignores the row; only a non-valid
            // one is filled. The instance is returned either way, or null if the factory gave
            // none.
            if (obj != null && obj.IsValid != true )
            {
                obj.InitObjectData(data, loadingType);
            }
            return obj;
        }
        #endregion Enrich base class

        /// <summary>
        /// Same as Add(ObjectId) with a fresh id from ObjectId.NewId.
        /// </summary>
        public ReportingTaskListview Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection, for example a filtered
        /// view. It returns null, adding nothing, when the factory yields null or an already valid
        /// object.
        /// </summary>
        public ReportingTaskListview Add(ObjectId id)
        {
            ReportingTaskListview dataObject = null;

            if (!IsReadOnly)
            {
                var newReportingTaskListview = Repository.Factory.CreateReportingTaskListview(id);

                if (newReportingTaskListview != null && newReportingTaskListview.IsValid != true)
                {
                    newReportingTaskListview.InitNewObject();

                    // Uses the public setter, so the owner's Id is validated and
                    // OnObjectParentChanged runs before the record joins the collection.
                    newReportingTaskListview.IDReportingTaskReport = ParentObject.Id;

                    AddMemberToCollection(newReportingTaskListview, true);

                    dataObject = newReportingTaskListview;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }

            return dataObject;
        }

        /// <summary>
        /// Adds a record announced by an insert notification. It is ignored by read-only
        /// collections and by collections with a refresh requested, and an object that is already
        /// valid is not added again.
        /// </summary>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The notification data is indexed like a data row, but the Id slot is cast to
                // ObjectId rather than parsed from a string as in CreateMember, so it must already
                // hold an ObjectId.
                ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                ReportingTaskListview newReportingTaskListview = Repository.Factory.CreateReportingTaskListview(id);
                if (newReportingTaskListview != null && newReportingTaskListview.IsValid != true )
                {
                    newReportingTaskListview.InitObjectData(notification);

                    AddMemberToCollection(newReportingTaskListview, true);
                }
            }
        }
        #region View Factory
        /// <summary>
        /// A new factory wrapping this collection is created on every read.
        /// </summary>
        public ReportingTaskListviewsViewFactory ViewFactory { get { return new ReportingTaskListviewsViewFactory(this); } }

        public sealed class ReportingTaskListviewsViewFactory : CollectionViewFactory<ReportingTaskListviews, ReportingTaskListview>
        {
            internal ReportingTaskListviewsViewFactory(ReportingTaskListviews collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Throws through ArgumentValidator on a null filter. It returns null if the factory
            /// gives no collection; otherwise it returns a parentless collection initialized from
            /// the source collection with the filter's string form added as a custom filter.
            /// </summary>
            public ReportingTaskListviews CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ReportingTaskListviews collection
                    = Collection.Repository.Factory.CreateReportingTaskListviews(null, true);

                if (collection != null)
                {
                    collection.Init(Collection);

                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Making the view read-only means Add throws on it and OnObjectAdded ignores
                    // inserts for it.
                    collection.IsReadOnly = true;
                }

                return collection;
            }
        }
        #endregion View Factory
    }
    #endregion Collections
}
