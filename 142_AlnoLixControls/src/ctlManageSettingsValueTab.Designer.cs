namespace AlnoLix.Controls
{
  partial class ctlManageSettingsValueTab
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

    #region Component Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlManageSettingsValueTab));
      this.pnlSettingsTree = new System.Windows.Forms.Panel();
      this.cbRoleOrUser = new System.Windows.Forms.ComboBox();
      this.lblPreferedRole = new System.Windows.Forms.Label();
      this.cbPreferedRole = new System.Windows.Forms.ComboBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.pnlDescription = new System.Windows.Forms.Panel();
      this.sbarDescription = new System.Windows.Forms.Label();
      this.panel1.SuspendLayout();
      this.pnlDescription.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlSettingsTree
      // 
      resources.ApplyResources(this.pnlSettingsTree, "pnlSettingsTree");
      this.pnlSettingsTree.Name = "pnlSettingsTree";
      // 
      // cbRoleOrUser
      // 
      this.cbRoleOrUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbRoleOrUser.FormattingEnabled = true;
      resources.ApplyResources(this.cbRoleOrUser, "cbRoleOrUser");
      this.cbRoleOrUser.Name = "cbRoleOrUser";
      this.cbRoleOrUser.Sorted = true;
      this.cbRoleOrUser.SelectedIndexChanged += new System.EventHandler(this.cbRoleOrUser_SelectedIndexChanged);
      // 
      // lblPreferedRole
      // 
      resources.ApplyResources(this.lblPreferedRole, "lblPreferedRole");
      this.lblPreferedRole.Name = "lblPreferedRole";
      // 
      // cbPreferedRole
      // 
      resources.ApplyResources(this.cbPreferedRole, "cbPreferedRole");
      this.cbPreferedRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbPreferedRole.FormattingEnabled = true;
      this.cbPreferedRole.Name = "cbPreferedRole";
      this.cbPreferedRole.SelectedIndexChanged += new System.EventHandler(this.cbPreferedRole_SelectedIndexChanged);
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Controls.Add(this.cbPreferedRole);
      this.panel1.Controls.Add(this.lblPreferedRole);
      this.panel1.MinimumSize = new System.Drawing.Size(416, 24);
      this.panel1.Name = "panel1";
      // 
      // pnlDescription
      // 
      resources.ApplyResources(this.pnlDescription, "pnlDescription");
      this.pnlDescription.Controls.Add(this.sbarDescription);
      this.pnlDescription.Name = "pnlDescription";
      // 
      // sbarDescription
      // 
      this.sbarDescription.AutoEllipsis = true;
      this.sbarDescription.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      resources.ApplyResources(this.sbarDescription, "sbarDescription");
      this.sbarDescription.Name = "sbarDescription";
      this.sbarDescription.UseCompatibleTextRendering = true;
      // 
      // ctlManageSettingsValueTab
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.pnlDescription);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.cbRoleOrUser);
      this.Controls.Add(this.pnlSettingsTree);
      this.Name = "ctlManageSettingsValueTab";
      resources.ApplyResources(this, "$this");
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ctlManageSettingsValueTab_HelpRequested);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.pnlDescription.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Panel pnlSettingsTree;
    private System.Windows.Forms.ComboBox cbRoleOrUser;
    private System.Windows.Forms.Label lblPreferedRole;
    private System.Windows.Forms.ComboBox cbPreferedRole;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel pnlDescription;
    private System.Windows.Forms.Label sbarDescription;
  }
}
