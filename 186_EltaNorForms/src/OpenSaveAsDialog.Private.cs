/*
 * Builds and expands the open/save dialog's location tree for three kinds of places:
 * report-catalog folders (IFolder), local or UNC file-system directories (DirectoryInfo,
 * DriveInfo) and shared network computers. One path fills the flat list bound to the
 * cbTreeLocations combo. FillTreeListing copies mainTreeItemsList into finalTreeList and collects
 * the target's ancestors. It then finds where the already-listed part of that chain ends and
 * inserts nodes for the rest, top-down, before FillLocationPaths updates the path boxes. A second
 * path, FillAndExpandParentFolders, walks the ldbLocations tree down the same chain, filling and
 * opening nodes, and returns the deepest node it reaches. Ancestor lists are built nearest parent
 * first and are consumed from their last element, so each consumer works from the top of the
 * hierarchy downward.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using QuateTo.Tools;
using QuateTo.Controls;

using QuaneRaControls;

using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.CommonObjectModel;
using EltaNor.Forms.Resources;

namespace EltaNor.Forms
{
	public partial class OpenSaveAsDialog : Form
	{
        #region ReportCatalogs tree methods

        /// <summary>
        /// Recursively expands and shows the tree with all parent folders starting from the selected folder (all its ascendent nodes until 
        /// the parent root node of the folder).
        /// </summary>
        /// <param name="folder">Selected folder from tree</param>
        /// <returns>The parent node of this folder, or null if the node could not be fount or in case of errors.</returns>
        private ITreeNode FillAndExpandParentFolders(IFolder folder)
        {
            // Any exception while collecting ascendants or walking the tree is swallowed and
            // reported to the caller as a null result.
            try
            {
                // Filled nearest parent first, so Last holds the topmost folder;
                // NavigateFromRootToParent consumes the list from that end.
                LinkedList<IFolder> ascendants = new LinkedList<IFolder>();
                GetAscendants(ref ascendants, folder);

                // The descent starts at the first visible node of ldbLocations, which is opened
                // before the walk begins.
                ITreeNode sourceNode = this.ldbLocations.GetFirstVisibleNode(false);
                sourceNode.Opened = true;

                // On success sourceNode ends on the node of the folder's direct parent; if an
                // ascendant has no matching child node, the walk sets sourceNode to null and that
                // null is returned.
                NavigateFromRootToParent(ref sourceNode, ref ascendants, false);

                return sourceNode;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the network node, fills and opens it if it is not opened yet.
        /// </summary>
        /// <param name="computer">Shared computer</param>
        /// <returns>The network node, or null if it could not be found or in case of errors.</returns>
        private ITreeNode FillAndExpandParentFolders(SharedNetwork.SharedComputerInfo computer)
        {
            try
            {
                ITreeNode networkNode = null;
                foreach (object item in mainTreeItemsList)
                {
                    // Each top-level item is treated as a tree node and matched by its Text
                    // against the btnMyNet caption, using CompareStrings with false as its third
                    // argument.
                    networkNode = item as ITreeNode;
                    if (CompareStrings(networkNode.Text, this.btnMyNet.Text, false))
                    {
                        // The node is filled only when it is not open yet, so repeated calls do
                        // not refill its children.
                        if (!networkNode.Opened)
                        {
                            this.FillTreeNode(networkNode, true);
                            networkNode.Opened = true;
                        }
                        return networkNode;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            // Reached when no top-level item carries the network caption.
            return null;
        }

        /// <summary>
        /// Gets all ascendants of this folder until a specified Report Catalog root.
        /// </summary>
        /// <param name="ascendants">A linked list where all ascendants will be put into.</param>
        /// <param name="folder">Current folder</param>
        private void GetAscendants(ref LinkedList<IFolder> ascendants, IFolder folder)
        {
            // Starts at the parent, so the folder itself is never in the list. Example: for folder
            // F on the path catalog C > A > B > F, the list becomes [B, A]; the loop stops after
            // adding A because A's parent is a report catalog.
            IFolder currentFolder = folder.Parent;

            // A null parent also ends the walk, so a folder outside any catalog yields every
            // parent up to the top.
            while (currentFolder != null)
            {
                ascendants.AddLast(currentFolder);

                if (currentFolder.Parent is IReportCatalog)
                    break;
                else
                    currentFolder = currentFolder.Parent;
            }
        }

        /// <summary>
        /// Navigates from the tree root to the current folder's parent and expands all nodes on its way.
        /// </summary>
        /// <param name="parentNode">Reference to the root node</param>
        /// <param name="ascendants">Ascendants of the current folder</param>
        private void NavigateFromRootToParent(ref ITreeNode parentNode, ref LinkedList<IFolder> ascendants, bool bIsDriveInfo)
        {
            // Each pass takes the topmost remaining ascendant, finds its node among the direct
            // children of the current node, and moves one level down.
            while (ascendants.Count > 0)
            {
                parentNode = GetNodeFromUserData(parentNode, ascendants.Last.Value);
                // A missing child leaves parentNode null for the caller, with the unconsumed
                // ascendants still in the list.
                if (parentNode == null)
                    return;

                // Children are loaded on demand: a node is filled only when it has none yet, so
                // that the next ascendant can be searched among them.
                if (!parentNode.HasChildren)
                    this.FillTreeNode(parentNode, true);

                parentNode.Opened = true;
                // Removing the consumed entry moves Last to the next lower ascendant.
                ascendants.RemoveLast();
            }
        }

        /// <summary>
        /// Navigates from the tree root to the current directory's parent and expands all nodes on its way.
        /// </summary>
        /// <param name="parentNode">Reference to the root node</param>
        /// <param name="ascendants">Ascendants of the current directory</param>
        /// <param name="bIsDriveInfo">True if the first ascendant is a drive root</param>
        private void NavigateFromRootToParent(ref ITreeNode parentNode, ref LinkedList<DirectoryInfo> ascendants, bool bIsDriveInfo)
        {
            // Saved so the first pass can be recognised: only while Count still equals it is the
            // current ascendant the drive root.
            int count = ascendants.Count;
            while (ascendants.Count > 0)
            {
                // myCompNode is opened on every pass when it exists; a null myCompNode is left
                // alone.
                if (myCompNode != null)
                {
                    if (!myCompNode.Opened)
                        myCompNode.Opened = true;
                }

                // With bIsDriveInfo set, the first lookup matches a DriveInfo node by its root
                // directory and later lookups match DirectoryInfo nodes by full path. Example: for
                // [C:\A, C:\] the first pass finds the C:\ drive node, the second the C:\A
                // directory node.
                parentNode = GetNodeFromUserData(parentNode, ascendants.Last.Value, bIsDriveInfo && count == ascendants.Count);
                if (parentNode == null)
                    return;

                if (!parentNode.HasChildren)
                    this.FillTreeNode(parentNode, true);

                parentNode.Opened = true;
                ascendants.RemoveLast();
            }
        }

        /// <summary>
        /// Gets the node that has a specified userData. Only nodes that are direct children of a parent will be tested.
        /// </summary>
        /// <param name="parent">Parent node</param>
        /// <param name="userData">Data we need to test node against and get it</param>
        /// <returns>The required node if it was found, null if not. Also, it returns null in case of lack of resources (memory, etc.)</returns>
        private ITreeNode GetNodeFromUserData(ITreeNode parent, IFolder userData)
        {
            // IFolder is an interface, so == compares references: the node must carry the very
            // same folder object, not merely an equal one.
            foreach (ITreeNode currentNode in parent.GetChilds(false))
            {
                if (currentNode.UserData is IFolder)
                {
                    if (((IFolder)currentNode.UserData) == userData)
                    {
                        return currentNode;
                    }
                }
            }
            // Null also results when the parent has no children or none of them holds an IFolder.
            return null;
        }

        /// <summary>
        /// Finds the direct child of parent whose data is a shared computer with the same computer
        /// name; nodes holding other data are skipped, and null is returned when none match.
        /// </summary>
        private ITreeNode GetNodeFromUserData(ITreeNode parent, SharedNetwork.SharedComputerInfo userData)
        {
            foreach (ITreeNode currentNode in parent.GetChilds(false))
            {
                if (currentNode.UserData is SharedNetwork.SharedComputerInfo)
                {
                    if (CompareStrings((currentNode.UserData as SharedNetwork.SharedComputerInfo).ComputerName, userData.ComputerName, false))
                    {
                        return currentNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the list shown by cbTreeLocations for the given location, dispatching on its
        /// runtime type to the typed FillTreeListing overloads.
        /// </summary>
        private void FillTreeListing(object currentFolder)
        {
            cbTreeLocations.SuspendLayout();

            // The previous cursor is kept so the finally block can restore it whichever path the
            // method takes.
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            cbTreeLocations.BeginUpdate();

            // Set datasource null to avoid the case when selected value is changed and handled in event handler during filling datasource. 
            // In this case an exception can occur.
            cbTreeLocations.DataSource = null;
            // Every return inside this try still runs the finally block, so the data source is
            // rebound to finalTreeList and the path boxes are refreshed even when nothing new was
            // built and finalTreeList still holds the result of an earlier call.
            try
            {
                if (currentFolder == null)
                    return;

                if (currentFolder is IFolder)
                {
                    FillTreeListing(currentFolder as IFolder);
                }
                else if (currentFolder is DirectoryInfo)
                {
                    FillTreeListing(currentFolder as DirectoryInfo);
                }
                else if (currentFolder is DriveInfo)
                {
                    DriveInfo currentDrive = currentFolder as DriveInfo;
                    // A drive that is not ready, such as an empty removable drive, is reported by
                    // its label and name, and no listing is built.
                    if (!currentDrive.IsReady)
                    {
                        this.appContext.Messages.Error(Strings.Warning_NoConnection2, currentDrive.VolumeLabel, currentDrive.Name);
                        return;
                    }
                    // A ready drive is listed through its root directory, the same path a
                    // DirectoryInfo location takes.
                    FillTreeListing(currentDrive.RootDirectory);
                }
                else if (currentFolder is SharedNetwork.SharedComputerInfo)
                {
                    FillTreeListing(currentFolder as SharedNetwork.SharedComputerInfo);
                }
                else if (selectedFolder is string)
                {
                    string currentFolderString = selectedFolder as string;
                    if (currentFolderString == MY_COMPUTER)
                    {
                        // For the two string locations only the combo text is set; finalTreeList
                        // is not rebuilt here.
                        cbTreeLocations.Text = this.btnMyComp.Text;
                    }
                    else if (currentFolderString == MY_NETWORK)
                    {
                        cbTreeLocations.Text = this.btnMyNet.Text;
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Rebinding after the typed overload has replaced finalTreeList is what makes the
                // inserted ancestor nodes appear in the combo.
                cbTreeLocations.DataSource = finalTreeList;
                cbTreeLocations.EndUpdate();
                // Runs after rebinding, so the icon and path text reflect the current selection
                // fields.
                FillLocationPaths();
                cbTreeLocations.ResumeLayout();
                Cursor.Current = currentCursor;
            }
        }

        /// <summary>
        /// Builds finalTreeList as the main items plus nodes for the folder's missing ancestors and
        /// the folder itself, inserted under the deepest ancestor already present.
        /// </summary>
        private void FillTreeListing(IFolder currentFolder)
        {
            try
            {
                // A new ArrayList copies the element references, so inserting into finalTreeList
                // leaves mainTreeItemsList unchanged, while the node objects themselves are
                // shared.
                finalTreeList = new ArrayList(mainTreeItemsList);   // Start with local Report Catalogs and root

                LinkedList<IFolder> ascendants = new LinkedList<IFolder>();
                GetAscendants(ref ascendants, currentFolder);

                // A folder with no parent gets no extra entries, and the list stays the plain main
                // items.
                if (ascendants.Count < 1)
                    return;

                int firstUnexpandedIndex = -1;
                // Consumes from ascendants the part of the chain already present in the list and
                // reports the index of the deepest listed node.
                FindFirstUnexpandedParentNodeIndex(ref finalTreeList, ref firstUnexpandedIndex, ref ascendants);

                if (firstUnexpandedIndex == -1)
                    return;

                // The folder is added at the near end so it is inserted last, as the deepest node.
                // Example: with list [Root, A, Y] and ascendants [B, A], A is found at index 1 and
                // consumed, Y does not match B, so B and then F are inserted at indexes 2 and 3
                // under A.
                ascendants.AddFirst(currentFolder);

                // The typed list is boxed in an object so the shared FillParentNodesInTree
                // overload can cast it back according to the anchor node's data type.
                object ascObj = ascendants;
                // Passing true makes the anchor node drop its existing children before the chain
                // is added below it.
                FillParentNodesInTree(ref finalTreeList, ref firstUnexpandedIndex, ref ascObj, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Searches the flat list for the top ascendant, then follows the consecutive entries while
        /// they carry the next ascendants, leaving firstUnexpandedIndex on the deepest match.
        /// </summary>
        private void FindFirstUnexpandedParentNodeIndex(ref IList finalTreeList, ref int firstUnexpandedIndex, ref LinkedList<IFolder> ascendants)
        {
            int unc = -1;
            ITreeNode nodeItem = null;
            // Folder nodes are matched by reference; the index stays -1 while no entry carries the
            // top ascendant.
            for (unc = 0; unc < finalTreeList.Count; unc++)
            {
                nodeItem = finalTreeList[unc] as ITreeNode;
                if (nodeItem.UserData is IFolder && (nodeItem.UserData as IFolder) == ascendants.Last.Value)
                {
                    firstUnexpandedIndex = unc;
                    break;
                }
            }

            // The top ascendant is consumed whether or not it was found; if it was the only one,
            // only the target folder itself will be inserted later.
            ascendants.RemoveLast();
            if (ascendants.Count < 1)
                return;

            // Entries after the match are checked in order, because an already-expanded path
            // appears in the flat list as consecutive nodes, one per level.
            unc++;
            nodeItem = finalTreeList[unc] as ITreeNode;
            while (unc < finalTreeList.Count && (nodeItem.UserData as IFolder) == ascendants.Last.Value)
            {
                firstUnexpandedIndex = unc;
                ascendants.RemoveLast();
                nodeItem = finalTreeList[++unc] as ITreeNode;
            }

            nodeItem = finalTreeList[firstUnexpandedIndex] as ITreeNode;
            if ((nodeItem.UserData as IFolder) == ascendants.Last.Value)
            {       // That means, the current node matches the folder, but the parent is not expanded yet, so leave it until recursion later
                ascendants.RemoveLast();
            }
        }

        /// <summary>
        /// Same search over directories: nodes are matched by full path, and a ready drive node
        /// matches when its root directory equals the top ascendant, such as the C:\ drive node for
        /// ascendant C:\.
        /// </summary>
        private void FindFirstUnexpandedParentNodeIndex(ref IList finalTreeList, ref int firstUnexpandedIndex, ref LinkedList<DirectoryInfo> ascendants)
        {
            int unc = -1;
            ITreeNode nodeItem = null;
            for (unc = 0; unc < finalTreeList.Count; unc++)
            {
                nodeItem = finalTreeList[unc] as ITreeNode;
                if (nodeItem.UserData is DirectoryInfo && (nodeItem.UserData as DirectoryInfo).FullName == ascendants.Last.Value.FullName)
                {
                    firstUnexpandedIndex = unc;
                    break;
                }

                // Drives that are not ready are skipped; their root directory is read only after
                // IsReady has been checked.
                if (nodeItem.UserData is DriveInfo)
                {
                    DriveInfo drive = nodeItem.UserData as DriveInfo;
                    if (drive.IsReady && drive.RootDirectory.FullName == ascendants.Last.Value.FullName)
                    {
                        firstUnexpandedIndex = unc;
                        break;
                    }
                }
            }

            ascendants.RemoveLast();
            if (ascendants.Count < 1)
                return;

            unc++;
            nodeItem = finalTreeList[unc] as ITreeNode;
            // The walk stops at once if the next entry is not a directory node, such as another
            // drive or a top-level item, and the match just found stays the anchor.
            if (!(nodeItem.UserData is DirectoryInfo))
                return;

            // Each consecutive entry whose full path equals the next ascendant advances the anchor
            // and consumes that ascendant.
            while (unc < finalTreeList.Count && (nodeItem.UserData as DirectoryInfo).FullName == ascendants.Last.Value.FullName)
            {
                firstUnexpandedIndex = unc;
                ascendants.RemoveLast();
                nodeItem = finalTreeList[++unc] as ITreeNode;
            }

            nodeItem = finalTreeList[firstUnexpandedIndex] as ITreeNode;
            if ((nodeItem.UserData as DirectoryInfo).FullName == ascendants.Last.Value.FullName)
            {
                ascendants.RemoveLast();
            }
        }

        /// <summary>
        /// Recursively expands and shows the tree with all parent folders starting from the current folder (all its ascendent nodes until 
        /// the last/root directory).
        /// </summary>
        /// <param name="currentDirectory">Current directory (folder)</param>
        private void FillTreeListing(DirectoryInfo currentDirectory)
        {
            // Like the folder overload, builds finalTreeList from the main items plus the missing
            // ancestors and the directory. The base is the documents folder, the desktop folder or
            // the drive root, tested in that order.
            try
            {
                // myCompNode is opened before the list is built; it is skipped when null.
                if (myCompNode != null)
                {
                    if (!myCompNode.Opened)
                        myCompNode.Opened = true;
                }

                finalTreeList = new ArrayList(mainTreeItemsList);   // Start with local Report Catalogs and root

                // A path starting with two backslashes is a UNC path and is handled by the network
                // listing instead.
                if (currentDirectory.FullName.StartsWith("\\\\"))
                {
                    FillTreeListingNetwork(currentDirectory);
                    return;
                }

                LinkedList<DirectoryInfo> ascendants = new LinkedList<DirectoryInfo>();
                DirectoryInfo rootDir = currentDirectory.Root;
                // When ContainsSubPath places the path under both documents and desktop, documents
                // wins because it is tested first.
                if (this.documentsFolder != null && ContainsSubPath(currentDirectory.FullName, this.documentsFolder.FullName, true))
                {       // Docs\X folder
                    // The documents folder itself yields no ascendants and gets no extra entries.
                    // Example: for C:\Docs\A\B with documents at C:\Docs, the list becomes
                    // [C:\Docs\A, C:\Docs] and the search anchors on the documents node.
                    if (!CompareStrings(currentDirectory.FullName, this.documentsFolder.FullName, true))
                    {   // X folder
                        GetAscendants(ref ascendants, currentDirectory, this.documentsFolder.FullName);
                        ascendants.AddLast(this.documentsFolder);
                    }
                }
                else if (this.desktopFolder != null && ContainsSubPath(currentDirectory.FullName, this.desktopFolder.FullName, true))
                {       // Desktop\X folder
                    // Likewise the desktop folder itself needs no extra entries.
                    if (currentDirectory.FullName != this.desktopFolder.FullName)
                    {   // X folder                
                        GetAscendants(ref ascendants, currentDirectory, this.desktopFolder.FullName);
                        ascendants.AddLast(this.desktopFolder);
                    }
                }
                else if (currentDirectory.FullName != rootDir.FullName)
                {   // X:\
                    // GetAscendants stops before the root, so the root is appended as the top
                    // element; C:\A\B gives [C:\A, C:\], anchored on the C:\ drive node.
                    GetAscendants(ref ascendants, currentDirectory, rootDir.FullName);
                    ascendants.AddLast(rootDir);
                }

                // A drive root, or the documents or desktop folder itself, ends here with the
                // plain main items.
                if (ascendants.Count < 1)
                    return;                

                int firstUnexpandedIndex = -1;
                FindFirstUnexpandedParentNodeIndex(ref finalTreeList, ref firstUnexpandedIndex, ref ascendants);

                if (firstUnexpandedIndex == -1)
                    return;

                // The directory is put at the near end so that it becomes the deepest inserted
                // node.
                ascendants.AddFirst(currentDirectory);
                
                object ascObj = ascendants;
                FillParentNodesInTree(ref finalTreeList, ref firstUnexpandedIndex, ref ascObj, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds the computer node below the network node of the location list.
        /// </summary>
        /// <param name="currentComputer">Shared computer</param>
        /// <returns>The index of the computer node in the list, or -1 in case of errors.</returns>
        private int FillTreeListing(SharedNetwork.SharedComputerInfo currentComputer)
        {
            // The computer node is inserted right after the network entry and its index is
            // returned, so FillTreeListingNetwork can append the shared path below it.
            try
            {
                finalTreeList = new ArrayList(mainTreeItemsList);   // Start with local Report Catalogs and root

                ITreeNode networkNode = null;
                ITreeNode computerNode = null;
                int index = -1;
                // index ends on the position of the matching network node, because the loop breaks
                // right after incrementing it.
                foreach (object item in finalTreeList)
                {
                    index++;
                    networkNode = item as ITreeNode;
                    if (CompareStrings(networkNode.Text, this.btnMyNet.Text, false))
                        break;
                }

                if (networkNode != null)
                {
                    // The child is one level deeper than the network node and uses
                    // lanIconListOnline; the computer info becomes its data so lookups by computer
                    // name can find it.
                    computerNode = networkNode.AddChild(currentComputer.ComputerName, lanIconListOnline, false, true, networkNode.Level + 1);
                    computerNode.UserData = currentComputer;
                    // Pre-increment puts the computer right after the network node, and index then
                    // holds its position for the caller.
                    finalTreeList.Insert(++index, computerNode);
                    return index;
                }
            }
            catch (Exception)
            {
            }
            return -1;
        }

        /// <summary>
        /// Lists a UNC directory: the computer node is added under the network entry, then one node
        /// per parent directory below it, each a level deeper than the one before.
        /// </summary>
        private void FillTreeListingNetwork(DirectoryInfo networkDir)
        {
            List<DirectoryInfo> parentDirs = new List<DirectoryInfo>();
            SharedNetwork.SharedComputerInfo computer = null;
            // Returns quietly when the path cannot be split into a computer and parent
            // directories; finalTreeList then stays the main items copied by the caller.
            if (!GetComputerAndParentDirs(networkDir, out computer, ref parentDirs))
                return;

            int index = FillTreeListing(computer);
            if (index == -1)        // in case of error
                return;

            ITreeNode currentNode = null;
            ITreeNode previousNode = finalTreeList[index] as ITreeNode;
            int level = previousNode.Level + 1;
            foreach (DirectoryInfo dir in parentDirs)
            {
                // Directories that do not exist are skipped; the next existing one is attached to
                // the last node added, so the chain stays contiguous.
                if (dir.Exists)
                {
                    // A node is marked as having children when its directory lists any files or
                    // subdirectories, which reads the share once per directory.
                    currentNode = previousNode.AddChild(dir.Name, this.folderIconList, false, dir.GetFileSystemInfos().Length > 0, level++);
                    currentNode.UserData = dir;
                    finalTreeList.Insert(++index, currentNode);
                    previousNode = currentNode;
                }
            }
        }

        /// <summary>
        /// Inserts the remaining ascendants below the anchor node at firstUnexpandedIndex, picking
        /// a typed overload by the anchor's data; the ascendants object must hold the list type
        /// that matches that data.
        /// </summary>
        private void FillParentNodesInTree(ref IList finalTreeList, ref int firstUnexpandedIndex, ref object ascendants, bool removeChilds)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // An out-of-range anchor, including the -1 left by a failed search, inserts
                // nothing.
                if (firstUnexpandedIndex >= finalTreeList.Count || firstUnexpandedIndex < 0)
                    return;

                ITreeNode currentNode = finalTreeList[firstUnexpandedIndex] as ITreeNode;
                // With removeChilds set, the anchor's current children are removed before the new
                // chain is added beneath it.
                if (removeChilds)
                    currentNode.RemoveChilds(true);

                // Folder icons are the default; catalog folders of known types switch to their own
                // icon list below.
                int[] nodeIconList = this.folderIconList;
                int level = currentNode.Level + 1;
                if (currentNode.UserData is IFolder)
                {
                    LinkedList<IFolder> ascLinkedList = ascendants as LinkedList<IFolder>;
                    if (ascLinkedList == null || ascLinkedList.Count < 1)
                        return;

                    // Nothing is inserted when the next ascendant is the anchor's own folder.
                    if (ascLinkedList.Last.Value == currentNode.UserData)
                        return;

                    // FolderType picks the icon set: Custom and Report use the local list, Global
                    // the global list, Templates the templates list, and any other type keeps the
                    // folder icons.
                    switch ((currentNode.UserData as IFolder).FolderType)
                    {
                        case FolderTypeEnum.Custom:
                        case FolderTypeEnum.Report:
                            {
                                nodeIconList = this.localIconList;
                                break;
                            }
                        case FolderTypeEnum.Global:
                            {
                                nodeIconList = this.globalIconList;
                                break;
                            }
                        case FolderTypeEnum.Templates:
                            {
                                nodeIconList = this.templatesIconList;
                                break;
                            }
                    }
                    FillParentNodesInTree(ref finalTreeList, ref firstUnexpandedIndex, ref ascLinkedList, ref level, nodeIconList);
                }
                else if (currentNode.UserData is DirectoryInfo || currentNode.UserData is DriveInfo)
                {
                    LinkedList<DirectoryInfo> ascLinkedList = ascendants as LinkedList<DirectoryInfo>;
                    if (ascLinkedList == null || ascLinkedList.Count < 1)
                        return;

                    // The same check for file-system anchors: a directory node is compared by full
                    // path, a drive node by its root directory path.
                    if (currentNode.UserData is DirectoryInfo)
                    {
                        if (ascLinkedList.Last.Value.FullName == (currentNode.UserData as DirectoryInfo).FullName)
                            return;
                    }
                    else if (currentNode.UserData is DriveInfo)
                    {
                        if (ascLinkedList.Last.Value.FullName == (currentNode.UserData as DriveInfo).RootDirectory.FullName)
                            return;
                    }
                    // Directory chains keep the default folder icons.
                    FillParentNodesInTree(ref finalTreeList, ref firstUnexpandedIndex, ref ascLinkedList, ref level, nodeIconList);
                }
                else if (currentNode.UserData is string)
                {
                    // The two string nodes receive no children from this path.
                    if (currentNode.UserData as string == MY_COMPUTER)
                        return;

                    if (currentNode.UserData as string == MY_NETWORK)
                        return;
                }
            }
            catch (Exception e)
            {
                // Errors are shown as a warning instead of being passed on, and the finally block
                // restores the cursor.
                this.appContext.Messages.Warning(e);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Consumes ascLinkedList from its last element, adding each folder as a child of the node
        /// added before it and inserting it right after that node in the flat list. The hasChildren
        /// flag is true for every node except the last, the target itself. Index and level advance
        /// once per node, so afterwards firstUnexpandedIndex points at the deepest node. Example:
        /// anchor at index 1 on level 1 with [F, B] inserts B at 2 on level 2 and F at 3 on level
        /// 3.
        /// </summary>
        private void FillParentNodesInTree(ref IList finalTreeList, ref int firstUnexpandedIndex, ref LinkedList<IFolder> ascLinkedList, ref int level, int[] nodeIconList)
        {
            if (firstUnexpandedIndex >= finalTreeList.Count)
                return;

            ITreeNode parentNode = finalTreeList[firstUnexpandedIndex] as ITreeNode;
            ITreeNode currentNode = null;
            IFolder currentFolder = null;
            while (ascLinkedList.Count > 0)
            {
                currentFolder = ascLinkedList.Last.Value;
                currentNode = parentNode.AddChild(currentFolder.LocalizedName, nodeIconList, false, (ascLinkedList.Count > 1), level);
                currentNode.UserData = currentFolder;
                finalTreeList.Insert(++firstUnexpandedIndex, currentNode);
                level++;
                parentNode = currentNode;
                ascLinkedList.RemoveLast();
            }
        }

        /// <summary>
        /// Same insertion for directories, using each directory's Name as the node text.
        /// </summary>
        private void FillParentNodesInTree(ref IList finalTreeList, ref int firstUnexpandedIndex, ref LinkedList<DirectoryInfo> ascLinkedList, ref int level, int[] nodeIconList)
        {
            if (firstUnexpandedIndex >= finalTreeList.Count)
                return;

            ITreeNode parentNode = finalTreeList[firstUnexpandedIndex] as ITreeNode;
            ITreeNode currentNode = null;
            DirectoryInfo currentDirectory = null;
            while (ascLinkedList.Count > 0)
            {
                currentDirectory = ascLinkedList.Last.Value;
                // A hidden or system directory ends the insertion; it and every deeper entry stay
                // in the list without nodes.
                if ((currentDirectory.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden ||
                    (currentDirectory.Attributes & FileAttributes.System) == FileAttributes.System)
                    return; // We dont want to see system and hidden folders in the location tree

                currentNode = parentNode.AddChild(currentDirectory.Name, nodeIconList, false, (ascLinkedList.Count > 1), level);
                currentNode.UserData = currentDirectory;
                finalTreeList.Insert(++firstUnexpandedIndex, currentNode);
                level++;
                parentNode = currentNode;
                ascLinkedList.RemoveLast();
            }
        }

        /// <summary>
        /// Opens the ldbLocations tree along the path of dir and returns the deepest node reached.
        /// The start node depends on whether dir is a UNC path, lies under documents or under the
        /// desktop, or sits elsewhere on a drive.
        /// </summary>
        private ITreeNode FillAndExpandParentFolders(DirectoryInfo dir)
        {
            try
            {
                ITreeNode sourceNode = null;
                if (dir.FullName.StartsWith("\\\\"))
                {   // If it is hared folder directory (\\)
                    SharedNetwork.SharedComputerInfo parentComputer = null;
                    List<DirectoryInfo> ascendants = null;
                    // ascendants is passed null by reference and is read only after
                    // GetComputerAndParentDirs reports success.
                    if (!GetComputerAndParentDirs(dir, out parentComputer, ref ascendants))
                        return null;

                    sourceNode = FillAndExpandParentFolders(parentComputer);
                    if (sourceNode == null)
                        return null;

                    // The computer node is looked up among the network node's children, then
                    // filled and opened each time, even if it is already open.
                    ITreeNode computerNode = GetNodeFromUserData(sourceNode, parentComputer);
                    this.FillTreeNode(computerNode, true);
                    computerNode.Opened = true;

                    ITreeNode compNext = null;
                    bool tmpFlag = true;
                    foreach (DirectoryInfo ascendant in ascendants)
                    {
                        // dir itself is skipped, so the walk stops at its parent.
                        if (!CompareStrings(ascendant.FullName, dir.FullName, true))
                        {
                            // The first ascendant is searched under the computer node, later ones
                            // under sourceNode, the node matched on the step before.
                            if (tmpFlag)
                            {
                                tmpFlag = false;
                                INodeCollection childs = computerNode.GetChilds(false);
                                foreach (ITreeNode child in childs)
                                {
                                    // Child data is cast to DirectoryInfo and compared by full
                                    // path using CompareStrings with true.
                                    if (CompareStrings((child.UserData as DirectoryInfo).FullName, ascendant.FullName, true))
                                    {
                                        compNext = child;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                INodeCollection childs = sourceNode.GetChilds(false);
                                foreach (ITreeNode child in childs)
                                {
                                    if (CompareStrings((child.UserData as DirectoryInfo).FullName, ascendant.FullName, true))
                                    {
                                        compNext = child;
                                        break;
                                    }
                                }
                            }
                            // An unmatched ascendant leaves sourceNode unchanged, so the next
                            // ascendant is searched under the same node.
                            if (compNext != null)
                            {
                                this.FillTreeNode(compNext, true);
                                compNext.Opened = true;
                                sourceNode = compNext;
                                compNext = null;
                            }
                        }
                    }
                    // Returns the deepest matched directory node, or the network node when none
                    // matched.
                    return sourceNode;
                }
                else
                {
                    LinkedList<DirectoryInfo> ascendants = new LinkedList<DirectoryInfo>();

                    DirectoryInfo driveRoot = dir.Root;
                    // Base selection matches FillTreeListing: documents first, then desktop, then
                    // the drive root.
                    if (this.documentsFolder != null && ContainsSubPath(dir.FullName, this.documentsFolder.FullName, true))
                    {       // Docs\X folder
                        GetAscendants(ref ascendants, dir, this.documentsFolder.FullName);
                        // The documents node is found by the btnMyDocs caption and is filled and
                        // opened before the descent; the desktop node below is used as found.
                        sourceNode = this.ldbLocations.GetNode(this.btnMyDocs.Text);

                        this.FillTreeNode(sourceNode, true);
                        sourceNode.Opened = true;
                        NavigateFromRootToParent(ref sourceNode, ref ascendants, false);
                    }
                    else if (this.desktopFolder != null && ContainsSubPath(dir.FullName, this.desktopFolder.FullName, true))
                    {                    // Desktop\X folder
                        GetAscendants(ref ascendants, dir, this.desktopFolder.FullName);
                        sourceNode = this.ldbLocations.GetNode(Strings.UIOpenSave_MyDesktop);

                        NavigateFromRootToParent(ref sourceNode, ref ascendants, false);
                    }
                    else
                    {                    // Navigate from root to last folder
                        GetAscendants(ref ascendants, dir, driveRoot.FullName);
                        ascendants.AddLast(driveRoot);
                        // The drive root is appended as the top ascendant and the walk starts at
                        // myCompNode with the drive flag, so the first step matches a drive node.
                        // Example: for C:\A\B the ascendants [C:\A, C:\] lead from myCompNode to
                        // the C:\ node and then to C:\A, which is returned.
                        sourceNode = myCompNode;

                        NavigateFromRootToParent(ref sourceNode, ref ascendants, true);
                    }
                    // Null when any step found no matching child, because the navigation clears
                    // sourceNode.
                    return sourceNode;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Finds a direct child of parent for a directory. In drive mode only DriveInfo nodes are
        /// tested, by root directory path; otherwise only DirectoryInfo nodes, by full path. Both
        /// modes compare with CompareStrings given true and return null when nothing matches.
        /// </summary>
        private ITreeNode GetNodeFromUserData(ITreeNode parent, DirectoryInfo userData, bool bContainsDriveInfo)
        {
            if (bContainsDriveInfo)
            {
                DriveInfo di = null;
                foreach (ITreeNode currentNode in parent.GetChilds(false))
                {
                    di = currentNode.UserData as DriveInfo;
                    if (di != null && CompareStrings(di.RootDirectory.FullName, userData.FullName, true))
                    {
                        return currentNode;
                    }
                }
                return null;
            }
            else
            {
                foreach (ITreeNode currentNode in parent.GetChilds(false))
                {
                    if (currentNode.UserData is DirectoryInfo)
                    {
                        if (CompareStrings((currentNode.UserData as DirectoryInfo).FullName, userData.FullName, true))
                        {
                            return currentNode;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Collects the parents of dir, nearest first, stopping before rootName, which is never
        /// added; a dir with no parent, or equal to rootName, yields nothing. Example: C:\A\B\C
        /// with root C:\ gives [C:\A\B, C:\A]. When rootName is not an ancestor, the walk runs up
        /// to the drive root and includes it.
        /// </summary>
        private void GetAscendants(ref LinkedList<DirectoryInfo> ascendants, DirectoryInfo dir, string rootName)
        {
            DirectoryInfo parentDir = dir.Parent;
            if (parentDir == null)
                return;

            if (CompareStrings(dir.FullName, rootName, true))
                return;

            while (parentDir != null)
            {
                if (CompareStrings(parentDir.FullName, rootName, true))
                    break;

                ascendants.AddLast(parentDir);
                parentDir = parentDir.Parent;
            }
            return;
        }

        /// <summary>
        /// Updates the location icon and both path boxes from the current selection. The first
        /// matching case wins: SelectedDirectory, then SelectedFolder, then selectedFolder as a
        /// string or as a shared computer; with none of them set, nothing changes.
        /// </summary>
        private void FillLocationPaths()
        {
            if (SelectedDirectory != null)
            {
                // Every branch takes the icon from the selectedFolder field, in its opened form.
                this.pbIcon.Image = GetImageForLocation(selectedFolder, true);
                this.cbTreeLocationsTextBox.Text = SelectedDirectory.FullName;
                this.tbLocationPath.Text = this.cbTreeLocationsTextBox.Text;
            }
            else if (SelectedFolder != null)
            {
                this.pbIcon.Image = GetImageForLocation(selectedFolder, true);
                this.cbTreeLocationsTextBox.Text = SelectedFolder.LocalizedPath;
                this.tbLocationPath.Text = this.cbTreeLocationsTextBox.Text;
            }
            else if (selectedFolder is string)
            {
                this.pbIcon.Image = GetImageForLocation(selectedFolder, true);
                this.cbTreeLocationsTextBox.Text = (selectedFolder as string);
                this.tbLocationPath.Text = this.cbTreeLocationsTextBox.Text;
            }
            else if (selectedFolder is SharedNetwork.SharedComputerInfo)
            {
                this.pbIcon.Image = GetImageForLocation(selectedFolder, true);
                // A computer is shown as a UNC root, for example \\PC1\ for computer PC1.
                this.cbTreeLocationsTextBox.Text = @"\\" + (selectedFolder as SharedNetwork.SharedComputerInfo).ComputerName + @"\";
                this.tbLocationPath.Text = this.cbTreeLocationsTextBox.Text;
            }
        }

        /// <summary>
        /// Maps a location to an image in lvbTreeLocations' icon list. The starting index depends
        /// only on bOpened and stays in force for any type or enum value without its own case.
        /// </summary>
        private Image GetImageForLocation(object oLocation, bool bOpened)
        {
            int iconIndex = -1;
            iconIndex = bOpened == true ? 43 : 41;
            if (oLocation is IFolder)
            {
                switch ((oLocation as IFolder).FolderType)
                {
                    case FolderTypeEnum.Custom:
                    case FolderTypeEnum.Report:
                        {
                            iconIndex = bOpened == true ? 53 : 54;
                            break;
                        }
                    case FolderTypeEnum.Global:
                        {
                            iconIndex = bOpened == true ? 43 : 41;
                            break;
                        }
                    case FolderTypeEnum.Templates:
                        {
                            iconIndex = bOpened == true ? 99 : 100;
                            break;
                        }
                }
            }
            else if (oLocation is DirectoryInfo)
            {
                DirectoryInfo diLocation = oLocation as DirectoryInfo;
                // A non-UNC directory that is its own root is a drive root; it is resolved through
                // the matching DriveInfo so the drive type decides the icon, and it keeps index 47
                // when no current drive matches.
                if (!diLocation.FullName.StartsWith("\\\\") && diLocation.Root.FullName == diLocation.FullName)
                {
                    iconIndex = 47;
                    foreach (DriveInfo di in DriveInfo.GetDrives())
                    {
                        if (di.RootDirectory.FullName == diLocation.Root.FullName)
                        {
                            return GetImageForLocation(di, bOpened);
                        }
                    }
                }
                else if (this.documentsFolder != null && diLocation.FullName == this.documentsFolder.FullName)
                {
                    iconIndex = 58;
                }
                else if (this.desktopFolder != null && diLocation.FullName == this.desktopFolder.FullName)
                {
                    iconIndex = 30;
                }
            }
            else if (oLocation is IReportCatalog)
            {
                iconIndex = 80;
            }
            else if (oLocation as string == MY_COMPUTER)
            {
                iconIndex = 57;
            }
            else if (oLocation as string == MY_NETWORK)
            {
                iconIndex = 59;
            }
            else if (oLocation is SharedNetwork.SharedComputerInfo)
            {
                iconIndex = 51;
            }
            else if (oLocation is DriveInfo)
            {
                switch ((oLocation as DriveInfo).DriveType)
                {
                    case DriveType.CDRom:
                        iconIndex = 32;
                        break;
                    case DriveType.Fixed:
                        iconIndex = 47;
                        break;
                    case DriveType.Network:
                        iconIndex = bOpened == true ? 51 : 50;
                        break;
                    case DriveType.Removable:
                        iconIndex = 39;
                        break;
                }
            }
            // Every path assigns a non-negative index before this lookup.
            return this.lvbTreeLocations.IconImageList.Images[iconIndex];
        }

        /// <summary>
        /// Same mapping as GetImageForLocation, but returns the index itself. Two cases differ: an
        /// IFolder whose FolderType has no case gives -1, and the network string location depends
        /// on bOpened.
        /// </summary>
        private int GetImageIndexForLocation(object oLocation, bool bOpened)
        {
            int iconIndex = -1;
            iconIndex = bOpened == true ? 43 : 41;
            if (oLocation is IFolder)
            {
                switch ((oLocation as IFolder).FolderType)
                {
                    case FolderTypeEnum.Custom:
                    case FolderTypeEnum.Report:
                        {
                            iconIndex = bOpened == true ? 53 : 54;
                            break;
                        }
                    case FolderTypeEnum.Global:
                        {
                            iconIndex = bOpened == true ? 43 : 41;
                            break;
                        }
                    case FolderTypeEnum.Templates:
                        {
                            iconIndex = bOpened == true ? 99 : 100;
                            break;
                        }
                    default:
                        {
                            iconIndex = -1;
                            break;
                        }
                }
            }
            else if (oLocation is DirectoryInfo)
            {
                DirectoryInfo diLocation = oLocation as DirectoryInfo;
                if (!diLocation.FullName.StartsWith("\\\\") && diLocation.Root.FullName == diLocation.FullName)
                {
                    iconIndex = 47;
                    foreach (DriveInfo di in DriveInfo.GetDrives())
                    {
                        if (di.RootDirectory.FullName == diLocation.Root.FullName)
                        {
                            // A drive root found among the current drives is resolved through its
                            // DriveInfo, as in GetImageForLocation.
                            return GetImageIndexForLocation(di, bOpened);
                        }
                    }
                }
                else if (this.documentsFolder != null && diLocation.FullName == this.documentsFolder.FullName)
                {
                    iconIndex = 58;
                }
                else if (this.desktopFolder != null && diLocation.FullName == this.desktopFolder.FullName)
                {
                    iconIndex = 30;
                }
            }
            else if (oLocation is IReportCatalog)
            {
                iconIndex = 80;
            }
            else if (oLocation as string == MY_COMPUTER)
            {
                iconIndex = 57;
            }
            else if (oLocation as string == MY_NETWORK)
            {
                iconIndex = bOpened == true ? 51 : 59;
            }
            else if (oLocation is SharedNetwork.SharedComputerInfo)
            {
                iconIndex = 51;
            }
            else if (oLocation is DriveInfo)
            {
                switch ((oLocation as DriveInfo).DriveType)
                {
                    case DriveType.CDRom:
                        iconIndex = 32;
                        break;
                    case DriveType.Fixed:
                        iconIndex = 47;
                        break;
                    case DriveType.Network:
                        iconIndex = bOpened == true ? 51 : 50;
                        break;
                    case DriveType.Removable:
                        iconIndex = 39;
                        break;
                }
            }
            return iconIndex;
        }
        #endregion

    }
}
