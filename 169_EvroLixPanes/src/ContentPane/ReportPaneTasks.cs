/*
 * Shows a fixed list of folder and catalog tasks and runs the clicked one against the report
 * pane's current selection. It implements IEditor so it can sit in the same editor slot, but it is
 * never dirty, always read-only, saves nothing and keeps all clipboard, undo and redo commands
 * disabled. Load stores the object, picks a catalog or folder caption, and asks the report pane
 * which tasks apply, hiding the rest.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.Panes.ReportPane;
using EvroLix.Panes.Resources;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.OlapObjectModel;
using IReportCatalog = EltaNor.ObjectModel.bridaLor.IReportCatalog;

namespace EvroLix.Panes.ContentPane
{
    internal class ReportPaneTasks : TaskPane, IEditor
    {
        /// <summary>
        /// Eight tasks are added once here; Load only toggles their visibility and never changes
        /// the list itself.
        /// </summary>
        public ReportPaneTasks(OVPanes panes)
        {
            _panes = panes;

            Tasks.AddTask(new TaskItem(Strings.TaskPane_Print, (int)Images.Print));
            Tasks.AddTask(new TaskItem(Strings.TaskPane_Export, (int)Images.Export));
            Tasks.AddTask(new TaskItem(Strings.TaskPane_Import, (int)Images.Import));
            Tasks.AddTask(new TaskItem(Strings.TaskPane_ExportContent, (int)Images.ExportContent));
            Tasks.AddTask(new TaskItem(Strings.TaskPane_ImportContent, (int)Images.ImportContent));
            Tasks.AddTask(new TaskItem(Strings.TaskPane_History, (int)Images.History));
            Tasks.AddTask(new TaskItem(Strings.TaskPane_PointOfViews, (int)Images.PointOfView));
            Tasks.AddTask(new TaskItem(Strings.TaskPane_Permissions, (int)Images.Permissions));
        }


        #region IEditor


        public System.Windows.Forms.Control Control
        {
            get { return this; }
        }

        public bool IsDirty
        {
            get { return false; }
        }

        public bool ReadOnly
        {
            get { return true; }
            // Writes are ignored, so this pane cannot be made editable.
            set {}
        }

       
        public IEditorObject Object { get; private set; }


        public event EventHandler<EventArgs> GotDirty;

        public bool Load(IEditorObject editorObject, object initValue = null)
        {
            this.Object = editorObject;

            // An object that resolves to a report catalog gets the catalog caption. Anything else,
            // including a plain folder, gets the folder caption. Both captions are filled with the
            // object's name.
            IReportCatalog catalog = editorObject.Value<IReportCatalog>();
            if (catalog != null)
                this.Label = String.Format(Strings.TaskPane_CatalogCaption, editorObject.Name);
            else
                this.Label = String.Format(Strings.TaskPane_FolderCaption, editorObject.Name);
            // Runs on each load because which tasks apply depends on the report pane's current
            // selection.
            UpdateTasks();

            return true;
        }


        public ActionResult Save(bool explicitSave)
        {
            return ActionResult.OK;
        }


        public void Discard()
        {
        }

        public void Clear()
        {
            // Visibility of the tasks is left as it was; only the stored object and the caption
            // are reset.
            this.Object = null;
            Label = String.Empty;
        }

        public void Copy() { }
        public void Cut() { }
        public void Paste() { }
        public void Undo() { }
        public void Redo() { }



        public void UpdateCopy(IUpdateCommandHandler handler)
        {
            handler.SetEnable(false);
        }

        public void UpdateCut(IUpdateCommandHandler handler)
        {
            handler.SetEnable(false);
        }

        public void UpdatePaste(IUpdateCommandHandler handler)
        {
            handler.SetEnable(false);
        }

        public void UpdateUndo(IUpdateCommandHandler handler)
        {
            handler.SetEnable(false);
        }

        public void UpdateRedo(IUpdateCommandHandler handler)
        {
            handler.SetEnable(false);
        }

        /// <summary>
        /// Wird aufgerufen, um einen Hilfe-Dialog anzuzeigen
        /// </summary>
        public void OnHelp()
        {
        }

        public void OnObjectPropertyChanged(string property, object value)
        {
        }

        #endregion

        protected override void OnTaskExecuted(TaskExecutedEventArgs e)
        {
            try
            {
                // The item's Command value is cast to a report pane command and handled for
                // whatever is selected in the report pane, not for Object.
                _panes.ReportPane.HandleCommandForSelection((ReportPaneCommands)e.ClickedItem.Command);
            }
            catch (System.Exception ex)
            {
                // Any exception from the command is pushed onto the message stack and a generic
                // error is shown, so a failing task does not escape the task pane; the base
                // handler still runs afterwards.
                _panes.Messages.Stack.Add(ex);
                _panes.Messages.Error(Resources.Strings.TaskPane_Exception);
            }

            base.OnTaskExecuted(e);
        }


        private void UpdateTasks()
        {
            foreach (TaskItem item in Tasks)
            {
                // A task is visible only while the report pane reports its command as available
                // for the current selection.
                item.Visible = _panes.ReportPane.UpdateCommandForSelection((ReportPaneCommands)item.Command); 
            }
        }

        private OVPanes _panes;

        // Temporary fix for CS0067, make compiler happy
        private void MakeCompilerHappy()
        {
            if (this.GotDirty != null)
                this.GotDirty(this, EventArgs.Empty);
        }

    }
}
