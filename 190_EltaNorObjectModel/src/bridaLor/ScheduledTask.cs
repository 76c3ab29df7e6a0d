/*
 * Wraps a repository reporting-schedule record as a scheduled task, exposing its stored fields
 * through typed properties whose setters mostly check the record out before writing. The cron
 * schedule, delivery definition and notification are parsed lazily from the record's stored
 * strings. UpdateInternal copies back only the ones that were built, and OnRefreshComplete drops
 * them so they are rebuilt from reloaded data. The task's book is created once and refreshed,
 * updated and deleted along with the record. GetNextRun evaluates every cron string in the task's
 * time zone. Export and import write and read one XML element per task through a package manager,
 * and run results are written as activity records inside a transaction.
 */
namespace EltaNor.ObjectModel.bridaLor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using QuateTo.ObjectModel;
    using QuateTo.Tools.Xml;
    using AlnoLix.ObjectModel;
    using AlnoLix.Tree;
    using EltaNor.Common;
    using EltaNor.Common.Quartz;
    using ds = AlnoLix.ObjectModel.DataCollectionBaseExtender;
    using ss = EltaNor.ObjectModel.ReportingSubSystem;

    /// <summary>
    /// Edits made through Schedule, Definition, Notification or Book stay in memory until Update is
    /// called. A refresh discards the first three but keeps the book object and refreshes it in
    /// place.
    /// </summary>
    internal class ScheduledTask
        : ReportingSchedule
        , IScheduledTask
        , ILocalizableRepositoryObject
    {
        private ScheduledTaskNotification notification;
        /// <summary>
        /// Typed as XmlSetting but handed out as IScheduledTaskDefinition. It stays null when Type
        /// is neither Export nor Print.
        /// </summary>
        private XmlSetting delivery;
        private CronDefinition cron;
        private ScheduledTaskBook book;
        public ScheduledTask(DataCollectionBase parent, Boolean readOnly)
            : base(parent, readOnly) { }
        #region IScheduledTask
        #region IRepositoryObject
        /// <summary>
        /// The getter always returns null and the setter discards the value, so a scheduled task
        /// reports no unique name.
        /// </summary>
        public String UniqueName
        {
            get { return null; }
            set { }
        }
        public IString Name
        {
            // The shared string is cast with as, so this is null both when no name string is set
            // and when the stored object is not an IString.
            get { return ProjectNameSharedString as IString; }
        }
        public String LocalizedName
        {
            // The getter falls back to a placeholder name when Name is null. The setter
            // dereferences Name, so it needs an existing name string and throws
            // NullReferenceException without one.
            get { return ((Name == null) ? ss.NameForObjectWithMissingName : Name.LocalizedText); }
            set { CheckOut(); Name.CheckOut(); CheckOut(); Name.LocalizedText = value; }
        }
        public String Description
        {
            // The getter prefers the localized shared string and falls back to the base record's
            // plain Description.
            get { return ((LocalizedDescription == null) ? base.Description : LocalizedDescription.LocalizedText); }
            set
            {
                CheckOut(); if (LocalizedDescription != null) { LocalizedDescription.CheckOut(); }
                // The lambda lets the helper store the resulting shared string in
                // ProjectDescSharedString on this record.
                ObjectHelper.SetOrCreateDescription(Catalog.Parent, this, value, s => base.ProjectDescSharedString = s, false);
            }
        }
        public IString LocalizedDescription
        {
            get { return ProjectDescSharedString as IString; }
        }
        public String Owner
        {
            get { return AuthorizationObject.Name; }
        }
        public bool IsMine
        {
            // True when the task's authorization object is the user returned by Root().User().
            get { return AuthorizationObject == Root().User(); }
        }
        public Boolean IsNew
        {
            get { return DWCoreObjectUpdater.IsNew(this, true); }
        }
        public ObjectPermissionAccess Permission
        {
            get
            {
                // Starts with no flags. AdministerSchedules grants AllAccess on any task. Failing
                // that, the owner holding CreateSchedule gets Read and Modify. Anyone else gets 0,
                // no access at all.
                ObjectPermissionAccess t = 0;
                if (Reporting.GetInheritedPermission(PermissionID.ReportCatalogPermission.AdministerSchedules))
                {
                    t |= ObjectPermissionAccess.AllAccess;
                }
                else if (((IScheduledTask)this).IsMine && Reporting.GetInheritedPermission(PermissionID.ReportCatalogPermission.CreateSchedule))
                {
                    t |= (ObjectPermissionAccess.Read | ObjectPermissionAccess.Modify);
                }
                return t;
            }
        }
        public Boolean IsEnabled
        {
            get { return base.IsEnabled; }
            set { CheckOut(); base.IsEnabled = value; }
        }
        public Boolean IsDeleted
        {
            get { return DWCoreObjectUpdater.IsDeleted(this); }
        }
        #endregion
        public ScheduleLoggingMode LoggingMode
        {
            // The stored integer is cast without a range check, so any stored value comes back as
            // that enum value.
            get { return (ScheduleLoggingMode)LoggingLevel; }
            set { CheckOut(); LoggingLevel = (int)value; }
        }
        public ScheduleType Type
        {
            get { return ScheduleDeliveryTypeEnum.ReportingValue(); }
            set
            {
                // The write happens only when the stored type is Unknown or differs. Setting
                // Export on an Export task keeps its definition, while switching it to Print
                // clears both XMLDelivery and the cached delivery so Definition is rebuilt for the
                // new type.
                if ((EReportingScheduleDeliveryType.Unknown == ScheduleDeliveryTypeEnum) || (ScheduleDeliveryTypeEnum.ReportingValue() != value))
                {
                    CheckOut(); ScheduleDeliveryTypeEnum = value.RepositoryValue(); XMLDelivery = null; delivery = null;
                }
            }
        }
        public ScheduleOutputFormat OutputFormat
        {
            get { return base.ScheduleFormatTypeEnum.ReportingValue(); }
            set { CheckOut(); ScheduleFormatTypeEnum = value.RepositoryValue(); }
        }
        public ISsoProvider RunAsUserAuthentication
        {
            // Reporting must be an Internal.ReportingEx, since the as cast is dereferenced at
            // once. The provider is then looked up by RunAsSSOType. A null assignment is ignored
            // and leaves the previous provider in place.
            get { return (Reporting as Internal.ReportingEx).Parent.Parent.SsoProviders[RunAsSSOType]; }
            set { if (value != null) { CheckOut(); RunAsSSOType = value.ID; } }
        }
        public string RunAsUserName
        {
            get { return base.RunAsUserName; }
            set { CheckOut(); base.RunAsUserName = value; }
        }
        public string RunAsUserPassword
        {
            get { return base.RunAsUserPassword; }
            set { CheckOut(); base.RunAsUserPassword = value; }
        }
        public DateTime StartTime
        {
            // A stored null maps to DateTime.MinValue, and assigning MinValue stores a null value
            // again, so the two round-trip.
            get { return base.StartTime.Null ? DateTime.MinValue : base.StartTime.Value; }
            set { CheckOut(); base.StartTime = new DateTimeValue(value, (value == DateTime.MinValue)); }
        }
        public DateTime StartTimeInLocalTime
        {
            // StartTime is taken as a time in the task's own TimeZone and converted to the
            // machine's local zone.
            get { return TimeZoneInfo.ConvertTime(StartTime, TimeZone, TimeZoneInfo.Local); }
        }
        public DateTime EndTime
        {
            // Same as StartTime, with DateTime.MaxValue standing for an open end.
            get { return base.EndTime.Null ? DateTime.MaxValue : base.EndTime.Value; }
            set { CheckOut(); base.EndTime = new DateTimeValue(value, (value == DateTime.MaxValue)); }
        }
        public DateTime EndTimeInLocalTime
        {
            get { return TimeZoneInfo.ConvertTime(EndTime, TimeZone, TimeZoneInfo.Local); }
        }
        public TimeZoneInfo TimeZone
        {
            get
            {
                // No stored zone means the task runs in UTC.
                if (base.TimeZone.Null)
                {
                    return TimeZoneInfo.Utc;
                }
                // The stored value is the hash code of the zone Id written by the setter, so it is
                // matched by hashing each system zone's Id. If no zone matches, the code falls
                // back to UTC.
                TimeZoneInfo zone = TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(t => t.Id.GetHashCode() == base.TimeZone.Value);
                if (zone == null)
                {
                    zone = TimeZoneInfo.Utc;
                }
                return zone;
            }
            // A null value is ignored. The value is written without CheckOut, unlike the other
            // setters.
            set { if (value != null) { base.TimeZone = new IntValue(value.Id.GetHashCode(), false); } }
        }
        public CronDefinition Schedule
        {
            // Parsed from the base Schedule string on first access. The setter only replaces the
            // cache, and UpdateInternal later writes its Definition back.
            get { if (cron == null) { cron = new CronDefinition(base.Schedule); } return cron; }
            set { cron = value; }
        }
        public IReportCatalog Catalog
        {
            get { return (Reporting as Internal.ReportingEx).RealReporting; }
        }
        public IScheduledTaskBook Book
        {
            get
            {
                // Built once and never cleared by a refresh. DeleteInternal and ExportInternal
                // rely on the field being set after reading Book.
                if (book == null)
                {
                    book = new ScheduledTaskBook(this);
                }
                return book;
            }
        }
        public IScheduledTaskDefinition Definition
        {
            get
            {
                if (delivery == null)
                {
                    // Only Export and Print have a definition class. For any other type delivery
                    // stays null and the property returns null.
                    switch (Type)
                    {
                        case ScheduleType.Export:
                            delivery = new ScheduledTaskExport(this);
                            break;
                        case ScheduleType.Print:
                            delivery = new ScheduledTaskPrint(this);
                            break;
                    }
                }
                return (delivery as IScheduledTaskDefinition);
            }
        }
        public IScheduledTaskNotification Notification
        {
            get
            {
                if (notification == null)
                {
                    notification = new ScheduledTaskNotification(this);
                }
                return notification;
            }
        }
        public Boolean Refresh()
        {
            // RefreshInternal reloads the record first, then a book that has already been built is
            // refreshed, and subscribers are notified last. The method always returns true;
            // failures surface as exceptions.
            RefreshInternal(); if (book != null) { book.Refresh(); }
            if (Refreshed != null) { Refreshed(this, EventArgs.Empty); }
            return true;
        }
        public Boolean Update()
        {
            UpdateInternal();
            // Always returns true; a failing update throws before Updated is raised.
            if (Updated != null) { Updated(this, EventArgs.Empty); }
            return true;
        }
        public Boolean Delete()
        {
            DeleteInternal();
            if (Deleted != null) { Deleted(this, EventArgs.Empty); }
            return true;
        }
        public String Export()
        {
            ScheduledTaskPackageManager manager = new ScheduledTaskPackageManager(Catalog.Parent);
            // The calls must run in this order: register the task, open the export, write the task
            // element, close the export. The builder's Result then holds the finished package
            // text.
            manager.AddForExport(this); manager.BeginExport(); ExportInternal(manager); manager.EndExport();
            return manager.Builder.Result;
        }
        public IEnumerable<IScheduledTaskActivity> Activities
        {
            // Reloads the activity collection on every access, so each enumeration reflects the
            // repository at that moment.
            get { ReportingScheduleActivitys.Refresh(); return ReportingScheduleActivitys.Values<IScheduledTaskActivity>(); }
        }
        public IScheduledTaskActivity GetLastActivity()
        {
            return LastActivity as IScheduledTaskActivity;
        }
        public DateTime? GetNextRun()
        {
            // Runs are searched from the later of the zone's current time and StartTime.
            DateTime? n = null; TimeZoneInfo z = TimeZone; DateTime zoneNow = TimeZoneInfo.ConvertTime(DateTime.Now, z);
            // One second is subtracted because GetTimeAfter looks strictly after its argument.
            // With StartTime 12:00:00 the search begins at 11:59:59, so a firing at exactly
            // 12:00:00 is found.
            DateTime zoneNowWithStart = (StartTime > zoneNow) ? StartTime : zoneNow; zoneNowWithStart = zoneNowWithStart.Subtract(new TimeSpan(0, 0, 0, 1)); try
            {
                foreach (String c in Schedule.GetCron())
                {
                    // Each cron string is evaluated separately from the same UTC instant.
                    DateTime? d = new CronExpression(c) { TimeZone = z }.GetTimeAfter(TimeZoneInfo.ConvertTimeToUtc(zoneNowWithStart, z));
                    if (d != null)
                    {
                        d = TimeZoneInfo.ConvertTime(d.Value, z);
                        // Keeps the earliest time not past EndTime. Crons that yield 14:00 and
                        // 13:00 with EndTime 13:30 return 13:00, and if every candidate is past
                        // EndTime the result is null.
                        if ((d <= EndTime) && ((n == null) || (n > d)))
                        {
                            n = d;
                        }
                    }
                }
            }
            catch (Exception) { }
            // An exception from parsing or evaluation ends the loop, and the earliest time found
            // so far is returned.
            return n;
        }
        public DateTime? GetNextRunInLocalTime()
        {
            DateTime? next = GetNextRun();
            // GetNextRun's result is in the task's zone and is converted to local time here.
            return (next == null) ? null : TimeZoneInfo.ConvertTime(next.Value, TimeZone, TimeZoneInfo.Local);
        }
        public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<EventArgs> Updated;
        public event EventHandler<EventArgs> Deleted;
        #endregion

        #region IRepositoryObjectServiceProvider
        public T Service<T>() where T : class
        {
            // Delegates to the shared updater, passing ReportingSchedule as the repository type to
            // serve.
            return DWCoreObjectUpdater.StandardServices<T>(this, typeof(ReportingSchedule));
        }
        #endregion

        #region Object
        public override String ToString()
        {
            return String.Format("Type = {0}, Name = {1}", Type, ((ILocalizableObject)this).LocalizedName);
        }
        public override Boolean Equals(Object obj)
        {
            return DWCoreObjectUpdater.Equals(this, obj);
        }
        public override Int32 GetHashCode()
        {
            // The hash depends on ID alone.
            return ID.GetHashCode();
        }
        #endregion

        #region ReportingSchedule
        protected override void OnRefreshComplete()
        {
            // Reloads the name and description strings, then clears the three parsed caches.
            // Unsaved edits held in them are lost, and the next access reparses the fresh record.
            base.OnRefreshComplete(); if (Name != null) { Name.Refresh(); }
            if (LocalizedDescription != null) { LocalizedDescription.Refresh(); }
            notification = null; delivery = null; cron = null;
        }
        #endregion

        #region Internal
        internal void CheckOut()
        {
            DWCoreObjectUpdater.CheckOut(this);
        }
        void RefreshInternal()
        {
            // Lazy properties are unloaded before Refresh(true) reloads the record, so nothing
            // stale survives the reload.
            UnloadLazyProperties();
            Refresh(true);
        }
        void UpdateInternal()
        {
            CheckOut();
            // Only caches that were built are copied back, so stored XML nobody touched keeps its
            // text.
            if (notification != null) { base.XMLNotification = notification.Definition; }
            if (delivery != null) { base.XMLDelivery = delivery.Definition; }
            if (cron != null) { base.Schedule = cron.Definition; }
            // The book is updated with true before the record is written and with false after it,
            // bracketing the record update. The name and description strings are saved after the
            // record.
            if (book != null) { book.Update(true); }
            DWCoreObjectUpdater.Update(this);
            if (Name != null) { Name.Update(); }
            if (LocalizedDescription != null) { LocalizedDescription.Update(); }
            if (book != null) { book.Update(false); }
        }
        void DeleteInternal()
        {
            // The name and description strings are captured first so they can still be deleted
            // after the record is gone.
            IString name = Name, description = LocalizedDescription;
            (Book as ScheduledTaskBook).PrepareDelete();
            // Removes the schedule record and its activity records, named by their object names.
            DWCoreObjectUpdater.Delete(this, ReportingSchedule.ObjectName(), ReportingScheduleActivity.ObjectName());
            book.Delete();
            if (name != null) { name.Delete(); }
            if (description != null) { description.Delete(); }
        }
        internal void ExportInternal(PackageManager manager)
        {
            // The element carries the record ID, which ImportInternal later maps to the new task's
            // ID.
            manager.Builder.BeginElement("ScheduledTask", "ID", ID);
            manager.ExportNameAndDescription(this, true);
            manager.Builder.AddElement("Enabled", ((IScheduledTask)this).IsEnabled);
            manager.Builder.AddElement("LoggingMode", LoggingMode);
            manager.Builder.AddElement("Type", Type);
            manager.Builder.AddElement("OutputFormat", OutputFormat);
            manager.Builder.AddElement("StartTime", StartTime);
            manager.Builder.AddElement("EndTime", EndTime);
            // Only RunAsUserName is written; the password is left out of the package.
            manager.Builder.AddElement("RunAsUserName", RunAsUserName);
            manager.Builder.AddElement("AuthType", RunAsSSOType);
            String temp;
            // A built cache is preferred over the stored string so that unsaved edits are
            // exported. Empty fragments are skipped.
            temp = (cron == null) ? base.Schedule : cron.Definition;
            if (!String.IsNullOrEmpty(temp)) { manager.Builder.AddXmlFragment("Schedule", temp); }
            temp = (delivery == null) ? base.XMLDelivery : delivery.Definition;
            if (!String.IsNullOrEmpty(temp)) { manager.Builder.AddXmlFragment("Definition", temp); }
            temp = (notification == null) ? base.XMLNotification : notification.Definition;
            if (!String.IsNullOrEmpty(temp)) { manager.Builder.AddXmlFragment("Notification", temp); }
            // A global book is written by reference through its ID and UniqueName. Local and
            // single-report books are written out in full inside LocalBook. Any other type leaves
            // an empty Book element.
            manager.Builder.BeginElement("Book", "Type", Book.Type);
            if (book.Type == ScheduledTaskBookType.GlobalBook)
            {
                manager.Builder.BeginElement("GlobalBook", "ID", book.Book.ID);
                manager.Builder.AddAttribute("UniqueName", book.Book.UniqueName);
                manager.Builder.EndElement();
            }
            else if ((book.Type == ScheduledTaskBookType.LocalBook) || (book.Type == ScheduledTaskBookType.SingleReport))
            {
                manager.Builder.BeginElement("LocalBook"); book.Book.ExportInternal(manager); manager.Builder.EndElement();
            }
            manager.Builder.EndElement();
            manager.Builder.EndElement();
        }
        internal Boolean ImportInternal(PackageManager manager, String overridenUniqueName, Boolean overwrite)
        {
            Boolean nested = false;
            // If the loader is not already on a ScheduledTask element it selects one as a child.
            // The nested flag then unselects it at the end. Without such an element the import
            // returns false.
            if (String.Compare(manager.Loader.NodeName, "ScheduledTask") != 0) { if (!manager.Loader.SelectElement("ScheduledTask")) { return false; } nested = true; }
            Guid id;
            // The ID is required. The import also returns false when no Book element follows.
            if (!manager.Loader.ReadAttribute("ID", out id)) { return false; }
            Guid name, description;
            manager.ImportNameAndDescription(this, out name, out description);
            manager.Loader.ReadElement("Enabled", (Boolean value) => { ((IScheduledTask)this).IsEnabled = value; });
            manager.Loader.ReadElement("LoggingMode", (ScheduleLoggingMode value) => { LoggingMode = value; });
            manager.Loader.ReadElement("Type", (ScheduleType value) => { Type = value; });
            manager.Loader.ReadElement("OutputFormat", (ScheduleOutputFormat value) => { OutputFormat = value; });
            manager.Loader.ReadElement("StartTime", (DateTime value) => { StartTime = value; });
            manager.Loader.ReadElement("EndTime", (DateTime value) => { EndTime = value; });
            manager.Loader.ReadElement("RunAsUserName", (String value) => { RunAsUserName = value; });
            manager.Loader.ReadElement("AuthType", (Guid value) => { RunAsSSOType = value; });
            // Each cache is cleared before its raw string is assigned, so later access parses the
            // imported XML instead of an older cached object.
            cron = null; manager.Loader.GetXmlFragment("Schedule", (String value) => { base.Schedule = value; });
            delivery = null; manager.Loader.GetXmlFragment("Definition", (String value) => { XMLDelivery = value; });
            notification = null; manager.Loader.GetXmlFragment("Notification", (String value) => { XMLNotification = value; });
            if (!manager.Loader.SelectElement("Book")) { return false; }
            ScheduledTaskBookType type; manager.Loader.ReadAttribute("Type", out type);
            if (type == ScheduledTaskBookType.GlobalBook)
            {
                manager.Loader.SelectElement("GlobalBook");
                Guid importID; manager.Loader.ReadAttribute("ID", out importID);
                String importUniqueName; manager.Loader.ReadAttribute("UniqueName", out importUniqueName);
                manager.Loader.UnselectElement();
                // The lookup tries the ID first, then the unique name. If neither finds a book,
                // the task keeps whatever book it had.
                IBook global = Catalog.FindBook(importID) ?? Catalog.FindBook(importUniqueName);
                if (global != null) { Book.AssignBook(global); }
            }
            else if ((type == ScheduledTaskBookType.LocalBook) || (type == ScheduledTaskBookType.SingleReport))
            {
                manager.Loader.SelectElement("LocalBook");
                // Updates are suppressed while the local book is built and imported, and the
                // previous flag is restored in finally even if the import throws.
                Boolean previous = DWCoreObjectUpdater.SupressUpdate;
                try
                {
                    DWCoreObjectUpdater.SupressUpdate = true; Book.MakeBookLocal(); book.Book.ImportInternal(manager, null, true, false);
                    // The book's binding type follows the package's book type: LocalBook becomes
                    // ScheduleBound, SingleReport becomes SingleReportBound.
                    book.Book.ReportingBookTypeEnum = (type == ScheduledTaskBookType.LocalBook) ? EReportingBookType.ScheduleBound : EReportingBookType.SingleReportBound;
                }
                finally { DWCoreObjectUpdater.SupressUpdate = previous; }
                manager.Loader.UnselectElement();
            }
            manager.Loader.UnselectElement();
            // Maps the package's task ID to this task's ID for references resolved later in the
            // import.
            manager.Updater.Add(new ContextObjectID(ContextObjectType.ScheduledTask, id), new ContextObjectID(ContextObjectType.ScheduledTask, base.ID));
            // A name string found in the package is mapped to this task's Name ID, which must
            // exist at this point.
            if (name != Guid.Empty) { manager.Updater.Add(new ContextObjectID(ContextObjectType.String, name), new ContextObjectID(ContextObjectType.String, Name.ID)); }
            if ((description != Guid.Empty) && (LocalizedDescription != null)) { manager.Updater.Add(new ContextObjectID(ContextObjectType.String, description), new ContextObjectID(ContextObjectType.String, LocalizedDescription.ID)); }
            manager.RegisterImportedObject(this);
            if (nested) { manager.Loader.UnselectElement(); }
            return true;
        }
        Guid IRepositoryObject.ID
        {
            get { return ID; }
        }
        void RecordActivity(EReportingScheduleResultType result, DateTime start, String message, String info)
        {
            // Tasks that are still new record nothing. Longer messages are limited to 2000
            // characters by MaxValues.EnsureStringMaxLength.
            if (IsNew) { return; } MaxValues.EnsureStringMaxLength(ref message, 2000, Catalog.Parent.Parent.Parent.Parent.ApplicationLog);
            // The Default mode follows the catalog's EnableScheduledTaskProtocol setting.
            ScheduleLoggingMode mode = LoggingMode; if (mode == ScheduleLoggingMode.Default) { mode = Catalog.Settings.EnableScheduledTaskProtocol ? ScheduleLoggingMode.Enabled : ScheduleLoggingMode.Disabled; }
            try
            {
                Root().BeginTransaction(ReportingScheduleActivity.ObjectName());
                if (mode == ScheduleLoggingMode.Disabled)
                {
                    // With logging disabled the current last activity is deleted before the new
                    // one is created, so each run replaces the previous entry.
                    ReportingScheduleActivity activity = LastActivity;
                    if (activity != null) { activity.Checkout(true); activity.Delete(true); activity.Checkin(true); }
                }
                ReportingScheduleActivity create = CreateScheduleActivity();
                create.ScheduleResultTypeEnum = result;
                create.ExecutionTime = start;
                // start is compared with UTC now, so it is expected in UTC. A start of 10:00:00
                // UTC that finishes at 10:00:05 UTC stores 5 seconds.
                create.Duration = (DateTime.Now.ToUniversalTime() - start).TotalSeconds;
                create.Message = message;
                create.XMLResult = info;
                create.Checkin(true);
                // With logging enabled and a positive limit, old activities are trimmed after the
                // new one is checked in.
                if ((mode == ScheduleLoggingMode.Enabled) && (Catalog.Settings.ScheduledTaskProtocolLimit > 0))
                {
                    DeleteScheduleActivities(Catalog.Settings.ScheduledTaskProtocolLimit);
                }
                Root().CommitTransaction();
            }
            catch (Exception)
            {
                // Any failure rolls back the whole transaction, including the deletion and the new
                // activity, and rethrows.
                Root().RollbackTransaction(); throw;
            }
        }
        /// <summary>
        /// These overloads only choose the result type, message and detail XML. A termination
        /// without a message stores a fixed text.
        /// </summary>
        public void RecordSuccess(DateTime start) { RecordActivity(EReportingScheduleResultType.Success, start, null, null); }
        public void RecordSuccess(DateTime start, String message) { RecordActivity(EReportingScheduleResultType.Success, start, message, null); }
        public void RecordSuccess(DateTime start, String message, ScheduleTaskActivityInformation information) { RecordActivity(EReportingScheduleResultType.Success, start, message, information.Definition); }
        public void RecordFailure(DateTime start, String message) { RecordActivity(EReportingScheduleResultType.Failed, start, message, null); }
        public void RecordTermination(DateTime start) { RecordActivity(EReportingScheduleResultType.Terminated, start, "The task has been terminated by administrator.", null); }
        public void RecordTermination(DateTime start, String message) { RecordActivity(EReportingScheduleResultType.Terminated, start, message, null); }
        #endregion
    }
}
