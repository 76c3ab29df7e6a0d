using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace EvroLix.WebExpert.Forms.ConfigurationWizard
{
    public partial class ctlDorverenFs
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Data members (designer)

        private Label lblHeader;
        private Label lblDescription;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.ColumnHeader colPort;
        private System.Windows.Forms.ColumnHeader colWebSite;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.TextBox txtIfsServer;
        private System.Windows.Forms.Label lblIFSLocation;
        private System.Windows.Forms.ComboBox cboCertificates;
        private System.Windows.Forms.Label lblCertificates;
        private System.Windows.Forms.RadioButton optSelectAnExistingCertificate;
        private System.Windows.Forms.RadioButton optGenerateDefaultCertificate;
        private System.Windows.Forms.TextBox txtApplicationName;
        private System.Windows.Forms.Label lblApplicationName;
        private System.Windows.Forms.Button btnDiscover;

        #endregion

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlDorverenFs));
            this.lblHeader = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.colPort = new System.Windows.Forms.ColumnHeader();
            this.colWebSite = new System.Windows.Forms.ColumnHeader();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtIfsServer = new System.Windows.Forms.TextBox();
            this.lblIFSLocation = new System.Windows.Forms.Label();
            this.lblCertificates = new System.Windows.Forms.Label();
            this.cboCertificates = new System.Windows.Forms.ComboBox();
            this.optGenerateDefaultCertificate = new System.Windows.Forms.RadioButton();
            this.optSelectAnExistingCertificate = new System.Windows.Forms.RadioButton();
            this.txtApplicationName = new System.Windows.Forms.TextBox();
            this.lblApplicationName = new System.Windows.Forms.Label();
            this.btnDiscover = new System.Windows.Forms.Button();
            this.txtPortHttps = new System.Windows.Forms.TextBox();
            this.lblIFSLocationHttp = new System.Windows.Forms.Label();
            this.txtPortHttp = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.BackColor = System.Drawing.Color.White;
            this.lblHeader.Name = "lblHeader";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.BackColor = System.Drawing.Color.White;
            this.lblDescription.Name = "lblDescription";
            // 
            // pnlHeader
            // 
            resources.ApplyResources(this.pnlHeader, "pnlHeader");
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.Controls.Add(this.pictureBox2);
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Name = "pnlHeader";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // colPort
            // 
            resources.ApplyResources(this.colPort, "colPort");
            // 
            // colWebSite
            // 
            resources.ApplyResources(this.colWebSite, "colWebSite");
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // txtIfsServer
            // 
            resources.ApplyResources(this.txtIfsServer, "txtIfsServer");
            this.txtIfsServer.Name = "txtIfsServer";
            // 
            // lblIFSLocation
            // 
            resources.ApplyResources(this.lblIFSLocation, "lblIFSLocation");
            this.lblIFSLocation.Name = "lblIFSLocation";
            // 
            // lblCertificates
            // 
            resources.ApplyResources(this.lblCertificates, "lblCertificates");
            this.lblCertificates.Name = "lblCertificates";
            // 
            // cboCertificates
            // 
            resources.ApplyResources(this.cboCertificates, "cboCertificates");
            this.cboCertificates.FormattingEnabled = true;
            this.cboCertificates.Name = "cboCertificates";
            // 
            // optGenerateDefaultCertificate
            // 
            resources.ApplyResources(this.optGenerateDefaultCertificate, "optGenerateDefaultCertificate");
            this.optGenerateDefaultCertificate.Checked = true;
            this.optGenerateDefaultCertificate.Name = "optGenerateDefaultCertificate";
            this.optGenerateDefaultCertificate.TabStop = true;
            this.optGenerateDefaultCertificate.UseVisualStyleBackColor = true;
            this.optGenerateDefaultCertificate.CheckedChanged += new System.EventHandler(this.optGenerateDefaultCertificate_CheckedChanged);
            // 
            // optSelectAnExistingCertificate
            // 
            resources.ApplyResources(this.optSelectAnExistingCertificate, "optSelectAnExistingCertificate");
            this.optSelectAnExistingCertificate.Name = "optSelectAnExistingCertificate";
            this.optSelectAnExistingCertificate.UseVisualStyleBackColor = true;
            this.optSelectAnExistingCertificate.CheckedChanged += new System.EventHandler(this.optSelectAnExistingCertificate_CheckedChanged);
            // 
            // txtApplicationName
            // 
            resources.ApplyResources(this.txtApplicationName, "txtApplicationName");
            this.txtApplicationName.Name = "txtApplicationName";
            // 
            // lblApplicationName
            // 
            resources.ApplyResources(this.lblApplicationName, "lblApplicationName");
            this.lblApplicationName.Name = "lblApplicationName";
            // 
            // btnDiscover
            // 
            resources.ApplyResources(this.btnDiscover, "btnDiscover");
            this.btnDiscover.Name = "btnDiscover";
            this.btnDiscover.UseVisualStyleBackColor = true;
            this.btnDiscover.Click += new System.EventHandler(this.btnDiscover_Click);
            // 
            // txtPortHttps
            // 
            resources.ApplyResources(this.txtPortHttps, "txtPortHttps");
            this.txtPortHttps.Name = "txtPortHttps";
            // 
            // lblIFSLocationHttp
            // 
            resources.ApplyResources(this.lblIFSLocationHttp, "lblIFSLocationHttp");
            this.lblIFSLocationHttp.Name = "lblIFSLocationHttp";
            // 
            // txtPortHttp
            // 
            resources.ApplyResources(this.txtPortHttp, "txtPortHttp");
            this.txtPortHttp.Name = "txtPortHttp";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ctlDorverenFs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtPortHttp);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPortHttps);
            this.Controls.Add(this.lblIFSLocationHttp);
            this.Controls.Add(this.btnDiscover);
            this.Controls.Add(this.txtApplicationName);
            this.Controls.Add(this.lblApplicationName);
            this.Controls.Add(this.optSelectAnExistingCertificate);
            this.Controls.Add(this.optGenerateDefaultCertificate);
            this.Controls.Add(this.cboCertificates);
            this.Controls.Add(this.lblCertificates);
            this.Controls.Add(this.txtIfsServer);
            this.Controls.Add(this.lblIFSLocation);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.pnlHeader);
            this.MinimumSize = new System.Drawing.Size(400, 480);
            this.Name = "ctlDorverenFs";
            this.pnlHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private TextBox txtPortHttps;
        private Label lblIFSLocationHttp;
        private TextBox txtPortHttp;
        private Label label1;
    }
}
