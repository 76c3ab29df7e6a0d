/*
 * Converts integer logical units of one thousandth of a centimetre to and from user text, shown in
 * centimetres for metric regions or inches otherwise. It uses the user's default locale, read once
 * at type load. The validator checks text boxes before parsing.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs.Resources;
using System.Runtime.InteropServices;

namespace EvroLix.SpreadsheetDialogs.PropertyDialogs
{
	public class MeasuresConversion
	{
		static CultureInfo cultureCurrent;
		static RegionInfo regionCurrent;

		[DllImport("kernel32.dll")]
		private static extern int GetUserDefaultLCID();

		/// <summary>
		/// Runs once before first use; user overrides from system settings are kept, so separators
		/// match the user's choices.
		/// </summary>
		static MeasuresConversion()
		{
			cultureCurrent = new CultureInfo(GetUserDefaultLCID(), true);
			regionCurrent = new RegionInfo(cultureCurrent.LCID);
		}

		public string LogicalUnitsToString(int logicalUnits)
		{
			double temp = 0;
			if (regionCurrent.IsMetric)
			{
				// 2540 units become "2.540" cm here, or "1.000" inch below.
				temp = logicalUnits / 1000.0;
			}
			else
			{
				temp = logicalUnits / 2540.0;
			}
			// Cloning leaves the shared static culture unchanged when its decimal digits are set.
			CultureInfo cultureCurrent2 = (CultureInfo)cultureCurrent.Clone();
			cultureCurrent2.NumberFormat.NumberDecimalDigits = 3;
			return temp.ToString("N", cultureCurrent2.NumberFormat);
		}

		public int StringToLogicalUnits(string str)
		{
			CultureInfo cultureCurrent2 = (CultureInfo)cultureCurrent.Clone();
			cultureCurrent2.NumberFormat.NumberDecimalDigits = 3;
			float tempFloat = float.Parse(str, cultureCurrent2.NumberFormat);
			int iTemp = 0;
			if (regionCurrent.IsMetric)
			{
				// Adding 0.5 before the cast rounds positive values; checked throws
				// OverflowException beyond int range.
				iTemp = checked((int)(tempFloat * 1000 + 0.5));
			}
			else
			{
				iTemp = checked((int)(tempFloat * 2540 + 0.5));
			}
			return iTemp;
		}

		public string GetMeasureUnit()
		{
			if (regionCurrent.IsMetric)
			{
				return "cm";
			}
			else
				return "''";
		}

		public bool ValidateTextBox(TextBox textBox, ErrorProvider error)
		{
			try
			{
				string sText = textBox.Text;
				sText.TrimStart();
				sText.TrimEnd();
				float fVal = float.Parse(sText, cultureCurrent.NumberFormat);
				// Zero is accepted; negatives and parse failures set the error text, while success
				// clears it.
				if (fVal >= 0)
				{
					error.SetIconAlignment(textBox, ErrorIconAlignment.MiddleLeft);
					error.SetError(textBox, "");
					return true;
				}
				else
				{
					error.SetError(textBox, Strings.APPEARANCETABCTRL_NOTAVALIDNUMBER);
					error.SetIconAlignment(textBox, ErrorIconAlignment.MiddleLeft);
					return false;
				}
			}
			catch (Exception)
			{
				error.SetError(textBox, Strings.APPEARANCETABCTRL_NOTAVALIDNUMBER);
				error.SetIconAlignment(textBox, ErrorIconAlignment.MiddleLeft);
				return false;
			}
		}
	}
}
