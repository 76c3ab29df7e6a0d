/*
 * Modal dialog that hosts a force-checkin control, built over the repository connection's tree
 * root, inside a panel, with a close button and help. The constructor creates the designer
 * controls and attaches a FormsManager keyed under the administration forms registry path. It then
 * localizes the button captions and docks the check-in control into the panel. The Help button and
 * an F1 help request both open the same check-in/check-out overview topic.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using QuateTo.Controls;
using HelpProvider = QuateTo.Controls.HelpProvider;
using QuateTo.Tools;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.Controls;

namespace AlnoLix.Admin.SnapIn.Forms
{
	public class frmForceCheckin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel pnlPanel;

		private AlnoLix.Resource.StringResource m_refStrRes;
		private QuateTo.Controls.FormsManager m_windowState;

		/// <summary>
		/// Only the designer components container is disposed here; child controls are disposed by
		/// the base Form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmForceCheckin));
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pnlPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // pnlPanel
            // 
            resources.ApplyResources(this.pnlPanel, "pnlPanel");
            this.pnlPanel.Name = "pnlPanel";
            // 
            // frmForceCheckin
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnOK;
            this.Controls.Add(this.pnlPanel);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnHelp);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmForceCheckin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmForceCheckin_HelpRequested);
            this.ResumeLayout(false);

		}
		#endregion

		public frmForceCheckin(AlnoLix.Resource.StringResource refStrRes, RepositoryConnection refRepositoryConnection)
		{
			InitializeComponent();

			// Keyed by a "ForceCheckin" subkey beneath the administration forms registry key.
			m_windowState=new FormsManager(
				this, 
				SnapinEnvironment.Singleton.AdministrationFormsRegistryKey+"\\ForceCheckin");

			// Store a reference to the resource object
			m_refStrRes = refStrRes;
			// Localize reads m_refStrRes, so the reference must be stored first.
			Localize();

			// Setup the ForceCheckin Control
			ctlForceCheckin refForceCheckin = new ctlForceCheckin(null);
			// Created with a null argument, then initialized from the connection's TreeRoot and
			// docked to fill the panel.
			refForceCheckin.Initialize(refRepositoryConnection.TreeRoot);
			refForceCheckin.Dock = DockStyle.Fill;
			this.pnlPanel.Controls.Add(refForceCheckin);
		}

		#region Load and localize methods
		
		private void Localize()
		{
			this.btnOK.Text	= m_refStrRes.GetString("Cap_Close");
			this.btnHelp.Text = m_refStrRes.GetString("Btn_Help");
		}

		#endregion

		#region Button event handler
		/// <summary>
		/// btnOK is both AcceptButton and CancelButton and carries DialogResult.Cancel, so Enter,
		/// Esc or a click all close the dialog with a Cancel result.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
            HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.CheckInCheckOut_Overview);
		}

		#endregion

		#region Dialog Event Handler
 

		private void frmForceCheckin_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
            HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.CheckInCheckOut_Overview);
		}
		#endregion
	}
}
