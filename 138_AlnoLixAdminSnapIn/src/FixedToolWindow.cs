/*
 * Provides a dialog with a fixed tool-window border and OK, Cancel and Help buttons, whose
 * captions come from the string resource instead of the designer resources. The constructor builds
 * the controls, then clears the title, then localizes, so Localize relies on InitializeComponent
 * having created the buttons. The Help button and the form's help request both call ShowHelp. OK
 * is the accept button, and Cancel is the cancel button that also returns DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.Resource;


namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Beschreibt das Dialogfenster
	/// </summary>
	public class FixedToolWindow : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox splitter;

		public FixedToolWindow()
		{
			InitializeComponent();
			InitializeForm();
			
			// This runs after InitializeComponent, so these captions replace the ones applied from
			// the designer resources.
			Localize();
		}

		/// <summary> 
		/// Clean up all resources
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


		private void InitializeForm()
		{
			// This overrides any title that ApplyResources set for the form.
			this.Text = string.Empty;
		}


		private void Localize()
		{
			btnHelp.Text		= StringResource.Singleton.GetString( "Cap_Help" );
			btnOK.Text			= StringResource.Singleton.GetString( "Cap_OK" );
			btnCancel.Text	= StringResource.Singleton.GetString( "Cap_Cancel" );
		}


		public void ShowHelp()
		{
		}
		#region ButtonHandlers
		private void btnOK_Click(object sender, System.EventArgs e)
		{
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
		}

		private void FixedToolWindow_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			ShowHelp();
		}
		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			ShowHelp();
		}
		#endregion


		#region Code generiert von Windows Form-Designer
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FixedToolWindow));
			this.splitter = new System.Windows.Forms.GroupBox();
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// splitter
			// 
			resources.ApplyResources(this.splitter, "splitter");
			this.splitter.Name = "splitter";
			this.splitter.TabStop = false;
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// FixedToolWindow
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FixedToolWindow";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FixedToolWindow_HelpRequested);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
