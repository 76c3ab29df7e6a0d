namespace EltaNor.Forms.EditDatabaseAlias
{
	partial class DatabaseODBO
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseODBO));
			this.cbDatabaseName = new System.Windows.Forms.ComboBox();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.tbServerName = new System.Windows.Forms.TextBox();
			this.labelServer = new System.Windows.Forms.Label();

			this.SuspendLayout();
			// 
			// cbDatabaseName
			// 
			resources.ApplyResources(this.cbDatabaseName, "cbDatabaseName");
			this.cbDatabaseName.FormattingEnabled = true;
			this.cbDatabaseName.Name = "cbDatabaseName";
			this.cbDatabaseName.Enter += new System.EventHandler(this.cbDatabaseName_Enter);
			this.cbDatabaseName.TextChanged += new System.EventHandler(this.cbDatabaseName_TextChanged);
			// 
			// lblDatabase
			// 
			resources.ApplyResources(this.lblDatabase, "lblDatabase");
			this.lblDatabase.Name = "lblDatabase";
			// 
			// tbServerName
			// 
			resources.ApplyResources(this.tbServerName, "tbServerName");
			this.tbServerName.Name = "tbServerName";
			this.tbServerName.TextChanged += new System.EventHandler(this.tbServer_TextChanged);
			// 
			// labelServer
			// 
			resources.ApplyResources(this.labelServer, "labelServer");
			this.labelServer.Name = "labelServer";
			// 
			// DatabaseODBO
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cbDatabaseName);
			this.Controls.Add(this.lblDatabase);
			this.Controls.Add(this.tbServerName);
			this.Controls.Add(this.labelServer);
			this.Name = "DatabaseODBO";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ComboBox cbDatabaseName;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.TextBox tbServerName;
		private System.Windows.Forms.Label labelServer;
	}
}
