using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixritra.PM.CUXStyling
{
	/// <summary>
	/// Gives a control added to a CUX styled form the CUX look: buttons in the CUX
	/// button colour, text boxes white with the CUX text colour. Child controls are styled too.
	/// </summary>
	public class CUXControlStyler
	{
		private static readonly Color ButtonForeColor = Color.FromArgb(31, 58, 77);
		private static readonly Color TextForeColor = Color.FromArgb(85, 85, 85);

		private CUXControlStyler()
		{
		}

		public static void StyleControl(Control control)
		{
			if(control == null || control is CUXStyleTitleBar)
			{
				return;
			}

			if(control is ButtonBase)
			{
				control.ForeColor = ButtonForeColor;
			}
			else if(control is TextBoxBase)
			{
				control.BackColor = Color.White;
				control.ForeColor = TextForeColor;
			}

			foreach(Control child in control.Controls)
			{
				StyleControl(child);
			}
		}
	}
}
