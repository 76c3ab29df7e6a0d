namespace AlnoLix.Controls
{
    partial class ctlManageSettingsValue
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlManageSettingsValue));
            this.lblHeader = new System.Windows.Forms.Label();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabpGlobal = new System.Windows.Forms.TabPage();
            this.tabpRole = new System.Windows.Forms.TabPage();
            this.tabpUser = new System.Windows.Forms.TabPage();
            this.tabpLanguages = new System.Windows.Forms.TabPage();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.tbbRefresh = new System.Windows.Forms.ToolBarButton();
            this.tbbHelp = new System.Windows.Forms.ToolBarButton();
            this.tbbIISRestart = new System.Windows.Forms.ToolBarButton();
            this.tabMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblHeader.Name = "lblHeader";
            // 
            // tabMain
            // 
            resources.ApplyResources(this.tabMain, "tabMain");
            this.tabMain.Controls.Add(this.tabpGlobal);
            this.tabMain.Controls.Add(this.tabpRole);
            this.tabMain.Controls.Add(this.tabpUser);
            this.tabMain.Controls.Add(this.tabpLanguages);
            this.tabMain.Multiline = true;
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
            // 
            // tabpGlobal
            // 
            resources.ApplyResources(this.tabpGlobal, "tabpGlobal");
            this.tabpGlobal.Name = "tabpGlobal";
            this.tabpGlobal.UseVisualStyleBackColor = true;
            // 
            // tabpRole
            // 
            resources.ApplyResources(this.tabpRole, "tabpRole");
            this.tabpRole.Name = "tabpRole";
            this.tabpRole.UseVisualStyleBackColor = true;
            // 
            // tabpUser
            // 
            resources.ApplyResources(this.tabpUser, "tabpUser");
            this.tabpUser.Name = "tabpUser";
            this.tabpUser.UseVisualStyleBackColor = true;
            // 
            // tabpLanguages
            // 
            resources.ApplyResources(this.tabpLanguages, "tabpLanguages");
            this.tabpLanguages.Name = "tabpLanguages";
            this.tabpLanguages.UseVisualStyleBackColor = true;
            // 
            // toolBar1
            // 
            resources.ApplyResources(this.toolBar1, "toolBar1");
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbbRefresh,
            this.tbbHelp,
            this.tbbIISRestart});
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // tbbRefresh
            // 
            this.tbbRefresh.Name = "tbbRefresh";
            // 
            // tbbHelp
            // 
            this.tbbHelp.Name = "tbbHelp";
            // 
            // tbbIISRestart
            // 
            this.tbbIISRestart.Name = "tbbIISRestart";
            // 
            // ctlManageSettingsValue
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.lblHeader);
            this.MinimumSize = new System.Drawing.Size(100, 0);
            this.Name = "ctlManageSettingsValue";
            resources.ApplyResources(this, "$this");
            this.tabMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabpGlobal;
        private System.Windows.Forms.TabPage tabpRole;
        private System.Windows.Forms.TabPage tabpUser;
        private System.Windows.Forms.TabPage tabpLanguages;
        private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.ToolBarButton tbbRefresh;
        private System.Windows.Forms.ToolBarButton tbbHelp;
        private System.Windows.Forms.ToolBarButton tbbIISRestart;
    }
}
