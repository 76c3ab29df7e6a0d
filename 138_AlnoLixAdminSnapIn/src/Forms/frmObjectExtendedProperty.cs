/*
 * Shows the extended-property control for one repository connection in a dialog with Help and
 * Close buttons. The constructor builds the designer controls, stores the connection, docks a new
 * control into the panel, then swaps in localized captions. Help comes from both the Help button
 * and the form's HelpRequested event. Every close passes through a Closing handler that cancels it
 * while m_Close is false.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalneZa.Repository.SsoApi;
using QuateTo.Controls;
using AlnoLix.ProviderODP;
using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn.Forms
{
    /// <summary>
    /// Summary description for frmObjectExtendedProperty.
    /// </summary>
    public class frmObjectExtendedProperty : System.Windows.Forms.Form
	{
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Panel pnlListViewControl;

        private ctlObjectExtendedProperty m_refExtendedPropertyControl;
        private System.Windows.Forms.Button btnClose;
        private RepositoryConnection m_refRepositoryConnection;
        /// <summary>
        /// Checked by the Closing handler: while false, the next close is cancelled. The handler
        /// sets it back to true after each check, so a false value blocks only one close.
        /// </summary>
        private bool m_Close = true;

        public frmObjectExtendedProperty(RepositoryConnection repositoryConnection)
		{
			// InitializeComponent must run first, because InitializeForm adds the control to
			// pnlListViewControl, which is created here.
			InitializeComponent();
            m_refRepositoryConnection = repositoryConnection;
			InitializeForm();
		}

		private void InitializeForm()
        {
            // The FormsManager gets this form and a key made of the administration forms registry
            // key plus a subkey for this dialog.
            FormsManager formsManager = new FormsManager(this, SnapinEnvironment.Singleton.AdministrationFormsRegistryKey + @"\ObjectExtendedProperty");

            m_refExtendedPropertyControl = new ctlObjectExtendedProperty(m_refRepositoryConnection);
            m_refExtendedPropertyControl.Dock = DockStyle.Fill;
            this.pnlListViewControl.Controls.Add(m_refExtendedPropertyControl);

            // Runs after the designer resources are applied, so the localized text replaces the
            // designer captions.
            Localize();
		}

		private void Localize()
		{
            btnHelp.Text = StringResource.Singleton.GetString("Cap_Help");
            btnClose.Text = StringResource.Singleton.GetString("Btn_Close");
		}

		private void ShowHelp()
		{
			QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.ObjectExtendedProperty);
		}
		
		/// <summary>
		/// The designer components are disposed only on explicit disposal, not during finalization.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Wired to btnClose, whose DialogResult is OK. Close raises Closing, which reads m_Close
        /// before this method sets it to true.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            Close();
            m_Close = true;
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        private void frmObjectExtendedProperty_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        private void frmObjectExtendedProperty_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_Close == false)
                e.Cancel = true;

            m_Close = true;
        }

        #region Vom Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmObjectExtendedProperty));
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pnlListViewControl = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // pnlListViewControl
            // 
            resources.ApplyResources(this.pnlListViewControl, "pnlListViewControl");
            this.pnlListViewControl.Name = "pnlListViewControl";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmObjectExtendedProperty
            // 
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.pnlListViewControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmObjectExtendedProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmObjectExtendedProperty_Closing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmObjectExtendedProperty_HelpRequested);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
