using System;
using System.Windows.Forms;
using System.Linq;
using EvroLix.Panes.Resources;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Common;
using EltaNor.Controls;
using QuateTo.Controls;
using QuateTo.Resources;
using EvroLix.Application;
using QuateTo.Tools;
using ZalneZa.Common.UserInterface.Controls;

namespace EvroLix.Panes.ContentPane
{
    /// <summary>
    /// The Point of View editor GUI control.
    /// </summary>
    /// <remarks>
    /// The point of view component is a GUI component that provide means to specify default selections
    /// over lists. Due to the complex nature of the component, and its close binding to the onVision layout, 
    /// and Olap cube implementations via COM, the persistent layout of the object is to be considered to be
    /// implemented at the UI level of the application.
    /// </remarks>
    internal class PovEditor : PointOfViewBase
    {
        /// <summary>
        /// Creates a new instance of the <see cref="PovEditor"/> type.
        /// </summary>
        public PovEditor(FolderEditor folderEditor)
            : base(folderEditor.Panes.Session)
        {
            // Click events only refresh command states, and only while in design mode.
            editor = folderEditor;
            pov.ClickEvent += OnMouseClick;

            // Layout toolbar
            ToolbarBuilder builder = new ToolbarBuilder();
            // Every button is tagged with its command; UpdateDesignCommands enables only tagged
            // items, so separators are left alone.
            povToolbar = builder.CreateToolbar(this, ImageManager.Singleton.ImageList, OnPovToolbarCommand);
            builder.AddButton(PovToolbarCommands.Close, (int)Images.EN_Undo, Strings.Command_Pov_Close_Tooltip);
            builder.AddSeparator();
            builder.AddButton(PovToolbarCommands.NewContainer, (int)Images.EN_NodeUnknown, Strings.Command_Pov_NewContainer_Tooltip);
            builder.AddButton(PovToolbarCommands.NewName, (int)Images.EN_NodeNames, Strings.Command_Pov_NewName_Tooltip);
            builder.AddButton(PovToolbarCommands.NewList, (int)Images.EN_NodeList, Strings.Command_Pov_NewList_Tooltip);
            builder.AddButton(PovToolbarCommands.NewText, (int)Images.EN_NodeNames, Strings.Command_Pov_NewText_Tooltip);
            builder.AddButton(PovToolbarCommands.NewImage, (int)Images.EN_NodePicture, Strings.Command_Pov_NewImage_Tooltip);
            builder.AddSeparator();
            builder.AddButton(PovToolbarCommands.Cut, (int)Images.EN_EditCut, Strings.Command_Pov_Cut_Tooltip);
            builder.AddButton(PovToolbarCommands.Copy, (int)Images.EN_EditCopy, Strings.Command_Pov_Copy_Tooltip);
            builder.AddButton(PovToolbarCommands.Paste, (int)Images.EN_EditPaste, Strings.Command_Pov_Paste_Tooltip);
            builder.AddSeparator();
            // The trailing true flag is passed only for UseGrid, which toggles on each press.
            builder.AddButton(PovToolbarCommands.UseGrid, (int)Images.EN_ViewGridLines, Strings.Command_Pov_UseGrid_Tooltip, true);
            builder.AddSeparator();
            builder.AddButton(PovToolbarCommands.Delete, (int)Images.EN_Delete, Strings.Command_Pov_Delete_Tooltip);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are removed before the base disposes the native control and the
                // toolbar.
                pov.ClickEvent -= OnMouseClick;
                povToolbar.ItemClicked -= OnPovToolbarCommand;
                povToolbar.Dispose();
                povToolbar = null;
            }
            base.Dispose(disposing);
        }

        #region Properties

        /// <summary>
        /// Determines whether the POV is in design layout mode or not.
        /// </summary>
        public bool IsDesignMode
        {
            // The native control reports design mode as an int; 1 means design.
            get { return pov.DesignMode == 1; }
        }

        /// <summary>
        /// Determines whether the POV layout has changed since it was last saved or not.
        /// </summary>
        public bool IsDirty
        {
            get { return pov.Dirty; }
        }
        #endregion

        #region Actions

        /// <summary>
        /// Loads the POV from the specified folder.
        /// </summary>
        public override bool Load(IFolder folder)
        {
            // The folder is stored even if loading fails; Save and StartDesign use it afterwards.
            this.folder = folder;
            return base.Load(folder);
        }

        /// <summary>
        /// Saves the current POV layout to the given folder.
        /// </summary>
        public bool Save()
        {
            // Needs Load(IFolder) to have been called first, otherwise folder is null.
            if (pov.Save(folder.ID.ToString()) == false)
            {
                editor.Panes.Session.Application.Context.Messages.Error(Strings.Error_SavePovLayout, folder.LocalizedName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Changes the POV to design mode.
        /// </summary>
        public void StartDesign()
        {
            // The layout is reloaded from the folder before design mode starts; if that fails the
            // control stays out of design mode.
            if (pov.Load(folder.ID.ToString()))
            {
                pov.DesignMode = 1;
                UpdateDesignCommands();
            }
            else
                editor.Panes.Session.Application.Context.Messages.Error(Strings.Error_LoadPovLayout, folder.LocalizedName);            
        }

        /// <summary>
        /// Ends the design mode.
        /// </summary>
        public bool EndDesign()
        {
            // Always returns true whatever the native control does.
            pov.EndEditing();
            return true;
        }
        #endregion

        #region Design commands

        /// <summary>
        /// Save has no toolbar button, so it is reached only through direct calls.
        /// </summary>
        public void OnDesignCommand(PovToolbarCommands command)
        {
            switch (command)
            {
                case PovToolbarCommands.Cut:
                    pov.Cut();
                    break;

                case PovToolbarCommands.Copy:
                    pov.Copy();
                    break;

                case PovToolbarCommands.Paste:
                    pov.Paste();
                    break;

                case PovToolbarCommands.Delete:
                    pov.Delete();
                    break;

                case PovToolbarCommands.NewContainer:
                    pov.AddPovContainer();
                    break;

                case PovToolbarCommands.NewName:
                    pov.AddPovName();
                    break;

                case PovToolbarCommands.NewList:
                    pov.AddPovList();
                    break;

                case PovToolbarCommands.NewText:
                    pov.AddTextObject();
                    break;

                case PovToolbarCommands.NewImage:
                    pov.AddGraficObject();
                    break;

                case PovToolbarCommands.UseGrid:
                    pov.UseGrid = !pov.UseGrid;
                    break;
                
                case PovToolbarCommands.Save:
                    Save();
                    break;

                case PovToolbarCommands.Close:
                    // Close passes false to the editor's EndPovLayout.
                    editor.EndPovLayout(false);
                    break;
            }
        }

        public bool UpdateDesignCommand(PovToolbarCommands command)
        {
            switch (command)
            {
                case PovToolbarCommands.NewName:
                case PovToolbarCommands.NewText:
                case PovToolbarCommands.NewImage:
                case PovToolbarCommands.Cut:
                case PovToolbarCommands.Copy:
                case PovToolbarCommands.Delete:
                    return pov.IsPovContainerSelected;
                case PovToolbarCommands.NewList:
                    // A list can be added only to a selected container that holds no list objects
                    // yet.
                    return pov.IsPovContainerSelected && pov.GetCurNumListObjects() == 0;
                case PovToolbarCommands.Paste:
                    // The native call returns -1 (COM true) when something can be pasted.
                    return pov.IsPasteAvailable() == -1;
                case PovToolbarCommands.Save:
                case PovToolbarCommands.NewContainer:
                case PovToolbarCommands.UseGrid:
                case PovToolbarCommands.Close:
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        private void OnMouseClick(object sender, EventArgs e)
        {
            // Outside design mode the toolbar states are left unchanged.
            if (pov.DesignMode != 1)
                return;
            UpdateDesignCommands();
        }

        // Fires when a toolbar command executes
        private void OnPovToolbarCommand(object sender, ToolStripItemClickedEventArgs e)
        {
            OnDesignCommand((PovToolbarCommands)e.ClickedItem.Tag);
        }

        private void UpdateDesignCommands()
        {
            // Each tagged button is re-enabled from its command's current rule.
            foreach(var item in from i in povToolbar.Items.Cast<ToolStripItem>() where i.Tag != null select i)
                item.Enabled = UpdateDesignCommand((PovToolbarCommands)item.Tag);
        }

        private FolderEditor editor;
        private ToolStrip povToolbar;
        private IFolder folder;
    }
}
