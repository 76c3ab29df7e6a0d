namespace AlnoLix.Controls
{
    partial class uscManageDatabaseAliasesContainer
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pnlToolBar;
        private System.Windows.Forms.ToolBar tbarMain;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Panel pnlMain;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscManageDatabaseAliasesContainer));
            this.pnlToolBar = new System.Windows.Forms.Panel();
            this.tbarMain = new System.Windows.Forms.ToolBar();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlToolBar
            // 
            this.pnlToolBar.Controls.Add(this.tbarMain);
            resources.ApplyResources(this.pnlToolBar, "pnlToolBar");
            this.pnlToolBar.Name = "pnlToolBar";
            // 
            // tbarMain
            // 
            resources.ApplyResources(this.tbarMain, "tbarMain");
            this.tbarMain.Divider = false;
            this.tbarMain.Name = "tbarMain";
            this.tbarMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbarMain_ButtonClick);
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblHeader.Name = "lblHeader";
            // 
            // pnlMain
            // 
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Name = "pnlMain";
            // 
            // uscManageDatabaseAliasesContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.pnlToolBar);
            this.Name = "uscManageDatabaseAliasesContainer";
            resources.ApplyResources(this, "$this");
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.uscManageDatabaseAliasesContainer_HelpRequested);
            this.Enter += new System.EventHandler(this.uscManageDatabaseAliasesContainer_Enter);
            this.pnlToolBar.ResumeLayout(false);
            this.pnlToolBar.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
