namespace EltaNor.Forms.EditDatabaseAlias
{
    partial class EditDatabaseAliasForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditDatabaseAliasForm));
            this.label6 = new System.Windows.Forms.Label();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.tpAdvanced = new System.Windows.Forms.TabPage();
            this.lvAdvanced = new QuaneRaControls.ListViewTree();
            this.tpAuthentication = new System.Windows.Forms.TabPage();
            this.dbSettings = new System.Windows.Forms.GroupBox();
            this.comboProfile = new System.Windows.Forms.ComboBox();
            this.lblProfile = new System.Windows.Forms.Label();
            this.cbConnectAtLogon = new System.Windows.Forms.CheckBox();
            this.gbCredentials = new System.Windows.Forms.GroupBox();
            this.comboAuthentication = new System.Windows.Forms.ComboBox();
            this.cbRememberPassword = new System.Windows.Forms.CheckBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.cbRememberUserName = new System.Windows.Forms.CheckBox();
            this.lblAuthentication = new System.Windows.Forms.Label();
            this.tbUserName = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.gbAdvanced = new System.Windows.Forms.GroupBox();
            this.panelAuthentication = new System.Windows.Forms.Panel();
            this.tpDatabase = new System.Windows.Forms.TabPage();
            this.gbDatabase = new System.Windows.Forms.GroupBox();
            this.cbDriver = new System.Windows.Forms.ComboBox();
            this.lblDriver = new System.Windows.Forms.Label();
            this.panelDatabase = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.cbDatabaseProvider = new System.Windows.Forms.ComboBox();
            this.lblDatabaseProvider = new System.Windows.Forms.Label();
            this.gbAlias = new System.Windows.Forms.GroupBox();
            this.tbAliasDescription = new System.Windows.Forms.TextBox();
            this.lblAliasDescription = new System.Windows.Forms.Label();
            this.tbAliasName = new System.Windows.Forms.TextBox();
            this.lblAliasName = new System.Windows.Forms.Label();
            this.tcDatabaseAlias = new System.Windows.Forms.TabControl();
            this.tpAdvanced.SuspendLayout();
            this.tpAuthentication.SuspendLayout();
            this.dbSettings.SuspendLayout();
            this.gbCredentials.SuspendLayout();
            this.gbAdvanced.SuspendLayout();
            this.tpDatabase.SuspendLayout();
            this.gbDatabase.SuspendLayout();
            this.gbAlias.SuspendLayout();
            this.tcDatabaseAlias.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label6.Name = "label6";
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Name = "btnTest";
            this.btnTest.Click += new System.EventHandler(this.OnEventTestConnection);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.OnEventOK);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.OnEventHelp);
            // 
            // tpAdvanced
            // 
            this.tpAdvanced.Controls.Add(this.lvAdvanced);
            resources.ApplyResources(this.tpAdvanced, "tpAdvanced");
            this.tpAdvanced.Name = "tpAdvanced";
            this.tpAdvanced.UseVisualStyleBackColor = true;
            // 
            // lvAdvanced
            // 
            this.lvAdvanced.AutoFitRow = false;
            this.lvAdvanced.Caption = false;
            resources.ApplyResources(this.lvAdvanced, "lvAdvanced");
            this.lvAdvanced.Name = "lvAdvanced";
            this.lvAdvanced.SelectParentOnCollapse = false;
            // 
            // tpAuthentication
            // 
            this.tpAuthentication.Controls.Add(this.dbSettings);
            this.tpAuthentication.Controls.Add(this.gbCredentials);
            this.tpAuthentication.Controls.Add(this.gbAdvanced);
            resources.ApplyResources(this.tpAuthentication, "tpAuthentication");
            this.tpAuthentication.Name = "tpAuthentication";
            this.tpAuthentication.UseVisualStyleBackColor = true;
            // 
            // dbSettings
            // 
            this.dbSettings.Controls.Add(this.comboProfile);
            this.dbSettings.Controls.Add(this.lblProfile);
            this.dbSettings.Controls.Add(this.cbConnectAtLogon);
            resources.ApplyResources(this.dbSettings, "dbSettings");
            this.dbSettings.Name = "dbSettings";
            this.dbSettings.TabStop = false;
            // 
            // comboProfile
            // 
            this.comboProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboProfile.FormattingEnabled = true;
            resources.ApplyResources(this.comboProfile, "comboProfile");
            this.comboProfile.Name = "comboProfile";
            this.comboProfile.SelectedIndexChanged += new System.EventHandler(this.cbProfile_SelectionChanged);
            // 
            // lblProfile
            // 
            resources.ApplyResources(this.lblProfile, "lblProfile");
            this.lblProfile.Name = "lblProfile";
            // 
            // cbConnectAtLogon
            // 
            resources.ApplyResources(this.cbConnectAtLogon, "cbConnectAtLogon");
            this.cbConnectAtLogon.Name = "cbConnectAtLogon";
            this.cbConnectAtLogon.UseVisualStyleBackColor = true;
            this.cbConnectAtLogon.CheckedChanged += new System.EventHandler(this.cbConnectAtLogon_CheckedChanged);
            // 
            // gbCredentials
            // 
            this.gbCredentials.Controls.Add(this.comboAuthentication);
            this.gbCredentials.Controls.Add(this.cbRememberPassword);
            this.gbCredentials.Controls.Add(this.tbPassword);
            this.gbCredentials.Controls.Add(this.lblPassword);
            this.gbCredentials.Controls.Add(this.cbRememberUserName);
            this.gbCredentials.Controls.Add(this.lblAuthentication);
            this.gbCredentials.Controls.Add(this.tbUserName);
            this.gbCredentials.Controls.Add(this.lblUserName);
            resources.ApplyResources(this.gbCredentials, "gbCredentials");
            this.gbCredentials.Name = "gbCredentials";
            this.gbCredentials.TabStop = false;
            // 
            // comboAuthentication
            // 
            this.comboAuthentication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAuthentication.FormattingEnabled = true;
            resources.ApplyResources(this.comboAuthentication, "comboAuthentication");
            this.comboAuthentication.Name = "comboAuthentication";
            // 
            // cbRememberPassword
            // 
            resources.ApplyResources(this.cbRememberPassword, "cbRememberPassword");
            this.cbRememberPassword.Name = "cbRememberPassword";
            this.cbRememberPassword.UseVisualStyleBackColor = true;
            this.cbRememberPassword.Click += new System.EventHandler(this.cbRememberPassword_Click);
            // 
            // tbPassword
            // 
            resources.ApplyResources(this.tbPassword, "tbPassword");
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Leave += new System.EventHandler(this.tbPassword_Leave);
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // cbRememberUserName
            // 
            resources.ApplyResources(this.cbRememberUserName, "cbRememberUserName");
            this.cbRememberUserName.Name = "cbRememberUserName";
            this.cbRememberUserName.UseVisualStyleBackColor = true;
            this.cbRememberUserName.Click += new System.EventHandler(this.cbRememberUserName_Click);
            // 
            // lblAuthentication
            // 
            resources.ApplyResources(this.lblAuthentication, "lblAuthentication");
            this.lblAuthentication.Name = "lblAuthentication";
            // 
            // tbUserName
            // 
            resources.ApplyResources(this.tbUserName, "tbUserName");
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.TextChanged += new System.EventHandler(this.tbUserName_TextChanged);
            this.tbUserName.Leave += new System.EventHandler(this.tbUserName_Leave);
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            // 
            // gbAdvanced
            // 
            this.gbAdvanced.Controls.Add(this.panelAuthentication);
            resources.ApplyResources(this.gbAdvanced, "gbAdvanced");
            this.gbAdvanced.Name = "gbAdvanced";
            this.gbAdvanced.TabStop = false;
            // 
            // panelAuthentication
            // 
            resources.ApplyResources(this.panelAuthentication, "panelAuthentication");
            this.panelAuthentication.Name = "panelAuthentication";
            // 
            // tpDatabase
            // 
            this.tpDatabase.Controls.Add(this.gbDatabase);
            this.tpDatabase.Controls.Add(this.gbAlias);
            resources.ApplyResources(this.tpDatabase, "tpDatabase");
            this.tpDatabase.Name = "tpDatabase";
            this.tpDatabase.UseVisualStyleBackColor = true;
            // 
            // gbDatabase
            // 
            this.gbDatabase.Controls.Add(this.cbDriver);
            this.gbDatabase.Controls.Add(this.lblDriver);
            this.gbDatabase.Controls.Add(this.panelDatabase);
            this.gbDatabase.Controls.Add(this.label3);
            this.gbDatabase.Controls.Add(this.cbDatabaseProvider);
            this.gbDatabase.Controls.Add(this.lblDatabaseProvider);
            resources.ApplyResources(this.gbDatabase, "gbDatabase");
            this.gbDatabase.Name = "gbDatabase";
            this.gbDatabase.TabStop = false;
            // 
            // cbDriver
            // 
            this.cbDriver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDriver.FormattingEnabled = true;
            resources.ApplyResources(this.cbDriver, "cbDriver");
            this.cbDriver.Name = "cbDriver";
            this.cbDriver.SelectedValueChanged += new System.EventHandler(this.cbDriver_SelectedValueChanged);
            // 
            // lblDriver
            // 
            resources.ApplyResources(this.lblDriver, "lblDriver");
            this.lblDriver.Name = "lblDriver";
            // 
            // panelDatabase
            // 
            resources.ApplyResources(this.panelDatabase, "panelDatabase");
            this.panelDatabase.Name = "panelDatabase";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbDatabaseProvider
            // 
            this.cbDatabaseProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDatabaseProvider.FormattingEnabled = true;
            resources.ApplyResources(this.cbDatabaseProvider, "cbDatabaseProvider");
            this.cbDatabaseProvider.Name = "cbDatabaseProvider";
            this.cbDatabaseProvider.SelectedIndexChanged += new System.EventHandler(this.cbDatabaseProvider_SelectedIndexChanged);
            // 
            // lblDatabaseProvider
            // 
            resources.ApplyResources(this.lblDatabaseProvider, "lblDatabaseProvider");
            this.lblDatabaseProvider.Name = "lblDatabaseProvider";
            // 
            // gbAlias
            // 
            this.gbAlias.Controls.Add(this.tbAliasDescription);
            this.gbAlias.Controls.Add(this.lblAliasDescription);
            this.gbAlias.Controls.Add(this.tbAliasName);
            this.gbAlias.Controls.Add(this.lblAliasName);
            resources.ApplyResources(this.gbAlias, "gbAlias");
            this.gbAlias.Name = "gbAlias";
            this.gbAlias.TabStop = false;
            // 
            // tbAliasDescription
            // 
            resources.ApplyResources(this.tbAliasDescription, "tbAliasDescription");
            this.tbAliasDescription.Name = "tbAliasDescription";
            this.tbAliasDescription.Leave += new System.EventHandler(this.tbAliasDescription_Leave);
            // 
            // lblAliasDescription
            // 
            resources.ApplyResources(this.lblAliasDescription, "lblAliasDescription");
            this.lblAliasDescription.Name = "lblAliasDescription";
            // 
            // tbAliasName
            // 
            resources.ApplyResources(this.tbAliasName, "tbAliasName");
            this.tbAliasName.Name = "tbAliasName";
            this.tbAliasName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbAliasName_KeyDown);
            this.tbAliasName.Leave += new System.EventHandler(this.tbAliasName_Leave);
            // 
            // lblAliasName
            // 
            resources.ApplyResources(this.lblAliasName, "lblAliasName");
            this.lblAliasName.Name = "lblAliasName";
            // 
            // tcDatabaseAlias
            // 
            resources.ApplyResources(this.tcDatabaseAlias, "tcDatabaseAlias");
            this.tcDatabaseAlias.Controls.Add(this.tpDatabase);
            this.tcDatabaseAlias.Controls.Add(this.tpAuthentication);
            this.tcDatabaseAlias.Controls.Add(this.tpAdvanced);
            this.tcDatabaseAlias.Name = "tcDatabaseAlias";
            this.tcDatabaseAlias.SelectedIndex = 0;
            this.tcDatabaseAlias.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.OnPageSelecting);
            this.tcDatabaseAlias.Selected += new System.Windows.Forms.TabControlEventHandler(this.OnPageSelected);
            // 
            // EditDatabaseAliasForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tcDatabaseAlias);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditDatabaseAliasForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tpAdvanced.ResumeLayout(false);
            this.tpAuthentication.ResumeLayout(false);
            this.dbSettings.ResumeLayout(false);
            this.dbSettings.PerformLayout();
            this.gbCredentials.ResumeLayout(false);
            this.gbCredentials.PerformLayout();
            this.gbAdvanced.ResumeLayout(false);
            this.tpDatabase.ResumeLayout(false);
            this.gbDatabase.ResumeLayout(false);
            this.gbAlias.ResumeLayout(false);
            this.gbAlias.PerformLayout();
            this.tcDatabaseAlias.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.TabPage tpAdvanced;
        private QuaneRaControls.ListViewTree lvAdvanced;
        private System.Windows.Forms.TabPage tpAuthentication;
        private System.Windows.Forms.GroupBox dbSettings;
        private System.Windows.Forms.Label lblProfile;
        private System.Windows.Forms.CheckBox cbConnectAtLogon;
        private System.Windows.Forms.GroupBox gbCredentials;
        private System.Windows.Forms.CheckBox cbRememberPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.CheckBox cbRememberUserName;
        private System.Windows.Forms.Label lblAuthentication;
        private System.Windows.Forms.TextBox tbUserName;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.GroupBox gbAdvanced;
        private System.Windows.Forms.Panel panelAuthentication;
        private System.Windows.Forms.TabPage tpDatabase;
        private System.Windows.Forms.GroupBox gbDatabase;
        private System.Windows.Forms.ComboBox cbDriver;
        private System.Windows.Forms.Label lblDriver;
        private System.Windows.Forms.Panel panelDatabase;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbDatabaseProvider;
        private System.Windows.Forms.Label lblDatabaseProvider;
        private System.Windows.Forms.GroupBox gbAlias;
        private System.Windows.Forms.TextBox tbAliasDescription;
        private System.Windows.Forms.Label lblAliasDescription;
        private System.Windows.Forms.TextBox tbAliasName;
        private System.Windows.Forms.Label lblAliasName;
        private System.Windows.Forms.TabControl tcDatabaseAlias;
        private System.Windows.Forms.ComboBox comboAuthentication;
        private System.Windows.Forms.ComboBox comboProfile;
    }
}
