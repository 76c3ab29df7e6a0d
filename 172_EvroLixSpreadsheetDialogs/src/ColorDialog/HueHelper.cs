/*
 * Converts hue, lightness and saturation, each expected in [0, 1], into an opaque RGB color; L of
 * 0 gives black and S of 0 gives gray.
 */
using System.Drawing;

namespace EvroLix.SpreadsheetDialogs.ColorDialog {
	internal class HueHelper {
		public static Color getColorFromHLS(double H, double L, double S) {
			double r;// Red (0..1)
			double g;// Green (0..1)
			double b;// Blue (0..1)
			if(L == 0) {
				// all are black
				r = g = b = 0;
			}
			else if(S == 0) {
				// achromatic color (gray scale)
				r = g = b = L;
			}
			else {
				double temp2;
				// Upper channel level; with L 0.5 and S 1 it is 1, and temp1 below is 0.
				if(L <= 0.5)
					temp2 = L * (1 + S);
				else
					temp2 = L + S - (L * S);

				double temp1 = 2 * L - temp2;

				// Red, green and blue read the hue shifted by a third each way, wrapped back into
				// [0, 1].
				double[] temp3 = new double[] { H + 0.33333333333333333, H, H - 0.33333333333333333 };
				double[] color = new double[3];
				for(int i = 0; i < 3; ++i) {
					if(temp3[i] < 0)
						++temp3[i];
					if(temp3[i] > 1)
						--temp3[i];

					if(6 * temp3[i] < 1) {
						color[i] = temp1 + (temp2 - temp1) * temp3[i] * 6;
					}
					else if(2 * temp3[i] < 1) {
						color[i] = temp2;
					}
					else if(3 * temp3[i] < 2) {
						color[i] = temp1 + (temp2 - temp1) * (0.66666666666666667 - temp3[i]) * 6;
					}
					else {
						color[i] = temp1;
					}
				}
				r = color[0];
				g = color[1];
				b = color[2];
			}
			// Channels are truncated rather than rounded, so 0.999 yields 254.
			return Color.FromArgb((int)(255 * r), (int)(255 * g), (int)(255 * b));
		}
	}
}
