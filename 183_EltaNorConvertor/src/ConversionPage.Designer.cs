namespace EltaNor.Convertor
{
	partial class ConversionPage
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConversionPage));
			this.labelProtocol = new System.Windows.Forms.Label();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonCopy = new System.Windows.Forms.Button();
			this.listProtocol = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// labelProtocol
			// 
			resources.ApplyResources(this.labelProtocol, "labelProtocol");
			this.labelProtocol.Name = "labelProtocol";
			// 
			// buttonSave
			// 
			resources.ApplyResources(this.buttonSave, "buttonSave");
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonCopy
			// 
			resources.ApplyResources(this.buttonCopy, "buttonCopy");
			this.buttonCopy.Name = "buttonCopy";
			this.buttonCopy.UseVisualStyleBackColor = true;
			this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
			// 
			// listProtocol
			// 
			this.listProtocol.FormattingEnabled = true;
			resources.ApplyResources(this.listProtocol, "listProtocol");
			this.listProtocol.Name = "listProtocol";
			// 
			// ConversionPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listProtocol);
			this.Controls.Add(this.buttonCopy);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.labelProtocol);
			this.Name = "ConversionPage";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelProtocol;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonCopy;
		private System.Windows.Forms.ListBox listProtocol;
	}
}
