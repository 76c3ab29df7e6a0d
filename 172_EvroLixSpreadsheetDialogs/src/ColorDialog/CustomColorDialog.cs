using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs.ColorDialog
{
	/// <summary>
	/// A dialog around the custom colour editor (hue/saturation, luminance, RGB and HLS values): Color is the colour it
	/// starts with and, after OK, the one chosen.
	/// </summary>
	public class CustomColorDialog : Form
	{
		private readonly CustomColorEditor colorEditor = new CustomColorEditor();

		public CustomColorDialog()
		{
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			colorEditor.Location = new Point(8, 8);
			ClientSize = new Size(colorEditor.Width + 16, colorEditor.Height + 48);
			ok.SetBounds(ClientSize.Width - 164, ClientSize.Height - 33, 75, 25);
			cancel.SetBounds(ClientSize.Width - 83, ClientSize.Height - 33, 75, 25);
			Controls.AddRange(new Control[] { colorEditor, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public Color Color
		{
			get { return colorEditor.Color; }
			set { colorEditor.SetColor(value); }
		}
	}
}
