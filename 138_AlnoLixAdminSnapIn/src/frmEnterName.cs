/*
 * A dialog that asks for a new configuration name and accepts it only when the name is not empty
 * and does not match, ignoring case, any existing enterprise configuration name. Failures are
 * shown through the error provider next to the text box, and the error is cleared when the text
 * box is entered again. After the dialog closes with OK, the caller reads the name from
 * ConfigurationName.
 */
#region Namespace AlnoLix.Admin.SnapIn

namespace AlnoLix.Admin.SnapIn
{
  using System;
  using System.ComponentModel;
  using System.Data;
  using System.Linq;
  using System.Windows.Forms;

  using QuateTo.Controls;
  using AlnoLix.Resource;
  using AlnoLix.Tools.Configuration;
  
  public class frmEnterName : Form
	{
		#region private variables

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.TextBox txtEnterName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ErrorProvider errorProviderEnterName;
		private System.Windows.Forms.GroupBox splitter;
		
		#endregion

		#region constructors

		public frmEnterName()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Localize the form, this is a must after installing the components
			//
			InitializeForm();
			Localize();
		}

		#endregion
		
		#region Cleaning up some resources

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#endregion

		#region properties

		/// <summary>
		/// Returns the text exactly as typed, without trimming.
		/// </summary>
		public string ConfigurationName
		{
			get
			{
				return txtEnterName.Text;
			}
		}
		
		#endregion

		#region private methods

		private void InitializeForm()
		{
			txtEnterName.Focus();
		}

		private void Localize()
		{
			btnOK.Text			= StringResource.Singleton.GetString("Cap_OK");
			btnCancel.Text		= StringResource.Singleton.GetString("Cap_Cancel");
		}

		public void ShowHelp()
		{
		}

		private void ClearErrorProvider()
		{
			errorProviderEnterName.SetError(txtEnterName, string.Empty);
		}
		
		private bool ConfigurationNameExists()
		{
      // The case-insensitive compare treats "Prod" and "prod" as the same name.
      return DWCoreConfiguration.Singleton.EnterpriseConfigurations.Any(configuration => 
        string.Compare(configuration.Name, txtEnterName.Text, true) == 0);
    }
		
		#endregion

		#region Form Events

		#region OK/Cancel button events

		private void btnOK_Click(object sender, System.EventArgs e)
		{
      var valid = true;
      // Only the exact empty string fails here; a name made only of spaces passes this check.
      if (txtEnterName.Text == string.Empty)
			{
				errorProviderEnterName.SetError(txtEnterName, Strings_Snapin_Forms.Error_ConfigurationNameEmpty);
        valid = false;
      }
      
      // Both checks always run; if both fail, this message replaces the first.
      if (ConfigurationNameExists())
			{
				errorProviderEnterName.SetError(txtEnterName, Strings_Snapin_Forms.Error_ConfigurationAlreadyAdded);
        valid = false;
      }

      // When a check fails, the form stays open and shows the error icon.
      if (valid)
      {
        this.DialogResult = DialogResult.OK;
        Close();
      }
    }

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
      Close();
		}

		private void FixedDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			ShowHelp();
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			ShowHelp();
		}

		/// <summary>
		/// Entering the box again removes the error left by a failed OK click.
		/// </summary>
		private void txtEnterName_Enter(object sender, System.EventArgs e)
		{
			ClearErrorProvider();
		}

		#endregion

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// btnOK has no DialogResult of its own, so only btnOK_Click closes the form, and it does
		/// so after validation.
		/// </summary>
		private void InitializeComponent()
		{
      this.components = new System.ComponentModel.Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(frmEnterName));
      this.splitter = new System.Windows.Forms.GroupBox();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOK = new System.Windows.Forms.Button();
      this.txtEnterName = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.errorProviderEnterName = new System.Windows.Forms.ErrorProvider(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.errorProviderEnterName)).BeginInit();
      this.SuspendLayout();
      // 
      // splitter
      // 
      resources.ApplyResources(this.splitter, "splitter");
      this.splitter.Name = "splitter";
      this.splitter.TabStop = false;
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
      // txtEnterName
      // 
      resources.ApplyResources(this.txtEnterName, "txtEnterName");
      this.txtEnterName.Name = "txtEnterName";
      this.txtEnterName.Enter += new System.EventHandler(this.txtEnterName_Enter);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // errorProviderEnterName
      // 
      this.errorProviderEnterName.ContainerControl = this;
      resources.ApplyResources(this.errorProviderEnterName, "errorProviderEnterName");
      // 
      // frmEnterName
      // 
      this.AcceptButton = this.btnOK;
      resources.ApplyResources(this, "$this");
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.label1);
      this.Controls.Add(this.txtEnterName);
      this.Controls.Add(this.splitter);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmEnterName";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FixedDialog_HelpRequested);
      ((System.ComponentModel.ISupportInitialize)(this.errorProviderEnterName)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

		}

		#endregion
	}
}

#endregion
