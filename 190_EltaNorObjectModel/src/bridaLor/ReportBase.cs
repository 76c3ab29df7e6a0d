/*
 * Wraps a stored report record (ReportingReport) as the public report object and handles its
 * lifecycle: naming, settings, permissions, check-out state, content-package membership and the
 * binary report stream. Writes to the store run in transactions that claim the types listed in
 * PreclaimList, and DWCoreObjectUpdater.AutoCheckIn is switched off during those writes. Lazily
 * built caches (context, settings, history, permissions, name string) sit in fields; DoRefresh
 * drops or reloads them so later reads see fresh data. Export writes the report, its settings,
 * stream, context, variables and scripts as XML, and ImportInternal reads the same layout back in
 * the same order, then records old-to-new ID mappings so references can be rewritten.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tree;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.Internal;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Subclasses supply the type-specific parts through virtual members such as Type,
    /// ExportAdditional, ImportAdditional, DoUpdate and OnChangeParentType.
    /// </summary>
    internal abstract class ReportBase : IReportBase
    {
        /// <summary>
        /// Underlying database record; almost every property reads or writes through it.
        /// </summary>
        protected ReportingReport report;

        /// <summary>
        /// Created on first use of History and refreshed by CheckIn only if it already exists;
        /// DoRefresh discards it.
        /// </summary>
        private ReportHistoryCollection history;

        /// <summary>
        /// Definition context, built on demand by ReportDefinitionContext; RefreshContext and
        /// subclasses may reset it to null.
        /// </summary>
        protected ReportContext context;

        /// <summary>
        /// Lazily created settings wrapper; DoUpdate saves it only if it has been created, and
        /// DoRefresh discards it.
        /// </summary>
        private ReportSettings settings;

        /// <summary>
        /// Cached name string, filled on first access of NameString; a null lookup result is not
        /// cached, so it is tried again next time.
        /// </summary>
        private IString nameString;

        /// <summary>
        /// Cached identifier keyed by the unique name; StringID rebuilds it when the stored name
        /// changes.
        /// </summary>
        private StringID stringID;

        /// <summary>
        /// Null means not yet computed; PermissionsChanged and DoRefresh reset it so the next read
        /// queries the store again.
        /// </summary>
        private ObjectPermissionAccess? _permissions;

        /// <summary>
        /// Registration with the catalog needs a parent folder because Parent and its Catalog are
        /// reached through report.ReportingParentFolder.
        /// </summary>
        public ReportBase(ReportingReport _report)
        {
            report = _report;

            // do not check for newly created objects if tree is loading
            if (report.ReportingParentFolder != null)
            {
                ((Parent.Catalog as ReportCatalog)).OnCreate(this);
            }
        }

        public event EventHandler<EventArgs> Refreshed;

        public event EventHandler<EventArgs> Updated;

        public event EventHandler<EventArgs> Deleted;

        /// <summary>
        /// Identity comes from the record, so Equals and GetHashCode also rest on it.
        /// </summary>
        public Guid ID
        {
            get { return report.ID; }
        }

        /// <summary>
        /// The base getter reports Standard; subclasses override it. The setter maps each public
        /// type to the stored enum, and a value outside the five listed cases leaves the record
        /// unchanged.
        /// </summary>
        public virtual ReportType Type
        {
            get
            {
                return ReportType.Standard;
            }

            internal set
            {
                switch (value)
                {
                    case ReportType.Standard:
                        report.ReportingReportTypeEnum = EReportingReportType.onVisionReport;
                        break;
                    case ReportType.Style:
                        report.ReportingReportTypeEnum = EReportingReportType.StyleReport;
                        break;
                    case ReportType.Template:
                        report.ReportingReportTypeEnum = EReportingReportType.TemplateReport;
                        break;
                    case ReportType.Link:
                        report.ReportingReportTypeEnum = EReportingReportType.ReportLink;
                        break;
                    case ReportType.Snapshot:
                        report.ReportingReportTypeEnum = EReportingReportType.ReportSnapshot;
                        break;
                }
            }
        }

        /// <summary>
        /// Maps directly to the record's Name field; the setter passes the value by reference to
        /// MaxValues.EnsureStringMaxLength with a limit of 50 before storing it.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return report.Name;
            }

            set
            {
                MaxValues.EnsureStringMaxLength(ref value, 50, null);

                this.report.Name = value;
            }
        }

        public StringID StringID
        {
            get
            {
                // The cached ID is replaced when its name no longer matches, e.g. after UniqueName
                // is set from "A" to "B" the next read builds a new StringID for "B".
                if (this.stringID == null || this.stringID.Name != this.report.Name)
                {
                    this.stringID = new StringID(StringIDType.ReportUniqueName, report.Name);
                }

                return this.stringID;
            }
        }

        public IString Name
        {
            get { return this.NameString; }
        }

        public string LocalizedName
        {
            get
            {
                // With no name string attached, the subsystem's placeholder name is returned
                // instead of the localized text.
                return this.NameString == null ? ReportingSubSystem.NameForObjectWithMissingName : this.NameString.LocalizedText;
            }

            set
            {
                this.NameString.LocalizedText = value;
            }
        }

        public string Description
        {
            get
            {
                // Prefers the localized description string; falls back to the plain Description
                // field of the record when no shared string is linked.
                return this.LocalizedDescription == null ? this.report.Description : this.LocalizedDescription.LocalizedText;
            }

            set
            {
                // The helper works against the catalog's parent; the delegate links any shared
                // string it supplies to the record's description reference.
                ObjectHelper.SetOrCreateDescription(
                    this.Parent.Catalog.Parent,
                    this,
                    value,
                    delegate(ProjectSharedString s)
                    {
                        this.report.ProjectDescSharedString = s;
                    },
                    true);
            }
        }

        public IString LocalizedDescription
        {
            get
            {
                return this.report.ProjectDescSharedString as IString;
            }
        }

        /// <summary>
        /// ChildOrder is the sort key among siblings; Move chooses values between neighbours, so
        /// fractional positions such as 2.5 are expected.
        /// </summary>
        public float Position
        {
            get
            {
                return (float)report.ChildOrder;
            }

            internal set
            {
                report.ChildOrder = value;
            }
        }

        public IFolder Parent
        {
            // Resolves the record's parent folder to its public folder object; the cast assumes
            // that folder is a FolderEx.
            get { return (report.ReportingParentFolder as Internal.FolderEx).RealFolder; }
        }

        public virtual IReportContext ReportDefinitionContext
        {
            get
            {
                // Built once with this report as parent and no engine ID, then reused until
                // RefreshContext clears it.
                if (this.context == null)
                {
                    this.context = new ReportContext(this, null);
                }

                return this.context;
            }
        }

        /// <summary>
        /// A null ID, an unknown engine context, or one belonging to another report all fall back
        /// to the report's definition context.
        /// </summary>
        public IReportContext FindContext(Engine.EngineContextID enginecontextid)
        {
            if (enginecontextid == null)
            {
                return ReportDefinitionContext;
            }

            // Engine contexts are looked up through the catalog's Engines collection.
            IReportContext engineContext = this.Parent.Catalog.Engines.FindReportContext(enginecontextid);
            if (engineContext != null)
            {
                // The ownership check keeps callers from getting a context that was created for a
                // different report.
                if (engineContext.Parent == this)
                {
                    return engineContext;
                }
                else
                {
                    return ReportDefinitionContext;
                }
            }
            else
            {
                return ReportDefinitionContext;
            }
        }

        public IReportSettings Settings
        {
            get
            {
                // Created on first access and kept until DoRefresh clears it.
                if (this.settings == null)
                {
                    this.settings = new ReportSettings(this);
                }

                return this.settings;
            }
        }

        public virtual IReportScripts Scripts
        {
            get { return report.ReportingReportScripts as IReportScripts; }
        }

        public ObjectPermissionAccess Permission
        {
            get
            {
                // Computed once per cache lifetime: Read is always granted, and Edit, Delete and
                // Administer each add their flag when the inherited permission is present, e.g.
                // Edit and Delete only gives Read | Modify | Delete.
                if (!this._permissions.HasValue)
                {
                    this._permissions = ObjectPermissionAccess.Read;

                    if (report.GetInheritedPermission(PermissionID.ObjectPermission.Edit))
                    {
                        this._permissions |= ObjectPermissionAccess.Modify;
                    }

                    if (report.GetInheritedPermission(PermissionID.ObjectPermission.Delete))
                    {
                        this._permissions |= ObjectPermissionAccess.Delete;
                    }

                    if (report.GetInheritedPermission(PermissionID.ObjectPermission.Administer))
                    {
                        this._permissions |= ObjectPermissionAccess.Administer;
                    }
                }

                return this._permissions.Value;
            }
        }

        public CheckStatus CheckStatus
        {
            get { return DWCoreObjectUpdater.GetCheckStatus(report); }
        }

        public bool HasNewParent
        {
            get
            {
                // Walks up through Folder ancestors until a parent is not a Folder; any ancestor
                // still new locally makes this true.
                for (Folder parent = Parent as Folder; parent != null; parent = parent.Parent as Folder)
                {
                    if (parent.DWFolder.ObjectStatus == ObjectDatabaseStatus.LocalNew)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public string CheckedOutBy
        {
            get { return DWCoreObjectUpdater.GetCheckOutBy(report); }
        }

        public bool IsDeleted
        {
            get { return DWCoreObjectUpdater.IsDeleted(report); }
        }

        public bool IsNew
        {
            get { return DWCoreObjectUpdater.IsNew(report, true); }
        }

        public IContentPackage Package
        {
            get { return this.report.ProjectContent as IContentPackage; }
        }

        /// <summary>
        /// Stored as an int on the record and cast to and from the enum.
        /// </summary>
        public ContentObjectState ContentState
        {
            get { return (ContentObjectState)this.report.ProjectContentState; }

            set { this.report.ProjectContentState = (int)value; }
        }

        public IHistoryCollection History
        {
            get
            {
                // Created on first access; CheckIn refreshes it only once it exists.
                if (this.history == null)
                {
                    this.history = new ReportHistoryCollection(this);
                }

                return this.history;
            }
        }

        public IEnumerable<Guid> DependentReports
        {
            // Each stored dependency ID is turned into a Guid lazily as the sequence is
            // enumerated.
            get { return from id in this.report.GetDependentReportIDs() select new Guid(id); }
        }

        public IEnumerable<Guid> DependentBooks
        {
            get { return from id in this.report.GetDependentBookIDs() select new Guid(id); }
        }

        public IEnumerable<Guid> DependentScheduledTasks
        {
            get { return from id in this.report.GetDependentScheduleIDs() select new Guid(id); }
        }

        // REFRESH
        public bool Refresh()
        {
            // Maps the stored type enum as it was before the reload; any value not listed below
            // counts as Standard.
            ReportType converted = ReportType.Standard;
            if (report.ReportingReportTypeEnum == EReportingReportType.ReportLink)
            {
                converted = ReportType.Link;
            }
            else if (report.ReportingReportTypeEnum == EReportingReportType.ReportSnapshot)
            {
                converted = ReportType.Snapshot;
            }
            else if (report.ReportingReportTypeEnum == EReportingReportType.StyleReport)
            {
                converted = ReportType.Style;
            }
            else if (report.ReportingReportTypeEnum == EReportingReportType.TemplateReport)
            {
                converted = ReportType.Template;
            }

            // Reloads the record and drops cached state before listeners run, so handlers of
            // Refreshed see current data.
            DoRefresh();

            if (Refreshed != null)
            {
                Refreshed(this, EventArgs.Empty);
            }

            // When the type this instance reports differs from the type stored before the reload,
            // the catalog is told through OnTypeChanged.
            if (this.Type != converted)
            {
                ((Parent.Catalog as ReportCatalog)).OnTypeChanged(this);
            }

            return true;
        }

        // UPDATE
        public bool Update()
        {
            try
            {
                // PreclaimList names every object type the update may touch.
                report.Root().BeginTransaction(PreclaimList);

                // Automatic check-in is off while DoUpdate writes, and the finally block turns it
                // back on whether the update succeeds or throws.
                DWCoreObjectUpdater.AutoCheckIn = false;

                DoUpdate();

                report.Root().CommitTransaction();

                // Listeners are raised only after the commit has succeeded.
                if (Updated != null)
                {
                    Updated(this, EventArgs.Empty);
                }
            }
            catch
            {
                // Any failure undoes the whole transaction, and the exception is rethrown to the
                // caller.
                report.Root().RollbackTransaction();
                throw;
            }
            finally
            {
                DWCoreObjectUpdater.AutoCheckIn = true;
            }

            return true;
        }

        // DELETE
        public bool Delete()
        {
            // Name strings, scripts and variables are collected before the transaction starts;
            // with the Delete reason the collection does not depend on check-out status.
            List<IString> names = new List<IString>();
            List<ReportingScript> scripts = new List<ReportingScript>();
            List<ReportDefinitionVariable> variables = new List<ReportDefinitionVariable>();
            this.CollectCheckInOutObjects((Parent.Catalog as ReportCatalog), CollectObjectsReason.Delete, null, names, scripts, variables);

            // Root and folder are captured up front because Parent is resolved through the record,
            // which is deleted below.
            Root root = report.Root();
            Folder f = (Parent as Folder);

            try
            {
                root.BeginTransaction(PreclaimList);

                // Every value of every variable is checked out before the recursive delete removes
                // the report.
                foreach (ReportDefinitionVariable variable in variables)
                {
                    foreach (ReportingReportVariableVar var in variable.ReportingReportVariableVars)
                    {
                        var.Checkout(true);
                    }
                }

                report.DeleteRecursive(true);

                // Turned off only after the record delete, so the name strings and scripts deleted
                // next are not checked in automatically.
                DWCoreObjectUpdater.AutoCheckIn = false;

                foreach (IString name in names)
                {
                    name.Delete();
                }

                foreach (ReportingScript script in scripts)
                {
                    script.Delete(true);
                }

                root.CommitTransaction();

                // The folder's report list is reloaded so it no longer lists the deleted report.
                f.Reports.Refresh();
            }
            catch
            {
                // After rollback, the report is registered with the catalog again because it still
                // exists.
                root.RollbackTransaction();
                (Parent.Catalog as ReportCatalog).OnCreate(this);
                throw;
            }
            finally
            {
                DWCoreObjectUpdater.AutoCheckIn = true;
            }

            // Raised only after the transaction committed and AutoCheckIn was restored.
            if (Deleted != null)
            {
                Deleted(this, EventArgs.Empty);
            }

            return true;
        }

        /// <summary>
        /// Moves the report to another folder and/or a new index among its siblings; returns false
        /// for a null target or a refused type change, otherwise true or an exception.
        /// </summary>
        public bool Move(IFolder newParent, int position)
        {
            // Check for null value to prevent client side exceptions
            if (newParent == null)
            {
                return false;
            }

            // Automatic check-in stays off for the whole move and is restored in the finally
            // block.
            DWCoreObjectUpdater.AutoCheckIn = false;
            try
            {
                bool typeChanged = false;
                IFolder oldParent = null;
                // Nesting, type and parent changes apply only when the folder actually changes; a
                // same-folder call only reorders.
                if (Parent != newParent)
                {
                    // may throw exception
                    ObjectHelper.CheckNestingLevel(newParent, true);
                    oldParent = Parent;

                    // Moving into a folder of a different type requires OnChangeParentType to
                    // accept it; the base implementation refuses, so such a move returns false.
                    if (newParent.Type != Parent.Type)
                    {
                        if (this.OnChangeParentType(newParent.Type) == false)
                        {
                            return false;
                        }

                        typeChanged = true;
                    }

                    // Standard reports lose all their POVs when they change folder; the cast
                    // assumes every Standard report is a Report.
                    if (Type == ReportType.Standard)
                    {
                        ((this as Report)).DeleteAllPOVs();
                    }

                    // Only the parent ID is changed here; it is saved by UpdateInternal below.
                    report.IDReportingParentFolder = newParent.ID;
                }

                float position_new;
                // Sibling order is read after the parent ID has been reassigned; position is an
                // index into that ordered list.
                var reports = ((Parent as Folder)).ReportsByPosition;
                IReportBase item = reports.ElementAtOrDefault(position);

                if (item != null)
                {
                    // A new position is the midpoint between neighbours: for siblings at 1, 2, 3,
                    // index 0 gives 0.5 and index 2 gives 2 + (3 - 2) / 2 = 2.5.
                    if (position == 0)
                    {
                        // insert report at position 0
                        position_new = (float)item.Position / 2;
                    }
                    else
                    {
                        // insert report on position > 0
                        var previous_report = reports.ElementAt(position - 1);
                        position_new = (float)previous_report.Position + ((float)item.Position - (float)previous_report.Position) / 2;
                    }
                }
                else
                {
                    // insert report at the end
                    position_new = (reports.Count() > 0) ? reports.Last().Position + 1 : 1;
                }

                Position = position_new;
                // Saves parent and position; this also checks out the record.
                UpdateInternal();

                // second save catalog if type has been changed
                if (typeChanged)
                {
                    (Parent.Catalog as ReportCatalog).OnTypeChanged(this);
                }

                // Both the old and the new folder reload their report lists only when the folder
                // changed.
                if (oldParent != null)
                {
                    oldParent.Reports.Refresh();
                    Parent.Reports.Refresh();
                }
            }
            catch
            {
                // A failed move reloads the record so in-memory state matches the store again,
                // then rethrows.
                DoRefresh();
                throw;
            }
            finally
            {
                DWCoreObjectUpdater.AutoCheckIn = true;
            }

            return true;
        }

        /// <summary>
        /// Parent checks only the folder; SelfAndParent needs both the report and its folder to be
        /// free; any other flag checks only whether another person holds the report.
        /// </summary>
        public bool CanCheckOut(CheckOutFlag flag)
        {
            switch (flag)
            {
                case CheckOutFlag.Parent:
                {
                    return Parent.CanCheckOut(CheckOutFlag.Self);
                }

                case CheckOutFlag.SelfAndParent:
                {
                    if (report.IsCheckedOutByOtherPerson)
                    {
                        return false;
                    }

                    return Parent.CanCheckOut(CheckOutFlag.Self);
                }

                default:
                {
                    return !report.IsCheckedOutByOtherPerson;
                }
            }
        }

        public bool CheckOut()
        {
            try
            {
                // All check-outs run in one transaction, so either every part is checked out or
                // none is.
                report.Root().BeginTransaction(PreclaimList);

                // Order: record, name string, description if present, each variable, then each
                // script.
                this.CheckOutInternal();

                NameString.CheckOut();

                if (LocalizedDescription != null)
                {
                    LocalizedDescription.CheckOut();
                }

                foreach (ReportDefinitionVariable variable in report.ReportingReportVariables)
                {
                    variable.CheckOut();
                }
                
                foreach (ReportScript script in Scripts)
                {
                    script.CheckOut();
                }

                report.Root().CommitTransaction();
            }
            catch
            {
                report.Root().RollbackTransaction();
                throw;
            }

            return true;
        }

        public bool CheckIn()
        {
            // Same as CheckIn with no history comment.
            return this.CheckIn(null);
        }

        public bool CheckIn(string historyComment)
        {
            try
            {
                report.Root().BeginTransaction(PreclaimList);

                // A false result from CheckInInternal rolls back and reports false without
                // throwing.
                if (CheckInInternal(Parent.Catalog as ReportCatalog, historyComment) == false)
                {
                    report.Root().RollbackTransaction();
                    return false;
                }

                report.Root().CommitTransaction();

                // The history is refreshed only if it has been loaded, so the new entry appears in
                // it.
                if (this.history != null)
                {
                    this.history.Refresh();
                }
            }
            catch
            {
                report.Root().RollbackTransaction();
                throw;
            }

            return true;
        }

        public bool UndoCheckOut()
        {
            // The folder is captured before the undo, because it is still needed after the record
            // may have gone.
            Folder f = (Parent as Folder);

            try
            {
                report.Root().BeginTransaction(PreclaimList);

                // A false result rolls back and returns false; an exception rolls back and is
                // rethrown.
                if (UndoCheckOutInternal(Parent.Catalog as ReportCatalog) == false)
                {
                    report.Root().RollbackTransaction();
                    return false;
                }

                report.Root().CommitTransaction();
            }
            catch
            {
                report.Root().RollbackTransaction();
                throw;
            }

            // A record the database still knows is fully reloaded; otherwise only the record is
            // refreshed and the folder's report list is reloaded.
            if (report.ObjectStatus != ObjectDatabaseStatus.DatabaseUnknown)
            {
                DoRefresh();
            }
            else
            {
                report.Refresh(false);
                f.Reports.Refresh();
            }

            return true;
        }

        // OPEN STREAM
        public virtual StreamWrapper GetStream()
        {
            Stream stream;
            // A stored blob of zero or one byte counts as empty, so the default stream embedded in
            // the assembly is returned instead.
            if (report.FileStream.Length <= 1)
            {
                stream = GetDefaultStream();
            }
            else
            {
                // Wraps the stored byte array in a MemoryStream.
                stream = new MemoryStream(report.FileStream);
            }

            return new StreamWrapper(stream);
        }

        /// <summary>
        /// Always returns the embedded default stream, whatever content is stored.
        /// </summary>
        public StreamWrapper GetEmptyStream()
        {
            return new StreamWrapper(this.GetDefaultStream());
        }
        
        // SAVE STREAM
        public void SetStream(Stream stream)
        {
            // Reads the source from its start into a buffer sized to its total length.
            // The buffer then replaces the stored content.
            byte[] stream2 = new byte[stream.Length];
            // The source must be seekable, because both Length and setting Position are used.
            stream.Position = 0;
            int total = 0;
            // Read can return fewer bytes than asked, so reading repeats until the buffer is full
            // or the source ends.
            while (total < stream2.Length)
            {
                int n = stream.Read(stream2, total, stream2.Length - total);
                if (n <= 0)
                {
                    break;
                }

                total += n;
            }

            // If the source ends early, the buffer is cut to what was read, e.g. Length 10 with 6
            // bytes read gives a 6-byte array.
            if (total < stream2.Length)
            {
                Array.Resize(ref stream2, total);
            }

            report.FileStream = stream2;
        }

        public void SetStream(System.Runtime.InteropServices.ComTypes.IStream stream)
        {
            System.Runtime.InteropServices.ComTypes.STATSTG statstg;
            // Stat with flag 0 fills in the stream statistics, including its size cbSize.
            stream.Stat(out statstg, 0);

            byte[] newStream = new byte[statstg.cbSize];
            IntPtr p = IntPtr.Zero;
            // Reads cbSize bytes into the buffer; passing a zero pointer means the count of bytes
            // actually read is not reported back.
            stream.Read(newStream, (int)statstg.cbSize, p);

            report.FileStream = newStream;
        }

        /// <summary>
        /// Order matters: the report is registered for export, BeginExport runs, the Report element
        /// is written, and EndExport runs before the result is read.
        /// </summary>
        public string Export()
        {
            ReportPackageManager manager = new ReportPackageManager(Parent.Catalog.Parent);
            manager.AddForExport(this);
            manager.BeginExport();

            this.ExportInternal(manager);

            manager.EndExport();

            return manager.Builder.Result;
        }

        public string ExportScripts()
        {
            // A null builder makes ExportScripts create a standalone document with Scripts as its
            // root.
            XmlBuilder builder = this.ExportScripts(null);
            return builder.Result;
        }

        public bool ImportScripts(string xml)
        {
            XmlLoader loader = new XmlLoader(xml, true);
            // Imported scripts are added to the existing ones, because overwrite is false.
            return this.ImportScripts(loader, false);
        }

        public void AddSystemVariables()
        {
            ((report.ReportingReportVariables as ReportDefinitionVariables)).AddSystemVariables();
        }

        /// <summary>
        /// IReport returns the underlying record and IContentPackageObjectService returns this
        /// object; any other type is resolved by DWCoreObjectUpdater against the record.
        /// </summary>
        public T Service<T>() where T : class
        {
            if (typeof(T) == typeof(IReport))
            {
                return this.report as T;
            }

            if (typeof(T) == typeof(IContentPackageObjectService))
            {
                return this as T;
            }

            return DWCoreObjectUpdater.StandardServices<T>(this.report, typeof(ReportingReport));
        }

        /// <summary>
        /// Links the record to the package's ProjectContent and marks the content state Modified; a
        /// null package returns false without changes.
        /// </summary>
        public bool AddToPackage(IContentPackage package)
        {
            if (package == null)
            {
                return false;
            }

            this.report.ProjectContent = package.Service<ProjectContent>();
            this.ContentState = ContentObjectState.Modified;
            return true;
        }

        /// <summary>
        /// Returns false when the report is not in a package; otherwise it unlinks it and sets the
        /// state to Invalid.
        /// </summary>
        public bool RemoveFromPackage()
        {
            if (this.report.ProjectContent == null)
            {
                return false;
            }

            this.report.ProjectContent = null;
            this.ContentState = ContentObjectState.Invalid;
            return true;
        }

        public void PermissionsChanged()
        {
            // Clears the cached permissions so the next read of Permission asks the store again.
            this._permissions = null;
        }

        public override string ToString()
        {
            return string.Format("Type = {0}, Name = {1}", this.Type, this.LocalizedName);
        }

        public override bool Equals(object obj)
        {
            // Two report objects are equal when their IDs match, in line with GetHashCode.
            return DWCoreObjectUpdater.Equals(this, obj, r => r.ID);
        }

        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }

        // for internal access

        public ReportingReport DWReport
        {
            get { return report; }
        }

        /// <summary>
        /// Lazily links the record's shared name string as an IString; DoRefresh reloads it but
        /// does not replace the cached instance.
        /// </summary>
        private IString NameString
        {
            get
            {
                if (this.nameString == null)
                {
                    this.nameString = this.report.ProjectNameSharedString as IString;
                }

                return this.nameString;
            }
        }

        /// <summary>
        /// Replaces the stored content with the given array as is, with no copy or length check.
        /// </summary>
        public void SetStreamInternal(byte[] stream)
        {
            report.FileStream = stream;
        }

        /// <summary>
        /// Checks out the record, writes the context definition when one has been built and the
        /// report is not a Link, saves the record, then calls OnUpdated.
        /// </summary>
        public virtual bool UpdateSingle(UpdateMode mode)
        {
            DWCoreObjectUpdater.CheckOut(report);

            // A context that was never built has nothing to save, so the stored XMLContext is
            // kept.
            if (this.context != null && this.Type != ReportType.Link)
            {
                report.XMLContext = this.context.Definition;
            }

            DWCoreObjectUpdater.Update(report);

            this.OnUpdated();

            return true;
        }

        /// <summary>
        /// Same steps as UpdateSingle; used by Move and DoUpdate.
        /// </summary>
        public bool UpdateInternal()
        {
            DWCoreObjectUpdater.CheckOut(report);

            if (this.context != null && this.Type != ReportType.Link)
            {
                report.XMLContext = this.context.Definition;
            }

            DWCoreObjectUpdater.Update(report);

            this.OnUpdated();

            return true;
        }

        /// <summary>
        /// Hook for subclasses, called after every record save through UpdateSingle or
        /// UpdateInternal.
        /// </summary>
        public virtual void OnUpdated()
        {
        }

        public void ExportInternal(ReportPackageManager manager)
        {
            // Writes the Report element with ID, Type and UniqueName attributes; ImportInternal
            // reads them in this order.
            manager.Builder.BeginElement("Report", "ID", this.ID);
            manager.Builder.AddAttribute("Type", this.Type.ToString());
            manager.Builder.AddAttribute("UniqueName", this.UniqueName);

            ObjectHelper.ExportNameAndDescription(manager, this, false);

            // Element names here must match those ImportInternal reads, including CalcualtionArea.
            manager.Builder.AddElement("Position", this.Position);
            manager.Builder.AddElement("Permissions", this.Permission);

            manager.Builder.AddElement("CalculateActionConditions", Settings.CalculateActionConditions);
            manager.Builder.AddElement("CalcualtionArea", Settings.CalculationArea);
            manager.Builder.AddElement("CalculationMode", Settings.CalculationMode);
            manager.Builder.AddElement("EditParameterValues", Settings.EditParameterValues);
            manager.Builder.AddElement("HideInViewer", Settings.HideInViewer);
            manager.Builder.AddElement("ImmediateWriteback", Settings.ImmediateWriteback);
            manager.Builder.AddElement("WritebackBehavior", Settings.WritebackBehavior);

            // Subclass content comes before dependencies, and everything is nested inside the
            // Report element.
            this.ExportAdditional(manager);

            // Dependencies go to the manager's updater, not to the XML.
            this.CollectDependencies(manager.Updater);

            manager.Builder.EndElement();
        }

        protected virtual void ExportAdditional(PackageManager manager)
        {
            // Writes Stream, ReportContext, variables, then Scripts; ImportAdditional reads them
            // in the same order.
            ReportContext c = (this.ReportDefinitionContext as ReportContext);
            var content = report.GetFileStreamAsBlobStream(BlobAccess.Read);
            manager.Builder.AddElement("Stream", content);
            manager.Builder.AddXmlFragment("ReportContext", c.Definition);
            c.ExportVariablesInternal(manager.Builder);
            this.ExportScripts(manager.Builder);
        }

        /// <summary>
        /// With a null builder a new one is started with a root Scripts element; otherwise a
        /// Scripts element is opened in the given builder. Either way the element is closed before
        /// returning.
        /// </summary>
        private XmlBuilder ExportScripts(XmlBuilder builder)
        {
            if (builder == null)
            {
                builder = new XmlBuilder("Scripts", 1);
            }
            else
            {
                builder.BeginElement("Scripts");
            }

            foreach (ReportScript script in Scripts)
            {
                script.ExportInternal(builder);
            }

            builder.EndElement();

            return builder;
        }

        /// <summary>
        /// Reads a Report element written by ExportInternal into this object. Returns false if a
        /// required attribute or element is missing, if the type differs while typeChange is
        /// NoChange, or if ImportAdditional fails.
        /// </summary>
        public bool ImportInternal(PackageManager manager, ReportTypeChange typeChange, string overridenUniqueName, bool overwrite)
        {
            bool entered = false;
            // If the loader is not already on a Report element it selects one, and remembers to
            // leave it at the end.
            if (string.Compare(manager.Loader.NodeName, "Report") != 0)
            {
                if (manager.Loader.SelectElement("Report") == false)
                {
                    return false;
                }

                entered = true;
            }

            Guid imported_id;
            if (!manager.Loader.ReadAttribute("ID", out imported_id))
            {
                return false;
            }

            ReportType imported_type;
            if (!manager.Loader.ReadAttribute("Type", out imported_type))
            {
                return false;
            }

            if (typeChange == ReportTypeChange.NoChange)
            {
                if (imported_type != Type)
                {
                    return false;
                }
            }

            string imported_uniqueName;
            if (!manager.Loader.ReadAttribute("UniqueName", out imported_uniqueName))
            {
                return false;
            }

            // A non-empty override replaces the imported unique name, e.g. override "Copy1" is
            // used instead of the stored name.
            this.UniqueName = string.IsNullOrEmpty(overridenUniqueName) ? imported_uniqueName : overridenUniqueName;

            Guid imported_id_name;
            Guid imported_id_description;
            ObjectHelper.ImportNameAndDescription(manager, this, out imported_id_name, out imported_id_description);

            float position;
            if (!manager.Loader.ReadElement("Position", out position))
            {
                return false;
            }

            ObjectPermissionAccess permissions;
            if (!manager.Loader.ReadElement("Permissions", out permissions))
            {
                return false;
            }

            // Settings elements are optional: each one missing keeps its current value, and they
            // are assigned inside ExecuteNoUpdate.
            DWCoreObjectUpdater.ExecuteNoUpdate(
                delegate
                {
                    bool value;
                    if (manager.Loader.ReadElement("CalculateActionConditions", out value))
                    {
                        this.Settings.CalculateActionConditions = value;
                    }

                    ReportCalculationArea area;
                    if (manager.Loader.ReadElement("CalcualtionArea", out area))
                    {
                        this.Settings.CalculationArea = area;
                    }

                    ReportCalculationMode mode;
                    if (manager.Loader.ReadElement("CalculationMode", out mode))
                    {
                        this.Settings.CalculationMode = mode;
                    }

                    bool editParameters;
                    if (manager.Loader.ReadElement("EditParameterValues", out editParameters))
                    {
                        this.Settings.EditParameterValues = editParameters;
                    }

                    bool hide;
                    if (manager.Loader.ReadElement("HideInViewer", out hide))
                    {
                        this.Settings.HideInViewer = hide;
                    }

                    WritebackMode wbm;
                    if (manager.Loader.ReadElement("ImmediateWriteback", out wbm))
                    {
                        this.Settings.ImmediateWriteback = wbm;
                    }

                    WritebackBehavior wbb;
                    if (manager.Loader.ReadElement("WritebackBehavior", out wbb))
                    {
                        this.Settings.WritebackBehavior = wbb;
                    }
                });

            // Position is assigned only after all required header elements were read.
            this.Position = position;

            if (ImportAdditional(manager, overwrite) == false)
            {
                return false;
            }

            if (manager.Options.ContentPackage != null)
            {
                this.AddToPackage(manager.Options.ContentPackage);
            }

            // Saves everything imported in one transaction before the ID mappings are recorded.
            this.Update();

            // Maps the imported ID, unique name, name string and description string to their new
            // counterparts so references in other imported objects can be rewritten.
            manager.Updater.Add(new ContextObjectID(ContextObjectType.Report, imported_id), new ContextObjectID(ContextObjectType.Report, this.ID));
            manager.Updater.Add(new StringID(StringIDType.ReportUniqueName, imported_uniqueName), StringID);
            if (imported_id_name != Guid.Empty)
            {
                manager.Updater.Add(new ContextObjectID(ContextObjectType.String, imported_id_name), new ContextObjectID(ContextObjectType.String, Name.ID));
            }

            // The description mapping is skipped when the export had none or no description string
            // exists here.
            if (imported_id_description != Guid.Empty && LocalizedDescription != null)
            {
                manager.Updater.Add(new ContextObjectID(ContextObjectType.String, imported_id_description), new ContextObjectID(ContextObjectType.String, LocalizedDescription.ID));
            }

            manager.RegisterImportedObject(this);

            // Leaves the Report element only if this method selected it.
            if (entered)
            {
                manager.Loader.UnselectElement();
            }

            return true;
        }

        protected virtual bool ImportAdditional(PackageManager manager, bool overwrite)
        {
            // The Stream element is read first but copied into the record only after the context,
            // variables and scripts were imported successfully.
            Stream stream;
            if (manager.Loader.ReadElement("Stream", out stream) == false)
            {
                return false;
            }

            string fragment;
            if (manager.Loader.GetXmlFragment("ReportContext", out fragment) == false)
            {
                return false;
            }
            // The context XML is stored before variables are imported, so ImportVariablesInternal
            // works against the imported context.
            report.XMLContext = fragment;

            if ((this.ReportDefinitionContext as ReportContext).ImportVariablesInternal(manager, overwrite) == false)
            {
                return false;
            }

            if (this.ImportScripts(manager.Loader, overwrite) == false)
            {
                return false;
            }

            byte[] bytes = new byte[stream.Length];
            // The stream is rewound before copying; the loader hands it back at its start.
            stream.Position = 0;
            // A single Read call copies the content, and the length is cast to int.
            stream.Read(bytes, 0, (int)stream.Length);
            report.FileStream = bytes;

            return true;
        }

        /// <summary>
        /// Loads the definition context with the ID mappings, then has the reporting subsystem's
        /// callback rewrite the report stream; returns false if the callback fails.
        /// </summary>
        public virtual bool UpdateDependencies(ContextObjectIDManager updater, bool generateNewObjectIDs)
        {
            (this.ReportDefinitionContext as ReportContext).LoadContext(updater);
            var reporting = Parent.Catalog.Parent.SubSystems[SubSystemType.Reporting] as IReportingSubSystem;
            if ((reporting as ReportingSubSystem).Callback.UpdateReportStream(this, updater, generateNewObjectIDs) == false)
            {
                return false;
            }

            return true;
        }

        private bool ImportScripts(XmlLoader loader, bool overwrite)
        {
            ReportScript script;
            var type = ScriptType.Undefined;

            // Selects a Scripts element unless the loader is already on one; a missing element
            // returns false.
            if (string.Compare(loader.NodeName, "Scripts") != 0)
            {
                if (loader.SelectElement("Scripts") == false)
                {
                    return false;
                }
            }

            // With overwrite, every existing script is removed before importing, so the result
            // holds only the imported set.
            if (overwrite == true)
            {
                (Scripts as ReportScripts).RemoveAll();
            }

            // Each child element becomes one new script of the type read from its attribute; the
            // first failure stops the loop and the method returns false.
            if (loader.ForEachChildElement(
                delegate
                {
                    if (loader.ReadAttribute("Type", out type) == false)
                    {
                        return false;
                    }

                    // A script is added under the placeholder name "NewScript" and then filled in
                    // by ImportInternal.
                    script = Scripts.Add(type, "NewScript") as ReportScript;
                    if (script == null)
                    {
                        return false;
                    }

                    if (script.ImportInternal(loader) == false)
                    {
                        return false;
                    }

                    return true;
                }) == false)
            {
                return false;
            }

            // Runs only after a successful loop; failure paths return before leaving the element.
            loader.UnselectElement();
            
            return true;
        }

        /// <summary>
        /// Checks out only the record; CheckOut handles strings, variables and scripts.
        /// </summary>
        public bool CheckOutInternal()
        {
            DWCoreObjectUpdater.CheckOut(report);
            return true;
        }

        public bool CheckInInternal(ReportCatalog catalog, string comment)
        {
            List<IString> names = new List<IString>();
            List<ReportingScript> scripts = new List<ReportingScript>();
            // Variables are not collected for check-in, so only the name strings and scripts are
            // checked in here.
            this.CollectCheckInOutObjects(catalog, CollectObjectsReason.CheckIn, null, names, scripts, null);

            // The record and its children are checked in first with the comment, then the strings
            // and scripts.
            DWCoreObjectUpdater.CheckInRecursive(this.report, comment);

            foreach (IString name in names)
            {
                name.CheckIn();
            }

            foreach (ReportingScript script in scripts)
            {
                DWCoreObjectUpdater.CheckIn(script);
            }

            // Reloads the script list so it reflects the state after check-in.
            this.RefreshAfterCheck();

            return true;
        }

        public bool UndoCheckOutInternal(ReportCatalog catalog)
        {
            List<IString> names = new List<IString>();
            List<ReportingScript> scripts = new List<ReportingScript>();
            // Collects the same objects as CheckInInternal and reverts them in the same order:
            // record tree, strings, scripts.
            this.CollectCheckInOutObjects(catalog, CollectObjectsReason.UndoCheckOut, null, names, scripts, null);

            DWCoreObjectUpdater.UndoCheckOutRecursive(this.report);

            foreach (IString name in names)
            {
                name.UndoCheckOut();
            }

            foreach (ReportingScript script in scripts)
            {
                DWCoreObjectUpdater.UndoCheckOut(script);
            }

            this.RefreshAfterCheck();

            return true;
        }

        [SuppressMessage("gendarme", "IDisposableAttributeAndDestructorCorrectness", MessageId = "reports")]
        [SuppressMessage("gendarme", "DoNotPassTypesByReference", MessageId = "reports,names,scripts, variables")]
        public void CollectCheckInOutObjects(ReportCatalog catalog, CollectObjectsReason reason, List<ReportBase> reports, List<IString> names, List<ReportingScript> scripts, List<ReportDefinitionVariable> variables)
        {
            // Fills the given lists with objects linked to this report. Only the reports list and
            // the variables list may be null.
            CheckStatus status = this.CheckStatus;

            // A report is added to the reports list only for CheckIn or UndoCheckOut and only when
            // checked out by the current user.
            if (reports != null)
            {
                if (reason == CollectObjectsReason.CheckIn || reason == CollectObjectsReason.UndoCheckOut)
                {
                    if (status == CheckStatus.CheckedOutByMe)
                    {
                        reports.Add(this);
                    }
                }
            }

            // For CheckIn and UndoCheckOut nothing more is collected unless the current user holds
            // the check-out; the Delete reason always continues.
            if (reason == CollectObjectsReason.CheckIn || reason == CollectObjectsReason.UndoCheckOut)
            {
                if (status != CheckStatus.CheckedOutByMe)
                {
                    return;
                }
            }

            if (NameString != null)
            {
                names.Add(NameString);
            }
            else
            {
                // A name string no longer attached is looked up by its stored ID among deleted
                // shared strings, so it can still be checked in or deleted.
                IString n = (catalog.Parent as Project).ProjectSharedStrings.RummageTrashcan()[report.ProjectNameSharedStringID] as IString;
                if (n != null)
                {
                    names.Add(n);
                }
            }

            if (LocalizedDescription != null)
            {
                names.Add(LocalizedDescription);
            }
            else
            {
                // The trashcan is searched for a description only when the record still holds a
                // description ID.
                if (report.ProjectDescSharedStringID != Guid.Empty)
                {
                    IString d = (catalog.Parent as Project).ProjectSharedStrings.RummageTrashcan()[report.ProjectDescSharedStringID] as IString;
                    if (d != null)
                    {
                        names.Add(d);
                    }
                }
            }

            // The script list is reloaded first so scripts added or removed since the last load
            // are included.
            report.ReportingReportScripts.Refresh();
            foreach (ReportingReportScript rrs in report.ReportingReportScripts)
            {
                ReportScript reportScript = (ReportScript)(rrs);
                scripts.Add(reportScript.ReportingScript);
            }

            // Deleted script links are included too, and each one's script is looked up by ID in
            // the root's deleted scripts.
            var rScripts = report.ReportingReportScripts.RummageTrashcan();
            if (rScripts != null)
            {
                foreach (ReportingReportScript rrs in rScripts)
                {
                    ReportScript reportScript = (ReportScript)(rrs);
                    scripts.Add(catalog.DWRoot.ReportingScripts.RummageTrashcan()[reportScript.ReportingScriptID]);
                }
            }

            // Variables, live and deleted, are gathered only when a list is supplied, which Delete
            // does.
            if (variables != null)
            {
                foreach (ReportingReportVariable rrv in report.ReportingReportVariables)
                {
                    ReportDefinitionVariable rrvVar = (ReportDefinitionVariable)(rrv);
                    variables.Add(rrvVar);
                }

                var rVars = report.ReportingReportVariables.RummageTrashcan();
                if (rVars != null)
                {
                    foreach (ReportingReportVariable rrv in rVars)
                    {
                        ReportDefinitionVariable rrvVar = (ReportDefinitionVariable)(rrv);
                        variables.Add(rrvVar);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the name and description strings with each of their text languages, then the
        /// reporting callback's dependencies, returning false if that callback fails.
        /// </summary>
        public virtual bool CollectDependencies(ContextObjectIDManager collector)
        {
            collector.Add(this.Name.ContextObject.ID);
            foreach (ILanguage language in from s in Name.Texts select s.Language)
            {
                collector.Add(language.StringID);
            }

            if (LocalizedDescription != null)
            {
                collector.Add(LocalizedDescription.ContextObject.ID);
                foreach (ILanguage language in from s in LocalizedDescription.Texts select s.Language)
                {
                    collector.Add(language.StringID);
                }
            }

            var reporting = Parent.Catalog.Parent.SubSystems[SubSystemType.Reporting] as IReportingSubSystem;
            if ((reporting as ReportingSubSystem).Callback.GetDependencies(this, collector) == false)
            {
                return false;
            }

            // After the callback, every String ID collected so far also gets the languages of its
            // texts, including strings the callback added.
            var realm = Parent.Catalog.Parent.SubSystems[SubSystemType.Common] as QuateTo.ObjectModel.ICommonSubSystem;
            foreach (ContextObjectID id in collector.CollectedIDs.Where(id => id.Type == ContextObjectType.String))
            {
                IString s = realm.Strings[id.ID];
                if (s != null)
                {
                    foreach (ILanguage language in from s2 in s.Texts select s2.Language)
                    {
                        collector.Add(language.StringID);
                    }
                }
            }

            // Only report objects bound to a relational list pass their list's dependencies on.
            foreach (IReportObject engineObject in this.ReportDefinitionContext.ReportObjects)
            {
                if (engineObject.List != null && engineObject.List.Type.HasFlag(ListType.Relational))
                {
                    engineObject.List.CollectDependencies(collector, false);
                }
            }

            return true;
        }

        public virtual void RefreshAfterCheck()
        {
            // Base behaviour only reloads the script links; subclasses may refresh more after
            // check-in or undo.
            report.ReportingReportScripts.Refresh();
        }

        public void RefreshContext()
        {
            // The next ReportDefinitionContext access builds a new context.
            this.context = null;
        }

        // * check if the report has user created variables
        public bool HasUserVariables
        {
            get
            {
                // Returns true on the first variable that is not a system variable; an empty set
                // gives false.
                foreach (IReportVariable var in this.ReportDefinitionContext.ReportVariables)
                {
                    if (var.IsSystemVariable == false)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        protected virtual void DoRefresh()
        {
            // Lazy properties are unloaded before the record reloads, so they are read again on
            // next use.
            report.UnloadLazyProperties();
            report.Refresh(true);
            NameString.Refresh();
            if (LocalizedDescription != null)
            {
                LocalizedDescription.Refresh();
            }

            if (context != null)
            {
                context.Refresh();
            }

            // History, settings and permissions are rebuilt lazily on next access.
            history = null;
            settings = null;
            _permissions = null;
        }

        protected virtual void DoUpdate()
        {
            // Existing reports save settings before the record; new reports save them only after
            // UpdateInternal has written the record.
            bool isNew = report.IsNew;
            if (!isNew && settings != null)
            {
                settings.Update();
            }

            // Name and description strings are saved before the record.
            NameString.Update();
            if (LocalizedDescription != null)
            {
                LocalizedDescription.Update();
            }

            UpdateInternal();

            if (isNew && settings != null)
            {
                settings.Update();
            }

            // Scripts are saved last, after the record.
            foreach (ReportScript script in Scripts)
            {
                script.Update();
            }
        }

        /// <summary>
        /// A new array on each read of the object-type names passed to every BeginTransaction in
        /// this class.
        /// </summary>
        public static string[] PreclaimList
        {
            get
            {
                return new string[] 
                { 
                    ReportingReport.ObjectName(), 
                    ReportingPOV.ObjectName(), 
                    ReportingPOVSetting.ObjectName(), 
                    ReportingScript.ObjectName(), 
                    ReportingReportScript.ObjectName(), 
                    ReportingReportVariable.ObjectName(),
                    ReportingReportVariableVar.ObjectName(),
                    ProjectSharedString.ObjectName(),
                    ProjectSharedStringValue.ObjectName(),
                    ReportingReportUserSetting.ObjectName()
                };
            }
        }

        /// <summary>
        /// Writes an element holding only the ID and UniqueName attributes, the form
        /// GetReportFromXml reads back.
        /// </summary>
        public static void PutReportToXml(XmlBuilder builder, string elementName, IReportBase report)
        {
            builder.BeginElement(elementName);
            builder.AddAttribute("ID", report.ID);
            builder.AddAttribute("UniqueName", report.UniqueName);
            builder.EndElement();
        }

        public static bool GetReportFromXml(XmlLoader loader, string elementName, IReportCatalog catalog, out IReportBase report)
        {
            // Reads the attribute form only; GetReportFromXmlEx also accepts the older element
            // form.
            return GetReportFromXml(loader, elementName, catalog, false, out report);
        }

        public static bool GetReportFromXmlEx(XmlLoader loader, string elementName, IReportCatalog catalog, out IReportBase report)
        {
            return GetReportFromXml(loader, elementName, catalog, true, out report);
        }

        /// <summary>
        /// Returns false only when the element is missing; when no report matches it still returns
        /// true with report set to null, so callers must check it.
        /// </summary>
        private static bool GetReportFromXml(XmlLoader loader, string elementName, IReportCatalog catalog, bool checkForConversion, out IReportBase report)
        {
            Guid id = Guid.Empty;
            string name = null;
            report = null;

            // For loader data with CustomVersion 1 or lower, the ID is read as the element's own
            // value and no name is available.
            if (checkForConversion && loader.CustomVersion <= 1)
            {
                if (!loader.ReadElement(elementName, out id))
                {
                    return false;
                }
            }
            else
            {
                if (!loader.SelectElement(elementName))
                {
                    return false;
                }

                loader.ReadAttribute("ID", out id);
                loader.ReadAttribute("UniqueName", out name);
                loader.UnselectElement();
            }

            // Looks the report up by ID first, then by unique name when a name was read.
            report = catalog.FindReport(id);
            if (report == null && name != null)
            {
                report = catalog.FindReport(name);
            }

            return true;
        }

        public virtual string XMLReportContext
        {
            get
            {
                return report.XMLContext;
            }
        }

        public virtual IReportVariables ReportVariables
        {
            get
            {
                return report.ReportingReportVariables as IReportVariables;
            }
        }

        public virtual void OnEngineVariablesCreated(IReportContext engineContext)
        {
        }

        /// <summary>
        /// The base refuses every folder type change, which makes Move return false.
        /// </summary>
        public virtual bool OnChangeParentType(FolderType toType)
        {
            return false;
        }

        protected void SetStyleInternal(IReportStyle style)
        {
            // A null style clears the template; otherwise the style's underlying record becomes
            // the template, assuming the style is a ReportBase.
            if (style == null)
            {
                report.ReportTemplate = null;
            }
            else
            {
                report.ReportTemplate = (style as ReportBase).DWReport;
            }
        }

        private Stream GetDefaultStream()
        {
            // Loads the default spreadsheet content embedded in the assembly of the runtime type.
            return this.GetType().Assembly.GetManifestResourceStream("EltaNor.ObjectModel.Resources.SpreadsheetDefaultStream.bin");
        }
    }
}
