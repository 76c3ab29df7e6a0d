/*
 * Edits one solid-colour interior in place: the combo box sets its colour, the spin box sets its
 * transparency as a percentage, and the preview repaints after each change. The interior must be
 * assigned before the user edits anything, because both handlers write through _interior.
 * ColorTable only feeds the combo box's palette.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs.Common;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
	/// <summary>
	/// The settings of a solid colour fill: its colour and transparency, written straight into the interior.
	/// </summary>
	public class SolidSettings : UserControl
	{
		private readonly ColorComboBox colorCB = new ColorComboBox();
		private readonly NumericUpDown numUDTransparency = new NumericUpDown();
		private readonly PreviewControl previewControl = new PreviewControl();
		private ISolidColorInterior _interior;
		private IColorTable _colorTable;

		public SolidSettings()
		{
			Label colorLabel = new Label { Text = "Color:", AutoSize = true, Location = new Point(8, 12) };
			Label transparencyLabel = new Label { Text = "Transparency (%):", AutoSize = true, Location = new Point(8, 44) };
			colorCB.SetBounds(120, 8, 140, 21);
			numUDTransparency.SetBounds(120, 40, 60, 21);
			numUDTransparency.Maximum = 100;
			previewControl.SetBounds(8, 76, 252, 80);
			Controls.AddRange(new Control[] { colorLabel, colorCB, transparencyLabel, numUDTransparency, previewControl });
		}

		public ISolidColorInterior SolidColorInterior
		{
			get { return _interior; }
			// The handlers are detached while the controls are loaded from the interior, so
			// filling the controls does not write back into it. value must not be null. A
			// transparency of 0.25 shows as 25; a value outside 0 to 1 gives a spin value outside
			// the 0 to 100 range, which NumericUpDown rejects with an exception.
			set
			{
				_interior = value;
				colorCB.SelectedColorChanged -= colorCB_SelectedColorChanged;
				numUDTransparency.ValueChanged -= numUDTransparency_ValueChanged;
				colorCB.Color = _interior.Color;
				numUDTransparency.Value = (decimal)(_interior.Color.Transparency * 100);
				previewControl.Interiors = new IInteriorDefinition[1] { _interior };
				previewControl.WhiteBackground = true;
				colorCB.SelectedColorChanged += colorCB_SelectedColorChanged;
				numUDTransparency.ValueChanged += numUDTransparency_ValueChanged;
			}
		}

		public IColorTable ColorTable
		{
			get { return _colorTable; }
			set
			{
				_colorTable = value;
				colorCB.ColorTable = _colorTable;
			}
		}

		private void colorCB_SelectedColorChanged(object sender, EventArgs e)
		{
			_interior.Color = colorCB.Color;
			// The colour object has just been replaced, so the spin box percentage is applied
			// again; 40 gives 0.4.
			_interior.Color.Transparency = (float)decimal.Divide(numUDTransparency.Value, 100);
			previewControl.Invalidate();
		}

		private void numUDTransparency_ValueChanged(object sender, EventArgs e)
		{
			_interior.Color.Transparency = (float)decimal.Divide(numUDTransparency.Value, 100);
			previewControl.Invalidate();
		}
	}
}
