namespace EltaNor.Forms
{
    partial class OpenSaveAsDialog
    {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenSaveAsDialog));
            this.lblLocation = new System.Windows.Forms.Label();
            this.tbLocationPath = new System.Windows.Forms.TextBox();
            this.vToolStrip = new System.Windows.Forms.ToolStrip();
            this.btnGlobal = new System.Windows.Forms.ToolStripButton();
            this.btnLocal = new System.Windows.Forms.ToolStripButton();
            this.btnTemplates = new System.Windows.Forms.ToolStripButton();
            this.btnMyDocs = new System.Windows.Forms.ToolStripButton();
            this.btnMyComp = new System.Windows.Forms.ToolStripButton();
            this.btnMyNet = new System.Windows.Forms.ToolStripButton();
            this.cbTreeLocations = new System.Windows.Forms.ComboBox();
            this.cbTreeLocationsTextBox = new System.Windows.Forms.TextBox();
            this.mainContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiBack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiNewFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiSorting = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiAscending = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiDescending = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiFullPathCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiView = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiSmallIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiLargeIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTile = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiList = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.ldbLocations = new QuaneRaControls.ListDocBase();
            this.lvbTreeLocations = new QuaneRaControls.ListViewBase();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.cbName = new System.Windows.Forms.ComboBox();
            this.lblType = new System.Windows.Forms.Label();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.lvReports = new System.Windows.Forms.ListView();
            this.col0 = new System.Windows.Forms.ColumnHeader();
            this.col1 = new System.Windows.Forms.ColumnHeader();
            this.col2 = new System.Windows.Forms.ColumnHeader();
            this.col3 = new System.Windows.Forms.ColumnHeader();
            this.toolTipButtons = new System.Windows.Forms.ToolTip(this.components);
            this.checkDefault = new System.Windows.Forms.CheckBox();
            this.pnlTools = new System.Windows.Forms.Panel();
            this.hToolStrip = new System.Windows.Forms.ToolStrip();
            this.ddbtnBack = new System.Windows.Forms.ToolStripSplitButton();
            this.btnLevelUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.btnNewFolder = new System.Windows.Forms.ToolStripButton();
            this.ddbtnView = new System.Windows.Forms.ToolStripDropDownButton();
            this.ddbtnViewSmallIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.ddbtnViewLargeIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.ddbtnViewTile = new System.Windows.Forms.ToolStripMenuItem();
            this.ddbtnViewList = new System.Windows.Forms.ToolStripMenuItem();
            this.ddbtnViewDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOpenSave = new System.Windows.Forms.Button();
            this.appearanceContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiAppearSmall = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiAppearLarge = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiAppearTree = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnHelp = new System.Windows.Forms.Button();
            this.pbIcon = new System.Windows.Forms.PictureBox();
            this.vToolStrip.SuspendLayout();
            this.mainContextMenu.SuspendLayout();
            this.pnlTools.SuspendLayout();
            this.hToolStrip.SuspendLayout();
            this.appearanceContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLocation
            // 
            resources.ApplyResources(this.lblLocation, "lblLocation");
            this.lblLocation.Name = "lblLocation";
            // 
            // tbLocationPath
            // 
            resources.ApplyResources(this.tbLocationPath, "tbLocationPath");
            this.tbLocationPath.MinimumSize = new System.Drawing.Size(150, 4);
            this.tbLocationPath.Name = "tbLocationPath";
            this.tbLocationPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextFields_KeyPressed);
            this.tbLocationPath.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextFields_MouseClick);
            // 
            // vToolStrip
            // 
            this.vToolStrip.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.vToolStrip, "vToolStrip");
            this.vToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.vToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.vToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnGlobal,
            this.btnLocal,
            this.btnTemplates,
            this.btnMyDocs,
            this.btnMyComp,
            this.btnMyNet});
            this.vToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.vToolStrip.Name = "vToolStrip";
            this.vToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.vToolStrip.MouseClick += new System.Windows.Forms.MouseEventHandler(this.vToolstrip_MouseClick);
            // 
            // btnGlobal
            // 
            this.btnGlobal.BackColor = System.Drawing.SystemColors.Window;
            this.btnGlobal.CheckOnClick = true;
            resources.ApplyResources(this.btnGlobal, "btnGlobal");
            this.btnGlobal.Margin = new System.Windows.Forms.Padding(0);
            this.btnGlobal.Name = "btnGlobal";
            this.btnGlobal.Padding = new System.Windows.Forms.Padding(7);
            this.btnGlobal.Click += new System.EventHandler(this.btnGlobal_Click);
            // 
            // btnLocal
            // 
            this.btnLocal.BackColor = System.Drawing.SystemColors.Window;
            this.btnLocal.CheckOnClick = true;
            resources.ApplyResources(this.btnLocal, "btnLocal");
            this.btnLocal.Margin = new System.Windows.Forms.Padding(0);
            this.btnLocal.Name = "btnLocal";
            this.btnLocal.Padding = new System.Windows.Forms.Padding(7);
            this.btnLocal.Click += new System.EventHandler(this.btnLocal_Click);
            // 
            // btnTemplates
            // 
            this.btnTemplates.BackColor = System.Drawing.SystemColors.Window;
            this.btnTemplates.CheckOnClick = true;
            resources.ApplyResources(this.btnTemplates, "btnTemplates");
            this.btnTemplates.Margin = new System.Windows.Forms.Padding(0);
            this.btnTemplates.Name = "btnTemplates";
            this.btnTemplates.Padding = new System.Windows.Forms.Padding(7);
            this.btnTemplates.Click += new System.EventHandler(this.btnTemplates_Click);
            // 
            // btnMyDocs
            // 
            this.btnMyDocs.BackColor = System.Drawing.SystemColors.Window;
            this.btnMyDocs.CheckOnClick = true;
            resources.ApplyResources(this.btnMyDocs, "btnMyDocs");
            this.btnMyDocs.Margin = new System.Windows.Forms.Padding(0);
            this.btnMyDocs.Name = "btnMyDocs";
            this.btnMyDocs.Padding = new System.Windows.Forms.Padding(7);
            this.btnMyDocs.Click += new System.EventHandler(this.btnMyDocs_Click);
            // 
            // btnMyComp
            // 
            this.btnMyComp.BackColor = System.Drawing.SystemColors.Window;
            this.btnMyComp.CheckOnClick = true;
            resources.ApplyResources(this.btnMyComp, "btnMyComp");
            this.btnMyComp.Margin = new System.Windows.Forms.Padding(0);
            this.btnMyComp.Name = "btnMyComp";
            this.btnMyComp.Padding = new System.Windows.Forms.Padding(7);
            this.btnMyComp.Click += new System.EventHandler(this.btnMyComp_Click);
            // 
            // btnMyNet
            // 
            this.btnMyNet.BackColor = System.Drawing.SystemColors.Window;
            this.btnMyNet.CheckOnClick = true;
            resources.ApplyResources(this.btnMyNet, "btnMyNet");
            this.btnMyNet.Margin = new System.Windows.Forms.Padding(0);
            this.btnMyNet.Name = "btnMyNet";
            this.btnMyNet.Padding = new System.Windows.Forms.Padding(7);
            this.btnMyNet.Click += new System.EventHandler(this.btnMyNet_Click);
            // 
            // cbTreeLocations
            // 
            resources.ApplyResources(this.cbTreeLocations, "cbTreeLocations");
            this.cbTreeLocations.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbTreeLocations.DropDownHeight = 250;
            this.cbTreeLocations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTreeLocations.DropDownWidth = 360;
            this.cbTreeLocations.MinimumSize = new System.Drawing.Size(150, 0);
            this.cbTreeLocations.Name = "cbTreeLocations";
            this.cbTreeLocations.TabStop = false;
            // 
            // cbTreeLocationsTextBox
            // 
            resources.ApplyResources(this.cbTreeLocationsTextBox, "cbTreeLocationsTextBox");
            this.cbTreeLocationsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.cbTreeLocationsTextBox.ContextMenuStrip = this.mainContextMenu;
            this.cbTreeLocationsTextBox.Name = "cbTreeLocationsTextBox";
            this.cbTreeLocationsTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextFields_KeyPressed);
            this.cbTreeLocationsTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextFields_MouseClick);
            // 
            // mainContextMenu
            // 
            this.mainContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiRefresh,
            this.cmiBack,
            this.toolStripSeparator1,
            this.cmiNewFolder,
            this.cmiDelete,
            this.toolStripSeparator5,
            this.cmiSorting,
            this.toolStripSeparator4,
            this.cmiCopy,
            this.cmiFullPathCopy,
            this.cmiPaste,
            this.toolStripSeparator3,
            this.cmiView});
            this.mainContextMenu.Name = "mainContextMenu";
            this.mainContextMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            resources.ApplyResources(this.mainContextMenu, "mainContextMenu");
            // 
            // cmiRefresh
            // 
            this.cmiRefresh.Name = "cmiRefresh";
            resources.ApplyResources(this.cmiRefresh, "cmiRefresh");
            this.cmiRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // cmiBack
            // 
            this.cmiBack.Name = "cmiBack";
            resources.ApplyResources(this.cmiBack, "cmiBack");
            this.cmiBack.Click += new System.EventHandler(this.ddbtnBack_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // cmiNewFolder
            // 
            this.cmiNewFolder.Name = "cmiNewFolder";
            resources.ApplyResources(this.cmiNewFolder, "cmiNewFolder");
            this.cmiNewFolder.Click += new System.EventHandler(this.btnNewFolder_Click);
            // 
            // cmiDelete
            // 
            this.cmiDelete.Name = "cmiDelete";
            resources.ApplyResources(this.cmiDelete, "cmiDelete");
            this.cmiDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // cmiSorting
            // 
            this.cmiSorting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiAscending,
            this.cmiDescending});
            this.cmiSorting.Name = "cmiSorting";
            resources.ApplyResources(this.cmiSorting, "cmiSorting");
            // 
            // cmiAscending
            // 
            this.cmiAscending.CheckOnClick = true;
            this.cmiAscending.Name = "cmiAscending";
            resources.ApplyResources(this.cmiAscending, "cmiAscending");
            this.cmiAscending.Click += new System.EventHandler(this.cmiAscending_Click);
            // 
            // cmiDescending
            // 
            this.cmiDescending.CheckOnClick = true;
            this.cmiDescending.Name = "cmiDescending";
            resources.ApplyResources(this.cmiDescending, "cmiDescending");
            this.cmiDescending.Click += new System.EventHandler(this.cmiDescending_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // cmiCopy
            // 
            this.cmiCopy.Name = "cmiCopy";
            resources.ApplyResources(this.cmiCopy, "cmiCopy");
            this.cmiCopy.Click += new System.EventHandler(this.cmiCopy_Click);
            // 
            // cmiFullPathCopy
            // 
            this.cmiFullPathCopy.Name = "cmiFullPathCopy";
            resources.ApplyResources(this.cmiFullPathCopy, "cmiFullPathCopy");
            this.cmiFullPathCopy.Click += new System.EventHandler(this.cmiFullPathCopy_Click);
            // 
            // cmiPaste
            // 
            this.cmiPaste.Name = "cmiPaste";
            resources.ApplyResources(this.cmiPaste, "cmiPaste");
            this.cmiPaste.Click += new System.EventHandler(this.cmiPaste_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // cmiView
            // 
            this.cmiView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiSmallIcons,
            this.cmiLargeIcons,
            this.cmiTile,
            this.cmiList,
            this.cmiDetails});
            this.cmiView.Name = "cmiView";
            resources.ApplyResources(this.cmiView, "cmiView");
            // 
            // cmiSmallIcons
            // 
            this.cmiSmallIcons.CheckOnClick = true;
            this.cmiSmallIcons.Name = "cmiSmallIcons";
            resources.ApplyResources(this.cmiSmallIcons, "cmiSmallIcons");
            this.cmiSmallIcons.Click += new System.EventHandler(this.ddbtnViewSmallIcons_Click);
            // 
            // cmiLargeIcons
            // 
            this.cmiLargeIcons.CheckOnClick = true;
            this.cmiLargeIcons.Name = "cmiLargeIcons";
            resources.ApplyResources(this.cmiLargeIcons, "cmiLargeIcons");
            this.cmiLargeIcons.Click += new System.EventHandler(this.ddbtnViewLargeIcons_Click);
            // 
            // cmiTile
            // 
            this.cmiTile.CheckOnClick = true;
            resources.ApplyResources(this.cmiTile, "cmiTile");
            this.cmiTile.Name = "cmiTile";
            this.cmiTile.Click += new System.EventHandler(this.ddbtnViewTile_Click);
            // 
            // cmiList
            // 
            this.cmiList.CheckOnClick = true;
            this.cmiList.Name = "cmiList";
            resources.ApplyResources(this.cmiList, "cmiList");
            this.cmiList.Click += new System.EventHandler(this.ddbtnViewList_Click);
            // 
            // cmiDetails
            // 
            this.cmiDetails.CheckOnClick = true;
            this.cmiDetails.Name = "cmiDetails";
            resources.ApplyResources(this.cmiDetails, "cmiDetails");
            this.cmiDetails.Click += new System.EventHandler(this.ddbtnViewDetails_Click);
            // 
            // ldbLocations
            // 
            this.ldbLocations.AllowNodeDraggingOut = false;
            this.ldbLocations.DataBufferSize = -1;
            this.ldbLocations.ShowChildrensOfInvisibleNode = false;
            this.ldbLocations.SortingComparer = null;
            // 
            // lvbTreeLocations
            // 
            this.lvbTreeLocations.AutoFitRow = false;
            this.lvbTreeLocations.Caption = false;
            resources.ApplyResources(this.lvbTreeLocations, "lvbTreeLocations");
            this.lvbTreeLocations.Indent = 3;
            this.lvbTreeLocations.InitialIndent = 1;
            this.lvbTreeLocations.Name = "lvbTreeLocations";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseMnemonic = false;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.MinimumSize = new System.Drawing.Size(90, 0);
            this.lblName.Name = "lblName";
            // 
            // cbName
            // 
            resources.ApplyResources(this.cbName, "cbName");
            this.cbName.ContextMenuStrip = this.mainContextMenu;
            this.cbName.FormattingEnabled = true;
            this.cbName.MinimumSize = new System.Drawing.Size(150, 0);
            this.cbName.Name = "cbName";
            this.toolTipButtons.SetToolTip(this.cbName, resources.GetString("cbName.ToolTip"));
            this.cbName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextFields_KeyPressed);
            this.cbName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextFields_MouseClick);
            this.cbName.TextChanged += new System.EventHandler(this.cbName_TextChanged);
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.MinimumSize = new System.Drawing.Size(90, 0);
            this.lblType.Name = "lblType";
            // 
            // cbType
            // 
            resources.ApplyResources(this.cbType, "cbType");
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.MinimumSize = new System.Drawing.Size(150, 0);
            this.cbType.Name = "cbType";
            this.toolTipButtons.SetToolTip(this.cbType, resources.GetString("cbType.ToolTip"));
            this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectionChanged);
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.MinimumSize = new System.Drawing.Size(90, 0);
            this.lblDescription.Name = "lblDescription";
            // 
            // tbDescription
            // 
            resources.ApplyResources(this.tbDescription, "tbDescription");
            this.tbDescription.ContextMenuStrip = this.mainContextMenu;
            this.tbDescription.MinimumSize = new System.Drawing.Size(150, 4);
            this.tbDescription.Name = "tbDescription";
            this.toolTipButtons.SetToolTip(this.tbDescription, resources.GetString("tbDescription.ToolTip"));
            this.tbDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbDescription_OnKeyDown);
            this.tbDescription.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextFields_MouseClick);
            // 
            // lvReports
            // 
            resources.ApplyResources(this.lvReports, "lvReports");
            this.lvReports.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col0,
            this.col1,
            this.col2,
            this.col3});
            this.lvReports.FullRowSelect = true;
            this.lvReports.LabelEdit = true;
            this.lvReports.MinimumSize = new System.Drawing.Size(500, 4);
            this.lvReports.MultiSelect = false;
            this.lvReports.Name = "lvReports";
            this.lvReports.TileSize = new System.Drawing.Size(64, 64);
            this.lvReports.UseCompatibleStateImageBehavior = false;
            this.lvReports.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvReportsItem_LabelChanged);
            this.lvReports.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvReports_ColumnClick);
            this.lvReports.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvReportsItem_SelectionChanged);
            this.lvReports.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvReports_MouseClick);
            // 
            // col0
            // 
            resources.ApplyResources(this.col0, "col0");
            // 
            // col1
            // 
            resources.ApplyResources(this.col1, "col1");
            // 
            // col2
            // 
            resources.ApplyResources(this.col2, "col2");
            // 
            // col3
            // 
            resources.ApplyResources(this.col3, "col3");
            // 
            // checkDefault
            // 
            resources.ApplyResources(this.checkDefault, "checkDefault");
            this.checkDefault.MinimumSize = new System.Drawing.Size(250, 0);
            this.checkDefault.Name = "checkDefault";
            this.toolTipButtons.SetToolTip(this.checkDefault, resources.GetString("checkDefault.ToolTip"));
            this.checkDefault.UseVisualStyleBackColor = true;
            this.checkDefault.CheckStateChanged += new System.EventHandler(this.checkDefault_CheckStateChanged);
            // 
            // pnlTools
            // 
            resources.ApplyResources(this.pnlTools, "pnlTools");
            this.pnlTools.Controls.Add(this.hToolStrip);
            this.pnlTools.Name = "pnlTools";
            // 
            // hToolStrip
            // 
            this.hToolStrip.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.hToolStrip, "hToolStrip");
            this.hToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.hToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ddbtnBack,
            this.btnLevelUp,
            this.toolStripSeparator2,
            this.btnRefresh,
            this.btnDelete,
            this.btnNewFolder,
            this.ddbtnView});
            this.hToolStrip.Name = "hToolStrip";
            this.hToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // ddbtnBack
            // 
            resources.ApplyResources(this.ddbtnBack, "ddbtnBack");
            this.ddbtnBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ddbtnBack.Margin = new System.Windows.Forms.Padding(0);
            this.ddbtnBack.Name = "ddbtnBack";
            this.ddbtnBack.Padding = new System.Windows.Forms.Padding(3);
            this.ddbtnBack.ButtonClick += new System.EventHandler(this.ddbtnBack_Click);
            // 
            // btnLevelUp
            // 
            resources.ApplyResources(this.btnLevelUp, "btnLevelUp");
            this.btnLevelUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLevelUp.Margin = new System.Windows.Forms.Padding(0);
            this.btnLevelUp.Name = "btnLevelUp";
            this.btnLevelUp.Padding = new System.Windows.Forms.Padding(3);
            this.btnLevelUp.Click += new System.EventHandler(this.btnLevelUp_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Padding = new System.Windows.Forms.Padding(3);
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(0);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Padding = new System.Windows.Forms.Padding(3);
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDelete.Margin = new System.Windows.Forms.Padding(0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Padding = new System.Windows.Forms.Padding(3);
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnNewFolder
            // 
            resources.ApplyResources(this.btnNewFolder, "btnNewFolder");
            this.btnNewFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNewFolder.Margin = new System.Windows.Forms.Padding(0);
            this.btnNewFolder.Name = "btnNewFolder";
            this.btnNewFolder.Padding = new System.Windows.Forms.Padding(3);
            this.btnNewFolder.Click += new System.EventHandler(this.btnNewFolder_Click);
            // 
            // ddbtnView
            // 
            resources.ApplyResources(this.ddbtnView, "ddbtnView");
            this.ddbtnView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ddbtnView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ddbtnViewSmallIcons,
            this.ddbtnViewLargeIcons,
            this.ddbtnViewTile,
            this.ddbtnViewList,
            this.ddbtnViewDetails});
            this.ddbtnView.Margin = new System.Windows.Forms.Padding(0);
            this.ddbtnView.Name = "ddbtnView";
            this.ddbtnView.Padding = new System.Windows.Forms.Padding(3);
            // 
            // ddbtnViewSmallIcons
            // 
            this.ddbtnViewSmallIcons.CheckOnClick = true;
            this.ddbtnViewSmallIcons.Name = "ddbtnViewSmallIcons";
            resources.ApplyResources(this.ddbtnViewSmallIcons, "ddbtnViewSmallIcons");
            this.ddbtnViewSmallIcons.Click += new System.EventHandler(this.ddbtnViewSmallIcons_Click);
            // 
            // ddbtnViewLargeIcons
            // 
            this.ddbtnViewLargeIcons.CheckOnClick = true;
            this.ddbtnViewLargeIcons.Name = "ddbtnViewLargeIcons";
            resources.ApplyResources(this.ddbtnViewLargeIcons, "ddbtnViewLargeIcons");
            this.ddbtnViewLargeIcons.Click += new System.EventHandler(this.ddbtnViewLargeIcons_Click);
            // 
            // ddbtnViewTile
            // 
            this.ddbtnViewTile.CheckOnClick = true;
            resources.ApplyResources(this.ddbtnViewTile, "ddbtnViewTile");
            this.ddbtnViewTile.Name = "ddbtnViewTile";
            this.ddbtnViewTile.Click += new System.EventHandler(this.ddbtnViewTile_Click);
            // 
            // ddbtnViewList
            // 
            this.ddbtnViewList.CheckOnClick = true;
            this.ddbtnViewList.Name = "ddbtnViewList";
            resources.ApplyResources(this.ddbtnViewList, "ddbtnViewList");
            this.ddbtnViewList.Click += new System.EventHandler(this.ddbtnViewList_Click);
            // 
            // ddbtnViewDetails
            // 
            this.ddbtnViewDetails.CheckOnClick = true;
            this.ddbtnViewDetails.Name = "ddbtnViewDetails";
            resources.ApplyResources(this.ddbtnViewDetails, "ddbtnViewDetails");
            this.ddbtnViewDetails.Click += new System.EventHandler(this.ddbtnViewDetails_Click);
            // 
            // btnOpenSave
            // 
            resources.ApplyResources(this.btnOpenSave, "btnOpenSave");
            this.btnOpenSave.Name = "btnOpenSave";
            this.btnOpenSave.UseMnemonic = false;
            this.btnOpenSave.UseVisualStyleBackColor = true;
            // 
            // appearanceContextMenu
            // 
            this.appearanceContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiAppearSmall,
            this.cmiAppearLarge,
            this.cmiAppearTree});
            this.appearanceContextMenu.Name = "appearanceContextMenu";
            resources.ApplyResources(this.appearanceContextMenu, "appearanceContextMenu");
            // 
            // cmiAppearSmall
            // 
            this.cmiAppearSmall.CheckOnClick = true;
            this.cmiAppearSmall.Name = "cmiAppearSmall";
            resources.ApplyResources(this.cmiAppearSmall, "cmiAppearSmall");
            this.cmiAppearSmall.Click += new System.EventHandler(this.cmiAppearSmall_click);
            // 
            // cmiAppearLarge
            // 
            this.cmiAppearLarge.CheckOnClick = true;
            this.cmiAppearLarge.Name = "cmiAppearLarge";
            resources.ApplyResources(this.cmiAppearLarge, "cmiAppearLarge");
            this.cmiAppearLarge.Click += new System.EventHandler(this.cmiAppearLarge_click);
            // 
            // cmiAppearTree
            // 
            this.cmiAppearTree.CheckOnClick = true;
            this.cmiAppearTree.Name = "cmiAppearTree";
            resources.ApplyResources(this.cmiAppearTree, "cmiAppearTree");
            this.cmiAppearTree.Click += new System.EventHandler(this.cmiAppearTree_click);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.MinimumSize = new System.Drawing.Size(620, 200);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.vToolStrip);
            this.splitContainer1.Panel1.Controls.Add(this.lvbTreeLocations);
            this.splitContainer1.Panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.vToolstrip_MouseClick);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btnHelp);
            this.splitContainer1.Panel2.Controls.Add(this.lvReports);
            this.splitContainer1.Panel2.Controls.Add(this.lblName);
            this.splitContainer1.Panel2.Controls.Add(this.checkDefault);
            this.splitContainer1.Panel2.Controls.Add(this.cbType);
            this.splitContainer1.Panel2.Controls.Add(this.cbName);
            this.splitContainer1.Panel2.Controls.Add(this.btnOpenSave);
            this.splitContainer1.Panel2.Controls.Add(this.lblType);
            this.splitContainer1.Panel2.Controls.Add(this.lblDescription);
            this.splitContainer1.Panel2.Controls.Add(this.tbDescription);
            this.splitContainer1.Panel2.Controls.Add(this.btnCancel);
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseMnemonic = false;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // pbIcon
            // 
            this.pbIcon.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.pbIcon, "pbIcon");
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.TabStop = false;
            // 
            // OpenSaveAsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.cbTreeLocationsTextBox);
            this.Controls.Add(this.pbIcon);
            this.Controls.Add(this.pnlTools);
            this.Controls.Add(this.cbTreeLocations);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.tbLocationPath);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenSaveAsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.OpenSaveDialog_Shown);
            this.Closed += new System.EventHandler(this.OpenSaveDialog_Close);
            this.ResizeEnd += new System.EventHandler(this.mainwindow_OnResizeEnd);
            this.Resize += new System.EventHandler(this.mainwindow_OnResize);
            this.vToolStrip.ResumeLayout(false);
            this.vToolStrip.PerformLayout();
            this.mainContextMenu.ResumeLayout(false);
            this.pnlTools.ResumeLayout(false);
            this.pnlTools.PerformLayout();
            this.hToolStrip.ResumeLayout(false);
            this.hToolStrip.PerformLayout();
            this.appearanceContextMenu.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        
        #endregion
    }
}
