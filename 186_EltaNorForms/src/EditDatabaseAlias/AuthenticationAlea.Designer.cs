namespace EltaNor.Forms.EditDatabaseAlias
{
    partial class AuthenticationAlea
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthenticationAlea));
            this.tbProperties = new System.Windows.Forms.TextBox();
            this.lblProperties = new System.Windows.Forms.Label();
            this.lblEAStatus = new System.Windows.Forms.Label();
            this.comboEventAgentStatus = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // tbProperties
            // 
            resources.ApplyResources(this.tbProperties, "tbProperties");
            this.tbProperties.Name = "tbProperties";
            this.tbProperties.Leave += new System.EventHandler(this.tbProperties_Leave);
            // 
            // lblProperties
            // 
            resources.ApplyResources(this.lblProperties, "lblProperties");
            this.lblProperties.Name = "lblProperties";
            // 
            // lblEAStatus
            // 
            resources.ApplyResources(this.lblEAStatus, "lblEAStatus");
            this.lblEAStatus.Name = "lblEAStatus";
            // 
            // comboEventAgentStatus
            // 
            this.comboEventAgentStatus.FormattingEnabled = true;
            resources.ApplyResources(this.comboEventAgentStatus, "comboEventAgentStatus");
            this.comboEventAgentStatus.Name = "comboEventAgentStatus";
            // 
            // AuthenticationAlea
            // 
            this.Controls.Add(this.comboEventAgentStatus);
            this.Controls.Add(this.lblEAStatus);
            this.Controls.Add(this.tbProperties);
            this.Controls.Add(this.lblProperties);
            this.Name = "AuthenticationAlea";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbProperties;
        private System.Windows.Forms.Label lblProperties;
        private System.Windows.Forms.Label lblEAStatus;
        private System.Windows.Forms.ComboBox comboEventAgentStatus;
    }
}
