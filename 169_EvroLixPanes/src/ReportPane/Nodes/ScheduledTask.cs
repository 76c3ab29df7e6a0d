/*
 * Represents one scheduled task as a leaf node in the report pane tree, taking its text, tooltip
 * and sort order from the wrapped IScheduledTask. Edits made through the node, by inline rename or
 * the rename dialog, call Update with _suspendUpdateHandler set, so an Updated event raised during
 * that call is ignored, and the node then reports the change itself. Adding and duplicating depend
 * on the parent ScheduledTasks node, while delete, cut and rename depend on the task's
 * permissions. Duplication works by exporting the task and importing the package into the same
 * catalog. The Updated subscription made in the constructor is removed when the node is deleted.
 */
using System;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.ObjectModel;
using ObjectAccess = AlnoLix.ObjectModel.ObjectPermissionAccess;
using QuaneRaControls;
using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.Forms.Reporting;
using EvroLix.Panes.Resources;
using EvroLix.Utilities;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Panes;

namespace EvroLix.Panes.ReportPane.Nodes
{
    class ScheduledTask : ReportPaneObject<IScheduledTask>
    {
        /// <summary>
        /// True only while this node's own Update call runs; OnTaskUpdated returns early during
        /// that time.
        /// </summary>
        private bool _suspendUpdateHandler;

        public ScheduledTask(IScheduledTask task): base(task)
        {
            task.Updated += new EventHandler<EventArgs>(OnTaskUpdated);
        }

        protected override System.Enum PaneObjectType
        {
            get { return ReportPaneObjectType.ScheduledTask; }
        }

        protected override string GetNodeText()
        {
            return inner.LocalizedName;
        }

        protected override string GetNodeTooltip()
        {
            return inner.Description;
        }

        protected override Images GetNodeIcon(IconType icon)
        {
            return Images.ScheduledTask;
        }

        protected override bool CanHaveChildren()
        {
            return false;
        }

        protected override System.Collections.Generic.IEnumerator<ITreeItemData> GetChildren()
        {
            return null; // Leaf node
        }

        /// <summary>
        /// Orders sibling scheduled tasks by localized name using a culture-sensitive
        /// string.Compare; any other node type compares as equal.
        /// </summary>
        protected override int Compare(PaneObject<ReportPaneDocument, ReportPaneCommands> other)
        {
            ScheduledTask otherTask = other as ScheduledTask;

            if (otherTask != null)
            {
                return string.Compare(inner.LocalizedName, otherTask.inner.LocalizedName);
            }

            // Default
            return 0;
        }

        protected override bool CanAddNode(ref bool showMessage)
        {
            showMessage = false;
            // Adding is allowed only when the parent ScheduledTasks node permits a new task; no
            // message is shown either way.
            return (Parent as ScheduledTasks).CanAddTask();
        }

        protected override bool DoAddNode(ref ITreeItemData data, ref ITreeNodeExt2 parent, ref bool showMessage)
        {
            // Redirects the add to this node's parent in the tree, so a new task appears as a
            // sibling rather than under this leaf.
            parent = treeNode.Parent as ITreeNodeExt2;
            return true;
        }

        protected override bool CanDuplicateNode(ref bool showMessage)
        {
            // Duplicating is gated like adding, because it also creates a task in the same
            // collection.
            return CanAddNode(ref showMessage);
        }

        protected override bool DoDuplicateNode(ref ITreeItemData data, ref ITreeNodeExt2 parent, ref bool showMessage)
        {
            // Pending changes in the content pane must be handled first; otherwise the duplicate
            // is dropped without a further message.
            if (!Document.Panes.ContentPane.CheckForSaving(inner))
            {
                showMessage = false;
                return false;
            }

            PackageImporter<IScheduledTasks> packageImporter =
                new ScheduledTaskPackageImporter(Document.Session, this.inner.Catalog.ScheduledTasks, null, true);

            // The copy is made by exporting this task and importing the package into the catalog's
            // scheduled tasks; only an OK result counts as success.
            return packageImporter.ImportPackage(inner.Export()) == ActionResult.OK;
        }

        protected override void OnNodeDuplicated(ITreeNodeExt2 node)
        {
        }

        protected override bool CanDeleteNode(ref bool showMessage)
        {
            // Without delete permission, the node refuses silently and leaves showMessage
            // unchanged.
            if (!inner.Permission.HasFlag(ObjectAccess.Delete)) { return false; }

            if (showMessage)
            {
                // When confirmation is requested, any answer other than Yes cancels the delete and
                // clears showMessage.
                if (Messages.Question(Strings.Question_DeleteScheduledTask, inner.LocalizedName) != QuestionResult.Yes)
                {
                    showMessage = false;
                    return false;
                }
            }

            return true;
        }

        protected override bool DoDeleteNode(ref bool recursive)
        {
            // A scheduled task has no children, so nothing is deleted recursively.
            recursive = false;
            return inner.Delete();
        }

        protected override void OnNodeDeleted()
        {
            // Removing a new delegate instance works because delegates compare by target and
            // method, so this detaches the handler added in the constructor.
            inner.Updated -= new EventHandler<EventArgs>(OnTaskUpdated);

            if (Parent != null)
            {
                (Parent as ScheduledTasks).RemoveOtherNode(inner);
            }
        }

        protected override bool OnNodeEditing()
        {
            if (!inner.Permission.HasFlag(ObjectAccess.Modify))
            {
                return false;
            }

            return true;
        }

        protected override bool OnValidateNodeChange(ref string value)
        {
            // The new name is set before Update. If Update throws, the flag is still reset in
            // finally and the exception leaves this method.
            inner.LocalizedName = value;

            try
            {
                _suspendUpdateHandler = true;
                inner.Update();
            }
            finally
            {
                _suspendUpdateHandler = false;
            }

            ActiveObjectChanged();

            return true;
        }

        protected override bool OnRefreshNode()
        {
            try
            {
                // Refresh errors are swallowed; whether the node stays depends only on IsDeleted
                // afterwards.
                inner.Refresh();
            }
            catch
            {
            }

            return !inner.IsDeleted;
        }

        protected override bool CanCopy()
        {
            return true;
        }

        protected override System.Windows.Forms.IDataObject DoCopy()
        {
            DataObject result = new DataObject();
            // Places the exported task on the data object under the scheduled-task format name.
            result.SetData(ScheduledTaskFormatName, inner.Export());

            return result;
        }

        protected override bool CanCut()
        {
            // Cut removes the source task, so it needs the same delete permission as Delete.
            if (!inner.Permission.HasFlag(ObjectAccess.Delete))
            {
                return false;
            }

            return true;
        }

        void OnTaskUpdated(object sender, EventArgs e)
        {
            if (_suspendUpdateHandler)
            {
                return;
            }

            // Updates raised outside the node's own saves refresh the node texts before announcing
            // that the active object changed.
            RefreshTexts();
            ActiveObjectChanged();
        }

        protected override void RegisterMenuCommands(ICommandRegistrator<ReportPaneCommands> register)
        {
            register.AddItem(ReportPaneCommands.Open);
            register.AddSeparator();

            register.BeginSubMenu(Strings.Command_ExportImport);

            register.AddItem(ReportPaneCommands.Export);

            register.EndSubMenu();

            register.AddSeparator();

            register.AddItem(ListViewCommands.Cut);
            register.AddItem(ListViewCommands.Copy);
            register.AddItem(ReportPaneCommands.Duplicate);

            register.AddSeparator();

            register.AddItem(ReportPaneCommands.Rename);
            register.AddItem(ListViewCommands.Delete);

            base.RegisterMenuCommands(register);
        }

        protected override void RegisterToolbarCommands(ICommandRegistrator<ReportPaneCommands> register)
        {
            // Non-designer users get no toolbar commands from this node or its base.
            if (!Document.Session.IsDesignerUser)
            {
                return;
            }

            base.RegisterToolbarCommands(register);
        }

        protected override bool UpdateCommand(ReportPaneCommands command)
        {
            bool allowedToModify = inner.Permission.HasFlag(ObjectAccess.Modify);
            bool showMessage = false;

            switch (command)
            {
                case ReportPaneCommands.Duplicate: return CanDuplicateNode(ref showMessage);
                // Open is enabled only when the pane is set to open content on a single click.
                case ReportPaneCommands.Open: return Document.Session.Connection.Connection.ReportCatalog.RealReporting.Settings.ReportPaneSelectionMode == ContentOpenMode.SingleClick;
                case ReportPaneCommands.Export: return true;
                // Rename depends only on modify permission, while Export is always enabled.
                case ReportPaneCommands.Rename: return allowedToModify;

                default: return base.UpdateCommand(command);
            }
        }

        protected override bool ExecuteCommand(ReportPaneCommands command)
        {
            switch (command)
            {
                case ReportPaneCommands.Duplicate:
                    {
                        InvokeDuplicateOperation();
                        return true;
                    }

                case ReportPaneCommands.Open:
                    {
                        OpenActiveObject();
                        return true;
                    }

                case ReportPaneCommands.Export:
                    {
                        Document.Export(inner);
                        return true;
                    }

                case ReportPaneCommands.Rename:
                    {
                        using (RenameForm renameDlg = new RenameForm(Document.Session.Connection.Connection))
                        {
                            renameDlg.Id = inner.ID.ToString();
                            // The unique name field is disabled, so the dialog handles only the
                            // localized name and description.
                            renameDlg.UniqueNameDisabled = true;

                            if (inner.LocalizedDescription == null)
                            {
                                inner.Description = inner.Description;
                            }

                            renameDlg.SetLocalizedNameAndDescription(inner.Name, inner.LocalizedDescription);

                            if (renameDlg.ShowDialog(Document.Session.Application.Context.MainWindow) == DialogResult.OK)
                            {
                                bool changed = false;

                                // Either update call returning true is enough to save, and both
                                // calls always run regardless of the first one's result.
                                if (renameDlg.UpdateLocalizedName(inner.Name))
                                {
                                    changed = true;
                                }

                                if (renameDlg.UpdateLocalizedDescription(inner.LocalizedDescription))
                                {
                                    changed = true;
                                }

                                if (changed)
                                {
                                    try
                                    {
                                        // Saves with the update handler suppressed, then signals
                                        // the change once itself.
                                        _suspendUpdateHandler = true;
                                        inner.Update();
                                    }
                                    finally
                                    {
                                        _suspendUpdateHandler = false;
                                    }

                                    ActiveObjectChanged();
                                }
                            }
                        }

                        // The command counts as handled even when the dialog is cancelled or
                        // nothing changed.
                        return true;
                    }

                default: return base.ExecuteCommand(command);
            }
        }
    }
}
