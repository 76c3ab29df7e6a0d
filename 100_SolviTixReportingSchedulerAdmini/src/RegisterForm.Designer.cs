namespace SolviTix.Reporting.SchedulerAdministration
{
    internal partial class RegisterForm
    {
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private QuaneRaControls.ListDocTree ldProjects;
        private QuaneRaControls.ListDocTree ldCatalogs;
        private QuaneRaControls.ListDocBase ldCOSes;
        private System.Windows.Forms.Label label6;
        private QuaneRaControls.ListViewCombo lvCOSes;
        private QuaneRaControls.ListViewCombo lvProjects;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Label label5;
        private QuaneRaControls.ListViewCombo lvCatalogs;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblAuthentication;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox tbUserName;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TabControl tcSelection;
        private System.Windows.Forms.TabPage tpGeneral;
        private QuaneRaControls.ListViewCombo lvAuthentication;
        private System.Windows.Forms.TabPage tpSettings;
        private QuaneRaControls.ListDocBox ldAuthentication;
        private System.Windows.Forms.GroupBox gbSettings;
        private System.Windows.Forms.NumericUpDown numMaxProtocols;
        private System.Windows.Forms.CheckBox cbEnableProtocol;
        private System.Windows.Forms.GroupBox gbProtocolFields;
        private System.Windows.Forms.CheckBox cbFormat;
        private System.Windows.Forms.CheckBox cbContent;
        private System.Windows.Forms.CheckBox cbDirectory;
        private System.Windows.Forms.CheckBox cbRecipients;
        private System.Windows.Forms.CheckBox cbDuration;
        private System.Windows.Forms.CheckBox cbResult;
        private System.Windows.Forms.CheckBox cbTimeStarted;
        private System.Windows.Forms.Button btnClearProtocol;
        private System.Windows.Forms.CheckBox checkLogLimit;
        private System.Windows.Forms.ErrorProvider error;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabEmail;
        private System.Windows.Forms.TextBox textFromAddress;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textPassword;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textUserName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textSmtpServer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabExport;
        private System.Windows.Forms.TextBox textRootFolderDisplayName;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textRootFolder;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numericSmtpPort;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisterForm));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.ldProjects = new QuaneRaControls.ListDocTree();
            this.ldCatalogs = new QuaneRaControls.ListDocTree();
            this.ldCOSes = new QuaneRaControls.ListDocBase();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lvCatalogs = new QuaneRaControls.ListViewCombo();
            this.lvProjects = new QuaneRaControls.ListViewCombo();
            this.lvCOSes = new QuaneRaControls.ListViewCombo();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblAuthentication = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.tbUserName = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.tcSelection = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.lvAuthentication = new QuaneRaControls.ListViewCombo();
            this.tpSettings = new System.Windows.Forms.TabPage();
            this.btnClearProtocol = new System.Windows.Forms.Button();
            this.gbProtocolFields = new System.Windows.Forms.GroupBox();
            this.cbFormat = new System.Windows.Forms.CheckBox();
            this.cbContent = new System.Windows.Forms.CheckBox();
            this.cbDirectory = new System.Windows.Forms.CheckBox();
            this.cbRecipients = new System.Windows.Forms.CheckBox();
            this.cbDuration = new System.Windows.Forms.CheckBox();
            this.cbResult = new System.Windows.Forms.CheckBox();
            this.cbTimeStarted = new System.Windows.Forms.CheckBox();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.checkLogLimit = new System.Windows.Forms.CheckBox();
            this.numMaxProtocols = new System.Windows.Forms.NumericUpDown();
            this.cbEnableProtocol = new System.Windows.Forms.CheckBox();
            this.tabEmail = new System.Windows.Forms.TabPage();
            this.textFromAddress = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textPassword = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textUserName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numericSmtpPort = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.textSmtpServer = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabExport = new System.Windows.Forms.TabPage();
            this.textRootFolderDisplayName = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textRootFolder = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ldAuthentication = new QuaneRaControls.ListDocBox();
            this.error = new System.Windows.Forms.ErrorProvider(this.components);
            this.tcSelection.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.tpSettings.SuspendLayout();
            this.gbProtocolFields.SuspendLayout();
            this.gbSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxProtocols)).BeginInit();
            this.tabEmail.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSmtpPort)).BeginInit();
            this.tabExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            // 
            // ldProjects
            // 
            this.ldProjects.DataBufferSize = -1;
            this.ldProjects.NodeEditMode = ((QuaneRaControls.EditMode)(8224));
            this.ldProjects.ShowChildrensOfInvisibleNode = false;
            this.ldProjects.SortingComparer = null;
            this.ldProjects.SortingOrder = ((QuaneRaControls.SortOrder)(0));
            // 
            // ldCatalogs
            // 
            this.ldCatalogs.DataBufferSize = -1;
            this.ldCatalogs.NodeEditMode = ((QuaneRaControls.EditMode)(8224));
            this.ldCatalogs.ShowChildrensOfInvisibleNode = false;
            this.ldCatalogs.SortingComparer = null;
            this.ldCatalogs.SortingOrder = ((QuaneRaControls.SortOrder)(0));
            // 
            // ldCOSes
            // 
            this.ldCOSes.DataBufferSize = -1;
            this.ldCOSes.ShowChildrensOfInvisibleNode = false;
            this.ldCOSes.SortingComparer = null;
            this.ldCOSes.SortingOrder = ((QuaneRaControls.SortOrder)(0));
            // 
            // btnConnect
            // 
            resources.ApplyResources(this.btnConnect, "btnConnect");
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // lvCatalogs
            // 
            this.lvCatalogs.Appearance = ((QuaneRaControls.XPStyle)(0));
            this.lvCatalogs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lvCatalogs.Caption = false;
            this.lvCatalogs.DropDownSize = new System.Drawing.Size(187, 0);
            this.lvCatalogs.InitialIndent = 3;
            resources.ApplyResources(this.lvCatalogs, "lvCatalogs");
            this.lvCatalogs.Name = "lvCatalogs";
            this.lvCatalogs.ShowNodeIcon = false;
            this.lvCatalogs.ShowNodeIconEdit = false;
            this.lvCatalogs.SimpleComboMode = true;
            this.lvCatalogs.TreeLinesForRootItem = false;
            this.lvCatalogs.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.lvCatalogs_SelectionChanged);
            // 
            // lvProjects
            // 
            this.lvProjects.Appearance = ((QuaneRaControls.XPStyle)(0));
            this.lvProjects.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lvProjects.Caption = false;
            this.lvProjects.DropDownSize = new System.Drawing.Size(187, 0);
            this.lvProjects.InitialIndent = 3;
            resources.ApplyResources(this.lvProjects, "lvProjects");
            this.lvProjects.Name = "lvProjects";
            this.lvProjects.ShowNodeIcon = false;
            this.lvProjects.ShowNodeIconEdit = false;
            this.lvProjects.SimpleComboMode = true;
            this.lvProjects.TreeLinesForRootItem = false;
            this.lvProjects.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.lvProjects_SelectionChanged);
            // 
            // lvCOSes
            // 
            this.lvCOSes.Appearance = ((QuaneRaControls.XPStyle)(0));
            this.lvCOSes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lvCOSes.Caption = false;
            this.lvCOSes.DropDownSize = new System.Drawing.Size(187, 0);
            this.lvCOSes.InitialIndent = 3;
            resources.ApplyResources(this.lvCOSes, "lvCOSes");
            this.lvCOSes.Name = "lvCOSes";
            this.lvCOSes.ShowNodeIcon = false;
            this.lvCOSes.ShowNodeIconEdit = false;
            this.lvCOSes.SimpleComboMode = true;
            this.lvCOSes.TreeLinesForRootItem = false;
            this.lvCOSes.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.lvCOSes_SelectionChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lblAuthentication
            // 
            resources.ApplyResources(this.lblAuthentication, "lblAuthentication");
            this.lblAuthentication.Name = "lblAuthentication";
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            // 
            // tbUserName
            // 
            resources.ApplyResources(this.tbUserName, "tbUserName");
            this.tbUserName.Name = "tbUserName";
            // 
            // tbPassword
            // 
            resources.ApplyResources(this.tbPassword, "tbPassword");
            this.tbPassword.Name = "tbPassword";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // tcSelection
            // 
            this.tcSelection.Controls.Add(this.tpGeneral);
            this.tcSelection.Controls.Add(this.tpSettings);
            this.tcSelection.Controls.Add(this.tabEmail);
            this.tcSelection.Controls.Add(this.tabExport);
            resources.ApplyResources(this.tcSelection, "tcSelection");
            this.tcSelection.Name = "tcSelection";
            this.tcSelection.SelectedIndex = 0;
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add(this.lvAuthentication);
            this.tpGeneral.Controls.Add(this.lvCOSes);
            this.tpGeneral.Controls.Add(this.tbPassword);
            this.tpGeneral.Controls.Add(this.label3);
            this.tpGeneral.Controls.Add(this.lblPassword);
            this.tpGeneral.Controls.Add(this.label5);
            this.tpGeneral.Controls.Add(this.tbUserName);
            this.tpGeneral.Controls.Add(this.label6);
            this.tpGeneral.Controls.Add(this.lblUserName);
            this.tpGeneral.Controls.Add(this.lvProjects);
            this.tpGeneral.Controls.Add(this.lvCatalogs);
            this.tpGeneral.Controls.Add(this.lblAuthentication);
            this.tpGeneral.Controls.Add(this.btnConnect);
            resources.ApplyResources(this.tpGeneral, "tpGeneral");
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // lvAuthentication
            // 
            this.lvAuthentication.Appearance = ((QuaneRaControls.XPStyle)(0));
            this.lvAuthentication.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lvAuthentication.Caption = false;
            this.lvAuthentication.DropDownSize = new System.Drawing.Size(187, 0);
            this.lvAuthentication.InitialIndent = 3;
            resources.ApplyResources(this.lvAuthentication, "lvAuthentication");
            this.lvAuthentication.Name = "lvAuthentication";
            this.lvAuthentication.ShowNodeIcon = false;
            this.lvAuthentication.ShowNodeIconEdit = false;
            this.lvAuthentication.SimpleComboMode = true;
            this.lvAuthentication.TreeLinesForRootItem = false;
            this.lvAuthentication.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.lvAuthentication_SelectionChanged);
            // 
            // tpSettings
            // 
            this.tpSettings.Controls.Add(this.btnClearProtocol);
            this.tpSettings.Controls.Add(this.gbProtocolFields);
            this.tpSettings.Controls.Add(this.gbSettings);
            resources.ApplyResources(this.tpSettings, "tpSettings");
            this.tpSettings.Name = "tpSettings";
            this.tpSettings.UseVisualStyleBackColor = true;
            // 
            // btnClearProtocol
            // 
            resources.ApplyResources(this.btnClearProtocol, "btnClearProtocol");
            this.btnClearProtocol.Name = "btnClearProtocol";
            this.btnClearProtocol.UseVisualStyleBackColor = true;
            this.btnClearProtocol.Click += new System.EventHandler(this.btnClearProtocol_Click);
            // 
            // gbProtocolFields
            // 
            this.gbProtocolFields.Controls.Add(this.cbFormat);
            this.gbProtocolFields.Controls.Add(this.cbContent);
            this.gbProtocolFields.Controls.Add(this.cbDirectory);
            this.gbProtocolFields.Controls.Add(this.cbRecipients);
            this.gbProtocolFields.Controls.Add(this.cbDuration);
            this.gbProtocolFields.Controls.Add(this.cbResult);
            this.gbProtocolFields.Controls.Add(this.cbTimeStarted);
            resources.ApplyResources(this.gbProtocolFields, "gbProtocolFields");
            this.gbProtocolFields.Name = "gbProtocolFields";
            this.gbProtocolFields.TabStop = false;
            // 
            // cbFormat
            // 
            resources.ApplyResources(this.cbFormat, "cbFormat");
            this.cbFormat.Checked = true;
            this.cbFormat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.UseVisualStyleBackColor = true;
            // 
            // cbContent
            // 
            resources.ApplyResources(this.cbContent, "cbContent");
            this.cbContent.Name = "cbContent";
            this.cbContent.UseVisualStyleBackColor = true;
            // 
            // cbDirectory
            // 
            resources.ApplyResources(this.cbDirectory, "cbDirectory");
            this.cbDirectory.Name = "cbDirectory";
            this.cbDirectory.UseVisualStyleBackColor = true;
            // 
            // cbRecipients
            // 
            resources.ApplyResources(this.cbRecipients, "cbRecipients");
            this.cbRecipients.Name = "cbRecipients";
            this.cbRecipients.UseVisualStyleBackColor = true;
            // 
            // cbDuration
            // 
            resources.ApplyResources(this.cbDuration, "cbDuration");
            this.cbDuration.Checked = true;
            this.cbDuration.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDuration.Name = "cbDuration";
            this.cbDuration.UseVisualStyleBackColor = true;
            // 
            // cbResult
            // 
            resources.ApplyResources(this.cbResult, "cbResult");
            this.cbResult.Checked = true;
            this.cbResult.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbResult.Name = "cbResult";
            this.cbResult.UseVisualStyleBackColor = true;
            // 
            // cbTimeStarted
            // 
            resources.ApplyResources(this.cbTimeStarted, "cbTimeStarted");
            this.cbTimeStarted.Checked = true;
            this.cbTimeStarted.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTimeStarted.Name = "cbTimeStarted";
            this.cbTimeStarted.UseVisualStyleBackColor = true;
            // 
            // gbSettings
            // 
            this.gbSettings.Controls.Add(this.checkLogLimit);
            this.gbSettings.Controls.Add(this.numMaxProtocols);
            this.gbSettings.Controls.Add(this.cbEnableProtocol);
            resources.ApplyResources(this.gbSettings, "gbSettings");
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.TabStop = false;
            // 
            // checkLogLimit
            // 
            resources.ApplyResources(this.checkLogLimit, "checkLogLimit");
            this.checkLogLimit.Name = "checkLogLimit";
            this.checkLogLimit.UseVisualStyleBackColor = true;
            this.checkLogLimit.CheckedChanged += new System.EventHandler(this.checkLogLimit_CheckedChanged);
            // 
            // numMaxProtocols
            // 
            resources.ApplyResources(this.numMaxProtocols, "numMaxProtocols");
            this.numMaxProtocols.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numMaxProtocols.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numMaxProtocols.Name = "numMaxProtocols";
            // 
            // cbEnableProtocol
            // 
            resources.ApplyResources(this.cbEnableProtocol, "cbEnableProtocol");
            this.cbEnableProtocol.Name = "cbEnableProtocol";
            this.cbEnableProtocol.UseVisualStyleBackColor = true;
            this.cbEnableProtocol.CheckedChanged += new System.EventHandler(this.cbEnableProtocol_CheckedChanged);
            // 
            // tabEmail
            // 
            this.tabEmail.Controls.Add(this.textFromAddress);
            this.tabEmail.Controls.Add(this.groupBox2);
            this.tabEmail.Controls.Add(this.label8);
            this.tabEmail.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabEmail, "tabEmail");
            this.tabEmail.Name = "tabEmail";
            this.tabEmail.UseVisualStyleBackColor = true;
            // 
            // textFromAddress
            // 
            resources.ApplyResources(this.textFromAddress, "textFromAddress");
            this.textFromAddress.Name = "textFromAddress";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textPassword);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.textUserName);
            this.groupBox2.Controls.Add(this.label7);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // textPassword
            // 
            resources.ApplyResources(this.textPassword, "textPassword");
            this.textPassword.Name = "textPassword";
            this.textPassword.UseSystemPasswordChar = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // textUserName
            // 
            resources.ApplyResources(this.textUserName, "textUserName");
            this.textUserName.Name = "textUserName";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numericSmtpPort);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textSmtpServer);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // numericSmtpPort
            // 
            resources.ApplyResources(this.numericSmtpPort, "numericSmtpPort");
            this.numericSmtpPort.Maximum = new decimal(new int[] {
            32000,
            0,
            0,
            0});
            this.numericSmtpPort.Name = "numericSmtpPort";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textSmtpServer
            // 
            resources.ApplyResources(this.textSmtpServer, "textSmtpServer");
            this.textSmtpServer.Name = "textSmtpServer";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tabExport
            // 
            this.tabExport.Controls.Add(this.textRootFolderDisplayName);
            this.tabExport.Controls.Add(this.label10);
            this.tabExport.Controls.Add(this.buttonBrowse);
            this.tabExport.Controls.Add(this.textRootFolder);
            this.tabExport.Controls.Add(this.label9);
            resources.ApplyResources(this.tabExport, "tabExport");
            this.tabExport.Name = "tabExport";
            this.tabExport.UseVisualStyleBackColor = true;
            // 
            // textRootFolderDisplayName
            // 
            resources.ApplyResources(this.textRootFolderDisplayName, "textRootFolderDisplayName");
            this.textRootFolderDisplayName.Name = "textRootFolderDisplayName";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textRootFolder
            // 
            resources.ApplyResources(this.textRootFolder, "textRootFolder");
            this.textRootFolder.Name = "textRootFolder";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // ldAuthentication
            // 
            this.ldAuthentication.DataBufferSize = -1;
            this.ldAuthentication.ShowChildrensOfInvisibleNode = false;
            this.ldAuthentication.SortingComparer = null;
            // 
            // error
            // 
            this.error.ContainerControl = this;
            // 
            // RegisterForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tcSelection);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterForm";
            this.ShowInTaskbar = false;
            this.tcSelection.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.tpGeneral.PerformLayout();
            this.tpSettings.ResumeLayout(false);
            this.gbProtocolFields.ResumeLayout(false);
            this.gbProtocolFields.PerformLayout();
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxProtocols)).EndInit();
            this.tabEmail.ResumeLayout(false);
            this.tabEmail.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSmtpPort)).EndInit();
            this.tabExport.ResumeLayout(false);
            this.tabExport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
