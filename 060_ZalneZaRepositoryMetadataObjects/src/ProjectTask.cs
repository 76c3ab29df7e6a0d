/*
 * Holds one project task record: name, description, start time, period, weekday list, XML and an
 * XML definition reference. Each value is read and written through GetValue/SetValue, keyed by the
 * static PropertyDescriptor fields at the bottom, and AllDescriptors gives their order to the base
 * class. Two child collections, task users and reporting task reports, are built on first read and
 * cached in private fields. The lifecycle overrides (cleanup, invalidation, unloading, insert
 * notifications, adding and saving) act on a collection only if it already exists, so they never
 * create one. The parent link is IDProject, and its setter passes the new project id on to parent
 * handling.
 */
using System;
using System.Collections;
using System.Linq;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This class represents an ORM object.
    /// </summary>
    public class ProjectTask
        : DataObjectBase
    {
        #region Fields

        /// <summary>
        /// Cached users collection: null until the ProjectTaskUsers property is first read, and
        /// reset to null by Cleanup. The overrides below null-check this field rather than reading
        /// the property, because reading the property would create the collection.
        /// </summary>
        private ProjectTaskUsers _collProjectTaskUsers;
        /// <summary>
        /// Cached reports collection, with the same lifecycle as _collProjectTaskUsers: the
        /// ReportingTaskReports property fills it, and Cleanup clears it.
        /// </summary>
        private ReportingTaskReports _collReportingTaskReports;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectTask"/> class.
        /// </summary>
        protected internal ProjectTask()
        {
        }

        #endregion Constructors

        #region Properties

        #region Public properties

        /// <inheritdoc />
        public override string IdentificationName
        {
            get
            {
                // The identification name is the stored Name. For a task just set up by
                // InitializeDefaultValues this is the empty string until Name is assigned.
                return GetValue<string>(NameProperty);
            }
        }

        #endregion Public properties

        #region Internal properties

        /// <inheritdoc />
        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ObjectType; }
        }

        /// <inheritdoc />
        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }

        /// <inheritdoc />
        internal override int InitialCapacity
        {
            get
            {
                // Returns 8, the same as the number of entries in AllDescriptors.
                return 8;
            }
        }

        /// <inheritdoc />
        internal override int InitialLazyCapacity
        {
            get
            {
                return 1;
            }
        }

        #endregion Internal properties

        #endregion Properties

        #region Methods

        #region Internal methods

        /// <inheritdoc />
        internal override void Cleanup()
        {
            // Dropping both cached collections makes the next read of either property build a
            // fresh one filtered by the current Id. The raw column data is then invalidated.
            _collProjectTaskUsers = null;
            _collReportingTaskReports = null;
            RawData.Invalidate();
        }

        /// <inheritdoc />
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Invalidation reaches only collections that were already created, with the recursive
            // flag, keepPrivateData and the invalidation type passed through unchanged.
            if (_collProjectTaskUsers != null) _collProjectTaskUsers.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collReportingTaskReports != null) _collReportingTaskReports.Invalidate(recursive, keepPrivateData, invalidationType);
        }


        /// <inheritdoc />
        protected override void FreeChildUnchangedLazyProperties()
        {
            // Each existing child collection is asked to unload its lazy properties, with true as
            // the argument; a collection that was never read is skipped.
            if (_collProjectTaskUsers != null) _collProjectTaskUsers.UnloadLazyProperties(true);
            if (_collReportingTaskReports != null) _collReportingTaskReports.UnloadLazyProperties(true);
        }

        /// <inheritdoc />
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The insert notification is routed by the inserted object's class. Because of the
            // else, at most one collection receives it. If the matching collection has not been
            // created yet, the notification is ignored here.
            if (_collProjectTaskUsers != null && notification.ObjectType.ClassTypeEquals(ProjectTaskUser.ObjectType)) 
                _collProjectTaskUsers.OnObjectAdded(notification);
            else 
            if (_collReportingTaskReports != null && notification.ObjectType.ClassTypeEquals(ReportingTaskReport.ObjectType)) 
                _collReportingTaskReports.OnObjectAdded(notification);
        }

        /// <inheritdoc />
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // The short-circuit order matters. When the matching collection is not cached and
            // initializeCollection is false, the result is false without reading the property.
            // Otherwise the property is read, creating the collection if needed, and Add decides
            // the result.
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ProjectTaskUser.ObjectType)) 
                return (_collProjectTaskUsers != null || initializeCollection) && ProjectTaskUsers.Add(dataObject);
            else if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ReportingTaskReport.ObjectType)) 
                return (_collReportingTaskReports != null || initializeCollection) && ReportingTaskReports.Add(dataObject);
            // An object of any other class is not a child of a task and is rejected.
            return false;
        }

        /// <inheritdoc />
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object is not saved, nor are its children, and true is still returned.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // Only new or checked-out tasks are written. If Update fails, false is
                    // returned before any child collection is saved.
                    if (!Update(throwException)) return false;
                }

                // Children are saved after the task itself, users before reports. The first
                // collection that fails ends the walk with false, so later collections are not
                // saved.
                if (recursive && _collProjectTaskUsers != null)
                    if (!_collProjectTaskUsers.UpdateChilds(recursive, throwException)) return false;

                if (recursive && _collReportingTaskReports != null)
                    if (!_collReportingTaskReports.UpdateChilds(recursive, throwException)) return false;
            }
            return true;
        }

        /// <inheritdoc />
        internal override bool IsMyParent(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is treated as matching any task.
            if (parentObject == null) return true;

            // The candidate parent matches when its Id equals the IDProject value as read for the
            // given user.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDProjectProperty)) return true;

            return false;
        }

        /// <inheritdoc />
        internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user)
        {
            // The project id, as read for the given user, goes to ApplyParentChanges. The
            // IDProject setter calls this right after storing a new value.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDProjectProperty));
        }

        #endregion Internal methods

        #region Public methods

        /// <summary>
        /// Gets the history records of this object.
        /// </summary>
        public ProjectTaskHistories History
        {
            get
            {
                // A new history collection is created by the factory on every read; nothing is
                // cached on the task.
                return Repository.Factory.CreateProjectTaskHistories(Repository, this);
            }
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name 
        {
            get
            {
                return GetValue<string>(NameProperty); 
            }
            set 
            {
                ValidatePropertyValue(NameProperty, value, "Name"); 
                SetValue<string>(NameProperty, value); 
            }
        }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public string Description 
        {
            get
            {
                return GetValue<string>(DescriptionProperty); 
            }
            set 
            {
                ValidatePropertyValue(DescriptionProperty, value, "Description"); 
                SetValue<string>(DescriptionProperty, value); 
            }
        }

        /// <summary>
        /// Gets or sets the Unique identifier of the Project.
        /// </summary>
        public ObjectId IDProject 
        {
            get
            {
                return GetValue<ObjectId>(IDProjectProperty);
            }
            set 
            {
                ValidatePropertyValue(IDProjectProperty, value, "IDProject"); 
                SetValue<ObjectId>(IDProjectProperty, value); 
                // Parent handling must run after SetValue, because OnObjectParentChanged reads the
                // stored IDProject back rather than taking the new value as an argument.
                OnObjectParentChanged(CurrentUser);
            }
        }

		/// <summary>
		/// Gets Child Project.
		/// </summary>
		public Project Project
		{
			get					
			{ 
				// The project is resolved from the stored id on every read; the task keeps no
				// reference to it.
				return Metadata.Objects.Projects.GetOrSelect(Repository,  GetValue<ObjectId>(IDProjectProperty)); 
			}
		}

        /// <summary>
        /// Gets or sets the First run of task.
        /// </summary>
        public DateTime Starttime 
        {
            get
            {
                return GetValue<DateTime>(StarttimeProperty); 
            }
            set 
            {
                ValidatePropertyValue<DateTime>(StarttimeProperty, value, "Starttime"); 
                SetValue<DateTime>(StarttimeProperty, value); 
            }
        }

        /// <summary>
        /// Gets or sets the After n days.
        /// </summary>
        public int? Periodical 
        {
            get
            {
                return GetValue<int?>(PeriodicalProperty); 
            }
            set 
            {
                ValidatePropertyValue<int>(PeriodicalProperty, value, "Periodical"); 
                SetValue<int?>(PeriodicalProperty, value); 
            }
        }

        /// <summary>
        /// Gets or sets the On weekdays.
        /// </summary>
        public string DayOfWeek 
        {
            get
            {
                return GetValue<string>(DayOfWeekProperty); 
            }
            set 
            {
                ValidatePropertyValue(DayOfWeekProperty, value, "DayOfWeek"); 
                SetValue<string>(DayOfWeekProperty, value); 
            }
        }

		/// <summary>
		/// Gets or sets XML definition of tasks. Unique identifier of individual package in XMLTypes.
		/// </summary>
		public ObjectId XMLDefinitionID 
		{
			get
			{
				return GetValue<ObjectId>(IDXMLDefinitionProperty);
			}
            internal set 
            {
				// The internal setter stores the id directly, without the ValidatePropertyValue
				// call that the public setters make.
				SetValue<ObjectId>(IDXMLDefinitionProperty, value); 
            }
		}

		/// <summary>
		/// Gets or sets XML definition of tasks.
		/// </summary>
		public XMLType XMLDefinition
		{
			get					
			{ 
				// The XML definition object is resolved from the stored id on each read.
				return Metadata.Objects.XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(IDXMLDefinitionProperty)); 
			}
			set 
			{
				ValidateObjectPropertyValue(IDXMLDefinitionProperty, value, "XMLDefinition"); 
				// A null value clears the reference; otherwise only the object's Id is stored, not
				// the object itself.
				var tmpid = value == null ? null : value.Id;
				SetValue<ObjectId>(IDXMLDefinitionProperty, tmpid); 
			}
		}

        /// <summary>
        /// Gets or sets the XML.
        /// </summary>
        public string XML 
        {
            get
            {
                return GetValue<string>(XMLProperty); 
            }
            set 
            {
                ValidatePropertyValue(XMLProperty, value, "XML"); 
                SetValue<string>(XMLProperty, value); 
            }
        }
       /// <summary>
        /// The collection of child ReportingTaskReport objects.
        /// </summary>
        public ReportingTaskReports ReportingTaskReports
        {
            get
            {
                // EnsureInitialized fills the field on first read and hands back the cached
                // collection on later reads.
                return EnsureInitialized<ReportingTaskReports>(ref _collReportingTaskReports, 
				() =>
				{
					ReportingTaskReports tmp = null;
					// Without an Id there is nothing to filter the child reports by, so the
					// factory is not called and null is returned.
					if (Id != null)
					{
						tmp = Repository.Factory.CreateReportingTaskReports(this, false);
						// The collection is bound to reports whose IDReportingTask matches this
						// task's id as upper-case text; for example, an id whose text is "a1b2" is
						// matched as "A1B2".
						tmp.Init(ReportingTaskReport.IDReportingTaskProperty, Id.ToString().ToUpper());
					}
					return tmp;
				});
            }
        }

        /// <summary>
        /// The collection of child ProjectTaskUser objects.
        /// </summary>
        public ProjectTaskUsers ProjectTaskUsers
        {
            get
            {
                return EnsureInitialized<ProjectTaskUsers>(ref _collProjectTaskUsers, 
				() =>
				{
					ProjectTaskUsers tmp = null;
					if (Id != null)
					{
						tmp = Repository.Factory.CreateProjectTaskUsers(this, false);
						// The same scheme as for reports applies here: task users are filtered by
						// IDProjectTask against the upper-cased text of this task's id.
						tmp.Init(ProjectTaskUser.IDProjectTaskProperty, Id.ToString().ToUpper());
					}
					return tmp;
				});
            }
        }

        #endregion Public methods

        #region Methods - Initialize the default values

        /// <summary>
        /// Initializes a blank data for a new object.
        /// </summary>
        /// <param name="data">The data to be initialized.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // A new task starts with an empty Name and a Starttime equal to the local clock time
            // when the data is initialized; the other slots are not touched here.
            data[NameProperty.Index] = String.Empty;
            data[StarttimeProperty.Index] = DateTime.Now;
            
        }

        #endregion

        #endregion Methods

        #region Properties metadata

        #region Property NameProperty

        /// <summary>
        /// Name
        /// </summary>
        public static readonly PropertyDescriptor NameProperty =
            new PropertyDescriptor("Name", 1, false, 50);

        #endregion Property NameProperty

        #region Property DescriptionProperty

        /// <summary>
        /// Rozpis
        /// </summary>
        public static readonly PropertyDescriptor DescriptionProperty =
            new PropertyDescriptor("Description", 2, true, 200);

        #endregion Property DescriptionProperty

        #region Property IDProjectProperty

        /// <summary>
        /// Unique identifier of Project
        /// </summary>
        public static readonly PropertyDescriptor IDProjectProperty =
            new PropertyDescriptor("IDProject", 3, false, 0);

        #endregion Property IDProjectProperty

        #region Property StarttimeProperty

        /// <summary>
        /// Date of first run of task.
        /// </summary>
        public static readonly PropertyDescriptor StarttimeProperty =
            new PropertyDescriptor("Starttime", 4, false, 0);

        #endregion Property StarttimeProperty

        #region Property PeriodicalProperty

        /// <summary>
        /// After n days.
        /// </summary>
        public static readonly PropertyDescriptor PeriodicalProperty =
            new PropertyDescriptor("Periodical", 5, true, 0);

        #endregion Property PeriodicalProperty

        #region Property DayOfWeekProperty

        /// <summary>
        /// On weekdays in week - list of numbers starts from Sunday.
        /// </summary>
        public static readonly PropertyDescriptor DayOfWeekProperty =
            new PropertyDescriptor("DayOfWeek", 6, true, 8);

        #endregion Property DayOfWeekProperty

		#region Property XMLDefinitionIDProperty

		/// <summary>
		/// XML definition of tasks.
		/// </summary>
		public static readonly PropertyDescriptor IDXMLDefinitionProperty =
			new PropertyDescriptor("IDXMLDefinition", 7, true, 0);

		#endregion Property XMLDefinitionProperty

        #region Property XMLProperty

        /// <summary>
        /// XML
        /// </summary>
        public static readonly PropertyDescriptor XMLProperty =
            new PropertyDescriptor("XML", 16, true, 1073741823);

        #endregion Property XMLProperty

        #region ObjectType

        /// <summary>
        /// Descriptor of this object type.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType =
            new ObjectDescriptor("ProjectTask", "ProjectTask", IDProjectProperty, null);

        #endregion ObjectType

        #region AllDescriptors

        /// <summary>
        /// The order in which PropertyDescriptors reports the properties. It holds eight entries,
        /// matching the value of InitialCapacity.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] 
        { NameProperty, DescriptionProperty, IDProjectProperty, StarttimeProperty, PeriodicalProperty, DayOfWeekProperty, IDXMLDefinitionProperty, XMLProperty };

        #endregion AllDescriptors

        #endregion Properties metadata
    }
}
