using System.Drawing;
using System.Windows.Forms;

namespace EvroLix.WebExpert
{
	/// <summary>
	/// The shared small icons of the analysis tree (the icon files are absent: each index is a
	/// plain coloured square: 0 neutral, 1 valid, 2 invalid, 3 warning, 4/5 node, 6 info).
	/// </summary>
	internal sealed class frmIcons
	{
		private static frmIcons singleton;
		private static readonly Color[] colors = { Color.Gray, Color.Green, Color.Red, Color.Orange, Color.SteelBlue, Color.SteelBlue, Color.RoyalBlue, Color.Gray };

		private frmIcons()
		{
			ImageListSmall = new ImageList { ImageSize = new Size(16, 16) };
			foreach (Color color in colors)
			{
				Bitmap bitmap = new Bitmap(16, 16);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				using (Brush brush = new SolidBrush(color))
					graphics.FillRectangle(brush, 3, 3, 10, 10);
				ImageListSmall.Images.Add(bitmap);
			}
		}

		public static frmIcons Singleton
		{
			get { return singleton ?? (singleton = new frmIcons()); }
		}

		public ImageList ImageListSmall { get; private set; }
	}
}
