namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	partial class SqlConnectionOptionsPage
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlConnectionOptionsPage));
			this.lblActionDescription = new System.Windows.Forms.Label();
			this.lblAction = new System.Windows.Forms.Label();
			this.pnlAction = new System.Windows.Forms.Panel();
			this.btnTest = new System.Windows.Forms.Button();
			this.pnlOptions = new System.Windows.Forms.Panel();
			this.uscSQLOptionsPage = new AlnoLix.ServerLibrary.uscSQLOptionsPage();
			this.pnlOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblActionDescription
			// 
			resources.ApplyResources(this.lblActionDescription, "lblActionDescription");
			this.lblActionDescription.BackColor = System.Drawing.Color.White;
			this.lblActionDescription.Name = "lblActionDescription";
			// 
			// lblAction
			// 
			resources.ApplyResources(this.lblAction, "lblAction");
			this.lblAction.BackColor = System.Drawing.Color.White;
			this.lblAction.Name = "lblAction";
			// 
			// pnlAction
			// 
			resources.ApplyResources(this.pnlAction, "pnlAction");
			this.pnlAction.BackColor = System.Drawing.Color.White;
			this.pnlAction.Name = "pnlAction";
			// 
			// btnTest
			// 
			resources.ApplyResources(this.btnTest, "btnTest");
			this.btnTest.Name = "btnTest";
			this.btnTest.UseVisualStyleBackColor = true;
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			// 
			// pnlOptions
			// 
			this.pnlOptions.Controls.Add(this.uscSQLOptionsPage);
			resources.ApplyResources(this.pnlOptions, "pnlOptions");
			this.pnlOptions.Name = "pnlOptions";
			// 
			// uscSQLOptionsPage
			// 
			resources.ApplyResources(this.uscSQLOptionsPage, "uscSQLOptionsPage");
			this.uscSQLOptionsPage.MaximumSize = new System.Drawing.Size(768, 614);
			this.uscSQLOptionsPage.MinimumSize = new System.Drawing.Size(265, 222);
			this.uscSQLOptionsPage.Name = "uscSQLOptionsPage";
			// 
			// SqlConnectionOptionsPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.pnlOptions);
			this.Controls.Add(this.btnTest);
			this.Controls.Add(this.lblActionDescription);
			this.Controls.Add(this.lblAction);
			this.Controls.Add(this.pnlAction);
			this.Name = "SqlConnectionOptionsPage";
			resources.ApplyResources(this, "$this");
			this.pnlOptions.ResumeLayout(false);
			this.ResumeLayout(false);

        }

		#endregion

		private System.Windows.Forms.Label lblActionDescription;
		private System.Windows.Forms.Label lblAction;
		private System.Windows.Forms.Panel pnlAction;
		private System.Windows.Forms.Button btnTest;
		private System.Windows.Forms.Panel pnlOptions;
		private AlnoLix.ServerLibrary.uscSQLOptionsPage uscSQLOptionsPage;

	}
}
