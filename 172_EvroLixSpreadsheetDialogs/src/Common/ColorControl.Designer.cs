namespace EvroLix.SpreadsheetDialogs.Common
{
	public partial class ColorControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private SelectionNone textSelectionNone;
		private Separator separatorNearNone;
		private ColorPicker colorPicker;
		private Separator separatorNearCustom;
		private TextSelection textSelectionCustom;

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
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.textSelectionNone = new SelectionNone();
			this.separatorNearNone = new Separator();
			this.colorPicker = new ColorPicker();
			this.separatorNearCustom = new Separator();
			this.textSelectionCustom = new TextSelection();
			this.SuspendLayout();
			// 
			// textSelectionNone
			// 
			this.textSelectionNone.ColorItemSize = new System.Drawing.Size(12, 12);
			this.textSelectionNone.CustomColor = System.Drawing.Color.Empty;
			this.textSelectionNone.Highlighted = false;
			this.textSelectionNone.Location = new System.Drawing.Point(3, 3);
			this.textSelectionNone.Name = "textSelectionNone";
			this.textSelectionNone.Selected = false;
			this.textSelectionNone.SelectionText = "None";
			this.textSelectionNone.Size = new System.Drawing.Size(142, 25);
			this.textSelectionNone.TabIndex = 0;
			// 
			// separatorNearNone
			// 
			this.separatorNearNone.Location = new System.Drawing.Point(3, 26);
			this.separatorNearNone.Name = "separatorNearNone";
			this.separatorNearNone.Size = new System.Drawing.Size(148, 8);
			this.separatorNearNone.TabIndex = 1;
			this.separatorNearNone.TabStop = false;
			// 
			// colorPicker
			// 
			this.colorPicker.ColorItemSize = new System.Drawing.Size(12, 12);
			this.colorPicker.HighlightedIndex = -1;
			this.colorPicker.ItemsGap = 6;
			this.colorPicker.Location = new System.Drawing.Point(3, 34);
			this.colorPicker.MinimumSize = new System.Drawing.Size(145, 145);
			this.colorPicker.Name = "colorPicker";
			this.colorPicker.SelectedIndex = -1;
			this.colorPicker.Size = new System.Drawing.Size(145, 145);
			this.colorPicker.TabIndex = 2;
			// 
			// separatorNearCustom
			// 
			this.separatorNearCustom.Location = new System.Drawing.Point(3, 179);
			this.separatorNearCustom.Name = "separatorNearCustom";
			this.separatorNearCustom.Size = new System.Drawing.Size(148, 8);
			this.separatorNearCustom.TabIndex = 3;
			this.separatorNearCustom.TabStop = false;
			// 
			// textSelectionCustom
			// 
			this.textSelectionCustom.ColorItemSize = new System.Drawing.Size(12, 12);
			this.textSelectionCustom.CustomColor = System.Drawing.Color.Silver;
			this.textSelectionCustom.Highlighted = false;
			this.textSelectionCustom.Location = new System.Drawing.Point(3, 188);
			this.textSelectionCustom.Name = "textSelectionCustom";
			this.textSelectionCustom.Selected = false;
			this.textSelectionCustom.SelectionText = "Custom color ...";
			this.textSelectionCustom.Size = new System.Drawing.Size(142, 25);
			this.textSelectionCustom.TabIndex = 4;
			// 
			// ColorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.textSelectionCustom);
			this.Controls.Add(this.separatorNearCustom);
			this.Controls.Add(this.colorPicker);
			this.Controls.Add(this.separatorNearNone);
			this.Controls.Add(this.textSelectionNone);
			this.Name = "ColorControl";
			this.ResumeLayout(false);
		}
	}
}
