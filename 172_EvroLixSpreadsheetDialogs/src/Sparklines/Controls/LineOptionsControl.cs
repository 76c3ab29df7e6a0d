/*
 * A drop-down panel for editing sparkline line width, marker visibility and marker color. A change
 * in any of the three inner controls is raised as LineStyleChanged, with that inner control as
 * sender. While either custom combo box has its list open, CanDeactivate reports false until the
 * list closes.
 */
using System;
using System.Windows.Forms;

using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs.Common;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
	public partial class LineOptionsControl : DropDownControl
	{
		public LineOptionsControl()
		{
			InitializeComponent();

			// The width and color events go straight to OnLineStyleChanged; the checkbox goes
			// through its own handler, which also calls it.
			lineWidthCombobox.LineWidthChanged += new EventHandler<EventArgs>(OnLineStyleChanged);
			colorComboBox.SelectedColorChanged += new EventHandler<EventArgs>(OnLineStyleChanged);
			checkBoxShowMarkers.CheckedChanged += new EventHandler(checkBoxShowMarkers_CheckedChanged);
			
			colorComboBox.DropDown += new EventHandler(OnCustomComboDropDown);
			lineWidthCombobox.DropDown += new EventHandler(OnCustomComboDropDown);

			colorComboBox.DropDownClosed += new EventHandler(OnCustomComboDropDownClosed);
			lineWidthCombobox.DropDownClosed += new EventHandler(OnCustomComboDropDownClosed);
		}

		#region ' Properties '

		private bool _canDeactivate = true;
		public override bool CanDeactivate
		{
			get { return _canDeactivate; }
		}

		private IColorTable _colorTable;
		public IColorTable ColorTable
		{
			get { return _colorTable; }
			set
			{
				// A null value falls back to ColorTable.Empty, so the color combo box always gets
				// a table.
				if (value != null) _colorTable = value;
				else _colorTable = EvroLix.Forms.Colors.ColorTable.Empty;
				
				colorComboBox.ColorTable = _colorTable;
			}
		}

		public float LineWidth
		{
			get { return lineWidthCombobox.LineWidth; }
			set
			{
				if (lineWidthCombobox.LineWidth == value) return;
				lineWidthCombobox.LineWidth = value;
			}
		}

		public bool ShowMarkers
		{
			get { return checkBoxShowMarkers.Checked; }
			set { checkBoxShowMarkers.Checked = value; }
		}

		public ColorIndex MarkersColor
		{
			get { return colorComboBox.Color; }
			set
			{
				// A null value is ignored and the previous color is kept. Refresh repaints the
				// owner-drawn box with the new color.
				if (value == null) return;
				colorComboBox.Color = value;
				colorComboBox.Refresh();
			}
		}

		#endregion


		#region ' Events '
		public event EventHandler<EventArgs> LineStyleChanged;
		protected virtual void OnLineStyleChanged(object sender, EventArgs e)
		{
			if (LineStyleChanged != null)
				LineStyleChanged(sender, e);
		}

		private void checkBoxShowMarkers_CheckedChanged(object sender, EventArgs e)
		{
			// The color picker and its label are enabled only while markers are shown.
			colorComboBox.Enabled = labelColor.Enabled = checkBoxShowMarkers.Checked;
			OnLineStyleChanged(sender, e);
		}

		private void OnCustomComboDropDown(object sender, EventArgs e)
		{
			_canDeactivate = false;
		}

		private void OnCustomComboDropDownClosed(object sender, EventArgs e)
		{
			_canDeactivate = true;
		}
		#endregion
	}
}
