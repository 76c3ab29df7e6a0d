namespace EltaNor.Forms
{
	partial class HierarchyBuilderForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Windows Form Designer generated code


		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EltaNor.Forms.HierarchyBuilderForm));
            this.btnOk = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tvHierarchyStructure = new System.Windows.Forms.TreeView();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.toolStripHierarchy = new System.Windows.Forms.ToolStrip();
            this.tbtnNewString = new System.Windows.Forms.ToolStripSplitButton();
            this.tbtnmnuAsChild = new System.Windows.Forms.ToolStripMenuItem();
            this.tbtnmnuAsSibling = new System.Windows.Forms.ToolStripMenuItem();
            this.tbtnmnuAsParent = new System.Windows.Forms.ToolStripMenuItem();
            this.tbtnDeleteString = new System.Windows.Forms.ToolStripSplitButton();
            this.tbtnmnuDeleteST = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnMoveLeft = new System.Windows.Forms.ToolStripButton();
            this.tbtnMoveRight = new System.Windows.Forms.ToolStripButton();
            this.tbtnMoveUp = new System.Windows.Forms.ToolStripButton();
            this.tbtnMoveDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnShowHiearchyMemberNames = new System.Windows.Forms.ToolStripButton();
            this.tbtnStringGrid = new System.Windows.Forms.ToolStripButton();
            this.tbtnSync = new System.Windows.Forms.ToolStripButton();
            this.btnHelp = new System.Windows.Forms.Button();
            this.ctxmenuInsertFromStringTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxmnuAsChild = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxmnuAsParent = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxmnuAsSibling = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelStringTable = new System.Windows.Forms.Panel();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.label4 = new System.Windows.Forms.Label();
            this.panelLeft.SuspendLayout();
            this.toolStripHierarchy.SuspendLayout();
            this.ctxmenuInsertFromStringTable.SuspendLayout();
            this.panelRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tvHierarchyStructure
            // 
            resources.ApplyResources(this.tvHierarchyStructure, "tvHierarchyStructure");
            this.tvHierarchyStructure.HideSelection = false;
            this.tvHierarchyStructure.LabelEdit = true;
            this.tvHierarchyStructure.Name = "tvHierarchyStructure";
            this.tvHierarchyStructure.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvHierarchyStructure_AfterLabelEdit);
            this.tvHierarchyStructure.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvHierarchyStructure_AfterCollapse);
            this.tvHierarchyStructure.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvHierarchyStructure_AfterExpand);
            this.tvHierarchyStructure.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvHierarchyStructure_AfterSelect);
            this.tvHierarchyStructure.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvHierarchyStructure_NodeMouseDoubleClick);
            this.tvHierarchyStructure.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvHierarchyStructure_KeyDown);
            // 
            // panelLeft
            // 
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Controls.Add(this.tvHierarchyStructure);
            this.panelLeft.Controls.Add(this.toolStripHierarchy);
            this.panelLeft.Name = "panelLeft";
            // 
            // toolStripHierarchy
            // 
            this.toolStripHierarchy.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripHierarchy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnNewString,
            this.tbtnDeleteString,
            this.toolStripSeparator1,
            this.tbtnMoveLeft,
            this.tbtnMoveRight,
            this.tbtnMoveUp,
            this.tbtnMoveDown,
            this.toolStripSeparator3,
            this.tbtnShowHiearchyMemberNames,
            this.tbtnStringGrid,
            this.tbtnSync});
            resources.ApplyResources(this.toolStripHierarchy, "toolStripHierarchy");
            this.toolStripHierarchy.Name = "toolStripHierarchy";
            // 
            // tbtnNewString
            // 
            this.tbtnNewString.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtnNewString.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnmnuAsChild,
            this.tbtnmnuAsSibling,
            this.tbtnmnuAsParent});
            resources.ApplyResources(this.tbtnNewString, "tbtnNewString");
            this.tbtnNewString.Name = "tbtnNewString";
            this.tbtnNewString.ButtonClick += new System.EventHandler(this.tbtnNewString_ButtonClick);
            // 
            // tbtnmnuAsChild
            // 
            this.tbtnmnuAsChild.Name = "tbtnmnuAsChild";
            resources.ApplyResources(this.tbtnmnuAsChild, "tbtnmnuAsChild");
            this.tbtnmnuAsChild.Click += new System.EventHandler(this.tbtnmnuAsChild_Click);
            // 
            // tbtnmnuAsSibling
            // 
            this.tbtnmnuAsSibling.Name = "tbtnmnuAsSibling";
            resources.ApplyResources(this.tbtnmnuAsSibling, "tbtnmnuAsSibling");
            this.tbtnmnuAsSibling.Click += new System.EventHandler(this.tbtnmnuAsSibling_Click);
            // 
            // tbtnmnuAsParent
            // 
            this.tbtnmnuAsParent.Name = "tbtnmnuAsParent";
            resources.ApplyResources(this.tbtnmnuAsParent, "tbtnmnuAsParent");
            this.tbtnmnuAsParent.Click += new System.EventHandler(this.tbtnmnuAsParent_Click);
            // 
            // tbtnDeleteString
            // 
            this.tbtnDeleteString.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtnDeleteString.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnmnuDeleteST});
            resources.ApplyResources(this.tbtnDeleteString, "tbtnDeleteString");
            this.tbtnDeleteString.Name = "tbtnDeleteString";
            this.tbtnDeleteString.ButtonClick += new System.EventHandler(this.tbtnDeleteString_ButtonClick);
            // 
            // tbtnmnuDeleteST
            // 
            this.tbtnmnuDeleteST.Name = "tbtnmnuDeleteST";
            resources.ApplyResources(this.tbtnmnuDeleteST, "tbtnmnuDeleteST");
            this.tbtnmnuDeleteST.Click += new System.EventHandler(this.tbtnmnuDeleteST_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tbtnMoveLeft
            // 
            this.tbtnMoveLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbtnMoveLeft, "tbtnMoveLeft");
            this.tbtnMoveLeft.Name = "tbtnMoveLeft";
            this.tbtnMoveLeft.Click += new System.EventHandler(this.tbtnMoveLeft_Click);
            // 
            // tbtnMoveRight
            // 
            this.tbtnMoveRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbtnMoveRight, "tbtnMoveRight");
            this.tbtnMoveRight.Name = "tbtnMoveRight";
            this.tbtnMoveRight.Click += new System.EventHandler(this.tbtnMoveRight_Click);
            // 
            // tbtnMoveUp
            // 
            this.tbtnMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbtnMoveUp, "tbtnMoveUp");
            this.tbtnMoveUp.Name = "tbtnMoveUp";
            this.tbtnMoveUp.Click += new System.EventHandler(this.tbtnMoveUp_Click);
            // 
            // tbtnMoveDown
            // 
            this.tbtnMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbtnMoveDown, "tbtnMoveDown");
            this.tbtnMoveDown.Name = "tbtnMoveDown";
            this.tbtnMoveDown.Click += new System.EventHandler(this.tbtnMoveDown_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tbtnShowHiearchyMemberNames
            // 
            this.tbtnShowHiearchyMemberNames.CheckOnClick = true;
            this.tbtnShowHiearchyMemberNames.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbtnShowHiearchyMemberNames, "tbtnShowHiearchyMemberNames");
            this.tbtnShowHiearchyMemberNames.Name = "tbtnShowHiearchyMemberNames";
            this.tbtnShowHiearchyMemberNames.Click += new System.EventHandler(this.tbtnShowHiearchyMemberNames_Click);
            // 
            // tbtnStringGrid
            // 
            this.tbtnStringGrid.Checked = true;
            this.tbtnStringGrid.CheckOnClick = true;
            this.tbtnStringGrid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbtnStringGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbtnStringGrid, "tbtnStringGrid");
            this.tbtnStringGrid.Name = "tbtnStringGrid";
            this.tbtnStringGrid.Click += new System.EventHandler(this.tbtnStringGrid_Click);
            // 
            // tbtnSync
            // 
            this.tbtnSync.Checked = true;
            this.tbtnSync.CheckOnClick = true;
            this.tbtnSync.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbtnSync.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbtnSync, "tbtnSync");
            this.tbtnSync.Name = "tbtnSync";
            this.tbtnSync.Click += new System.EventHandler(this.tbtnSync_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // ctxmenuInsertFromStringTable
            // 
            this.ctxmenuInsertFromStringTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxmnuAsChild,
            this.ctxmnuAsParent,
            this.ctxmnuAsSibling});
            this.ctxmenuInsertFromStringTable.Name = "ctxmenuInsertFromStringTable";
            resources.ApplyResources(this.ctxmenuInsertFromStringTable, "ctxmenuInsertFromStringTable");
            // 
            // ctxmnuAsChild
            // 
            this.ctxmnuAsChild.Name = "ctxmnuAsChild";
            resources.ApplyResources(this.ctxmnuAsChild, "ctxmnuAsChild");
            // 
            // ctxmnuAsParent
            // 
            this.ctxmnuAsParent.Name = "ctxmnuAsParent";
            resources.ApplyResources(this.ctxmnuAsParent, "ctxmnuAsParent");
            // 
            // ctxmnuAsSibling
            // 
            this.ctxmnuAsSibling.Name = "ctxmnuAsSibling";
            resources.ApplyResources(this.ctxmnuAsSibling, "ctxmnuAsSibling");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panelRight
            // 
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.Controls.Add(this.panelStringTable);
            this.panelRight.Name = "panelRight";
            // 
            // panelStringTable
            // 
            resources.ApplyResources(this.panelStringTable, "panelStringTable");
            this.panelStringTable.Name = "panelStringTable";
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.label2);
            this.splitContainer.Panel1.Controls.Add(this.panelLeft);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.label1);
            this.splitContainer.Panel2.Controls.Add(this.panelRight);
            this.splitContainer.TabStop = false;
            this.splitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer_SplitterMoved);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Name = "label4";
            // 
            // HierarchyBuilderForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOk);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HierarchyBuilderForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HierarchyBuilderForm_FormClosing);
            this.Load += new System.EventHandler(this.HierarchyBuilderForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HierarchyBuilderForm_KeyDown);
            this.panelLeft.ResumeLayout(false);
            this.panelLeft.PerformLayout();
            this.toolStripHierarchy.ResumeLayout(false);
            this.toolStripHierarchy.PerformLayout();
            this.ctxmenuInsertFromStringTable.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TreeView tvHierarchyStructure;
		private System.Windows.Forms.Panel panelLeft;
		private System.Windows.Forms.ToolStrip toolStripHierarchy;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton tbtnMoveLeft;
		private System.Windows.Forms.ToolStripButton tbtnMoveRight;
		private System.Windows.Forms.ToolStripButton tbtnMoveUp;
		private System.Windows.Forms.ToolStripButton tbtnMoveDown;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.ToolStripSplitButton tbtnDeleteString;
		private System.Windows.Forms.ToolStripMenuItem tbtnmnuDeleteST;
		private System.Windows.Forms.ToolStripSplitButton tbtnNewString;
		private System.Windows.Forms.ToolStripMenuItem tbtnmnuAsChild;
		private System.Windows.Forms.ToolStripMenuItem tbtnmnuAsSibling;
		private System.Windows.Forms.ToolStripMenuItem tbtnmnuAsParent;
		private System.Windows.Forms.ContextMenuStrip ctxmenuInsertFromStringTable;
		private System.Windows.Forms.ToolStripMenuItem ctxmnuAsChild;
		private System.Windows.Forms.ToolStripMenuItem ctxmnuAsParent;
		private System.Windows.Forms.ToolStripMenuItem ctxmnuAsSibling;
		private System.Windows.Forms.ToolStripButton tbtnStringGrid;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panelRight;
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.Panel panelStringTable;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ToolStripButton tbtnShowHiearchyMemberNames;
		private System.Windows.Forms.ToolStripButton tbtnSync;
	}
}
