using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using EltaNor.Controls;
using QuaneRaControls;
using QuateTo.Controls;
using EvroLix.SpreadsheetDialogs.Resources;

namespace EvroLix.SpreadsheetDialogs
{
    partial class HyperblockGeneralTabControl :UserControl
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HyperblockGeneralTabControl));
            this.comboBoxDrillDownLevel = new System.Windows.Forms.ComboBox();
            this.checkBoxIndentText = new System.Windows.Forms.CheckBox();
            this.checkBoxBeginExpandAtLevel = new System.Windows.Forms.CheckBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.olapBrowser = new EltaNor.Controls.OlapBrowserComboBox();
            this.listContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextListDesigner = new System.Windows.Forms.ToolStripMenuItem();
            this.contextCopyToLocal = new System.Windows.Forms.ToolStripMenuItem();
            this.contextDisconnectPickList = new System.Windows.Forms.ToolStripMenuItem();
            this.label4 = new System.Windows.Forms.Label();
            this.panelCells = new System.Windows.Forms.Panel();
            this.toolStripOutputs = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDown = new System.Windows.Forms.ToolStripButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.listViewHypOutputs = new QuaneRaControls.ListViewTree();
            this.listDocTreeHypOutputs = new QuaneRaControls.ListDocTree();
            this.panelList = new System.Windows.Forms.Panel();
            this.toolStripList = new System.Windows.Forms.ToolStrip();
            this.toolListDesigner = new System.Windows.Forms.ToolStripButton();
            this.toolCopyToLocal = new System.Windows.Forms.ToolStripButton();
            this.toolDisconnectPickList = new System.Windows.Forms.ToolStripButton();
            this.groupBox1.SuspendLayout();
            this.listContextMenu.SuspendLayout();
            this.panelCells.SuspendLayout();
            this.toolStripOutputs.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panelList.SuspendLayout();
            this.toolStripList.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxDrillDownLevel
            // 
            resources.ApplyResources(this.comboBoxDrillDownLevel, "comboBoxDrillDownLevel");
            this.comboBoxDrillDownLevel.Name = "comboBoxDrillDownLevel";
            this.comboBoxDrillDownLevel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxDrillDownLevel_KeyDown);
            this.comboBoxDrillDownLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxDrillDownLevel_KeyPress);
            this.comboBoxDrillDownLevel.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxDrillDownLevel_Validating);
            // 
            // checkBoxIndentText
            // 
            resources.ApplyResources(this.checkBoxIndentText, "checkBoxIndentText");
            this.checkBoxIndentText.Name = "checkBoxIndentText";
            this.checkBoxIndentText.UseVisualStyleBackColor = true;
            this.checkBoxIndentText.CheckedChanged += new System.EventHandler(this.checkBoxIndentText_CheckedChanged);
            // 
            // checkBoxBeginExpandAtLevel
            // 
            resources.ApplyResources(this.checkBoxBeginExpandAtLevel, "checkBoxBeginExpandAtLevel");
            this.checkBoxBeginExpandAtLevel.Name = "checkBoxBeginExpandAtLevel";
            this.checkBoxBeginExpandAtLevel.UseVisualStyleBackColor = true;
            this.checkBoxBeginExpandAtLevel.CheckedChanged += new System.EventHandler(this.checkBoxBeginExpandAtLevel_CheckedChanged);
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.olapBrowser);
            this.groupBox1.Controls.Add(this.checkBoxBeginExpandAtLevel);
            this.groupBox1.Controls.Add(this.comboBoxDrillDownLevel);
            this.groupBox1.Controls.Add(this.checkBoxIndentText);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // olapBrowser
            // 
            this.olapBrowser.CheckboxSelectionMode = false;
            this.olapBrowser.ContextMenuStrip = this.listContextMenu;
            this.olapBrowser.CustomDataObject = null;
            resources.ApplyResources(this.olapBrowser, "olapBrowser");
            this.olapBrowser.Name = "olapBrowser";
            this.olapBrowser.SelectedText = "";
            // 
            // listContextMenu
            // 
            this.listContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextListDesigner,
            this.contextCopyToLocal,
            this.contextDisconnectPickList});
            this.listContextMenu.Name = "listContextMenu";
            resources.ApplyResources(this.listContextMenu, "listContextMenu");
            this.listContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.listContextMenu_Opening);
            // 
            // contextListDesigner
            // 
            this.contextListDesigner.Name = "contextListDesigner";
            resources.ApplyResources(this.contextListDesigner, "contextListDesigner");
            this.contextListDesigner.Click += new System.EventHandler(this.contextListDesigner_Click);
            // 
            // contextCopyToLocal
            // 
            this.contextCopyToLocal.Name = "contextCopyToLocal";
            resources.ApplyResources(this.contextCopyToLocal, "contextCopyToLocal");
            this.contextCopyToLocal.Click += new System.EventHandler(this.contextCopyToLocal_Click);
            // 
            // contextDisconnectPickList
            // 
            this.contextDisconnectPickList.Name = "contextDisconnectPickList";
            resources.ApplyResources(this.contextDisconnectPickList, "contextDisconnectPickList");
            this.contextDisconnectPickList.Click += new System.EventHandler(this.contextDisconnectPickList_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // panelCells
            // 
            this.panelCells.Controls.Add(this.toolStripOutputs);
            this.panelCells.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.panelCells, "panelCells");
            this.panelCells.Name = "panelCells";
            // 
            // toolStripOutputs
            // 
            this.toolStripOutputs.AllowMerge = false;
            resources.ApplyResources(this.toolStripOutputs, "toolStripOutputs");
            this.toolStripOutputs.CanOverflow = false;
            this.toolStripOutputs.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripOutputs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNew,
            this.toolStripButtonEdit,
            this.toolStripButtonDelete,
            this.toolStripButtonUp,
            this.toolStripButtonDown});
            this.toolStripOutputs.Name = "toolStripOutputs";
            this.toolStripOutputs.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // toolStripButtonNew
            // 
            this.toolStripButtonNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonNew, "toolStripButtonNew");
            this.toolStripButtonNew.Name = "toolStripButtonNew";
            this.toolStripButtonNew.Click += new System.EventHandler(this.toolStripButtonNew_Click);
            // 
            // toolStripButtonEdit
            // 
            this.toolStripButtonEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonEdit, "toolStripButtonEdit");
            this.toolStripButtonEdit.Name = "toolStripButtonEdit";
            this.toolStripButtonEdit.Click += new System.EventHandler(this.toolStripButtonEdit_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonDelete, "toolStripButtonDelete");
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // toolStripButtonUp
            // 
            this.toolStripButtonUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonUp, "toolStripButtonUp");
            this.toolStripButtonUp.Name = "toolStripButtonUp";
            this.toolStripButtonUp.Click += new System.EventHandler(this.toolStripButtonUp_Click);
            // 
            // toolStripButtonDown
            // 
            this.toolStripButtonDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonDown, "toolStripButtonDown");
            this.toolStripButtonDown.Name = "toolStripButtonDown";
            this.toolStripButtonDown.Click += new System.EventHandler(this.toolStripButtonDown_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.listViewHypOutputs);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // listViewHypOutputs
            // 
            this.listViewHypOutputs.Caption = false;
            this.listViewHypOutputs.Header = true;
            this.listViewHypOutputs.HelpIcons = false;
            this.listViewHypOutputs.Indent = 0;
            resources.ApplyResources(this.listViewHypOutputs, "listViewHypOutputs");
            this.listViewHypOutputs.Name = "listViewHypOutputs";
            this.listViewHypOutputs.NodeEdited += new System.EventHandler<QuaneRaControls.ListControlTreeEventArgs>(this.listViewHypOutputs_NodeEdited);
            this.listViewHypOutputs.ButtonSubControlClick += new System.EventHandler<QuaneRaControls.ListControlTreeEventArgs>(this.listViewHypOutputs_ButtonSubControlClick);
            this.listViewHypOutputs.SelectionChanging += new System.EventHandler<QuaneRaControls.ListControlCancelEventArgs>(this.listViewHypOutputs_SelectionChanging);
            this.listViewHypOutputs.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.listViewHypOutputs_SelectionChanged);
            this.listViewHypOutputs.DoubleClick += new System.EventHandler(this.listViewHypOutputs_DoubleClick);
            this.listViewHypOutputs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewHypOutputs_KeyDown);
            // 
            // listDocTreeHypOutputs
            // 
            this.listDocTreeHypOutputs.ContinueEditWhenInvalidate = false;
            this.listDocTreeHypOutputs.DataBufferSize = -1;
            this.listDocTreeHypOutputs.NodeEditMode = QuaneRaControls.EditMode.ClipboardCopy;
            this.listDocTreeHypOutputs.ShowChildrensOfInvisibleNode = false;
            this.listDocTreeHypOutputs.SortingComparer = null;
            // 
            // panelList
            // 
            this.panelList.Controls.Add(this.toolStripList);
            this.panelList.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panelList, "panelList");
            this.panelList.Name = "panelList";
            // 
            // toolStripList
            // 
            this.toolStripList.AllowMerge = false;
            resources.ApplyResources(this.toolStripList, "toolStripList");
            this.toolStripList.CanOverflow = false;
            this.toolStripList.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolListDesigner,
            this.toolCopyToLocal,
            this.toolDisconnectPickList});
            this.toolStripList.Name = "toolStripList";
            this.toolStripList.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // toolListDesigner
            // 
            this.toolListDesigner.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolListDesigner, "toolListDesigner");
            this.toolListDesigner.Name = "toolListDesigner";
            this.toolListDesigner.Click += new System.EventHandler(this.toolListDesigner_Click);
            // 
            // toolCopyToLocal
            // 
            this.toolCopyToLocal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolCopyToLocal, "toolCopyToLocal");
            this.toolCopyToLocal.Name = "toolCopyToLocal";
            this.toolCopyToLocal.Click += new System.EventHandler(this.toolCopyToLocal_Click);
            // 
            // toolDisconnectPickList
            // 
            this.toolDisconnectPickList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolDisconnectPickList, "toolDisconnectPickList");
            this.toolDisconnectPickList.Name = "toolDisconnectPickList";
            this.toolDisconnectPickList.Click += new System.EventHandler(this.toolDisconnectPickList_Click);
            // 
            // HyperblockGeneralTabControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panelList);
            this.Controls.Add(this.panelCells);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Name = "HyperblockGeneralTabControl";
            resources.ApplyResources(this, "$this");
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.listContextMenu.ResumeLayout(false);
            this.panelCells.ResumeLayout(false);
            this.toolStripOutputs.ResumeLayout(false);
            this.toolStripOutputs.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.panelList.ResumeLayout(false);
            this.toolStripList.ResumeLayout(false);
            this.toolStripList.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
