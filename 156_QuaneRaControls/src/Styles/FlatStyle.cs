/*
 * Flat look: buttons and the thumb are filled with a solid control-colour brush, or with a
 * translucent dark brush while pushed or highlighted, and are framed with the standard pen. Header
 * columns use the same two brushes.
 */
using System.Drawing;
using System.Windows.Forms;
using QuaneRaControls.Buttons;
using QuaneRaControls.Styles.SafeResources;

namespace QuaneRaControls.Styles
{
	/// <summary>
	/// The flat look of XPStyle.Standard: single-line framed buttons on the control colour.
	/// </summary>
	internal sealed class FlatStyle : AbstractVisualStyle
	{
		public FlatStyle()
			: base(XPStyle.Standard)
		{
			ScrollbarStdBrush = new SafeBrush(new SolidBrush(SystemColors.Control), true);
			// Alpha 100 lets the dark tint blend with what lies beneath it.
			ScrollbarHltBrush = new SafeBrush(new SolidBrush(Color.FromArgb(100, SystemColors.ControlDark)), true);
		}

		public override void DrawButton(Graphics g, ScrollbarButton button)
		{
			DrawFlatButton(g, button);
			DrawButtonArrow(g, button, button.IsDisabled ? ScrollbarArrowBrushDisabled : ScrollbarArrowBrush);
		}

		public override void DrawButton(Graphics g, ThumbButton button)
		{
			DrawFlatButton(g, button);
		}

		public override void DrawButton(Graphics g, ComboButton button)
		{
			DrawComboButton(g, button, this);
		}

		public override void DrawBackground(Graphics g, Scrollbar sbar)
		{
			g.FillRectangle(ScrollbarBackBrush, sbar.Rect);
		}

		public override void DrawHeaderColumn(Graphics g, HeaderControl.HeaderColumn hcol)
		{
			var rect = hcol.Rect;
			// A column with no width or height draws nothing.
			if (rect.Height <= 0 || rect.Width <= 0)
				return;

			// A pushed column is filled with the highlight brush.
			g.FillRectangle(DrawHeaderColumnPushed(hcol) ? ScrollbarHltBrush.Object : ScrollbarStdBrush.Object, rect);
			// The separator and image steps may shrink rect through ref, and the text gets what is
			// left.
			DrawHeaderColumnSeparators(g, hcol, ref rect);
			DrawHeaderColumnImages(g, hcol, ref rect);
			DrawHeaderText(g, hcol, rect);
		}

		private void DrawFlatButton(Graphics g, AbstractButton button)
		{
			Rectangle rect = button.Rect;
			SafeBrush fill = button.IsPushed || button.IsHighlighted ? ScrollbarHltBrush : ScrollbarStdBrush;
			g.FillRectangle(fill.Object, rect);
			// GDI+ draws a rectangle one pixel wider and taller than its size, so subtracting 1
			// keeps the right and bottom lines inside the button.
			g.DrawRectangle(ScrollbarStdPen.Object, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
		}
	}
}
