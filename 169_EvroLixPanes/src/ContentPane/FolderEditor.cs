/*
 * Edits a folder in the content pane by stacking two full-size children in one area: a
 * ReportPaneTasks list, shown by default, and a PovEditor for designing the point-of-view layout.
 * Only one of them is visible at a time. StartPovLayout and EndPovLayout swap them and start or
 * end the PovEditor's design mode. Clipboard commands, dirty state and saving go to the PovEditor.
 * Setting ReadOnly to false first checks the folder out when it is not yet checked, while Load,
 * Discard and Clear end any open design session without asking to save.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using QuateTo.Controls;
using AlnoLix.ObjectModel;
using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.Panes.ReportPane;
using EvroLix.Panes.Resources;
using EltaNor.Common;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.OlapObjectModel;
using IFolder = EltaNor.ObjectModel.bridaLor.IFolder;

namespace EvroLix.Panes.ContentPane
{
    internal class FolderEditor : Control, IEditor
    {
        private ContentPane parent;
        private ReportPaneTasks tasks;
        private PovEditor pov;

        /// <summary>
        /// Both children are docked Fill in the same container, so visibility alone decides which
        /// one the user sees; the PovEditor starts hidden.
        /// </summary>
        public FolderEditor(ContentPane pane)
        {
            this.parent = pane;

            this.tasks = new ReportPaneTasks(pane.Panes);
            tasks.Visible = true;
            tasks.Dock = DockStyle.Fill; 
            this.Controls.Add(tasks);

            this.pov = new PovEditor(this);
            pov.Visible = false;
            pov.Dock = DockStyle.Fill;
            this.Controls.Add(pov);
        }

        #region IEditor IMplementation

        public System.Windows.Forms.Control Control
        {
            get { return this; }
        }

        public bool IsDirty
        {
            get
            {
                // Only the PovEditor can hold edits, so the editor is clean whenever the task list
                // is showing.
                if (!pov.Visible)
                {
                    return false;
                }
                return pov.IsDirty;

            }
        }


        public bool ReadOnly
        {
            // Reads as writable only while the PovEditor is shown and in design mode; in the task
            // view it is always read-only.
            get { return !pov.Visible || !pov.IsDesignMode; }
            set
            {
                // Making the folder writable depends on its check status. A checked-in folder
                // leaves the setter without opening the layout. A folder not yet checked is
                // checked out through the report pane's document, and the selection is then
                // refreshed. Any other status goes straight on to the layout.
                if (!value)
                {
                    IFolder folder = Object.Value<IFolder>();

                    if (folder.CheckStatus == CheckStatus.CheckedIn)
                        return;

                    if (folder.CheckStatus == CheckStatus.NotChecked)
                    {
                        // Any result other than OK, such as a cancel, leaves the editor in the
                        // task view.
                        if (this.parent.Panes.ReportPane.Document.CheckOut(folder, false, true, true) != ActionResult.OK)
                        {
                            // check out or at least canceled, return
                            return;
                        }
                        parent.Panes.ReportPane.RefreshSelection(false);
                    }
                }

                if (value)
                {
                    // Ending here may prompt to save; the result is ignored, so choosing Abort
                    // keeps the design session open.
                    this.EndPovLayout(false);   
                }
                else
                {
                    this.StartPovLayout();
                }
            }
        }

        public IEditorObject Object { get; private set; }

        public event EventHandler<EventArgs> GotDirty;

        public bool Load(IEditorObject editorObject, object initValue = null)
        {
            // A design session left over from the previous object is closed without a prompt,
            // dropping its unsaved layout changes, before the new folder is loaded into both
            // children.
            if (this.pov.IsDesignMode)
            {
                EndPovLayout(true);
            }

            this.Object = editorObject;
            IFolder folder = editorObject.Value<IFolder>();

            this.tasks.Load(this.Object, null);
            this.pov.Load(folder);
            
            return true;
        }

        public ActionResult Save(bool explicitSave)
        {
            // Saves the PovEditor whichever view is showing; the task list has nothing to save.
            if (!this.pov.Save())
            {
                return ActionResult.Failed;
            }
            return ActionResult.OK;
        }

        public void Discard()
        {
            if (this.pov.IsDesignMode)
            {
                EndPovLayout(true);
            }
        }


        public void Clear()
        {
            this.Object = null;
            // Ends design without prompting, then empties the PovEditor and blanks the task list
            // caption.
            if (this.pov.IsDesignMode)
            {
                EndPovLayout(true);
            }
            this.pov.Clear();
            this.tasks.Label = string.Empty;
        }



        public void Copy()
        {
            // Clipboard commands are handed to the PovEditor's design toolbar handlers.
            this.pov.OnDesignCommand(PovToolbarCommands.Copy);
        }

        public void Cut()
        {
            this.pov.OnDesignCommand(PovToolbarCommands.Cut);
        }

        public void Paste()
        {
            this.pov.OnDesignCommand(PovToolbarCommands.Paste);
        }

        public void Undo() { }

        public void Redo() { }



        public void UpdateCopy(IUpdateCommandHandler handler)
        {
            // Enabled only while the PovEditor is shown, is in design mode and reports the command
            // as available; in the task view Copy, Cut and Paste stay disabled.
            handler.SetEnable(this.pov.Visible && pov.IsDesignMode && this.pov.UpdateDesignCommand(PovToolbarCommands.Copy));
        }

        public void UpdateCut(IUpdateCommandHandler handler)
        {
            handler.SetEnable(this.pov.Visible && pov.IsDesignMode && this.pov.UpdateDesignCommand(PovToolbarCommands.Cut));
        }

        public void UpdatePaste(IUpdateCommandHandler handler)
        {
            handler.SetEnable(this.pov.Visible && pov.IsDesignMode && this.pov.UpdateDesignCommand(PovToolbarCommands.Paste));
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
            // The task list caption is built from the object's name, so a rename reloads it.
            if (property == "Name")
            {
                this.tasks.Load(this.Object, null);
            }
        }


        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Children are nulled after disposal, so members that reach pov or tasks must not
                // be used afterwards.
                pov.Dispose();
                pov = null;

                tasks.Dispose();
                tasks = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gives children such as the PovEditor, which receives this editor, access to the owning
        /// content pane's panes.
        /// </summary>
        internal OVPanes Panes
        {
            get { return this.parent.Panes; }
        }


        internal void StartPovLayout()
        {
            // Calling this while already designing does nothing.
            if (pov.IsDesignMode)
            {
                return;
            }
            tasks.Visible = false;
            pov.Visible = true;
            pov.StartDesign();
        }

        internal bool EndPovLayout(bool suppressDirty)
        {
            if (!pov.IsDesignMode)
            {
                return true;
            }

            // With unsaved changes and no suppression, asks Yes/No/Abort. Yes saves and stays in
            // design if saving fails. No goes on and drops the changes. Abort keeps the session
            // open. Every path that stays in design returns false.
            if (!suppressDirty && pov.IsDirty)
            {
                QuestionResult result = parent.Panes.Session.Application.Context.Messages.Question(QuestionButtons.YesNoAbort, Resources.Strings.Question_SavePovLayout);
                if (result == QuestionResult.Yes)
                {
                    if (!this.pov.Save())
                    {
                        return false;
                    }
                }

                if (result == QuestionResult.Abort)
                {
                    return false;
                }
            }


            // The PovEditor can refuse to leave design mode, in which case the visible pane does
            // not change.
            if (!pov.EndDesign())
            {
                return false;
            }
            pov.Visible = false;
            tasks.Visible = true;

            return true;
        }

        // Temporary fix for CS0067, make compiler happy
        private void Happy() { GotDirty(this, EventArgs.Empty); }
    }
}
