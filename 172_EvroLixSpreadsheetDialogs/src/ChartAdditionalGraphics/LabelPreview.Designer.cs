namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
	partial class LabelPreview
	{
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
