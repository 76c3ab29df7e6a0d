#pragma warning disable 1591

namespace AlnoLix.LdapSsoProvider
{
    partial class SettingsControl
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.txtPortNumber = new System.Windows.Forms.TextBox();
            this.lblPortNumber = new System.Windows.Forms.Label();
            this.txtboxRootDN = new System.Windows.Forms.TextBox();
            this.lblRootDN = new System.Windows.Forms.Label();
            this.txtboxServerName = new System.Windows.Forms.TextBox();
            this.lblServerName = new System.Windows.Forms.Label();
            this.tabPageUser = new System.Windows.Forms.TabPage();
            this.chkFromGroups = new System.Windows.Forms.CheckBox();
            this.txtboxUserDescAttr = new System.Windows.Forms.TextBox();
            this.lblUserDescAttr = new System.Windows.Forms.Label();
            this.txtboxUserIdAttr = new System.Windows.Forms.TextBox();
            this.lblUserIdAttr = new System.Windows.Forms.Label();
            this.txtboxUserNameAttr = new System.Windows.Forms.TextBox();
            this.lblUserNameAttr = new System.Windows.Forms.Label();
            this.txtboxMemberOfAttr = new System.Windows.Forms.TextBox();
            this.lblMemberOfAttr = new System.Windows.Forms.Label();
            this.txtboxAllUsersQuery = new System.Windows.Forms.TextBox();
            this.lblAllUsersQuery = new System.Windows.Forms.Label();
            this.tabPageGroup = new System.Windows.Forms.TabPage();
            this.txtboxGroupDescAttr = new System.Windows.Forms.TextBox();
            this.lblGroupDescAttr = new System.Windows.Forms.Label();
            this.txtboxGroupIdAttr = new System.Windows.Forms.TextBox();
            this.lblGroupIdAttr = new System.Windows.Forms.Label();
            this.txtboxGroupNameAttr = new System.Windows.Forms.TextBox();
            this.lblGroupNameAttr = new System.Windows.Forms.Label();
            this.txtboxMembersAttr = new System.Windows.Forms.TextBox();
            this.lblMembersAttr = new System.Windows.Forms.Label();
            this.txtboxAllGroupsQuery = new System.Windows.Forms.TextBox();
            this.lblAllGroupsQuery = new System.Windows.Forms.Label();
            this.tabPageAuthType = new System.Windows.Forms.TabPage();
            this.chkReadOnlyServer = new System.Windows.Forms.CheckBox();
            this.chkDelegation = new System.Windows.Forms.CheckBox();
            this.chkServerBind = new System.Windows.Forms.CheckBox();
            this.chkFastBind = new System.Windows.Forms.CheckBox();
            this.chkSSL = new System.Windows.Forms.CheckBox();
            this.chkAnonymous = new System.Windows.Forms.CheckBox();
            this.chkSigning = new System.Windows.Forms.CheckBox();
            this.chkSealing = new System.Windows.Forms.CheckBox();
            this.chkSecure = new System.Windows.Forms.CheckBox();
            this.chkNone = new System.Windows.Forms.CheckBox();
            this.lblAuthenticationType = new System.Windows.Forms.Label();
            this.tabPageAdmin = new System.Windows.Forms.TabPage();
            this.txtboxPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtboxUserName = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.tabPageDetails = new System.Windows.Forms.TabPage();
            this.groupDetails = new System.Windows.Forms.GroupBox();
            this.textSizeLimit = new System.Windows.Forms.TextBox();
            this.textPageSize = new System.Windows.Forms.TextBox();
            this.labelSizeLimit = new System.Windows.Forms.Label();
            this.labelPageSize = new System.Windows.Forms.Label();
            this.checkEnableResultsPaging = new System.Windows.Forms.CheckBox();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageUser.SuspendLayout();
            this.tabPageGroup.SuspendLayout();
            this.tabPageAuthType.SuspendLayout();
            this.tabPageAdmin.SuspendLayout();
            this.tabPageDetails.SuspendLayout();
            this.groupDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageUser);
            this.tabControl.Controls.Add(this.tabPageGroup);
            this.tabControl.Controls.Add(this.tabPageAuthType);
            this.tabControl.Controls.Add(this.tabPageAdmin);
            this.tabControl.Controls.Add(this.tabPageDetails);
            this.tabControl.ItemSize = new System.Drawing.Size(89, 18);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(668, 340);
            this.tabControl.TabIndex = 1;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.txtPortNumber);
            this.tabPageGeneral.Controls.Add(this.lblPortNumber);
            this.tabPageGeneral.Controls.Add(this.txtboxRootDN);
            this.tabPageGeneral.Controls.Add(this.lblRootDN);
            this.tabPageGeneral.Controls.Add(this.txtboxServerName);
            this.tabPageGeneral.Controls.Add(this.lblServerName);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Size = new System.Drawing.Size(660, 314);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "tabPageGeneral";
            // 
            // txtPortNumber
            // 
            this.txtPortNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPortNumber.Location = new System.Drawing.Point(16, 181);
            this.txtPortNumber.Name = "txtPortNumber";
            this.txtPortNumber.Size = new System.Drawing.Size(629, 20);
            this.txtPortNumber.TabIndex = 5;
            this.txtPortNumber.Text = "txtPortNumber";
            // 
            // lblPortNumber
            // 
            this.lblPortNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPortNumber.Location = new System.Drawing.Point(16, 161);
            this.lblPortNumber.Name = "lblPortNumber";
            this.lblPortNumber.Size = new System.Drawing.Size(480, 20);
            this.lblPortNumber.TabIndex = 4;
            this.lblPortNumber.Text = "lblPortNumber";
            this.lblPortNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtboxRootDN
            // 
            this.txtboxRootDN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxRootDN.Location = new System.Drawing.Point(16, 108);
            this.txtboxRootDN.Name = "txtboxRootDN";
            this.txtboxRootDN.Size = new System.Drawing.Size(629, 20);
            this.txtboxRootDN.TabIndex = 3;
            this.txtboxRootDN.Text = "txtboxRootDN";
            // 
            // lblRootDN
            // 
            this.lblRootDN.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRootDN.Location = new System.Drawing.Point(16, 88);
            this.lblRootDN.Name = "lblRootDN";
            this.lblRootDN.Size = new System.Drawing.Size(480, 20);
            this.lblRootDN.TabIndex = 2;
            this.lblRootDN.Text = "lblRootDN";
            this.lblRootDN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtboxServerName
            // 
            this.txtboxServerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxServerName.Location = new System.Drawing.Point(16, 36);
            this.txtboxServerName.Name = "txtboxServerName";
            this.txtboxServerName.Size = new System.Drawing.Size(629, 20);
            this.txtboxServerName.TabIndex = 1;
            this.txtboxServerName.Text = "txtboxServerName";
            // 
            // lblServerName
            // 
            this.lblServerName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblServerName.Location = new System.Drawing.Point(16, 16);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new System.Drawing.Size(480, 20);
            this.lblServerName.TabIndex = 0;
            this.lblServerName.Text = "lblServerName";
            this.lblServerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageUser
            // 
            this.tabPageUser.Controls.Add(this.chkFromGroups);
            this.tabPageUser.Controls.Add(this.txtboxUserDescAttr);
            this.tabPageUser.Controls.Add(this.lblUserDescAttr);
            this.tabPageUser.Controls.Add(this.txtboxUserIdAttr);
            this.tabPageUser.Controls.Add(this.lblUserIdAttr);
            this.tabPageUser.Controls.Add(this.txtboxUserNameAttr);
            this.tabPageUser.Controls.Add(this.lblUserNameAttr);
            this.tabPageUser.Controls.Add(this.txtboxMemberOfAttr);
            this.tabPageUser.Controls.Add(this.lblMemberOfAttr);
            this.tabPageUser.Controls.Add(this.txtboxAllUsersQuery);
            this.tabPageUser.Controls.Add(this.lblAllUsersQuery);
            this.tabPageUser.Location = new System.Drawing.Point(4, 22);
            this.tabPageUser.Name = "tabPageUser";
            this.tabPageUser.Size = new System.Drawing.Size(660, 314);
            this.tabPageUser.TabIndex = 1;
            this.tabPageUser.Text = "tabPageUser";
            // 
            // chkFromGroups
            // 
            this.chkFromGroups.AutoSize = true;
            this.chkFromGroups.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkFromGroups.Location = new System.Drawing.Point(19, 172);
            this.chkFromGroups.Name = "chkFromGroups";
            this.chkFromGroups.Size = new System.Drawing.Size(101, 17);
            this.chkFromGroups.TabIndex = 10;
            this.chkFromGroups.Text = "chkFromGroups";
            this.chkFromGroups.UseVisualStyleBackColor = true;
            this.chkFromGroups.CheckedChanged += new System.EventHandler(this.ChBoxFromGroupsCheckedChanged);
            // 
            // txtboxUserDescAttr
            // 
            this.txtboxUserDescAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxUserDescAttr.Location = new System.Drawing.Point(400, 268);
            this.txtboxUserDescAttr.Name = "txtboxUserDescAttr";
            this.txtboxUserDescAttr.Size = new System.Drawing.Size(244, 20);
            this.txtboxUserDescAttr.TabIndex = 9;
            this.txtboxUserDescAttr.Text = "txtboxUserDescAttr";
            // 
            // lblUserDescAttr
            // 
            this.lblUserDescAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUserDescAttr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUserDescAttr.Location = new System.Drawing.Point(400, 248);
            this.lblUserDescAttr.Name = "lblUserDescAttr";
            this.lblUserDescAttr.Size = new System.Drawing.Size(244, 20);
            this.lblUserDescAttr.TabIndex = 8;
            this.lblUserDescAttr.Text = "lblUserDescAttr";
            this.lblUserDescAttr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtboxUserIdAttr
            // 
            this.txtboxUserIdAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxUserIdAttr.Location = new System.Drawing.Point(400, 212);
            this.txtboxUserIdAttr.Name = "txtboxUserIdAttr";
            this.txtboxUserIdAttr.Size = new System.Drawing.Size(244, 20);
            this.txtboxUserIdAttr.TabIndex = 7;
            this.txtboxUserIdAttr.Text = "txtboxUserIdAttr";
            // 
            // lblUserIdAttr
            // 
            this.lblUserIdAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUserIdAttr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUserIdAttr.Location = new System.Drawing.Point(400, 192);
            this.lblUserIdAttr.Name = "lblUserIdAttr";
            this.lblUserIdAttr.Size = new System.Drawing.Size(244, 20);
            this.lblUserIdAttr.TabIndex = 6;
            this.lblUserIdAttr.Text = "lblUserIdAttr";
            this.lblUserIdAttr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtboxUserNameAttr
            // 
            this.txtboxUserNameAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtboxUserNameAttr.Location = new System.Drawing.Point(16, 268);
            this.txtboxUserNameAttr.Name = "txtboxUserNameAttr";
            this.txtboxUserNameAttr.Size = new System.Drawing.Size(244, 20);
            this.txtboxUserNameAttr.TabIndex = 5;
            this.txtboxUserNameAttr.Text = "txtboxUserNameAttr";
            // 
            // lblUserNameAttr
            // 
            this.lblUserNameAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblUserNameAttr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUserNameAttr.Location = new System.Drawing.Point(16, 248);
            this.lblUserNameAttr.Name = "lblUserNameAttr";
            this.lblUserNameAttr.Size = new System.Drawing.Size(244, 20);
            this.lblUserNameAttr.TabIndex = 4;
            this.lblUserNameAttr.Text = "lblUserNameAttr";
            this.lblUserNameAttr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtboxMemberOfAttr
            // 
            this.txtboxMemberOfAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtboxMemberOfAttr.Location = new System.Drawing.Point(16, 212);
            this.txtboxMemberOfAttr.Name = "txtboxMemberOfAttr";
            this.txtboxMemberOfAttr.Size = new System.Drawing.Size(244, 20);
            this.txtboxMemberOfAttr.TabIndex = 3;
            this.txtboxMemberOfAttr.Text = "txtboxMemberOfAttr";
            // 
            // lblMemberOfAttr
            // 
            this.lblMemberOfAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblMemberOfAttr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMemberOfAttr.Location = new System.Drawing.Point(16, 192);
            this.lblMemberOfAttr.Name = "lblMemberOfAttr";
            this.lblMemberOfAttr.Size = new System.Drawing.Size(244, 20);
            this.lblMemberOfAttr.TabIndex = 2;
            this.lblMemberOfAttr.Text = "lblMemberOfAttr";
            this.lblMemberOfAttr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtboxAllUsersQuery
            // 
            this.txtboxAllUsersQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxAllUsersQuery.Location = new System.Drawing.Point(16, 36);
            this.txtboxAllUsersQuery.Multiline = true;
            this.txtboxAllUsersQuery.Name = "txtboxAllUsersQuery";
            this.txtboxAllUsersQuery.Size = new System.Drawing.Size(628, 122);
            this.txtboxAllUsersQuery.TabIndex = 1;
            this.txtboxAllUsersQuery.Text = "txtboxAllUsersQuery";
            // 
            // lblAllUsersQuery
            // 
            this.lblAllUsersQuery.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAllUsersQuery.Location = new System.Drawing.Point(16, 16);
            this.lblAllUsersQuery.Name = "lblAllUsersQuery";
            this.lblAllUsersQuery.Size = new System.Drawing.Size(488, 20);
            this.lblAllUsersQuery.TabIndex = 0;
            this.lblAllUsersQuery.Text = "lblAllUsersQuery";
            this.lblAllUsersQuery.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageGroup
            // 
            this.tabPageGroup.Controls.Add(this.txtboxGroupDescAttr);
            this.tabPageGroup.Controls.Add(this.lblGroupDescAttr);
            this.tabPageGroup.Controls.Add(this.txtboxGroupIdAttr);
            this.tabPageGroup.Controls.Add(this.lblGroupIdAttr);
            this.tabPageGroup.Controls.Add(this.txtboxGroupNameAttr);
            this.tabPageGroup.Controls.Add(this.lblGroupNameAttr);
            this.tabPageGroup.Controls.Add(this.txtboxMembersAttr);
            this.tabPageGroup.Controls.Add(this.lblMembersAttr);
            this.tabPageGroup.Controls.Add(this.txtboxAllGroupsQuery);
            this.tabPageGroup.Controls.Add(this.lblAllGroupsQuery);
            this.tabPageGroup.Location = new System.Drawing.Point(4, 22);
            this.tabPageGroup.Name = "tabPageGroup";
            this.tabPageGroup.Size = new System.Drawing.Size(660, 314);
            this.tabPageGroup.TabIndex = 2;
            this.tabPageGroup.Text = "tabPageGroup";
            // 
            // txtboxGroupDescAttr
            // 
            this.txtboxGroupDescAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxGroupDescAttr.Location = new System.Drawing.Point(400, 268);
            this.txtboxGroupDescAttr.Name = "txtboxGroupDescAttr";
            this.txtboxGroupDescAttr.Size = new System.Drawing.Size(244, 20);
            this.txtboxGroupDescAttr.TabIndex = 9;
            this.txtboxGroupDescAttr.Text = "txtboxGroupDescAttr";
            // 
            // lblGroupDescAttr
            // 
            this.lblGroupDescAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGroupDescAttr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGroupDescAttr.Location = new System.Drawing.Point(400, 248);
            this.lblGroupDescAttr.Name = "lblGroupDescAttr";
            this.lblGroupDescAttr.Size = new System.Drawing.Size(244, 20);
            this.lblGroupDescAttr.TabIndex = 8;
            this.lblGroupDescAttr.Text = "lblGroupDescAttr";
            this.lblGroupDescAttr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtboxGroupIdAttr
            // 
            this.txtboxGroupIdAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxGroupIdAttr.Location = new System.Drawing.Point(400, 212);
            this.txtboxGroupIdAttr.Name = "txtboxGroupIdAttr";
            this.txtboxGroupIdAttr.Size = new System.Drawing.Size(244, 20);
            this.txtboxGroupIdAttr.TabIndex = 7;
            this.txtboxGroupIdAttr.Text = "txtboxGroupIdAttr";
            // 
            // lblGroupIdAttr
            // 
            this.lblGroupIdAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGroupIdAttr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGroupIdAttr.Location = new System.Drawing.Point(400, 192);
            this.lblGroupIdAttr.Name = "lblGroupIdAttr";
            this.lblGroupIdAttr.Size = new System.Drawing.Size(244, 20);
            this.lblGroupIdAttr.TabIndex = 6;
            this.lblGroupIdAttr.Text = "lblGroupIdAttr";
            this.lblGroupIdAttr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtboxGroupNameAttr
            // 
            this.txtboxGroupNameAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtboxGroupNameAttr.Location = new System.Drawing.Point(16, 268);
            this.txtboxGroupNameAttr.Name = "txtboxGroupNameAttr";
            this.txtboxGroupNameAttr.Size = new System.Drawing.Size(244, 20);
            this.txtboxGroupNameAttr.TabIndex = 5;
            this.txtboxGroupNameAttr.Text = "txtboxGroupNameAttr";
            // 
            // lblGroupNameAttr
            // 
            this.lblGroupNameAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblGroupNameAttr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGroupNameAttr.Location = new System.Drawing.Point(16, 248);
            this.lblGroupNameAttr.Name = "lblGroupNameAttr";
            this.lblGroupNameAttr.Size = new System.Drawing.Size(244, 20);
            this.lblGroupNameAttr.TabIndex = 4;
            this.lblGroupNameAttr.Text = "lblGroupNameAttr";
            this.lblGroupNameAttr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtboxMembersAttr
            // 
            this.txtboxMembersAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtboxMembersAttr.Location = new System.Drawing.Point(16, 212);
            this.txtboxMembersAttr.Name = "txtboxMembersAttr";
            this.txtboxMembersAttr.Size = new System.Drawing.Size(244, 20);
            this.txtboxMembersAttr.TabIndex = 3;
            this.txtboxMembersAttr.Text = "txtboxMembersAttr";
            // 
            // lblMembersAttr
            // 
            this.lblMembersAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblMembersAttr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMembersAttr.Location = new System.Drawing.Point(16, 192);
            this.lblMembersAttr.Name = "lblMembersAttr";
            this.lblMembersAttr.Size = new System.Drawing.Size(244, 20);
            this.lblMembersAttr.TabIndex = 2;
            this.lblMembersAttr.Text = "lblMembersAttr";
            this.lblMembersAttr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtboxAllGroupsQuery
            // 
            this.txtboxAllGroupsQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxAllGroupsQuery.Location = new System.Drawing.Point(16, 36);
            this.txtboxAllGroupsQuery.Multiline = true;
            this.txtboxAllGroupsQuery.Name = "txtboxAllGroupsQuery";
            this.txtboxAllGroupsQuery.Size = new System.Drawing.Size(628, 140);
            this.txtboxAllGroupsQuery.TabIndex = 1;
            this.txtboxAllGroupsQuery.Text = "txtboxAllGroupsQuery";
            // 
            // lblAllGroupsQuery
            // 
            this.lblAllGroupsQuery.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAllGroupsQuery.Location = new System.Drawing.Point(16, 16);
            this.lblAllGroupsQuery.Name = "lblAllGroupsQuery";
            this.lblAllGroupsQuery.Size = new System.Drawing.Size(488, 20);
            this.lblAllGroupsQuery.TabIndex = 0;
            this.lblAllGroupsQuery.Text = "lblAllGroupsQuery";
            this.lblAllGroupsQuery.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageAuthType
            // 
            this.tabPageAuthType.Controls.Add(this.chkReadOnlyServer);
            this.tabPageAuthType.Controls.Add(this.chkDelegation);
            this.tabPageAuthType.Controls.Add(this.chkServerBind);
            this.tabPageAuthType.Controls.Add(this.chkFastBind);
            this.tabPageAuthType.Controls.Add(this.chkSSL);
            this.tabPageAuthType.Controls.Add(this.chkAnonymous);
            this.tabPageAuthType.Controls.Add(this.chkSigning);
            this.tabPageAuthType.Controls.Add(this.chkSealing);
            this.tabPageAuthType.Controls.Add(this.chkSecure);
            this.tabPageAuthType.Controls.Add(this.chkNone);
            this.tabPageAuthType.Controls.Add(this.lblAuthenticationType);
            this.tabPageAuthType.Location = new System.Drawing.Point(4, 22);
            this.tabPageAuthType.Name = "tabPageAuthType";
            this.tabPageAuthType.Size = new System.Drawing.Size(660, 314);
            this.tabPageAuthType.TabIndex = 3;
            this.tabPageAuthType.Text = "tabPageAuthType";
            // 
            // chkReadOnlyServer
            // 
            this.chkReadOnlyServer.AutoSize = true;
            this.chkReadOnlyServer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkReadOnlyServer.Location = new System.Drawing.Point(475, 207);
            this.chkReadOnlyServer.Name = "chkReadOnlyServer";
            this.chkReadOnlyServer.Size = new System.Drawing.Size(122, 17);
            this.chkReadOnlyServer.TabIndex = 10;
            this.chkReadOnlyServer.Text = "chkReadOnlyServer";
            this.chkReadOnlyServer.UseVisualStyleBackColor = true;
            // 
            // chkDelegation
            // 
            this.chkDelegation.AutoSize = true;
            this.chkDelegation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkDelegation.Location = new System.Drawing.Point(475, 175);
            this.chkDelegation.Name = "chkDelegation";
            this.chkDelegation.Size = new System.Drawing.Size(95, 17);
            this.chkDelegation.TabIndex = 9;
            this.chkDelegation.Text = "chkDelegation";
            this.chkDelegation.UseVisualStyleBackColor = true;
            // 
            // chkServerBind
            // 
            this.chkServerBind.AutoSize = true;
            this.chkServerBind.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkServerBind.Location = new System.Drawing.Point(475, 143);
            this.chkServerBind.Name = "chkServerBind";
            this.chkServerBind.Size = new System.Drawing.Size(96, 17);
            this.chkServerBind.TabIndex = 8;
            this.chkServerBind.Text = "chkServerBind";
            this.chkServerBind.UseVisualStyleBackColor = true;
            // 
            // chkFastBind
            // 
            this.chkFastBind.AutoSize = true;
            this.chkFastBind.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkFastBind.Location = new System.Drawing.Point(475, 111);
            this.chkFastBind.Name = "chkFastBind";
            this.chkFastBind.Size = new System.Drawing.Size(85, 17);
            this.chkFastBind.TabIndex = 7;
            this.chkFastBind.Text = "chkFastBind";
            this.chkFastBind.UseVisualStyleBackColor = true;
            // 
            // chkSSL
            // 
            this.chkSSL.AutoSize = true;
            this.chkSSL.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkSSL.Location = new System.Drawing.Point(250, 143);
            this.chkSSL.Name = "chkSSL";
            this.chkSSL.Size = new System.Drawing.Size(64, 17);
            this.chkSSL.TabIndex = 6;
            this.chkSSL.Text = "chkSSL";
            this.chkSSL.UseVisualStyleBackColor = true;
            // 
            // chkAnonymous
            // 
            this.chkAnonymous.AutoSize = true;
            this.chkAnonymous.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkAnonymous.Location = new System.Drawing.Point(250, 111);
            this.chkAnonymous.Name = "chkAnonymous";
            this.chkAnonymous.Size = new System.Drawing.Size(99, 17);
            this.chkAnonymous.TabIndex = 5;
            this.chkAnonymous.Text = "chkAnonymous";
            this.chkAnonymous.UseVisualStyleBackColor = true;
            // 
            // chkSigning
            // 
            this.chkSigning.AutoSize = true;
            this.chkSigning.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkSigning.Location = new System.Drawing.Point(34, 157);
            this.chkSigning.Name = "chkSigning";
            this.chkSigning.Size = new System.Drawing.Size(79, 17);
            this.chkSigning.TabIndex = 4;
            this.chkSigning.Text = "chkSigning";
            this.chkSigning.UseVisualStyleBackColor = true;
            // 
            // chkSealing
            // 
            this.chkSealing.AutoSize = true;
            this.chkSealing.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkSealing.Location = new System.Drawing.Point(34, 134);
            this.chkSealing.Name = "chkSealing";
            this.chkSealing.Size = new System.Drawing.Size(79, 17);
            this.chkSealing.TabIndex = 3;
            this.chkSealing.Text = "chkSealing";
            this.chkSealing.UseVisualStyleBackColor = true;
            // 
            // chkSecure
            // 
            this.chkSecure.AutoSize = true;
            this.chkSecure.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkSecure.Location = new System.Drawing.Point(19, 111);
            this.chkSecure.Name = "chkSecure";
            this.chkSecure.Size = new System.Drawing.Size(78, 17);
            this.chkSecure.TabIndex = 2;
            this.chkSecure.Text = "chkSecure";
            this.chkSecure.UseVisualStyleBackColor = true;
            this.chkSecure.CheckedChanged += new System.EventHandler(this.ChkSecureCheckedChanged);
            // 
            // chkNone
            // 
            this.chkNone.AutoSize = true;
            this.chkNone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkNone.Location = new System.Drawing.Point(19, 57);
            this.chkNone.Name = "chkNone";
            this.chkNone.Size = new System.Drawing.Size(70, 17);
            this.chkNone.TabIndex = 1;
            this.chkNone.Text = "chkNone";
            this.chkNone.UseVisualStyleBackColor = true;
            this.chkNone.CheckedChanged += new System.EventHandler(this.ChkNoneCheckedChanged);
            // 
            // lblAuthenticationType
            // 
            this.lblAuthenticationType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAuthenticationType.Location = new System.Drawing.Point(16, 16);
            this.lblAuthenticationType.Name = "lblAuthenticationType";
            this.lblAuthenticationType.Size = new System.Drawing.Size(480, 20);
            this.lblAuthenticationType.TabIndex = 0;
            this.lblAuthenticationType.Text = "lblAuthenticationType";
            this.lblAuthenticationType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageAdmin
            // 
            this.tabPageAdmin.Controls.Add(this.txtboxPassword);
            this.tabPageAdmin.Controls.Add(this.lblPassword);
            this.tabPageAdmin.Controls.Add(this.txtboxUserName);
            this.tabPageAdmin.Controls.Add(this.lblUserName);
            this.tabPageAdmin.Location = new System.Drawing.Point(4, 22);
            this.tabPageAdmin.Name = "tabPageAdmin";
            this.tabPageAdmin.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAdmin.Size = new System.Drawing.Size(660, 314);
            this.tabPageAdmin.TabIndex = 4;
            this.tabPageAdmin.Text = "tabPageAdmin";
            // 
            // txtboxPassword
            // 
            this.txtboxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxPassword.Location = new System.Drawing.Point(16, 92);
            this.txtboxPassword.Name = "txtboxPassword";
            this.txtboxPassword.Size = new System.Drawing.Size(629, 20);
            this.txtboxPassword.TabIndex = 5;
            this.txtboxPassword.UseSystemPasswordChar = true;
            // 
            // lblPassword
            // 
            this.lblPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPassword.Location = new System.Drawing.Point(16, 72);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(480, 20);
            this.lblPassword.TabIndex = 4;
            this.lblPassword.Text = "lblPassword";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtboxUserName
            // 
            this.txtboxUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxUserName.Location = new System.Drawing.Point(16, 36);
            this.txtboxUserName.Name = "txtboxUserName";
            this.txtboxUserName.Size = new System.Drawing.Size(629, 20);
            this.txtboxUserName.TabIndex = 3;
            this.txtboxUserName.Text = "txtboxUserName";
            // 
            // lblUserName
            // 
            this.lblUserName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUserName.Location = new System.Drawing.Point(16, 16);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(480, 20);
            this.lblUserName.TabIndex = 2;
            this.lblUserName.Text = "lblUserName";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageDetails
            // 
            this.tabPageDetails.Controls.Add(this.groupDetails);
            this.tabPageDetails.Location = new System.Drawing.Point(4, 22);
            this.tabPageDetails.Name = "tabPageDetails";
            this.tabPageDetails.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDetails.Size = new System.Drawing.Size(660, 314);
            this.tabPageDetails.TabIndex = 5;
            this.tabPageDetails.Text = "tabPageDetails";
            // 
            // groupDetails
            // 
            this.groupDetails.Controls.Add(this.textSizeLimit);
            this.groupDetails.Controls.Add(this.textPageSize);
            this.groupDetails.Controls.Add(this.labelSizeLimit);
            this.groupDetails.Controls.Add(this.labelPageSize);
            this.groupDetails.Controls.Add(this.checkEnableResultsPaging);
            this.groupDetails.Location = new System.Drawing.Point(6, 6);
            this.groupDetails.Name = "groupDetails";
            this.groupDetails.Size = new System.Drawing.Size(186, 132);
            this.groupDetails.TabIndex = 0;
            this.groupDetails.TabStop = false;
            // 
            // textSizeLimit
            // 
            this.textSizeLimit.Location = new System.Drawing.Point(6, 88);
            this.textSizeLimit.Name = "textSizeLimit";
            this.textSizeLimit.Size = new System.Drawing.Size(164, 20);
            this.textSizeLimit.TabIndex = 4;
            this.textSizeLimit.TextChanged += new System.EventHandler(this.TextBoxSizeLimit_TextChanged);
            // 
            // textPageSize
            // 
            this.textPageSize.Location = new System.Drawing.Point(6, 37);
            this.textPageSize.Name = "textPageSize";
            this.textPageSize.Size = new System.Drawing.Size(164, 20);
            this.textPageSize.TabIndex = 3;
            this.textPageSize.TextChanged += new System.EventHandler(this.TextBoxPageSize_TextChanged);
            // 
            // labelSizeLimit
            // 
            this.labelSizeLimit.AutoSize = true;
            this.labelSizeLimit.Location = new System.Drawing.Point(6, 71);
            this.labelSizeLimit.Name = "labelSizeLimit";
            this.labelSizeLimit.Size = new System.Drawing.Size(54, 13);
            this.labelSizeLimit.TabIndex = 2;
            this.labelSizeLimit.Text = "Size Limit:";
            // 
            // labelPageSize
            // 
            this.labelPageSize.AutoSize = true;
            this.labelPageSize.Location = new System.Drawing.Point(6, 20);
            this.labelPageSize.Name = "labelPageSize";
            this.labelPageSize.Size = new System.Drawing.Size(58, 13);
            this.labelPageSize.TabIndex = 1;
            this.labelPageSize.Text = "Page Size:";
            // 
            // checkEnableResultsPaging
            // 
            this.checkEnableResultsPaging.AutoSize = true;
            this.checkEnableResultsPaging.Location = new System.Drawing.Point(6, 0);
            this.checkEnableResultsPaging.Name = "checkEnableResultsPaging";
            this.checkEnableResultsPaging.Size = new System.Drawing.Size(97, 17);
            this.checkEnableResultsPaging.TabIndex = 0;
            this.checkEnableResultsPaging.Text = "Paging Results";
            this.checkEnableResultsPaging.UseVisualStyleBackColor = true;
            this.checkEnableResultsPaging.CheckedChanged += new System.EventHandler(this.CheckBoxEnablePageSize_CheckedChanged);
            // 
            // SettingsControl
            // 
            this.Controls.Add(this.tabControl);
            this.Name = "SettingsControl";
            this.Size = new System.Drawing.Size(668, 340);
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.tabPageUser.ResumeLayout(false);
            this.tabPageUser.PerformLayout();
            this.tabPageGroup.ResumeLayout(false);
            this.tabPageGroup.PerformLayout();
            this.tabPageAuthType.ResumeLayout(false);
            this.tabPageAuthType.PerformLayout();
            this.tabPageAdmin.ResumeLayout(false);
            this.tabPageAdmin.PerformLayout();
            this.tabPageDetails.ResumeLayout(false);
            this.groupDetails.ResumeLayout(false);
            this.groupDetails.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TextBox txtPortNumber;
        private System.Windows.Forms.Label lblPortNumber;
        private System.Windows.Forms.TextBox txtboxRootDN;
        private System.Windows.Forms.Label lblRootDN;
        private System.Windows.Forms.TextBox txtboxServerName;
        private System.Windows.Forms.Label lblServerName;
        private System.Windows.Forms.TabPage tabPageUser;
        private System.Windows.Forms.CheckBox chkFromGroups;
        private System.Windows.Forms.TextBox txtboxUserDescAttr;
        private System.Windows.Forms.Label lblUserDescAttr;
        private System.Windows.Forms.TextBox txtboxUserIdAttr;
        private System.Windows.Forms.Label lblUserIdAttr;
        private System.Windows.Forms.TextBox txtboxUserNameAttr;
        private System.Windows.Forms.Label lblUserNameAttr;
        private System.Windows.Forms.TextBox txtboxMemberOfAttr;
        private System.Windows.Forms.Label lblMemberOfAttr;
        private System.Windows.Forms.TextBox txtboxAllUsersQuery;
        private System.Windows.Forms.Label lblAllUsersQuery;
        private System.Windows.Forms.TabPage tabPageGroup;
        private System.Windows.Forms.TextBox txtboxGroupDescAttr;
        private System.Windows.Forms.Label lblGroupDescAttr;
        private System.Windows.Forms.TextBox txtboxGroupIdAttr;
        private System.Windows.Forms.Label lblGroupIdAttr;
        private System.Windows.Forms.TextBox txtboxGroupNameAttr;
        private System.Windows.Forms.Label lblGroupNameAttr;
        private System.Windows.Forms.TextBox txtboxMembersAttr;
        private System.Windows.Forms.Label lblMembersAttr;
        private System.Windows.Forms.TextBox txtboxAllGroupsQuery;
        private System.Windows.Forms.Label lblAllGroupsQuery;
        private System.Windows.Forms.TabPage tabPageAuthType;
        private System.Windows.Forms.CheckBox chkReadOnlyServer;
        private System.Windows.Forms.CheckBox chkDelegation;
        private System.Windows.Forms.CheckBox chkServerBind;
        private System.Windows.Forms.CheckBox chkFastBind;
        private System.Windows.Forms.CheckBox chkSSL;
        private System.Windows.Forms.CheckBox chkAnonymous;
        private System.Windows.Forms.CheckBox chkSigning;
        private System.Windows.Forms.CheckBox chkSealing;
        private System.Windows.Forms.CheckBox chkSecure;
        private System.Windows.Forms.CheckBox chkNone;
        private System.Windows.Forms.Label lblAuthenticationType;
        private System.Windows.Forms.TabPage tabPageAdmin;
        private System.Windows.Forms.TextBox txtboxPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtboxUserName;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TabPage tabPageDetails;
        private System.Windows.Forms.GroupBox groupDetails;
        private System.Windows.Forms.TextBox textSizeLimit;
        private System.Windows.Forms.TextBox textPageSize;
        private System.Windows.Forms.Label labelSizeLimit;
        private System.Windows.Forms.Label labelPageSize;
        private System.Windows.Forms.CheckBox checkEnableResultsPaging;
    }
}
