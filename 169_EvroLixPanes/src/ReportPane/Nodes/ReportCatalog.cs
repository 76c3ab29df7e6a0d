/*
 * Presents a session's report catalog as the root node of a report pane tree, showing the
 * connection name, the catalog description and a database icon, with one Folder child per Standard
 * folder. For designer users it registers check-in, undo-checkout, export/import and permission
 * commands. UpdateCommand enables them from the catalog's recursive check status and permission
 * flags, and ExecuteCommand runs them. After a successful action, ExecuteCommand refreshes this
 * node, and after an import it also refreshes the database and utility panes. The check helpers
 * can prompt the user first, and they report both failed calls and exceptions as errors.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using EltaNor.Forms;
using EltaNor.Panes;
using AlnoLix.ObjectModel;
using QuateTo.Controls;
using QuateTo.Tools;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using IReportCatalog = EltaNor.ObjectModel.bridaLor.IReportCatalog;
using Permission = AlnoLix.ObjectModel.ObjectPermissionAccess;
using QuaneRaControls;
using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.Panes.Resources;

namespace EvroLix.Panes.ReportPane.Nodes
{
    internal class ReportCatalog : ReportPaneObject<IReportCatalog>
    {
        /// <summary>
        /// The base class receives the RealReporting object of the connection's ReportCatalog, and
        /// that object is the inner catalog used by every member below.
        /// </summary>
        public ReportCatalog(OVSession appSession)
            : base(appSession.Connection.Connection.ReportCatalog.RealReporting)
        {
        }

        protected override Enum PaneObjectType
        {
            get { return ReportPaneObjectType.Catalog; }
        }

        protected override string GetNodeText()
        {
            return this.Document.Session.Connection.Connection.Name;
        }

        protected override string GetNodeTooltip()
        {
            return this.inner.Description;
        }

        protected override Images GetNodeIcon(IconType icon)
        {
            // The icon argument is ignored, so the node shows the same image whatever icon type is
            // requested.
            return Images.Database;
        }

        protected override IEnumerator<ITreeItemData> GetChildren()
        {
            // Only report folders become child nodes; folders of any other FolderType are
            // hidden in this pane.
            foreach (var f in this.inner.Folders.Where(f => f.Type == FolderType.Standard))
                yield return new Folder(f);
        }


        #region Menu commands

        protected override bool CanCopy()
        {
            return false;
        }

        protected override bool OnRefreshNode()
        {
            this.inner.Refresh();
            return true; // refresh children
        }

        protected override void RegisterMenuCommands(ICommandRegistrator<ReportPaneCommands> register)
        {
            // Returning early also skips the base registration, so non-designer users get no menu
            // items from this node at all.
            if (!this.Document.Session.IsDesignerUser)
                return;

            register.BeginSubMenu(Strings.Command_Check);
            register.AddItem(ReportPaneCommands.CheckInAll);
            register.AddItem(ReportPaneCommands.UndoCheckOutAll);
            register.EndSubMenu();

            register.BeginSubMenu(Strings.Command_ExportImport);
            register.AddItem(ReportPaneCommands.ExportContent);
            register.AddItem(ReportPaneCommands.ImportContent);
            register.EndSubMenu();

            register.AddSeparator();
            register.AddItem(ReportPaneCommands.Permissions);

            // Items from the base class are added after the separator and the Permissions item.
            base.RegisterMenuCommands(register);
        }

        protected override void RegisterToolbarCommands(ICommandRegistrator<ReportPaneCommands> register)
        {
            // As with the menu, non-designer users get no toolbar items, including none from the
            // base class.
            if (!this.Document.Session.IsDesignerUser)
                return;

            base.RegisterToolbarCommands(register);
        }

        protected override bool UpdateCommand(ReportPaneCommands command)
        {
            switch (command)
            {
                case ReportPaneCommands.CheckInAll:
                    // The masked comparison is true only when every bit of CheckStatus.Checked is
                    // present in the recursive status, not just some of them.
                    return (this.inner.CheckStatusRecursive & CheckStatus.Checked) == CheckStatus.Checked;

                case ReportPaneCommands.UndoCheckOutAll:
                    return (this.inner.CheckStatusRecursive & CheckStatus.Checked) == CheckStatus.Checked;

                case ReportPaneCommands.ExportContent:
                case ReportPaneCommands.ImportContent:
                    return this.Document.Session.IsDesignerUser;

                case ReportPaneCommands.Permissions:
                    // The catalog must not have the New status, and its permission value must
                    // contain all the Manage bits.
                    return this.inner.CheckStatus != CheckStatus.New && (this.inner.Permission & Permission.Manage) == Permission.Manage;

                default:
                    return base.UpdateCommand(command);
            }
        }

        protected override bool ExecuteCommand(ReportPaneCommands command)
        {
            ActionResult r;

            switch (command)
            {
                // Each handled case returns true whatever the outcome, because the helpers report
                // their own failures to the user.
                case ReportPaneCommands.CheckInAll:
                    this.CheckInAll(true);
                    return true;

                case ReportPaneCommands.UndoCheckOutAll:
                    r = this.UndoCheckOutAll(true);
                    if (r == ActionResult.OK)
                        this.Refresh(true);
                    return true;

                case ReportPaneCommands.ExportContent:
                    this.Document.ExportContent();
                    return true;

                case ReportPaneCommands.ImportContent:
                    r = this.Document.ImportContent();
                    if (r == ActionResult.OK)
                    {
                        this.Refresh(true);
                        // Only a successful import refreshes this node and the other two panes;
                        // any other result leaves all three unchanged.
                        this.Document.Panes.DatabasePane.RefreshAll();
                        this.Document.Panes.UtilityPane.RefreshAll();
                    }
                    return true;

                case ReportPaneCommands.Permissions:
                    // The dialog gets the connection's ReportCatalog itself rather than the inner
                    // RealReporting object, and the using block disposes the form after it closes.
                    using (var f = new ManagePermissionsForm(this.Document.Session.Connection.Connection, this.Document.Session.Connection.Connection.ReportCatalog))
                    {
                        if (f.ShowDialog(this.Document.Session.Application.Context.MainWindow) == DialogResult.OK)
                            this.Refresh(true);
                    }
                    return true;

                default:
                    return base.ExecuteCommand(command);
            }
        }
        #endregion


        #region Exposed methods

        internal void Reload()
        {
            // Gives other code in the assembly a way to trigger the same Refresh(true) that the
            // commands use.
            this.Refresh(true);
        }

        #endregion


        #region CheckIn/UndoCheckOut

        private ActionResult CheckInAll(bool showMessage)
        {
            // The comment stays null when the prompt is turned off, so the check-in goes ahead
            // without a comment.
            string c = null;
            if (this.inner.Settings.AskForCheckIn)
            {
                using (var f = new CheckOperationForm(CheckOperation.CheckIn, this.inner))
                {
                    if (f.ShowDialog(this.Document.Session.Application.Context.MainWindow) == DialogResult.Cancel)
                        return ActionResult.UserCancel;

                    // Ticking the box turns off AskForCheckIn, so later check-ins skip the dialog
                    // and pass a null comment.
                    this.inner.Settings.AskForCheckIn = !f.DoNotShowAgain;
                    c = f.CheckInComment;
                }
            }

            try
            {
                // A false return and a thrown exception both fall through to the same error
                // reporting below; the exception is first added to the message stack.
                if (this.inner.CheckIn(true, c))
                    return ActionResult.OK;
            }
            catch (Exception ex)
            {
                this.Messages.Stack.Add(ex);
            }

            // With showMessage true the user sees an error message; otherwise the error is only
            // added to the message stack at Error level.
            if (showMessage)
                this.Messages.Error(Strings.Error_CheckInAll);
            else
                this.Messages.Stack.Add(MessageLevel.Error, Strings.Error_CheckInAll);
            return ActionResult.Error;
        }

        private ActionResult UndoCheckOutAll(bool showMessage)
        {
            // There are two separate prompts: the general confirmation when settings ask for it,
            // then a warning naming the catalog when it holds new objects. A No to either one
            // cancels before anything is undone.
            if (this.inner.Settings.AskForUndoCheckOut &&
                this.Messages.Question(Strings.Question_UndoCheckOutRecursive) == QuestionResult.No)
                return ActionResult.UserCancel;

            if (this.inner.ContainsNewObjects && 
                this.Messages.Question(Strings.Question_UndoCheckOut_NewObjects, this.inner.UniqueName) == QuestionResult.No)
                return ActionResult.UserCancel;

            try
            {
                // As with check-in, a false return or an exception ends in the error handling
                // below.
                if (this.inner.UndoCheckOut(true))
                    return ActionResult.OK;
            }
            catch (Exception ex)
            {
                this.Messages.Stack.Add(ex);
            }

            if (showMessage)
                this.Messages.Error(Strings.Error_UndoCheckOutAll);
            else
                this.Messages.Stack.Add(MessageLevel.Error, Strings.Error_UndoCheckOutAll);
            return ActionResult.Error;
        }
        #endregion
    }
}
