/*
 * A panel used as one cell of a RowControl row. It carries the width rule the row applies during
 * layout and draws up to four borders around its client area. Width settings ask the parent row to
 * lay out again, because they move the other cells, while border settings only repaint this cell.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	/// A cell of a RowControl: a panel that holds the cell's controls and draws its four borders.
	/// </summary>
	public class ColumnControl : Panel
	{
		/// <summary>
		/// Pixel uses WidthPixel. Percent takes WidthPercent of the row width left after the pixel
		/// cells. Auto shares whatever remains equally among the auto cells, as worked out in
		/// RowControl.OnLayout.
		/// </summary>
		public enum WidthMeasurement { Pixel, Percent, Auto }

		private WidthMeasurement m_WidthType = WidthMeasurement.Auto;
		private int m_WidthPixel;
		private double m_WidthPercent;

		private ButtonBorderStyle m_BorderTopStyle = ButtonBorderStyle.None;
		private ButtonBorderStyle m_BorderLeftStyle = ButtonBorderStyle.None;
		private ButtonBorderStyle m_BorderRightStyle = ButtonBorderStyle.None;
		private ButtonBorderStyle m_BorderBottomStyle = ButtonBorderStyle.None;
		private Color m_BorderTopColor = Color.Black;
		private Color m_BorderLeftColor = Color.Black;
		private Color m_BorderRightColor = Color.Black;
		private Color m_BorderBottomColor = Color.Black;
		/// <summary>
		/// Border widths start at 0, and a side with width 0 is drawn as None whatever its style. A
		/// border therefore appears only after both a non-zero width and a style are set.
		/// </summary>
		private int m_BorderTopWidth;
		private int m_BorderLeftWidth;
		private int m_BorderRightWidth;
		private int m_BorderBottomWidth;

		public ColumnControl()
		{
			// ResizeRedraw repaints the whole panel on every resize, so the borders along the
			// edges follow the new size.
			this.SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public WidthMeasurement WidthType { get { return m_WidthType; } set { m_WidthType = value; PerformParentLayout(); } }
		public int WidthPixel { get { return m_WidthPixel; } set { m_WidthPixel = value; PerformParentLayout(); } }
		public double WidthPercent { get { return m_WidthPercent; } set { m_WidthPercent = value; PerformParentLayout(); } }

		public ButtonBorderStyle BorderTopStyle { get { return m_BorderTopStyle; } set { m_BorderTopStyle = value; Invalidate(); } }
		public ButtonBorderStyle BorderLeftStyle { get { return m_BorderLeftStyle; } set { m_BorderLeftStyle = value; Invalidate(); } }
		public ButtonBorderStyle BorderRightStyle { get { return m_BorderRightStyle; } set { m_BorderRightStyle = value; Invalidate(); } }
		public ButtonBorderStyle BorderBottomStyle { get { return m_BorderBottomStyle; } set { m_BorderBottomStyle = value; Invalidate(); } }
		public Color BorderTopColor { get { return m_BorderTopColor; } set { m_BorderTopColor = value; Invalidate(); } }
		public Color BorderLeftColor { get { return m_BorderLeftColor; } set { m_BorderLeftColor = value; Invalidate(); } }
		public Color BorderRightColor { get { return m_BorderRightColor; } set { m_BorderRightColor = value; Invalidate(); } }
		public Color BorderBottomColor { get { return m_BorderBottomColor; } set { m_BorderBottomColor = value; Invalidate(); } }
		public int BorderTopWidth { get { return m_BorderTopWidth; } set { m_BorderTopWidth = value; Invalidate(); } }
		public int BorderLeftWidth { get { return m_BorderLeftWidth; } set { m_BorderLeftWidth = value; Invalidate(); } }
		public int BorderRightWidth { get { return m_BorderRightWidth; } set { m_BorderRightWidth = value; Invalidate(); } }
		public int BorderBottomWidth { get { return m_BorderBottomWidth; } set { m_BorderBottomWidth = value; Invalidate(); } }

		/// <summary>
		/// Without a parent the new width is only stored, and it is read at the next layout of
		/// whatever row later holds the cell.
		/// </summary>
		private void PerformParentLayout()
		{
			if (Parent != null)
				Parent.PerformLayout();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// DrawBorder takes the sides in left, top, right, bottom order, which differs from the
			// field order above.
			ControlPaint.DrawBorder(e.Graphics, ClientRectangle,
				m_BorderLeftColor, m_BorderLeftWidth, m_BorderLeftWidth > 0 ? m_BorderLeftStyle : ButtonBorderStyle.None,
				m_BorderTopColor, m_BorderTopWidth, m_BorderTopWidth > 0 ? m_BorderTopStyle : ButtonBorderStyle.None,
				m_BorderRightColor, m_BorderRightWidth, m_BorderRightWidth > 0 ? m_BorderRightStyle : ButtonBorderStyle.None,
				m_BorderBottomColor, m_BorderBottomWidth, m_BorderBottomWidth > 0 ? m_BorderBottomStyle : ButtonBorderStyle.None);
		}
	}
}
