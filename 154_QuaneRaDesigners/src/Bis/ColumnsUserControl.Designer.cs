namespace QuaneRa.Designers.Bis
{
    partial class ColumnsUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private QuaneRaControls.ListViewTree lvColumns;
        private System.Windows.Forms.ToolStrip tsTop;
        private System.Windows.Forms.ToolStripButton bUp;
        private System.Windows.Forms.ToolStripButton bDown;
        private System.Windows.Forms.ToolStripButton bAddVar;
        private System.Windows.Forms.ToolStripButton bRemoveVar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnsUserControl));
            this.lvColumns = new QuaneRaControls.ListViewTree();
            this.tsTop = new System.Windows.Forms.ToolStrip();
            this.bUp = new System.Windows.Forms.ToolStripButton();
            this.bDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bAddVar = new System.Windows.Forms.ToolStripButton();
            this.bRemoveVar = new System.Windows.Forms.ToolStripButton();
            this.tsTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvColumns
            // 
            this.lvColumns.Caption = false;
            resources.ApplyResources(this.lvColumns, "lvColumns");
            this.lvColumns.EnableContextMenu = false;
            this.lvColumns.Name = "lvColumns";
            this.lvColumns.NodeDeleting += new System.EventHandler<QuaneRaControls.ListControlDeletingEventArgs>(this.OnColumnsNodeDeleting);
            this.lvColumns.NodeDeleted += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.OnColumnsNodeDeleted);
            this.lvColumns.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.OnSelectionChanged);
            this.lvColumns.NodeCheckStateChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.OnNodeCheckStateChanged);
            this.lvColumns.NodeDoubleClicked += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.OnColumnsNodeDoubleClicked);
            // 
            // tsTop
            // 
            this.tsTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bUp,
            this.bDown,
            this.toolStripSeparator1,
            this.bAddVar,
            this.bRemoveVar});
            resources.ApplyResources(this.tsTop, "tsTop");
            this.tsTop.Name = "tsTop";
            // 
            // bUp
            // 
            this.bUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bUp, "bUp");
            this.bUp.Name = "bUp";
            this.bUp.Click += new System.EventHandler(this.OnButtonUpClick);
            // 
            // bDown
            // 
            this.bDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bDown, "bDown");
            this.bDown.Name = "bDown";
            this.bDown.Click += new System.EventHandler(this.OnButtonDownClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // bAddVar
            // 
            this.bAddVar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bAddVar, "bAddVar");
            this.bAddVar.Name = "bAddVar";
            this.bAddVar.Click += new System.EventHandler(this.OnAddVarClick);
            // 
            // bRemoveVar
            // 
            this.bRemoveVar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bRemoveVar, "bRemoveVar");
            this.bRemoveVar.Name = "bRemoveVar";
            this.bRemoveVar.Click += new System.EventHandler(this.OnRemoveVarClick);
            // 
            // ColumnsUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.lvColumns);
            this.Controls.Add(this.tsTop);
            this.Name = "ColumnsUserControl";
            this.tsTop.ResumeLayout(false);
            this.tsTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
