/*
 * Wraps one ReportingFolder data object as a report folder in the object model. It exposes the
 * folder's identity, naming, type, place in the tree, permissions and check status, and builds
 * collections for subfolders, reports, points of view, settings and history the first time they
 * are read. Update, Delete, CheckOut, CheckIn and UndoCheckOut each open a transaction on the
 * folder's Root with a preclaim list of object names, and roll back when a step returns false or
 * throws; Move runs its steps through DWCoreObjectUpdater.ExecuteInTransactionNoCheckIn instead.
 * Many operations recurse through Folders and Reports, so they act on the whole subtree.
 * RefreshInternal and RefreshAfterCheck clear or refresh the cached state. Export and import go
 * through a ReportPackageManager, which writes or reads a nested Folder/Folders/Reports XML
 * structure.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using QuateTo.ObjectModel;
using QuateTo.Tools.Xml;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.ObjectModel.Internal;
using EltaNor.ObjectModel.Resources;
using System;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Represents a single report folder.
    /// </summary>
    internal class Folder : IFolder
    {
        #region Member variables

        /// <summary>
        /// Cached by NameString on the first read that finds a non-null shared string.
        /// RefreshInternal refreshes this object in place and does not clear the field.
        /// </summary>
        private IString nameString;
        /// <summary>
        /// Cached StringID. The StringID getter replaces it whenever the folder's Name no longer
        /// matches the name it was built from.
        /// </summary>
        private StringID stringID;
        /// <summary>
        /// The underlying data object, set once in the constructor. Almost every property reads or
        /// writes through it, and each transaction is opened on its Root().
        /// </summary>
        private ReportingFolder folder;
        /// <summary>
        /// Created on first access by Folders. RefreshInternal sets it to null, so the next access
        /// rebuilds it from the refreshed data.
        /// </summary>
        private Folders subFolders;
        /// <summary>
        /// Created on first access by Reports and cleared by RefreshInternal. DeleteAllPOVs reads
        /// this field directly, so reports that were never loaded are not visited.
        /// </summary>
        private Reports reports;
        /// <summary>
        /// Created on first access by History and cleared by RefreshInternal. CheckIn refreshes it
        /// only if it has already been created.
        /// </summary>
        private FolderHistoryCollection history;
        /// <summary>
        /// Created only through PointOfViews, and only for standard folders. Delete, DeleteAllPOVs
        /// and RefreshAfterCheck set it to null; RefreshInternal refreshes it in place.
        /// </summary>
        private PointOfViews povs;
        /// <summary>
        /// Created on first access by Settings. UpdateInternal saves it only when it exists, and
        /// RefreshInternal discards it.
        /// </summary>
        private FolderSettings settings;
        /// <summary>
        /// A null value means the permissions have not been computed yet. Permission fills it in;
        /// PermissionsChanged and RefreshInternal reset it to null.
        /// </summary>
        private ObjectPermissionAccess? _permissions;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_folder">The implementing object.</param>
        public Folder(ReportingFolder _folder)
        {
            // This must be assigned before Catalog is used, because Catalog reads
            // folder.Reporting.
            folder = _folder;

            // Catalog dereferences the result of casting folder.Reporting. This check skips
            // catalog registration for a data object that has no Reporting, so construction does
            // not fail on it.
            if (folder.Reporting != null)
            {
                (Catalog as ReportCatalog).OnCreate(this);
            }
        }

        #endregion

        #region IFolder interface

        /// <summary>
        /// Gets the unique ID of the object.
        /// </summary>
        public Guid ID
        {
            // The data object's ID. Equals and GetHashCode both depend on it, so two wrappers of
            // the same data object compare equal.
            get { return folder.ID; }
        }

        /// <summary>
        /// Gets or sets the unique name of the object.
        /// </summary>
        public string UniqueName
        {
            get { return folder.Name; }
            // EnsureStringMaxLength receives the value by ref and a limit of 50, so the stored
            // name may differ from the value that was assigned. Changing Name also causes the
            // StringID getter to rebuild its cached StringID.
            set
            {
                MaxValues.EnsureStringMaxLength(ref value, 50, null);
                folder.Name = value;
            }
        }

        /// <summary>
        /// Gets the unique StringID for the object.
        /// </summary>
        public StringID StringID
        {
            get
            {
                // Rebuilds the StringID if there is none yet or the folder was renamed. Example:
                // after UniqueName changes from "A" to "B", the next read sees stringID.Name "A",
                // which differs from "B", and creates a new FolderUniqueName StringID for "B".
                if ((null == stringID) || (stringID.Name != folder.Name))
                {
                    stringID = new StringID(StringIDType.FolderUniqueName, folder.Name);
                }

                return stringID;
            }
        }

        /// <summary>
        /// Gets the name of the object.
        /// </summary>
        public IString Name
        {
            // Returns the same object as NameString, which is null when the data object has no
            // name shared string that is an IString.
            get { return NameString; }
        }

        /// <summary>
        /// Gets or sets the localized name.
        /// </summary>
        public string LocalizedName
        {
            // The getter falls back to the subsystem's placeholder name when no name string
            // exists. The setter writes straight to the shared string's LocalizedText.
            get { return NameString == null ? ReportingSubSystem.NameForObjectWithMissingName : NameString.LocalizedText; }
            set { NameString.LocalizedText = value; }
        }

        /// <summary>
        /// Gets or sets the localized description.
        /// </summary>
        public string Description
        {
            get
            {
                // Uses the localized description text when a description shared string exists;
                // otherwise it falls back to the plain Description field of the data object.
                return LocalizedDescription == null ? folder.Description : LocalizedDescription.LocalizedText;
            }
            set
            {
                // ObjectHelper either updates the existing description string or creates one. The
                // lambda stores the resulting shared string back in
                // folder.ProjectDescSharedString, which LocalizedDescription then returns.
                ObjectHelper.SetOrCreateDescription(Catalog.Parent, this, value, s => folder.ProjectDescSharedString = s, true);
            }
        }

        /// <summary>
        /// Gets the localized description object.
        /// </summary>
        public IString LocalizedDescription
        {
            // Null when the folder has no description shared string or when it is not an IString.
            // Description, Update, CheckOut and the collectors all test for this case.
            get { return folder.ProjectDescSharedString as IString; }
        }

        /// <summary>
        /// Gets the type of the folder.
        /// </summary>
        public FolderType Type
        {
            // Converts the stored EReportingFolderType through EnumExtender.ReportingValue.
            get { return EnumExtender.ReportingValue(folder.ReportingFolderTypeEnum); }
            internal set
            {
                // Only Standard, Template and Style are mapped. Any other FolderType leaves the
                // stored type unchanged. The setter is internal; OnChangeParentType uses it.
                switch (value)
                {
                    case FolderType.Standard:
                        folder.ReportingFolderTypeEnum = EReportingFolderType.StandardFolder;
                        break;
                    case FolderType.Template:
                        folder.ReportingFolderTypeEnum = EReportingFolderType.TemplateFolder;
                        break;
                    case FolderType.Style:
                        folder.ReportingFolderTypeEnum = EReportingFolderType.StyleReportFolder;
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Gets whether the folder is a root folder.
        /// </summary>
        public bool IsRootFolder
        {
            // A root folder is a non-built-in folder whose parent is built in, that is, a
            // top-level user folder. Because && short-circuits, the parent is only cast and read
            // for non-built-in folders, which carry a parent ID.
            get { return !IsBuiltIn && (folder.ReportingParentFolder as FolderEx).RealFolder.IsBuiltIn; }
        }

        /// <summary>
        /// Gets whether the folder is built in.
        /// </summary>
        public bool IsBuiltIn
        {
            // A folder counts as built in when it has no parent ID (Guid.Empty).
            get { return Guid.Empty == folder.IDReportingParentFolder; }
        }

        /// <summary>
        /// Gets/Sets the position.
        /// </summary>
        public float Position
        {
            // ChildOrder holds a float sort key, not a list index. Move stores fractional values,
            // and FolderPositionComparer orders siblings by this key.
            get { return (float)folder.ChildOrder; }
            // Private setter; only Move and ImportInternal assign the position.
            private set { folder.ChildOrder = value; }
        }

        /// <summary>
        /// Gets the parent folder.
        /// </summary>
        public IFolder Parent
        {
            get
            {
                // Turns the parent data object back into its wrapper through FolderEx.RealFolder.
                // The result is null only when the data object has no parent.
                return folder.ReportingParentFolder == null ? null : (folder.ReportingParentFolder as Internal.FolderEx).RealFolder;
            }
        }

        /// <summary>
        /// Gets the root folder.
        /// </summary>
        public IFolder RootFolder
        {
            get
            {
                // Built-in folders sit above every root folder, so they have no root folder.
                if (IsBuiltIn) { return null; }

                Folder folder = this;

                // Walks up the tree until it finds a folder whose parent is built in. Example: for
                // built-in B > R > X > Y, starting at Y, neither Y nor X is a root folder, R is,
                // so R is returned. If a Parent is not a Folder, the walk ends with null.
                while ((folder != null) && (!folder.IsRootFolder))
                {
                    folder = folder.Parent as Folder;
                }

                return folder;
            }
        }

        #endregion

        #region ICheckable interface

        /// <summary>
        /// Maps the data object's Reporting to its wrapper. Many methods cast the result to
        /// ReportCatalog to reach DWRoot, FindFolder and the OnCreate/OnTypeChanged hooks.
        /// </summary>
        public IReportCatalog Catalog
        {
            get { return (folder.Reporting as ReportingEx).RealReporting; }
        }

        /// <summary>
        /// Gets the permissions for the folder.
        /// </summary>
        public ObjectPermissionAccess Permission
        {
            get
            {
                // Computed once and then cached. Read is always granted, and each inherited Edit,
                // Delete or Administer permission adds a flag. Example: if Edit and Delete are
                // inherited but Administer is not, the result is Read | Modify | Delete.
                if (!_permissions.HasValue)
                {
                    _permissions = ObjectPermissionAccess.Read;
                    if (folder.GetInheritedPermission(PermissionID.ObjectPermission.Edit))
                    {
                        _permissions |= ObjectPermissionAccess.Modify;
                    }
                    if (folder.GetInheritedPermission(PermissionID.ObjectPermission.Delete))
                    {
                        _permissions |= ObjectPermissionAccess.Delete;
                    }
                    if (folder.GetInheritedPermission(PermissionID.ObjectPermission.Administer))
                    {
                        _permissions |= ObjectPermissionAccess.Administer;
                    }
                }
                return _permissions.Value;
            }
        }

        /// <summary>
        /// Gets the permissions (of objects in the folder and recursively) for the folder.
        /// </summary>
        public ObjectPermissionAccess PermissionRecursive
        {
            get
            {
                // Starts from Modify | Delete | Administer and ANDs in the permission of every
                // descendant folder and report, so a right survives only if every descendant has
                // it. Read is not in the starting value, so it never appears. Example: a subfolder
                // with Modify | Delete and a report with Modify give Modify. An empty folder
                // returns the starting value.
                ObjectPermissionAccess accumulatePermission = ObjectPermissionAccess.Modify | ObjectPermissionAccess.Delete | ObjectPermissionAccess.Administer;
                foreach (Folder folder in Folders)
                {
                    accumulatePermission &= folder.PermissionRecursive;
                }

                foreach (ReportBase report in Reports)
                {
                    accumulatePermission &= report.Permission;
                }
                return accumulatePermission;
            }
        }

        /// <summary>
        /// Gets the check status for the folder.
        /// </summary>
        public CheckStatus CheckStatus
        {
            get { return DWCoreObjectUpdater.GetCheckStatus(folder); }
        }

        /// <summary>
        /// Gets the check status (of objects in the folder and recursively) for the folder.
        /// </summary>
        public CheckStatus CheckStatusRecursive
        {
            get
            {
                // Starts from the folder's own status and ORs in the status of every descendant.
                // The result is a set of flags that records which statuses occur anywhere in the
                // subtree, and callers test single bits of it.
                CheckStatus checkStatus = CheckStatus;

                foreach (Folder folder in Folders)
                {
                    checkStatus |= folder.CheckStatusRecursive;
                }

                foreach (ReportBase report in Reports)
                {
                    checkStatus |= report.CheckStatus;
                }
                return checkStatus;
            }
        }

        /// <summary>
        /// Gets the login of the person who checked out the folder.
        /// </summary>
        public string CheckedOutBy
        {
            // Delegates to DWCoreObjectUpdater with the data object.
            get { return DWCoreObjectUpdater.GetCheckOutBy(folder); }
        }

        /// <summary>
        /// Gets whether the new status of the folder has been updated because the parent is new.
        /// </summary>
        public bool HasNewParent
        {
            get
            {
                // Checks ancestors only, not this folder. It returns true at the first ancestor
                // whose status is LocalNew, and false once it walks past the top.
                Folder parent = Parent as Folder;

                while (parent != null)
                {
                    if (parent.folder.ObjectStatus == ObjectDatabaseStatus.LocalNew)
                    {
                        return true;
                    }
                    parent = parent.Parent as Folder;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets whether any object in or under the folder are new.
        /// </summary>
        public bool ContainsNewObjects
        {
            get
            {
                // Returns on the first new object found. For reports, only the status of each
                // direct report's DWReport is checked; reports deeper down are reached through the
                // recursion into subfolders.
                if (folder.ObjectStatus == ObjectDatabaseStatus.LocalNew)
                {
                    return true;
                }
                foreach (Folder subfolder in Folders)
                {
                    if (subfolder.ContainsNewObjects)
                    {
                        return true;
                    }
                }
                foreach (ReportBase report in Reports)
                {
                    if (report.DWReport.ObjectStatus == ObjectDatabaseStatus.LocalNew)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns whether the folder has been deleted and not yet saved.
        /// </summary>
        public bool IsDeleted
        {
            // Delegates to DWCoreObjectUpdater with the data object.
            get { return DWCoreObjectUpdater.IsDeleted(folder); }
        }

        /// <summary>
        /// Returns whether this object has never been saved and is new.
        /// </summary>
        public bool IsNew
        {
            get { return DWCoreObjectUpdater.IsNew(folder, true); }
        }

        #endregion

        #region IContentObjectPackage interface

        /// <summary>
        /// Gets the content package this object belongs to.
        /// </summary>
        public IContentPackage Package
        {
            // Null when the folder is in no package, or when its ProjectContent is not an
            // IContentPackage.
            get { return folder.ProjectContent as IContentPackage; }
        }

        /// <summary>
        /// Gets or sets the content state of this object.
        /// </summary>
        public ContentObjectState ContentState
        {
            // ContentObjectState is stored as an int on the data object, so both directions cast.
            get { return (ContentObjectState)folder.ProjectContentState; }
            set { folder.ProjectContentState = (int)value; }
        }

        #endregion

        #region IFolder interface

        /// <summary>
        /// Gets the sub-folders.
        /// </summary>
        public IFolders Folders
        {
            get
            {
                // Built on first access from the data object's ReportingFolders, with this folder
                // as parent. RefreshInternal nulls the field, so the next access builds a new
                // collection.
                if (subFolders == null)
                {
                    subFolders = new Folders(Catalog as ReportCatalog, this, folder.ReportingFolders);
                }
                return subFolders;
            }
        }

        /// <summary>
        /// Gets the reports.
        /// </summary>
        public IReports Reports
        {
            get
            {
                if (reports == null)
                {
                    // Built on first access from the data object's ReportingReports.
                    // RefreshInternal nulls the field so that it is rebuilt.
                    reports = new Reports(this, folder.ReportingReports);
                }
                return reports;
            }
        }

        /// <summary>
        /// Gets all folders.
        /// </summary>
        public IEnumerable<IFolder> AllFolders
        {
            get
            {
                // Iterator that yields descendants in post-order: each subfolder's own descendants
                // come before the subfolder itself, and this folder is never yielded. Example: for
                // A > B > C, A.AllFolders yields C, then B. It is evaluated lazily, on each
                // enumeration.
                foreach (Folder subFolder in Folders)
                {
                    foreach (IFolder folder in subFolder.AllFolders)
                    {
                        yield return folder;
                    }
                    yield return subFolder;
                }
            }
        }

        /// <summary>
        /// Gets all reports.
        /// </summary>
        public IEnumerable<IReportBase> AllReports
        {
            get
            {
                // Yields the reports of every descendant folder first, depth first, and then this
                // folder's own reports. It is lazy, so the tree is walked each time the sequence
                // is enumerated.
                foreach (ReportBase report in Folders.Cast<Folder>().SelectMany(subFolder => subFolder.AllReports.Cast<ReportBase>()).Select(report => report))
                {
                    yield return report;
                }
                foreach (IReportBase report in Reports)
                {
                    yield return report;
                }
            }
        }

        /// <summary>
        /// Gets the point of views. Returns null if the folder is not a standard folder (or a standard folder root).
        /// </summary>
        public IPointOfViews PointOfViews
        {
            get
            {
                // Returns null for template and style folders even if povs is already cached. For
                // a standard folder the collection is created on first access.
                if (Type == FolderType.Standard)
                {
                    if (povs == null)
                    {
                        povs = new PointOfViews(this);
                    }
                    return povs;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the settings for the folder. (Allow Batch Print, etc.)
        /// </summary>
        public IFolderSettings Settings
        {
            get
            {
                // Created on first access. UpdateInternal saves it only after it has been created
                // this way.
                if (settings == null)
                {
                    settings = new FolderSettings(this);
                }
                return settings;
            }
        }

        /// <summary>
        /// Gets the history of the folder.
        /// </summary>
        public IHistoryCollection History
        {
            get
            {
                // Created on first access. RefreshInternal discards it, and CheckIn refreshes it
                // if it exists.
                if (history == null)
                {
                    history = new FolderHistoryCollection(this);
                }
                return history;
            }
        }

        /// <summary>
        /// Find a report, including this folder, and recurse down the child folders.
        /// </summary>
        /// <param name="id">The ID of the report to load.</param>
        /// <returns>The report.</returns>
        public IReportBase FindReport(Guid id)
        {
            // Searches this folder's reports first, then each subfolder depth first, and stops at
            // the first match. The null checks show that the Reports indexer gives null when the
            // ID is not present; the whole method gives null when nothing matches.
            IReportBase result = Reports[id];

            if (result == null)
            {
                foreach (Folder folder in Folders)
                {
                    result = folder.FindReport(id);
                    if (result != null) { break; }
                }
            }

            return result;
        }

        /// <summary>
        /// Find a report, including this folder, and recurse down the child folders.
        /// </summary>
        /// <param name="uniqueName">The uniqueName of the report to load.</param>
        /// <returns>The report.</returns>
        public IReportBase FindReport(string uniqueName)
        {
            // Same search order as FindReport(Guid), but matching on unique name through the
            // Reports indexer.
            IReportBase result = Reports[uniqueName];

            if (result == null)
            {
                foreach (Folder folder in Folders)
                {
                    result = folder.FindReport(uniqueName);
                    if (result != null) { break; }
                }
            }

            return result;
        }

        /// <summary>
        /// Refreshes the folder.
        /// </summary>
        /// <returns>Success.</returns>
        public bool Refresh()
        {
            // Reloads the data first and then raises Refreshed, so handlers see the reloaded
            // state. It always returns true.
            RefreshInternal();

            if (Refreshed != null) { Refreshed(this, EventArgs.Empty); }

            return true;
        }

        /// <summary>
        /// Updates the folder.
        /// </summary>
        /// <returns>Success.</returns>
        public bool Update()
        {
            // Saves the folder in one transaction using the non-recursive preclaim list, with
            // automatic check-in turned off. The name string, description, folder data and every
            // point of view are saved in that order.
            try
            {
                folder.Root().BeginTransaction(PreclaimList);
                DWCoreObjectUpdater.AutoCheckIn = false;

                // The name string is saved before the folder data so that both go into the same
                // transaction.
                NameString.Update();
                if (LocalizedDescription != null)
                {
                    LocalizedDescription.Update();
                }

                UpdateInternal();

                // Reading PointOfViews creates povs for a standard folder, so the loop below
                // iterates that same cached collection.
                if (PointOfViews != null)
                {
                    foreach (IPointOfView pov in povs)
                    {
                        // A failing point of view rolls back everything saved so far in this call,
                        // including the name and folder data.
                        if (!pov.Update())
                        {
                            folder.Root().RollbackTransaction();
                            return false;
                        }
                    }
                }

                // Updated is raised before the commit. A handler that throws lands in the catch
                // block and rolls back the whole update.
                if (Updated != null) { Updated(this, EventArgs.Empty); }

                folder.Root().CommitTransaction();
            }
            catch
            {
                folder.Root().RollbackTransaction();
                throw;
            }
            finally
            {
                // Restored on every exit: a normal return, the early return false after a
                // rollback, and a rethrown exception.
                DWCoreObjectUpdater.AutoCheckIn = true;
            }

            return true;
        }

        /// <summary>
        /// Deletes the folder.
        /// </summary>
        /// <returns>Success.</returns>
        public bool Delete()
        {
            // These lists gather, for the whole subtree, the objects that must be deleted
            // separately from the folder data: name and description strings, scripts, report
            // variables and POV backgrounds.
            List<IString> namesToDelete = new List<IString>();
            List<ReportingScript> scriptsToDelete = new List<ReportingScript>();
            List<ReportDefinitionVariable> variablesToDelete = new List<ReportDefinitionVariable>();
            List<ReportingPOVAreaBackground> povBackgrounds = new List<ReportingPOVAreaBackground>();
            ReportingPOVAreaBackground povBackground = null;

            // Uses reason Delete with recursive set to true. The folder and report lists are
            // passed as null because DeleteRecursive below removes those data objects itself.
            CollectCheckInOutObjects(Catalog as ReportCatalog, true, CollectObjectsReason.Delete, null, null, namesToDelete, scriptsToDelete, variablesToDelete, povBackgrounds);

            // Only a standard root folder owns a POV background. When the live reference is gone,
            // the background is looked up in the trashcan by its stored ID so that it is still
            // deleted.
            if ((Type == FolderType.Standard) && (IsRootFolder))
            {
                if (folder.ReportingPOVAreaBackground != null)
                {
                    povBackground = folder.ReportingPOVAreaBackground;
                }
                else
                {
                    povBackground = (Catalog as ReportCatalog).DWRoot.ReportingPOVAreaBackgrounds.RummageTrashcan()[folder.ReportingPOVAreaBackgroundID];
                }
            }

            // Captured before the data object is deleted, so the parent's folder list can still be
            // refreshed afterwards.
            Root root = folder.Root();
            Folder parent = Parent as Folder;

            try
            {
                // Uses the recursive preclaim list, because deletion touches reports, scripts and
                // variables in the whole subtree.
                root.BeginTransaction(PreclaimListRecursive);

                //To properly delete report variables we must checkout the report vars before deleting the owning objects.
                foreach (ReportDefinitionVariable variable in variablesToDelete)
                {
                    foreach (ReportingReportVariableVar variableValue in variable.ReportingReportVariableVars)
                    {
                        // Each variable value is checked out with Checkout(true) inside the
                        // transaction, before DeleteRecursive runs.
                        variableValue.Checkout(true);
                    }
                }

                // Removes the folder's data object together with its subtree. The strings, scripts
                // and background gathered earlier are deleted afterwards.
                folder.DeleteRecursive(true);

                // Automatic check-in is turned off only after DeleteRecursive. The finally block
                // restores it on every exit.
                DWCoreObjectUpdater.AutoCheckIn = false;

                foreach (IString name in namesToDelete)
                {
                    name.Delete();
                }

                foreach (RepositoryScript script in scriptsToDelete)
                {
                    script.Delete();
                }

                if (povBackground != null)
                {
                    povBackground.Delete(true);
                }

                // Drops the cached points of view so they are not used after deletion.
                povs = null;
                root.CommitTransaction();

                // The parent list is refreshed after the commit, so it reloads data that no longer
                // contains this folder.
                if (parent != null)
                {
                    parent.Folders.Refresh();
                }
            }
            catch
            {
                root.RollbackTransaction();
                throw;
            }
            finally
            {
                DWCoreObjectUpdater.AutoCheckIn = true;
            }

            // Raised only after a successful commit, outside the try block. A failed deletion
            // rethrows before it is reached.
            if (Deleted != null) { Deleted(this, EventArgs.Empty); }

            return true;
        }

        /// <summary>
        /// Moves the folder to a new parent.
        /// </summary>
        /// <param name="newParent">The new parent folder.</param>
        /// <param name="position">The new position in the folder list.</param>
        /// <returns>Success.</returns>
        public bool Move(IFolder newParent, int position)
        {
            // We cannot move to a null folder.
            if (newParent == null) { return false; }

            // Cannot move the built in folders.
            if (IsBuiltIn) { return false; }

            // The work runs as a lambda inside ExecuteInTransactionNoCheckIn, using the recursive
            // preclaim list. On an exception, RefreshInternal reloads this folder's state from the
            // data before the exception is rethrown.
            try
            {
                Root root = folder.Root();

                string[] preClaimList = PreclaimListRecursive;

                Func<bool> methodToEnclose = () =>
                {
                    IFolder oldParent = null;

                    // Parent and newParent are compared as references. Reparenting happens only
                    // when they are different instances; otherwise the folder is just repositioned
                    // within its current parent.
                    if (Parent != newParent)
                    {
                        // Validates the nesting depth before anything changes; the true/false
                        // result of the check is not used here.
                        ObjectHelper.CheckNestingLevel(newParent, this, false);
                        oldParent = Parent;

                        // Points of view are deleted across the subtree before the move. The POV
                        // background of a root folder is removed, and is added again below only if
                        // the folder is still a root folder under its new parent.
                        DeleteAllPOVs();
                        if (IsRootFolder)
                        {
                            RemovePOVBackground();
                        }

                        // Must be computed before reassigning the parent, because Parent would
                        // then return newParent. This compares the new parent's type with the old
                        // parent's type.
                        bool parentTypeChanged = newParent.Type != Parent.Type;

                        // Reassigns the data object's parent. newParent must be a Folder for its
                        // DWFolder to be read.
                        folder.ReportingParentFolder = (newParent as Folder).DWFolder;
                        // When the parent type changes, the whole subtree is retyped and saved. A
                        // false result makes the lambda return false, so the helper does not
                        // complete.
                        if (parentTypeChanged && !OnChangeParentType(newParent.Type, true))
                        {
                            return false;
                        }

                        if (IsRootFolder)
                        {
                            AddPOVBackground();
                        }
                    }

                    //Reposition the folder in its new position.
                    //  Folder 1: 1
                    //  Folder 2: 1.5
                    //  Folder 3: 1.6
                    //  Folder 3:2

                    float newPosition;

                    // Sibling order under the parent, sorted by the float position key. The
                    // position argument indexes this order.
                    IEnumerable<IFolder> foldersInOrder = (Parent as Folder).FoldersByPosition;
                    IFolder neighbor = foldersInOrder.ElementAtOrDefault(position);

                    // Places the folder halfway between its neighbours. Example with sibling keys
                    // 1, 2, 3: position 0 gives 0.5, position 2 gives 2 + (3 − 2) / 2 = 2.5, and
                    // position 5 (no neighbour) gives 3 + 1 = 4.
                    if (neighbor != null)
                    {
                        if (position == 0)
                        {
                            // Inserting at the front halves the first key, so repeated moves to
                            // the front keep halving it: 1, then 0.5, then 0.25.
                            newPosition = neighbor.Position / 2;
                        }
                        else
                        {
                            IFolder previousNeighbor = foldersInOrder.ElementAt(position - 1);
                            newPosition = previousNeighbor.Position + ((neighbor.Position - previousNeighbor.Position) / 2);
                        }
                    }
                    else
                    {
                        // Without a neighbour at the requested index, the folder goes one past the
                        // last key, or gets 1 when there are no siblings.
                        newPosition = foldersInOrder.Count() > 0 ? foldersInOrder.Last().Position + 1 : 1;
                    }

                    Position = newPosition;

                    // Persists the new position and parent without reloading, so the in-memory
                    // changes made above are kept.
                    UpdateInternal(); // Update the folder position, but not refresh it.

                    // oldParent is set only when the folder was reparented. In that case both the
                    // old and the new parent reload their subfolder lists so that each shows the
                    // move.
                    if (oldParent != null)
                    {
                        oldParent.Folders.Refresh();
                        Parent.Folders.Refresh();
                    }

                    return true;
                };

                // The helper's false result, including a false returned by the lambda, is passed
                // on to the caller.
                if (!DWCoreObjectUpdater.ExecuteInTransactionNoCheckIn(root, preClaimList, methodToEnclose))
                {
                    return false;
                }
            }
            catch
            {
                RefreshInternal();
                throw;
            }

            return true;
        }

        /// <summary>
        /// Exports the object into a string that may be imported by another catalog.
        /// </summary>
        /// <returns>The object in exported form.</returns>
        public string Export()
        {
            // Calls the overload with a null predicate.
            return Export(null);
        }

        /// <summary>
        /// Export the object into a string that may be imported by another catalog.
        /// </summary>
        /// <param name="exportObject">A predicate that will control export.  If null is passed in, then all objects will be exported.</param>
        /// <returns>The object in exported form.</returns>
        public string Export(Predicate<ILocalizableRepositoryObject> exportObject)
        {
            // The order matters: register the object, start the export, write the element tree
            // with ExportInternal, end the export, and only then read the builder's result.
            ReportPackageManager manager = new ReportPackageManager(Catalog.Parent);

            manager.AddForExport(this, exportObject);

            manager.BeginExport();

            ExportInternal(manager);

            manager.EndExport();

            return manager.Builder.Result;
        }

        /// <summary>
        /// Imports an export string into the folder.
        /// </summary>
        /// <param name="xml">The export string.</param>
        /// <returns>The list of objects that were imported, or null on failure.</returns>
        public IEnumerable<ILocalizableRepositoryObject> Import(string xml)
        {
            return Import(xml, null, null);
        }

        /// <summary>
        /// Imports an export string into the folder.
        /// </summary>
        /// <param name="xml">The export string.</param>
        /// <param name="callback">The callback (if any) that should be invoked for each object imported.</param>
        /// <param name="options">The options for the import.</param>
        /// <returns>The list of objects that were imported, or null on failure.</returns>
        public IEnumerable<ILocalizableRepositoryObject> Import(string xml, IImportCallback callback, ImportOptions options)
        {
            // Any options object that is not a ReportingImportOptions, including null, is replaced
            // by default ReportingImportOptions.
            ReportingImportOptions reportingOptions = options as ReportingImportOptions;
            if (reportingOptions == null)
            {
                reportingOptions = new ReportingImportOptions();
            }

            IEnumerable<ILocalizableRepositoryObject> importedObjects = null;
            ReportPackageManager manager = null;

            try
            {
                // Turned off for the whole import, including the Update calls made by
                // ImportInternal. The finally block restores it.
                DWCoreObjectUpdater.AutoCheckIn = false;

                manager = new ReportPackageManager(Catalog.Parent, xml, callback, reportingOptions);

                // A failed BeginImport returns null. The finally block still calls EndImport, with
                // false.
                if (!manager.BeginImport(false))
                {
                    return null;
                }

                // Handles two kinds of content. A single report is imported into this folder. A
                // single folder is either merged into this folder or added under it as a new
                // subfolder. Any other content leaves importedObjects null, so EndImport gets
                // false and the method returns null.
                if (manager.Content == ContentType.SingleReport)
                {
                    if (!ImportReport(manager, manager.PopNextManifestDescriptor<ReportManifestDescriptor>()))
                    {
                        return null;
                    }

                    importedObjects = manager.ImportedObjects.OfType<ILocalizableRepositoryObject>();
                }
                else if (manager.Content == ContentType.SingleFolder)
                {
                    // Merges the package's root folder into this folder instead of creating one.
                    // The descriptor's type is forced to this folder's type, and this folder's own
                    // name and position are overwritten only when OverwriteRootObject is set.
                    if (reportingOptions.IgnoreRootObject)
                    {
                        FolderManifestDescriptor folderDescriptor = manager.PopNextManifestDescriptor<FolderManifestDescriptor>();

                        if (folderDescriptor.Type != Type)
                        {
                            //ensure correct type
                            folderDescriptor.Type = Type; 
                        }

                        if (!ImportInternal(manager, folderDescriptor, !reportingOptions.OverwriteRootObject))
                        {
                            return null;
                        }

                        // In merge mode the result lists only this folder, not the objects
                        // imported beneath it.
                        importedObjects = new List<ILocalizableRepositoryObject> { this };
                    }
                    else
                    {
                        // Imports the package's root folder as a new subfolder of this folder, or
                        // as whatever the import callback decides.
                        if (!ImportFolder(manager, manager.PopNextManifestDescriptor<FolderManifestDescriptor>()))
                        {
                            return null;
                        }

                        importedObjects = manager.ImportedObjects.OfType<ILocalizableRepositoryObject>();
                    }
                }
            }
            finally
            {
                // EndImport receives whether the import succeeded. If EndImport returns false,
                // even a successful import returns null.
                if (!manager.EndImport(importedObjects != null))
                {
                    importedObjects = null;
                }

                DWCoreObjectUpdater.AutoCheckIn = true;
            }

            return importedObjects;
        }

        /// <summary>
        /// Gets whether the folder can be checked out.
        /// </summary>
        /// <param name="flag">Whether to check out with recursion upwards and/or downwards.</param>
        /// <returns>Can the folder be checked out, or not?</returns>
        public bool CanCheckOut(CheckOutFlag flag)
        {
            // Self checks that neither the folder nor its name string is checked out by someone
            // else. Children and SelfAndChildren pass the same flag down, so with SelfAndChildren
            // each subfolder also checks itself. Reports only block when checked out by another
            // user. Parent looks only at the direct parent. Any unknown flag gives false.
            switch (flag)
            {
                case CheckOutFlag.Self:
                    return (!folder.IsCheckedOutByOtherPerson && !folder.ProjectNameSharedString.IsCheckedOutByOtherPerson);
                case CheckOutFlag.Children:
                case CheckOutFlag.SelfAndChildren:
                    foreach (Folder folder in Folders)
                    {
                        if (!folder.CanCheckOut(flag))
                        {
                            return false;
                        }
                    }
                    foreach (ReportBase report in Reports)
                    {
                        if (report.CheckStatus == CheckStatus.CheckedOutByOther)
                        {
                            return false;
                        }
                    }
                    // Children is answered once the subtree passes. SelfAndChildren also requires
                    // this folder to pass the Self check.
                    if (flag != CheckOutFlag.SelfAndChildren)
                    {
                        return true;
                    }
                    else
                    {
                        return CanCheckOut(CheckOutFlag.Self);
                    }
                case CheckOutFlag.Parent:
                    // A folder without a parent passes both parent checks.
                    return Parent == null || Parent.CanCheckOut(CheckOutFlag.Self);
                case CheckOutFlag.SelfAndParent:
                    return CanCheckOut(CheckOutFlag.Self)
                        && (Parent == null || Parent.CanCheckOut(CheckOutFlag.Self));
                default:
                    return false;
            }
        }

        /// <summary>
        /// Checks out the folder.
        /// </summary>
        /// <returns>Success.</returns>
        public bool CheckOut()
        {
            return CheckOut(false);
        }

        /// <summary>
        /// Checks out the folder.
        /// </summary>
        /// <param name="recursive">Whether child objects should be checked out too.</param>
        /// <returns>Success.</returns>
        public bool CheckOut(bool recursive)
        {
            try
            {
                // Uses the recursive preclaim list only for a recursive checkout, since only that
                // path touches reports.
                folder.Root().BeginTransaction(recursive ? PreclaimListRecursive : PreclaimList);

                // Children are checked out before this folder. The first failure rolls back the
                // entire transaction, including children already checked out.
                if (recursive)
                {
                    foreach (Folder folder in Folders)
                    {
                        if (!folder.CheckOut(true))
                        {
                            this.folder.Root().RollbackTransaction();
                            return false;
                        }
                    }
                    foreach (ReportBase report in Reports)
                    {
                        if (!report.CheckOut())
                        {
                            folder.Root().RollbackTransaction();
                            return false;
                        }
                    }
                }

                CheckOutInternal();

                // After a recursive checkout, the CheckedIn flag remaining anywhere in the subtree
                // means some object was not checked out, so the whole operation is rolled back.
                if (recursive && ((CheckStatusRecursive & CheckStatus.CheckedIn) == CheckStatus.CheckedIn))
                {
                    folder.Root().RollbackTransaction();
                    return false;
                }

                // The name and description strings are checked out together with the folder in the
                // same transaction.
                NameString.CheckOut();
                if (LocalizedDescription != null)
                {
                    LocalizedDescription.CheckOut();
                }

                // A standard root folder also checks out its POV background and every point of
                // view. Reading PointOfViews here creates the collection if needed.
                if ((Type == FolderType.Standard) && (IsRootFolder))
                {
                    DWCoreObjectUpdater.CheckOut(folder.ReportingPOVAreaBackground);
                    foreach (IPointOfView pov in PointOfViews)
                    {
                        if (!pov.CheckOut())
                        {
                            folder.Root().RollbackTransaction();
                            return false;
                        }
                    }
                }

                folder.Root().CommitTransaction();
            }
            catch
            {
                folder.Root().RollbackTransaction();
                throw;
            }

            return true;
        }

        /// <summary>
        /// Checks in the folder.
        /// </summary>
        /// <returns>Success.</returns>
        public bool CheckIn()
        {
            // The CheckIn overloads all call CheckIn(bool, string), with defaults of non-recursive
            // and no comment.
            return CheckIn(false, null);
        }

        /// <summary>
        /// Checks in the folder.
        /// </summary>
        /// <param name="recursive">Whether child objects should also be checked in.</param>
        /// <returns>Success.</returns>
        public bool CheckIn(bool recursive)
        {
            return CheckIn(recursive, null);
        }

        /// <summary>
        /// Checks in the folder.
        /// </summary>
        /// <param name="comment">A comment (if any).</param>
        /// <returns>Success.</returns>
        public bool CheckIn(string comment)
        {
            return CheckIn(false, comment);
        }

        /// <summary>
        /// Checks in the folder.
        /// </summary>
        /// <param name="recursive">Whether child objects should also be checked in.</param>
        /// <param name="historyComment">A comment (if any) to be applied to all these changes.</param>
        /// <returns>Success.</returns>
        public bool CheckIn(bool recursive, string historyComment)
        {
            try
            {
                // The preclaim list depends on whether child objects are included.
                folder.Root().BeginTransaction(recursive ? PreclaimListRecursive : PreclaimList);

                // A false result from CheckInInternal, for example when objects are still checked
                // out, rolls back the whole check-in.
                if (!CheckInInternal(Catalog as ReportCatalog, recursive, historyComment))
                {
                    folder.Root().RollbackTransaction();
                    return false;
                }

                folder.Root().CommitTransaction();

                // Only a history that has already been loaded is refreshed, after the commit. One
                // created later reads fresh data when it is first built.
                if (history != null)
                {
                    history.Refresh();
                }
            }
            catch
            {
                folder.Root().RollbackTransaction();
                throw;
            }

            return true;
        }

        /// <summary>
        /// Undos the check out of the folder.
        /// </summary>
        /// <returns>Success.</returns>
        public bool UndoCheckOut()
        {
            return UndoCheckOut(false);
        }

        /// <summary>
        /// Undos the check out of the folder.
        /// </summary>
        /// <param name="recursive">Whether child objects should also be undone.</param>
        /// <returns>Success.</returns>
        public bool UndoCheckOut(bool recursive)
        {
            // Captured before the undo, because afterwards the folder may have status
            // DatabaseUnknown, and then the parent's list is what must be reloaded.
            Folder parent = Parent as Folder;

            try
            {
                folder.Root().BeginTransaction(recursive ? PreclaimListRecursive : PreclaimList);
                if (!UndoCheckOutInternal(Catalog as ReportCatalog, recursive))
                {
                    folder.Root().RollbackTransaction();
                    return false;
                }
                folder.Root().CommitTransaction();
            }
            catch
            {
                folder.Root().RollbackTransaction();
                throw;
            }

            // If the folder is still known to the database, it reloads itself and both child
            // collections. Otherwise its parent's list is refreshed, or the catalog's top-level
            // list when there is no parent.
            if (folder.ObjectStatus != ObjectDatabaseStatus.DatabaseUnknown)
            {
                RefreshInternal();
                folder.ReportingFolders.Refresh(true);
                folder.ReportingReports.Refresh(true);
            }
            else if (parent != null)
            {
                parent.Folders.Refresh();
            }
            else
            {
                Catalog.Folders.Refresh();
            }

            return true;
        }

        /// <summary>
        /// Gets a stream of the POV background.
        /// </summary>
        /// <returns>A stream of the POV background.</returns>
        public StreamWrapper GetPOVStream()
        {
            Stream stream;

            // Folder must be the root folder of standard type to have POV background.
            if (!IsRootFolder) { return null; }

            // A background stream of one byte or less counts as empty. AddPOVBackground stores
            // exactly one byte, so a newly created background falls back to the embedded default
            // image.
            if (folder.ReportingPOVAreaBackground != null && folder.ReportingPOVAreaBackground.Stream != null && folder.ReportingPOVAreaBackground.Stream.Length > 1)
            {
                stream = new MemoryStream(folder.ReportingPOVAreaBackground.Stream);
            }
            else
            {
                stream = GetDefaultPOVStream();
            }

            return new StreamWrapper(stream);
        }

        /// <summary>
        /// Sets a stream of the POV background.
        /// </summary>
        /// <param name="stream">The POV background in stream format.</param>
        public void SetPOVStream(Stream stream)
        {
            // Folder must be the root folder of standard type to have POV background.
            if (!IsRootFolder) { return; }

            // Allocates a buffer of the stream's length, fills it with one Read call, and replaces
            // the background data. UpdateInternal saves the background for standard root folders.
            byte[] rawImage = new byte[stream.Length];
            stream.Read(rawImage, 0, (int)stream.Length);

            folder.ReportingPOVAreaBackground.Stream = rawImage;
        }

        #endregion

        #region IRepositoryObjectServiceProvider interface

        /// <summary>
        /// Gets the data service for the folder.
        /// </summary>
        /// <typeparam name="T">The type of service to get.</typeparam>
        /// <returns>The data service for the folder.  Returns null on failure.</returns>
        public T Service<T>() where T : class
        {
            // A request for IFolder returns the underlying ReportingFolder, cast with as, rather
            // than this wrapper. A request for IContentPackageObjectService returns this wrapper,
            // and every other type is handled by the standard service lookup.
            if (typeof(T) == typeof(IFolder))
            {
                return folder as T;
            }
            else if (typeof(T) == typeof(IContentPackageObjectService))
            {
                return this as T;
            }

            return DWCoreObjectUpdater.StandardServices<T>(folder, typeof(ReportingFolder));
        }

        #endregion

        #region Events

        /// <summary>
        /// Refresh, Update and Delete raise these events only on success.
        /// </summary>
        public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<EventArgs> Updated;
        public event EventHandler<EventArgs> Deleted;

        #endregion

        #region IContentObjectPackage interface

        /// <summary>
        /// Adds the folder to a package for check in/out.
        /// </summary>
        /// <returns>Success.</returns>
        public bool AddToPackage(QuateTo.ObjectModel.IContentPackage package)
        {
            // Joins the package by storing the package's ProjectContent service on the data object
            // and marking the content state Valid. A null package is rejected.
            if (package == null) { return false; }

            folder.ProjectContent = package.Service<ProjectContent>();
            ContentState = ContentObjectState.Valid;

            return true;
        }

        /// <summary>
        /// Removes the folder from a package for check in/out.
        /// </summary>
        /// <returns>Success.</returns>
        public bool RemoveFromPackage()
        {
            // Returns false when the folder is in no package. Otherwise it detaches the folder and
            // marks its content state Invalid.
            if (folder.ProjectContent == null) { return false; }

            folder.ProjectContent = null;
            ContentState = ContentObjectState.Invalid;

            return true;
        }

        /// <summary>
        /// PermissionsChanged method.
        /// </summary>
        public void PermissionsChanged()
        {
            // Clears the cached permissions so that the next read of Permission queries the
            // inherited permissions again.
            _permissions = null;
        }

        #endregion

        #region Public properties and methods

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>A string representation.</returns>
        public override string ToString()
        {

            // LocalizedName supplies the placeholder name when the folder has no name string.
            return string.Format("Type = {0}, Name = {1}", Type, LocalizedName);
        }

        /// <summary>
        /// Returns whether this and another object are equal.
        /// </summary>
        /// <param name="obj">Another object.</param>
        /// <returns>Whether the objects compare.</returns>
        public override bool Equals(object obj)
        {
            // Equality is by ID, which matches GetHashCode.
            return DWCoreObjectUpdater.Equals<Folder>(this, obj, f => f.ID);
        }

        /// <summary>
        /// Returns a hash code for the object.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        /// <summary>
        /// Gets the underlying DWCore folder.
        /// </summary>
        public ReportingFolder DWFolder
        {
            // The wrapped data object. Move and CheckInInternal read it from other Folder
            // instances.
            get { return folder; }
        }

        /// <summary>
        /// Gets the point of view object.  This might be null with the 'standard' or 'template' folders.
        /// </summary>
        public PointOfViews POVs
        {
            // Returns the cache without creating it, unlike PointOfViews. It stays null until
            // PointOfViews has been read for a standard folder.
            get { return povs; }
        }
        #endregion

        #region Private properties and methods

        private IString NameString
        {
            get
            {
                // A null result is not cached, so a missing name string is looked up again on
                // every access.
                if (nameString == null)
                {
                    nameString = folder.ProjectNameSharedString as IString;
                }

                return nameString;
            }
        }

        private IMessageStack MessageStack
        {
            // The message stack is reached four Parent levels above the catalog.
            get { return Catalog.Parent.Parent.Parent.Parent.MessageStack; }
        }

        /// <summary>
        /// Reloads the data object and refreshes the name and description strings in place. It then
        /// drops the lazy collections so they are rebuilt from the new data, refreshes the points
        /// of view in place and clears the permission cache. Unlike Refresh, it raises no event.
        /// </summary>
        public bool RefreshInternal()
        {
            folder.Refresh(true);

            //NameString must be refreshed manually
            NameString.Refresh();

            //LocalizedDescription must be refreshed manually
            if (LocalizedDescription != null)
            {
                LocalizedDescription.Refresh();
            }

            subFolders = null;
            reports = null;
            settings = null;
            history = null;
            if (povs != null)
            {
                povs.Refresh();
            }
            _permissions = null;
            return true;
        }

        /// <summary>
        /// Opens no transaction of its own; callers provide one. Settings are saved first, if
        /// loaded, then the folder data, then the POV background for a standard root folder.
        /// </summary>
        public bool UpdateInternal()
        {
            if (settings != null)
            {
                settings.Update();
            }

            DWCoreObjectUpdater.Update(folder);

            if (IsRootFolder && Type == FolderType.Standard)
            {
                DWCoreObjectUpdater.Update(folder.ReportingPOVAreaBackground);
            }

            return true;
        }

        public bool CheckOutInternal()
        {
            // Checks out the folder data and, for a standard root folder, its POV background. The
            // return value is always true.
            DWCoreObjectUpdater.CheckOut(folder);

            if (IsRootFolder && Type == FolderType.Standard)
            {
                DWCoreObjectUpdater.CheckOut(folder.ReportingPOVAreaBackground);
            }

            return true;
        }

        /// <summary>
        /// Collects the objects to check in and checks in the folder or subtree. It aborts with
        /// false, leaving the caller to roll back, if anything is still checked out by the current
        /// user. It then checks in the strings, scripts and backgrounds and drops cached points of
        /// view.
        /// </summary>
        public bool CheckInInternal(ReportCatalog catalog, bool recursive, string comment)
        {
            List<Folder> foldersToCodeout = new List<Folder>();
            List<ReportBase> reportsToCodeout = new List<ReportBase>();
            List<IString> namesToCheckout = new List<IString>();
            List<ReportingScript> scriptsToCheckout = new List<ReportingScript>();
            List<ReportingPOVAreaBackground> povBackgrounds = new List<ReportingPOVAreaBackground>();

            // The status is read before any object is checked in, so the branch below reflects the
            // state from before this call.
            CheckStatus checkStatus = CheckStatus;

            // The variables list is passed as null, since check-in does not need report variables.
            // The folder and report lists receive only the topmost checked-out objects of each
            // branch.
            CollectCheckInOutObjects(catalog, recursive, CollectObjectsReason.CheckIn, foldersToCodeout, reportsToCodeout, namesToCheckout, scriptsToCheckout, null, povBackgrounds);

            if (recursive)
            {
                // If this folder is checked out by the current user, one recursive check-in from
                // here covers the subtree. Otherwise each collected top-level folder and report is
                // checked in recursively.
                if (checkStatus == CheckStatus.CheckedOutByMe)
                {
                    DWCoreObjectUpdater.CheckInRecursive(folder, comment);
                }
                else
                {
                    foreach (Folder f in foldersToCodeout)
                    {
                        DWCoreObjectUpdater.CheckInRecursive(f.DWFolder, comment);
                    }
                    foreach (ReportBase report in reportsToCodeout)
                    {
                        DWCoreObjectUpdater.CheckInRecursive(report.DWReport, comment);
                    }
                }
                if ((CheckStatusRecursive & CheckStatus.CheckedOutByMe) == CheckStatus.CheckedOutByMe)
                {
                    // The query is materialized with ToArray before any message is added. Each
                    // folder and report still checked out produces its own warning.
                    foreach (IFolder folder in AllFolders.Where(f => f.CheckStatus == CheckStatus.CheckedOutByMe).ToArray())
                    {
                        MessageStack.Add(Strings.Warning_FolderStillCheckedOut, folder.LocalizedName, folder.UniqueName);
                    }
                    foreach (IReportBase report in AllReports.Where(r => r.CheckStatus == CheckStatus.CheckedOutByMe).ToArray())
                    {
                        MessageStack.Add(Strings.Warning_ReportStillCheckedOut, report.LocalizedName, report.UniqueName);
                    }
                    return false;
                }
            }
            else
            {
                // A non-recursive check-in affects only this folder's data object. The collected
                // strings and backgrounds are still checked in below.
                DWCoreObjectUpdater.CheckIn(folder, comment);
            }

            // Objects that ultimately wind up as IStrings.
            foreach (IString obj in namesToCheckout)
            {
                obj.CheckIn();
            }

            foreach (ReportingScript rs in scriptsToCheckout)
            {
                DWCoreObjectUpdater.CheckIn(rs);
            }

            foreach (ReportingPOVAreaBackground bg in povBackgrounds)
            {
                DWCoreObjectUpdater.CheckIn(bg);
            }

            // Runs down the subtree so that points of view reload from the checked-in data.
            RefreshAfterCheck();

            return true;
        }

        /// <summary>
        /// Mirrors CheckInInternal with undo operations. On objects still checked out it returns
        /// false without adding warnings.
        /// </summary>
        public bool UndoCheckOutInternal(ReportCatalog catalog, bool recursive)
        {
            List<Folder> foldersToCodeout = new List<Folder>();
            List<ReportBase> reportsToCodeout = new List<ReportBase>();
            List<IString> namesToCheckout = new List<IString>();
            List<ReportingScript> scriptsToCheckout = new List<ReportingScript>();
            List<ReportingPOVAreaBackground> povBackgrounds = new List<ReportingPOVAreaBackground>();

            CollectCheckInOutObjects(catalog, recursive, CollectObjectsReason.UndoCheckOut, foldersToCodeout, reportsToCodeout, namesToCheckout, scriptsToCheckout, null, povBackgrounds);

            if (recursive)
            {
                if (CheckStatus == CheckStatus.CheckedOutByMe)
                {
                    // One recursive undo from this folder covers the subtree. The else branch
                    // undoes each collected top-level folder and report instead.
                    DWCoreObjectUpdater.UndoCheckOutRecursive(folder);
                }
                else
                {
                    foreach (Folder f in foldersToCodeout)
                    {
                        DWCoreObjectUpdater.UndoCheckOutRecursive(f.DWFolder);
                    }
                    foreach (ReportBase report in reportsToCodeout)
                    {
                        DWCoreObjectUpdater.UndoCheckOutRecursive(report.DWReport);
                    }
                }

                // If there are still any checked out objects in the folder, abort.
                if ((CheckStatusRecursive & CheckStatus.CheckedOutByMe) == CheckStatus.CheckedOutByMe)
                {
                    return false;
                }
            }
            else
            {
                DWCoreObjectUpdater.UndoCheckOut(folder);
            }

            // Objects that actually wind up as IStrings.
            foreach (IString obj in namesToCheckout)
            {
                obj.UndoCheckOut();
            }

            foreach (ReportingScript rs in scriptsToCheckout)
            {
                DWCoreObjectUpdater.UndoCheckOut(rs);
            }

            foreach (ReportingPOVAreaBackground background in povBackgrounds)
            {
                DWCoreObjectUpdater.UndoCheckOut(background);
            }

            RefreshAfterCheck();

            return true;
        }

        public void ExportInternal(ReportPackageManager manager)
        {
            // Writes a Folder element carrying ID, Type and UniqueName attributes, followed by
            // name, description, Position and AllowBatchPrint. ImportInternal reads the same names
            // back.
            manager.Builder.BeginElement("Folder", "ID", ID);

            manager.Builder.AddAttribute("Type", Type.ToString());
            manager.Builder.AddAttribute("UniqueName", UniqueName);

            ObjectHelper.ExportNameAndDescription(manager, this, true);

            manager.Builder.AddElement("Position", Position);

            // Reading Settings creates the settings object if it was not loaded yet.
            manager.Builder.AddElement("AllowBatchPrint", Settings.AllowBatchPrint);

            manager.Builder.BeginElement("Folders");
            // Subfolders are written in position order and reports in dependency order. Each child
            // is skipped when the manager's ShouldExport rejects it.
            foreach (Folder folder in FoldersByPosition)
            {
                if (manager.ShouldExport(folder))
                {
                    folder.ExportInternal(manager);
                }
            }
            manager.Builder.EndElement();

            manager.Builder.BeginElement("Reports");
            foreach (IReportBase report in ReportsByDependency)
            {
                if (manager.ShouldExport(report))
                {
                    (report as ReportBase).ExportInternal(manager);
                }
            }
            manager.Builder.EndElement();

            manager.Builder.EndElement();
        }

        public bool ImportInternal(PackageManager manager, FolderManifestDescriptor info, bool ignoreMe)
        {
            bool selected = false;

            // If the loader is not already on a Folder element, one is selected. The selected flag
            // makes sure the matching UnselectElement runs at the end.
            if (manager.Loader.NodeName != "Folder")
            {
                if (!manager.Loader.SelectElement("Folder"))
                {
                    return false;
                }

                selected = true;
            }

            Guid id;
            string uniqueName;
            float position;
            bool allowBatchPrint;

            if (!manager.Loader.ReadAttribute("ID", out id))
            {
                return false;
            }

            if (!manager.Loader.ReadAttribute("UniqueName", out uniqueName))
            {
                // A missing UniqueName is accepted only for content version 3 or lower, where a
                // new GUID string takes its place. Newer packages fail.
                if (manager.ContentVersion <= 3)
                {
                    uniqueName = Guid.NewGuid().ToString();
                }
                else
                {
                    return false;
                }
            }

            if (!manager.Loader.ReadElement("Position", out position))
            {
                return false;
            }

            // AllowBatchPrint is optional. When present it is applied to Settings even if ignoreMe
            // is set, but only the non-ignoreMe path calls Update here.
            if (manager.Loader.ReadElement("AllowBatchPrint", out allowBatchPrint))
            {
                Settings.AllowBatchPrint = allowBatchPrint;
            }

            Guid nameID = Guid.Empty;
            Guid descID = Guid.Empty;

            if (!ignoreMe)
            {
                // A unique name in the descriptor, possibly renamed by the import callback, takes
                // precedence over the one in the XML.
                UniqueName = string.IsNullOrEmpty(info.UniqueName) ? uniqueName : info.UniqueName;
                ObjectHelper.ImportNameAndDescription(manager, this, out nameID, out descID);

                Position = position;

                if (manager.Options.ContentPackage != null)
                {
                    AddToPackage(manager.Options.ContentPackage);
                }

                // Update opens its own transaction and saves the name, description, position and
                // package link set above.
                Update();
            }

            // Records old-to-new pairs in the updater for the folder's ID and for its unique-name
            // StringID.
            manager.Updater.Add(new ContextObjectID(ContextObjectType.Folder, id), new ContextObjectID(ContextObjectType.Folder, ID));
            manager.Updater.Add(new StringID(StringIDType.FolderUniqueName, uniqueName), StringID);

            // The name and description string IDs are mapped only when ImportNameAndDescription
            // produced them, and for the description only when this folder has one.
            if (nameID != Guid.Empty)
            {
                manager.Updater.Add(new ContextObjectID(ContextObjectType.String, nameID), new ContextObjectID(ContextObjectType.String, Name.ID));
            }
            if (descID != Guid.Empty && LocalizedDescription != null)
            {
                manager.Updater.Add(new ContextObjectID(ContextObjectType.String, descID), new ContextObjectID(ContextObjectType.String, LocalizedDescription.ID));
            }

            manager.RegisterImportedObject(this);

            if (manager.Loader.SelectElement("Folders"))
            {
                // Each child Folder element pops the next folder descriptor from the manager, so
                // this relies on the manifest listing descriptors in the same order as the
                // elements.
                if (!manager.Loader.ForEachChildElement(() => ImportFolder(manager, manager.PopNextManifestDescriptor<FolderManifestDescriptor>())))
                {
                    return false;
                }

                manager.Loader.UnselectElement();
            }

            if (manager.Loader.SelectElement("Reports"))
            {
                // Reports are imported after subfolders, each popping the next report descriptor
                // in element order.
                if (!manager.Loader.ForEachChildElement(() => ImportReport(manager, manager.PopNextManifestDescriptor<ReportManifestDescriptor>())))
                {
                    return false;
                }

                manager.Loader.UnselectElement();
            }

            if (selected) { manager.Loader.UnselectElement(); }

            return true;
        }

        #region Helper functions for Import.

        private bool ImportFolder(PackageManager manager, FolderManifestDescriptor info)
        {
            ImportAction action = ImportAction.New;

            // Looks up an existing folder with the descriptor's unique name through the catalog,
            // to detect a name conflict.
            Folder folder = Catalog.FindFolder(info.UniqueName) as Folder;

            // If the folder already exists, then we will occasionally need to change the name.
            if (folder != null)
            {
                // On a conflict, the callback decides the action unless ID comparison is on and
                // the IDs match. Without a callback the action stays New, and the name suggested
                // by importInformation is used.
                if (!manager.Options.UseIdComparison || folder.ID != info.Id)
                {
                    // This may modify the action and the info.UniqueName variables.
                    ImportedObjectInformation importInformation = new ImportedObjectInformation(ContextObjectType.Folder, info.UniqueName, true, false, newName => Catalog.FindFolder(newName) == null);

                    if (manager.ImportCallback != null)
                    {
                        action = manager.ImportCallback.ImportingObject(importInformation);
                    }

                    // We will OVERWRITE the object. Check it out.
                    if (action == ImportAction.Replace)
                    {
                        // Replace overwrites the existing folder in place. It must be checkable
                        // out, and is checked out, or a message is added and the import fails.
                        if (!folder.CanCheckOut(CheckOutFlag.Self))
                        {
                            MessageStack.Add(Strings.Error_FolderPaste_CheckedOutByOtherUser, folder.LocalizedName, folder.CheckedOutBy);
                            return false;
                        }

                        if (!folder.CheckOut())
                        {
                            MessageStack.Add(Strings.Error_FolderPaste_CheckOut, folder.LocalizedName, folder.CheckedOutBy);
                            return false;
                        }
                    }
                    // We will ADD a new object.  Since the info.UniqueName has been changed for us, we must create a new
                    // object to add to instead.
                    else if (action == ImportAction.New)
                    {
                        folder = null;
                        info.UniqueName = importInformation.NewObjectName;
                    }
                    // We are IGNORING the object.  Skip it.
                    else if (action == ImportAction.Cancel)
                    {
                        return true;
                    }
                }
                else
                {
                    // We are importing the same object, but not using it.  Add a new one instead.
                    folder = null;
                }
            }

            // Create a new item.
            if (folder == null)
            {
                // New folders are created under this folder with a placeholder name and this
                // folder's type. ImportInternal then assigns the real unique name.
                folder = (Folders as Folders).AddInternal("NewFolder", Type);
                if (folder == null)
                {
                    return false;
                }
            }

            if (!folder.ImportInternal(manager, info, false))
            {
                return false;
            }

            return true;
        }

        private bool ImportReport(PackageManager manager, ReportManifestDescriptor info)
        {
            // Mask the type of the report if we are importing across catalogs.
            ReportType infoType = info.Type;
            ReportTypeChange changeType = ReportTypeChange.NoChange;

            // The package report's type is changed to fit this folder. Example: a template report
            // imported into a style folder becomes Style with ToStyle | FromTemplate. Link and
            // snapshot reports keep their type in a standard folder. Only one of these three
            // blocks can apply, since each tests a different folder type.
            if ((Type == FolderType.Style) && (info.Type != ReportType.Style))
            {
                infoType = ReportType.Style;
                changeType = ReportTypeChange.ToStyle;
            }

            if ((Type == FolderType.Template) && (info.Type != ReportType.Template))
            {
                infoType = ReportType.Template;
                changeType = ReportTypeChange.ToTemplate;
            }

            if ((Type == FolderType.Standard) && (info.Type != ReportType.Standard && info.Type != ReportType.Link && info.Type != ReportType.Snapshot))
            {
                infoType = ReportType.Standard;
                changeType = ReportTypeChange.ToStandard;
            }

            // Adds the flag for the original type. A link or snapshot report retyped for a style
            // or template folder gets only the To flag.
            if (changeType != ReportTypeChange.NoChange)
            {
                if (info.Type == ReportType.Standard)
                {
                    changeType |= ReportTypeChange.FromStandard;
                }
                else if (info.Type == ReportType.Style)
                {
                    changeType |= ReportTypeChange.FromStyle;
                }
                else if (info.Type == ReportType.Template)
                {
                    changeType |= ReportTypeChange.FromTemplate;
                }
            }

            ImportAction action = ImportAction.New;

            // Looks up an existing report with the descriptor's unique name through the catalog,
            // to detect a name conflict.
            ReportBase report = Catalog.FindReport(info.UniqueName) as ReportBase;

            // If the report already exists, then we will occasionally need to change the name.
            if (report != null)
            {
                if (!manager.Options.UseIdComparison || info.Id != report.ID)
                {
                    // This may modify the action and the info.UniqueName variables.
                    ImportedObjectInformation importInformation = new ImportedObjectInformation(ContextObjectType.Report, info.UniqueName, (report.Type == info.Type), (report.Parent != this), newName => Catalog.FindReport(newName) == null);

                    if (manager.ImportCallback != null)
                    {
                        action = manager.ImportCallback.ImportingObject(importInformation);
                    }

                    // We will OVERWRITE the object. Check it out.
                    if (action == ImportAction.Replace)
                    {
                        // Replace overwrites the existing report in place. It must be checkable
                        // out, and is checked out, or a message is added and the import fails.
                        if (!report.CanCheckOut(CheckOutFlag.Self))
                        {
                            MessageStack.Add(Strings.Error_ReportPaste_CheckedOutByOtherUser, report.LocalizedName, report.CheckedOutBy);
                            return false;
                        }

                        if (!report.CheckOut())
                        {
                            MessageStack.Add(Strings.Error_ReportPaste_CheckOut, report.LocalizedName, report.CheckedOutBy);
                            return false;
                        }
                    }
                    // We will ADD a new object.  Since the info.UniqueName has been changed for us, we must create a new
                    // object to add to instead.
                    else if (action == ImportAction.New)
                    {
                        report = null;
                        info.UniqueName = importInformation.NewObjectName;
                    }
                    // We are IGNORING the object.  Skip it.
                    else if (action == ImportAction.Cancel)
                    {
                        return true;
                    }
                }
                else
                {
                    // We are importing the same object, but not using it.  Add a new one instead.
                    report = null;
                }
            }

            // Create a new item.
            if (report == null)
            {
                // A new report is created with a placeholder name and the adjusted type. The last
                // argument is true for every type except Link and Snapshot.
                report = (Reports as Reports).AddInternal("NewReport", infoType, null, infoType != ReportType.Link && infoType != ReportType.Snapshot);
                if (report == null)
                {
                    return false;
                }
            }

            // The report receives the change flags, the final unique name, and whether it replaces
            // an existing report.
            if (!report.ImportInternal(manager, changeType, info.UniqueName, (action == ImportAction.Replace)))
            {
                return false;
            }

            return true;
        }

        private Stream GetDefaultPOVStream()
        {
            // Loads the default background from a resource embedded in this assembly.
            return this.GetType().Assembly.GetManifestResourceStream("EltaNor.ObjectModel.Resources.POVDefaultStream.bin");
        }

        public void AddPOVBackground()
        {
            // Creates a new background under the catalog root, named after its own ID, holding a
            // one-byte placeholder that GetPOVStream treats as empty. It is attached to the folder
            // and saved.
            ReportingPOVAreaBackground pov = (Catalog as ReportCatalog).DWRoot.ReportingPOVAreaBackgrounds.Add();
            pov.Name = pov.ID.ToString();
            pov.Stream = new byte[1];

            folder.ReportingPOVAreaBackground = pov;
            DWCoreObjectUpdater.Update(pov);
        }

        public void RemovePOVBackground()
        {
            // Does nothing when the folder has no background. Otherwise the background is deleted
            // through the helper, with its object name passed in a one-item array.
            if (folder.ReportingPOVAreaBackground == null) { return; }

            DWCoreObjectUpdater.Delete(folder.ReportingPOVAreaBackground, new string[] { ReportingPOVAreaBackground.ObjectName() });
        }

        /// <summary>
        /// Gathers, for check-in, undo or delete, every object in the subtree that needs separate
        /// handling. Any list passed as null is skipped. Trashed subfolders and reports are visited
        /// as well as live ones, so deleted objects are included too.
        /// </summary>
        private void CollectCheckInOutObjects(ReportCatalog catalog, bool recursive, CollectObjectsReason reason, List<Folder> folders, List<ReportBase> reports, List<IString> names, List<ReportingScript> scripts, List<ReportDefinitionVariable> variables, List<ReportingPOVAreaBackground> povBackgrounds)
        {
            CheckStatus checkStatus = CheckStatus;

            if (recursive)
            {
                // When this folder is checked out by the current user, it adds itself and passes
                // null folder and report lists down, so only the topmost checked-out folder of
                // each branch is listed. Example: A not checked out, B under it checked out, C
                // under B checked out gives folders = [B].
                bool CheckInRecursive = checkStatus != CheckStatus.CheckedOutByMe;
                if (folders != null)
                {
                    if (reason == CollectObjectsReason.CheckIn || reason == CollectObjectsReason.UndoCheckOut)
                    {
                        if (checkStatus == CheckStatus.CheckedOutByMe)
                        {
                            folders.Add(this);
                        }
                    }
                }

                // Folders in the trashcan are walked too, so the strings, scripts and backgrounds
                // of deleted subfolders are still collected.
                ReportingFolders deletedFolders = folder.ReportingFolders.RummageTrashcan();
                if (deletedFolders != null)
                {
                    foreach (ReportingFolder f in deletedFolders)
                    {
                        (((FolderEx)f).RealFolder as Folder).CollectCheckInOutObjects(catalog, true, reason, CheckInRecursive ? folders : null, CheckInRecursive ? reports : null, names, scripts, variables, povBackgrounds);
                    }
                }

                ReportingReports deletedReports = folder.ReportingReports.RummageTrashcan();
                if (deletedReports != null)
                {
                    foreach (ReportingReport r in deletedReports)
                    {
                        (((ReportEx)r).RealReport as ReportBase).CollectCheckInOutObjects(catalog, reason, CheckInRecursive ? reports : null, names, scripts, variables);
                    }
                }

                // Live subfolders and reports are walked after the trashcan ones, passing the same
                // lists under the same rule.
                foreach (Folder folder in Folders)
                {
                    folder.CollectCheckInOutObjects(catalog, true, reason, CheckInRecursive ? folders : null, CheckInRecursive ? reports : null, names, scripts, variables, povBackgrounds);
                }

                foreach (ReportBase r in Reports)
                {
                    r.CollectCheckInOutObjects(catalog, reason, CheckInRecursive ? reports : null, names, scripts, variables);
                }
            }

            // For check-in and undo, a folder that is not checked out by the current user adds
            // nothing of its own. For delete, this folder's objects are always collected.
            if ((reason == CollectObjectsReason.CheckIn || reason == CollectObjectsReason.UndoCheckOut) && checkStatus != CheckStatus.CheckedOutByMe)
            {
                return;
            }

            if (NameString != null)
            {
                names.Add(NameString);
            }
            else
            {
                // When the live name string is gone, it is looked up by its stored ID among the
                // trashcan shared strings.
                if ((catalog.Parent as Project).ProjectSharedStrings.RummageTrashcan()[folder.ProjectNameSharedStringID] is IString name)
                {
                    names.Add(name);
                }
            }

            if (LocalizedDescription != null)
            {
                names.Add(LocalizedDescription);
            }
            else if (folder.ProjectDescSharedStringID != Guid.Empty)
            {
                if ((catalog.Parent as Project).ProjectSharedStrings.RummageTrashcan()[folder.ProjectDescSharedStringID] is IString desc)
                {
                    names.Add(desc);
                }
            }

            if (folder.ReportingPOVAreaBackground != null)
            {
                povBackgrounds.Add(folder.ReportingPOVAreaBackground);
                // On check-in, a background reference is detached from the folder when that
                // background is marked deleted. When only its ID remains, the reference is
                // detached on every check-in.
                if (reason == CollectObjectsReason.CheckIn && DWCoreObjectUpdater.IsDeleted(folder.ReportingPOVAreaBackground))
                {
                    folder.ReportingPOVAreaBackground = null;
                }
            }
            else if (folder.ReportingPOVAreaBackgroundID != Guid.Empty)
            {
                povBackgrounds.Add((Catalog as ReportCatalog).DWRoot.ReportingPOVAreaBackgrounds.RummageTrashcan()[folder.ReportingPOVAreaBackgroundID]);
                if (reason == CollectObjectsReason.CheckIn)
                {
                    folder.ReportingPOVAreaBackground = null;
                }
            }

            // Only a standard root folder owns points of view. Their names are collected from live
            // objects, or from the trashcan strings when the live name is missing, and also for
            // points of view already in the trashcan.
            if ((Type == FolderType.Standard) && (IsRootFolder))
            {
                ProjectSharedStrings strings = (catalog.Parent as Project).ProjectSharedStrings.RummageTrashcan();
                foreach (PointOfViewBase pov in PointOfViews)
                {
                    if (pov.Name != null)
                    {
                        names.Add(pov.Name);
                    }
                    else if (strings != null && strings[pov.DWPointOfView.ProjectSharedStringID] is IString name)
                    {
                        names.Add(name);
                    }
                }

                ReportingPOVs dwPOVs = folder.ReportingPOVs.RummageTrashcan();
                if (dwPOVs != null)
                {
                    foreach (ReportingPOV pov in dwPOVs)
                    {
                        if (strings != null && strings[pov.ProjectSharedStringID] is IString name)
                        {
                            names.Add(name);
                        }
                    }
                }
            }
        }

        private void RefreshAfterCheck()
        {
            // echeck is always called after check-in or undo-check-out
            // POVs is cleared to be refreshed on demand
            povs = null;

            // Walks the whole subtree, including its reports, after a check-in or undo.
            foreach (Folder fld in Folders)
            {
                fld.RefreshAfterCheck();
            }

            foreach (ReportBase rpt in Reports)
            {
                rpt.RefreshAfterCheck();
            }
        }

        private void DeleteAllPOVs()
        {
            // Only standard folders hold points of view. Only the cached subFolders and reports
            // fields are walked, so collections that were never loaded are not created.
            if (Type == FolderType.Standard)
            {
                if (subFolders != null)
                {
                    foreach (Folder folder in subFolders)
                    {
                        folder.DeleteAllPOVs();
                    }
                }
                if (reports != null)
                {
                    foreach (ReportBase report in reports)
                    {
                        // Only standard reports have their points of view deleted.
                        if (report.Type == ReportType.Standard)
                        {
                            (report as EltaNor.ObjectModel.bridaLor.Report).DeleteAllPOVs();
                        }
                    }
                }

                (PointOfViews as PointOfViews).DeleteAll();
                // Reading PointOfViews above may create the collection; after DeleteAll it is
                // dropped so that it is rebuilt on demand.
                povs = null;
            }
        }

        private bool OnChangeParentType(FolderType toType, bool update)
        {
            // Built-in folders cannot be retyped, and returning false stops the whole recursion.
            if (IsBuiltIn)
            {
                return false;
            }

            // A folder that already has the target type returns at once, without visiting its
            // children.
            if (toType == Type)
            {
                return true;
            }

            // Retypes the folder, then its subfolders, then each report, saving when update is set
            // and notifying the catalog of each retyped report. The first failure returns false,
            // leaving earlier changes for the caller's transaction to roll back.
            Type = toType;

            if (update)
            {
                UpdateInternal();
            }

            foreach (Folder folder in Folders)
            {
                if (!folder.OnChangeParentType(toType, update))
                {
                    return false;
                }
            }

            foreach (ReportBase report in Reports)
            {
                if (!report.OnChangeParentType(toType))
                {
                    return false;
                }
                if (update)
                {
                    report.UpdateInternal();
                }
                (Catalog as ReportCatalog).OnTypeChanged(report);
            }

            return true;
        }

        #endregion

        #endregion

        #region Internal functions

        internal IEnumerable<IFolder> FoldersByPosition
        {
            // Sorted again on every enumeration with FolderPositionComparer. Move and
            // ExportInternal rely on this order.
            get { return Folders.OrderBy(f => f, Comparers.FolderPositionComparer); }
        }

        internal IEnumerable<IReportBase> ReportsByPosition
        {
            // Reports sorted by ReportPositionComparer, evaluated lazily on each enumeration.
            get { return Reports.OrderBy(r => r, Comparers.ReportPositionComparer); }
        }

        internal IEnumerable<IReportBase> ReportsByDependency
        {
            // Reports sorted by ReportDependencyComparer. ExportInternal writes reports in this
            // order.
            get { return Reports.OrderBy(r => r, Comparers.ReportDependencyComparer); }
        }

        #endregion

        /// <summary>
        /// A constant object comprised of the DWCore objects that need to be prechecked out before we can check out a folder.
        /// </summary>
        public static string[] PreclaimList
        {
            get
            {
                // A new array is built on each read. It lists the object types claimed for
                // operations on this folder alone: folder, POV background, points of view, POV
                // settings, user folder settings and shared strings with their values.
                return new string[]
                {
                    ReportingFolder.ObjectName(),
                    ReportingPOVAreaBackground.ObjectName(),
                    ReportingPOV.ObjectName(),
                    ReportingPOVSetting.ObjectName(),
                    ReportingFolderUserSetting.ObjectName(),
                    ProjectSharedString.ObjectName(),
                    ProjectSharedStringValue.ObjectName(),
                };
            }
        }

        /// <summary>
        /// A constant object comprised of the DWCore objects that need to be prechecked out before we can recursively check out a folder.
        /// </summary>
        public static string[] PreclaimListRecursive
        {
            get
            {
                // Extends the non-recursive list with reports, scripts, report scripts, report
                // variables and their values, which subtree operations also touch.
                return new string[]
                {
                    ReportingFolder.ObjectName(),
                    ReportingReport.ObjectName(),
                    ReportingPOVAreaBackground.ObjectName(),
                    ReportingPOV.ObjectName(),
                    ReportingPOVSetting.ObjectName(),
                    ReportingFolderUserSetting.ObjectName(),
                    ReportingScript.ObjectName(),
                    ReportingReportScript.ObjectName(),
                    ReportingReportVariable.ObjectName(),
                    ReportingReportVariableVar.ObjectName(),
                    ProjectSharedString.ObjectName(),
                    ProjectSharedStringValue.ObjectName(),
                };
            }
        }
    }
}
