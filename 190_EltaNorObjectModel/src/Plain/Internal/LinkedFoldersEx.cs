/*
 * Mirrors the subdirectories of a local or linked reporting folder's disk directory as a
 * collection of LinkedFolderEx objects keyed by their ID. The constructor fills the collection
 * from disk once, and Refresh repeats that sync. New subdirectories are wrapped and added, known
 * ones are matched by UniqueName, and entries whose directory is gone are dropped with their
 * Deleting and Deleted events raised. Add creates a directory only when Permission, derived from
 * the directory's access rules for the current Windows user and groups, grants Insert. Added and
 * Refreshed notify listeners after each change, and Dispose disposes the children.
 */
namespace EltaNor.ObjectModel.Plain.Internal
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;

    using AlnoLix.ObjectModel;
    using AlnoLix.Tree;
    using EltaNor.ObjectModel.Events;
    using EltaNor.ObjectModel.Internal;

    internal sealed  class LinkedFoldersEx : ReportingFolders, IFolderCollection
    {
        /// <summary>
        /// Folders keyed by their ID; the indexers, Count, enumeration and both sorts read from it,
        /// and FillFolders reconciles it against the disk.
        /// </summary>
        private IDictionary<Guid, IFolder> _folders;
        
        /// <summary>
        /// The owning folder; its FolderType chooses the directory path used by Permission, Add and
        /// FillFolders: the local reports path for Local, the linked folder's own path for Linked.
        /// </summary>
        public IFolder _parentFolder;
        
        public event EventHandler<FolderEventArgs> Added;
        public event EventHandler<FolderCollectionEventArgs> Refreshed;

        public LinkedFoldersEx(DataObjectBase Parent)
            : base(Parent, false)
        {
            this._folders = new Dictionary<Guid, IFolder>();
            this._parentFolder = (IFolder)Parent;
            if (this._parentFolder != null)
                if (this._parentFolder is IFolder)
                {
                    // Only Local and Linked parents are filled from a directory; a parent of any
                    // other type leaves the collection empty.
                    if (this._parentFolder.FolderType == FolderTypeEnum.Local
                        || this._parentFolder.FolderType == FolderTypeEnum.Linked)
                    {
                        this._folders.Clear();
                        this.FillFolders();
                    }
                }
        }

        internal void Dispose()
        {
            // A second call does nothing because the first sets _folders to null; members that
            // read _folders are not usable after this.
            if (_folders != default(Dictionary<Guid, IFolder>))
            {
                foreach (LinkedFolderEx folder in _folders.Values)
                    folder.Dispose();
                this._parentFolder = null;
                this._folders.Clear();
                this._folders = null;
                GC.SuppressFinalize(this);
            }
        }

        public IFolder this[int index]
        {
            get
            {
                // Walks the dictionary in its enumeration order, which is not sorted by name or
                // position, and returns the entry at the given offset. For example, index 1
                // returns the second value enumerated, and a negative index or one at least Count
                // gives null.
                Int32 counter = -1;
                IFolder result = null;
                foreach (KeyValuePair<Guid, IFolder> pair in this._folders)
                {
                    counter++;
                    result = pair.Value;
                    if (counter == index) return result;
                }
                return null;
            }
        }

        public IFolder this[Guid guid]
        {
            get
            {
                // TryGetValue leaves result null for an unknown ID, so a missing key returns null
                // rather than throwing.
                IFolder result;
                this._folders.TryGetValue(guid, out result);
                return result;
            }
        }

        public CollectionPermissionAccess Permission
        {
            get
            {
                // Only the Insert flag is ever added or removed below, so Read stays set in every
                // result.
                CollectionPermissionAccess result = CollectionPermissionAccess.Read;
                if (this._parentFolder != null)
                {
                    string directoryPath = null;
                    if (this._parentFolder.FolderType == FolderTypeEnum.Local)
                        directoryPath = ReportsProperties.GetReportsProperties.GetLocalFolderPath(false);
                    else if (this._parentFolder.FolderType == FolderTypeEnum.Linked)
                        directoryPath = (_parentFolder as LinkedFolderEx).GetLinkedFolderPath;
                    // With no path, a missing directory, or an ACL the user cannot read, the
                    // result stays Read only.
                    if ((directoryPath != null) && Directory.Exists(directoryPath))
                    {
                        WindowsIdentity cuser = WindowsIdentity.GetCurrent();
                        IdentityReferenceCollection groups = cuser.Groups;
                        DirectorySecurity dirACL;
                        try
                        {
                            dirACL = Directory.GetAccessControl(directoryPath);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            return result;
                        }
                        // Rules are fetched explicit and inherited, as SecurityIdentifier values,
                        // so they compare directly with the SIDs of the current user and the
                        // user's groups.
                        AuthorizationRuleCollection dirRules =
                            dirACL.GetAccessRules(true, true, typeof (SecurityIdentifier));
                        bool bDeny = false;
                        bool bAllow = false;
                        for (int i = 0; i < dirRules.Count; i++)
                        {
                            FileSystemAccessRule dirRule = (FileSystemAccessRule) dirRules[i];
                            // Group rules are weighed only until a group Deny or a user allow has
                            // been seen: a matching group Deny removes Insert, and a matching
                            // group rule granting AppendData adds it.
                            if (!bDeny && !bAllow)
                            {
                                for (int j = 0; j < groups.Count; j++)
                                {
                                    if (groups[j].Equals(dirRule.IdentityReference))
                                    {
                                        if (dirRule.AccessControlType == AccessControlType.Deny)
                                        {
                                            bDeny = true;
                                            result = result & (~CollectionPermissionAccess.Insert);
                                            break;
                                        }
                                        else if ((dirRule.FileSystemRights & FileSystemRights.AppendData) ==
                                                 FileSystemRights.AppendData)
                                        {
                                            result = result | CollectionPermissionAccess.Insert;
                                        }
                                    }
                                }
                            }
                            // Rules for the user's own SID are checked on every pass: a Deny
                            // removes Insert and ends the scan, and an AppendData allow sets
                            // Insert and stops later group rules. For example, a group allow
                            // followed by a user deny gives Read, while a user allow followed by a
                            // group deny gives Read plus Insert.
                            if (cuser.User.Equals(dirRule.IdentityReference))
                            {
                                if (dirRule.AccessControlType == AccessControlType.Deny)
                                {
                                    result = result & (~CollectionPermissionAccess.Insert);
                                    break;
                                }
                                else if ((dirRule.FileSystemRights & FileSystemRights.AppendData) ==
                                         FileSystemRights.AppendData)
                                {
                                    bAllow = true;
                                    result = result | CollectionPermissionAccess.Insert;
                                }
                            }
                        }
                    }
                }
                return result;
            }
        }

        public ICollection SortedByLocalizedName
        {
            get
            {
                // Copies the values into a new list, so sorting never reorders _folders and
                // callers get a snapshot.
                IFolder[] arr = new IFolder[this._folders.Values.Count];
                this._folders.Values.CopyTo(arr, 0);
                ArrayList sortedFolders = new ArrayList(arr);
                sortedFolders.Sort(new FolderLocalizedNameComparer());
                return sortedFolders;
            }
        }
 
        public ICollection SortedByPosition
        {
            get
            {
                // Same snapshot and sort as SortedByLocalizedName, ordered by
                // FolderPositionComparer instead.
                IFolder[] arr = new IFolder[this._folders.Values.Count];
                this._folders.Values.CopyTo(arr, 0);
                ArrayList sortedFolders = new ArrayList(arr);
                sortedFolders.Sort(new FolderPositionComparer());
                return sortedFolders;
            }
        }

        public Int32 Count
        {
            get { return this._folders.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return this._folders.Values.GetEnumerator();
        }

        /// <summary>
        /// The type argument is ignored; the folder is created through the three-argument overload.
        /// </summary>
        public IFolder Add(string name, string description, FolderTypeEnum type, IFolder before)
        {
            return this.Add(name, description, before);
        }

        public IFolder Add(string name, string description, IFolder before)
        {
            // Without Insert in Permission nothing is created and null is returned, so callers
            // must check for null.
            if ((this.Permission & CollectionPermissionAccess.Insert) == CollectionPermissionAccess.Insert)
            {
                try
                {
                    string directoryPath = null;
                    if (this._parentFolder.FolderType == FolderTypeEnum.Local)
                        directoryPath = ReportsProperties.GetReportsProperties.GetLocalFolderPath(false);
                    else if (this._parentFolder.FolderType == FolderTypeEnum.Linked)
                        directoryPath = (_parentFolder as LinkedFolderEx).GetLinkedFolderPath;
                    if (!directoryPath.EndsWith("\\"))
                        directoryPath += "\\";
                    // Picks the first free name by appending a counter to the original name. For
                    // example, if "Q" and "Q1" exist, the loop tries "Q1", then "Q2", and uses
                    // "Q2".
                    string folderName = name;
                    int iName = 1;
                    while (Directory.Exists(directoryPath + folderName))
                    {
                        folderName = name + iName.ToString();
                        iName++;
                    }
                    // The directory exists on disk before its wrapper is built, and Added fires
                    // only after the folder is stored in _folders.
                    Directory.CreateDirectory(directoryPath + folderName);
                    LinkedFolderEx folder = new LinkedFolderEx(this, folderName);
                    this._folders.Add(folder.ID, folder);
                    this.OnAdded(new FolderEventArgs(folder));
                    return folder;
                }
                catch (Exception)
                {
                    // Failures from path lookup, directory creation or construction reach the
                    // caller unchanged, and _folders is untouched if the failure comes before the
                    // folder is stored.
                    throw;
                }
            }
            else
            {
                return null;
            }
        }

        public bool Refresh()
        {
            // Refreshed is raised only when the directory exists; a false return means nothing was
            // synced.
            if (this.FillFolders())
            {
                this.OnRefreshed(new FolderCollectionEventArgs(this));
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns false only when the directory is missing. Otherwise it returns true even if an
        /// exception stopped the sync partway, because every exception inside is swallowed.
        /// </summary>
        private bool FillFolders()
        {
            string directoryPath = null;
            if (this._parentFolder.FolderType == FolderTypeEnum.Local)
                directoryPath = ReportsProperties.GetReportsProperties.GetLocalFolderPath(false);
            else if (this._parentFolder.FolderType == FolderTypeEnum.Linked)
                directoryPath = (_parentFolder as LinkedFolderEx).GetLinkedFolderPath;
            if (Directory.Exists(directoryPath))
            {
                try
                {
                    // tempDic collects the entries that still have a directory; anything in
                    // _folders not in it ends up in deletedFolders.
                    IDictionary<Guid, IFolder> tempDic = new Dictionary<Guid, IFolder>();
                    IDictionary<Guid, IFolder> deletedFolders = new Dictionary<Guid, IFolder>();
                    string[] localFolders = Directory.GetDirectories(directoryPath);
                    foreach (string path in localFolders)
                    {
                        bool existsInReporting = false;
                        // The last path segment is the folder name, so a path ending in "\Sales"
                        // gives "Sales".
                        string[] nameArr = path.Split(Path.DirectorySeparatorChar);
                        string name = nameArr[(nameArr.Length - 1)];
                        foreach (var folder in _folders)
                        {
                            string resultName = folder.Value.UniqueName;
                            // The comparison ignores case, so a directory whose name differs only
                            // in letter case still matches its existing folder object.
                            if (string.Compare(resultName, name, true) == 0)
                            {
                                tempDic.Add(folder);
                                existsInReporting = true;
                                break;
                            }
                        }
                        if (!existsInReporting)
                        {
                            try
                            {
                                string subPath = directoryPath;
                                subPath += (directoryPath.EndsWith("\\")) ? "" : "\\";
                                subPath += name;
                                // The ACL read only probes access: a new subdirectory whose access
                                // control the user cannot read is skipped and gets no folder
                                // object.
                                Directory.GetAccessControl(subPath);
                            }
                            catch(UnauthorizedAccessException)
                            {
                                continue;
                            }
                            LinkedFolderEx linkedFolder = new LinkedFolderEx(this, name);
                            // New folders go into both dictionaries so the removal pass below
                            // keeps them.
                            _folders.Add(linkedFolder.ID, linkedFolder);
                            tempDic.Add(linkedFolder.ID, linkedFolder);
                        }
                    }
                        foreach (KeyValuePair<Guid, IFolder> pair in _folders)
                        {
                            // Contains compares key and value, and kept folders were copied as the
                            // same pair, so only entries without a matching directory are
                            // collected.
                            if (!tempDic.Contains(pair))
                            {
                                deletedFolders.Add(pair);
                            }
                        }
                    // Removal runs over a separate dictionary because removing from _folders while
                    // enumerating it would throw. Each removed folder raises OnDeleting and then
                    // OnDeleted after it has left the collection.
                    foreach (KeyValuePair<Guid, IFolder> pair in deletedFolders)
                    {
                        _folders.Remove(pair);
                        (pair.Value as LinkedFolderEx).OnDeleting(new EventArgs());
                        (pair.Value as LinkedFolderEx).OnDeleted(new EventArgs());
                    }
                }
                catch (Exception)
                {
                }
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Removes the entry by ID only: no directory is deleted and no event is raised. A false
        /// return means the ID was not present.
        /// </summary>
        internal bool RemoveFolder(LinkedFolderEx folder)
        {
            if (this._folders.ContainsKey(folder.ID))
            {
                this._folders.Remove(folder.ID);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Raising is skipped when no handler is attached; OnRefreshed follows the same pattern.
        /// </summary>
        private void OnAdded(FolderEventArgs e)
        {
            if (this.Added != null)
                this.Added(this, e);
        }


        private void OnRefreshed(FolderCollectionEventArgs e)
        {
            if (this.Refreshed != null)
                this.Refreshed(this, e);
        }
    }
}
