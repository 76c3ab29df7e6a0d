/*
 * Wraps one reporting tree node as a report catalog, exposing its name, description, permissions,
 * check state and its folder, book folder, schedule and script collections. Folder and report
 * lookups check two ID-keyed dictionaries of wrappers before querying the tree. Those dictionaries
 * are filled through OnCreate and emptied by RefreshInternal, which also drops the lazily built
 * root folder collection, the settings and the cached permission flags. Recursive check-out,
 * check-in and undo-check-out open a transaction on the tree root, walk root folders and then book
 * folders, and commit only if every child succeeds. Refresh, Update and Delete each raise their
 * matching event after the underlying work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaNor.ObjectModel.Internal;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Every property and operation delegates to the single reporting node given to the
    /// constructor, or to DWCoreObjectUpdater acting on it; this class adds lazy collections,
    /// lookup caches and the recursive transaction handling.
    /// </summary>
    internal class ReportCatalog : IReportCatalog
    {
        /// <summary>
        /// Both caches start empty and fill only through lookups and OnCreate; the engines
        /// collection is built once here and, unlike the other derived state, is not reset by
        /// RefreshInternal.
        /// </summary>
        public ReportCatalog(AlnoLix.Tree.Reporting _reporting)
        {
            reporting = _reporting;
            folderCache = new Dictionary<Guid, Folder>();
            reportCache = new Dictionary<Guid, ReportBase>();
            engines = new Engine.Engines();
        }

        #region INamedRepositoryObject Members

        public Guid ID
        {
            get 
            {
                return reporting.ID;
            }
        }

        public string UniqueName
        {
            get
            {
                return reporting.Name;
            }
            set
            {
                // The node is checked out before the new name is written; Description follows the
                // same order.
                this.CheckOutInternal();
                reporting.Name = value;
            }
        }

        public string Description
        {
            get
            {
                return reporting.Description;
            }
            set
            {
                this.CheckOutInternal();
                reporting.Description = value;
            }
        }

        #endregion

        #region IObjectSecurity Members

        /// <summary>
        /// Computed on first read and cached until PermissionsChanged or RefreshInternal clears it.
        /// It starts at Read and ORs in one flag for each inherited permission granted. For
        /// example, with Edit and Delete granted but not Administer, the result is Read | Modify |
        /// Delete.
        /// </summary>
        public ObjectPermissionAccess Permission
        {
            get 
            {
                if (!_permissions.HasValue)
                {
                    _permissions = ObjectPermissionAccess.Read;
                    if (reporting.GetInheritedPermission(PermissionID.ObjectPermission.Edit))
                        _permissions |= ObjectPermissionAccess.Modify;
                    if (reporting.GetInheritedPermission(PermissionID.ObjectPermission.Delete))
                        _permissions |= ObjectPermissionAccess.Delete;
                    if (reporting.GetInheritedPermission(PermissionID.ObjectPermission.Administer))
                        _permissions |= ObjectPermissionAccess.Administer;
                }
                return _permissions.Value;
            }
        }

        /// <summary>
        /// Built the same way as Permission but starting from None. For example, if only
        /// CreateSchedule is granted, the result is CreateScheduledTasks alone.
        /// </summary>
        public SpecialPermission SpecialPermission
        {
            get 
            {
                if (!_specialPermissions.HasValue)
                {
                    _specialPermissions = SpecialPermission.None;
                    if (reporting.GetInheritedPermission(PermissionID.ReportCatalogPermission.BrowseFolderReport))
                        _specialPermissions |= SpecialPermission.BrowseContent;
                    if (reporting.GetInheritedPermission(PermissionID.ReportCatalogPermission.AdministerSchedules))
                        _specialPermissions |= SpecialPermission.AdministerScheduledTasks;
                    if (reporting.GetInheritedPermission(PermissionID.ReportCatalogPermission.CreateSchedule))
                        _specialPermissions |= SpecialPermission.CreateScheduledTasks;
                }
                return _specialPermissions.Value;
            }
        }

        #endregion

        #region ICheckable Members

        public CheckStatus CheckStatus
        {
            get 
            {
                return DWCoreObjectUpdater.GetCheckStatus(reporting);
            }
        }

        /// <summary>
        /// Treats CheckStatus as flags and ORs the node's own status with the recursive status of
        /// every root folder and book folder, so a state set anywhere below shows up in the
        /// combined value.
        /// </summary>
        public CheckStatus CheckStatusRecursive 
        {
            get 
            {
                CheckStatus status = this.CheckStatus;
                foreach (Folder folder in Folders)
                {
                    status |= folder.CheckStatusRecursive;
                }
                foreach (BookFolder folder in BookFolders)
                {
                    status |= folder.CheckStatusRecursive;
                }
                return status;
            }
        }

        #endregion

        #region ICheckableParent Members

        /// <summary>
        /// A catalog never reports a new parent, so parent-related checks always see it as
        /// established.
        /// </summary>
        public bool HasNewParent
        {
            get { return false; }
        }

        #endregion

        #region IUpdatableCheckable Members

        public string CheckedOutBy
        {
            get 
            {
                return DWCoreObjectUpdater.GetCheckOutBy(reporting);
            }
        }

        public bool IsDeleted
        {
            get 
            {
                return DWCoreObjectUpdater.IsDeleted(reporting);
            }
        }

        public bool IsNew
        {
            get 
            {
                return DWCoreObjectUpdater.IsNew(reporting, false);
            }
        }

        /// <summary>
        /// Looks only at children, not at the node's own IsNew, and stops at the first root folder
        /// or book folder that reports a new object.
        /// </summary>
        public bool ContainsNewObjects
        {
            get
            {
                foreach (Folder folder in Folders)
                {
                    if (folder.ContainsNewObjects)
                        return true;
                }
                foreach (BookFolder folder in BookFolders)
                {
                    if (folder.ContainsNewObjects)
                        return true;
                }
                return false;
            }
        }

        #endregion

        #region ISubObject Members

        public IProject Parent
        {
            get 
            {
                return reporting.Project as IProject;
            }
        }

        #endregion

        #region IReportCatalog Members

        /// <summary>
        /// Built on first access with a null parent folder, marking these as root folders.
        /// RefreshInternal sets the field back to null so the next read rebuilds it from the
        /// refreshed node.
        /// </summary>
        public IFolders Folders
        {
            get
            {
                if (rootFolders == null)
                {
                    rootFolders = new Folders(this, null, reporting.ReportingFolders);
                }
                return rootFolders;
            }
        }

        public Engine.IEngines Engines
        {
            get { return engines; }
        }

        /// <summary>
        /// Deferred: the root folders are flattened only when the result is enumerated, so the
        /// sequence reflects the folder tree at that time.
        /// </summary>
        public IEnumerable<IReportBase> AllReports
        {
            get
            {
                return Folders.Cast<Folder>().SelectMany<Folder, IReportBase>(folder => folder.AllReports);
            }
        }

        /// <summary>
        /// Yields each root folder's descendants before the folder itself, so children always come
        /// before their parents in the sequence.
        /// </summary>
        public IEnumerable<IFolder> AllFolders
        {
            get
            {
                foreach (Folder folder in Folders)
                {
                    foreach (IFolder subFolder in folder.AllFolders)
                    {
                        yield return subFolder;
                    }
                    yield return folder;
                }
            }
        }

        public IBookFolders BookFolders
        {
            get
            {
                return reporting.ReportingBookFolders as IBookFolders;
            }
        }

        public IEnumerable<IBook> AllBooks
        {
            get
            {
                // Deferred like AllReports; each book folder supplies its own AllBooks.
                return BookFolders.SelectMany(folder => folder.AllBooks);
            }
        }

        /// <summary>
        /// Uses the same child-before-parent order as AllFolders, applied to book folders.
        /// </summary>
        public IEnumerable<IBookFolder> AllBookFolders
        {
            get
            {
                foreach (IBookFolder folder in BookFolders)
                {
                    foreach (IBookFolder subFolder in folder.AllFolders)
                    {
                        yield return subFolder;
                    }
                    yield return folder;
                }
            }
        }

        public IScheduledTasks ScheduledTasks
        {
            get
            {
                return reporting.ReportingSchedules as IScheduledTasks;
            }
        }

        /// <summary>
        /// Created lazily, bound to this catalog, and dropped by RefreshInternal.
        /// </summary>
        public IReportCatalogSettings Settings
        {
            get
            {
                if (settings == null)
                {
                    settings = new ReportCatalogSettings(this);
                }
                return settings;
            }
        }

        public IRepositoryScripts Scripts
        {
            get
            {
                return reporting.ReportingScripts as IRepositoryScripts;
            }
        }

        #endregion

        #region IRefreshable Members

        /// <summary>
        /// Refresh data
        /// </summary>
        public bool RefreshInternal()
        {
            // Reloads the node first, then clears every derived cache so later reads rebuild from
            // fresh data. Wrappers handed out earlier are no longer in the caches, so a later
            // lookup may return a different instance for the same ID.
            reporting.Refresh(true);

            // reinitialize report catalog root and all sub-folders recursively
            rootFolders = null;
            settings = null;
            reportCache.Clear();
            folderCache.Clear();

            // reset report catalog permission
            _permissions = null;
            _specialPermissions = null;

            return true;
        }

        public bool Refresh()
        {
            // Raises Refreshed only after the caches have been cleared, so handlers already see
            // the reset state; the method always returns true.
            RefreshInternal();
            if (Refreshed != null)
            {
                Refreshed(this, EventArgs.Empty);
            }
            return true;
        }

        #endregion

        #region IUpdatable Members

        public bool UpdateInternal()
        {
            // Always returns true; any failure can only surface as an exception from
            // DWCoreObjectUpdater.Update.
            DWCoreObjectUpdater.Update(reporting);
            return true;
        }

        public bool Update()
        {
            // Updated is raised after the node has been written.
            UpdateInternal();
            if (Updated != null)
            {
                Updated(this, EventArgs.Empty);
            }
            return true;
        }

        #endregion

        #region IDeletable Members

        public bool Delete()
        {
            // Passes the reporting object name as the single entry of the name list, then raises
            // Deleted; the method returns true if no exception was thrown.
            DWCoreObjectUpdater.Delete(reporting,
                new string[] { AlnoLix.Tree.Reporting.ObjectName() });
            if (Deleted != null)
            {
                Deleted(this, EventArgs.Empty);
            }
            return true;
        }

        #endregion

        #region ICheckable Members

        public bool CanCheckOut(CheckOutFlag flag)
        {
            // Parent and SelfAndParent flags are always refused. Any other flag is allowed unless
            // another person holds the check-out.
            switch (flag)
            {
                case CheckOutFlag.Parent:
                case CheckOutFlag.SelfAndParent:
                    return false;
            }
            return !reporting.IsCheckedOutByOtherPerson;
        }

        public bool CheckOut()
        {
            return CheckOut(false);
        }

        /// <summary>
        /// Does work only when recursive is true; otherwise it returns true without calling
        /// anything. Root folders are checked out before book folders inside one transaction. The
        /// first child that returns false rolls everything back and yields false, and an exception
        /// rolls back and is rethrown.
        /// </summary>
        public bool CheckOut(bool recursive)
        {
            if (recursive)
            {
                try
                {
                    reporting.Root().BeginTransaction(Folder.PreclaimListRecursive);
                    foreach (Folder folder in Folders)
                    {
                        if (!folder.CheckOut(true))
                        {
                            reporting.Root().RollbackTransaction();
                            return false;
                        }
                    }
                    foreach (BookFolder folder in BookFolders)
                    {
                        if (!folder.CheckOut(true))
                        {
                            reporting.Root().RollbackTransaction();
                            return false;
                        }
                    }
                    reporting.Root().CommitTransaction();
                }
                catch
                {
                    reporting.Root().RollbackTransaction();
                    throw;
                }
            }
            return true;
        }

        public bool CheckIn()
        {
            return CheckIn(false, null);
        }

        public bool CheckIn(bool recursive)
        {
            return CheckIn(recursive, null);
        }

        public bool CheckIn(string comment)
        {
            return CheckIn(false, comment);
        }

        /// <summary>
        /// A non-recursive check-in returns true without acting. A recursive one starts
        /// CheckInInternal as a first run, which allows a single fallback retry.
        /// </summary>
        public bool CheckIn(bool recursive, string historyComment)
        {
            if (recursive)
            {
                return CheckInInternal(true, historyComment);
            }
            return true;
        }

        public bool UndoCheckOut()
        {
            return UndoCheckOut(false);
        }

        /// <summary>
        /// Mirrors the recursive CheckOut. After the children succeed, it also undoes check-out on
        /// the objects returned by RummageTrashcan, then commits. RefreshInternal runs only after a
        /// successful commit, because the false returns and the rethrow both leave before it.
        /// </summary>
        public bool UndoCheckOut(bool recursive)
        {
            if (recursive)
            {
                try
                {
                    reporting.Root().BeginTransaction(Folder.PreclaimListRecursive);
                    foreach (Folder folder in Folders)
                    {
                        if (!folder.UndoCheckOutInternal(this, true))
                        {
                            reporting.Root().RollbackTransaction();
                            return false;
                        }
                    }
                    foreach (BookFolder folder in BookFolders)
                    {
                        if (!folder.UndoCheckOutInternal(this, true))
                        {
                            reporting.Root().RollbackTransaction();
                            return false;
                        }
                    }
                    // undo-checkout new report catalogs so that they can be cleaned by garbage collector.
                    ReportingPOVAreaBackgrounds newObjects = reporting.ReportingPOVAreaBackgrounds.RummageTrashcan();
                    if (newObjects != null)
                    {
                        foreach (ReportingPOVAreaBackground obj in newObjects)
                        {
                            DWCoreObjectUpdater.UndoCheckOut(obj);
                        }
                    }
                    reporting.Root().CommitTransaction();
                }
                catch
                {
                    reporting.Root().RollbackTransaction();
                    throw;
                }
                RefreshInternal();
            }
            return true;
        }

        public bool CheckPackageContent(string xml,
            out IEnumerable<ManifestObjectDescriptor> objects)
        {
            // The manager is built for the parent project with this XML. The out value stays null
            // unless CheckForImport returns true, and any exception raised during the check is
            // caught and reported as false.
            ReportPackageManager manager = new ReportPackageManager(Parent, xml, null, null);
            objects = null;
            try
            {
                if (manager.CheckForImport())
                {
                    objects = manager.PackageObjects;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
        #endregion

        #region Find stuff
        /// <summary>
        /// On a cache hit, a deleted wrapper is evicted and null is returned without searching the
        /// tree. On a miss, the tree is searched and the RealFolder of the FolderEx result is
        /// registered. For example, the first call for an ID loads and caches the folder, and later
        /// calls return that same instance until it is deleted or the catalog is refreshed.
        /// </summary>
        public IFolder FindFolder(Guid guid)
        {
            IFolder folder = null;
            if (folderCache.ContainsKey(guid))
            {
                folder = folderCache[guid];
                if (folder.IsDeleted)
                {
                    folderCache.Remove(guid);
                    folder = null;
                }
            }
            else
            {
                // The application log is reached through four Parent steps, and the tree search
                // runs inside the scope of the handle returned by Time.
                using (var handle = Parent.Parent.Parent.Parent.ApplicationLog.Time(TimeId.SearchObject,
                    "Searching for folder '{0}'", guid))
                {
                    folder = (reporting.SelectFolder(guid) as FolderEx)?.RealFolder;
                    if (folder != null)
                    {
                        OnCreate(folder as Folder);
                    }
                }
            }
            return folder;
        }

        /// <summary>
        /// Scans every cached folder and compares names case-insensitively. Unlike the GUID
        /// overload, deleted entries are skipped but stay in the cache. If nothing matches, it
        /// falls back to the same tree search and registration.
        /// </summary>
        public IFolder FindFolder(string uniqueName)
        {
            IFolder folder = null;
            // first check if object exists in cache
            foreach (Folder f in folderCache.Values)
            {
                if (!f.IsDeleted &&
                    string.Compare(uniqueName, f.UniqueName, true) == 0)
                {
                    folder = f;
                    break;
                }
            }

            if (folder == null)
            {
                using (var handle = Parent.Parent.Parent.Parent.ApplicationLog.Time(TimeId.SearchObject,
                    "Searching for folder '{0}'", uniqueName))
                {
                    folder = (reporting.SelectFolder(uniqueName) as FolderEx)?.RealFolder;
                    if (folder != null)
                    {
                        OnCreate(folder as Folder);
                    }
                }
            }
            return folder;
        }

        /// <summary>
        /// Uses the same cache rules as FindFolder(Guid). On a miss, the tree result must be a
        /// ReportEx with a parent folder, and only then is its RealReport cached.
        /// </summary>
        public IReportBase FindReport(Guid guid)
        {
            IReportBase report = null;
            if (reportCache.ContainsKey(guid))
            {
                report = reportCache[guid];
                if (report.IsDeleted)
                {
                    reportCache.Remove(guid);
                    report = null;
                }
            }
            else
            {
                using (var handle = Parent.Parent.Parent.Parent.ApplicationLog.Time(TimeId.SearchObject,
                    "Searching for report '{0}'", guid))
                {
                    // need to check if report is ReportEx to skip book root report instance (there's 
                    // the only one book book root report instance in a report catalog).
                    var reportEx = reporting.SelectReport(guid) as ReportEx;
                    // A report without a parent folder is treated as not found, even though the
                    // tree returned it.
                    if (reportEx != null && reportEx.ReportingParentFolder == null)
                    {
                        reportEx = null; // skip book root report
                    }
                    report = (reportEx)?.RealReport;
                    if (report != null)
                    {
                        OnCreate(report as ReportBase);
                    }
                }
            }
            return report;
        }

        /// <summary>
        /// Uses a case-insensitive scan of the cached reports, skipping deleted ones, and then the
        /// same parent-folder filter as the GUID overload when searching the tree.
        /// </summary>
        public IReportBase FindReport(string uniqueName)
        {
            IReportBase report = null;
            // first check if object exists in cache
            foreach (ReportBase r in reportCache.Values)
            {
                if (!r.IsDeleted &&
                    string.Compare(uniqueName, r.UniqueName, true) == 0)
                {
                    report = r;
                    break;
                }
            }

            if (report == null)
            {
                using (var handle = Parent.Parent.Parent.Parent.ApplicationLog.Time(TimeId.SearchObject,
                    "Searching for report '{0}'", uniqueName))
                {
                    var reportEx = reporting.SelectReport(uniqueName) as ReportEx;
                    if (reportEx != null && reportEx.ReportingParentFolder == null)
                    {
                        reportEx = null; // skip book root report
                    }
                    report = reportEx?.RealReport;
                    if (report != null)
                    {
                        OnCreate(report as ReportBase);
                    }
                }
            }
            return report;
        }

        /// <summary>
        /// Book folder lookups are not cached. Only results that have a parent book folder are
        /// returned, so a book folder whose ReportingParentBookFolder is null yields null.
        /// </summary>
        public IBookFolder FindBookFolder(Guid guid)
        {
            ReportingBookFolder reportingBookFolder = reporting.SelectBookFolder(guid);
            if (reportingBookFolder != null && reportingBookFolder.ReportingParentBookFolder != null)
            {
                return reportingBookFolder as IBookFolder;
            }
            return null;
        }

        public IBookFolder FindBookFolder(string uniqueName)
        {
            ReportingBookFolder reportingBookFolder = reporting.SelectBookFolder(uniqueName);
            if (reportingBookFolder != null && reportingBookFolder.ReportingParentBookFolder != null)
            {
                return reportingBookFolder as IBookFolder;
            }
            return null;
        }

        /// <summary>
        /// Uses the same rule as FindBookFolder: a book without a parent book folder is reported as
        /// not found.
        /// </summary>
        public IBook FindBook(Guid guid)
        {
            ReportingBook reportingBook = reporting.SelectBook(guid);
            if (reportingBook != null && reportingBook.ReportingParentBookFolder != null)
            {
                return reportingBook as IBook;
            }
            return null;
        }

        public IBook FindBook(string uniqueName)
        {
            ReportingBook reportingBook = reporting.SelectBook(uniqueName);
            if (reportingBook != null && reportingBook.ReportingParentBookFolder != null)
            {
                return reportingBook as IBook;
            }
            return null;
        }

        public IScheduledTask FindScheduledTask(Guid guid)
        {
            // Goes straight to the tree with no cache; the result is null if the found object is
            // not an IScheduledTask.
            return reporting.SelectSchedule(guid) as IScheduledTask;
        }
        #endregion

        #region Position comparison

        /// <summary>
        /// Every comparison and comparer here is taken as-is from the shared Comparers class, so
        /// ordering is the same for any catalog.
        /// </summary>
        public Comparison<IFolder> FolderPositionComparison
        {
            get { return Comparers.FolderPositionComparison; }
        }
        public Comparison<IReportBase> ReportPositionComparison
        {
            get { return Comparers.ReportPositionComparison; }
        }
        public Comparison<IBookFolder> BookFolderPositionComparison
        {
            get { return Comparers.BookFolderPositionComparison; }
        }
        public Comparison<IBook> BookPositionComparison
        {
            get { return Comparers.BookPositionComparison; }
        }

        public IComparer<IFolder> FolderPositionComparer
        {
            get { return Comparers.FolderPositionComparer; }
        }
        public IComparer<IReportBase> ReportPositionComparer
        {
            get { return Comparers.ReportPositionComparer; }
        }
        public IComparer<IBookFolder> BookFolderPositionComparer
        {
            get { return Comparers.BookFolderPositionComparer; }
        }
        public IComparer<IBook> BookPositionComparer
        {
            get { return Comparers.BookPositionComparer; }
        }
        #endregion

        #region IRepositoryObjectServiceProvider Members

        public T Service<T>()
            where T : class
        {
            // A request for IReportCatalog returns the underlying node cast to T rather than this
            // wrapper, which is null if the node does not implement it. Every other type goes to
            // the standard services for the Reporting type.
            if (typeof(T) == typeof(EltaNor.ObjectModel.IReportCatalog))
            {
                return reporting as T;
            }
            return DWCoreObjectUpdater.StandardServices<T>(reporting,
                typeof(AlnoLix.Tree.Reporting));
        }

        #endregion

        #region IHistoryService Members

        public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<EventArgs> Updated;
        public event EventHandler<EventArgs> Deleted;

        public IEnumerable<string> HistoryObjectNames
        {
            get
            {
                // Returns a new list of nine object type names on each call, so callers may change
                // it without affecting later calls.
                return new List<string>(new string[]{
                    ProjectSharedString.ObjectName(),
                    ProjectSharedStringValue.ObjectName(),
                    ReportingPOV.ObjectName(),
                    ReportingPOVSetting.ObjectName(),
                    ReportingReport.ObjectName(),
                    ReportingScript.ObjectName(),
                    ReportingReportScript.ObjectName(),
                    ReportingReportVariable.ObjectName(),
                    ReportingFolder.ObjectName()});
            }
        }
        #endregion

        #region IObjectSecurity implementation
        public void PermissionsChanged()
        {
            // Clears both cached flag sets so the next read of Permission or SpecialPermission
            // queries the inherited permissions again.
            _permissions = null;
            _specialPermissions = null;
        }
        #endregion

        #region ToString implementation override
        public override string ToString()
        {
            return UniqueName;
        }
        #endregion

        #region Equal object method
        /// <summary>
        /// Determine whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">The specified System.Object to compare it with current object.</param>
        /// <returns>true if the comparison is true; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            // Equality goes by ID only, matching GetHashCode, so two wrappers of the same node
            // compare equal.
            return DWCoreObjectUpdater.Equals(this, obj, c => c.ID);
        }

        /// <summary>
        /// Provides the hash code of the object
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
        #endregion

        #region ICache Members

        public AlnoLix.Tree.Reporting DWRoot
        {
            get
            {
                return reporting;
            }
        }

        public void OnCreate(Folder folder)
        {
            // An existing entry is overwritten, so the most recently registered wrapper for an ID
            // is the one later lookups return.
            if (folderCache.ContainsKey(folder.ID))
            {
                folderCache[folder.ID] = folder;
            }
            else
            {
                folderCache.Add(folder.ID, folder);
            }
        }

        public void OnCreate(ReportBase report)
        {
            // Uses the same last-registration-wins rule as the folder overload.
            if (reportCache.ContainsKey(report.ID))
            {
                reportCache[report.ID] = report;
            }
            else
            {
                reportCache.Add(report.ID, report);
            }
        }

        public void OnTypeChanged(ReportBase report)
        {
            // Evicts the report so the next FindReport by GUID reloads it from the tree, then
            // refreshes the underlying ReportEx so its RealReport reflects the new type.
            if (reportCache.ContainsKey(report.ID))
            {
                reportCache.Remove(report.ID);
            }
            ReportEx reportEx = report.DWReport as ReportEx;
            reportEx.Refresh();
            IReportBase reportBase = reportEx.RealReport;
        }

        public void OnStyleReportChanged(ReportStyle style)
        {
            // Only dependents that are currently cached get RefreshContext; reports not yet loaded
            // pick up the style when they are next found.
            foreach (Guid guid in style.DependentReports)
            {
                if (reportCache.ContainsKey(guid))
                {
                    reportCache[guid].RefreshContext();
                }
            }
        }
        #endregion

        #region Internal Members

        /// <summary>
        /// Check out internal
        /// </summary>
        public bool CheckOutInternal()
        {
            // exception handling inside
            DWCoreObjectUpdater.CheckOut(reporting);
            // Returns true unconditionally, so callers cannot learn of a failed check-out from the
            // return value.
            return true;
        }

        /// <summary>
        /// Check in internal
        /// </summary>
        /// <param name="firstRun">Check in run</param>
        private bool CheckInInternal(bool firstRun, string comment)
        {
            try
            {
                string[] commitList;
                // The first run claims the broad recursive list; the retry claims only this node's
                // own object type.
                if (firstRun)
                {
                    // roll forward transaction if it fails otherwise, due
                    // to child trashcan failure. Explained in HCPR-6441886
                    commitList = Folder.PreclaimListRecursive;
                }
                else
                {
                    commitList = new string[] { reporting.ObjectType()};
                }

                // The transaction must be open before any child checks in, so a failing child can
                // roll back the whole set.
                reporting.Root().BeginTransaction(commitList);
                // first check in sub-folders and reports
                foreach (Folder folder in this.Folders)
                {
                    if (!folder.CheckInInternal(this, true, comment))
                    {
                        reporting.Root().RollbackTransaction();
                        return false;
                    }
                }
                foreach (BookFolder folder in this.BookFolders)
                {
                    if (!folder.CheckInInternal(this, true, comment))
                    {
                        reporting.Root().RollbackTransaction();
                        return false;
                    }
                }

                // check in new report catalogs (can only have below 2 new objects report templates or styles)
                ReportingPOVAreaBackgrounds newObjects = reporting.ReportingPOVAreaBackgrounds.RummageTrashcan();
                if (newObjects != null)
                {
                    foreach (ReportingPOVAreaBackground obj in newObjects)
                    {
                        DWCoreObjectUpdater.CheckIn(obj);
                    }
                }
                // Commit is reached only after every root folder and book folder has returned true
                // and the objects from RummageTrashcan have been checked in.
                reporting.Root().CommitTransaction();
            }
            catch (DeletedMemberStillReferencedException e)
            {
                // HCPR-6441886: given retry logic to check more depth in rootfolder to check if child 
                // folder trashcan has problem.
                reporting.Root().RollbackTransaction();
                // DeletedMemberStillReferencedException triggers exactly one retry. The first run
                // rolls back, logs a warning and recurses with firstRun false. If that retry fails
                // the same way, it logs a critical entry and rethrows, so there is never a third
                // attempt.
                var applicationLog = Parent.Parent.Parent.Parent.ApplicationLog;
                if (firstRun)
                {
                    applicationLog.Warning(LogId.ReportingModel,
                        "Falling back to check-in with short transaction proclaim list");
                    return CheckInInternal(false, comment);
                }
                applicationLog.Critical(LogId.ReportingModel, "Fall-back check-in failed!");
                throw;
            }
            catch (Exception)
            {
                // Any other exception is rolled back and rethrown with no retry.
                reporting.Root().RollbackTransaction();
                throw;
            }
            return true;
        }
        #endregion
        #region Private Members
        /// <summary>
        /// The wrapped node; it is never replaced after construction.
        /// </summary>
        AlnoLix.Tree.Reporting reporting;
        /// <summary>
        /// A null value means the root folders have not been built yet or were dropped by
        /// RefreshInternal.
        /// </summary>
        Folders rootFolders;
        ReportCatalogSettings settings;
        /// <summary>
        /// Maps report IDs to wrappers. It is filled by OnCreate, entries are evicted by
        /// deleted-report lookups and OnTypeChanged, and it is cleared by RefreshInternal.
        /// </summary>
        Dictionary<Guid, ReportBase> reportCache;
        Dictionary<Guid, Folder> folderCache;
        Engines engines;
        /// <summary>
        /// A null value means the flags have not been computed yet; PermissionsChanged and
        /// RefreshInternal reset them to null.
        /// </summary>
        ObjectPermissionAccess? _permissions;
        SpecialPermission? _specialPermissions;
        #endregion
    }
}
