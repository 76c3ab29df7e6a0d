using System.Windows.Forms;
using System.Drawing;

namespace EvroLix.SpreadsheetDialogs.Actions
{
	/// <summary>
	/// Image and text item for usage in ToolStripMenuItems of a ToolStrip.
	/// </summary>
	public partial class ImageText : UserControl
	{
		private PictureBox _image;
		private Label _text;
		private int _innerPadding;
		private int _bottomPadding;

		/// <summary>
		/// Creates a new instance with the specified image and text.
		/// </summary>
		/// <param name="image">Image of the ImageText.</param>
		/// <param name="text">Text of the ImageText.</param>
		public ImageText(Image image, string text)
		{
			InitializeComponent();
			_innerPadding = 2;
			_bottomPadding = 3;

			//Image.
			_image = new PictureBox();
			_image.Image = image;
			// Box is 2 px larger than the image, so 16×16 becomes 18×18. The image must not be
			// null.
			_image.Size = new Size(image.Size.Width + 2, image.Size.Height + 2);
			_image.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			_image.TabStop = false;

			//Text.
			_text = new Label();
			_text.Text = text;
			_text.Location = new Point(_image.Left + _image.Size.Width + _innerPadding, 0);
			_text.TextAlign = ContentAlignment.BottomLeft;
			_text.Padding = new Padding(0, 0, 0, _bottomPadding);
			_text.TabStop = false;

			//Control.
			Height = System.Math.Max(_image.Height, _text.Font.Height);
			TabStop = false;
			Controls.Add(_image);
			Controls.Add(_text);
		}

		/// <summary>
		/// Invalidates text label and image for body item.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			// The text fills the width right of the picture. Width 100 with an 18 px box at x 0
			// leaves 80.
			_text.Size = new Size(ClientSize.Width - (_image.Location.X + _image.Size.Width + _innerPadding), ClientSize.Height);
			// Bottom of the picture sits 3 px above the bottom edge, matching the text's bottom
			// padding. With a height of 22 and a 16 px image, y = 3.
			_image.Location = new Point(0, ClientSize.Height - _bottomPadding - _image.Image.Size.Height);
		}

		/// <summary>
		/// Disposes all used resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
