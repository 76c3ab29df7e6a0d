/*
 * Stores a reporting task report that hangs under a project task and owns two lazily loaded child
 * collections, ReportingTaskListviews and ReportingTaskPOVs. Each collection is created on first
 * access and selects children whose report link equals this report's Id. Invalidation, unloading,
 * insert notifications, child attachment and recursive saving are forwarded only to collections
 * that have already been loaded. The project task link is the parent key used by IsMyParent and
 * OnObjectParentChanged.
 */
using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Parent object; the two fields below stay null until the matching navigation property is
    /// first read.
    /// </summary>
    public class ReportingTaskReport : DataObjectBase
        
      
    {
        /// <summary>
        /// Cached lazy collection; Cleanup resets it to null so the next read rebuilds it.
        /// </summary>
        private ReportingTaskListviews _collReportingTaskListviews;
        private ReportingTaskPOVs _collReportingTaskPOVs;

        #region Constructors
        protected internal ReportingTaskReport()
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
        /// Three slots for two descriptors with indexes 1 and 2.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 3; }
        }

        /// <summary>
        /// Drops both cached collections before invalidating RawData, so no stale child collection
        /// survives a cleanup.
        /// </summary>
        internal override void Cleanup()
        {
            _collReportingTaskListviews = null;
            _collReportingTaskPOVs = null;
            RawData.Invalidate();
        }


        /// <summary>
        /// Only collections that are already loaded are invalidated, with the caller's flags passed
        /// through unchanged.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
                        if (_collReportingTaskPOVs != null) _collReportingTaskPOVs.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collReportingTaskListviews != null) _collReportingTaskListviews.Invalidate(recursive, keepPrivateData, invalidationType);
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
                        // Asks each loaded collection to unload its lazy properties; unloaded
                        // collections are skipped.
                        if (_collReportingTaskListviews != null)
            	_collReportingTaskListviews.UnloadLazyProperties(true);
            if (_collReportingTaskPOVs != null)
            	_collReportingTaskPOVs.UnloadLazyProperties(true);
        }

        /// <summary>
        /// Routes an insert notification to the collection whose type matches. If that collection
        /// is not loaded the notification is dropped, and the child appears when the collection is
        /// later loaded.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            if (_collReportingTaskListviews != null && notification.ObjectType.ClassTypeEquals(ReportingTaskListview.ObjectType))
                _collReportingTaskListviews.OnObjectAdded(notification);
            else if (_collReportingTaskPOVs != null && notification.ObjectType.ClassTypeEquals(ReportingTaskPOV.ObjectType))
                _collReportingTaskPOVs.OnObjectAdded(notification);
        }

        /// <summary>
        /// Returns false for unknown types. For a known type, it also returns false when the
        /// collection is not loaded and initializeCollection is false. Short-circuit evaluation
        /// keeps the property from being read, so no loading is triggered in that case.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
                        if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ReportingTaskListview.ObjectType))
                            return (_collReportingTaskListviews != null || initializeCollection) && ReportingTaskListviews.Add(dataObject);
            else if(dataObject.ObjectTypeDescriptor.ClassTypeEquals(ReportingTaskPOV.ObjectType))
                return (_collReportingTaskPOVs != null || initializeCollection) && ReportingTaskPOVs.Add(dataObject);

            return false;
        }

        /// <summary>
        /// Saves this report first when it is valid and checked out or new. Then, only when
        /// recursive, it saves the loaded POV collection and then the loaded listview collection,
        /// stopping at the first false.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                    if (!Update(throwException)) return false;

                if (recursive && _collReportingTaskPOVs != null && !_collReportingTaskPOVs.UpdateChilds(recursive, throwException)) return false;
                if (recursive && _collReportingTaskListviews != null && !_collReportingTaskListviews.UpdateChilds(recursive, throwException)) return false;
            }

            return true;
        }
        
        /// <summary>
        /// A null parent is accepted; otherwise the parent's Id is compared with the project task
        /// link read for the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
          if (parentObject == null)
            return true;

          if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDReportingTaskProperty))
            return true;
                    
          return false;
        }
        #region Navigation

        /// <summary>
        /// Raw id of the parent project task, stored under IDReportingTaskProperty.
        /// </summary>
        public ObjectId ProjectTaskID
        {
            get
            {
                return GetValue<ObjectId>(IDReportingTaskProperty);
            }

            // Writes the link directly, with no validation and no OnObjectParentChanged call,
            // unlike the ProjectTask setter.
            internal set
            {
                SetValue(IDReportingTaskProperty, value);
            }
        }

        public ProjectTask ProjectTask
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(IDReportingTaskProperty);
                // Throws EmptyMemberPropertyException instead of returning null when no project
                // task id is stored.
                if (ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectTask");
                return ProjectTasks.GetOrSelect(Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(IDReportingTaskProperty, value, "ProjectTask");
                SetValue(IDReportingTaskProperty, value.Id);
                // Called after SetValue so ApplyParentChanges sees the new project task id.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// EnsureInitialized caches what the factory lambda returns in the field.
        /// </summary>
        public ReportingTaskListviews ReportingTaskListviews
        {
            get
            {
                return EnsureInitialized(ref _collReportingTaskListviews, () =>
                {
                    ReportingTaskListviews collection = null;
                    // With a null Id the lambda returns null and no collection is built.
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateReportingTaskListviews(this, false);
                        // Selects listviews whose report link equals this report's Id, passed in
                        // its upper-case string form.
                        collection.Init(ReportingTaskListview.IDReportingTaskReportProperty, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ReportingTaskPOVs ReportingTaskPOVs
        {
            get
            {
                return EnsureInitialized(ref _collReportingTaskPOVs, () =>
                {
                    ReportingTaskPOVs collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateReportingTaskPOVs(this, false);
                        // Same selection rule as the listview collection, applied to each POV's
                        // report link.
                        collection.Init(ReportingTaskPOV.IDReportingTaskReportProperty, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        #endregion Navigation

        /// <summary>
        /// Applies the project task id, as read for the given user, as this object's parent.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDReportingTaskProperty));
        }
        #endregion Enrich base class

        #region History

        /// <summary>
        /// Each read returns a new history collection made by the factory.
        /// </summary>
        public ReportingTaskReportHistories History
        {
            get { return Repository.Factory.CreateReportingTaskReportHistories(Repository, this); }
        }

        #endregion History
        #region IDReportingTask Property Members
        #endregion IDReportingTask Property Members
        #region IDCombReport Property Members
        #endregion IDCombReport Property Members
        #region Internal Members
        /// <summary>
        /// Empty: neither stored id gets a default value.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
        #endregion Internal Members

        #region Object Descriptors
        public static readonly PropertyDescriptor IDReportingTaskProperty = new PropertyDescriptor("IDReportingTask", 1, false, 0);
        /// <summary>
        /// Declared and listed in AllDescriptors, but this class has no accessor for it;
        /// ReportingTaskReportHistory exposes it as IDCombReport.
        /// </summary>
        public static readonly PropertyDescriptor IDCombReportProperty = new PropertyDescriptor("IDCombReport", 2, false, 0);
        /// <summary>
        /// The project task link is the descriptor given to the type descriptor.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ReportingTaskReport", "ReportingTaskReport", IDReportingTaskProperty, null);
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]
        {
            IDReportingTaskProperty, 
            IDCombReportProperty, 
        };
        #endregion Object Descriptors
    }
    /// <summary>
    /// History collection for one report; CreateHistory obtains each entry from the factory, bound
    /// to Parent.
    /// </summary>
    public class ReportingTaskReportHistories : HistoryCollectionBase<ReportingTaskReportHistory>
    {
        #region Abstract methods

        protected override ReportingTaskReportHistory CreateHistory()
        {
            return Repository.Factory.CreateReportingTaskReportHistory(Repository, Parent);
        }

        #endregion Abstract methods
        #region Constructors
        public ReportingTaskReportHistories()
        {
            
        }
        #endregion Constructors
    }

    /// <summary>
    /// Read-only history view of the two id links; each getter calls OnAccess before reading
    /// RawData through its private descriptor.
    /// </summary>
    public class ReportingTaskReportHistory : HistoryBase
    {
        #region Constructors
        internal ReportingTaskReportHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion Constructors
        #region IDReportingTask
        public ObjectId IDReportingTask
        {
            get { OnAccess(); return RawData.GetValue<ObjectId>(IDReportingTaskProperty); }
        }
        #endregion IDReportingTask
        #region IDCombReport
        public ObjectId IDCombReport
        {
            get { OnAccess(); return RawData.GetValue<ObjectId>(IDCombReportProperty); }
        }
        #endregion IDCombReport
        #region Object Descriptors
        private static readonly PropertyDescriptor IDReportingTaskProperty = new PropertyDescriptor("IDReportingTask", 1, false, 0);
        private static readonly PropertyDescriptor IDCombReportProperty = new PropertyDescriptor("IDCombReport", 2, false, 0);
        #endregion Object Descriptors
    }
}
