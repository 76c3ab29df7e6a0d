/*
 * Paints scrollbar buttons, thumbs, combo buttons, scrollbar backgrounds and header columns in the
 * classic look, mostly by passing each element's rectangle and state to ControlPaint. The
 * constructor creates the mutable scrollbar standard and highlight brushes.
 */
using System.Drawing;
using System.Windows.Forms;
using QuaneRaControls.Buttons;
using QuaneRaControls.Styles.SafeResources;

namespace QuaneRaControls.Styles
{
	/// <summary>
	/// Standard (classic win2k look) visual style.
	/// </summary>
	internal sealed class StandardStyle : AbstractVisualStyle
	{
		#region Construction

		public StandardStyle()
			: base(XPStyle.No)
		{
			var brushStd = new SolidBrush(SystemColors.Control);
			ScrollbarStdBrush = new SafeBrush(brushStd, true);
			// Alpha 100 of 255 makes the highlight a partly transparent ControlDark.
			var colHlt = Color.FromArgb(100, SystemColors.ControlDark);
			var brushHlt = new SolidBrush(colHlt);
			ScrollbarHltBrush = new SafeBrush(brushHlt, true);
		}

		#endregion Construction


		#region Drawing methods

		public override void DrawButton(Graphics g, ScrollbarButton button)
		{
			ControlPaint.DrawScrollButton(g, button.Rect, button.Type, button.State);
		}

		public override void DrawButton(Graphics g, ThumbButton button)
		{
			Rectangle rect = button.Rect;

			ControlPaint.DrawScrollButton(g, rect, button.Type, button.State);

			// The grip is 8 pixels but shrinks to keep a 2-pixel margin on each side: a 10-wide
			// rect gives 6 and a 20-wide rect gives 8.
			int thumbWidth = (8 < (rect.Width - 4)) ? 8 : (rect.Width - 4);
			int thumbHeight = (8 < (rect.Height - 4)) ? 8 : (rect.Height - 4);
			int thumbLeft = rect.Left + ((rect.Width - thumbWidth) / 2);
			int thumbTop = rect.Top + ((rect.Height - thumbHeight) / 2);
			g.FillRectangle(SystemBrushes.Control, thumbLeft, thumbTop, thumbWidth, thumbHeight);
		}

		public override void DrawButton(Graphics g, ComboButton button)
		{
			ControlPaint.DrawComboButton(g, button.Rect, button.State);
		}

		public override void DrawBackground(Graphics g, Scrollbar sbar)
		{
			g.FillRectangle(ScrollbarBackBrush, sbar.Rect);
		}

		public override void DrawHeaderColumn(Graphics g, HeaderControl.HeaderColumn hcol)
		{
			var rect = hcol.Rect;
			// Columns with no height or width are skipped before any painting.
			if (rect.Height <= 0 || rect.Width <= 0)
				return;

			ButtonState state = DrawHeaderColumnPushed(hcol) ? ButtonState.Pushed : ButtonState.Normal;
			ControlPaint.DrawButton(g, rect, state);

			// rect is passed by ref, so the text is drawn in the rectangle that
			// DrawHeaderColumnImages leaves.
			DrawHeaderColumnImages(g, hcol, ref rect);
			DrawHeaderText(g, hcol, rect);
		}
		#endregion Drawing methods
	}
}
