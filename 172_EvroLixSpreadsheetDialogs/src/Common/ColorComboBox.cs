/*
 * Combo box whose drop-down is a ColorControl palette and whose edit area paints the chosen color
 * as a swatch. The Color property translates between ColorIndex values and the palette's
 * SelectedIndex: 0 to 63 are palette entries, -1 is the custom color, and -2 reads back as
 * Color.Empty and is drawn as a checkerboard. Selection and highlight changes in the palette
 * repaint the box and are passed on as SelectedColorChanged and HighlightedColorChanged; a
 * selection also closes the drop-down.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

using EvroLix.Forms.Colors;

namespace EvroLix.SpreadsheetDialogs.Common
{
		public class ColorComboBox : CustomComboBox
	{
		public event EventHandler<EventArgs> SelectedColorChanged;
		public event EventHandler<EventArgs> HighlightedColorChanged;

		public ColorComboBox()
		{
            this.SupportKeys = true;   
		    _colorControl = new ColorControl();
		    this.PopUpControl = _colorControl;

           _colorControl.SelectedIndexChanged += new EventHandler<EventArgs>(this.ColorControlSelectedIndexChanged);
			_colorControl.HighlightedIndexChanged += new EventHandler<EventArgs>(this.ColorControlHighlightedIndexChanged);

			_textControlBorderSelection = new Pen(_colorControl.SelectionBorderPen.Color);
			_textControlBorderSelection.DashStyle = DashStyle.Dot;
		}

		[DefaultValue(null)]
		[Browsable(false)]
		[DesignOnly(true)]
		public IColorTable ColorTable
		{
			get { return _colorControl.ColorTable; }
			set
	        {
				// Null is refused here, so the palette cannot lose its table through this setter.
				if (value == null)
					throw new ArgumentNullException("Invalid color table.");

				_colorControl.ColorTable = value;
			}
		}

		new public bool ShowCustomColor
		{
			set { _colorControl.ShowCustomColor = value; }
		}

		new public bool ShowNone
		{
			set { _colorControl.ShowNone = value; }
		}

		[Browsable(false)]
		[DesignOnly(false)]
		[DefaultValue(null)]
		public ColorIndex Color
		{
			get
			{
				// Any index outside -1, -2 and 0 to 63 also reads back as Color.Empty, so such a
				// selection cannot be told apart from -2 here.
				if (_colorControl.SelectedIndex == -1)
				{
					return new ColorIndex(_colorControl.CustomColor);
				}
				else if (_colorControl.SelectedIndex == -2)
				{
					return new ColorIndex(System.Drawing.Color.Empty);
				}
				else
					if (_colorControl.SelectedIndex >= 0 && _colorControl.SelectedIndex < 64)
					{
						return new ColorIndex(_colorControl.SelectedIndex);
					}
					else
						return new ColorIndex(System.Drawing.Color.Empty);
			}
			set
			{
				// A null value, or an index outside -2, -1 and 0 to 63, leaves the selection as it
				// was.
				if (value != null)
				{
					// A direct color (index -1) is stored as the custom color with its alpha
					// forced to 255, so a half-transparent red comes back opaque. SelectedIndex is
					// not changed in that case, except for a transparent color, which selects -2.
					if (value.Index == -1)
					{
						if (value.IsTransparent)
						{
							_colorControl.CustomColor = System.Drawing.Color.Transparent;
							_colorControl.SelectedIndex = -2;
						}
						else
						{
							_colorControl.CustomColor = System.Drawing.Color.FromArgb(255, value.DirectColor);
						}
					}
					else if (value.Index == -2)
					{
						_colorControl.SelectedIndex = -2;
					}
					else if (value.Index >= 0 && value.Index < 64)
					{
						_colorControl.SelectedIndex = value.Index;
					}
				}
			}
		}

		public Color SelectedColor
		{
			get { return _colorControl.SelectedColor; }
		}

		public Color HighlightedColor
		{
			get { return _colorControl.HighlightedColor; }
		}



		/// <summary>
		/// The event is passed on with the ColorControl as sender, not this combo box, and the
		/// popup is hidden only after subscribers have run.
		/// </summary>
		private void ColorControlSelectedIndexChanged(object sender, EventArgs e)
		{
            this.Invalidate();
            OnSelectedColorChanged(sender, e);
            this.HidePopUpForm ();
        }

		private void ColorControlHighlightedIndexChanged(object sender, EventArgs e)
		{
            this.Invalidate();
			OnHighlightedColorChanged(sender, e);
		}

		protected virtual void OnSelectedColorChanged(object sender, EventArgs e)
		{
			if (SelectedColorChanged != null)
				SelectedColorChanged(sender, e);
		}

		protected virtual void OnHighlightedColorChanged(object sender, EventArgs e)
		{
			if (HighlightedColorChanged != null)
				HighlightedColorChanged(sender, e);
		}



		protected override void OnDrawItem(DrawItemEventArgs e)
		{ 
			// Only the edit portion is painted: the background first, then the swatch inset by one
			// pixel on every side so the border stays visible. For example, 20x16 bounds get an
			// 18x14 swatch at (1,1).
			if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
			{
				e.Graphics.FillRectangle(_colorControl.BackgroungBrush, e.Bounds);

				if (_colorControl.SelectedIndex == -2)
				{
					e.Graphics.FillRectangle(
						HatchBrush,
						new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + 1, e.Bounds.Width - 2, e.Bounds.Height - 2));
				}
				else if (!_colorControl.SelectedColor.IsEmpty)
				{
					e.Graphics.FillRectangle(
                        new SolidBrush(_colorControl.SelectedColor), 
						new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + 1, e.Bounds.Width - 2, e.Bounds.Height - 2));
				}

				// Width and height are reduced by one because a DrawRectangle outline covers one
				// pixel beyond the given size.
				if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
					e.Graphics.DrawRectangle(_colorControl.SelectionBorderPen,
						new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1));
				}
			}
		}



		private readonly ColorControl	_colorControl;
		private readonly Pen				_textControlBorderSelection;
		private static readonly Brush		HatchBrush = new HatchBrush(HatchStyle.LargeCheckerBoard, System.Drawing.Color.Gray, System.Drawing.Color.White);
	}
}
