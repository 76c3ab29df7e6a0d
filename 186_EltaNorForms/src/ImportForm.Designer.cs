namespace EltaNor.Forms
{
	partial class ImportForm
	{
		#region Dispose & Components
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportForm));
            this.buttonOK = new System.Windows.Forms.Button();
            this.label = new System.Windows.Forms.Label();
            this.rbRenameObject = new System.Windows.Forms.RadioButton();
            this.rbOverwriteObject = new System.Windows.Forms.RadioButton();
            this.rbSkipPasting = new System.Windows.Forms.RadioButton();
            this.tbNewName = new System.Windows.Forms.TextBox();
            this.cbPerformAlways = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseMnemonic = false;
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // label
            // 
            resources.ApplyResources(this.label, "label");
            this.label.Name = "label";
            // 
            // rbRenameObject
            // 
            resources.ApplyResources(this.rbRenameObject, "rbRenameObject");
            this.rbRenameObject.Checked = true;
            this.rbRenameObject.Name = "rbRenameObject";
            this.rbRenameObject.TabStop = true;
            this.rbRenameObject.UseVisualStyleBackColor = true;
            this.rbRenameObject.CheckedChanged += new System.EventHandler(this.OnImportActionChanged);
            // 
            // rbOverwriteObject
            // 
            resources.ApplyResources(this.rbOverwriteObject, "rbOverwriteObject");
            this.rbOverwriteObject.Name = "rbOverwriteObject";
            this.rbOverwriteObject.TabStop = true;
            this.rbOverwriteObject.UseVisualStyleBackColor = true;
            this.rbOverwriteObject.CheckedChanged += new System.EventHandler(this.OnImportActionChanged);
            // 
            // rbSkipPasting
            // 
            resources.ApplyResources(this.rbSkipPasting, "rbSkipPasting");
            this.rbSkipPasting.Name = "rbSkipPasting";
            this.rbSkipPasting.TabStop = true;
            this.rbSkipPasting.UseVisualStyleBackColor = true;
            this.rbSkipPasting.CheckedChanged += new System.EventHandler(this.OnImportActionChanged);
            // 
            // tbNewName
            // 
            resources.ApplyResources(this.tbNewName, "tbNewName");
            this.tbNewName.Name = "tbNewName";
            this.tbNewName.TextChanged += new System.EventHandler(this.tbNewName_TextChanged);
            // 
            // cbPerformAlways
            // 
            resources.ApplyResources(this.cbPerformAlways, "cbPerformAlways");
            this.cbPerformAlways.Name = "cbPerformAlways";
            this.cbPerformAlways.UseVisualStyleBackColor = true;
            // 
            // ImportForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbPerformAlways);
            this.Controls.Add(this.tbNewName);
            this.Controls.Add(this.rbSkipPasting);
            this.Controls.Add(this.rbOverwriteObject);
            this.Controls.Add(this.rbRenameObject);
            this.Controls.Add(this.label);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImportForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.RadioButton rbRenameObject;
        private System.Windows.Forms.RadioButton rbOverwriteObject;
        private System.Windows.Forms.RadioButton rbSkipPasting;
        private System.Windows.Forms.TextBox tbNewName;
        private System.Windows.Forms.CheckBox cbPerformAlways;
    }
}
