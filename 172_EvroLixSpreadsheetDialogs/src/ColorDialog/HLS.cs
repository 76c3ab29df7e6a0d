using System.Drawing;

namespace EvroLix.SpreadsheetDialogs.ColorDialog {
	/// <summary>
	/// HLS параметры цвета. H, L и S
	/// </summary>
	public class HLS {
		public Color getColor() {
			return HueHelper.getColorFromHLS(H, L, S);
		}

		/// <summary>
		/// Оттенок. Угловая координата, определяющая тип цвета.
		/// Значение в диапазоне [0, 1].
		/// </summary>
		public double H = 0.5;
		/// <summary>
		/// Светлота. Линейная координата, определяющая расстояние между 
		/// белым и черным. Чем ближе к единице цвет, тем он светлее. 
		/// Значение в диапазоне [0, 1].
		/// </summary>
		public double  L = 0.5;
		/// <summary>
		/// Насыщенность. Линейная координата, отвечающая относительному
		/// уровню чистоты цвета. Чем меньше значение, тем больше примесь
		/// серого. Значение в диапазоне [0, 1].
		/// </summary>
		public double S = 0.5;

		public HLS(double h, double l, double s) {
			this.H = h;
			this.L = l;
			this.S = s;
		}

		public HLS(Color c) {
			// GetHue returns degrees from 0 to 360. Dividing by 360 brings H into the 0..1 range
			// that getColorFromHLS works in.
			this.H = c.GetHue() / 360.0f;
			this.L = c.GetBrightness();
			this.S = c.GetSaturation();
		}
	}
}
