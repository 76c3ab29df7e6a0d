using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs.ColorDialog
{
	/// <summary>
	/// One colour of the colour table in the colour dialog: a filled square, framed while selected. A change of the
	/// selected panel's colour is reported through SelectedPanelColorChanged; Copy and Paste move it through the clipboard.
	/// </summary>
	public class ColorPanel : Control
	{
		private Color _color;
		private bool _selected;

		public ColorPanel(int colorNumber)
		{
			ColorNumber = colorNumber;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		public event EventHandler SelectedPanelColorChanged;

		/// <summary>The panel's index in the colour table.</summary>
		public int ColorNumber { get; private set; }

		public Color Color
		{
			get { return _color; }
			set
			{
				if (_color == value)
					return;
				_color = value;
				Invalidate();
				if (_selected && SelectedPanelColorChanged != null)
					SelectedPanelColorChanged(this, EventArgs.Empty);
			}
		}

		public bool Selected
		{
			get { return _selected; }
			set
			{
				_selected = value;
				Invalidate();
			}
		}

		/// <summary>Puts the colour on the clipboard as HTML colour text (#RRGGBB).</summary>
		public void Copy()
		{
			Clipboard.SetText(ColorTranslator.ToHtml(Color.FromArgb(_color.R, _color.G, _color.B)));
		}

		/// <summary>Takes the colour from clipboard text that names one (#RRGGBB or a colour name).</summary>
		public void Paste()
		{
			if (!Clipboard.ContainsText())
				return;
			try
			{
				Color = ColorTranslator.FromHtml(Clipboard.GetText().Trim());
			}
			catch (Exception)
			{
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			using (SolidBrush brush = new SolidBrush(_color))
				e.Graphics.FillRectangle(brush, r);
			r.Width--;
			r.Height--;
			e.Graphics.DrawRectangle(_selected ? Pens.Black : SystemPens.ControlDark, r);
			if (_selected)
			{
				r.Inflate(-1, -1);
				e.Graphics.DrawRectangle(Pens.White, r);
			}
		}
	}
}
