/*
 * Shows a dialog where the user moves entries from a tree of choices into an ordered selection
 * list, or, in single-select mode, picks one entry directly in the tree. The caller passes a flat
 * list of ListPickerNode items, and UpdateFromChoices turns their Level values into tree nesting
 * and rebuilds the selection list from their SelectedIndex values. Each tree node's Tag is the
 * item's index in that list, which the button and tree handlers use to reach the item. An item's
 * SelectedIndex is kept equal to its row in the selection list, or -1 when it is not chosen.
 * Handlers finish with AdjustControlState so the buttons match the current tree and list state.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Ixritra.PM.Windows.Forms
{
	public class ListPicker: System.Windows.Forms.Form
	{
        /// <summary>
        /// Both buttons close the dialog through their DialogResult values (OK and Cancel) and are
        /// set as AcceptButton and CancelButton, so Enter and Escape trigger them without any click
        /// handler.
        /// </summary>
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        
        private System.Windows.Forms.Panel panelSelections;
        private System.Windows.Forms.Button cmdAdd;
        private System.Windows.Forms.Button cmdRemove;
        private System.Windows.Forms.Button cmdRemoveAll;
        /// <summary>
        /// Holds the ListPickerNode objects themselves and uses MultiExtended selection, so its
        /// SelectedIndex reports only the first highlighted row.
        /// </summary>
        private System.Windows.Forms.ListBox lstSelections;
        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.Panel panelChoices;
        /// <summary>
        /// Rebuilt by UpdateFromChoices; each TreeNode.Tag holds the int index of its item in
        /// m_alChoices.
        /// </summary>
        private System.Windows.Forms.TreeView trvChoices;
        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Button cmdAddAll;
        private System.Windows.Forms.Button _upButton;
        private System.Windows.Forms.Button _downButton;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label instrLbl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Every element is cast to ListPickerNode, and tree node Tags index into this list, so its
        /// order must not change after UpdateFromChoices has run.
        /// </summary>
        private ArrayList m_alChoices;              // List of items selectable by the user
        private bool m_bChangesMade;                // Have the selections changed?

        private bool m_bSingleSelectMode = false;   // Or mult?
        /// <summary>
        /// Holds an index into m_alChoices; only tree clicks and UpdateFromChoices assign it.
        /// </summary>
        private int m_nLastSelectedIndex = -1;      // For single select mode we need to track selection in the tree (because lstSelections is invisible)


		/// <summary>
		/// Initializes the dialog and child controls.
		/// </summary>
        public ListPicker()
        {
            // Create the dialog and initialize controls
            InitializeComponent();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
            	// components owns imageList1, so disposing it also releases the arrow button
            	// images.
            	if( components != null )
            		components.Dispose();
            }
            base.Dispose( disposing );
        }


		#region Windows Form Designer generated code


        //-----------------------------------------------------------------------------------
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container ();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof (ListPicker));
            this.cmdOK = new System.Windows.Forms.Button ();
            this.cmdCancel = new System.Windows.Forms.Button ();
            this.panelSelections = new System.Windows.Forms.Panel ();
            this._downButton = new System.Windows.Forms.Button ();
            this.imageList1 = new System.Windows.Forms.ImageList (this.components);
            this._upButton = new System.Windows.Forms.Button ();
            this.cmdAddAll = new System.Windows.Forms.Button ();
            this.cmdAdd = new System.Windows.Forms.Button ();
            this.cmdRemove = new System.Windows.Forms.Button ();
            this.cmdRemoveAll = new System.Windows.Forms.Button ();
            this.lstSelections = new System.Windows.Forms.ListBox ();
            this.label2 = new System.Windows.Forms.Label ();
            this.panelChoices = new System.Windows.Forms.Panel ();
            this.trvChoices = new System.Windows.Forms.TreeView ();
            this.label1 = new System.Windows.Forms.Label ();
            this.instrLbl = new System.Windows.Forms.Label ();
            this.panelSelections.SuspendLayout ();
            this.panelChoices.SuspendLayout ();
            this.SuspendLayout ();
            this.cmdOK.AccessibleDescription = resources.GetString ("cmdOK.AccessibleDescription");
            this.cmdOK.AccessibleName = resources.GetString ("cmdOK.AccessibleName");
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("cmdOK.Anchor")));
            this.cmdOK.BackgroundImage = ((System.Drawing.Image) (resources.GetObject ("cmdOK.BackgroundImage")));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("cmdOK.Dock")));
            this.cmdOK.Enabled = ((bool) (resources.GetObject ("cmdOK.Enabled")));
            this.cmdOK.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject ("cmdOK.FlatStyle")));
            this.cmdOK.Font = ((System.Drawing.Font) (resources.GetObject ("cmdOK.Font")));
            this.cmdOK.Image = ((System.Drawing.Image) (resources.GetObject ("cmdOK.Image")));
            this.cmdOK.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("cmdOK.ImageAlign")));
            this.cmdOK.ImageIndex = ((int) (resources.GetObject ("cmdOK.ImageIndex")));
            this.cmdOK.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("cmdOK.ImeMode")));
            this.cmdOK.Location = ((System.Drawing.Point) (resources.GetObject ("cmdOK.Location")));
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("cmdOK.RightToLeft")));
            this.cmdOK.Size = ((System.Drawing.Size) (resources.GetObject ("cmdOK.Size")));
            this.cmdOK.TabIndex = ((int) (resources.GetObject ("cmdOK.TabIndex")));
            this.cmdOK.Text = resources.GetString ("cmdOK.Text");
            this.cmdOK.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("cmdOK.TextAlign")));
            this.cmdOK.Visible = ((bool) (resources.GetObject ("cmdOK.Visible")));
            this.cmdCancel.AccessibleDescription = resources.GetString ("cmdCancel.AccessibleDescription");
            this.cmdCancel.AccessibleName = resources.GetString ("cmdCancel.AccessibleName");
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("cmdCancel.Anchor")));
            this.cmdCancel.BackgroundImage = ((System.Drawing.Image) (resources.GetObject ("cmdCancel.BackgroundImage")));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("cmdCancel.Dock")));
            this.cmdCancel.Enabled = ((bool) (resources.GetObject ("cmdCancel.Enabled")));
            this.cmdCancel.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject ("cmdCancel.FlatStyle")));
            this.cmdCancel.Font = ((System.Drawing.Font) (resources.GetObject ("cmdCancel.Font")));
            this.cmdCancel.Image = ((System.Drawing.Image) (resources.GetObject ("cmdCancel.Image")));
            this.cmdCancel.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("cmdCancel.ImageAlign")));
            this.cmdCancel.ImageIndex = ((int) (resources.GetObject ("cmdCancel.ImageIndex")));
            this.cmdCancel.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("cmdCancel.ImeMode")));
            this.cmdCancel.Location = ((System.Drawing.Point) (resources.GetObject ("cmdCancel.Location")));
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("cmdCancel.RightToLeft")));
            this.cmdCancel.Size = ((System.Drawing.Size) (resources.GetObject ("cmdCancel.Size")));
            this.cmdCancel.TabIndex = ((int) (resources.GetObject ("cmdCancel.TabIndex")));
            this.cmdCancel.Text = resources.GetString ("cmdCancel.Text");
            this.cmdCancel.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("cmdCancel.TextAlign")));
            this.cmdCancel.Visible = ((bool) (resources.GetObject ("cmdCancel.Visible")));
            this.panelSelections.AccessibleDescription = resources.GetString ("panelSelections.AccessibleDescription");
            this.panelSelections.AccessibleName = resources.GetString ("panelSelections.AccessibleName");
            this.panelSelections.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("panelSelections.Anchor")));
            this.panelSelections.AutoScroll = ((bool) (resources.GetObject ("panelSelections.AutoScroll")));
            this.panelSelections.AutoScrollMargin = ((System.Drawing.Size) (resources.GetObject ("panelSelections.AutoScrollMargin")));
            this.panelSelections.AutoScrollMinSize = ((System.Drawing.Size) (resources.GetObject ("panelSelections.AutoScrollMinSize")));
            this.panelSelections.BackgroundImage = ((System.Drawing.Image) (resources.GetObject ("panelSelections.BackgroundImage")));
            this.panelSelections.Controls.Add (this._downButton);
            this.panelSelections.Controls.Add (this._upButton);
            this.panelSelections.Controls.Add (this.cmdAddAll);
            this.panelSelections.Controls.Add (this.cmdAdd);
            this.panelSelections.Controls.Add (this.cmdRemove);
            this.panelSelections.Controls.Add (this.cmdRemoveAll);
            this.panelSelections.Controls.Add (this.lstSelections);
            this.panelSelections.Controls.Add (this.label2);
            this.panelSelections.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("panelSelections.Dock")));
            this.panelSelections.Enabled = ((bool) (resources.GetObject ("panelSelections.Enabled")));
            this.panelSelections.Font = ((System.Drawing.Font) (resources.GetObject ("panelSelections.Font")));
            this.panelSelections.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("panelSelections.ImeMode")));
            this.panelSelections.Location = ((System.Drawing.Point) (resources.GetObject ("panelSelections.Location")));
            this.panelSelections.Name = "panelSelections";
            this.panelSelections.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("panelSelections.RightToLeft")));
            this.panelSelections.Size = ((System.Drawing.Size) (resources.GetObject ("panelSelections.Size")));
            this.panelSelections.TabIndex = ((int) (resources.GetObject ("panelSelections.TabIndex")));
            this.panelSelections.Text = resources.GetString ("panelSelections.Text");
            this.panelSelections.Visible = ((bool) (resources.GetObject ("panelSelections.Visible")));
            this._downButton.AccessibleDescription = resources.GetString ("_downButton.AccessibleDescription");
            this._downButton.AccessibleName = resources.GetString ("_downButton.AccessibleName");
            this._downButton.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("_downButton.Anchor")));
            this._downButton.BackgroundImage = ((System.Drawing.Image) (resources.GetObject ("_downButton.BackgroundImage")));
            this._downButton.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("_downButton.Dock")));
            this._downButton.Enabled = ((bool) (resources.GetObject ("_downButton.Enabled")));
            this._downButton.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject ("_downButton.FlatStyle")));
            this._downButton.Font = ((System.Drawing.Font) (resources.GetObject ("_downButton.Font")));
            this._downButton.Image = ((System.Drawing.Image) (resources.GetObject ("_downButton.Image")));
            this._downButton.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("_downButton.ImageAlign")));
            this._downButton.ImageIndex = ((int) (resources.GetObject ("_downButton.ImageIndex")));
            this._downButton.ImageList = this.imageList1;
            this._downButton.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("_downButton.ImeMode")));
            this._downButton.Location = ((System.Drawing.Point) (resources.GetObject ("_downButton.Location")));
            this._downButton.Name = "_downButton";
            this._downButton.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("_downButton.RightToLeft")));
            this._downButton.Size = ((System.Drawing.Size) (resources.GetObject ("_downButton.Size")));
            this._downButton.TabIndex = ((int) (resources.GetObject ("_downButton.TabIndex")));
            this._downButton.Text = resources.GetString ("_downButton.Text");
            this._downButton.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("_downButton.TextAlign")));
            this._downButton.Visible = ((bool) (resources.GetObject ("_downButton.Visible")));
            this._downButton.Click += new System.EventHandler (this._downButton_Click);
            this.imageList1.ImageSize = ((System.Drawing.Size) (resources.GetObject ("imageList1.ImageSize")));
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject ("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this._upButton.AccessibleDescription = resources.GetString ("_upButton.AccessibleDescription");
            this._upButton.AccessibleName = resources.GetString ("_upButton.AccessibleName");
            this._upButton.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("_upButton.Anchor")));
            this._upButton.BackgroundImage = ((System.Drawing.Image) (resources.GetObject ("_upButton.BackgroundImage")));
            this._upButton.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("_upButton.Dock")));
            this._upButton.Enabled = ((bool) (resources.GetObject ("_upButton.Enabled")));
            this._upButton.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject ("_upButton.FlatStyle")));
            this._upButton.Font = ((System.Drawing.Font) (resources.GetObject ("_upButton.Font")));
            this._upButton.Image = ((System.Drawing.Image) (resources.GetObject ("_upButton.Image")));
            this._upButton.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("_upButton.ImageAlign")));
            this._upButton.ImageIndex = ((int) (resources.GetObject ("_upButton.ImageIndex")));
            this._upButton.ImageList = this.imageList1;
            this._upButton.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("_upButton.ImeMode")));
            this._upButton.Location = ((System.Drawing.Point) (resources.GetObject ("_upButton.Location")));
            this._upButton.Name = "_upButton";
            this._upButton.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("_upButton.RightToLeft")));
            this._upButton.Size = ((System.Drawing.Size) (resources.GetObject ("_upButton.Size")));
            this._upButton.TabIndex = ((int) (resources.GetObject ("_upButton.TabIndex")));
            this._upButton.Text = resources.GetString ("_upButton.Text");
            this._upButton.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("_upButton.TextAlign")));
            this._upButton.Visible = ((bool) (resources.GetObject ("_upButton.Visible")));
            this._upButton.Click += new System.EventHandler (this._upButton_Click);
            this.cmdAddAll.AccessibleDescription = resources.GetString ("cmdAddAll.AccessibleDescription");
            this.cmdAddAll.AccessibleName = resources.GetString ("cmdAddAll.AccessibleName");
            this.cmdAddAll.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("cmdAddAll.Anchor")));
            this.cmdAddAll.BackgroundImage = ((System.Drawing.Image) (resources.GetObject ("cmdAddAll.BackgroundImage")));
            this.cmdAddAll.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("cmdAddAll.Dock")));
            this.cmdAddAll.Enabled = ((bool) (resources.GetObject ("cmdAddAll.Enabled")));
            this.cmdAddAll.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject ("cmdAddAll.FlatStyle")));
            this.cmdAddAll.Font = ((System.Drawing.Font) (resources.GetObject ("cmdAddAll.Font")));
            this.cmdAddAll.Image = ((System.Drawing.Image) (resources.GetObject ("cmdAddAll.Image")));
            this.cmdAddAll.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("cmdAddAll.ImageAlign")));
            this.cmdAddAll.ImageIndex = ((int) (resources.GetObject ("cmdAddAll.ImageIndex")));
            this.cmdAddAll.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("cmdAddAll.ImeMode")));
            this.cmdAddAll.Location = ((System.Drawing.Point) (resources.GetObject ("cmdAddAll.Location")));
            this.cmdAddAll.Name = "cmdAddAll";
            this.cmdAddAll.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("cmdAddAll.RightToLeft")));
            this.cmdAddAll.Size = ((System.Drawing.Size) (resources.GetObject ("cmdAddAll.Size")));
            this.cmdAddAll.TabIndex = ((int) (resources.GetObject ("cmdAddAll.TabIndex")));
            this.cmdAddAll.Text = resources.GetString ("cmdAddAll.Text");
            this.cmdAddAll.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("cmdAddAll.TextAlign")));
            this.cmdAddAll.Visible = ((bool) (resources.GetObject ("cmdAddAll.Visible")));
            this.cmdAddAll.Click += new System.EventHandler (this.cmdAddAll_Click);
            this.cmdAdd.AccessibleDescription = resources.GetString ("cmdAdd.AccessibleDescription");
            this.cmdAdd.AccessibleName = resources.GetString ("cmdAdd.AccessibleName");
            this.cmdAdd.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("cmdAdd.Anchor")));
            this.cmdAdd.BackgroundImage = ((System.Drawing.Image) (resources.GetObject ("cmdAdd.BackgroundImage")));
            this.cmdAdd.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("cmdAdd.Dock")));
            this.cmdAdd.Enabled = ((bool) (resources.GetObject ("cmdAdd.Enabled")));
            this.cmdAdd.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject ("cmdAdd.FlatStyle")));
            this.cmdAdd.Font = ((System.Drawing.Font) (resources.GetObject ("cmdAdd.Font")));
            this.cmdAdd.Image = ((System.Drawing.Image) (resources.GetObject ("cmdAdd.Image")));
            this.cmdAdd.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("cmdAdd.ImageAlign")));
            this.cmdAdd.ImageIndex = ((int) (resources.GetObject ("cmdAdd.ImageIndex")));
            this.cmdAdd.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("cmdAdd.ImeMode")));
            this.cmdAdd.Location = ((System.Drawing.Point) (resources.GetObject ("cmdAdd.Location")));
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("cmdAdd.RightToLeft")));
            this.cmdAdd.Size = ((System.Drawing.Size) (resources.GetObject ("cmdAdd.Size")));
            this.cmdAdd.TabIndex = ((int) (resources.GetObject ("cmdAdd.TabIndex")));
            this.cmdAdd.Text = resources.GetString ("cmdAdd.Text");
            this.cmdAdd.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("cmdAdd.TextAlign")));
            this.cmdAdd.Visible = ((bool) (resources.GetObject ("cmdAdd.Visible")));
            this.cmdAdd.Click += new System.EventHandler (this.cmdAdd_Click);
            this.cmdRemove.AccessibleDescription = resources.GetString ("cmdRemove.AccessibleDescription");
            this.cmdRemove.AccessibleName = resources.GetString ("cmdRemove.AccessibleName");
            this.cmdRemove.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("cmdRemove.Anchor")));
            this.cmdRemove.BackgroundImage = ((System.Drawing.Image) (resources.GetObject ("cmdRemove.BackgroundImage")));
            this.cmdRemove.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("cmdRemove.Dock")));
            this.cmdRemove.Enabled = ((bool) (resources.GetObject ("cmdRemove.Enabled")));
            this.cmdRemove.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject ("cmdRemove.FlatStyle")));
            this.cmdRemove.Font = ((System.Drawing.Font) (resources.GetObject ("cmdRemove.Font")));
            this.cmdRemove.Image = ((System.Drawing.Image) (resources.GetObject ("cmdRemove.Image")));
            this.cmdRemove.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("cmdRemove.ImageAlign")));
            this.cmdRemove.ImageIndex = ((int) (resources.GetObject ("cmdRemove.ImageIndex")));
            this.cmdRemove.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("cmdRemove.ImeMode")));
            this.cmdRemove.Location = ((System.Drawing.Point) (resources.GetObject ("cmdRemove.Location")));
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("cmdRemove.RightToLeft")));
            this.cmdRemove.Size = ((System.Drawing.Size) (resources.GetObject ("cmdRemove.Size")));
            this.cmdRemove.TabIndex = ((int) (resources.GetObject ("cmdRemove.TabIndex")));
            this.cmdRemove.Text = resources.GetString ("cmdRemove.Text");
            this.cmdRemove.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("cmdRemove.TextAlign")));
            this.cmdRemove.Visible = ((bool) (resources.GetObject ("cmdRemove.Visible")));
            this.cmdRemove.Click += new System.EventHandler (this.cmdRemove_Click);
            this.cmdRemoveAll.AccessibleDescription = resources.GetString ("cmdRemoveAll.AccessibleDescription");
            this.cmdRemoveAll.AccessibleName = resources.GetString ("cmdRemoveAll.AccessibleName");
            this.cmdRemoveAll.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("cmdRemoveAll.Anchor")));
            this.cmdRemoveAll.BackgroundImage = ((System.Drawing.Image) (resources.GetObject ("cmdRemoveAll.BackgroundImage")));
            this.cmdRemoveAll.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("cmdRemoveAll.Dock")));
            this.cmdRemoveAll.Enabled = ((bool) (resources.GetObject ("cmdRemoveAll.Enabled")));
            this.cmdRemoveAll.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject ("cmdRemoveAll.FlatStyle")));
            this.cmdRemoveAll.Font = ((System.Drawing.Font) (resources.GetObject ("cmdRemoveAll.Font")));
            this.cmdRemoveAll.Image = ((System.Drawing.Image) (resources.GetObject ("cmdRemoveAll.Image")));
            this.cmdRemoveAll.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("cmdRemoveAll.ImageAlign")));
            this.cmdRemoveAll.ImageIndex = ((int) (resources.GetObject ("cmdRemoveAll.ImageIndex")));
            this.cmdRemoveAll.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("cmdRemoveAll.ImeMode")));
            this.cmdRemoveAll.Location = ((System.Drawing.Point) (resources.GetObject ("cmdRemoveAll.Location")));
            this.cmdRemoveAll.Name = "cmdRemoveAll";
            this.cmdRemoveAll.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("cmdRemoveAll.RightToLeft")));
            this.cmdRemoveAll.Size = ((System.Drawing.Size) (resources.GetObject ("cmdRemoveAll.Size")));
            this.cmdRemoveAll.TabIndex = ((int) (resources.GetObject ("cmdRemoveAll.TabIndex")));
            this.cmdRemoveAll.Text = resources.GetString ("cmdRemoveAll.Text");
            this.cmdRemoveAll.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("cmdRemoveAll.TextAlign")));
            this.cmdRemoveAll.Visible = ((bool) (resources.GetObject ("cmdRemoveAll.Visible")));
            this.cmdRemoveAll.Click += new System.EventHandler (this.cmdRemoveAll_Click);
            this.lstSelections.AccessibleDescription = resources.GetString ("lstSelections.AccessibleDescription");
            this.lstSelections.AccessibleName = resources.GetString ("lstSelections.AccessibleName");
            this.lstSelections.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("lstSelections.Anchor")));
            this.lstSelections.BackgroundImage = ((System.Drawing.Image) (resources.GetObject ("lstSelections.BackgroundImage")));
            this.lstSelections.ColumnWidth = ((int) (resources.GetObject ("lstSelections.ColumnWidth")));
            this.lstSelections.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("lstSelections.Dock")));
            this.lstSelections.Enabled = ((bool) (resources.GetObject ("lstSelections.Enabled")));
            this.lstSelections.Font = ((System.Drawing.Font) (resources.GetObject ("lstSelections.Font")));
            this.lstSelections.HorizontalExtent = ((int) (resources.GetObject ("lstSelections.HorizontalExtent")));
            this.lstSelections.HorizontalScrollbar = ((bool) (resources.GetObject ("lstSelections.HorizontalScrollbar")));
            this.lstSelections.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("lstSelections.ImeMode")));
            this.lstSelections.IntegralHeight = ((bool) (resources.GetObject ("lstSelections.IntegralHeight")));
            this.lstSelections.ItemHeight = ((int) (resources.GetObject ("lstSelections.ItemHeight")));
            this.lstSelections.Location = ((System.Drawing.Point) (resources.GetObject ("lstSelections.Location")));
            this.lstSelections.Name = "lstSelections";
            this.lstSelections.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("lstSelections.RightToLeft")));
            this.lstSelections.ScrollAlwaysVisible = ((bool) (resources.GetObject ("lstSelections.ScrollAlwaysVisible")));
            this.lstSelections.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstSelections.Size = ((System.Drawing.Size) (resources.GetObject ("lstSelections.Size")));
            this.lstSelections.TabIndex = ((int) (resources.GetObject ("lstSelections.TabIndex")));
            this.lstSelections.Visible = ((bool) (resources.GetObject ("lstSelections.Visible")));
            this.lstSelections.SelectedIndexChanged += new System.EventHandler (this.lstSelections_SelectedIndexChanged);
            this.label2.AccessibleDescription = resources.GetString ("label2.AccessibleDescription");
            this.label2.AccessibleName = resources.GetString ("label2.AccessibleName");
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("label2.Anchor")));
            this.label2.AutoSize = ((bool) (resources.GetObject ("label2.AutoSize")));
            this.label2.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("label2.Dock")));
            this.label2.Enabled = ((bool) (resources.GetObject ("label2.Enabled")));
            this.label2.Font = ((System.Drawing.Font) (resources.GetObject ("label2.Font")));
            this.label2.Image = ((System.Drawing.Image) (resources.GetObject ("label2.Image")));
            this.label2.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("label2.ImageAlign")));
            this.label2.ImageIndex = ((int) (resources.GetObject ("label2.ImageIndex")));
            this.label2.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("label2.ImeMode")));
            this.label2.Location = ((System.Drawing.Point) (resources.GetObject ("label2.Location")));
            this.label2.Name = "label2";
            this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("label2.RightToLeft")));
            this.label2.Size = ((System.Drawing.Size) (resources.GetObject ("label2.Size")));
            this.label2.TabIndex = ((int) (resources.GetObject ("label2.TabIndex")));
            this.label2.Text = resources.GetString ("label2.Text");
            this.label2.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("label2.TextAlign")));
            this.label2.Visible = ((bool) (resources.GetObject ("label2.Visible")));
            this.panelChoices.AccessibleDescription = resources.GetString ("panelChoices.AccessibleDescription");
            this.panelChoices.AccessibleName = resources.GetString ("panelChoices.AccessibleName");
            this.panelChoices.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("panelChoices.Anchor")));
            this.panelChoices.AutoScroll = ((bool) (resources.GetObject ("panelChoices.AutoScroll")));
            this.panelChoices.AutoScrollMargin = ((System.Drawing.Size) (resources.GetObject ("panelChoices.AutoScrollMargin")));
            this.panelChoices.AutoScrollMinSize = ((System.Drawing.Size) (resources.GetObject ("panelChoices.AutoScrollMinSize")));
            this.panelChoices.BackgroundImage = ((System.Drawing.Image) (resources.GetObject ("panelChoices.BackgroundImage")));
            this.panelChoices.Controls.Add (this.trvChoices);
            this.panelChoices.Controls.Add (this.label1);
            this.panelChoices.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("panelChoices.Dock")));
            this.panelChoices.Enabled = ((bool) (resources.GetObject ("panelChoices.Enabled")));
            this.panelChoices.Font = ((System.Drawing.Font) (resources.GetObject ("panelChoices.Font")));
            this.panelChoices.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("panelChoices.ImeMode")));
            this.panelChoices.Location = ((System.Drawing.Point) (resources.GetObject ("panelChoices.Location")));
            this.panelChoices.Name = "panelChoices";
            this.panelChoices.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("panelChoices.RightToLeft")));
            this.panelChoices.Size = ((System.Drawing.Size) (resources.GetObject ("panelChoices.Size")));
            this.panelChoices.TabIndex = ((int) (resources.GetObject ("panelChoices.TabIndex")));
            this.panelChoices.Text = resources.GetString ("panelChoices.Text");
            this.panelChoices.Visible = ((bool) (resources.GetObject ("panelChoices.Visible")));
            this.trvChoices.AccessibleDescription = resources.GetString ("trvChoices.AccessibleDescription");
            this.trvChoices.AccessibleName = resources.GetString ("trvChoices.AccessibleName");
            this.trvChoices.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("trvChoices.Anchor")));
            this.trvChoices.BackgroundImage = ((System.Drawing.Image) (resources.GetObject ("trvChoices.BackgroundImage")));
            this.trvChoices.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("trvChoices.Dock")));
            this.trvChoices.Enabled = ((bool) (resources.GetObject ("trvChoices.Enabled")));
            this.trvChoices.Font = ((System.Drawing.Font) (resources.GetObject ("trvChoices.Font")));
            this.trvChoices.HideSelection = false;
            this.trvChoices.ImageIndex = ((int) (resources.GetObject ("trvChoices.ImageIndex")));
            this.trvChoices.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("trvChoices.ImeMode")));
            this.trvChoices.Indent = ((int) (resources.GetObject ("trvChoices.Indent")));
            this.trvChoices.ItemHeight = ((int) (resources.GetObject ("trvChoices.ItemHeight")));
            this.trvChoices.Location = ((System.Drawing.Point) (resources.GetObject ("trvChoices.Location")));
            this.trvChoices.Name = "trvChoices";
            this.trvChoices.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("trvChoices.RightToLeft")));
            this.trvChoices.SelectedImageIndex = ((int) (resources.GetObject ("trvChoices.SelectedImageIndex")));
            this.trvChoices.ShowRootLines = false;
            this.trvChoices.Size = ((System.Drawing.Size) (resources.GetObject ("trvChoices.Size")));
            this.trvChoices.TabIndex = ((int) (resources.GetObject ("trvChoices.TabIndex")));
            this.trvChoices.Text = resources.GetString ("trvChoices.Text");
            this.trvChoices.Visible = ((bool) (resources.GetObject ("trvChoices.Visible")));
            this.trvChoices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler (this.trvChoices_AfterSelect);
            this.label1.AccessibleDescription = resources.GetString ("label1.AccessibleDescription");
            this.label1.AccessibleName = resources.GetString ("label1.AccessibleName");
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("label1.Anchor")));
            this.label1.AutoSize = ((bool) (resources.GetObject ("label1.AutoSize")));
            this.label1.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("label1.Dock")));
            this.label1.Enabled = ((bool) (resources.GetObject ("label1.Enabled")));
            this.label1.Font = ((System.Drawing.Font) (resources.GetObject ("label1.Font")));
            this.label1.Image = ((System.Drawing.Image) (resources.GetObject ("label1.Image")));
            this.label1.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("label1.ImageAlign")));
            this.label1.ImageIndex = ((int) (resources.GetObject ("label1.ImageIndex")));
            this.label1.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("label1.ImeMode")));
            this.label1.Location = ((System.Drawing.Point) (resources.GetObject ("label1.Location")));
            this.label1.Name = "label1";
            this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("label1.RightToLeft")));
            this.label1.Size = ((System.Drawing.Size) (resources.GetObject ("label1.Size")));
            this.label1.TabIndex = ((int) (resources.GetObject ("label1.TabIndex")));
            this.label1.Text = resources.GetString ("label1.Text");
            this.label1.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("label1.TextAlign")));
            this.label1.Visible = ((bool) (resources.GetObject ("label1.Visible")));
            this.instrLbl.AccessibleDescription = resources.GetString ("instrLbl.AccessibleDescription");
            this.instrLbl.AccessibleName = resources.GetString ("instrLbl.AccessibleName");
            this.instrLbl.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject ("instrLbl.Anchor")));
            this.instrLbl.AutoSize = ((bool) (resources.GetObject ("instrLbl.AutoSize")));
            this.instrLbl.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject ("instrLbl.Dock")));
            this.instrLbl.Enabled = ((bool) (resources.GetObject ("instrLbl.Enabled")));
            this.instrLbl.Font = ((System.Drawing.Font) (resources.GetObject ("instrLbl.Font")));
            this.instrLbl.Image = ((System.Drawing.Image) (resources.GetObject ("instrLbl.Image")));
            this.instrLbl.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("instrLbl.ImageAlign")));
            this.instrLbl.ImageIndex = ((int) (resources.GetObject ("instrLbl.ImageIndex")));
            this.instrLbl.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("instrLbl.ImeMode")));
            this.instrLbl.Location = ((System.Drawing.Point) (resources.GetObject ("instrLbl.Location")));
            this.instrLbl.Name = "instrLbl";
            this.instrLbl.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("instrLbl.RightToLeft")));
            this.instrLbl.Size = ((System.Drawing.Size) (resources.GetObject ("instrLbl.Size")));
            this.instrLbl.TabIndex = ((int) (resources.GetObject ("instrLbl.TabIndex")));
            this.instrLbl.Text = resources.GetString ("instrLbl.Text");
            this.instrLbl.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject ("instrLbl.TextAlign")));
            this.instrLbl.Visible = ((bool) (resources.GetObject ("instrLbl.Visible")));
            this.AcceptButton = this.cmdOK;
            this.AccessibleDescription = resources.GetString ("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString ("$this.AccessibleName");
            this.AutoScroll = ((bool) (resources.GetObject ("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size) (resources.GetObject ("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size) (resources.GetObject ("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image) (resources.GetObject ("$this.BackgroundImage")));
            this.CancelButton = this.cmdCancel;
            this.ClientSize = ((System.Drawing.Size) (resources.GetObject ("$this.ClientSize")));
            this.Controls.Add (this.instrLbl);
            this.Controls.Add (this.cmdCancel);
            this.Controls.Add (this.cmdOK);
            this.Controls.Add (this.panelSelections);
            this.Controls.Add (this.panelChoices);
            this.Enabled = ((bool) (resources.GetObject ("$this.Enabled")));
            this.Font = ((System.Drawing.Font) (resources.GetObject ("$this.Font")));
            this.Icon = ((System.Drawing.Icon) (resources.GetObject ("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject ("$this.ImeMode")));
            this.Location = ((System.Drawing.Point) (resources.GetObject ("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size) (resources.GetObject ("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size) (resources.GetObject ("$this.MinimumSize")));
            this.Name = "ListPicker";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject ("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition) (resources.GetObject ("$this.StartPosition")));
            this.Text = resources.GetString ("$this.Text");
            this.Resize += new System.EventHandler (this.ListPicker_Resize);
            this.Load += new System.EventHandler (this.ListPicker_Load);
            this.panelSelections.ResumeLayout (false);
            this.panelChoices.ResumeLayout (false);
            this.ResumeLayout (false);
        }
		#endregion



        //-----------------------------------------------------------------------------------
        public ArrayList Choices
        {
            get
            {
                return m_alChoices;
            }
            set
            {
                // The list is kept by reference, so the caller's ListPickerNode objects have their
                // SelectedIndex values rewritten in place as the user works.
                m_alChoices = value;
                // Rebuilding also resets ChangesMade to false.
                UpdateFromChoices();
            }
        }


        //-----------------------------------------------------------------------------------
        public ArrayList SelectedItems
        {
            get
            {
                ArrayList alSelected = new ArrayList();

                // The result is the last selectable node clicked in the tree. If no node has been
                // clicked or preselected, m_nLastSelectedIndex is -1 and the indexer throws
                // ArgumentOutOfRangeException.
                if (m_bSingleSelectMode) 
                {
                    // In single-select mode we get result from the selected node in the tree
                    // which may or may not be selected in the "selections" list...
                    alSelected.Add(m_alChoices[m_nLastSelectedIndex]);
                    return alSelected;
                }

                // The multi-select result follows list order, which is the order the user built,
                // not tree order.
                for (int i=0;i<lstSelections.Items.Count;i++)
                    alSelected.Add(lstSelections.Items[i]);

                return alSelected;
            }
        }


        //-----------------------------------------------------------------------------------
        public bool ChangesMade
        {
            // Set by add, remove and single-select tree picks; reordering with the arrow buttons
            // leaves it unchanged, and assigning Choices or toggling SingleSelectMode resets it to
            // false.
            get
            {
                return m_bChangesMade;
            }
        }

        //-----------------------------------------------------------------------------------
        public bool SingleSelectMode
        {
            set
            {
                // Only a real change resizes the form; the 0.4 and 2.5 factors undo each other,
                // e.g. 1000 px becomes 400 and then 1000 again.
                if (m_bSingleSelectMode != value)
                {
                    // Assigned before the width change because changing Width raises Resize, and
                    // ListPicker_Resize reads this flag to choose the layout.
                    m_bSingleSelectMode = value;

                    // SelectedItems and UpdateFromChoices depend on single select mode...
                    panelSelections.Visible = !m_bSingleSelectMode;
                    if (m_bSingleSelectMode)
                    {
                        this.Width = (int) (this.Width * 0.4);
                    }
                    else
                    {
                        this.Width = (int) (this.Width * 2.5);
                    }
                    // If Choices has not been assigned yet, the loop over a null list is caught
                    // and traced, leaving the controls empty.
                    UpdateFromChoices();
                }
            }
        }

        /// <summary>
        /// Each true assignment narrows the selection list by 32 pixels to make room for the
        /// arrows; false hides them without restoring the width.
        /// </summary>
        public bool ShowArrows
        {
            set
            {
                _downButton.Visible = value;
                _upButton.Visible = value;
                if (value)
                    lstSelections.Width -= 32;
            }
        }

        /// <summary>
        /// label1 captions the tree panel, and label2 below captions the selection panel.
        /// </summary>
        public string AllLabel
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        public string SelectedLabel
        {
            get { return label2.Text; }
            set { label2.Text = value; }
        }

        public string InstructionLabel
        {
            get { return instrLbl.Text; }
            set { instrLbl.Text = value; }
        }

        //===================================================================================
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // Tag is cast straight to int, so every tree node must have been built by
            // UpdateFromChoices.
            if (trvChoices.SelectedNode != null)
            {
                int nChoiceIdx = (int) trvChoices.SelectedNode.Tag;
                ListPickerNode lpn = (ListPickerNode) m_alChoices[nChoiceIdx];

                // An item already in the list (SelectedIndex >= 0) or one that is not selectable
                // is ignored, which prevents duplicates; button state is still refreshed.
                if (lpn.SelectedIndex < 0 && lpn.IsSelectable)
                {
                    // ListBox.Items.Add returns the new row's index, which becomes the item's
                    // SelectedIndex and so matches its list position.
                    lpn.SelectedIndex = lstSelections.Items.Add(lpn);
                    // Clearing first drops existing highlights in the MultiExtended list, so only
                    // the new row ends up selected.
                    lstSelections.SelectedIndex = -1;
                    lstSelections.SelectedIndex = lpn.SelectedIndex;
                    m_bChangesMade = true;
                }
                AdjustControlState();
            }
        }


        //===================================================================================
        private void cmdRemove_Click(object sender, System.EventArgs e)
        {
            // Remove 'em backwards because we'll be changing the Count
            int nCount = lstSelections.SelectedIndices.Count;
            // SelectedIndices is ascending, so walking it from the end removes the highest row
            // first and keeps the remaining indices valid; e.g. with rows 1 and 3 selected, row 3
            // goes, then row 1.
            for (int i=nCount-1;i>=0;i--)
            {
                ListPickerNode lpn = (ListPickerNode) lstSelections.Items[lstSelections.SelectedIndices[i]];
                lpn.SelectedIndex = -1;
                lstSelections.Items.RemoveAt(lstSelections.SelectedIndices[i]);
                m_bChangesMade = true;
            }
            // Renumbers the rows that remain so SelectedIndex again equals list position; e.g.
            // after removing row 1 of three, the old row 2 gets 1.
            for (int i=0;i<lstSelections.Items.Count;i++)
                ((ListPickerNode) lstSelections.Items[i]).SelectedIndex = i;
            AdjustControlState();
        }


        //===================================================================================
        private void cmdRemoveAll_Click(object sender, System.EventArgs e)
        {
            // Clear all selected indexes from the ChoiceItems
            foreach (ListPickerNode lpn in m_alChoices)
                lpn.SelectedIndex = -1;
            
            lstSelections.Items.Clear();
            // Flagged as a change even when the list was already empty.
            m_bChangesMade = true;
            AdjustControlState();
        }



        //===================================================================================
        private void cmdAddAll_Click(object sender, System.EventArgs e)
        {
            // Loop through all top level nodes
            for (int i=0; i<trvChoices.Nodes.Count; i++)
            {
                // Only root nodes are walked, so items nested under another choice are not added
                // by this button.
                int nChoiceIdx = (int) trvChoices.Nodes[i].Tag;
                ListPickerNode lpn = (ListPickerNode) m_alChoices[nChoiceIdx];

                if (lpn.SelectedIndex < 0 && lpn.IsSelectable)
                {
                    // Appended in tree order after any existing selections; unlike cmdAdd, the
                    // list highlight is left unchanged.
                    lpn.SelectedIndex = lstSelections.Items.Add(lpn);
                    m_bChangesMade = true;
                }
            }
            AdjustControlState();          
        }


        //===================================================================================
        private void _upButton_Click(object sender, System.EventArgs e)
        {
            // With MultiExtended selection this is the first highlighted row; cur < 1 covers both
            // no selection (-1) and the top row.
            int cur = lstSelections.SelectedIndex;
            if (cur < 1) return;

            ListPickerNode curr = (ListPickerNode) lstSelections.Items[cur];
            ListPickerNode next = (ListPickerNode) lstSelections.Items[cur - 1];
            
            // Swaps the two SelectedIndex values so each still matches the row it occupies after
            // the move.
            int nscratch = curr.SelectedIndex;
            curr.SelectedIndex = next.SelectedIndex;
            next.SelectedIndex = nscratch;

            // Removing and reinserting moves the object itself, and reselecting it lets repeated
            // clicks keep moving the same item up.
            lstSelections.Items.Remove(curr);
            lstSelections.Items.Insert(cur - 1, curr);

            lstSelections.SelectedIndex = cur - 1;

            AdjustControlState();
        }
        //===================================================================================
        private void _downButton_Click(object sender, System.EventArgs e)
        {
            // Returns when the row is the last one (cur > Count - 2); e.g. with 4 rows, row 3
            // cannot move down.
            int cur = lstSelections.SelectedIndex;
            if (cur > lstSelections.Items.Count - 2) return;

            ListPickerNode curr = (ListPickerNode) lstSelections.Items[cur];
            ListPickerNode next = (ListPickerNode) lstSelections.Items[cur + 1];
            
            int nscratch = curr.SelectedIndex;
            curr.SelectedIndex = next.SelectedIndex;
            next.SelectedIndex = nscratch;

            // Moving the lower neighbour up one row has the same effect as moving the current row
            // down; the highlight is not reset here.
            lstSelections.Items.Remove(next);
            lstSelections.Items.Insert(cur, next);

            AdjustControlState();
        }

        //===================================================================================
        private void ListPicker_Resize(object sender, System.EventArgs e)
        {
            // The multi-select layout splits the width 40/60; e.g. a 500 px form gives the tree
            // 200 px at x 0 and the selection panel 300 px at x 201.
            if (!m_bSingleSelectMode)
            {
                panelChoices.Left = 0;
                panelChoices.Width = (int)(this.Width * 0.4);
                panelSelections.Left = (int)(this.Width * 0.4 + 1);
                panelSelections.Width = (int)(this.Width * 0.6);
            }
			else
			{
				// panelSelections is hidden in single-select mode, so the tree panel takes the
				// full form width.
				panelChoices.Left = 0;
				panelChoices.Width = this.Width;
			}
        }

        //===================================================================================
        private void trvChoices_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // In multi-select mode a tree click only refreshes button state, and adding happens
            // through cmdAdd.
            if (m_bSingleSelectMode)
            {
                int nChoiceIdx = (int) e.Node.Tag;
                ListPickerNode lpn = (ListPickerNode) m_alChoices[nChoiceIdx];

                // An item that already has SelectedIndex >= 0, such as one preselected by the
                // caller, is not flagged as a change when clicked again.
                if (lpn.SelectedIndex < 0 && lpn.IsSelectable)
                {
                    // In single-select mode 0 marks the chosen item, and UpdateFromChoices treats
                    // any SelectedIndex >= 0 as the node to reselect.
                    lpn.SelectedIndex = 0;              // Always at the top

                    // Unselect the previously selected value so we don't end up with 2...
                    if (m_nLastSelectedIndex >= 0)
                    {
                        lpn = (ListPickerNode) m_alChoices[m_nLastSelectedIndex];
                        lpn.SelectedIndex = -1;
                    }

                    m_bChangesMade = true;     
                }  
                // Recorded on every click on a selectable entry.
                if (lpn.IsSelectable)
                    m_nLastSelectedIndex = nChoiceIdx;
            }
            AdjustControlState();           
        }


        //===================================================================================
        private void lstSelections_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Keeps the Remove and arrow buttons in step with the list highlight.
            AdjustControlState();
        }

        //===================================================================================
        private void ListPicker_Load(object sender, System.EventArgs e)
        {
            // Runs when the form loads, so button states reflect any Choices assigned before the
            // form is shown.
            this.AdjustControlState();
        }

        //===================================================================================
        private void UpdateFromChoices()
        {
            // Both controls are emptied before the try block, so a failure later leaves a partly
            // built tree rather than stale content.
            trvChoices.Nodes.Clear();

            m_bChangesMade = false;

            lstSelections.Items.Clear();
            // The list shows each ListPickerNode through its DisplayText property.
            lstSelections.DisplayMember = "DisplayText";

            try
            {
                int nChoiceIdx = 0;
                // nPrevLevel and tnPrev track the depth and node of the last placed entry; each
                // new entry's Level is compared with them to find its parent.
                int nPrevLevel = 0;
                TreeNode tnPrev = null;
                TreeNode tnSelect = null;

                foreach (ListPickerNode lpn in m_alChoices)
                {
                    TreeNode tn = new TreeNode(lpn.DisplayText);
                    tn.Tag = nChoiceIdx;

                    // The first node is always placed at the top level.

                    if (nChoiceIdx == 0 || lpn.Level == 0)
                    {
                        // Trace for levels 0,1,1,0: A goes to the root, B nests under A, C becomes
                        // B's sibling under A, and D returns to the root.
                        trvChoices.Nodes.Add(tn);
                        nPrevLevel = 0;
                    }
                    else if (lpn.Level > nPrevLevel)    // One level deeper
                    {
                        // Nests under the previous entry whatever the size of the jump, while
                        // nPrevLevel records the item's own Level.
                        tnPrev.Nodes.Add(tn);
                        nPrevLevel = lpn.Level;
                    }
                    else if (lpn.Level == nPrevLevel)   // Sibling of the previous node
                    {
                        // Steps up to the previous node's parent so the new node joins it as a
                        // sibling.
                        tnPrev = tnPrev.Parent;
                        tnPrev.Nodes.Add(tn);
                    }
                    else                                // Back up one or more levels
                    {
                        // Climbs one parent per level until it is above the new Level; e.g. with
                        // previous level 2 and new level 1, two steps reach the level-0 ancestor,
                        // which becomes the parent.
                        while (lpn.Level <= nPrevLevel)
                        {
                            tnPrev = tnPrev.Parent;
                            nPrevLevel--;
                        }
                        tnPrev.Nodes.Add(tn);                        
                        nPrevLevel = lpn.Level;
                    }

                    // Only selectable items with SelectedIndex >= 0 count as chosen; in
                    // single-select mode the last such item in list order wins.
                    if (lpn.SelectedIndex >= 0  && lpn.IsSelectable)
                    {
                        // Selected items are in lstSelections.Items ordered by which order they
                        // were selected, from index 0..N (but not necessarily the order in which
                        // they're presented in the tree).

                        if (m_bSingleSelectMode)
                        {
                            // Here we're selecting a tree item...
                            tnSelect = tn;
                        }
                        else
                        {
                            // Insertion sort by SelectedIndex: each item goes before the first row
                            // with a larger value, so equal values keep choice order; e.g. values
                            // 5, 2, 9 give rows 2, 5, 9, which the renumbering below turns into 0,
                            // 1, 2.
                            if (lstSelections.Items.Count < 1)
                            {
                                lstSelections.Items.Add(lpn);
                            }
                            else
                            {
                                bool boFound = false;

                                for (int i=0;i<lstSelections.Items.Count; i++)
                                {
                                    if (lpn.SelectedIndex < ((ListPickerNode) lstSelections.Items[i]).SelectedIndex)
                                    {
                                        lstSelections.Items.Insert(i, lpn);   // Insert before this item
                                        boFound = true;     // flag the fact we found it...
                                        break;
                                    }
                                }
                                if (!boFound)
                                {
                                    lstSelections.Items.Add(lpn);       // Must be the last one!
                                }
                            }
                        }
                    }                   

                    // Every node, chosen or not, becomes the reference for placing the next entry.
                    tnPrev = tn;
                    nChoiceIdx++;
                }
                
                // ReIndex the selectedIndex property starting from 0 (because this is
                // intended to be the selection order)...
                for (int i=0;i<lstSelections.Items.Count; i++)
                {
                    ((ListPickerNode) lstSelections.Items[i]).SelectedIndex = i;
                }

                // This is the only time we might need to select an item in the tree...
                if (m_bSingleSelectMode && tnSelect != null)
                {
                    // m_nLastSelectedIndex is set directly so SelectedItems returns this item even
                    // if the user never clicks the tree.
                    trvChoices.SelectedNode = tnSelect;
                    m_nLastSelectedIndex = (int) tnSelect.Tag;
                }
            }
            catch (Exception ex)
            {
                // Any failure during the rebuild is only traced, and the controls keep whatever
                // was built so far.
                Ixritra.PM.Diagnostics.TraceFormat.Exception("Error loading ListPicker nodes.", ex);
            }
        }


        //===================================================================================
        private void AdjustControlState()
        {
            // Enabled for any tree node, even one that is not selectable; cmdAdd_Click then
            // ignores such nodes.
            cmdAdd.Enabled      = trvChoices.SelectedNode != null;              // Valid node selected
            cmdRemove.Enabled   = lstSelections.SelectedIndex >= 0;             // Something selected
            cmdAddAll.Enabled   = trvChoices.Nodes.Count > 0;                   // Anything to add
            cmdRemoveAll.Enabled = lstSelections.Items.Count > 0;               // Anything to remove
            // With 3 rows, Down is enabled for rows 0 and 1, and Up for rows 1 and 2.
            _downButton.Enabled = lstSelections.SelectedIndex >= 0 && lstSelections.SelectedIndex < lstSelections.Items.Count - 1;
            _upButton.Enabled = lstSelections.SelectedIndex >= 1;
        }
	}
}
