/*
 * Wraps a stored reporting-report record as a report object with name, description, permission,
 * check-out and lifecycle operations. Most setters that change stored data call CheckOut first and
 * then write to the base record. Several values are built on first use and cached in fields: the
 * localized name, the property wrapper, the writeback setting and the type-specific real report.
 * Refresh reloads the base record and drops or refreshes some of these caches, while Update saves
 * the record and then its shared strings and setting. Delete checks permission, raises Deleting,
 * deletes with one possible fallback attempt, then raises Deleted and disposes the cached state.
 */
using System;
using System.IO;
using System.Xml;


using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using QuateTo.ObjectModel;
using TORVODEXDataObjects = AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using TORVODEXReportObjects = AlnoLix.Tree;
using EltaNor.ObjectModel.Internal;
using EltaNor.ObjectModel.Events;

namespace EltaNor.ObjectModel.Internal
{
    /// <summary>
    /// One object serves the Excel, Excel ad hoc and general report interfaces, so every report
    /// kind shares these members and only Type and RealReport tell the kinds apart.
    /// </summary>
    internal sealed class ReportEx : TORVODEXReportObjects.ReportingReport, IExcelReport, IExcelAdhocReport, IReport
    {
        /// <summary>
        /// Set true in the constructor only when the owning application's type is DataServer.
        /// </summary>
        private bool disposable;
        /// <summary>
        /// Built by RealReport from Type on first access; Refresh and Dispose reset it to null so
        /// the next access builds it again.
        /// </summary>
        private ReportBase realReport = null;
        /// <summary>
        /// Created on the first get or set of WritebackMode; Refresh and Update act on it only once
        /// it exists.
        /// </summary>
        private ReportSetting writebackMode;
        private bool _isOpened;

        public ReportEx(DataCollectionBase parent)
            : base(parent, false)
        {
            _isOpened = false;
            // The && chain stops at a null Parent or a null ReportCatalog before the four-level
            // walk up from the catalog.
            if (this.Parent != null && Parent.ReportCatalog != null && Parent.ReportCatalog.Parent.Parent.Parent.Parent.ApplicationInfo.Type == ApplicationType.DataServer)
                disposable = true;
        }

        /// <summary>
        /// Drops the cached real report, name string and property wrapper so any later access
        /// rebuilds them; OnDeleted calls it after the Deleted handlers have run.
        /// </summary>
        internal void Dispose()
        {
            this.realReport = null;
            this.localizedName = null;
            this._properties = null;
            GC.SuppressFinalize(this);
        }

        #region IReport Members

        public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<EventArgs> Updated;
        public event EventHandler<EventArgs> Deleting;
        public event EventHandler<EventArgs> Deleted;

        public QuateTo.ObjectModel.IString Name { get { return this.LocalizedNameInt; } }

        public string UniqueName
        {
            get { return base.Name; }
            set
            {
                // Checking out only when the value differs means assigning the current name leaves
                // the check-out state unchanged.
                if (base.Name != value)
                {
                    this.CheckOut();
                    base.Name = value;
                }
            }
        }

        public string LocalizedName
        {
            // With no shared name string the getter returns the subsystem's placeholder name
            // instead of null.
            get { return this.LocalizedNameInt == null ? ReportingSubSystem.NameForObjectWithMissingName : this.LocalizedNameInt.LocalizedText; }
            set { this.LocalizedNameInt.LocalizedText = value; }
        }

        /// <summary>
        /// Adds a backslash only when the parent path lacks one: parent "\Reports" and name "Sales"
        /// give "\Reports\Sales", and parent "\" gives "\Sales". Without a parent the path is null.
        /// </summary>
        public string UniquePath
        {
            get
            {
                if (Parent != null)
                {
                    String parentPathName = Parent.UniquePath;
                    parentPathName += parentPathName.EndsWith("\\") ? "" : "\\";
                    parentPathName += UniqueName;

                    return parentPathName;
                }
                return null;
            }
        }

        public string Extension
        {
            get
            {
                // The lookup key is upper-cased before indexing the property collection.
                IProperty defaultExcelFormatProperty = Properties["ExcelFormat".ToUpper()];

                if (defaultExcelFormatProperty != null && defaultExcelFormatProperty.Value != string.Empty)
                    return defaultExcelFormatProperty.Value;

                // Falls back to ".xls" when the property is missing or its value is empty.
                return ".xls";
            }
            set
            {
                IProperty defaultExcelFormatProperty = Properties["ExcelFormat".ToUpper()];

                if (defaultExcelFormatProperty != null)
                {
                    defaultExcelFormatProperty.Value = value;
                }
                else
                {
                    // With no existing property, a new one is added under the name "ExcelFormat"
                    // with that same text as its description.
                    Properties.Add("ExcelFormat", "ExcelFormat", value);
                }
            }
        }

        /// <summary>
        /// Stored as an integer in a report setting and cast to the WritebackMode enum; the setter
        /// checks out before writing.
        /// </summary>
        public WritebackMode WritebackMode
        {
            get
            {
                if (this.writebackMode == null)
                    this.writebackMode = new ReportSetting(this, SettingID.ReportingReport.Reporting_Report_Writeback);
                return (WritebackMode)this.writebackMode.IntValue;
            }
            set
            {
                if (this.writebackMode == null)
                    this.writebackMode = new ReportSetting(this, SettingID.ReportingReport.Reporting_Report_Writeback);
                this.CheckOut();
                this.writebackMode.IntValue = (int)value;
            }
        }

        public string Description
        {
            get
            {
                // Without a shared description string the getter falls back to the base record's
                // plain description.
                return (this.LocalizedDescription == null) ? base.Description : this.LocalizedDescription.LocalizedText;
            }
            set
            {
                // The value goes through EnsureStringMaxLength with a limit of 200 before
                // checkout.
                MaxValues.EnsureStringMaxLength(ref value, 200, null);
                this.CheckOut();

                if (this.LocalizedDescription == null)
                {
                    // The first description for the report creates a new description string in the
                    // Common subsystem and links it to this report; later sets check out and edit
                    // that same string.
                    ICommonSubSystem commonSubSystem = Parent.ReportCatalog.Parent.SubSystems[SubSystemType.Common] as ICommonSubSystem;
                    IString projectString = commonSubSystem.Strings.Add(StringType.Description, "FolderDescription", value);
                    this.ProjectDescSharedString = projectString as ProjectSharedString;
                }
                else
                {
                    this.LocalizedDescription.CheckOut();
                    this.LocalizedDescription.LocalizedText = value;
                }
            }
        }

        public QuateTo.ObjectModel.IString LocalizedDescription { get { return this.ProjectDescSharedString as QuateTo.ObjectModel.IString; } }

        public byte[] FileStream
        {
            get { return base.FileStream; }
            set
            {
                // Writing the file content checks the report out first, like the other persisted
                // setters.
                this.CheckOut();
                base.FileStream = value;
            }
        }

        public AlnoLix.ObjectModel.ObjectPermissionAccess Permission
        {
            get
            {
                // Read is always granted, and each inherited permission adds one flag: Edit and
                // Delete granted give Read | Modify | Delete.
                ObjectPermissionAccess permissionClient = ObjectPermissionAccess.Read;

                if (base.GetInheritedPermission(PermissionID.ObjectPermission.Edit))
                    permissionClient |= ObjectPermissionAccess.Modify;
                if (base.GetInheritedPermission(PermissionID.ObjectPermission.Delete))
                    permissionClient |= ObjectPermissionAccess.Delete;
                if (base.GetInheritedPermission(PermissionID.ObjectPermission.Administer))
                    permissionClient |= ObjectPermissionAccess.Administer;

                return permissionClient;
            }
        }

        public AlnoLix.ObjectModel.CheckStatus CheckStatus
        {
            get { return DWCoreObjectUpdater.GetCheckStatus(this); }
        }

        public bool HasNewParent
        {
            // Always false for this type.
            get { return false; }
        }

        public string CheckedOutBy
        {
            get { return DWCoreObjectUpdater.GetCheckOutBy(this); }
        }

        public bool IsDeleted
        {
            get { return DWCoreObjectUpdater.IsDeleted(this); }
        }

        public bool IsNew
        {
            get { return DWCoreObjectUpdater.IsNew(this, false); }
        }

        public IFolder Parent
        {
            get { return (FolderEx)this.ReportingParentFolder; }
        }

        /// <summary>
        /// The getter always returns null, and the setter only checks the report out without
        /// storing the value.
        /// </summary>
        public IReport Before
        {
            get { return null; }
            set { this.CheckOut(); }
        }

        IProperties _properties;

        /// <summary>
        /// Wraps base.Properties on first access and reuses the wrapper; Dispose clears it so the
        /// next access creates a fresh one.
        /// </summary>
        internal IProperties Properties
        {
            get
            {
                if (this._properties == null)
                {
                    this._properties = PropertiesFactory.Create(this, base.Properties);
                }
                return this._properties;
            }
        }
        #endregion

        public ReportType Type
        {
            get
            {
                // Any unlisted type gives Unknown.
                switch (ReportingReportTypeEnum)
                {
                    case EReportingReportType.AdHocReport:
                        return ReportType.ExcelAdhocReport;
                    case EReportingReportType.AleaViewReport:
                        return ReportType.AleaViewReport;
                    case EReportingReportType.DatalinkAdHocReport:
                        return ReportType.DataLinkAdHocReport;
                    case EReportingReportType.RelationalAdHocReport:
                        return ReportType.BISAdHocReport;
                    case EReportingReportType.ExcelReport:
                        return ReportType.ExcelReport;
                    case EReportingReportType.onVisionReport:
                        return ReportType.OnVisionBinaryReport;
                    case EReportingReportType.ReportLink:
                        return ReportType.OnVisionLink;
                    case EReportingReportType.StyleReport:
                        return ReportType.OnVisionStyle;
                    case EReportingReportType.TemplateReport:
                        return ReportType.OnVisionTemplate;
                    case EReportingReportType.ReportSnapshot:
                        return ReportType.OnVisionSnapshot;
                    default:
                        return ReportType.Unknown;
                }
            }
        }

        /// <summary>
        /// True for the Excel-side kinds; none of these overlap the kinds in
        /// IsApplicationStudioReport, and a kind mapped to Unknown is in neither group.
        /// </summary>
        public bool IsOfficePlusReport
        {
            get
            {
                switch (ReportingReportTypeEnum)
                {
                    case EReportingReportType.AdHocReport:
                    case EReportingReportType.ExcelReport:
                    case EReportingReportType.AleaViewReport:
                    case EReportingReportType.RelationalAdHocReport:
                    case EReportingReportType.DatalinkAdHocReport:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool IsApplicationStudioReport
        {
            get
            {
                switch (ReportingReportTypeEnum)
                {
                    case EReportingReportType.onVisionReport:
                    case EReportingReportType.ReportLink:
                    case EReportingReportType.TemplateReport:
                    case EReportingReportType.StyleReport:
                    case EReportingReportType.ReportSnapshot:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public ReportLocation ReportLocation
        {
            // Always Global.
            get { return ReportLocation.Global; }
        }

        /// <summary>
        /// The getter builds a new document on each call, empty when no XML is stored, so editing
        /// the returned document changes nothing until it is assigned back.
        /// </summary>
        public XmlDocument Definition
        {
            get
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (base.XMLReport != null)
                    xmlDoc.LoadXml(base.XMLReport);
                return xmlDoc;
            }
            set
            {
                // A null document is rejected before checkout, so a failed set leaves the
                // check-out state unchanged.
                if (value == null || value.InnerXml == null)
                    throw new ArgumentException("Xml definition of the report is not valid.");
                this.CheckOut();

                base.XMLReport = value.InnerXml;
            }
        }

        /// <summary>
        /// Cache of the base record's shared name string, filled on first use and cleared by
        /// Dispose.
        /// </summary>
        IString localizedName;
        private IString LocalizedNameInt
        {
            get
            {
                if (this.localizedName == null)
                    this.localizedName = base.ProjectNameSharedString as IString;
                return this.localizedName;
            }
        }

        /// <summary>
        /// In-memory flag only; it starts false, and Update does not save it.
        /// </summary>
        public bool IsOpened
        {
            get { return _isOpened; }
            set { _isOpened = value; }
        }

        /// <summary>
        /// Kept as text in the AUTO_IMPORT_TIME_STAMP property. A missing property or unparsable
        /// text gives DateTime.MinValue, because TryParse sets its output to MinValue on failure.
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                DateTime timestamp = DateTime.MinValue;
                IProperty timeStampProperty = null;

                timeStampProperty = this.Properties["AUTO_IMPORT_TIME_STAMP"];

                if (timeStampProperty != null)
                    DateTime.TryParse(timeStampProperty.Value.ToString(), out timestamp);
                return timestamp;
            }
            // Writes through the property collection without calling CheckOut, unlike the other
            // persisted setters.
            set
            {
                IProperty property = null;

                property = this.Properties["AUTO_IMPORT_TIME_STAMP"];

                if (property != null)
                    property.Value = value.ToString();
                else
                    property = this.Properties.Add("AUTO_IMPORT_TIME_STAMP", "Automatic templates import time stamp.", value.ToString());
            }
        }

        public IReportBase RealReport
        {
            get
            {
                if (this.realReport == null)
                {
                    // Only the five OnVision kinds get a type-specific wrapper; any other Type
                    // leaves realReport null, so the getter returns null and tries again on the
                    // next call.
                    switch (Type)
                    {
                        case ReportType.OnVisionBinaryReport:
                            this.realReport = new Report(this);
                            break;
                        case ReportType.OnVisionStyle:
                            this.realReport = new ReportStyle(this);
                            break;
                        case ReportType.OnVisionTemplate:
                            this.realReport = new ReportTemplate(this);
                            break;
                        case ReportType.OnVisionLink:
                            this.realReport = new ReportLink(this);
                            break;
                        case ReportType.OnVisionSnapshot:
                            this.realReport = new ReportSnapshot(this);
                            break;
                    }
                }

                return this.realReport;
            }
        }

        /// <summary>
        /// Unloads the lazy properties and reloads the base record first, then drops the real
        /// report so it is rebuilt from fresh data. It then refreshes the name string and, if
        /// created, the writeback setting before raising Refreshed; it always returns true.
        /// </summary>
        public bool Refresh()
        {
            base.UnloadLazyProperties();
            base.Refresh(true);

            this.realReport = null;

            this.LocalizedNameInt.Refresh();
            if (writebackMode != null)
                writebackMode.Refresh();
            this.OnRefreshed(EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Saves the base record before the name string, description string and writeback setting.
        /// Any exception undoes the checkout, is logged and is thrown again, so Updated is raised
        /// only after a full success.
        /// </summary>
        public bool Update()
        {
            try
            {
                DWCoreObjectUpdater.Update(this);

                this.LocalizedNameInt.Update();
                if (this.LocalizedDescription != null)
                    this.LocalizedDescription.Update();
                if (writebackMode != null)
                    writebackMode.Update();
                IApplicationLog log = (Parent.ReportCatalog.Parent.SubSystems[SubSystemType.Reporting] as IReportingSubSystem).ApplicationLog;
                log.Debug(LogId.ReportingModel, "Report with the Name: '{0}' and Id: '{1}' updated.", UniqueName, base.ID);
            }
            catch (Exception exception)
            {
                this.UndoCheckout();

                IApplicationLog log = (Parent.ReportCatalog.Parent.SubSystems[SubSystemType.Reporting] as IReportingSubSystem).ApplicationLog;
                log.Error(LogId.ReportingModel, "Report with the Name: '{0}' and Id: '{1}' failed to updated. " + exception.Message, UniqueName, base.ID);
                throw exception;
            }

            this.OnUpdated(EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Without Delete permission nothing is deleted and no event is raised, yet the method
        /// still returns true.
        /// </summary>
        public bool Delete()
        {
            if ((this.Permission & ObjectPermissionAccess.Delete) == ObjectPermissionAccess.Delete)
            {
                this.OnDeleting(new Events.ReportEventArgs(this));
                DeleteInternal(true);
                this.OnDeleted(EventArgs.Empty);
            }
            return true;
        }

        /// <summary>
        /// The first attempt names the report, shared-string and language object types in its
        /// transaction list; the fallback names only the Reporting object type.
        /// </summary>
        private void DeleteInternal(bool firstRun)
        {
            String[] transaction;
            if (firstRun)
                transaction = new string[] { ReportingReport.ObjectName(), ProjectSharedString.ObjectName(), ProjectLanguage.ObjectName() };
            else
                transaction = new string[] { TORVODEXDataObjects.Reporting.ObjectName() };

            IReportingSubSystem reportingSubSystem = Parent.ReportCatalog.Parent.SubSystems[SubSystemType.Reporting] as IReportingSubSystem;
            IApplicationLog log = reportingSubSystem.ApplicationLog;

            try
            {
                // The name is read before the delete so the log line can still report it
                // afterwards.
                string name = this.UniqueName;
                DWCoreObjectUpdater.Delete(this, transaction);
                log.Debug(LogId.ReportingModel, "Report with the Name: '{0}' and Id: '{1}' deleted.", name, base.ID);
            }
            catch (DeletedMemberStillReferencedException)
            {   // try again with auto-checkin enabled and a shorter transaction proclaim list

                // A still-referenced error leads to one retry only when auto check-in is on. A
                // failure on that retry is logged as critical and thrown again, so there are at
                // most two attempts.
                if (DWCoreObjectUpdater.AutoCheckIn)
                {
                    if (firstRun)
                    {
                        log.Warning(LogId.ReportingModel, "Falling back to delete and auto check-in with short transaction proclaim list");
                        DeleteInternal(false);
                    }
                    else
                    {
                        log.Critical(LogId.ReportingModel, "Fall-back delete and auto check-in failed!");
                        throw;
                    }
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// Parent checks only the parent folder, SelfAndParent needs both this report and its
        /// parent to be free, and any other flag checks only this report.
        /// </summary>
        public bool CanCheckOut(CheckOutFlag flag)
        {
            switch (flag)
            {
                case CheckOutFlag.Parent:
                    return this.Parent.CanCheckOut(CheckOutFlag.Self);

                case CheckOutFlag.SelfAndParent:
                    return (!IsCheckedOutByOtherPerson) && this.Parent.CanCheckOut(CheckOutFlag.Self);

                default:
                    return (!IsCheckedOutByOtherPerson);
            }
        }

        /// <summary>
        /// Each of these check-out operations forwards to the updater and returns true once that
        /// call returns.
        /// </summary>
        public bool CheckOut()
        {
            DWCoreObjectUpdater.CheckOut(this);
            return true;
        }
        public bool CheckIn()
        {
            return CheckIn(null);
        }
        public bool CheckIn(string comment)
        {
            DWCoreObjectUpdater.CheckIn(this, comment);
            return true;
        }
        public bool UndoCheckOut()
        {
            DWCoreObjectUpdater.UndoCheckOut(this);
            return true;
        }

        /// <summary>
        /// The updater is given the ReportingReport type along with this object to resolve the
        /// requested service.
        /// </summary>
        public T Service<T>() where T : class
        {
            return DWCoreObjectUpdater.StandardServices<T>(this, typeof(TORVODEXReportObjects.ReportingReport));
        }

        System.Guid IRepositoryObject.ID { get { return base.ID; } }

        /// <summary>
        /// The hash uses only the record ID, which matches Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return base.ID.GetHashCode();
        }

        /// <summary>
        /// Objects are equal only when their runtime types are exactly the same and their IDs
        /// match, so a report never equals a different wrapper type that has the same ID.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
                return false;

            return base.ID == ((IReport)obj).ID;
        }

        public override string ToString()
        {
            // Uses LocalizedName, so an unnamed report shows the placeholder name.
            return LocalizedName;
        }

        /// <summary>
        /// Each of these raise helpers invokes its event only when a handler is attached.
        /// </summary>
        private void OnRefreshed(EventArgs e)
        {
            if (this.Refreshed != null)
                Refreshed(this, e);
        }

        private void OnUpdated(EventArgs e)
        {
            if (this.Updated != null)
                Updated(this, e);
        }

        private void OnDeleting(EventArgs e)
        {
            if (this.Deleting != null)
                Deleting.Invoke(this, e);
        }

        private void OnDeleted(EventArgs e)
        {
            if (this.Deleted != null)
                Deleted.Invoke(this, e);
            // Dispose runs after the Deleted handlers, so those handlers can still use the cached
            // name and properties.
            this.Dispose();
        }

        #region Meth
        /// <summary>
        /// Forwards the change only to a real report that already exists and does not create one.
        /// </summary>
        public void PermissionsChanged()
        {
            if (this.realReport != null)
                this.realReport.PermissionsChanged();
        }
        #endregion
    }
}
