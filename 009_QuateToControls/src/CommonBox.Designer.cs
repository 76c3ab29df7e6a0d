namespace QuateTo.Controls {
    partial class CommonBox {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonBox));
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.cmnuHelp = new System.Windows.Forms.ContextMenu();
            this.mnuCopy = new System.Windows.Forms.MenuItem();
            this.mnuShowDetails = new System.Windows.Forms.MenuItem();
            this.cmnuDetailsCopy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tblLayout = new System.Windows.Forms.TableLayoutPanel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvwExceptions = new System.Windows.Forms.ListView();
            this.btnButton2 = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnButton1 = new System.Windows.Forms.Button();
            this.btnButton3 = new System.Windows.Forms.Button();
            this.pnlSuppressMessage = new System.Windows.Forms.Panel();
            this.cbSuppress = new System.Windows.Forms.CheckBox();
            this.pnlMessage = new System.Windows.Forms.Panel();
            this.lblImage = new System.Windows.Forms.Label();
            this.rtxtMessage = new System.Windows.Forms.Label();
            this.pnlExceptions = new System.Windows.Forms.Panel();
            this.lblExceptions = new System.Windows.Forms.Label();
            this.rtbExcDetails = new QuateTo.Controls.ExtendedRichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            this.cmnuDetailsCopy.SuspendLayout();
            this.tblLayout.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.pnlSuppressMessage.SuspendLayout();
            this.pnlMessage.SuspendLayout();
            this.pnlExceptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusBarPanel1
            // 
            resources.ApplyResources(this.statusBarPanel1, "statusBarPanel1");
            // 
            // cmnuHelp
            // 
            this.cmnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuCopy,
            this.mnuShowDetails});
            // 
            // mnuCopy
            // 
            this.mnuCopy.Index = 0;
            resources.ApplyResources(this.mnuCopy, "mnuCopy");
            this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
            // 
            // mnuShowDetails
            // 
            this.mnuShowDetails.Index = 1;
            resources.ApplyResources(this.mnuShowDetails, "mnuShowDetails");
            this.mnuShowDetails.Click += new System.EventHandler(this.mnuShowDetails_Click);
            // 
            // cmnuDetailsCopy
            // 
            this.cmnuDetailsCopy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCopy});
            this.cmnuDetailsCopy.Name = "cmnuDetailsCopy";
            resources.ApplyResources(this.cmnuDetailsCopy, "cmnuDetailsCopy");
            this.cmnuDetailsCopy.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmnuDetailsCopy_ItemClicked);
            // 
            // tsmiCopy
            // 
            this.tsmiCopy.Name = "tsmiCopy";
            resources.ApplyResources(this.tsmiCopy, "tsmiCopy");
            // 
            // tblLayout
            // 
            resources.ApplyResources(this.tblLayout, "tblLayout");
            this.tblLayout.Controls.Add(this.pnlButtons, 0, 3);
            this.tblLayout.Controls.Add(this.pnlSuppressMessage, 0, 1);
            this.tblLayout.Controls.Add(this.pnlMessage, 0, 0);
            this.tblLayout.Controls.Add(this.pnlExceptions, 0, 2);
            this.tblLayout.MinimumSize = new System.Drawing.Size(560, 0);
            this.tblLayout.Name = "tblLayout";
            // 
            // pnlButtons
            // 
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Controls.Add(this.groupBox1);
            this.pnlButtons.Controls.Add(this.lvwExceptions);
            this.pnlButtons.Controls.Add(this.btnButton2);
            this.pnlButtons.Controls.Add(this.btnHelp);
            this.pnlButtons.Controls.Add(this.btnButton1);
            this.pnlButtons.Controls.Add(this.btnButton3);
            this.pnlButtons.Name = "pnlButtons";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lvwExceptions
            // 
            resources.ApplyResources(this.lvwExceptions, "lvwExceptions");
            this.lvwExceptions.Name = "lvwExceptions";
            this.lvwExceptions.UseCompatibleStateImageBehavior = false;
            // 
            // btnButton2
            // 
            resources.ApplyResources(this.btnButton2, "btnButton2");
            this.btnButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnButton2.Name = "btnButton2";
            this.btnButton2.Click += new System.EventHandler(this.btnButton2_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnButton1
            // 
            resources.ApplyResources(this.btnButton1, "btnButton1");
            this.btnButton1.Name = "btnButton1";
            this.btnButton1.Click += new System.EventHandler(this.btnButton1_Click);
            // 
            // btnButton3
            // 
            resources.ApplyResources(this.btnButton3, "btnButton3");
            this.btnButton3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnButton3.Name = "btnButton3";
            this.btnButton3.Click += new System.EventHandler(this.btnButton3_Click);
            // 
            // pnlSuppressMessage
            // 
            resources.ApplyResources(this.pnlSuppressMessage, "pnlSuppressMessage");
            this.pnlSuppressMessage.Controls.Add(this.cbSuppress);
            this.pnlSuppressMessage.Name = "pnlSuppressMessage";
            // 
            // cbSuppress
            // 
            this.cbSuppress.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.cbSuppress, "cbSuppress");
            this.cbSuppress.Name = "cbSuppress";
            this.cbSuppress.UseVisualStyleBackColor = false;
            // 
            // pnlMessage
            // 
            resources.ApplyResources(this.pnlMessage, "pnlMessage");
            this.pnlMessage.BackColor = System.Drawing.SystemColors.Control;
            this.pnlMessage.Controls.Add(this.lblImage);
            this.pnlMessage.Controls.Add(this.rtxtMessage);
            this.pnlMessage.Name = "pnlMessage";
            // 
            // lblImage
            // 
            resources.ApplyResources(this.lblImage, "lblImage");
            this.lblImage.Name = "lblImage";
            // 
            // rtxtMessage
            // 
            this.rtxtMessage.BackColor = System.Drawing.SystemColors.Control;
            this.rtxtMessage.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.rtxtMessage, "rtxtMessage");
            this.rtxtMessage.MaximumSize = new System.Drawing.Size(500, 0);
            this.rtxtMessage.MinimumSize = new System.Drawing.Size(500, 90);
            this.rtxtMessage.Name = "rtxtMessage";
            // 
            // pnlExceptions
            // 
            resources.ApplyResources(this.pnlExceptions, "pnlExceptions");
            this.pnlExceptions.BackColor = System.Drawing.SystemColors.Control;
            this.pnlExceptions.Controls.Add(this.rtbExcDetails);
            this.pnlExceptions.Controls.Add(this.lblExceptions);
            this.pnlExceptions.Name = "pnlExceptions";
            // 
            // lblExceptions
            // 
            resources.ApplyResources(this.lblExceptions, "lblExceptions");
            this.lblExceptions.Name = "lblExceptions";
            // 
            // rtbExcDetails
            // 
            this.rtbExcDetails.BackColor = System.Drawing.SystemColors.ControlLight;
            this.rtbExcDetails.ContextMenuStrip = this.cmnuDetailsCopy;
            this.rtbExcDetails.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.rtbExcDetails.HideSelection = false;
            resources.ApplyResources(this.rtbExcDetails, "rtbExcDetails");
            this.rtbExcDetails.Name = "rtbExcDetails";
            this.rtbExcDetails.ReadOnly = true;
            // 
            // CommonBox
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tblLayout);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommonBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(this.CommonBox_Load);
            this.Resize += new System.EventHandler(this.CommonBox_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            this.cmnuDetailsCopy.ResumeLayout(false);
            this.tblLayout.ResumeLayout(false);
            this.tblLayout.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.pnlSuppressMessage.ResumeLayout(false);
            this.pnlMessage.ResumeLayout(false);
            this.pnlMessage.PerformLayout();
            this.pnlExceptions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();


        }

        #endregion

        private System.Windows.Forms.StatusBarPanel statusBarPanel1;
        private System.Windows.Forms.ContextMenu cmnuHelp;
        private System.Windows.Forms.MenuItem mnuCopy;
        private System.Windows.Forms.MenuItem mnuShowDetails;
        private System.Windows.Forms.TableLayoutPanel tblLayout;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListView lvwExceptions;
        private System.Windows.Forms.Button btnButton2;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnButton1;
        private System.Windows.Forms.Button btnButton3;
        private System.Windows.Forms.Panel pnlExceptions;
        private ExtendedRichTextBox rtbExcDetails;
        private System.Windows.Forms.Label lblExceptions;
        private System.Windows.Forms.Panel pnlMessage;
        private System.Windows.Forms.Label lblImage;
        private System.Windows.Forms.Label rtxtMessage;
        private System.Windows.Forms.CheckBox cbSuppress;
        private System.Windows.Forms.Panel pnlSuppressMessage;
        private System.Windows.Forms.ContextMenuStrip cmnuDetailsCopy;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopy;


    }
}
