using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingSchedule : DataObjectPermissionsBase
    {
        private ReportingScheduleActivitys _collReportingScheduleActivitys;

        #region BusinessProperties
        /// <summary>
        /// Gets or sets the <see cref="ReportingBook"/> parent of the current object.
        /// </summary>
        /// <value>The <see cref="ReportingBook"/> parent.</value>
        public ReportingBook ReportingBook
        {
            get
            {
                // The stored id goes straight to the lookup, even when no book has been assigned.
                // What comes back for a null id is up to ReportingBooks.GetOrSelect.
                var id = GetValue<ObjectId>(ObjectType.Properties.IDReportingBook);
                return ReportingBooks.GetOrSelect(Repository, id, true);
            }
            set
            {
                if (value != null)
                {
                    // Reference equality is required, not just an equal registration. A book
                    // loaded through a different repository instance is rejected even if it points
                    // at the same store.
                    if (object.ReferenceEquals(Repository, value.Repository))
                    {
                        SetValue(ObjectType.Properties.IDReportingBook, value.Id);
                    }
                    else
                    {
                        // Both registration ids are put in the exception, so the mismatch can be
                        // traced to the two repositories involved.
                        throw new InconsistentMemberPropertyException(this.GetType(), InconsistentMemberPropertyException.Property.Root, ObjectType, Repository.Registration.Id, value.Repository.Registration.Id);
                    }
                }
                else
                {
                    // Assigning null clears the link to the book instead of throwing.
                    SetValue(ObjectType.Properties.IDReportingBook, null);
                }
            }
        }

        /// <summary>
        /// Gets the first activity for the current <see cref="ReportingSchedule"/>.
        /// </summary>
        /// <value>The <see cref="ReportingScheduleActivity"/> object.</value>
        public ReportingScheduleActivity FirstActivity
        {
            get
            {
                // An unsaved schedule has no stored id, so it cannot have activities yet and the
                // property returns null without querying the database.
                if (Id != null && Id != ObjectId.Empty)
                {
                    // The third argument selects the end of the activity list. True here asks for
                    // the first activity, and LastActivity passes false for the last one.
                    // SingleRow means only that one record comes back.
                    var data = Repository.Data.SelectReportingScheduleActivity(ObjectDescriptors.ReportingScheduleActivity, Id, true, DataLoadingType.FullLoading, DataReturnType.SingleRow);
                    if (data != null)
                    {
                        // The activity is resolved through the factory by the id read from the
                        // row, so an instance already held by the repository is reused instead of
                        // being duplicated.
                        var result = Repository.Factory.CreateReportingScheduleActivity(new ObjectId(data[ObjectType.Properties.Id.Index].ToString()));
                        // Row data is applied only when the instance is not yet valid. This keeps
                        // an already loaded activity, including any unsaved edits, from being
                        // overwritten by the fresh row. The object is marked as Partial, so
                        // properties outside this row stay lazy.
                        if (result != null && !result.IsValid)
                        {
                            result.InitObjectData(data, DataLoadingType.Partial);
                        }
                        return result;
                    }
                }

                // Null covers two cases: the schedule has not been saved, or it has no activity
                // rows.
                return null;
            }
        }

        /// <summary>
        /// Gets the last activity for the current <see cref="ReportingSchedule"/>.
        /// </summary>
        /// <value>The <see cref="ReportingScheduleActivity"/> object.</value>
        public ReportingScheduleActivity LastActivity
        {
            get
            {
                // This mirrors FirstActivity. An unsaved schedule yields null without a database
                // call.
                if (Id != null && Id != ObjectId.Empty)
                {
                    // False selects the opposite end from FirstActivity, which gives the last
                    // activity.
                    var data = Repository.Data.SelectReportingScheduleActivity(ObjectDescriptors.ReportingScheduleActivity, Id, false, DataLoadingType.FullLoading, DataReturnType.SingleRow);
                    if (data != null)
                    {
                        var result = Repository.Factory.CreateReportingScheduleActivity(new ObjectId(data[ObjectType.Properties.Id.Index].ToString()));
                        // As in FirstActivity, an instance that is already valid keeps its current
                        // data, and only a fresh one is filled from the row.
                        if (result != null && !result.IsValid)
                        {
                            result.InitObjectData(data, DataLoadingType.Partial);
                        }
                        return result;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Creates the schedule activity.
        /// </summary>
        /// <returns>The <see cref="ReportingScheduleActivity"/> object.</returns>
        public ReportingScheduleActivity CreateScheduleActivity()
        {
            // This builds a separate collection through the factory with the flag set to true,
            // instead of going through the ReportingScheduleActivitys property. Creating an
            // activity therefore does not force the cached child collection to be initialized.
            var activityCollection = this.Repository.Factory.CreateReportingScheduleActivitys(this, true);
            // The new activity comes from the collection's Add, so it is tied to this schedule
            // rather than created detached.
            return activityCollection.Add();
		}

        /// <summary>
        /// Deletes the schedule activities.
        /// </summary>
        /// <param name="maxActivities">The max activities.</param>
        public void DeleteScheduleActivities(int maxActivities)
        {
            try
            {
                // maxActivities is passed to the data layer exactly as given. This method does no
                // range check on zero or negative values, so the data layer decides how those are
                // treated.
                Repository.Data.DropScheduleActivities(this.Id, maxActivities);
            }
            catch (RepositoryDatabaseException e)
            {
                // Database failures are not rethrown directly. They go to the repository's handler
                // together with this schedule's type and id, so the error can be reported against
                // this object.
                Repository.Handle(e, ObjectType, this.Id, true);
            }
        }
        #endregion

        #region Overriden
        /// <summary>
        /// Gets the inherited privileges based on <see cref="ObjectType"/>.
        /// </summary>
        /// <value>The inherited privileges based on <see cref="ObjectType"/>.</value>
        public override IEnumerable<ObjectId> InheritedPermissions
        {
            // Only the object-level permission type is inherited, which matches the single type
            // returned by GetPermissionTypes.
            get { return GetCurrentPermissions(PermissionTypeID.ObjectPermission); }
        }

        internal override System.Collections.Generic.IEnumerable<ObjectId> GetPermissionTypes()
        {
            // This schedule exposes exactly one permission type. InheritedPermissions queries the
            // same one.
            return new List<ObjectId> { PermissionTypeID.ObjectPermission };
        }
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal ReportingSchedule()
            : base()
        { }

        /// <summary>
        /// Returns the object type.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }
		
		#region Object Members Handling
        internal override int InitialCapacity
        {
            get { return 23; }
        }
        internal override int InitialLazyCapacity
        {
            get { return 2; }
        }

        internal override void Cleanup()
        {
            // To not influence the GC!
            _collReportingScheduleActivitys = null;

            // Invalidating the raw data forces a reload if this object is used again after
            // cleanup.
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // A collection that was never loaded has nothing cached, so there is nothing to
            // invalidate.
            if (_collReportingScheduleActivitys != null)
            {
                _collReportingScheduleActivitys.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            // Lazy child properties are unloaded only when the activity collection has been
            // created. Accessing the property here would load it just to unload it.
            if (_collReportingScheduleActivitys != null)
            {
                _collReportingScheduleActivitys.UnloadLazyProperties(true);
            }
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var type = notification.ObjectTypePacket.Unwrap();

            // Insert notifications are forwarded only to a collection that already exists. A
            // collection created later loads the new row itself, so skipping the notification here
            // loses nothing.
            if (_collReportingScheduleActivitys != null && type.Equals(ObjectDescriptors.ReportingScheduleActivity))
            {
                _collReportingScheduleActivitys.OnObjectAdded(notification);
            }
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            if (_collReportingScheduleActivitys != null && childObjectType.Equals(ObjectDescriptors.ReportingScheduleActivity))
            {
                // A bulk insert reports no individual rows, so the collection is invalidated and
                // re-reads on next use. It is not recursive, and private data is kept.
                _collReportingScheduleActivitys.Invalidate(false, true, InvalidationType.Normal);
            }
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objType = dataObject.GetObjectType();

            if (objType.Equals(ObjectDescriptors.ReportingScheduleActivity))
            {
                // When the collection is not loaded and initializeCollection is false, the add is
                // refused and false is returned. Otherwise the property getter creates the
                // collection as needed.
                if (_collReportingScheduleActivitys != null || initializeCollection)
                    return ReportingScheduleActivitys.Add(dataObject);
            }
            // False also covers every child type other than ReportingScheduleActivity.
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object writes nothing, not even its children, but still reports success.
            if (IsValid)
            {
                // Own data is written only when the object is checked out or new. An unchanged,
                // checked-in schedule goes straight to its children.
                if (IsCheckedout || IsNew)
                {
                    // If this object's own write fails, the children are never updated, which
                    // keeps the order parent first, then children.
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }

                if (recursive)
                {
                    // Only an activity collection that has been loaded can hold pending changes,
                    // so an unloaded one is not created just to save it.
                    if (_collReportingScheduleActivitys != null)
                    {
                        // The first child failure stops the update and returns false. Children
                        // already written stay written.
                        if (!_collReportingScheduleActivitys.UpdateChilds(recursive, throwException, immediateCheckin))
                            return false;
                    }
                }
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is accepted as a match.
            if (parentObject == null) return true;

            // Either of the two parent links counts. The values are read per user, so pending
            // changes made by that user decide the answer.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReporting)) return true;            

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingBook)) return true;            

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Both parent ids are applied, first the Reporting link and then the book link. A
            // schedule may hang under either parent.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReporting));
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingBook));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // The collection is touched only when the bulk payload contains activity data.
            // Touching the property creates the collection as a side effect.
            if (bulkData.ContainsKey(ReportingScheduleActivity.ObjectType))
            {
                this.ReportingScheduleActivitys.LoadDataFromBulk(bulkData);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Repository.Metadata.Objects.Class.ReportingSchedule.ReportingScheduleHistories instance associated with current Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Metadata.Objects.Class.ReportingSchedule.ReportingScheduleHistories.</value>
        [DebuggerHidden()]
        public ReportingScheduleHistories History
        {
            // Every access creates a new histories object through the factory. Callers that use it
            // repeatedly should hold on to one instance.
            get { return Repository.Factory.CreateReportingScheduleHistories(this.Repository, this); }
        }

        /// <summary>
        /// Gets or sets the Id of the Repository.Metadata.Objects.Class.Reporting which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Common.Metadata.Class.ObjectDescriptor of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        /// <exception cref="Repository.Exceptions.EmptyMemberPropertyException">value is Empty.</exception>
        [DebuggerHidden()]
        public ObjectId IDReporting
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDReporting); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDReporting, value, "IDReporting");
                SetValue(ObjectType.Properties.IDReporting, value);
                // Parents are re-applied after SetValue, so OnObjectParentChanged reads the new
                // id.
                OnObjectParentChanged(this.CurrentUser);
            }
        }

        /// <summary>
        /// Gets the Repository.Metadata.Objects.Class.Reporting which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Metadata.Objects.Class.Reporting of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public Reporting Reporting
        {
            get { return Reportings.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDReporting), true); }
        }

        /// <summary>
        /// Gets or sets the Id of the Repository.Metadata.Objects.Class.AuthorizationObject which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Common.Metadata.Class.ObjectDescriptor of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public ObjectId AuthorizationObjectID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
            internal set { SetValue(ObjectType.Properties.IDAuthorizationObject, value); }
        }

        /// <summary>
        /// Gets or sets the Repository.Metadata.Objects.Class.AuthorizationObject which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Metadata.Objects.Class.AuthorizationObject of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        /// <exception cref="Repository.Exceptions.EmptyMemberPropertyException">value is Empty.</exception>
        [DebuggerHidden()]
        public AuthorizationObject AuthorizationObject
        {
            get 
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
                // A missing AuthorizationObject id throws instead of returning null. Check
                // AuthorizationObjectID first when the value may be unset.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "AuthorizationObject");
                }
                return AuthorizationObjects.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                // value.Id is read only after validation. A null value would fail on this line if
                // the validation let it through.
                SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets the Id of the Repository.Metadata.Objects.Class.ProjectNameSharedString which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Common.Metadata.Class.ObjectDescriptor of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public ObjectId ProjectNameSharedStringID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString); }
            internal set { SetValue(ObjectType.Properties.IDProjectNameSharedString, value); }
        }

        /// <summary>
        /// Gets or sets the Repository.Metadata.Objects.Class.ProjectNameSharedString which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Metadata.Objects.Class.ProjectNameSharedString of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public ProjectSharedString ProjectNameSharedString
        {
            get { return ProjectSharedStrings.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectNameSharedString, value, "ProjectNameSharedString");
                // Null is allowed here and clears the shared string link. This differs from
                // AuthorizationObject, whose setter requires a value.
                ObjectId id = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectNameSharedString, id);
            }
        }

        /// <summary>
        /// Gets or sets the description of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The description of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        /// <exception cref="Repository.Exceptions.EmptyMemberPropertyException">value is Empty.</exception>
        [DebuggerHidden()]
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
        /// Gets or sets a value indicating whether the current ReportingSchedule is enabled.
        /// </summary>
        /// <value><c>true</c> if the Repository.Metadata.Objects.Class.ReportingSchedule is enabled; otherwise, <c>false</c>.</value>
        [DebuggerHidden()]
        public bool IsEnabled
        {
            get { return GetValue<bool>(ObjectType.Properties.IsEnabled); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsEnabled, value, "IsEnabled");
                SetValue(ObjectType.Properties.IsEnabled, value);
            }
        }

        /// <summary>
        /// Gets or sets the logging level of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The logging level of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        [DebuggerHidden()]
        public int LoggingLevel
        {
            get { return GetValue<int>(ObjectType.Properties.LoggingLevel); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.LoggingLevel, value, "LoggingLevel");
                SetValue(ObjectType.Properties.LoggingLevel, value);
            }
        }

        /// <summary>
        /// Gets or sets the Repository.Metadata.Objects.Enums.EReportingScheduleDeliveryType of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Metadata.Objects.Enums.EReportingScheduleDeliveryType of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public EReportingScheduleDeliveryType ScheduleDeliveryTypeEnum
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDScheduleDeliveryType);
				// Only a null id maps to Unknown. An empty id is handed to Convert unchanged.
				if (id != null)
					return ExtenderEReportingScheduleDeliveryType.Convert(id);
				else
					return EReportingScheduleDeliveryType.Unknown;
            }
            set
            {
                // The enum is turned back into the delivery type id, so this setter and
                // ScheduleDeliveryTypeID change the same stored value.
                SetValue(ObjectType.Properties.IDScheduleDeliveryType, ExtenderEReportingScheduleDeliveryType.Id(value));
            }
        }
		
        /// <summary>
        /// Gets or sets the Id of the Repository.Metadata.Objects.Class.ReportingScheduleDeliveryType which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Common.Metadata.Class.ObjectDescriptor of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public ObjectId ScheduleDeliveryTypeID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDScheduleDeliveryType); }
            internal set { SetValue(ObjectType.Properties.IDScheduleDeliveryType, value); }
        }

        /// <summary>
        /// Gets or sets the Repository.Metadata.Objects.Class.ReportingScheduleDeliveryType which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Metadata.Objects.Class.ReportingScheduleDeliveryType of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        /// <exception cref="Repository.Exceptions.EmptyMemberPropertyException">value is Empty.</exception>
        [DebuggerHidden()]
        public ReportingScheduleDeliveryType ScheduleDeliveryType
        {
            get 
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDScheduleDeliveryType);
                // A missing delivery type throws. ScheduleDeliveryTypeEnum reports Unknown for a
                // null id instead.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "ScheduleDeliveryType");
                }
                return ReportingScheduleDeliveryTypes.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDScheduleDeliveryType, value, "ScheduleDeliveryType");
                SetValue(ObjectType.Properties.IDScheduleDeliveryType, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets the Repository.Metadata.Objects.Enums.EReportingScheduleFormatType of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Metadata.Objects.Enums.EReportingScheduleFormatType of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public EReportingScheduleFormatType ScheduleFormatTypeEnum
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDScheduleFormatType);
				// This works the same way as the delivery type: null gives Unknown, and any other
				// id goes through Convert.
				if (id != null)
					return ExtenderEReportingScheduleFormatType.Convert(id);
				else
					return EReportingScheduleFormatType.Unknown;
            }
            set
            {
                SetValue(ObjectType.Properties.IDScheduleFormatType, ExtenderEReportingScheduleFormatType.Id(value));
            }
        }
		
        /// <summary>
        /// Gets or sets the Id of the Repository.Metadata.Objects.Class.ReportingScheduleFormatType which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Common.Metadata.Class.ObjectDescriptor of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public ObjectId ScheduleFormatTypeID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDScheduleFormatType); }
            internal set { SetValue(ObjectType.Properties.IDScheduleFormatType, value); }
        }

        /// <summary>
        /// Gets or sets the Repository.Metadata.Objects.Class.ReportingScheduleFormatType which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Metadata.Objects.Class.ReportingScheduleFormatType of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        /// <exception cref="Repository.Exceptions.EmptyMemberPropertyException">value is Empty.</exception>
        [DebuggerHidden()]
        public ReportingScheduleFormatType ScheduleFormatType
        {
            get 
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDScheduleFormatType);
                // A missing format type throws, while ScheduleFormatTypeEnum returns Unknown for a
                // null id.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "ScheduleFormatType");
                }
                return ReportingScheduleFormatTypes.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDScheduleFormatType, value, "ScheduleFormatType");
                SetValue(ObjectType.Properties.IDScheduleFormatType, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets the Id of the Repository.Metadata.Objects.Class.ReportingBook which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Common.Metadata.Class.ObjectDescriptor of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        /// <exception cref="Repository.Exceptions.EmptyMemberPropertyException">value is Empty.</exception>
        [DebuggerHidden()]
        public ObjectId IDReportingBook
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingBook); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDReportingBook, value, "IDReportingBook");
                SetValue(ObjectType.Properties.IDReportingBook, value);
                // As with IDReporting, parents are re-applied after the value is stored, so the
                // new book id is the one used.
                OnObjectParentChanged(this.CurrentUser);
            }
        }

		/// <summary>
        /// Gets or sets the Id of the Repository.Metadata.Objects.Class.SSOType which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Common.Metadata.Class.ObjectDescriptor of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        /// <exception cref="Repository.Exceptions.EmptyMemberPropertyException">value is Empty.</exception>
        [DebuggerHidden()]
        public ObjectId RunAsSSOType
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.RunAsSSOType); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.RunAsSSOType, value, "RunAsSSOType");
                SetValue(ObjectType.Properties.RunAsSSOType, value);
            }
        }

        /// <summary>
        /// Gets or sets the runAsUserName property of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The runAsUserName property of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        /// <exception cref="Repository.Exceptions.EmptyMemberPropertyException">value is Empty.</exception>
        [DebuggerHidden()]
        public string RunAsUserName
        {
            get { return GetValue<string>(ObjectType.Properties.RunAsUserName); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.RunAsUserName, value, "RunAsUserName");
                SetValue(ObjectType.Properties.RunAsUserName, value);
            }
        }

        /// <summary>
        /// Gets or sets the runAsUserPassword property of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The runAsUserPassword property of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        /// <exception cref="Repository.Exceptions.EmptyMemberPropertyException">value is Empty.</exception>
        [DebuggerHidden()]
        public string RunAsUserPassword
        {
            get { return GetValue<string>(ObjectType.Properties.RunAsUserPassword); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.RunAsUserPassword, value, "RunAsUserPassword");
                SetValue(ObjectType.Properties.RunAsUserPassword, value);
            }
        }

        /// <summary>
        /// Gets or sets the schedule property of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The schedule property of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        /// <exception cref="Repository.Exceptions.EmptyMemberPropertyException">value is Empty.</exception>
        [DebuggerHidden()]
        public string Schedule
        {
            get { return GetValue<string>(ObjectType.Properties.Schedule); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Schedule, value, "Schedule");
                SetValue(ObjectType.Properties.Schedule, value);
            }
        }

        /// <summary>
        /// Gets or sets the startTime property of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The startTime property of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public DateTime? StartTime
        {
            get { return GetValue<DateTime?>(ObjectType.Properties.StartTime); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.StartTime, value, "StartTime");
                SetValue(ObjectType.Properties.StartTime, value);
            }
        }

        /// <summary>
        /// Gets or sets the endTime property of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The endTime property of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public DateTime? EndTime
        {
            get { return GetValue<DateTime?>(ObjectType.Properties.EndTime); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.EndTime, value, "EndTime");
                SetValue(ObjectType.Properties.EndTime, value);
            }
        }

		
        /// <summary>
        /// Gets or sets the Id of the Repository.Metadata.Objects.Class.XMLType which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Common.Metadata.Class.ObjectDescriptor of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public ObjectId XMLDeliveryDefinitionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLDeliveryDefinition); }
            internal set { SetValue(ObjectType.Properties.IDXMLDeliveryDefinition, value); }
        }

        /// <summary>
        /// Gets or sets the Repository.Metadata.Objects.Class.XMLType which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Metadata.Objects.Class.XMLType of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public XMLType XMLDeliveryDefinition
        {
            get { return XMLTypes.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLDeliveryDefinition), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLDeliveryDefinition, value, "XMLDeliveryDefinition");
                // Null clears the delivery definition link instead of throwing.
                ObjectId id = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDXMLDeliveryDefinition, id);
            }
        }

        /// <summary>
        /// Gets or sets the Id of the Repository.Metadata.Objects.Class.XMLType which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Common.Metadata.Class.ObjectDescriptor of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public ObjectId XMLNotificationDefinitionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLNotificationDefinition); }
            internal set { SetValue(ObjectType.Properties.IDXMLNotificationDefinition, value); }
        }

        /// <summary>
        /// Gets or sets the Repository.Metadata.Objects.Class.XMLType which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Metadata.Objects.Class.XMLType of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public XMLType XMLNotificationDefinition
        {
            get { return XMLTypes.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLNotificationDefinition), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLNotificationDefinition, value, "XMLNotificationDefinition");
                // Null clears the notification definition link.
                ObjectId id = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDXMLNotificationDefinition, id);
            }
        }

        /// <summary>
        /// Gets or sets the timeZone property of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The timeZone property of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public int? TimeZone
        {
            get { return GetValue<int?>(ObjectType.Properties.TimeZone); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.TimeZone, value, "TimeZone");
                SetValue(ObjectType.Properties.TimeZone, value);
            }
        }

        /// <summary>
        /// Gets or sets the Id of the Repository.Metadata.Objects.Class.ProjectDescSharedString which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Common.Metadata.Class.ObjectDescriptor of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public ObjectId ProjectDescSharedStringID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString); }
            internal set { SetValue(ObjectType.Properties.IDProjectDescSharedString, value); }
        }

        /// <summary>
        /// Gets or sets the Repository.Metadata.Objects.Class.ProjectDescSharedString which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Metadata.Objects.Class.ProjectDescSharedString of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public ProjectSharedString ProjectDescSharedString
        {
            get { return ProjectSharedStrings.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectDescSharedString, value, "ProjectDescSharedString");
                // Null clears the description shared string link.
                ObjectId id = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectDescSharedString, id);
            }
        }

        /// <summary>
        /// Gets or sets the Id of the Repository.Metadata.Objects.Class.ProjectContent which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Common.Metadata.Class.ObjectDescriptor of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public ObjectId ProjectContentID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
            internal set { SetValue(ObjectType.Properties.IDProjectContent, value); }
        }

        /// <summary>
        /// Gets or sets the Repository.Metadata.Objects.Class.ProjectContent which owns this Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The Repository.Metadata.Objects.Class.ProjectContent of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public ProjectContent ProjectContent
        {
            get { return ProjectContents.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true); }
            set 
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // Null clears the content link, so ContentSetting may then be built without
                // content.
                ObjectId id = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, id);
            }
        }

        /// <summary>
        /// Gets or sets state of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The state of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        [DebuggerHidden()]
        public ProjectContentState ProjectContentState
        {
            // The state is stored as an int and cast back. The getter does no range check, so an
            // undefined stored value comes back as an unnamed enum value.
            get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
            set
            {
                // The int form is validated, the same value that is stored.
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>
        /// Gets or sets the Repository.Metadata.Objects.Class.ReportingSchedule.IsProjectContentProtected property.
        /// </summary>
        /// <value>The Repository.Metadata.Objects.Class.ReportingSchedule.IsProjectContentProtected property.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        [DebuggerHidden()]
        public bool IsProjectContentProtected
        {
            get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

        /// <summary>
        /// Gets or sets the xmlDelivery property of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The xmlDelivery property of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        /// <exception cref="Repository.Exceptions.EmptyMemberPropertyException">value is Empty.</exception>
        [DebuggerHidden()]
        public string XMLDelivery
        {
            get { return GetValue<string>(ObjectType.Properties.XMLDelivery); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLDelivery, value, "XMLDelivery");
                SetValue(ObjectType.Properties.XMLDelivery, value);
            }
        }

        /// <summary>
        /// Gets or sets the xmlNotification property of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        /// <value>The xmlNotification property of the Repository.Metadata.Objects.Class.ReportingSchedule.</value>
        /// <exception cref="System.ArgumentNullException">value is null.</exception>
        /// <exception cref="Repository.Exceptions.EmptyMemberPropertyException">value is Empty.</exception>
        [DebuggerHidden()]
        public string XMLNotification
        {
            get { return GetValue<string>(ObjectType.Properties.XMLNotification); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLNotification, value, "XMLNotification");
                SetValue(ObjectType.Properties.XMLNotification, value);
            }
        }

        /// <summary>
        /// Gets the content setting.
        /// </summary>
        /// <value>The content setting.</value>
        internal override ContentObjectSetting ContentSetting
        {
            // A new setting object is built on every call from the current values. Changes made to
            // it are not written back to this schedule.
            get { return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, IsProjectContentProtected); }
        }

        /// <summary>
        /// Gets all underlying <see cref="ReportingScheduleActivity"/>in a <see cref="ReportingScheduleActivitys"/> object.
        /// </summary>
        /// <value>The <see cref="ReportingScheduleActivity"/> object collection.</value>
        [DebuggerHidden()]
        public ReportingScheduleActivitys ReportingScheduleActivitys
        {
            // The collection is created once and then cached in the field. Cleanup clears that
            // field.
            get { return EnsureInitialized<ReportingScheduleActivitys>(ref _collReportingScheduleActivitys, () =>
                            {
                                ReportingScheduleActivitys tmpCollReportingScheduleActivitys = null;
                                // Without an id there are no activities to filter by, so the
                                // factory returns null. Callers of this property must handle a
                                // null collection for an unsaved schedule.
                                if (this.Id != null)
                                {
                                    tmpCollReportingScheduleActivitys = this.Repository.Factory.CreateReportingScheduleActivitys(this, false);
                                    // The collection inherits the partial-loading state, so
                                    // children of a partially loaded schedule are loaded the same
                                    // way.
                                    tmpCollReportingScheduleActivitys.IsPartiallyLoaded = this.IsPartiallyLoaded;
									// Activities are filtered by this schedule's id, written as an
									// upper-case string. The filter key keeps that form.
									tmpCollReportingScheduleActivitys.Init(ReportingScheduleActivity.ObjectType.Properties.IDReportingSchedule, this.Id.ToString().ToUpper());
                                }
                                return tmpCollReportingScheduleActivitys;
                            }); }
        }
        #endregion
	            
        internal override void InitializeDefaultValues(ArrayList data)
        {
                        // These defaults are set on new objects, so a fresh schedule starts
                        // disabled. It has logging level 0, content state 0 and unprotected
                        // content until values are assigned.
                        data[ObjectType.Properties.IsEnabled.Index] = false;
                        data[ObjectType.Properties.LoggingLevel.Index] = 0;
                        data[ObjectType.Properties.ProjectContentState.Index] = 0;
                        data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        /// <summary>
        /// Gets the ObjectDescriptor of the Repository.Metadata.Objects.Class.ReportingSchedule.
        /// </summary>
        public static readonly ObjectDescriptorClasses.ReportingSchedule ObjectType = ObjectDescriptors.ReportingSchedule;

    }
}
