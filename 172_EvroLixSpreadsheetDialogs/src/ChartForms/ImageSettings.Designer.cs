namespace EvroLix.SpreadsheetDialogs.ChartForms
{
	partial class ImageSettings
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageSettings));
			this.btnSelectImage = new System.Windows.Forms.Button();
			this.tBoxFileName = new System.Windows.Forms.TextBox();
			this.lblPosition = new System.Windows.Forms.Label();
			this.cbPosition = new System.Windows.Forms.ComboBox();
			this.numUDTransparency = new System.Windows.Forms.NumericUpDown();
			this.lblTransparency = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numUDTransparency)).BeginInit();
			this.SuspendLayout();
			// 
			// btnSelectImage
			// 
			resources.ApplyResources(this.btnSelectImage, "btnSelectImage");
			this.btnSelectImage.Name = "btnSelectImage";
			this.btnSelectImage.UseVisualStyleBackColor = true;
			this.btnSelectImage.Click += new System.EventHandler(this.btnSelectImage_Click);
			// 
			// tBoxFileName
			// 
			resources.ApplyResources(this.tBoxFileName, "tBoxFileName");
			this.tBoxFileName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tBoxFileName.Name = "tBoxFileName";
			this.tBoxFileName.ReadOnly = true;
			// 
			// lblPosition
			// 
			resources.ApplyResources(this.lblPosition, "lblPosition");
			this.lblPosition.Name = "lblPosition";
			// 
			// cbPosition
			// 
			this.cbPosition.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPosition.FormattingEnabled = true;
			resources.ApplyResources(this.cbPosition, "cbPosition");
			this.cbPosition.Name = "cbPosition";
			this.cbPosition.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbPosition_DrawItem);
			this.cbPosition.SelectedIndexChanged += new System.EventHandler(this.cbPosition_SelectedIndexChanged);
			// 
			// numUDTransparency
			// 
			resources.ApplyResources(this.numUDTransparency, "numUDTransparency");
			this.numUDTransparency.Name = "numUDTransparency";
			this.numUDTransparency.ValueChanged += new System.EventHandler(this.numUDTransparency_ValueChanged);
			// 
			// lblTransparency
			// 
			resources.ApplyResources(this.lblTransparency, "lblTransparency");
			this.lblTransparency.Name = "lblTransparency";
			// 
			// ImageSettings
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblTransparency);
			this.Controls.Add(this.numUDTransparency);
			this.Controls.Add(this.cbPosition);
			this.Controls.Add(this.lblPosition);
			this.Controls.Add(this.tBoxFileName);
			this.Controls.Add(this.btnSelectImage);
			this.Name = "ImageSettings";
			((System.ComponentModel.ISupportInitialize)(this.numUDTransparency)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.Button btnSelectImage;
		private System.Windows.Forms.TextBox tBoxFileName;
		private System.Windows.Forms.Label lblPosition;
		private System.Windows.Forms.ComboBox cbPosition;
		private System.Windows.Forms.NumericUpDown numUDTransparency;
		private System.Windows.Forms.Label lblTransparency;
	}
}
