namespace AlnoLix.ServerLibrary
{
	partial class uscSQLOptionsPage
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscSQLOptionsPage));
			this.cbxEncrypt = new System.Windows.Forms.CheckBox();
			this.cbxConnectionReset = new System.Windows.Forms.CheckBox();
			this.cbxEnlist = new System.Windows.Forms.CheckBox();
			this.lblMinPoolSize = new System.Windows.Forms.Label();
			this.lblMaxPoolSize = new System.Windows.Forms.Label();
			this.cbxPersistSecInfo = new System.Windows.Forms.CheckBox();
			this.numConnTimeout = new System.Windows.Forms.NumericUpDown();
			this.lblConnTimeout = new System.Windows.Forms.Label();
			this.numMaxPoolSize = new System.Windows.Forms.NumericUpDown();
			this.numMinPoolSize = new System.Windows.Forms.NumericUpDown();
			this.cbxPooling = new System.Windows.Forms.CheckBox();
			this.numLifetime = new System.Windows.Forms.NumericUpDown();
			this.lblLifetime = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numConnTimeout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMaxPoolSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMinPoolSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLifetime)).BeginInit();
			this.SuspendLayout();
			// 
			// cbxEncrypt
			// 
			resources.ApplyResources(this.cbxEncrypt, "cbxEncrypt");
			this.cbxEncrypt.Name = "cbxEncrypt";
			this.cbxEncrypt.UseVisualStyleBackColor = true;
			// 
			// cbxConnectionReset
			// 
			resources.ApplyResources(this.cbxConnectionReset, "cbxConnectionReset");
			this.cbxConnectionReset.Checked = true;
			this.cbxConnectionReset.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxConnectionReset.Name = "cbxConnectionReset";
			this.cbxConnectionReset.UseVisualStyleBackColor = true;
			// 
			// cbxEnlist
			// 
			resources.ApplyResources(this.cbxEnlist, "cbxEnlist");
			this.cbxEnlist.Name = "cbxEnlist";
			this.cbxEnlist.UseVisualStyleBackColor = true;
			// 
			// lblMinPoolSize
			// 
			resources.ApplyResources(this.lblMinPoolSize, "lblMinPoolSize");
			this.lblMinPoolSize.Name = "lblMinPoolSize";
			// 
			// lblMaxPoolSize
			// 
			resources.ApplyResources(this.lblMaxPoolSize, "lblMaxPoolSize");
			this.lblMaxPoolSize.Name = "lblMaxPoolSize";
			// 
			// cbxPersistSecInfo
			// 
			resources.ApplyResources(this.cbxPersistSecInfo, "cbxPersistSecInfo");
			this.cbxPersistSecInfo.Checked = true;
			this.cbxPersistSecInfo.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxPersistSecInfo.Name = "cbxPersistSecInfo";
			this.cbxPersistSecInfo.UseVisualStyleBackColor = true;
			// 
			// numConnTimeout
			// 
			resources.ApplyResources(this.numConnTimeout, "numConnTimeout");
			this.numConnTimeout.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.numConnTimeout.Name = "numConnTimeout";
			this.numConnTimeout.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
			// 
			// lblConnTimeout
			// 
			resources.ApplyResources(this.lblConnTimeout, "lblConnTimeout");
			this.lblConnTimeout.Name = "lblConnTimeout";
			// 
			// numMaxPoolSize
			// 
			resources.ApplyResources(this.numMaxPoolSize, "numMaxPoolSize");
			this.numMaxPoolSize.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.numMaxPoolSize.Name = "numMaxPoolSize";
			this.numMaxPoolSize.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// numMinPoolSize
			// 
			resources.ApplyResources(this.numMinPoolSize, "numMinPoolSize");
			this.numMinPoolSize.Name = "numMinPoolSize";
			this.numMinPoolSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// cbxPooling
			// 
			resources.ApplyResources(this.cbxPooling, "cbxPooling");
			this.cbxPooling.Name = "cbxPooling";
			this.cbxPooling.UseVisualStyleBackColor = true;
			this.cbxPooling.CheckedChanged += new System.EventHandler(this.cbxPooling_CheckedChanged);
			// 
			// numLifetime
			// 
			resources.ApplyResources(this.numLifetime, "numLifetime");
			this.numLifetime.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.numLifetime.Name = "numLifetime";
			// 
			// lblLifetime
			// 
			resources.ApplyResources(this.lblLifetime, "lblLifetime");
			this.lblLifetime.Name = "lblLifetime";
			// 
			// uscSQLOptionsPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cbxEncrypt);
			this.Controls.Add(this.cbxConnectionReset);
			this.Controls.Add(this.cbxEnlist);
			this.Controls.Add(this.lblMinPoolSize);
			this.Controls.Add(this.lblMaxPoolSize);
			this.Controls.Add(this.cbxPersistSecInfo);
			this.Controls.Add(this.numConnTimeout);
			this.Controls.Add(this.lblConnTimeout);
			this.Controls.Add(this.numMaxPoolSize);
			this.Controls.Add(this.numMinPoolSize);
			this.Controls.Add(this.cbxPooling);
			this.Controls.Add(this.numLifetime);
			this.Controls.Add(this.lblLifetime);
			this.MaximumSize = new System.Drawing.Size(768, 614);
			this.MinimumSize = new System.Drawing.Size(265, 222);
			this.Name = "uscSQLConnectionOptionsPage";
			((System.ComponentModel.ISupportInitialize)(this.numConnTimeout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMaxPoolSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMinPoolSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLifetime)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox cbxEncrypt;
		private System.Windows.Forms.CheckBox cbxConnectionReset;
		private System.Windows.Forms.CheckBox cbxEnlist;
		private System.Windows.Forms.Label lblMinPoolSize;
		private System.Windows.Forms.Label lblMaxPoolSize;
		private System.Windows.Forms.CheckBox cbxPersistSecInfo;
		private System.Windows.Forms.NumericUpDown numConnTimeout;
		private System.Windows.Forms.Label lblConnTimeout;
		private System.Windows.Forms.NumericUpDown numMaxPoolSize;
		private System.Windows.Forms.NumericUpDown numMinPoolSize;
		private System.Windows.Forms.CheckBox cbxPooling;
		private System.Windows.Forms.NumericUpDown numLifetime;
		private System.Windows.Forms.Label lblLifetime;
	}
}
