namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	partial class OracleDatabaseNamePage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null)) {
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleDatabaseNamePage));
			this.pnlAction = new System.Windows.Forms.Panel();
			this.lblAction = new System.Windows.Forms.Label();
			this.lblActionDescription = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.txtSchema = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblSchema = new System.Windows.Forms.Label();
			this.txtTablespace = new System.Windows.Forms.TextBox();
			this.lblTablespace = new System.Windows.Forms.Label();
			this.errorProviderSchema = new System.Windows.Forms.ErrorProvider(this.components);
			this.txtConfirmPassword = new System.Windows.Forms.TextBox();
			this.lblConfirmPassword = new System.Windows.Forms.Label();
			this.errorProviderTablespace = new System.Windows.Forms.ErrorProvider(this.components);
			this.errorProviderPassword = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProviderSchema)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderTablespace)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderPassword)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlAction
			// 
			resources.ApplyResources(this.pnlAction, "pnlAction");
			this.pnlAction.BackColor = System.Drawing.Color.White;
			this.pnlAction.Name = "pnlAction";
			// 
			// lblAction
			// 
			resources.ApplyResources(this.lblAction, "lblAction");
			this.lblAction.BackColor = System.Drawing.Color.White;
			this.lblAction.Name = "lblAction";
			// 
			// lblActionDescription
			// 
			resources.ApplyResources(this.lblActionDescription, "lblActionDescription");
			this.lblActionDescription.BackColor = System.Drawing.Color.White;
			this.lblActionDescription.Name = "lblActionDescription";
			// 
			// txtPassword
			// 
			resources.ApplyResources(this.txtPassword, "txtPassword");
			this.txtPassword.Name = "txtPassword";
			// 
			// txtSchema
			// 
			resources.ApplyResources(this.txtSchema, "txtSchema");
			this.txtSchema.Name = "txtSchema";
			this.txtSchema.TextChanged += new System.EventHandler(this.txtSchema_TextChanged);
			this.txtSchema.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSchema_KeyPress);
			// 
			// lblPassword
			// 
			resources.ApplyResources(this.lblPassword, "lblPassword");
			this.lblPassword.Name = "lblPassword";
			// 
			// lblSchema
			// 
			resources.ApplyResources(this.lblSchema, "lblSchema");
			this.lblSchema.Name = "lblSchema";
			// 
			// txtTablespace
			// 
			resources.ApplyResources(this.txtTablespace, "txtTablespace");
			this.txtTablespace.Name = "txtTablespace";
			this.txtTablespace.TextChanged += new System.EventHandler(this.txtTablespace_TextChanged);
			this.txtTablespace.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTablespace_KeyPress);
			// 
			// lblTablespace
			// 
			resources.ApplyResources(this.lblTablespace, "lblTablespace");
			this.lblTablespace.Name = "lblTablespace";
			// 
			// errorProviderSchema
			// 
			this.errorProviderSchema.ContainerControl = this;
			resources.ApplyResources(this.errorProviderSchema, "errorProviderSchema");
			// 
			// txtConfirmPassword
			// 
			resources.ApplyResources(this.txtConfirmPassword, "txtConfirmPassword");
			this.txtConfirmPassword.Name = "txtConfirmPassword";
			// 
			// lblConfirmPassword
			// 
			resources.ApplyResources(this.lblConfirmPassword, "lblConfirmPassword");
			this.lblConfirmPassword.Name = "lblConfirmPassword";
			// 
			// errorProviderTablespace
			// 
			this.errorProviderTablespace.ContainerControl = this;
			resources.ApplyResources(this.errorProviderTablespace, "errorProviderTablespace");
			// 
			// errorProviderPassword
			// 
			this.errorProviderPassword.ContainerControl = this;
			resources.ApplyResources(this.errorProviderPassword, "errorProviderPassword");
			// 
			// OracleDatabaseNamePage
			// 
			this.Controls.Add(this.txtConfirmPassword);
			this.Controls.Add(this.lblConfirmPassword);
			this.Controls.Add(this.txtTablespace);
			this.Controls.Add(this.lblTablespace);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.txtSchema);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.lblSchema);
			this.Controls.Add(this.lblActionDescription);
			this.Controls.Add(this.lblAction);
			this.Controls.Add(this.pnlAction);
			this.Name = "OracleDatabaseNamePage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.errorProviderSchema)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderTablespace)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderPassword)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Panel pnlAction;
		private System.Windows.Forms.Label lblAction;
		private System.Windows.Forms.Label lblActionDescription;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.TextBox txtSchema;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblSchema;
		private System.Windows.Forms.TextBox txtTablespace;
		private System.Windows.Forms.Label lblTablespace;
		private System.Windows.Forms.ErrorProvider errorProviderSchema;
		private System.Windows.Forms.ErrorProvider errorProviderTablespace;
		private System.Windows.Forms.ErrorProvider errorProviderPassword;
		private System.Windows.Forms.TextBox txtConfirmPassword;
		private System.Windows.Forms.Label lblConfirmPassword;
	}
}
