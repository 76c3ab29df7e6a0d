namespace EltaNor.Forms.Settings
{
	partial class SimpleSettingsForm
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

		/// <summary>
		/// Required method for Designer support - do not edit
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleSettingsForm));
			pBottom = new System.Windows.Forms.Panel();
			bhelp = new System.Windows.Forms.Button();
			bOk = new System.Windows.Forms.Button();
			bCancel = new System.Windows.Forms.Button();
			databasePaneControl = new DatabasePaneControl();
			pBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// pBottom
			// 
			pBottom.Controls.Add(bhelp);
			pBottom.Controls.Add(bOk);
			pBottom.Controls.Add(bCancel);
			resources.ApplyResources(pBottom, "pBottom");
			pBottom.Name = "pBottom";
			// 
			// bhelp
			// 
			resources.ApplyResources(bhelp, "bhelp");
			bhelp.Name = "bhelp";
			bhelp.UseVisualStyleBackColor = true;
			bhelp.Click += new System.EventHandler(OnHelpClick);
			// 
			// bOk
			// 
			resources.ApplyResources(bOk, "bOk");
			bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			bOk.Name = "bOk";
			bOk.UseVisualStyleBackColor = true;
			// 
			// bCancel
			// 
			resources.ApplyResources(bCancel, "bCancel");
			bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			bCancel.Name = "bCancel";
			bCancel.UseVisualStyleBackColor = true;
			// 
			// databasePaneControl
			// 
			resources.ApplyResources(databasePaneControl, "databasePaneControl");
			databasePaneControl.IsDesignerUser = false;
			databasePaneControl.Name = "databasePaneControl";
			// 
			// SimpleSettingsForm
			// 
			AcceptButton = bOk;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = bCancel;
			Controls.Add(databasePaneControl);
			Controls.Add(pBottom);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "SimpleSettingsForm";
			ShowIcon = false;
			FormClosing += OnFormClosing;
			pBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

        private System.Windows.Forms.Panel pBottom;
        private System.Windows.Forms.Button bhelp;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Button bCancel;
        private DatabasePaneControl databasePaneControl;
    }
}
