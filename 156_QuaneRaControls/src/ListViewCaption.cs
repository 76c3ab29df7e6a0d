using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls
{
	/// <summary>
	/// The caption strip above the rows of a list view: text, colours, font and an icon of the
	/// view's image list.
	/// </summary>
	internal class ListViewCaption
	{
		private readonly Borders.Border _border;

		public ListViewCaption(Borders.Border border)
		{
			_border = border;
			IsVisible = ListViewDefaults.ShowCaption;
			Height = ListViewDefaults.CaptionHeight;
			Text = ListViewDefaults.CaptionText;
			IconIndex = ListViewDefaults.CaptionIconIndex;
			BackColor = ListViewDefaults.CaptionBrush.Color;
			TextColor = ListViewDefaults.CaptionFontBrush.Color;
			Font = ListViewDefaults.CaptionFont;
		}

		public bool IsVisible { get; set; }
		public int Height { get; set; }
		public string Text { get; set; }
		public int IconIndex { get; set; }
		public Color BackColor { get; set; }
		public Color TextColor { get; set; }
		public Font Font { get; set; }

		/// <summary>The height the caption takes: 0 while hidden.</summary>
		public int EffectiveHeight
		{
			get { return IsVisible ? Height : 0; }
		}

		/// <summary>The y where the caption ends, inside the view's border.</summary>
		public int Bottom
		{
			get { return _border.Width + EffectiveHeight; }
		}

		public void Draw(Graphics g, Rectangle rect, ImageList images)
		{
			using (var brush = new SolidBrush(BackColor))
				g.FillRectangle(brush, rect);
			int x = rect.Left + 2;
			if (images != null && IconIndex >= 0 && IconIndex < images.Images.Count)
			{
				images.Draw(g, x, rect.Top + (rect.Height - images.ImageSize.Height) / 2, IconIndex);
				x += images.ImageSize.Width + 2;
			}
			TextRenderer.DrawText(g, Text ?? String.Empty, Font, new Rectangle(x, rect.Top, Math.Max(0, rect.Right - x), rect.Height), TextColor,
				TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}
	}
}
