/*
 * A ReportingScheduleActivity holds one run record of a reporting schedule: execution time,
 * duration, result type, message and an XML result with its definition. Every property reads and
 * writes its slot through GetValue and SetValue keyed by the descriptors in ObjectType, and most
 * setters call ValidatePropertyValue or ValidateObjectPropertyValue first. The object keeps no
 * child collections, so the child, bulk and invalidation hooks are empty and AddChildObject
 * refuses every child. Its parent is the ReportingSchedule whose id is stored in
 * IDReportingSchedule, and that link is kept current through OnObjectParentChanged. New objects
 * are seeded by InitializeDefaultValues with the current local time and a zero duration.
 */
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
    ///  Class for working with ReportingScheduleActivity objects
    /// </summary>
    public class ReportingScheduleActivity : DataObjectBase
    {
        #region Fields and constructors

        /// <summary>
        /// ReportingScheduleActivity descriptor for database object.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingScheduleActivity ObjectType = ObjectDescriptors.ReportingScheduleActivity;

        /// <summary>
        ///  Initializes a new instance of the <see cref="ReportingScheduleActivity" /> class.
        /// </summary>
        protected internal ReportingScheduleActivity()
        {
        }
        #endregion

        #region Basic information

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
            get { return 7; }
        }

        internal override int InitialLazyCapacity
        {
            get { return 1; }
        }

        internal override void Cleanup()
        {
            // Only the raw property data is invalidated, because this object has no collections of
            // its own to release.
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
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Always false, so no child object can ever be attached to an activity.
            return false;
        }

        /// <summary>
        /// Only a valid object that is checked out or new is written through UpdateData. Any other
        /// state, including an invalid object, reports success without writing anything.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        // A failed write is reported to the caller as false; throwException and
                        // immediateCheckin are passed on unchanged to UpdateData.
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

        #region Collection properties

        /// <summary>
        /// Gets Histories collection.
        /// </summary>
        /// <value>HistoryCollectionBase of ReportingScheduleActivityHistory objects</value>
        public ReportingScheduleActivityHistories History
        {
            get
            {
                // A new history collection is created on each read, so callers that need it
                // several times should keep the returned instance.
                return Repository.Factory.CreateReportingScheduleActivityHistories(Repository, this);
            }
        }

        #endregion

        #region Parent methods and parent related properties

        /// <summary>
        /// A null parent matches every activity. Otherwise the parent's Id is compared with the
        /// stored schedule id as seen by the given user: stored id A with parent A gives true,
        /// while stored B gives false.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }
            else if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingSchedule))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Reads the raw stored value for the user passed in, not for CurrentUser, before
            // handing it to ApplyParentChanges.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingSchedule));
        }

        /// <summary>
        ///  Gets or sets identification of ReportingSchedule that this ReportingScheduleActivity belongs
        ///  to.
        /// </summary>
        /// <value>
        ///  Value of ReportingSchedule identification that this ReportingScheduleActivity belongs to.
        /// </value>
        public ObjectId IDReportingSchedule
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingSchedule); }
            set
            {
            	// Validation runs before SetValue, so a rejected id is never stored and the parent
            	// link stays unchanged.
            	ValidatePropertyValue(ObjectType.Properties.IDReportingSchedule, value, "IDReportingSchedule");
                SetValue(ObjectType.Properties.IDReportingSchedule, value);
                // Called after SetValue so that the parent handling reads the newly stored id
                // rather than the old one.
                OnObjectParentChanged(CurrentUser);
            }
        }
        
        /// <summary>
        ///  Gets ReportingSchedule object that this ReportingScheduleActivity belongs to.
        /// </summary>
        /// <value>        
        ///  ReportingSchedule object instance that this ReportingScheduleActivity belongs to.
        /// </value>
        public ReportingSchedule ReportingSchedule
        {
            // GetOrSelect returns null for a null or empty id; otherwise it tries the cache for
            // the repository user and only then selects a single-object collection.
            get { return ReportingSchedules.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDReportingSchedule)); }
        }

        #endregion

        #region Property implementations

        /// <summary>
        /// Gets or sets the value of ExecutionTime property.
        /// </summary>
        /// <value>Value of the ExecutionTime property.</value>
        public DateTime ExecutionTime
        {
            get { return GetValue<DateTime>(ObjectType.Properties.ExecutionTime); }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.ExecutionTime, value, "ExecutionTime");
                SetValue(ObjectType.Properties.ExecutionTime, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of Duration property.
        /// </summary>
        /// <value>Value of the Duration property.</value>
        public double Duration
        {
            get { return GetValue<double>(ObjectType.Properties.Duration); }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.Duration, value, "Duration");
                SetValue(ObjectType.Properties.Duration, value);
            }
        }

        public EReportingScheduleResultType ScheduleResultTypeEnum
        {
            get
            {
                var objectId = GetValue<ObjectId>(ObjectType.Properties.IDScheduleResultType);
                // Only a null id gives Unknown; an empty but non-null id is still passed to
                // Convert.
                if (objectId != null)
                {
                    return ExtenderEReportingScheduleResultType.Convert(objectId);
                }
                return EReportingScheduleResultType.Unknown;
            }

            // The enum is turned into a result-type id by ExtenderEReportingScheduleResultType.Id
            // and stored directly in the same slot that ScheduleResultTypeID and
            // ScheduleResultType use.
            set { SetValue(ObjectType.Properties.IDScheduleResultType, ExtenderEReportingScheduleResultType.Id(value)); }
        }

        public ObjectId ScheduleResultTypeID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDScheduleResultType); }
            internal set { SetValue(ObjectType.Properties.IDScheduleResultType, value); }
        }

        public ReportingScheduleResultType ScheduleResultType
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDScheduleResultType);
                // A missing result type throws EmptyMemberPropertyException here, whereas the
                // XMLResultDefinition getter yields null for a missing id.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new Common.Exceptions.EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "ScheduleResultType");
                }

                return ReportingScheduleResultTypes.GetOrSelect(Repository, id);
            }

            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDScheduleResultType, value, "ScheduleResultType");
                // Only the referenced object's Id is stored; the object itself is fetched again
                // through GetOrSelect on each read of the getter.
                SetValue(ObjectType.Properties.IDScheduleResultType, value.Id);
            }
        }

        public string Message
        {
            get { return GetValue<string>(ObjectType.Properties.Message); }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.Message, value, "Message");
                SetValue(ObjectType.Properties.Message, value);
            }
        }

        public ObjectId XMLResultDefinitionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLResultDefinition); }
            internal set { SetValue(ObjectType.Properties.IDXMLResultDefinition, value); }
        }

        /// <summary>
        /// Gets or sets the value of XMLResultDefinition property.
        /// </summary>
        /// <value>Value of the XMLResultDefinition property.</value>
        public XMLType XMLResultDefinition
        {
            // Yields null when no definition id is stored, because GetOrSelect returns null for a
            // null or empty id.
            get { return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLResultDefinition)); }

            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLResultDefinition, value, "XMLResultDefinition");
                // A null definition is stored as a null id, which clears the link to any earlier
                // definition.
                ObjectId id = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDXMLResultDefinition, id);
            }
        }

        public string XMLResult
        {
            get { return GetValue<string>(ObjectType.Properties.XMLResult); }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLResult, value, "XMLResult");
                SetValue(ObjectType.Properties.XMLResult, value);
            }
        }
        #endregion

        #region Data object life cycle handling

        /// <summary>
        /// Only ExecutionTime and Duration are seeded here; DateTime.Now gives local time at the
        /// moment of creation, and every other slot keeps whatever the data list already holds.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Required property without default value.
            data[ObjectType.Properties.ExecutionTime.Index] = DateTime.Now;

            // Required property with default value.
            data[ObjectType.Properties.Duration.Index] = 0d;
        }
        #endregion
    }
}
