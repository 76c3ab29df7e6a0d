/*
 * Drives the report library pane by wrapping repository folders, reports, books and scheduled
 * tasks in user-facing operations: check-out, check-in and undo, delete and move checks,
 * point-of-view editing, export, import and printing. Public entry points check permissions and
 * check-out status, record the reason for each refusal on the shared application message stack,
 * and then hand the real work to the catalog objects, the content pane's spreadsheet, or helper
 * wizards and importers. Session, Messages and Catalog are resolved through the owning ReportPane
 * on every access, so the document keeps no connection of its own. Most flows clear the message
 * stack first, then run dialogs and checks, and finally show the stack or a single error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.Forms.Reporting;
using EvroLix.Forms.ReportBooks;
using EvroLix.Panes.ReportBookExecution;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using IFolder = EltaNor.ObjectModel.bridaLor.IFolder;
using IReportCatalog = EltaNor.ObjectModel.bridaLor.IReportCatalog;
using RepositoryObjectPermission = AlnoLix.ObjectModel.ObjectPermissionAccess;
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.Panes;
using EvroLix.Forms.ContentPackageWizard;
using EvroLix.Panes.ContentPane;
using ReportType = EltaNor.ObjectModel.bridaLor.ReportType;


namespace EvroLix.Panes.ReportPane
{
    #region PaneDocument
    /// <summary>
    /// Provides data for a report tree panel
    /// </summary>
    /// <remarks>
    /// When first instantiated, the ReportPaneDocument has a pane but does not have access to MainForm's session.  Therefore, this class
    /// provides the Session property as a way to access the session.
    /// </remarks>
    internal sealed class ReportPaneDocument : PaneDocument<ReportPaneCommands>
    {
        #region ReportLibraryNodes
        /// <summary>
        /// Accesses the report library tree node.
        /// </summary>
        public Nodes.BookFolder RootBookFolder
        {
            get
            {
                // Only the direct children of the first root node are scanned. The first child
                // whose provider is a BookFolder is returned, and null comes back when there is
                // none, so callers must handle a tree without a book library.
                foreach (ITreeNode node in RootNode[0])
                {
                    if (node.Provider is Nodes.BookFolder) return node.Provider as Nodes.BookFolder;
                }
                return null;
            }
        }
        #endregion

        #region Refresh nodes
        /// <summary>
        /// Refreshes all nodes.
        /// </summary>
        public void Refresh()
        {
            (RootNode[0].Provider as Nodes.ReportCatalog).Reload();
        }

        /// <summary>
        /// Refreshes a folder.
        /// </summary>
        /// <param name="folder">Folder</param>
        /// <returns>False if the folder is not in the tree</returns>
        public bool Refresh(IFolder folder)
        {
            // FindByInnerObject locates the tree node that wraps this folder. A folder with no
            // node in the tree yields null, and the method then returns false without refreshing
            // anything.
            ITreeNode node = FindByInnerObject(folder);
            if (node == null) return false;
            node.Refresh();
            return true;
        }
        #endregion

        #region Select nodes
        /// <summary>
        /// Selects a folder.
        /// </summary>
        /// <param name="folder">Folder</param>
        /// <returns>False if the folder is not in the tree</returns>
        public bool Select(IFolder folder)
        {
            // Selection goes through the node ID, with the same true and 0 arguments that the
            // report overload below uses.
            ITreeNode node = FindByInnerObject(folder);
            if (node == null) return false;
            SelectNode(node.ID, true, 0);
            return true;
        }

        /// <summary>
        /// Selects a report.
        /// </summary>
        /// <param name="report">Report</param>
        /// <returns>False if the report is not in the tree</returns>
        public bool Select(IReportBase report)
        {
            // Ancestors are pushed from the direct parent upward, so the topmost folder ends up on
            // top. Example: for a report in Root/Sub, Sub is pushed first and Root last, so Peek
            // returns Root and the descent below runs Root, then Sub.
            Stack<IFolder> stack = new Stack<IFolder>();
            for (IFolder folder = report.Parent; folder != null; folder = folder.Parent)
            {
                stack.Push(folder);
            }
            ITreeNode node = RootNode[0];
            // Each node on the path is opened while the walk descends, so the route to the report
            // is left expanded in the tree.
            node.Opened = true;
            bool found = false;
            while (stack.Count > 0) 
            {
                found = false;
                foreach (ITreeNode childNode in node)
                {
                    // The child's user data must be the same folder instance as the ancestor on
                    // top of the stack; the comparison is by reference, not by name or ID.
                    if (childNode.UserData == stack.Peek())
                    {
                        stack.Pop();
                        node = childNode;
                        node.Opened = true;
                        found = true;
                        break;
                    }
                }
                // If a level has no matching child, the method stops here and returns false. Nodes
                // already opened on the way down stay open, and no selection is made.
                if (!found) return false;
            }
            found = false;
            // At this point node is the report's direct parent folder (or the first root node for
            // a report without a parent), and the report itself is searched among its children by
            // reference.
            foreach (ITreeNode childNode in node)
            {
                if (childNode.UserData == report)
                {
                    node = childNode;
                    found = true;
                    break;
                }
            }
            if (found) SelectNode(node.ID, true, 0);
            return found;
        }
        #endregion

        #region CheckIn/CheckOut/UndoCheckOut
        /// <summary>
        /// Checks out an folder.
        /// </summary>
        /// <param name="folder">Folder</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <param name="showError">Ask how to handle error (if specified ask, the parameter is ignored)</param>
        /// <returns>Action result</returns>
        public ActionResult CheckOut(IFolder folder, bool recursive, bool ask, bool showError)
        {
            // The folder overloads pass the folder's localized name, which CheckOutInternal uses
            // in dialogs and error messages.
            return CheckOutInternal(folder, folder.LocalizedName, recursive, ask, showError);
        }

        /// <summary>
        /// Checks out an report.
        /// </summary>
        /// <param name="report">Report</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <param name="showError">Ask how to handle error (if specified ask, the parameter is ignored)</param>
        /// <returns>Action result</returns>
        public ActionResult CheckOut(IReportBase report, bool ask, bool showError)
        {
            // A single report goes to the non-recursive CheckOutInternal overload, which asks with
            // a yes/no question instead of the check-operation dialog.
            return CheckOutInternal(report, report.LocalizedName, ask, showError);
        }

        /// <summary>
        /// Checks in an folder.
        /// </summary>
        /// <param name="folder">Folder</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <returns>Action result</returns>
        public ActionResult CheckIn(IFolder folder, bool recursive, bool ask)
        {
            return CheckInInternal(folder, folder.LocalizedName, recursive, ask);
        }

        /// <summary>
        /// Checks in an report.
        /// </summary>
        /// <param name="report">Report</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <returns>Action result</returns>
        public ActionResult CheckIn(IReportBase report, bool ask)
        {
            return CheckInInternal(report, report.LocalizedName, ask);
        }

        /// <summary>
        /// Undoes checkout of a folder.
        /// </summary>
        /// <param name="folder">Folder</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <returns>Action result</returns>
        public ActionResult UndoCheckOut(IFolder folder, bool recursive, bool ask)
        {
            // The checker ignores its argument and passes the folder as both subject and root. As
            // a result, dependent reports that live inside this same folder do not block undoing
            // the check-out of its new reports.
            return UndoCheckOutInternal(folder, folder.LocalizedName, recursive, ask, f => CanUndoCheckOut(folder, folder));
        }

        /// <summary>
        /// Undoes checkout of a report.
        /// </summary>
        /// <param name="report">Report</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <returns>Action result</returns>
        public ActionResult UndoCheckOut(IReportBase report, bool ask)
        {
            // Passing a null root makes every dependent report count as outside, so a new report
            // that has any linking report, book or scheduled task blocks the undo.
            return UndoCheckOutInternal(report, report.LocalizedName, ask, r => CanUndoCheckOut(report, null));
        }

        /// <summary>
        /// Checks out an book folder.
        /// </summary>
        /// <param name="folder">Book folder</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <param name="showError">Ask how to handle error (if specified ask, the parameter is ignored)</param>
        /// <returns>Action result</returns>
        public ActionResult CheckOut(IBookFolder folder, bool recursive, bool ask, bool showError)
        {
            return CheckOutInternal(folder, folder.LocalizedName, recursive, ask, showError);
        }

        /// <summary>
        /// Checks out an book.
        /// </summary>
        /// <param name="book">Book</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <param name="showError">Ask how to handle error (if specified ask, the parameter is ignored)</param>
        /// <returns>Action result</returns>
        public ActionResult CheckOut(IBook book, bool ask, bool showError)
        {
            return CheckOutInternal(book, book.LocalizedName, ask, showError);
        }

        /// <summary>
        /// Checks in an book folder.
        /// </summary>
        /// <param name="folder">Book folder</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <returns>Action result</returns>
        public ActionResult CheckIn(IBookFolder folder, bool recursive, bool ask)
        {
            return CheckInInternal(folder, folder.LocalizedName, recursive, ask);
        }

        /// <summary>
        /// Checks in an book.
        /// </summary>
        /// <param name="book">Book</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <returns>Action result</returns>
        public ActionResult CheckIn(IBook book, bool ask)
        {
            return CheckInInternal(book, book.LocalizedName, ask);
        }

        /// <summary>
        /// Undoes checkout of a book folder.
        /// </summary>
        /// <param name="folder">Book folder</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <returns>Action result</returns>
        public ActionResult UndoCheckOut(IBookFolder folder, bool recursive, bool ask)
        {
            // Book folders use the book-specific checker, which blocks the undo only when a new
            // book in the subtree is used by scheduled tasks.
            return UndoCheckOutInternal(folder, folder.LocalizedName, recursive, ask, f => CanUndoCheckOut(folder));
        }

        /// <summary>
        /// Undoes checkout of a book.
        /// </summary>
        /// <param name="book">Book</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <returns>Action result</returns>
        public ActionResult UndoCheckOut(IBook book, bool ask)
        {
            // For a single book, the checker tests only that book's scheduled-task dependents, and
            // only if the book is new.
            return UndoCheckOutInternal(book, book.LocalizedName, ask, b => CanUndoCheckOut(book));
        }
        #endregion

        #region CanDelete
        /// <summary>
        /// Checks whether the folder can be deleted.
        /// </summary>
        /// <param name="folder">Folder</param>
        /// <param name="root">Tree root</param>
        /// <param name="fullCheck">True to check also dependents</param>
        /// <returns>True if can</returns>
        public bool CanDelete(IFolder folder, IFolder root, bool fullCheck)
        {
       		// A root folder has no parent, so the parent-level Create and check-out tests are
       		// skipped for it.
       		if (folder.Parent != null)
            {
                // The parent needs the Create bit and the folder itself needs the Update bit. The
                // bitwise test accepts any permission set that contains the required bit, whatever
                // other bits are set.
                if ((folder.Parent.Permission & RepositoryObjectPermission.Create) != RepositoryObjectPermission.Create)
                {
                    Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_NoRights, folder.Parent.LocalizedName);
                    return false;
                }
                // The parent being checked out by another user blocks the delete just as it would
                // for the folder itself. The message names the parent and a check-out owner.
                if (folder.Parent.CheckStatus == CheckStatus.OutOther)
                {
                    Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOutOther, folder.Parent.LocalizedName, folder.CheckedOutBy);
                    return false;
                }
            }
            if ((folder.Permission & RepositoryObjectPermission.Update) != RepositoryObjectPermission.Update)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_NoRights, folder.LocalizedName);
                return false;
            }
            if (folder.CheckStatus == CheckStatus.OutOther)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOutOther, folder.LocalizedName, folder.CheckedOutBy);
                return false;
            }
            // With fullCheck, every subfolder and report is checked recursively against the same
            // root. The first refusal stops the walk, and its message stays on the stack for the
            // caller to show.
            if (fullCheck)
            {
                foreach (IFolder childFolder in folder.Folders)
                {
                    if (!CanDelete(childFolder, root, true)) return false;
                }
                foreach (IReportBase childReport in folder.Reports)
                {
                    if (!CanDelete(childReport, root, true)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether the report can be deleted.
        /// </summary>
        /// <param name="report">Report</param>
        /// <param name="root">Tree root</param>
        /// <param name="fullCheck">True to check also dependents</param>
        /// <returns>True if can</returns>
        public bool CanDelete(IReportBase report, IFolder root, bool fullCheck)
        {
        	// Unlike the folder overload, the parent is read without a null test, so this overload
        	// expects every report to sit in a folder.
        	if ((report.Parent.Permission & RepositoryObjectPermission.Create) != RepositoryObjectPermission.Create)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_NoRights, report.Parent.LocalizedName);
                return false;
            }
            if (report.Parent.CheckStatus == CheckStatus.OutOther)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOutOther, report.Parent.LocalizedName, report.CheckedOutBy);
                return false;
            }
            if ((report.Permission & RepositoryObjectPermission.Update) != RepositoryObjectPermission.Update)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_NoRights, report.LocalizedName);
                return false;
            }
            if (report.CheckStatus == CheckStatus.OutOther)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOutOther, report.LocalizedName, report.CheckedOutBy);
                return false;
            }
            // Dependency checking runs only when fullCheck is set. The root lets links held inside
            // a folder that is being deleted as a whole be ignored; see HasDependencies.
            if (fullCheck && HasDependencies(root, report)) return false;
            return true;
        }

        /// <summary>
        /// Checks whether the book folder can be deleted.
        /// </summary>
        /// <param name="folder">Book folder</param>
        /// <param name="fullCheck">True to check also dependents</param>
        /// <returns>True if can</returns>
        public bool CanDelete(IBookFolder folder, bool fullCheck)
        {
            // Same permission and check-out rules as the report folder overload, applied to the
            // book tree. No root is needed because book dependencies are never resolved against a
            // subtree.
            if (folder.Parent != null)
            {
                if ((folder.Parent.Permission & RepositoryObjectPermission.Create) != RepositoryObjectPermission.Create)
                {
                    Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_NoRights, folder.Parent.LocalizedName);
                    return false;
                }
                if (folder.Parent.CheckStatus == CheckStatus.OutOther)
                {
                    Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOutOther, folder.Parent.LocalizedName, folder.CheckedOutBy);
                    return false;
                }
            }
            if ((folder.Permission & RepositoryObjectPermission.Update) != RepositoryObjectPermission.Update)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_NoRights, folder.LocalizedName);
                return false;
            }
            if (folder.CheckStatus == CheckStatus.OutOther)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOutOther, folder.LocalizedName, folder.CheckedOutBy);
                return false;
            }
            // With fullCheck, the walk recurses into subfolders and then into books, stopping at
            // the first book or folder that cannot be deleted.
            if (fullCheck)
            {
                foreach (IBookFolder childFolder in folder.Folders)
                {
                    if (!CanDelete(childFolder, true)) return false;
                }
                foreach (IBook childBook in folder.Books)
                {
                    if (!CanDelete(childBook, true)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether the book can be deleted.
        /// </summary>
        /// <param name="book">Book</param>
        /// <param name="fullCheck">True to check also dependents</param>
        /// <returns>True if can</returns>
        public bool CanDelete(IBook book, bool fullCheck)
        {
            // As with reports, the parent folder is read without a null test.
            if ((book.Parent.Permission & RepositoryObjectPermission.Create) != RepositoryObjectPermission.Create)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_NoRights, book.Parent.LocalizedName);
                return false;
            }
            if (book.Parent.CheckStatus == CheckStatus.OutOther)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOutOther, book.Parent.LocalizedName, book.CheckedOutBy);
                return false;
            }
            if ((book.Permission & RepositoryObjectPermission.Update) != RepositoryObjectPermission.Update)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_NoRights, book.LocalizedName);
                return false;
            }
            if (book.CheckStatus == CheckStatus.OutOther)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOutOther, book.LocalizedName, book.CheckedOutBy);
                return false;
            }
            // For books, only dependent scheduled tasks can block a delete.
            if (fullCheck && HasDependencies(book)) return false;
            return true;
        }
        #endregion

        #region AddPOV/RemovePOV
        /// <summary>
        /// Indicates whether a folder can contain a POV.
        /// </summary>
        /// <param name="folder">Folder</param>
        /// <returns>True if can</returns>
        public bool CanAddPOV(IFolder folder)
        {
            // Built-in folders are refused before the redirect to the root folder, and no message
            // is pushed, so callers see only their own error.
            if (folder.IsBuiltIn) return false;
            // Points of view belong to root folders, so every later test runs on the root of the
            // given folder.
            if (!folder.IsRootFolder) folder = folder.RootFolder;
            if (folder.Type != FolderType.Report)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_FolderNoPOVs, folder.LocalizedName);
                return false;
            }
            // At most 10 points of view per root folder: a root that already has 9 accepts one
            // more, and one with 10 is refused.
            if (folder.PointOfViews.Count >= 10)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_MaxPOVs, folder.LocalizedName);
                return false;
            }
            // Adding a point of view needs Create on the root folder, and the root must not be
            // checked out by another user.
            if ((folder.Permission & RepositoryObjectPermission.Create) != RepositoryObjectPermission.Create)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_NoRights, folder.LocalizedName);
                return false;
            }
            if (folder.CheckStatus == CheckStatus.OutOther)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOutOther, folder.LocalizedName, folder.CheckedOutBy);
                return false;
            }
            // AllReports is tested for report links and then for snapshots; either kind anywhere
            // under the root blocks points of view, with a separate message for each.
            if (folder.AllReports.Any(report => report.Type == ReportType.ReportLink))
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_FolderContainsLinkNoPOVs, folder.LocalizedName);
                return false;
            }
            if (folder.AllReports.Any(report => report.Type == ReportType.ReportSnapshot))
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_FolderContainsSnapshotNoPOVs, folder.LocalizedName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds a POV.
        /// </summary>
        /// <param name="report">Report</param>
        /// <param name="listID">List ID</param>
        /// <returns>POV or null if fails</returns>
        public IPointOfView AddPointOfView(IReportBase report, Guid listID)
        {
            // Only the report's direct parent is tested as built-in here. The folder overload then
            // works on that parent's root folder.
            if (report.Parent.IsBuiltIn)
            {
                Messages.Error(EvroLix.Panes.Resources.Strings.Error_NoPOVAllowedForFolder);
                return null;
            }
            return AddPointOfView(report.Parent.RootFolder, listID);
        }

        /// <summary>
        /// Adds a POV.
        /// </summary>
        /// <param name="folder">Folder</param>
        /// <param name="listID">List ID</param>
        /// <returns>POV or null if fails</returns>
        public IPointOfView AddPointOfView(IFolder folder, Guid listID)
        {
            // Non-root folders are replaced by their root, matching what CanAddPOV checks.
            if (!folder.IsRootFolder) folder = folder.RootFolder;
            if (CanAddPOV(folder))
            {
                // The list is looked up by ID in the OLAP subsystem's lists. Anything that is not
                // a global list, including a missing ID, falls through to the wrong-list error.
                IGlobalList list = Session.Connection.Connection.OlapSubSystem.Lists[listID] as IGlobalList;
                if (list != null)
                {
                    // The root folder is checked out recursively, with confirmation, and failures
                    // are left on the stack rather than shown, because the check-out error follows
                    // right here.
                    if (CheckOut(folder, true, true, false) == ActionResult.OK)
                    {
                        // The new point of view is keyed by the list's unique name. It is made
                        // user-selectable, formatted with level numbers, moved to the last
                        // position and made visible before Update is called once.
                        IPointOfView view = folder.PointOfViews.Add(list.UniqueName, list);
                        view.SelectionMode = POVSelectionMode.UserSelectable;
                        view.Format = MemberFormat.ShowLevelNumber;
                        view.Move(folder.PointOfViews.Count);
                        view.Visible = true;
                        view.Update();
                        return view;
                    }
                    Messages.Error(EvroLix.Panes.Resources.Strings.Error_CheckOutForPOVs);
                    return null;
                }
                Messages.Error(EvroLix.Panes.Resources.Strings.Error_WrongListForPOV);
                return null;
            }
            // CanAddPOV has already pushed its specific reason onto the stack, and this shows the
            // general refusal as well.
            Messages.Error(EvroLix.Panes.Resources.Strings.Error_NoPOVAllowedForFolder);
            return null;
        }

        /// <summary>
        /// Removes a POV.
        /// </summary>
        /// <param name="folder">Folder</param>
        /// <param name="index">Index</param>
        /// <returns>True if successful</returns>
        public bool RemovePointOfView(IFolder folder, int index)
        {
            // The point of view index refers to the root folder's collection, so the folder is
            // redirected to its root first.
            if (!folder.IsRootFolder) folder = folder.RootFolder;
            // The user confirms before any check-out happens, so answering no leaves the
            // repository untouched.
            if (Messages.Question(EvroLix.Panes.Resources.Strings.Question_DeletePOV) != QuestionResult.Yes) return false;
            if (CheckOut(folder, true, true, false) == ActionResult.OK)
            {
                // A null view at this index and a failed Delete both produce the same delete
                // error; in every failure path the method returns false.
                IPointOfView view = folder.PointOfViews[index];
                if (view != null)
                {
                    if (view.Delete()) return true;
                    Messages.Error(EvroLix.Panes.Resources.Strings.Error_DeletePOV);
                }
                else
                {
                    Messages.Error(EvroLix.Panes.Resources.Strings.Error_DeletePOV);
                }
            }
            else
            {
                Messages.Error(EvroLix.Panes.Resources.Strings.Error_CheckOutForPOVs);
            }
            return false;
        }
        #endregion

        #region Export
        /// <summary>
        /// Exports content.
        /// </summary>
        public void ExportContent()
        {
            // The stack is cleared so that only messages from this export can reach the user.
            Messages.Stack.Clear();
            using (ContentPackageWizard archiveWizard = new ContentPackageWizard(Session))
			{
                // Run returning false ends silently. After a run, OK means success and None means
                // failure; any other dialog result, such as a cancel, shows nothing.
                if (archiveWizard.Run(true))
                {
                    if (archiveWizard.DialogResult == DialogResult.OK)
                    {
                        Messages.Information(EvroLix.Panes.Resources.Strings.Information_ExportSuccess);
                    }
                    else if (archiveWizard.DialogResult == DialogResult.None)
                    {
                        Messages.Error(EvroLix.Panes.Resources.Strings.Error_Export);
                    }
                }
            }
        }

        /// <summary>
        /// Exports a folder.
        /// </summary>
        /// <param name="folder">Folder</param>
        public void Export(IFolder folder)
        {
            Messages.Stack.Clear();
            // Folders export only as packages, so the package filter is used and the dialog's
            // default extension is ".package".
            string file = ExportDialog(EvroLix.Panes.Resources.Strings.Export_Package_Title, EvroLix.Panes.Resources.Strings.Import_Package_FilterItems, folder.LocalizedName);
            if (file != null) 
            {
                DoExport(folder, file);
                Messages.ShowStack(); 
            }
        }

        /// <summary>
        /// Exports a book folder.
        /// </summary>
        /// <param name="folder">Book folder</param>
        public void Export(IBookFolder folder)
        {
            Messages.Stack.Clear();
            string file = ExportDialog(EvroLix.Panes.Resources.Strings.Export_Package_Title, EvroLix.Panes.Resources.Strings.Import_Package_FilterItems, folder.LocalizedName);
            if (file != null)
            {
                DoExport(folder, file);
                Messages.ShowStack();
            }
        }

        /// <summary>
        /// Exports a report.
        /// </summary>
        /// <param name="report">Report</param>
        public void Export(IReportBase report)
        {
            Messages.Stack.Clear();

            // Reports may also be exported as XML, except in the Widget and QuickView modes, where
            // the filter is narrowed to packages.
            string extensionFilter = EvroLix.Panes.Resources.Strings.Import_PackageAndXml_Filter;
            if (this.Panes.Mode == ViewMode.Widget || this.Panes.Mode == ViewMode.QuickView)
            {
                extensionFilter = EvroLix.Panes.Resources.Strings.Import_Package_FilterItems;
            }

            string file = ExportDialog(EvroLix.Panes.Resources.Strings.Export_Report_Title, extensionFilter, report.LocalizedName);
            if (file != null)
            {
                //Export as XML
                if (string.Compare(Path.GetExtension(file), ".xml", true) == 0)
                {
                    // The chosen file's extension decides the format, case-insensitively, so
                    // "Report.XML" also takes this branch.
                    string xml = null;
                    UIHelper.WithWaitCursor(() =>
                    {
                        // If the report is the one shown in the content pane, its XML is taken
                        // from that spreadsheet. Otherwise a separate spreadsheet is created on
                        // the export engine, the raw report is loaded into it, and the spreadsheet
                        // is disposed afterwards.
                        if (this.Panes.ContentPane.Spreadsheet.CurrentReport == report)
                        {
                            xml = this.Panes.ContentPane.Spreadsheet.GetReportXml();
                        }
                        else
                        {
                            SpreadsheetBase spreadsheet = null;
                            try
                            {
                                spreadsheet = new SpreadsheetBase(Session, Spreadsheets.ExportEngineID);
                                spreadsheet.LoadRawReport(report);
                                xml = spreadsheet.GetReportXml();
                            }
                            finally
                            {
                                spreadsheet.Dispose();
                            }
                        }
                    });
                    // A null or empty XML string counts as a failed export, and nothing is written
                    // to disk.
                    if (!string.IsNullOrEmpty(xml))
                    {
                        SaveExportResult(file, xml);
                    }
                    else
                    {
                        Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_Export);
                    }
                }

                //Export as package
                else if (this.Panes.ContentPane.CheckForSaving(report))
                {
                    // The package path exports only if the content pane's save check passes for
                    // this report; otherwise nothing is written.
                    DoExport(report, file);
                }
                // Both the XML and package paths end by showing whatever the stack collected,
                // whether success, warnings or errors.
                Messages.ShowStack();
            }
        }

        /// <summary>
        /// Opens Export wizard.
        /// </summary>
        /// <param name="report">Report</param>
        public void ExportWizard(IReportBase report, ScheduleOutputFormat? format)
        {
            // Print preview is turned off while the wizard runs and restored in finally, even if
            // the wizard throws.
            bool printPreview = this.Panes.ContentPane.Spreadsheet.PrintPreview;

            try
            {
                if (printPreview)
                {
                    this.Panes.ContentPane.Spreadsheet.PrintPreview = false;
                }

                // save report variables
                if (this.Panes.ContentPane.OpenedReport == report)
                {
                    // When the report is open, the current values of its report variables are
                    // saved first, for the default engine's actual page, so that the export wizard
                    // sees them.
                    IReportCatalog catalog = Session.Connection.Connection.ReportCatalog.RealReporting;
                    catalog.Engines.SaveReportVariablesValues(
                        new EngineContextID(
                            this.Panes.DefaultEngine, catalog.Engines[this.Panes.DefaultEngine].ActualPage), 
                        null);
                }

                // The manager is built from the session and the content pane's script manager and
                // spreadsheet callback.
                ExportAndPrintManager exportPrintMgr = new ExportAndPrintManager(Session, this.Panes.ContentPane.ScriptManager, this.Panes.ContentPane.Spreadsheet.Callback);

                // With a format given, the open report is exported from the live spreadsheet and
                // any other report from the repository. Without a format, the general wizard is
                // opened for the report.
                if (format != null)
                {
                    if (this.Panes.ContentPane.OpenedReport == report)
                    {
                        exportPrintMgr.ShowExportWizard(this.Panes.ContentPane.Spreadsheet, format.Value);
                    }
                    else
                    {
                        exportPrintMgr.ShowExportWizard(report, format.Value);
                    }
                }
                else
                {
                    exportPrintMgr.ShowExportWizard(null, report);
                }
            }
            finally
            {
                this.Panes.ContentPane.Spreadsheet.PrintPreview = printPreview;
            }
        }

        /// <summary>
        /// Exports a book.
        /// </summary>
        /// <param name="book">Book</param>
        public void Export(IBook book)
        {
            Messages.Stack.Clear();
            // A book is exported only after the content pane's save check passes. The warning is
            // queued before the export, so the stack is never empty when SaveExportResult runs.
            if (this.Panes.ContentPane.CheckForSaving(book))
            {
                string file = ExportDialog(EvroLix.Panes.Resources.Strings.Export_Package_Title, EvroLix.Panes.Resources.Strings.Import_Package_FilterItems, book.LocalizedName);
                if (file != null)
                {
                    // Because the stack already holds this warning, SaveExportResult reports a
                    // warning summary instead of plain success.
                    Messages.Warning(EvroLix.Panes.Resources.Strings.Warning_BookExport);
                    DoExport(book, file);
                    Messages.ShowStack();
                }
            }
        }

        /// <summary>
        /// Opens Export wizard.
        /// </summary>
        /// <param name="book">Book</param>
        public void ExportWizard(IBook book, ScheduleOutputFormat? format)
        {
            // Same print-preview save and restore as the report overload. Here the stack is
            // cleared inside the try, after preview has been switched off.
            bool printPreview = this.Panes.ContentPane.Spreadsheet.PrintPreview;
            try
            {
                if (printPreview)
                {
                    this.Panes.ContentPane.Spreadsheet.PrintPreview = false;
                }

                Messages.Stack.Clear();
                if (this.Panes.ContentPane.CheckForSaving(book))
                {
                    ExportAndPrintManager exportPrintMgr = new ExportAndPrintManager(Session, this.Panes.ContentPane.ScriptManager, this.Panes.ContentPane.Spreadsheet.Callback);
                    if (format != null)
                    {
                        exportPrintMgr.ShowExportWizard(book, format.Value);
                    }
                    else
                    {
                        // A null format is passed through as is and opens the wizard without a
                        // preset format.
                        exportPrintMgr.ShowExportWizard(book, null);
                    }
                }
            }
            finally
            {
                this.Panes.ContentPane.Spreadsheet.PrintPreview = printPreview;
            }
        }

        /// <summary>
        /// Exports a scheduled task.
        /// </summary>
        /// <param name="task">Scheduled task</param>
        public void Export(IScheduledTask task)
        {
            Messages.Stack.Clear();
            // Scheduled tasks follow the book pattern: save check, package dialog, the same book
            // warning, then export.
            if (this.Panes.ContentPane.CheckForSaving(task))
            {
                string file = ExportDialog(EvroLix.Panes.Resources.Strings.Export_Package_Title, EvroLix.Panes.Resources.Strings.Import_Package_FilterItems, task.LocalizedName);
                if (file != null)
                {
                    Messages.Warning(EvroLix.Panes.Resources.Strings.Warning_BookExport);
                    DoExport(task, file);
                    Messages.ShowStack();
                }
            }
        }
        #endregion

        #region Import
        /// <summary>
        /// Imports content.
        /// </summary>                            
        /// <returns>Action result</returns>
        public ActionResult ImportContent()
        {
            Messages.Stack.Clear();
            // Content import uses its own filter and importer, with CanImportFolder as the
            // per-folder permission callback.
            string file = ImportDialog(EvroLix.Panes.Resources.Strings.Import_Package_Title, EvroLix.Panes.Resources.Strings.Import_Content_Filter);
            if (file == null) return ActionResult.Canceled;
            // DoImport shows success or error itself. A canceled file dialog returns Canceled
            // before any importer is created.
            return DoImport(new ContentPackageImporter(Session, CanImportFolder), file);
        }

        /// <summary>
        /// Imports a package in a folder.
        /// </summary>
        /// <param name="parent">Folder to import into</param>
        /// <returns>Action result</returns>
        public ActionResult ImportPackage(IFolder parent)
        {
            Messages.Stack.Clear();
            string file = ImportDialog(EvroLix.Panes.Resources.Strings.Import_Package_Title, EvroLix.Panes.Resources.Strings.Import_Package_FilterItems);
            if (file == null) return ActionResult.Canceled;
            // The importer receives the target folder and the folder check callback; the final
            // false argument is passed the same way for every package importer here.
            return DoImport(new ReportPackageImporter(Session, parent, CanImportFolder, false), file);
        }

        /// <summary>
        /// Imports a package in a book folder.
        /// </summary>
        /// <param name="parent">Book folder to import into</param>
        /// <returns>Action result</returns>
        public ActionResult ImportPackage(IBookFolder parent)
        {
            Messages.Stack.Clear();
            string file = ImportDialog(EvroLix.Panes.Resources.Strings.Import_Package_Title, EvroLix.Panes.Resources.Strings.Import_Package_FilterItems);
            if (file == null) return ActionResult.Canceled;
            // Book packages are checked with the book folder callback, which checks the book
            // folder out without recursion.
            return DoImport(new BookPackageImporter(Session, parent, CanImportBookFolder, false), file);
        }

        /// <summary>
        /// Imports a package in a task group.
        /// </summary>
        /// <param name="parent">Scheduled task group to import into</param>
        /// <returns>Action result</returns>
        public ActionResult ImportPackage(IScheduledTasks parent)
        {
            Messages.Stack.Clear();
            string file = ImportDialog(EvroLix.Panes.Resources.Strings.Import_Package_Title, EvroLix.Panes.Resources.Strings.Import_Package_FilterItems);
            if (file == null) return ActionResult.Canceled;
            // Task packages need only the Create permission on the task collection; no check-out
            // is performed.
            return DoImport(new ScheduledTaskPackageImporter(Session, parent, CanImportTasks, false), file);
        }

        /// <summary>
        /// Imports a report.
        /// </summary>
        /// <returns>Action result</returns>
        public ActionResult ImportReport()
        {
            Messages.Stack.Clear();
            string file = ImportDialog(EvroLix.Panes.Resources.Strings.Import_Report_Title, EvroLix.Panes.Resources.Strings.Import_Report_Filter);
            if (file == null) return ActionResult.Canceled;
            // The user's answer decides whether the current spreadsheet report is cleared before
            // the XML is loaded into it.
            bool clearReport = Messages.Question(EvroLix.Panes.Resources.Strings.Question_ClearReportForImport) == QuestionResult.Yes;
            // The XML goes into the report currently open in the content pane, not into any
            // repository object chosen here.
            if (this.Panes.ContentPane.Spreadsheet.ImportReportXml(file, clearReport))
            {
                // After a successful import, the utility pane reloads the report variables of the
                // current report.
                this.Panes.UtilityPane.FillReportVariables(this.Panes.ContentPane.Spreadsheet.CurrentReport.ID);
                return ActionResult.OK;
            }
            else
            {
                Messages.Error(EvroLix.Panes.Resources.Strings.Error_ImportReport);
            }
            return ActionResult.Error;
        }

        /// <summary>
        /// Imports old rem package in a task group.
        /// </summary>
        /// <param name="parent">Scheduled task group to import into</param>
        /// <returns>Action result</returns>
        public ActionResult ImportREMPackage(IScheduledTasks parent)
        {
            Messages.Stack.Clear();
            
            // The importer runs its own flow. A false result is reported as Canceled, not Error,
            // and no message is shown here.
            if(ReportExportManagerPackageImporter.Run(this.Session.Connection.Connection,parent))
            {
                return ActionResult.OK;
            }
            else
            {
                return ActionResult.Canceled;
            }
        }
        #endregion

        #region Print
        /// <summary>
        /// Triggers the print wizard for a report.
        /// </summary>
        /// <param name="report">Report</param>
        public void Print(IReportBase report)
        {
            // The print manager is built from the same content pane services as the export wizard.
            ExportAndPrintManager exportPrintMgr = new ExportAndPrintManager(Session, this.Panes.ContentPane.ScriptManager, this.Panes.ContentPane.Spreadsheet.Callback);
  
            // An open report is printed from the live spreadsheet and any other report from the
            // repository object.
            if (this.Panes.ContentPane.OpenedReport == report)
            {
                exportPrintMgr.ShowPrintWizard(this.Panes.ContentPane.Spreadsheet);
            }
            else
            {
                exportPrintMgr.ShowPrintWizard(report);
            }
        }

        /// <summary>
        /// Triggers the print wizard for a report Book.
        /// </summary>
        /// <param name="reportBook">Report book</param>
        public void Print(IBook reportBook)
        {
            // Only an open book with unsaved changes triggers the question. Yes saves first, No
            // prints the saved version, and Cancel stops without printing.
            if (reportBook == this.Panes.ContentPane.OpenedBook && this.Panes.ContentPane.IsDirty)
            {
                QuestionResult answer = Messages.Question(QuestionButtons.YesNoCancel, EvroLix.Panes.Resources.Strings.Question_SaveChangesBeforeAction);

                if (answer == QuestionResult.Cancel)
                {
                    return;
                }
                else if (answer == QuestionResult.Yes)
                {
                    this.Panes.ContentPane.Save();
                }
            }

            // Print preview is switched off for the wizard and restored in finally, as in the
            // export wizards.
            bool printPreview = this.Panes.ContentPane.Spreadsheet.PrintPreview;

            try
            {
                if (printPreview)
                {
                    this.Panes.ContentPane.Spreadsheet.PrintPreview = false;
                }

                ExportAndPrintManager exportPrintMgr = new ExportAndPrintManager(Session, this.Panes.ContentPane.ScriptManager, this.Panes.ContentPane.Spreadsheet.Callback);
                exportPrintMgr.ShowPrintWizard(reportBook);
            }
            finally
            {
                this.Panes.ContentPane.Spreadsheet.PrintPreview = printPreview;
            }
        }
        #endregion

        #region Check compatibility
        /// <summary>
        /// Checks whether the folders are compatibile for drag and drop.
        /// </summary>
        /// <param name="source">Source folder</param>
        /// <param name="target">Target folder</param>
        /// <returns>True if they are</returns>
        public bool AreCompatible(IFolder source, IFolder target)
        {
            // Moving a report folder into a folder of another type is refused if any report under
            // it is a link or a snapshot. Each rule adds one message without a level and returns
            // at the first failure.
            if (source.Type == FolderType.Report && target.Type != FolderType.Report)
            {
                if (source.AllReports.Any(report => report.Type == ReportType.ReportLink))
                {
                    Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_MoveFolder_ReportLinkIncompatible, source.LocalizedName, target.LocalizedName);
                    return false;
                }
                if (source.AllReports.Any(report => report.Type == ReportType.ReportSnapshot))
                {
                    Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_MoveFolder_ReportSnapshotIncompatible, source.LocalizedName, target.LocalizedName);
                    return false;
                }
            }
            // A stylesheet folder cannot leave stylesheet folders while any of its reports has
            // dependent reports; the message lists the dependents by name.
            if (source.Type == FolderType.Stylesheet && target.Type != FolderType.Stylesheet)
            {
                foreach (IReportBase report in source.AllReports)
                {
                    // Count() enumerates the dependent IDs; any non-zero count blocks the move.
                    IEnumerable<Guid> ids = report.DependentReports;
                    if (ids.Count() > 0)
                    {
                        Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_MoveFolder_StyleInUse, source.LocalizedName, report.LocalizedName, ResolveDependentReports(ids));
                        return false;
                    }
                }
            }
            // Moving into a stylesheet folder is refused if any report defines a variable that is
            // neither a system variable nor a system user variable.
            if (source.Type != FolderType.Stylesheet && target.Type == FolderType.Stylesheet)
            {
                foreach (IReportBase report in source.AllReports)
                {
                    if (report.ReportDefinitionContext.ReportVariables.Any(variable => !variable.IsSystemVariable && !variable.IsSystemUserVariable))
                    {
                        Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_MoveFolder_ReportWithVariables, source.LocalizedName, report.LocalizedName);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether report and folder are compatibile for drag and drop.
        /// </summary>
        /// <param name="source">Source report</param>
        /// <param name="target">Target folder</param>
        /// <returns>True if they are</returns>
        public bool AreCompatible(IReportBase source, IFolder target)
        {
            // Links and snapshots may only be dropped into report folders; both cases push the
            // same link message.
            if (source.Type == ReportType.ReportLink && target.Type != FolderType.Report)
            {
                Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_MoveReport_ReportLinkIncompatible, source.LocalizedName, target.LocalizedName);
                return false;
            }
            if (source.Type == ReportType.ReportSnapshot && target.Type != FolderType.Report)
            {
                Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_MoveReport_ReportLinkIncompatible, source.LocalizedName, target.LocalizedName);
                return false;
            }
            // A statement with dependent reports may only move into a stylesheet folder.
            if (source.Type == ReportType.Statement && target.Type != FolderType.Stylesheet)
            {
                IEnumerable<Guid> ids = source.DependentReports;
                if (ids.Count() > 0)
                {
                    Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_MoveReport_StyleInUse, source.LocalizedName, ResolveDependentReports(ids));
                    return false;
                }
            }
            // A report moving out of report folders must have no linking reports, no books using
            // it and no scheduled tasks using it. These are checked in that order, and each has
            // its own message.
            if (source.Type == ReportType.Report && target.Type != FolderType.Report)
            {
                IEnumerable<Guid> ids = source.DependentReports;
                if (ids.Count() > 0)
                {
                    Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_MoveReport_ReportLinked, source.LocalizedName, ResolveDependentReports(ids));
                    return false;
                }
                ids = source.DependentBooks;
                if (ids.Count() > 0)
                {
                    Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_MoveReport_ReportUsedInBook, source.LocalizedName, ResolveDependentBooks(ids));
                    return false;
                }
                ids = source.DependentScheduledTasks;
                if (ids.Count() > 0)
                {
                    Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_MoveReport_ReportUsedInTask, source.LocalizedName, ResolveDependentScheduledTasks(ids));
                    return false;
                }
            }
            // Anything other than a statement entering a stylesheet folder must have no
            // user-defined variables, the same rule as for whole folders.
            if (source.Type != ReportType.Statement && target.Type == FolderType.Stylesheet)
            {
                if (source.ReportDefinitionContext.ReportVariables.Any(variable => !variable.IsSystemVariable && !variable.IsSystemUserVariable))
                {
                    Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_MoveReport_ReportWithVariables, source.LocalizedName);
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region ShowPOVSettings
        /// <summary>
        /// Shows the POV setting form to adjust working POV of selected report.
        /// </summary>
        /// <param name="folder">Folder (root folder of report or null if selected item is report)</param>
        /// <param name="report">Report or null if none</param>
        /// <remarks>Either folder or reports must be specified</remarks>
        public void ShowPOVSettings(IFolder folder, IReportBase report)
        {
            // When no folder is given, the report's parent is used, so report must not be null in
            // that case.
            if (folder == null) folder = report.Parent;
            // CanAddPOV redirects to the root internally, but this local folder stays as given and
            // is what the settings form receives.
            if (CanAddPOV(folder))
            {
                // The check-out targets the root folder, recursively and with confirmation,
                // because the points of view live there.
                if (CheckOut(folder.RootFolder, true, true, false) == ActionResult.OK)
                {
                    // The form is shown modally over the main window with the originally selected
                    // folder.
                    POVSettingForm povSettingForm = new POVSettingForm(this.Session.Connection.Connection, folder);
                    povSettingForm.ShowDialog(this.Session.Application.Context.MainWindow);
                }
                else
                {
                    Messages.Error(EvroLix.Panes.Resources.Strings.Error_CheckOutForPOVs);
                }
                // The root folder's node is refreshed whether or not the check-out succeeded;
                // Refresh returns false harmlessly if the root is not in the tree.
                Refresh(folder.RootFolder);
            }
            else
            {
                Messages.Error(report != null ? EvroLix.Panes.Resources.Strings.Error_NoPOVAllowedForReport : EvroLix.Panes.Resources.Strings.Error_NoPOVAllowedForFolder);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the session for this pane.
        /// </summary>
        internal OVSession Session
        {
            // The session is always read from the owning pane's Panes.
            get { return (this.pane as ReportPane).Panes.Session; }
            set
            {
                // Assigning any value only refreshes the history flag; the assigned value is not
                // stored.
                RefreshHistoryState();
            }
        }

        /// <summary>
        /// Gets the default report engine.
        /// </summary>
        internal EngineID Engine
        {
            // Engine, EngineContext, ViewMode and Panes all read live from the pane, so they
            // follow any change made in OVPanes.
            get { return (this.pane as ReportPane).Panes.DefaultEngine; }
        }

        /// <summary>
        /// Gets the default report engine context.
        /// </summary>
        internal EngineContextID EngineContext
        {
            get { return (this.pane as ReportPane).Panes.DefaultContext; }
        }

        /// <summary>
        /// Gets the view mode.
        /// </summary>
        internal ViewMode ViewMode
        {
            get { return (this.pane as ReportPane).Panes.Mode; }
        }

        /// <summary>
        /// Gets the panes.
        /// </summary>
        internal OVPanes Panes
        {
            get { return (this.pane as ReportPane).Panes; }
        }
        #endregion

        /// <summary>
        /// Checks whether the pane object is opened in content pane.
        /// </summary>
        /// <param name="paneObject">Pane object</param>
        /// <returns>True if it is</returns>
        internal bool IsOpenedInContentPane<TInner>(ReportPaneObject<TInner> paneObject) where TInner : class
        {
            // The wrapped inner object, not the pane object, is what the content pane compares.
            return (this.pane as ReportPane).Panes.ContentPane.IsSelected(paneObject.InnerObject);
        }

        #region Provate fields
        /// <summary>
        /// Specifies whether repository supports configuration of history along with setting of permission to it.
        /// </summary>
        private static bool historyEnabled;
        #endregion

        #region Internal members

        /// <summary>
        /// Indicates whether repository supports configuration of history along with setting of permission to it. 
        /// </summary>
        internal bool IsHistoryEnabled
        {
            // historyEnabled is static, so every ReportPaneDocument instance shares one value. It
            // stays false until a refresh finds a history administration service.
            get { return historyEnabled; }
        }

        /// <summary>
        /// Refresh flag indicating whether repository supports configuration of history along with setting the permission to it.
        /// </summary>
        internal void RefreshHistoryState()
        {
            // History support is asked of the service on the underlying connection. If no such
            // service exists, the previous value of the shared flag is left unchanged.
            var historyAdmin = (pane as ReportPane).Panes.Session.Connection.Connection.Connection.Service<AlnoLix.ObjectModel.IHistoryAdministration>();
            if (historyAdmin != null)
            {
                // The answer is for the catalog from RealReporting.
                historyEnabled = historyAdmin.IsHistoryEnabled(this.Catalog);
            }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="thePane">Report pane</param>
        public ReportPaneDocument(ReportPane thePane)
            : base(thePane)
        {
        }

        /// <summary>
        /// New Item is relabelled as New Report and the pane-specific commands are registered with
        /// their texts, tooltips, icons and shortcuts. Ctrl+N is given to New Item, New Book and
        /// New Scheduled Task, and Ctrl+D to Duplicate.
        /// </summary>
        protected override void CreateCommands(ICommandCreator<ReportPaneCommands> creator)
        {
            // ModifyCommand changes an existing list view command, while every other line here
            // adds a ReportPaneCommands entry.
            creator.ModifyCommand(ListViewCommands.NewItem, EvroLix.Panes.Resources.Strings.Command_NewReport, EvroLix.Panes.Resources.Strings.Command_NewReport_Tooltip, Images.NewReport, Keys.Control | Keys.N);
            creator.AddCommand(ReportPaneCommands.AddFolder, EvroLix.Panes.Resources.Strings.Command_NewFolder, EvroLix.Panes.Resources.Strings.Command_NewFolder_Tooltip, Images.NewFolder);
            creator.AddCommand(ReportPaneCommands.AddBookFolder, EvroLix.Panes.Resources.Strings.Command_NewBookFolder, EvroLix.Panes.Resources.Strings.Command_NewBookFolder_Tooltip, Images.NewFolder);
            creator.AddCommand(ReportPaneCommands.AddBook, EvroLix.Panes.Resources.Strings.Command_NewBook, EvroLix.Panes.Resources.Strings.Command_NewBook_Tooltip, Images.NewReport, Keys.Control | Keys.N);
            creator.AddCommand(ReportPaneCommands.AddBookFromFolder, EvroLix.Panes.Resources.Strings.Command_NewBook, EvroLix.Panes.Resources.Strings.Command_NewBook_Tooltip, Images.NewReport);
            creator.AddCommand(ReportPaneCommands.AddLink, EvroLix.Panes.Resources.Strings.Command_NewLink);
            creator.AddCommand(ReportPaneCommands.AddSnapshot, EvroLix.Panes.Resources.Strings.Command_NewSnapshot);
            creator.AddCommand(ReportPaneCommands.AddScheduledTask, EvroLix.Panes.Resources.Strings.Command_NewScheduledTask, EvroLix.Panes.Resources.Strings.Command_NewScheduledTask_Tooltip, Images.NewScheduledTask, Keys.Control | Keys.N);
            creator.AddCommand(ReportPaneCommands.CheckIn, EvroLix.Panes.Resources.Strings.Command_CheckIn);
            creator.AddCommand(ReportPaneCommands.CheckInAll, EvroLix.Panes.Resources.Strings.Command_CheckInAll);
            creator.AddCommand(ReportPaneCommands.CheckOut, EvroLix.Panes.Resources.Strings.Command_CheckOut);
            creator.AddCommand(ReportPaneCommands.UndoCheckOut, EvroLix.Panes.Resources.Strings.Command_UndoCheckOut);
            creator.AddCommand(ReportPaneCommands.UndoCheckOutAll, EvroLix.Panes.Resources.Strings.Command_UndoCheckOutAll);
            creator.AddCommand(ReportPaneCommands.History, EvroLix.Panes.Resources.Strings.Command_History);
            creator.AddCommand(ReportPaneCommands.Export, EvroLix.Panes.Resources.Strings.Command_Export);
            creator.AddCommand(ReportPaneCommands.ExportPdf, EvroLix.Panes.Resources.Strings.Command_ExportPdf);
            creator.AddCommand(ReportPaneCommands.ExportXls, EvroLix.Panes.Resources.Strings.Command_ExportXls);
            creator.AddCommand(ReportPaneCommands.ExportHtml, EvroLix.Panes.Resources.Strings.Command_ExportHtml);
            creator.AddCommand(ReportPaneCommands.ExportOther, EvroLix.Panes.Resources.Strings.Command_ExportOtherFormat);
            creator.AddCommand(ReportPaneCommands.ExportWizard, EvroLix.Panes.Resources.Strings.Command_ExportWizard);
            creator.AddCommand(ReportPaneCommands.ExportContent, EvroLix.Panes.Resources.Strings.Command_ExportContent);
            creator.AddCommand(ReportPaneCommands.Import, EvroLix.Panes.Resources.Strings.Command_Import);
            creator.AddCommand(ReportPaneCommands.ImportContent, EvroLix.Panes.Resources.Strings.Command_ImportContent);
            creator.AddCommand(ReportPaneCommands.ImportREMPackage, EvroLix.Panes.Resources.Strings.Command_ImportREMPackage);
            creator.AddCommand(ReportPaneCommands.Print, EvroLix.Panes.Resources.Strings.Command_Print);
            creator.AddCommand(ReportPaneCommands.EditPointOfViews, EvroLix.Panes.Resources.Strings.Command_EditPointOfViews);
            creator.AddCommand(ReportPaneCommands.ReportLoadAction, EvroLix.Panes.Resources.Strings.Command_ReportLoadAction);
            creator.AddCommand(ReportPaneCommands.ReportParameters, EvroLix.Panes.Resources.Strings.Command_ReportParameters);
            creator.AddCommand(ReportPaneCommands.FollowLink, EvroLix.Panes.Resources.Strings.Command_FollowLink);
            creator.AddCommand(ReportPaneCommands.SaveSnapshot, EvroLix.Panes.Resources.Strings.Command_SaveSnapshot);
            creator.AddCommand(ReportPaneCommands.MergeWithStyle, EvroLix.Panes.Resources.Strings.Command_MergeWithStyle);
            creator.AddCommand(ReportPaneCommands.CopyStylesFromStyle, EvroLix.Panes.Resources.Strings.Command_CopyStylesFromStyle);
            creator.AddCommand(ReportPaneCommands.Open, EvroLix.Panes.Resources.Strings.Command_Open);
            creator.AddCommand(ReportPaneCommands.Rename, EvroLix.Panes.Resources.Strings.Command_Rename);
            creator.AddCommand(ReportPaneCommands.Permissions, EvroLix.Panes.Resources.Strings.Command_Permissions);
            creator.AddCommand(ReportPaneCommands.Properties, EvroLix.Panes.Resources.Strings.Command_Properties, EvroLix.Panes.Resources.Strings.Command_Properties_Tooltip, Images.NewProperty);
            // Settings gets an empty caption, so only its tooltip and icon identify it.
            creator.AddCommand(ReportPaneCommands.Settings, "", EvroLix.Panes.Resources.Strings.Command_Settings_Tooltip, Images.ReportListSettings);
            creator.AddCommand(ReportPaneCommands.Duplicate, EvroLix.Panes.Resources.Strings.Duplicate, Images.NewReportClone, Keys.Control | Keys.D);
        }

        /// <summary>
        /// Only Settings and the search bar are placed on the toolbar.
        /// </summary>
        protected override void RegisterToolbarCommands(ICommandRegistrator<ReportPaneCommands> register)
        {
            register.AddItem(ReportPaneCommands.Settings);
            register.AddItem(ListViewCommands.SearchBar);
        }

        /// <summary>
        /// The two UpdateCommand overrides return true for exactly the two toolbar commands
        /// registered above and false for everything else.
        /// </summary>
        protected override bool UpdateCommand(ListViewCommands command)
        {
            if (command == ListViewCommands.SearchBar) return true;
            return false;
        }

        protected override bool UpdateCommand(ReportPaneCommands command)
        {
            if (command == ReportPaneCommands.Settings) return true;
            return false;
        }

        public override void OnHelp()
        {
            this.Session.Application.Context.ApplicationHelp.Open(HelpIDs.Workspace_ReportLibrary);
        }

        /// <summary>
        /// Four commands are handled here: three are forwarded to the content pane spreadsheet as
        /// spreadsheet commands, and Settings opens the settings. Any other command returns false.
        /// </summary>
        public override bool ExecuteCommand(ReportPaneCommands command)
        {
            switch (command)
            {
                case ReportPaneCommands.ReportLoadAction:
                    this.Panes.ContentPane.Spreadsheet.HandleCommand(SpreadsheetCommands.OnLoadReport);
                    return true;
                case ReportPaneCommands.MergeWithStyle:
                    this.Panes.ContentPane.Spreadsheet.HandleCommand(SpreadsheetCommands.MergeStyleWithStyle);
                    return true;
                case ReportPaneCommands.CopyStylesFromStyle:
                    this.Panes.ContentPane.Spreadsheet.HandleCommand(SpreadsheetCommands.CopyStylesFromStyle);
                    return true;
                case ReportPaneCommands.Settings:
                    ShowSettings();
                    return true;
            }
            return false;
        }

        #region Private members
        /// <summary>
        /// Gets report catalog
        /// </summary>
        private IReportCatalog Catalog
        {
            // Catalog and Messages are resolved through Session on every access, so they follow
            // the session's current connection and application context.
            get { return Session.Connection.Connection.ReportCatalog.RealReporting; }
        }

        /// <summary>
        /// Gets messages
        /// </summary>
        private IApplicationMessages Messages
        {
            get { return Session.Application.Context.Messages; }
        }

        /// <summary>
        /// Checks whether the report has any dependents.
        /// </summary>
        /// <param name="root">Tree root</param>
        /// <param name="report">Report</param>
        /// <returns>True if it has</returns>
        private bool HasDependencies(IFolder root, IReportBase report)
        {
            IEnumerable<Guid> ids;
            // Reports, links and snapshots share the checks for books and scheduled tasks; only
            // plain reports also check linking reports. Statements check only dependent reports,
            // and any other type reports no dependencies.
            if (report.Type == ReportType.Report || report.Type == ReportType.ReportLink || report.Type == ReportType.ReportSnapshot)
            {
                if (report.Type == ReportType.Report)
                {
                    ids = report.DependentReports;
                    if (ids.Count() > 0)
                    {
                        // Dependent reports block the action only if root is null or at least one
                        // of them is not found under root. Example: deleting folder F that holds
                        // report R and a link L to R succeeds, because L is also inside F.
                        if (root == null || ids.Any(id => root.FindReport(id) == null))
                        {
                            Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_DeleteReport_LinkExists, report.LocalizedName, ResolveDependentReports(ids));
                            return true;
                        }
                    }
                }
                // Books and scheduled tasks using the report always block the action, whatever the
                // root.
                ids = report.DependentBooks;
                if (ids.Count() > 0)
                {
                    Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_DeleteReport_UsedByBook, report.LocalizedName, ResolveDependentBooks(ids));
                    return true;
                }
                ids = report.DependentScheduledTasks;
                if (ids.Count() > 0)
                {
                    Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_DeleteReport_UsedByScheduledTask, report.LocalizedName, ResolveDependentScheduledTasks(ids));
                    return true;
                }
            }
            else if (report.Type == ReportType.Statement)
            {
                // For a statement, dependent reports are resolved against the root the same way as
                // links, so reports inside the deleted subtree do not count.
                ids = report.DependentReports;
                if (ids.Count() > 0)
                {
                    if (root == null || ids.Any(id => root.FindReport(id) == null))
                    {
                        Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_DeleteStyle_UsedByReport, report.LocalizedName, ResolveDependentReports(ids));
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks whether the book has any dependents.
        /// </summary>
        /// <param name="book">Book</param>
        /// <returns>True if it has</returns>
        private bool HasDependencies(IBook book)
        {
            // For books, only scheduled tasks count as dependents, and any one of them is enough.
            IEnumerable<Guid> ids = book.DependentScheduledTasks;
            if (ids.Count() > 0)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_DeleteBook_UsedByScheduledTask, book.LocalizedName, ResolveDependentScheduledTasks(ids));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resolves dependent reports by name.
        /// </summary>
        /// <param name="ids">Report IDs</param>
        /// <returns>Comma-delimited names</returns>
        private string ResolveDependentReports(IEnumerable<Guid> ids)
        {
            // Each ID is looked up in the catalog. Missing or deleted reports are only counted,
            // never named.
            int unaccessable = 0;
            StringBuilder result = new StringBuilder();
            foreach (Guid id in ids)
            {
                IReportBase child = Catalog.FindReport(id);
                if (child != null && !child.IsDeleted)
                {
                    result.AppendFormat("{0}, ", child.LocalizedName);
                }
                else
                {
                    unaccessable++;
                }
            }
            // Example: IDs for A, B and one missing report give "A, B, " followed by the
            // unaccessible text formatted with 1; the trailing separator is removed only when
            // nothing was missing. No IDs give an empty string.
            if (unaccessable > 0)
            {
                result.AppendFormat(EvroLix.Panes.Resources.Strings.Error_UnaccessibleReports, unaccessable);
            }
            else if (result.Length > 0)
            {
                result.Remove(result.Length - 2, 2);
            }
            return result.ToString();
        }

        /// <summary>
        /// Resolves dependent book by name.
        /// </summary>
        /// <param name="ids">Book IDs</param>
        /// <returns>Comma-delimited names</returns>
        private string ResolveDependentBooks(IEnumerable<Guid> ids)
        {
            // Same naming scheme as for reports, using the catalog's book lookup and the
            // book-specific unaccessible text.
            int unaccessable = 0;
            StringBuilder result = new StringBuilder();
            foreach (Guid id in ids)
            {
                IBook child = Catalog.FindBook(id);
                if (child != null && !child.IsDeleted)
                {
                    result.AppendFormat("{0}, ", child.LocalizedName);
                }
                else
                {
                    unaccessable++;
                }
            }
            if (unaccessable > 0)
            {
                result.AppendFormat(EvroLix.Panes.Resources.Strings.Error_UnaccessibleBooks, unaccessable);
            }
            else if (result.Length > 0)
            {
                result.Remove(result.Length - 2, 2);
            }
            return result.ToString();
        }

        /// <summary>
        /// Resolves dependent scheduled task by name.
        /// </summary>
        /// <param name="ids">Scheduled task IDs</param>
        /// <returns>Comma-delimited names</returns>
        private string ResolveDependentScheduledTasks(IEnumerable<Guid> ids)
        {
            // Same naming scheme, using the scheduled task lookup and its own unaccessible text.
            int unaccessable = 0;
            StringBuilder result = new StringBuilder();
            foreach (Guid id in ids)
            {
                IScheduledTask child = Catalog.FindScheduledTask(id);
                if (child != null && !child.IsDeleted)
                {
                    result.AppendFormat("{0}, ", child.LocalizedName);
                }
                else
                {
                    unaccessable++;
                }
            }
            if (unaccessable > 0)
            {
                result.AppendFormat(EvroLix.Panes.Resources.Strings.Error_UnaccessibleScheduledTasks, unaccessable);
            }
            else if (result.Length > 0)
            {
                result.Remove(result.Length - 2, 2);
            }
            return result.ToString();
        }

        /// <summary>
        /// Opens a dialog to select a file for export.
        /// </summary>
        /// <param name="title">Title</param>
        /// <param name="filter">File filter</param>
        /// <param name="defaultName">Default name</param>
        /// <returns>Selected file or null if canceled</returns>
        private string ExportDialog(string title, string filter, string defaultName)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // The object's name is offered as the file name, with ".package" as the default
                // extension. The dialog asks before overwriting and requires an existing
                // directory.
                dialog.FileName = defaultName;
                dialog.AddExtension = true;
                dialog.DefaultExt = ".package";
                dialog.CheckPathExists = true;
                dialog.OverwritePrompt = true;
                dialog.Title = title;
                dialog.Filter = filter;
                // Any result other than OK, including closing the dialog, returns null, and every
                // caller treats null as cancel.
                if (dialog.ShowDialog(this.Session.Application.Context.MainWindow) == DialogResult.OK)
                {
                    return dialog.FileName;
                }
            }
            return null;
        }

        /// <summary>
        /// Performs export.
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="fileName">File</param>
        private void DoExport(IExport obj, string fileName)
        {
            try
            {
                string xml = null;
                // obj.Export runs under a wait cursor and returns the whole package as text. A
                // null or empty result is treated as failure, and nothing is written.
                UIHelper.WithWaitCursor(() => xml = obj.Export());
                if (!string.IsNullOrEmpty(xml))
                {
                    SaveExportResult(fileName, xml);
                }
                else
                {
                    Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_Export);
                }
            }
            catch (Exception exception)
            {
                // Exceptions from export or saving are put on the stack with the generic export
                // error, so callers can always show the stack.
                Messages.Stack.Add(exception);
                Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_Export);
            }
        }
        
        private void SaveExportResult(string fileName, string result)
        {
            try
            {
                // The file is written as UTF-8 in one call, replacing any existing file.
                UIHelper.WithWaitCursor(() => File.WriteAllText(fileName, result, Encoding.UTF8));
                // Callers clear the stack beforehand, so anything already on it came from this
                // export. An empty stack means plain success; otherwise a warning summary is
                // added.
                if (Messages.Stack.Count == 0)
                {
                    Messages.Stack.Add(MessageLevel.Information, EvroLix.Panes.Resources.Strings.Information_ExportSuccess);
                }
                else
                {
                    Messages.Stack.Add(MessageLevel.Warning, EvroLix.Panes.Resources.Strings.Warning_ExportWarnings);
                }
            }
            catch (Exception exception)
            {
                Messages.Stack.Add(exception);
                Messages.Stack.Add(EvroLix.Panes.Resources.Strings.Error_Export);
            }
        }
        #endregion

        #region Import
        /// <summary>
        /// Opens a dialog to select a file for import.
        /// </summary>
        /// <param name="title">Title</param>
        /// <param name="filter">File filter</param>
        /// <returns>Selected file or null if canceled</returns>
        private string ImportDialog(string title, string filter)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // A single existing file must be picked; cancelling returns null, which callers
                // turn into Canceled.
                dialog.Title = title;
                dialog.Filter = filter;
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                dialog.Multiselect = false;
                if (dialog.ShowDialog(this.Session.Application.Context.MainWindow) == DialogResult.OK)
                {
                    return dialog.FileName;
                }
            }
            return null;
        }

        /// <summary>
        /// Performs import.
        /// </summary>
        /// <param name="importer">Importer</param>
        /// <param name="file">File to import</param>
        private ActionResult DoImport(IPackageImporter importer, string file)
        {
            // result starts as Error, so an exception from the importer leads to the error dialog
            // after the exception has been added to the stack.
            ActionResult result = ActionResult.Error;
            // The wait cursor is set by hand and the saved cursor is restored in finally, even on
            // failure.
            Cursor saveCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                result = importer.ImportPackageFromFile(file);
            }
            catch (Exception exception)
            {
                Messages.Stack.Add(exception);
            }
            finally
            {
                Cursor.Current = saveCursor;
            }
            // OK shows success and Error shows the import error. Other results, such as Canceled,
            // return silently.
            if (result == ActionResult.OK)
            {
                Messages.Information(EvroLix.Panes.Resources.Strings.Information_ImportPackageSuccess);
            }
            else if (result == ActionResult.Error)
            {
                Messages.Error(EvroLix.Panes.Resources.Strings.Error_ImportPackage);
            }
            return result;
        }

        /// <summary>
        /// Checks whether can import into a folder.
        /// </summary>
        /// <param name="parent">Folder</param>
        /// <returns>True if can</returns>
        private ActionResult CanImportFolder(IExportImport<IRepositoryObject> parent)
        {
            // The importer passes its parent in the general export/import type, and it is cast
            // back to a report folder. Import needs Create on the folder's subfolder collection
            // and no check-out by another user.
            IFolder folder = parent as IFolder;
            if ((folder.Folders.Permission & CollectionPermissionAccess.Create) != CollectionPermissionAccess.Create) return ActionResult.Error;
            if (folder.CheckStatus == CheckStatus.OutOther) return ActionResult.Error;
            if ((folder.Folders.Permission & CollectionPermissionAccess.Create) != CollectionPermissionAccess.Create) return ActionResult.Error;
            // The final answer is a non-recursive check-out with confirmation and without an error
            // dialog, so its OK, Canceled or Error becomes the importer's verdict.
            return CheckOut(folder, false, true, false);
        }

        /// <summary>
        /// Checks whether can import into a book folder.
        /// </summary>
        /// <param name="parent">Book folder</param>
        /// <returns>True if can</returns>
        private ActionResult CanImportBookFolder(IExportImport<IRepositoryObject> parent)
        {
            // Same checks as for report folders, applied to a book folder and its subfolder
            // collection.
            IBookFolder folder = parent as IBookFolder;
            if ((folder.Folders.Permission & CollectionPermissionAccess.Create) != CollectionPermissionAccess.Create) return ActionResult.Error;
            if (folder.CheckStatus == CheckStatus.OutOther) return ActionResult.Error;
            if ((folder.Folders.Permission & CollectionPermissionAccess.Create) != CollectionPermissionAccess.Create) return ActionResult.Error;
            return CheckOut(folder, false, true, false);
        }

        /// <summary>
        /// Checks whether can import into a task group.
        /// </summary>
        /// <param name="parent">Folder</param>
        /// <returns>True if can</returns>
        private ActionResult CanImportTasks(IExportImport<IRepositoryObject> parent)
        {
            IScheduledTasks scheduledTasks = parent as IScheduledTasks;
            // Task groups need only the Create bit on the collection; nothing is checked out.
            if ((scheduledTasks.Permission & CollectionPermissionAccess.Create) != CollectionPermissionAccess.Create) return ActionResult.Error;
            return ActionResult.OK;
        }
        #endregion

        #region Undo check out of folder/book
        /// <summary>
        /// Checks whether can undo check out recursively.
        /// </summary>
        /// <param name="folder">Folder</param>
        /// <param name="root">Tree root</param>
        /// <returns>True if can</returns>
        private bool CanUndoCheckOut(IFolder folder, IFolder root)
        {
            // Every subfolder and report is visited depth-first with the same root, and the first
            // refusal ends the walk.
            foreach (IFolder childFolder in folder.Folders)
            {
                if (!CanUndoCheckOut(childFolder, root)) return false;
            }
            foreach (IReportBase childReport in folder.Reports)
            {
                if (!CanUndoCheckOut(childReport, root)) return false;
            }
            return true;
        }

        /// <summary>
        /// Checks object can be undone.
        /// </summary>
        /// <param name="report">Report</param>
        /// <param name="root">Tree root</param>
        /// <returns>True if can be</returns>
        private bool CanUndoCheckOut(IReportBase report, IFolder root)
        {
            // Objects that already exist in the repository can always be undone; only new ones are
            // tested for dependents, since undoing them removes them.
            if (!report.IsNew) return true;
            if (HasDependencies(root, report)) return false;
            return true;
        }

        /// <summary>
        /// Checks whether can undo check out recursively.
        /// </summary>
        /// <param name="folder">Book folder</param>
        /// <returns>True if can</returns>
        private bool CanUndoCheckOut(IBookFolder folder)
        {
            // The book tree is walked the same way as report folders, but without a root.
            foreach (IBookFolder childFolder in folder.Folders)
            {
                if (!CanUndoCheckOut(childFolder)) return false;
            }
            foreach (IBook childBook in folder.Books)
            {
                if (!CanUndoCheckOut(childBook)) return false;
            }
            return true;
        }

        /// <summary>
        /// Checks object can be undone.
        /// </summary>
        /// <param name="book">Book</param>
        /// <returns>True if can be</returns>
        private bool CanUndoCheckOut(IBook book)
        {
            // A new book blocks the undo only when scheduled tasks use it.
            if (!book.IsNew) return true;
            if (HasDependencies(book)) return false;
            return true;
        }
        #endregion

        #region CheckInInternal/CheckOutInternal/UndoCheckOutInternal
        /// <summary>
        /// Checks out object.
        /// </summary>
        /// <param name="checkable">Checkable object</param>
        /// <param name="name">Object name</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <param name="showError">Ask how to handle error (if specified ask, the parameter is ignored)</param>
        /// <returns>Action result</returns>
        private ActionResult CheckOutInternal(ICheckableParent checkable, string name, bool recursive, bool ask, bool showError)
        {
            // The dialog appears only when ask is true and the catalog setting still asks. The
            // user may change recursion there, and ticking do-not-show-again turns the setting off
            // for later calls.
            if (ask && Catalog.Settings.AskForCheckOut)
            {
                CheckOperationForm dialog = new CheckOperationForm(CheckOperation.CheckOut, name, true);
                dialog.Recursive = recursive;
                if (dialog.ShowDialog(this.Session.Application.Context.MainWindow) == DialogResult.Cancel) return ActionResult.Canceled;
                Catalog.Settings.AskForCheckOut = !dialog.DoNotShowAgain;
                recursive = dialog.Recursive;
            }
            // Recursive and single check-outs read different statuses: CheckStatusRecursive covers
            // the subtree, CheckStatus only the object itself.
            if (recursive)
            {
                // Already checked out by the current user means nothing to do, and OK is returned
                // without calling CheckOut.
                if (checkable.CheckStatusRecursive == CheckStatus.OutIn) return ActionResult.OK;
                // The OutOther bits are tested rather than equality, so a combined subtree status
                // that includes another user's check-out is refused as well.
                if ((checkable.CheckStatusRecursive & CheckStatus.OutOther) == CheckStatus.OutOther)
                {
                    Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOutOtherRecursive, name);
                    // The specific reason always goes on the stack. showError only decides whether
                    // the general error is shown now as a dialog or queued for the caller.
                    if (showError)
                    {
                        Messages.Error(EvroLix.Panes.Resources.Strings.Error_CheckOut, name);
                    }
                    else
                    {
                        Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOut, name);
                    }
                    return ActionResult.Error;
                }
            }
            else
            {
                if (checkable.CheckStatus == CheckStatus.OutIn) return ActionResult.OK;
                if (checkable.CheckStatus == CheckStatus.OutOther)
                {
                    Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOutOther, name, checkable.CheckedOutBy);
                    if (showError)
                    {
                        Messages.Error(EvroLix.Panes.Resources.Strings.Error_CheckOut, name);
                    }
                    else
                    {
                        Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOut, name);
                    }
                    return ActionResult.Error;
                }
            }
            try
            {
                // A false return and an exception both end in the same general check-out error
                // below; an exception is added to the stack first.
                if (checkable.CheckOut(recursive))
                {
                    return ActionResult.OK;
                }
            }
            catch (Exception exception)
            {
                Messages.Stack.Add(exception);
            }
            if (showError)
            {
                Messages.Error(EvroLix.Panes.Resources.Strings.Error_CheckOut, name);
            }
            else
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOut, name);
            }
            return ActionResult.Error;
        }

        /// <summary>
        /// Checks out entry.
        /// </summary>
        /// <param name="checkable">Entry</param>
        /// <param name="name">Object name</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <param name="showError">Ask how to handle error (if specified ask, the parameter is ignored)</param>
        /// <returns>Action result</returns>
        private ActionResult CheckOutInternal(ICheckable checkable, string name, bool ask, bool showError)
        {
            if (ask && Catalog.Settings.AskForCheckOut)
            {
                // This starts false, because the branch runs only while AskForCheckOut is true.
                // The question may set it, and the setting is updated from it whatever the answer.
                bool doNotShowAgain = !Catalog.Settings.AskForCheckOut;
                QuestionResult answer = Messages.Question(QuestionButtons.YesNo, EvroLix.Panes.Resources.Strings.Question_CheckOut, ref doNotShowAgain, name);
                Catalog.Settings.AskForCheckOut = !doNotShowAgain;
                if (answer == QuestionResult.No) return ActionResult.Canceled;
            }
            // The status is tested after the question, so a user may confirm a check-out that then
            // turns out to be already done and returns OK.
            if (checkable.CheckStatus == CheckStatus.OutIn) return ActionResult.OK;
            if (checkable.CheckStatus == CheckStatus.OutOther)
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOutOther, name, checkable.CheckedOutBy);
                if (showError)
                {
                    Messages.Error(EvroLix.Panes.Resources.Strings.Error_CheckOut, name);
                }
                else
                {
                    Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOut, name);
                }
                return ActionResult.Error;
            }
            try
            {
                // Single objects use the parameterless CheckOut, with the same failure handling as
                // the recursive overload.
                if (checkable.CheckOut())
                {
                    return ActionResult.OK;
                }
            }
            catch (Exception exception)
            {
                Messages.Stack.Add(exception);
            }
            if (showError)
            {
                Messages.Error(EvroLix.Panes.Resources.Strings.Error_CheckOut, name);
            }
            else
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckOut, name);
            }
            return ActionResult.Error;
        }

        /// <summary>
        /// Checks in object.
        /// </summary>
        /// <param name="checkable">Checkable object</param>
        /// <param name="name">Object name</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <returns>Action result</returns>
        private ActionResult CheckInInternal(ICheckableParent checkable, string name, bool recursive, bool ask)
        {
            // Without a dialog, the check-in keeps no check-out, uses no comment and keeps the
            // requested recursion.
            bool keepCheckedOut = false;
            string checkInComment = null;
            if (ask && Catalog.Settings.AskForCheckIn)
            {
                CheckOperationForm dialog = new CheckOperationForm(CheckOperation.CheckIn, name, true);
                dialog.Recursive = recursive;
                if (dialog.ShowDialog(this.Session.Application.Context.MainWindow) == DialogResult.Cancel) return ActionResult.Canceled;
                recursive = dialog.Recursive;
                keepCheckedOut = dialog.KeepCheckedOut;
                Catalog.Settings.AskForCheckIn = !dialog.DoNotShowAgain;
                checkInComment = dialog.CheckInComment;
            }
            // An object under a parent that is new cannot be checked in; this skips straight to
            // the error with the parent-is-new reason.
            if (!checkable.HasNewParent)
            {
                if (recursive)
                {
                    // Already checked in, for the subtree or the object depending on recursion,
                    // returns OK without contacting the repository.
                    if (checkable.CheckStatusRecursive == CheckStatus.In) return ActionResult.OK;
                }
                else
                {
                    if (checkable.CheckStatus == CheckStatus.In) return ActionResult.OK;
                }
                try
                {
                    // When the user chose to keep the object checked out, it is checked out again
                    // right after a successful check-in. If that second step fails, the whole
                    // operation reports an error even though the check-in happened.
                    if (checkable.CheckIn(recursive, checkInComment))
                    {
                        if (keepCheckedOut)
                        {
                            if (checkable.CheckOut(recursive))
                            {
                                return ActionResult.OK;
                            }
                        }
                        else
                        {
                            return ActionResult.OK;
                        }
                    }
                }
                catch (Exception exception)
                {
                    Messages.Stack.Add(exception);
                }
            }
            else
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckIn_ParentIsNew);
            }
            // Every failure path ends with the general check-in error as a dialog; unlike
            // check-out, no showError switch exists.
            Messages.Error(EvroLix.Panes.Resources.Strings.Error_CheckIn, name);
            return ActionResult.Error;
        }

        /// <summary>
        /// Checks in object.
        /// </summary>
        /// <param name="checkable">Checkable object</param>
        /// <param name="name">Object name</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <returns>Action result</returns>
        private ActionResult CheckInInternal(ICheckable checkable, string name, bool ask)
        {
            bool keepCheckedOut = false;
            string checkInComment = null;
            if (ask && Catalog.Settings.AskForCheckIn)
            {
                // The dialog is created without the recursion option because a single object has
                // no subtree.
                CheckOperationForm dialog = new CheckOperationForm(CheckOperation.CheckIn, name, false);
                if (dialog.ShowDialog(this.Session.Application.Context.MainWindow) == DialogResult.Cancel) return ActionResult.Canceled;
                keepCheckedOut = dialog.KeepCheckedOut;
                Catalog.Settings.AskForCheckIn = !dialog.DoNotShowAgain;
                checkInComment = dialog.CheckInComment;
            }
            // Here the status is tested before HasNewParent, so an already checked-in object
            // returns OK even under a new parent.
            if (checkable.CheckStatus == CheckStatus.In) return ActionResult.OK;
            if (!checkable.HasNewParent)
            {
                try
                {
                    if (checkable.CheckIn(checkInComment))
                    {
                        if (keepCheckedOut)
                        {
                            if (checkable.CheckOut())
                            {
                                return ActionResult.OK;
                            }
                        }
                        else
                        {
                            return ActionResult.OK;
                        }
                    }
                }
                catch (Exception exception)
                {
                    Messages.Stack.Add(exception);
                }
            }
            else
            {
                Messages.Stack.Add(MessageLevel.Error, EvroLix.Panes.Resources.Strings.Error_CheckIn_ParentIsNew);
            }
            Messages.Error(EvroLix.Panes.Resources.Strings.Error_CheckIn, name);
            return ActionResult.Error;
        }

        /// <summary>
        /// Undoes check out of object.
        /// </summary>
        /// <param name="checkable">Checkable object</param>
        /// <param name="name">Object name</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <param name="checkNewObjects">Object checker to check whether can be undone</param>
        /// <returns>Action result</returns>
        private ActionResult UndoCheckOutInternal(ICheckableParent checkable, string name, bool recursive, bool ask, Func<ICheckableParent, bool> checkNewObjects)
        {
            // For parents the dialog may change recursion. The follow-up question below appears
            // only if the setting still asks after the dialog closes.
            if (ask && Catalog.Settings.AskForUndoCheckOut)
            {
                CheckOperationForm dialog = new CheckOperationForm(CheckOperation.UndoCheckOut, name, true);
                dialog.Recursive = recursive;
                if (dialog.ShowDialog(this.Session.Application.Context.MainWindow) == DialogResult.Cancel) return ActionResult.Canceled;
                recursive = dialog.Recursive;
                Catalog.Settings.AskForUndoCheckOut = !dialog.DoNotShowAgain;
            }
            if (recursive)
            {
                // Example: a user who ticked do-not-show-again in the dialog gets no second
                // question, because AskForUndoCheckOut is already false.
                if (ask && Catalog.Settings.AskForUndoCheckOut)
                {
                    bool doNotShowAgain = !Catalog.Settings.AskForUndoCheckOut;
                    QuestionResult result = Messages.Question(QuestionButtons.YesNo, EvroLix.Panes.Resources.Strings.Question_UndoCheckOutRecursive, ref doNotShowAgain);
                    Catalog.Settings.AskForUndoCheckOut = !doNotShowAgain;
                    if (result == QuestionResult.No) return ActionResult.Canceled;
                }
                // A subtree that is fully checked in needs no undo and returns OK before any check
                // for new objects.
                if (checkable.CheckStatusRecursive == CheckStatus.In) return ActionResult.OK;
                // New objects inside the subtree get an extra confirmation, since undoing the
                // check-out is what discards them.
                if (checkable.ContainsNewObjects)
                {
                    if (Messages.Question(QuestionButtons.YesNo, EvroLix.Panes.Resources.Strings.Question_UndoCheckOut_NewObjects, name) == QuestionResult.No) return ActionResult.Canceled;
                }
            }
            else
            {
                if (ask && Catalog.Settings.AskForUndoCheckOut)
                {
                    bool doNotShowAgain = !Catalog.Settings.AskForUndoCheckOut;
                    QuestionResult result = Messages.Question(QuestionButtons.YesNo, EvroLix.Panes.Resources.Strings.Question_UndoCheckOut, ref doNotShowAgain);
                    Catalog.Settings.AskForUndoCheckOut = !doNotShowAgain;
                    if (result == QuestionResult.No) return ActionResult.Canceled;
                }
                if (checkable.CheckStatus == CheckStatus.In) return ActionResult.OK;
                // Without recursion, only the object itself being new triggers the extra
                // confirmation.
                if (checkable.IsNew)
                {
                    if (Messages.Question(QuestionButtons.YesNo, EvroLix.Panes.Resources.Strings.Question_UndoCheckOut_NewObject, name) == QuestionResult.No) return ActionResult.Canceled;
                }
            }
            // The caller's checker decides whether dependents allow discarding the new objects. A
            // false result skips the repository call and shows the undo error; the checker's
            // reasons are already on the stack.
            if (checkNewObjects(checkable))
            {
                try
                {
                    if (checkable.UndoCheckOut(recursive))
                    {
                        return ActionResult.OK;
                    }
                }
                catch (Exception exception)
                {
                    Messages.Stack.Add(exception);
                }
            }
            // Refusal by the checker, a false UndoCheckOut and an exception all end in this one
            // error dialog.
            Messages.Error(EvroLix.Panes.Resources.Strings.Error_UndoCheckOut, name);
            return ActionResult.Error;
        }

        /// <summary>
        /// Undoes check out of object.
        /// </summary>
        /// <param name="checkable">Checkable object</param>
        /// <param name="name">Object name</param>
        /// <param name="ask">Ask for confirmation</param>
        /// <param name="checkNewObjects">Object checker to check whether can be undone</param>
        /// <returns>Action result</returns>
        private ActionResult UndoCheckOutInternal(ICheckable checkable, string name, bool ask, Func<ICheckable, bool> checkNewObjects)
        {
            // Single objects get only the yes/no question, and its do-not-show-again choice
            // updates the catalog setting right away.
            if (ask && Catalog.Settings.AskForUndoCheckOut)
            {
                bool doNotShowAgain = !Catalog.Settings.AskForUndoCheckOut;
                QuestionResult result = Messages.Question(QuestionButtons.YesNo, EvroLix.Panes.Resources.Strings.Question_UndoCheckOut, ref doNotShowAgain);
                Catalog.Settings.AskForUndoCheckOut = !doNotShowAgain;
                if (result == QuestionResult.No) return ActionResult.Canceled;
            }
            // An object that is already checked in returns OK before the new-object confirmation
            // and the checker run.
            if (checkable.CheckStatus == CheckStatus.In) return ActionResult.OK;
            // A new object is confirmed separately, because undoing its check-out removes it.
            if (checkable.IsNew)
            {
                if (Messages.Question(QuestionButtons.YesNo, EvroLix.Panes.Resources.Strings.Question_UndoCheckOut_NewObject, name) == QuestionResult.No) return ActionResult.Canceled;
            }
            // The checker receives the object itself; the public overloads ignore it and test the
            // captured report or book instead.
            if (checkNewObjects(checkable))
            {
                try
                {
                    if (checkable.UndoCheckOut())
                    {
                        return ActionResult.OK;
                    }
                }
                catch (Exception exception)
                {
                    Messages.Stack.Add(exception);
                }
            }
            Messages.Error(EvroLix.Panes.Resources.Strings.Error_UndoCheckOut, name);
            return ActionResult.Error;
        }
        #endregion
    }
    #endregion
}
