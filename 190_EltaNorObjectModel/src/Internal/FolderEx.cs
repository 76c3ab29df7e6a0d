using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.Events;
using EltaNor.ObjectModel.Plain;
using EltaNor.ObjectModel.Plain.Internal;
using QuateTo.Tools;
using QuaneRa.Executor;

namespace EltaNor.ObjectModel.Internal
{
    /// <summary>
    /// Object reprensenting a folder in a report catalog
    /// </summary>
    internal sealed class FolderEx : ReportingFolder, IFolder
    {
        bool disposable = false;
        public FoldersEx parentFolders = null;
        #region Public events

        /// <summary>
        /// A event to notify that the <see cref="FolderEx"/> was Refreshed.
        /// </summary>
        public event EventHandler<EventArgs> Refreshed = null;

        /// <summary>
        /// A event to notify that the <see cref="FolderEx"/> was Updated.
        /// </summary>
        public event EventHandler<EventArgs> Updated = null;

        /// <summary>
        /// A event to notify that the <see cref="FolderEx"/> was Deleting.
        /// </summary>
        public event EventHandler<EventArgs> Deleting = null;

        /// <summary>
        /// A event to notify that the <see cref="FolderEx"/> was Deleted.
        /// </summary>
        public event EventHandler<EventArgs> Deleted = null;

        #endregion

        #region ITreeNodeObject Members

        #region Fields
        bridaLor.Folder realFolder;
        IString localizedName = null;
        LinkedFoldersEx _folderCollection = null; // Handles the local project related objects of Reports 
        LinkedReportsEx _reportCollection = null; // Handles the local objects of Reports 
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor from parent envirement
        /// </summary>
        /// <param name="Parent"></param>
        public FolderEx(DataCollectionBase Parent)
            : base(Parent, false)
        {
            parentFolders = Parent as FoldersEx;
            if (parentFolders != null)
                if (parentFolders.parentReportCatalog != null)
                    disposable = (parentFolders.parentReportCatalog.Parent.Parent.Parent.Parent.ApplicationInfo.Type == ApplicationType.ServerApplication);
        }

        #region Life cycle
        internal void Dispose()
        {
            // Dispose linkFolders
            if (_folderCollection != null)
            {
                // Each collection field is nulled after disposal so that a later Folders or
                // Reports access builds a fresh one.
                _folderCollection.Dispose();
                _folderCollection = null;
            }

            // Dispose linkReports
            if (_reportCollection != null)
            {
                _reportCollection.Dispose();
                _reportCollection = null;
            }

            // Dispose on folder level
            if (ReportingFolders != null)
                ((FoldersEx)ReportingFolders).Dispose();
            // Dispose on report level
            if (ReportingReports != null)
                ((ReportsEx)ReportingReports).Dispose();
            GC.SuppressFinalize(this);
        }
        #endregion

        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Unique path to the folder
        /// </summary>
        public string UniquePath
        {
            get
            {
                // Paths always end with a backslash. For example, a root named "Sales" gives
                // "&:\Sales\", and its child "Q1" gives "&:\Sales\Q1\". The EndsWith test stops a
                // doubled separator because the parent path already ends in one.
                var path = "";
                if (Parent != null)
                {
                    path += Parent.UniquePath;
                    path += (path.EndsWith(@"\")) ? "" : @"\";
                    path += UniqueName + @"\";
                }
                else
                {
                    path += @"&:\" + UniqueName + @"\";
                }

                return path;
            }
        }

        /// <summary>
        /// Localized path to the folder
        /// </summary>
        public string LocalizedPath
        {
            get
            {
                // Built the same way as UniquePath, but from localized names. A folder without a
                // localized name contributes the placeholder name for missing names.
                var path = "";
                if (Parent != null)
                {
                    path += Parent.LocalizedPath;
                    path += (path.EndsWith(@"\")) ? "" : @"\";
                    path += LocalizedName + @"\";
                }
                else
                {
                    path += @"&:\" + LocalizedName + @"\";
                }

                return path;
            }
        }
        #region ITreeNodeObject Members

        /// <summary>
        /// Name of the ReportingFolder (the un-language based name of the object).
        /// </summary>
        public IString Name
        {
            get
            {
                return LocalizedNameInt;
            }
        }

        /// <summary>
        /// IRepositoryObject interface derrived unique name implementation
        /// </summary>
        public string UniqueName
        {
            // The unique name is the base, language-independent name. Name returns the localized
            // string instead.
            get { return base.Name; }
            set
            {
                // Checks out before renaming, so the name change is tracked by the updater.
                CheckOut();
                base.Name = value;    
            }
        }

        #endregion
        #region INamedRepositoryObject Members

        /// <summary>
        /// Name of the folder
        /// </summary>
        public string LocalizedName
        {
            get
            {
                // Falls back to the subsystem placeholder when no localized name string exists.
                return
                    (LocalizedNameInt == null)
                    ? ReportingSubSystem.NameForObjectWithMissingName
                    : LocalizedNameInt.LocalizedText;
            }
            set
            {
                LocalizedNameInt.LocalizedText = value;
            }
        }

        #endregion

        #region Private implementation

        // Helper function to access 'reporting' Name.
        IString LocalizedNameInt
        {
            get
            {
                // The cast result is cached only once it is non-null. Until then it is looked up
                // again on every access.
                if (localizedName == null)
                    localizedName = ProjectNameSharedString as IString;
                return localizedName;
            }
        }
        #endregion

        #region IRepositoryObject Members

        /// <summary>
        /// Description of folder
        /// </summary>
        public string Description
        {
            get
            {
                // When no shared description string exists, the base description is returned.
                return
                    (LocalizedDescription == null)
                    ? base.Description
                    : LocalizedDescription.LocalizedText;
            }
            set
            {
                // Check maximum allowable characters
                MaxValues.EnsureStringMaxLength(ref value, 200, null);
                // The folder is checked out before the description is changed. When no description
                // string exists yet, one is created under the key "FolderDescription" in the
                // common subsystem and attached. Otherwise the existing shared string is checked
                // out on its own before its text is set.
                CheckOut();
                if (LocalizedDescription == null)
                {
                    // Lazy Save! -> Add string on first set
                    var commonSubsystem = ReportCatalog.Parent.SubSystems[SubSystemType.Common] as ICommonSubSystem;
                    var contextText = commonSubsystem.Strings.Add(StringType.Description, "FolderDescription", value);
                    base.ProjectDescSharedString = contextText as ProjectSharedString;
                }
                else
                {
                    var ipersist = LocalizedDescription as ICheckable;
                    ipersist.CheckOut();
                    LocalizedDescription.LocalizedText = value;
                }
            }
        }

        /// <summary>
        /// Exposing the LocalizedDescription as a IString
        /// </summary>
        public IString LocalizedDescription
        {
            get
            {
                return ProjectDescSharedString as IString;
            }
        }

        /// <summary>
        /// (INTERNAL) Property holding the object permission. The OM should overload this and set approriate flags
        /// </summary>
        public ObjectPermissionAccess Permission
        {
            get
            {
                ObjectPermissionAccess permissions = ObjectPermissionAccess.Read;

                if (FolderType == FolderTypeEnum.Local)
                {
                    // For local folders the checked path comes from the reports properties, not
                    // from this folder's own names. A missing directory yields
                    // ObjectPermissionAccess.Read.
                    var path = ReportsProperties.GetReportsProperties.GetLocalFolderPath(false);
                    //First check if the file exists/Else return no-permissions
                    if (!Directory.Exists(path))
                    {
                        return permissions;
                    }

                    var user = WindowsIdentity.GetCurrent();

                    //Get the file/folder permissions
                    DirectorySecurity ds = Directory.GetAccessControl(path);
                    var authRules = ds.GetAccessRules(true, true, typeof(SecurityIdentifier));

                    for (var i = 0; i < authRules.Count; i++)
                    {
                        var fsar = (FileSystemAccessRule)authRules[i];

                        // Rules are read as SecurityIdentifier values, so they compare directly
                        // with the current user's SID and with each group SID below. Matches from
                        // the user and from every group are OR'ed together, and flags are only
                        // ever added, never removed.
                        if (user.User.Equals(fsar.IdentityReference))
                        {
                            // A right counts only when all its bits are present in the rule.
                            // Modify is a composite mask, so a rule granting only Write does not
                            // yield ObjectPermissionAccess.Modify.
                            if ((fsar.FileSystemRights & FileSystemRights.Delete) == FileSystemRights.Delete)
                                permissions |= ObjectPermissionAccess.Delete;
                            if ((fsar.FileSystemRights & FileSystemRights.Modify) == FileSystemRights.Modify)
                                permissions |= ObjectPermissionAccess.Modify;
                            if ((fsar.FileSystemRights & FileSystemRights.ChangePermissions) == FileSystemRights.ChangePermissions)
                                permissions |= ObjectPermissionAccess.Administer;
                        }
                        foreach (var group in user.Groups)
                        {
                            if (group.Equals(fsar.IdentityReference))
                            {
                            if ((fsar.FileSystemRights & FileSystemRights.Delete) == FileSystemRights.Delete)
                                permissions |= ObjectPermissionAccess.Delete;
                            if ((fsar.FileSystemRights & FileSystemRights.Modify) == FileSystemRights.Modify)
                                permissions |= ObjectPermissionAccess.Modify;
                            if ((fsar.FileSystemRights & FileSystemRights.ChangePermissions) == FileSystemRights.ChangePermissions)
                                permissions |= ObjectPermissionAccess.Administer;
                            }
                        }
                    }
                }
                else
                {
                    // Repository folders map inherited rights as Edit to Modify, Delete to Delete
                    // and Administer to ChangePermissions.
                    if (GetInheritedPermission(PermissionID.ObjectPermission.Edit))
                        permissions |= ObjectPermissionAccess.Modify;
                    if (GetInheritedPermission(PermissionID.ObjectPermission.Delete))
                        permissions |= ObjectPermissionAccess.Delete;
                    if (GetInheritedPermission(PermissionID.ObjectPermission.Administer))
                        permissions |= ObjectPermissionAccess.Administer;
                }

                return permissions;
            }
        }

        /// <summary>
        /// (INTERNAL) Property holding the object status
        /// </summary>
        public CheckStatus CheckStatus
        {
            get
            {
                return DWCoreObjectUpdater.GetCheckStatus(this);
            }
        }

        /// <summary>
        /// Does the report persist its creation in the file system?
        /// </summary>
        public bool HasNewParent
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Name of the user which has check out the object or null if it isn't checked out 
        /// </summary>
        public string CheckedOutBy
        {
            get
            {
                return DWCoreObjectUpdater.GetCheckOutBy(this);
            }
        }

        /// <summary>
        /// (INTERNAL) Property holding the deleted status of the object
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return DWCoreObjectUpdater.IsDeleted(this);
            }
        }

        /// <summary>
        /// (INTERNAL) Property holding if the object is new and not yet saved
        /// </summary>
        public bool IsNew
        {
            get
            {
                return DWCoreObjectUpdater.IsNew(this, false);
            }
        }

        #endregion

        #region IFolder specific members

        /// <summary>
        /// Parent folder to this folder
        /// </summary>
        public IFolder Parent
        {
            get
            {
                return ReportingParentFolder as IFolder;
            }
        }

        /// <summary>
        /// The reportcatalog this folder belongs too
        /// </summary>
        public IReportCatalog ReportCatalog
        {
            get
            {
                return Reporting as IReportCatalog;
            }
        }

        /// <summary>
        /// For ilogical arangement
        /// </summary>
        public IFolder Before
        {
            get
            {
                return null;
            }
            set
            {
                CheckOut();
            }
        }

        /// <summary>
        /// Collection of subfolders on the folder
        /// </summary>
        public IFolderCollection Folders
        {
            get
            {
                // Local folders use linked collections, created on first access and kept until
                // Dispose. All other types expose the base collections.
                if (FolderType == FolderTypeEnum.Local)
                {
                    if (_folderCollection == null)
                        _folderCollection = new LinkedFoldersEx(this);
                    return _folderCollection;
                }
                return (IFolderCollection)ReportingFolders;
            }
        }

        /// <summary>
        /// Collection of reports on the folder
        /// </summary>
        public IReportCollection Reports
        {
            get
            {
                if (FolderType == FolderTypeEnum.Local)
                {
                    if (_reportCollection == null)
                        _reportCollection = new LinkedReportsEx(this);
                    return _reportCollection;
                }
                return (IReportCollection)ReportingReports;
            }
        }

        /// <summary>
        /// All subfolders on the folder
        /// </summary>
        public IEnumerable<IFolder> AllFolders
        {
            get
            {
                // Post-order depth first: each subfolder's descendants are yielded before the
                // subfolder itself. This folder is not included. The sequence is lazy, so
                // collection changes during enumeration affect it.
                foreach (IFolder folder in Folders)
                {
                    foreach (var getSubFolder in folder.AllFolders)
                    {
                        yield return getSubFolder;
                    }

                    yield return folder;
                }
            }
        }

        /// <summary>
        /// All reports in this folder
        /// </summary>
        public IEnumerable<IReport> AllReports
        {
            get
            {
                // Reports in subfolders, at any depth, come before this folder's own reports.
                foreach (IFolder folder in Folders)
                {
                    foreach (var getReport in folder.AllReports)
                    {
                        yield return getReport;
                    }
                }
                foreach (IReport report in Reports)
                {
                    yield return report;
                }
            }
        }

        /// <summary>
        /// Get or set the current folder type
        /// </summary>
        public FolderTypeEnum FolderType
        {
            get
            {
                // Any base value without a mapping reads as Unknown.
                switch (ReportingFolderTypeEnum)
                {
                    case EReportingFolderType.StandardFolder:
                        return FolderTypeEnum.Standard;
                    case EReportingFolderType.StyleReportFolder:
                        return FolderTypeEnum.Style;
                    case EReportingFolderType.TemplateFolder:
                        return FolderTypeEnum.Template;
                    case EReportingFolderType.PlainLocalFolder:
                        return FolderTypeEnum.Local;
                    case EReportingFolderType.PlainLinkedFolder:
                        return FolderTypeEnum.Linked;
                    default:
                        return FolderTypeEnum.Unknown;
                }
            }
            set
            {
                // Checks out before changing the type. Values without a mapping are stored as
                // Unknown.
                CheckOut();
                switch (value)
                {
                    case FolderTypeEnum.Standard:
                        ReportingFolderTypeEnum = EReportingFolderType.StandardFolder;
                        break;
                    case FolderTypeEnum.Style:
                        ReportingFolderTypeEnum = EReportingFolderType.StyleReportFolder;
                        break;
                    case FolderTypeEnum.Template:
                        ReportingFolderTypeEnum = EReportingFolderType.TemplateFolder;
                        break;
                    case FolderTypeEnum.Local:
                        ReportingFolderTypeEnum = EReportingFolderType.PlainLocalFolder;
                        break;
                    case FolderTypeEnum.Linked:
                        ReportingFolderTypeEnum = EReportingFolderType.PlainLinkedFolder;
                        break;
                    default:
                        ReportingFolderTypeEnum = EReportingFolderType.Unknown;
                        break;

                }
            }
        }

        /// <summary>
        /// The root folder of the user folders
        /// </summary>
        internal FolderEx RootFolder
        {
            get
            {
                // Walks up until Parent is null. A folder without a parent returns itself. The
                // cast throws if the topmost folder is another IFolder implementation.
                var parent = Parent;
                IFolder current = this;

                while (parent != null)
                {
                    current = parent;
                    parent = current.Parent;
                }

                return (FolderEx)current;
            }
        }

        /// <summary>
        /// Returns the underlying onVision folder, creating it on first access
        /// </summary>
        public bridaLor.IFolder RealFolder
        {
            get
            {
                // The onVision wrapper is created lazily and reused. Refresh and
                // PermissionsChanged only reach it once it exists.
                if (realFolder == null)
                    realFolder = new bridaLor.Folder(this);
                return realFolder;
            }
        }
        #endregion

        #endregion

        #region IRepositoryObject Members
        /// <summary>
        /// (INTERNAL) Re-reads all properties of the object
        /// </summary>
        public bool Refresh()
        {
            if (FolderType == FolderTypeEnum.Local)
            {
                // Local refresh builds the linked collections if needed, reloads them, then writes
                // back the reports properties.
                if (_folderCollection == null)
                    _folderCollection = new LinkedFoldersEx(this);

                if (_reportCollection == null)
                    _reportCollection = new LinkedReportsEx(this);

                var path = ReportsProperties.GetReportsProperties.GetLocalFolderPath(true);

                _folderCollection.Refresh();
                _reportCollection.Refresh();
                ReportsProperties.GetReportsProperties.Update();
            }
            else
            {
                // The base data is re-read first, so the wrapper and both collections refresh from
                // the reloaded state.
                base.Refresh(true);

                if (realFolder != null)
                    realFolder.RefreshInternal();

                Folders.Refresh();
                Reports.Refresh();
            }

            LocalizedNameInt.Refresh();

            // Raised only after both the collections and the name string have been refreshed.
            OnRefreshed(new EventArgs());

            return true;
        }

        /// <summary>
        /// (INTERNAL) Persists all changes to the object to the repository
        /// </summary>
        public bool Update()
        {
            // An Unknown type is persisted as Standard.
            if (ReportingFolderTypeEnum == EReportingFolderType.Unknown)
                ReportingFolderTypeEnum = EReportingFolderType.StandardFolder;
            // The folder object is written before its name and description strings. The
            // description is written only if it has been created.
            DWCoreObjectUpdater.Update(this);
            LocalizedNameInt.Update();
            if (LocalizedDescription != null)
                LocalizedDescription.Update();

            var log = (ReportCatalog.Parent.SubSystems[SubSystemType.Reporting] as IReportingSubSystem).ApplicationLog;
            log.Debug(LogId.ReportingModel, "Folder with the Name: '{0}' and Id: '{1}' updated.", UniqueName, ID);
            // Updated is raised after the log entry, once everything has been persisted.
            OnUpdated(new EventArgs());

            return true;
        }

        /// <summary>
        /// (INTERNAL) Deletes an Object in the repository
        /// </summary>
        public bool Delete()
        {
            // Without the Delete permission nothing is deleted, no event is raised and the method
            // still returns true. Only a failed attempt returns false.
            if ((Permission & ObjectPermissionAccess.Delete) == ObjectPermissionAccess.Delete)
            {
                try
                {
                    // Deleting is raised before the child collections are disposed, so handlers
                    // can still walk the children.
                    OnDeleting(new Events.FolderEventArgs(this));
                    // Dispose on folder level
                    if (ReportingFolders != null)
                        ((FoldersEx)ReportingFolders).Dispose();
                    // Dispose on report level
                    if (ReportingReports != null)
                        ((ReportsEx)ReportingReports).Dispose();
                    DeleteInternal(true);
                    OnDeleted(new EventArgs());
                }
                catch
                {
                    //Because a problem arrose, we refresh our collections to reset any attempted deletions of child folders/reports
                    Folders.Refresh();
                    // Any exception from disposal, deletion or the Deleted handlers lands here.
                    // Both collections are re-read so they reflect what is actually still stored.
                    Reports.Refresh();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// (INTERNAL) Deletes an Object in the repository, falling back to a short list of objects on a second run.
        /// </summary>
        /// <param name="firstRun"></param>
        private void DeleteInternal(bool firstRun)
        {
            string[] deleteNear;

            // The first run deletes this folder together with its folder, shared-string and
            // language objects. The retry passes only the Reporting object name.
            if (firstRun)
            {
                deleteNear = new string[] 
                { 
									ReportingFolder.ObjectName(),
									ProjectSharedString.ObjectName(),
									ProjectLanguage.ObjectName()
								};
            }
            else
            {
                deleteNear = new string[] { AlnoLix.Tree.Reporting.ObjectName() };
            }

            var log = (ReportCatalog.Parent.SubSystems[SubSystemType.Reporting] as IReportingSubSystem).ApplicationLog;
            try
            {
                // The name is captured before the delete so the log line shows it as it was.
                var folderName = UniqueName;
                DWCoreObjectUpdater.Delete(this, deleteNear);

                log.Debug(LogId.ReportingModel, "Folder with the Name: '{0}' and Id: '{1}' deleted.", folderName, ID);
            }
            catch (DeletedMemberStillReferencedException)
            {
                // A still-referenced member is retried only when auto check-in is on, and only
                // once. A second failure is logged as critical and rethrown. Without auto check-in
                // the exception propagates at once, so recursion depth is at most two.
                if (DWCoreObjectUpdater.AutoCheckIn)
                {
                    if (firstRun)
                    {
                        log.Warning(LogId.ReportingModel,
                                    "Falling back to delete and auto check-in with short transaction proclaim list");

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

        #endregion

        #region IObjectSercurity Members

        /// <summary>
        /// Determines if the object can be checked out with specific flags
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public bool CanCheckOut(CheckOutFlag flag)
        {
            switch (flag)
            {
                case CheckOutFlag.Parent:
                    return Parent.CanCheckOut(CheckOutFlag.Self);
                // A recursive check-out also requires the parent to allow a default check-out.
                case CheckOutFlag.SelfAndParent:
                    return !IsCheckedOutByOtherPerson && Parent.CanCheckOut(CheckOutFlag.Self);
            }
            return !IsCheckedOutByOtherPerson;
        }


        /// <summary>
        /// Check out the folder using DWCoreObjectUpdater
        /// </summary>
        public bool CheckOut()
        {
            DWCoreObjectUpdater.CheckOut(this);

            return true;
        }

        /// <summary>
        /// Check in the folder with no comment
        /// </summary>
        public bool CheckIn()
        {
            return CheckIn(null);
        }

        /// <summary>
        /// Check in the folder with a comment
        /// </summary>
        public bool CheckIn(string comment)
        {
            DWCoreObjectUpdater.CheckIn(this, comment);

            return true;
        }

        /// <summary>
        /// Checks the folder back in, cancelling any changes made.
        /// </summary>
        public bool UndoCheckOut()
        {
            DWCoreObjectUpdater.UndoCheckOut(this);

            return true;
        }

        #endregion

        #region IRepositoryObjectServiceProvider
        /// <summary>
        /// Method to get a object responsible to supply service, x.ex. Cache Service, and Time Service
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T Service<T>() where T : class
        {
            // Services are resolved against the ReportingFolder type, not FolderEx.
            return DWCoreObjectUpdater.StandardServices<T>(this, typeof(ReportingFolder));
        }
        #endregion

        #region Private implementation
        #region Event handling
        private void OnRefreshed(EventArgs e)
        {
            if (Refreshed != null)
                Refreshed(this, e);
        }
        private void OnUpdated(EventArgs e)
        {
            if (Updated != null)
                Updated(this, e);
        }
        private void OnDeleting(EventArgs e)
        {
            if (Deleting != null)
                Deleting(this, e);
        }
        /// <summary>
        /// Dispose runs after the Deleted handlers, so they still see the collections. Afterwards
        /// the linked collections are null and are rebuilt on next access.
        /// </summary>
        private void OnDeleted(EventArgs e)
        {
            if (Deleted != null)
                Deleted(this, e);
            Dispose();
        }
        #endregion

        #endregion

        #region Implementation for protected/message type IRepositoryObject interface member
        Guid IRepositoryObject.ID
        {
            get { return base.ID; }
        }

        #endregion

        #region Equals and GetHashCode implementation

        /// <summary>
        /// Equals to another object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equality requires the same runtime type and the same ID, which matches GetHashCode
            // being based on ID alone.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            return ID == (obj as IFolder).ID;
        }

        /// <summary>
        /// Get the hash code of the id
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        #endregion

        #region ToString implementation

        public override string ToString()
        {
            return LocalizedName;
        }

        #endregion

        public void PermissionsChanged()
        {
            // Forwards only when the onVision wrapper has already been created.
            if (realFolder != null)
                realFolder.PermissionsChanged();
        }
    }
}
