namespace EltaNor.Convertor
{
	partial class LanguageSelectionPage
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
			if (disposing && components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguageSelectionPage));
			this.comboLanguage = new System.Windows.Forms.ComboBox();
			this.labelLanguage = new System.Windows.Forms.Label();
			this.labelWarning1 = new System.Windows.Forms.Label();
			this.labelNotes = new System.Windows.Forms.Label();
			this.labelWarning2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// comboLanguage
			// 
			this.comboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboLanguage.FormattingEnabled = true;
			resources.ApplyResources(this.comboLanguage, "comboLanguage");
			this.comboLanguage.Name = "comboLanguage";
			this.comboLanguage.SelectedIndexChanged += new System.EventHandler(this.comboLanguage_SelectedIndexChanged);
			// 
			// labelLanguage
			// 
			resources.ApplyResources(this.labelLanguage, "labelLanguage");
			this.labelLanguage.Name = "labelLanguage";
			// 
			// labelWarning1
			// 
			resources.ApplyResources(this.labelWarning1, "labelWarning1");
			this.labelWarning1.Name = "labelWarning1";
			// 
			// labelNotes
			// 
			resources.ApplyResources(this.labelNotes, "labelNotes");
			this.labelNotes.Name = "labelNotes";
			// 
			// labelWarning2
			// 
			resources.ApplyResources(this.labelWarning2, "labelWarning2");
			this.labelWarning2.Name = "labelWarning2";
			// 
			// LanguageSelectionPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelWarning2);
			this.Controls.Add(this.labelNotes);
			this.Controls.Add(this.labelWarning1);
			this.Controls.Add(this.labelLanguage);
			this.Controls.Add(this.comboLanguage);
			this.Name = "LanguageSelectionPage";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ComboBox comboLanguage;
		private System.Windows.Forms.Label labelLanguage;
		private System.Windows.Forms.Label labelWarning1;
		private System.Windows.Forms.Label labelNotes;
		private System.Windows.Forms.Label labelWarning2;
	}
}
