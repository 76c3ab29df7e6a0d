namespace EltaNor.Forms.Settings
{
	public partial class DatabasePaneControl
	{	

		#region Windows Form Designer generated code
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
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabasePaneControl));
			this.gbOlap = new System.Windows.Forms.GroupBox();
			this.chbShowLevels = new System.Windows.Forms.CheckBox();
			this.chbShowCalculation = new System.Windows.Forms.CheckBox();
			this.chbShowSets = new System.Windows.Forms.CheckBox();
			this.gbOlap.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbOlap
			// 
			resources.ApplyResources(this.gbOlap, "gbOlap");
			this.gbOlap.Controls.Add(this.chbShowLevels);
			this.gbOlap.Controls.Add(this.chbShowCalculation);
			this.gbOlap.Controls.Add(this.chbShowSets);
			this.gbOlap.Name = "gbOlap";
			this.gbOlap.TabStop = false;
			// 
			// chbShowLevels
			// 
			resources.ApplyResources(this.chbShowLevels, "chbShowLevels");
			this.chbShowLevels.Name = "chbShowLevels";
			// 
			// chbShowCalculation
			// 
			resources.ApplyResources(this.chbShowCalculation, "chbShowCalculation");
			this.chbShowCalculation.Name = "chbShowCalculation";
			// 
			// chbShowSets
			// 
			resources.ApplyResources(this.chbShowSets, "chbShowSets");
			this.chbShowSets.Name = "chbShowSets";
			// 
			// DatabasePaneControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbOlap);
			this.Name = "DatabasePaneControl";
			this.gbOlap.ResumeLayout(false);
			this.gbOlap.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox gbOlap;
		private System.Windows.Forms.CheckBox chbShowLevels;
		private System.Windows.Forms.CheckBox chbShowCalculation;
		private System.Windows.Forms.CheckBox chbShowSets;
	}
}
