namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
	partial class LineOptionsControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LineOptionsControl));
			this.colorComboBox = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
			this.lineWidthCombobox = new EvroLix.SpreadsheetDialogs.Common.LineWidthComboBox();
			this.labelLineWidth = new System.Windows.Forms.Label();
			this.labelColor = new System.Windows.Forms.Label();
			this.checkBoxShowMarkers = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// colorComboBox
			// 
			this.colorComboBox.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("colorComboBox.Color")));
			this.colorComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.colorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.colorComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.colorComboBox, "colorComboBox");
			this.colorComboBox.Name = "colorComboBox";
			this.colorComboBox.SupportKeys = true;
			// 
			// lineWidthCombobox
			// 
			this.lineWidthCombobox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lineWidthCombobox.DropDownHeight = 150;
			this.lineWidthCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lineWidthCombobox.DropDownWidth = 113;
			resources.ApplyResources(this.lineWidthCombobox, "lineWidthCombobox");
			this.lineWidthCombobox.FormattingEnabled = true;
			this.lineWidthCombobox.LineWidth = 1F;
			this.lineWidthCombobox.Name = "lineWidthCombobox";
			this.lineWidthCombobox.SupportKeys = true;
			// 
			// labelLineWidth
			// 
			resources.ApplyResources(this.labelLineWidth, "labelLineWidth");
			this.labelLineWidth.Name = "labelLineWidth";
			// 
			// labelColor
			// 
			resources.ApplyResources(this.labelColor, "labelColor");
			this.labelColor.Name = "labelColor";
			// 
			// checkBoxShowMarkers
			// 
			resources.ApplyResources(this.checkBoxShowMarkers, "checkBoxShowMarkers");
			this.checkBoxShowMarkers.Name = "checkBoxShowMarkers";
			this.checkBoxShowMarkers.UseVisualStyleBackColor = true;
			// 
			// LineOptionsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.checkBoxShowMarkers);
			this.Controls.Add(this.labelColor);
			this.Controls.Add(this.labelLineWidth);
			this.Controls.Add(this.lineWidthCombobox);
			this.Controls.Add(this.colorComboBox);
			this.Name = "LineOptionsControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboBox;
		private EvroLix.SpreadsheetDialogs.Common.LineWidthComboBox lineWidthCombobox;
		private System.Windows.Forms.Label labelLineWidth;
		private System.Windows.Forms.Label labelColor;
		private System.Windows.Forms.CheckBox checkBoxShowMarkers;
	}
}
