/*
 * Represents a directory on disk as a linked report folder, placed under the local reports folder
 * or under another linked folder, and carries renames, deletes and refreshes through to the file
 * system. The full directory path is rebuilt on each call by walking the parent chain in
 * GetLinkedFolderPath, and only the last segment is stored here. Subfolder and report collections
 * are created on first access and disposed by Dispose, which OnDeleted calls after raising
 * Deleted. Rename and delete are gated by Permission, which is worked out from the directory's
 * access rules for the current Windows user and their groups. Equality and hashing use a Guid made
 * per instance.
 */
namespace EltaNor.ObjectModel.Plain.Internal
{
    using System;
    using System.IO;
    using QuateTo.ObjectModel;
    using AlnoLix.ObjectModel;
    using AlnoLix.Tools;
    using EltaNor.ObjectModel;
    using EltaNor.ObjectModel.Events;
    using EltaNor.ObjectModel.Internal;
    using EltaNor.ObjectModel.Plain;
    using EltaNor.ObjectModel.Resources;
    using System.Collections;
    using EltaNor.ObjectModel.Plain.Internal;

    #region LinkedFolderEx
    internal sealed class LinkedFolderEx : AlnoLix.Tree.ReportingFolder, IFolder, ILinkedFolder
    {
        #region field
        /// <summary>
        /// Owning collection; its _parentFolder supplies Parent. Dispose sets it to null, and that
        /// null is the marker Dispose checks to return early on a second call.
        /// </summary>
        public LinkedFoldersEx _parentFolders;
        /// <summary>
        /// A new value for each instance, so two objects built for the same directory are not
        /// Equal.
        /// </summary>
        private Guid _guid;
        /// <summary>
        /// Created on first read of Folders and set back to null by Dispose; Refresh touches it
        /// only when it already exists.
        /// </summary>
        private LinkedFoldersEx _folderCollection;
        /// <summary>
        /// Created on first read of Reports and set back to null by Dispose; Refresh touches it
        /// only when it already exists.
        /// </summary>
        private LinkedReportsEx _reportCollection;
        /// <summary>
        /// A single directory name relative to the parent's directory, not a full path; UniqueName
        /// reads it and a successful rename replaces it.
        /// </summary>
        private string _sLinkedFolderRelativePath;
        #endregion

        #region event
        /// <summary>
        /// Deleting is raised by Delete before the directory is removed; Deleted is raised through
        /// OnDeleted, which then disposes this object.
        /// </summary>
        public event EventHandler<EventArgs> Deleting;
        public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<EventArgs> Updated;
        public event EventHandler<EventArgs> Deleted;
        #endregion

        #region constructor
        public LinkedFolderEx(AlnoLix.Tree.DataCollectionBase Parent, string sPath)
            : base(Parent, false)
        {
            
            _sLinkedFolderRelativePath = sPath;
            // The 'as' cast leaves this null when the parent is some other collection type, and
            // Parent reads through it.
            _parentFolders = Parent as LinkedFoldersEx;
            _folderCollection = null;
            _reportCollection = null;
            this._guid = Guid.NewGuid();
        }
        #endregion
        
        internal void Dispose()
        {
            if (_parentFolders == null)
            {
                // already disposed
                return;
            }

            if (_folderCollection != null)
            {
                _folderCollection.Dispose();
                _folderCollection = null;
            }
            if (_reportCollection != null)
            {
                _reportCollection.Dispose();
                _reportCollection = null;
            }
            _parentFolders = null;
            GC.SuppressFinalize(this);
        }

        #region IRepositoryObject members

        public Guid ID
        {
            get { return _guid; }
        }

        #endregion

        #region INamedRepositoryObject members
        public IString Name
        {
            get { return null; }
        }

        /// <summary>
        /// The same text as UniqueName, so assigning here renames the directory on disk.
        /// </summary>
        public string LocalizedName
        {
            get
            {
                return this.UniqueName;
            }
            set
            {
                this.UniqueName = value;
            }
        }

        public string UniqueName
        {
            get
            {
                return this._sLinkedFolderRelativePath;
            }

            // Without the Modify bit in Permission the assignment is ignored with no message.
            set
            {
                if ((this.Permission & ObjectPermissionAccess.Modify)
                    == ObjectPermissionAccess.Modify)
                {
                    string currentPath = this.GetLinkedFolderPath;
                    string newPath = "";
                    // The target directory is the parent's own directory: the local reports folder
                    // for a Local parent, or the parent's linked path for a Linked one; for any
                    // other parent type the prefix stays empty.
                    if (this.Parent.FolderType == FolderTypeEnum.Local)
                        newPath = ReportsProperties.GetReportsProperties.GetLocalFolderPath(false);
                    else if (this.Parent.FolderType == FolderTypeEnum.Linked)
                        newPath = (this.Parent as LinkedFolderEx).GetLinkedFolderPath;
                    // Example: parent path "D:\Reports" and value "New" give "D:\Reports\New"; a
                    // trailing backslash is not doubled.
                    newPath += newPath.EndsWith("\\") ? "" : "\\";
                    newPath += value;
                    try
                    {
                        Directory.Move(currentPath, newPath);
                        // Only the last segment is kept, so the stored name stays one segment even
                        // when value contains separators.
                        string[] s = newPath.Split(Path.DirectorySeparatorChar);
                        this._sLinkedFolderRelativePath = s[s.Length - 1];
                        // The stored name changes only after Directory.Move succeeds, so the
                        // object never points at a directory that does not exist yet.
                        OnUpdated(new FolderEventArgs(this));
                    }
                    catch (Exception)
                    {
                        // On failure the old name is kept and an error is pushed onto a message
                        // stack reached through the catalog's ancestor chain.
                        this.Parent.ReportCatalog.Parent.Parent.Parent.Parent.MessageStack.Add(QuateTo.Tools.MessageLevel.Error, Strings.ERROR_CannotRename_Folder);
                    }
                }
            }
        }

        /// <summary>
        /// Example: parent UniquePath "\Root\" and UniqueName "A" give "\Root\A\"; the result
        /// always ends in a backslash, or is empty with no parent.
        /// </summary>
        public string UniquePath
        {
            get
            {
                string path = "";
                if (this.Parent == null)
                    return "";
                path = this.Parent.UniquePath;
                path += path.EndsWith("\\") ? "" : "\\";
                path += this.UniqueName + "\\";
                return path;
            }
        }

        public string LocalizedPath
        {
            get
            {
                string path = "";
                if (this.Parent != null)
                {
                    path += this.Parent.LocalizedPath;
                    path += path.EndsWith("\\") ? "" : "\\";
                    path += this.LocalizedName + "\\";
                }
                else
                    path += "&:\\" + this.LocalizedName + "\\";
                return path;
            }
        }
        #endregion

        #region ILocalizableRepositoryObject members

        /// <summary>
        /// Fixed text; the setter discards the value.
        /// </summary>
        public string Description
        {
            get
            {
                return "Linked folder.";
            }
            set
            {
            }
        }

        public IString LocalizedDescription
        {
            get { return null; }
        }

        #endregion

        #region ICheckable Members
        /// <summary>
        /// The result is 0 when the directory does not exist. Otherwise Delete and Modify come from
        /// the directory's access rules, and Administer is copied from the parent.
        /// </summary>
        public ObjectPermissionAccess Permission
        {
            get
            {
                ObjectPermissionAccess oPermission = 0;
                string path = this.GetLinkedFolderPath;
                if (Directory.Exists(path))
                {
                    bool userAllowDelete = false;
                    bool userAllowModify = false;
                    bool userDenyDelete = false;
                    bool userDenyModify = false;
                    bool groupAllowDelete = false;
                    bool groupAllowModify = false;
                    bool groupDenyDelete = false;
                    bool groupDenyModify = false;

                    System.Security.Principal.WindowsIdentity User = System.Security.Principal.WindowsIdentity.GetCurrent();
                    System.Security.Principal.IdentityReferenceCollection UserGroups = User.Groups;

                    System.Security.AccessControl.DirectorySecurity dSecurity = Directory.GetAccessControl(path);
                    // Both explicit and inherited rules are read, with identities as SIDs so they
                    // can be compared with the token's user and group SIDs.
                    System.Security.AccessControl.AuthorizationRuleCollection dACLs = dSecurity.GetAccessRules(true, true, typeof(System.Security.Principal.SecurityIdentifier));
                    for (int i = 0; i < dACLs.Count; i++)
                    {
                        System.Security.AccessControl.FileSystemAccessRule dACL = (System.Security.AccessControl.FileSystemAccessRule)dACLs[i];
                        // Each rule is compared with every group of the current token. The user
                        // comparison sits inside this inner loop, so it repeats once per group;
                        // flags are only ever set to true, so the repeats change nothing.
                        for (int j = 0; j < UserGroups.Count; j++)
                        {
                            if (UserGroups[j].Equals(dACL.IdentityReference))
                            {
                                if (dACL.AccessControlType == System.Security.AccessControl.AccessControlType.Deny)
                                {// DENY
                                    // A flag is set only when all bits of the right are present in
                                    // the rule; FileSystemRights.Modify combines several bits, so
                                    // a rule granting only some of them counts as neither allow
                                    // nor deny.
                                    if ((dACL.FileSystemRights & System.Security.AccessControl.FileSystemRights.Delete) == System.Security.AccessControl.FileSystemRights.Delete)
                                        groupDenyDelete = true;
                                    // This reads a user flag set by earlier rules, so whether a
                                    // group deny on Modify is recorded depends on the order of the
                                    // rules.
                                    if (!userAllowModify && (dACL.FileSystemRights & System.Security.AccessControl.FileSystemRights.Modify) == System.Security.AccessControl.FileSystemRights.Modify)
                                        groupDenyModify = true;
                                }
                                else
                                {// ALLOW
                                    if ((dACL.FileSystemRights & System.Security.AccessControl.FileSystemRights.Delete) == System.Security.AccessControl.FileSystemRights.Delete)
                                        groupAllowDelete = true;
                                    if ((dACL.FileSystemRights & System.Security.AccessControl.FileSystemRights.Modify) == System.Security.AccessControl.FileSystemRights.Modify)
                                        groupAllowModify = true;
                                }
                            }
                            if (User.User.Equals(dACL.IdentityReference))
                            {
                                if (dACL.AccessControlType == System.Security.AccessControl.AccessControlType.Deny)
                                {//DENY
                                    if ((dACL.FileSystemRights & System.Security.AccessControl.FileSystemRights.Delete) == System.Security.AccessControl.FileSystemRights.Delete)
                                        userDenyDelete = true;
                                    if ((dACL.FileSystemRights & System.Security.AccessControl.FileSystemRights.Modify) == System.Security.AccessControl.FileSystemRights.Modify)
                                        userDenyModify = true;
                                }
                                else
                                {//ALLOW
                                    if ((dACL.FileSystemRights & System.Security.AccessControl.FileSystemRights.Delete) == System.Security.AccessControl.FileSystemRights.Delete)
                                        userAllowDelete = true;
                                    if (!userDenyModify && (dACL.FileSystemRights & System.Security.AccessControl.FileSystemRights.Modify) == System.Security.AccessControl.FileSystemRights.Modify)
                                        userAllowModify = true;
                                }
                            }
                        }
                    }

                    // A user deny beats everything; a user allow beats group rules; a group allow
                    // counts only without a group deny. Example: a group allows and another group
                    // denies Delete and no user rule exists, so Delete is not granted.
                    if (!userDenyDelete && (userAllowDelete || ((groupAllowDelete && !groupDenyDelete))))
                        oPermission |= ObjectPermissionAccess.Delete;
                    if (!userDenyModify)//add or modify category
                        if (userAllowModify || (groupAllowModify && !groupDenyModify))
                            oPermission |= ObjectPermissionAccess.Modify;
                    // Administer is never read from the ACL; it is granted only when the parent
                    // folder has it.
                    if ((this.Parent != null) && (this.Parent.Permission & ObjectPermissionAccess.Administer) == ObjectPermissionAccess.Administer)
                        oPermission |= ObjectPermissionAccess.Administer;
                }
                return oPermission;
            }
        }

        public CheckStatus CheckStatus
        {
            get { return CheckStatus.Error; }
        }

        public bool HasNewParent
        {
            get { return false; }
        }

        public string CheckedOutBy
        {
            get { return null; }
        }
        #endregion

        #region IFolder Members
        /// <summary>
        /// Gets the parent <see cref="IFolder"/> containing this folder. 
        /// </summary>
        public IFolder Parent
        {
            // Reads through the owning collection, so it depends on _parentFolders still being
            // set.
            get 
            {
                return _parentFolders._parentFolder;
            }
        }

        /// <summary>
        /// Gets the parent <see cref="IReportCatalog"/> containing this folder. 
        /// </summary>
        public IReportCatalog ReportCatalog
        {
            get 
            {
                // The catalog belongs to the nearest Local ancestor; linked folders have no
                // catalog of their own.
                var localFolder = this.ParentLocalFolder;
                IReportCatalog linkedReportCatalog = localFolder.ReportCatalog;
                return linkedReportCatalog;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="IFolder"/> before which this folder is located.
        /// </summary>
        /// <remarks>Cannot be set to a <see cref="IFolder"/> not contained in <see cref="IReport.Parent"/>. This property
        /// will be used to determine the index of this <see cref="ILinkedFolder"/> in the <see cref="IFolderCollection"/>
        /// containing this <see cref="IFolder"/>.
        /// </remarks>
        public IFolder Before
        {
            // Ordering is not supported: the getter gives null and the setter ignores the value.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Gets the collection of sub folders table contained in the folder.
        /// </summary>
        public IFolderCollection Folders
        {
            get 
            {
                // The collection is given this folder as its parent, and its contents come from
                // LinkedFoldersEx.
                if (_folderCollection == null)
                    _folderCollection = new LinkedFoldersEx(this);
                return _folderCollection;
            }
        }

        /// <summary>
        /// Gets the collection of report tables contained in the folder.
        /// </summary>
        public IReportCollection Reports
        {
            get 
            {
                // Built once and kept; later changes on disk appear only after Refresh.
                if (_reportCollection == null)
                    _reportCollection = new LinkedReportsEx(this);
                return _reportCollection; 
            }
        }
        #endregion

        #region IFolder Members

        /// <summary>
        /// Depth first, with each subfolder's descendants yielded before the subfolder itself.
        /// Example: child A holding B yields B, then A. Every entry is cast to LinkedFolderEx.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IFolder> AllFolders
        {
            get 
            {
                foreach (LinkedFolderEx subFolder in this.Folders)
                {
                    foreach(LinkedFolderEx folder in subFolder.AllFolders)
                    {
                        yield return folder;
                    }
                    yield return subFolder;
                }
            }
        }

        /// <summary>
        /// Reports of the subfolders, recursively, come first, then this folder's own reports.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IReport> AllReports
        {
            get 
            {
                foreach (LinkedFolderEx subLinkedFolder in this.Folders)
                {
                    foreach (LinkedReportEx report in subLinkedFolder.AllReports)
                    {
                        yield return report;
                    }
                }
                foreach (LinkedReportEx report in this.Reports)
                {
                    yield return report;
                }
            }
        }

        /// <summary>
        /// Always Linked; the setter ignores the value. GetLinkedFolderPath and the UniqueName
        /// setter depend on parents reporting their type correctly.
        /// </summary>
        public FolderTypeEnum FolderType
        {
            get 
            { 
                return FolderTypeEnum.Linked; 
            }
            set { }
        }

        public IFolder ParentLocalFolder
        {
            get
            {
                // Starts at the parent, not at this folder, and gives null when no ancestor is
                // Local.
                IFolder currFolder = this.Parent;
                while (currFolder != null)
                {
                    if (currFolder.FolderType == FolderTypeEnum.Local)
                        break;
                    else
                        currFolder = currFolder.Parent;
                }
                return currFolder;
            }
        }

        /// <summary>
        /// Recursive: the parent's linked path, or the local reports folder when the parent is a
        /// FolderEx, plus the stored segment. Example: local folder "D:\Reports", linked parent
        /// "X", this "Y" give "D:\Reports\X\Y". For any other parent type the result is "\" plus
        /// the segment.
        /// </summary>
        public string GetLinkedFolderPath
        {
            get
            {
                // This tests the runtime type of the parent, while the UniqueName setter tests
                // FolderType, so the two must agree for a rename to target the same place this
                // path reports.
                string sPath = "";
                if (this.Parent is FolderEx)
                    sPath = ReportsProperties.GetReportsProperties.GetLocalFolderPath(false);
                else if (this.Parent is LinkedFolderEx) 
                    sPath = (this.Parent as LinkedFolderEx).GetLinkedFolderPath;
                sPath += sPath.EndsWith("\\") ? "" : "\\";
                sPath += _sLinkedFolderRelativePath;
                return sPath;
            }
        }

        /// <summary>
        /// Gets the root <see cref="IFolder"/> that contains this folder and it with have <see cref="FolderType"/> equal to <see cref="FolderTypeEnum.Root"/>. 
        /// </summary>
        internal FolderEx RootFolder
        {
            get 
            {
                // Climbs until Parent is null and casts the topmost folder to FolderEx.
                IFolder pFolder = this.Parent ;
                IFolder cFolder = this;
                while (pFolder != null)
                {
                    cFolder = pFolder;
                    pFolder = cFolder.Parent;
                }
                return (FolderEx)cFolder;
            }
        }

        public EltaNor.ObjectModel.bridaLor.IFolder RealFolder
        {
            get 
            {
                // No underlying folder object exists for a linked folder.
                return null;
            }
        }
        #endregion

        #region Object Members

        /// <summary>
        /// Hash and Equals both use the Guid, so they stay consistent with each other.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The runtime type must match exactly, not just be compatible.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            return (ID == ((LinkedFolderEx)obj).ID);
        }

        public override string ToString()
        {
            return this.LocalizedName;
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Always returns true. If the directory has vanished, the folder removes itself from its
        /// parent and raises Deleted, which disposes it. Otherwise only collections already created
        /// are refreshed, then Refreshed is raised.
        /// </summary>
        public bool Refresh()
        {
            if (!Directory.Exists(GetLinkedFolderPath))
            {
                _parentFolders.RemoveFolder(this);
                OnDeleted(new FolderEventArgs(this));
            }
            else
            {
                if (this._reportCollection != null)
                    this._reportCollection.Refresh();
                if (this._folderCollection != null)
                    this._folderCollection.Refresh();
                OnRefreshed(EventArgs.Empty);
            }
            return true;
        }

        public bool Update()
        {
            // No disk work; it only raises Updated with empty arguments.
            OnUpdated(EventArgs.Empty);
            return true;
        }

        public bool Delete()
        {
            // Deleting runs first, so handlers still see the directory. The recursive delete then
            // removes all contents, the folder leaves its parent collection, and Deleted disposes
            // it.
            if ((Permission & ObjectPermissionAccess.Delete) == ObjectPermissionAccess.Delete)
            {
                try
                {
                    OnDeleting(new FolderEventArgs(this));
                    Directory.Delete(this.GetLinkedFolderPath, true);
                    _parentFolders.RemoveFolder(this);
                    OnDeleted(EventArgs.Empty);
                }
                catch (Exception)
                {
                    // Any exception, from a handler, the disk or the removal, gives false; steps
                    // already done are not rolled back.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checkout is not supported: CanCheckOut says no, and the other checkout calls report
        /// success without doing anything.
        /// </summary>
        public bool CanCheckOut(CheckOutFlag flag)
        {
            return false;
        }

        public bool CheckOut()
        {
            return true;
        }

        public bool CheckIn()
        {
            return true;
        }

        public bool CheckIn(string comment)
        {
            return true;
        }

        public bool UndoCheckOut()
        {
            return true;
        }

        #endregion

        #region Repository service

        /// <summary>
        /// No repository services are offered for any T.
        /// </summary>
        public T Service<T>() where T : class
        {
            return null;
        }

        #endregion

        #region Raise event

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

        internal void OnDeleting(EventArgs e)
        {            
            if (Deleting != null)
                Deleting(this, e);
        }
        
        /// <summary>
        /// Handlers run before Dispose, so they can still read Parent and the collections;
        /// afterwards the collections are released.
        /// </summary>
        internal void OnDeleted(EventArgs e)
        {
            if (Deleted != null)
                Deleted(this, e);
            Dispose();
        }
        #endregion


        /// <summary>
        /// Explicit interface members forward the deleted and new flags to the base tree node.
        /// </summary>
        bool IRepositoryObject.IsDeleted
        {
            get { return base.IsDeleted; }
        }

        bool ICheckable.IsNew
        {
            get { return base.IsNew; }
        }
    }
    #endregion
}
