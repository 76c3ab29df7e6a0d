using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixritra.PM.Windows.Forms
{
	/// <summary>
	/// UpDownButton displays a small arrow (pointing up or down) on a button.
	/// </summary>
	public class UpDownButton : Button
	{
		private DropDownState _dropDownState = DropDownState.Down;
		private DropDownPosition _dropDownPosition = DropDownPosition.Right;
		private const int PixelsFromEdge = 4;
		private const int WM_Paint = 0xF;
		private const int WM_Enable = 0x0a;

		/// <summary>
		/// These characters are drawn in the Marlett symbol font, where they render as arrow glyphs
		/// instead of digits.
		/// </summary>
		private const string UpText = "5";
		private const string DownText = "6";
		private const string UpDownFontName = "Marlett";

		/// <summary>
		/// The state of the button (up or down)
		/// </summary>
		public DropDownState State
		{
			get
			{
				return _dropDownState;
			}
			set
			{
				// Refresh runs only on a real change, so setting the same value causes no repaint.
				if ( _dropDownState != value )
				{
					_dropDownState = value;
					Refresh();
				}
			}
		}

		/// <summary>
		/// The value identifying if the arrow icon is to be placed on the left or right side.
		/// </summary>
		public DropDownPosition Position
		{
			get
			{
				return this._dropDownPosition;
			}
			set
			{
				if ( _dropDownPosition != value )
				{
					_dropDownPosition = value;
					Refresh();
				}
			}
		}

		/// <summary>
		/// The event fired when the button is clicked.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick( EventArgs e )
		{
			// The arrow direction flips before the Click handlers run, so handlers see the new
			// State.
			if ( _dropDownState == DropDownState.Down )
			{
				_dropDownState = DropDownState.Up;
			}
			else
			{
				_dropDownState = DropDownState.Down;
			}

			base.OnClick( e );
			Refresh();
		}

		/// <summary>
		/// The very complex window procedure where the windows messages are processed.
		/// </summary>
		/// <param name="message"></param>
		protected override void WndProc( ref Message message )
		{
			// The base procedure paints the standard button first, so the arrow drawn below lands
			// on top of it instead of being erased.
			base.WndProc( ref message );

			// Paint messag processing
			if ( message.Msg == WM_Paint || message.Msg == WM_Enable )
			{
				// Any drawing failure is swallowed so that a paint message can never throw out of
				// the window procedure.
				try
				{
					// paint the string on top of the control
					string drawString = UpText;
					if ( _dropDownState == DropDownState.Down )
					{
						drawString = DownText;
					}

					Graphics graphics = this.CreateGraphics();
					Font font = new Font( UpDownFontName, this.Font.Size );
					SizeF stringSize = graphics.MeasureString( drawString, font );

					// determine the brush type based on if we're enabled or not
					Brush brush = null;
					if ( Enabled == true )
					{
						brush = SystemBrushes.ControlText;
					}
					else
					{
						brush = new SolidBrush( SystemColors.GrayText );
					}

					// determine left or right position setting
					float x = 0;
					if ( _dropDownPosition == DropDownPosition.Right )
					{
						// Right-aligned: the arrow's right edge sits PixelsFromEdge pixels inside
						// the control, e.g. a width of 100 and a glyph width of 12 gives x = 84.
						x = Width - PixelsFromEdge - stringSize.Width;
					}
					else
					{
						x = PixelsFromEdge;
					}

					// draw the string
					graphics.DrawString( drawString,
                        font,
                        brush,
                        x, ( Height - stringSize.Height ) / 2 + stringSize.Height / 20 );

					if ( brush != SystemBrushes.ControlText )
					{
						brush.Dispose();
					}
					font.Dispose();
					graphics.Dispose();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// The two arrow positions (pointing either up or down)
		/// </summary>
		public enum DropDownState
		{
			Up,
			Down
		}

		/// <summary>
		/// The two possible button placements (left side or right side of the button)
		/// </summary>
		public enum DropDownPosition
		{
			Left,
			Right
		}
	}
}
