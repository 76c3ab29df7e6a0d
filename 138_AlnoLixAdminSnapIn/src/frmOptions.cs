/*
 * A dialog that hosts the options editor control supplied by a SnapinOptions object, docked to
 * fill its main panel. OK asks that object to save; if saving throws, the dialog returns Cancel
 * instead of OK. The Help button and the form's help request both open the snap-in options help
 * topic.
 */
#region Namespace AlnoLix.Admin.SnapIn

namespace AlnoLix.Admin.SnapIn
{
	#region using

	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;

  using QuateTo.Controls;
  using AlnoLix.Resource;

	#endregion

	public class frmOptions : Form
	{
		#region private variables

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox splitter;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Panel pnlMain;
		private SnapinOptions m_SnapinOptions;
		
		#endregion

		#region constructors

		public frmOptions( SnapinOptions oSnapinOptions)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must be set before InitializeControls, which asks this object for the control to
			// host.
			m_SnapinOptions = oSnapinOptions;
		
			//
			// Localize the form, this is a must after installing the components
			//
			Localize();
			
			// Runs after InitializeComponent, because it adds the control to pnlMain, which
			// InitializeComponent creates.
			InitializeControls();
		}

		#endregion
		
		#region properties

		public SnapinOptions SnapinOptions
		{
			get
			{
				return m_SnapinOptions;
			}
		}

		#endregion

		#region private methods

		private void Localize()
		{
			btnOK.Text			= StringResource.Singleton.GetString("Cap_OK");
			btnCancel.Text		= StringResource.Singleton.GetString("Cap_Cancel");
      btnHelp.Text = StringResource.Singleton.GetString("Cap_Help");
		}

		private void InitializeControls()
		{
			UserControl ctrl = m_SnapinOptions.GetUserControl();
			// Docking to fill makes the hosted control resize with the panel.
			ctrl.Dock = DockStyle.Fill;

			pnlMain.Controls.Add(ctrl);
		}
		
		#endregion

		#region private methods

		private void ShowHelp()
		{
      QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.SnapInOptions);
		}

		#endregion

		#region events

		#region Cleaning up some resources

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Form events
		
		/// <summary>
		/// btnOK already carries DialogResult.OK, so the form closes after this handler either way;
		/// this handler only chooses which result the caller sees.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_SnapinOptions.SaveSnapinOptions();
				this.DialogResult = DialogResult.OK;
			}
			catch(Exception)
			{
				// A failed save is not reported; the caller sees only Cancel.
				this.DialogResult = DialogResult.Cancel;;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// btnCancel's DialogResult of Cancel set in InitializeComponent is the result the
			// caller receives.
			this.Close();
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			ShowHelp();
		}

		private void frmOptions_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			ShowHelp();
		}

		#endregion

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmOptions));
			this.splitter = new GroupBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.btnHelp = new Button();
			this.pnlMain = new Panel();
			this.SuspendLayout();
			// 
			// splitter
			// 
			resources.ApplyResources(this.splitter, "splitter");
			this.splitter.Name = "splitter";
			this.splitter.TabStop = false;
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// pnlMain
			// 
			resources.ApplyResources(this.pnlMain, "pnlMain");
			this.pnlMain.Name = "pnlMain";
			// 
			// frmOptions
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnHelp);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Show;
			this.HelpRequested += new HelpEventHandler(this.frmOptions_HelpRequested);
			this.ResumeLayout(false);

		}
		
		#endregion
	}
}

#endregion
