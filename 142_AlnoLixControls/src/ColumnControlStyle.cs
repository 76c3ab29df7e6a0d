/*
 * Holds an optional set of cell-look values. Each colour and each border style carries a flag that
 * records whether it was ever assigned, so a consumer can apply only the values that were actually
 * given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	/// The look DWCoreTableLayout.SetColumnStyle copies onto a cell; each colour and border style notes
	/// whether it was set.
	/// </summary>
	public class ColumnControlStyle
	{
		private Color m_ForeColor, m_BackColor, m_BorderTopColor, m_BorderLeftColor, m_BorderRightColor, m_BorderBottomColor;
		private ButtonBorderStyle m_BorderTopStyle, m_BorderLeftStyle, m_BorderRightStyle, m_BorderBottomStyle;

		/// <summary>
		/// Font and the border widths have no flags. An unset Font is null, and an unset width is
		/// 0, which cannot be told apart from an explicit 0.
		/// </summary>
		public Font Font;
		public int BorderTopWidth, BorderLeftWidth, BorderRightWidth, BorderBottomWidth;

		public bool ForeColorSet, BackColorSet;
		public bool BorderTopColorSet, BorderLeftColorSet, BorderRightColorSet, BorderBottomColorSet;
		public bool BorderTopStyleSet, BorderLeftStyleSet, BorderRightStyleSet, BorderBottomStyleSet;

		/// <summary>
		/// Assigning sets the flag even when the value equals the default. Nothing in this type
		/// clears a flag again.
		/// </summary>
		public Color ForeColor { get { return m_ForeColor; } set { m_ForeColor = value; ForeColorSet = true; } }
		public Color BackColor { get { return m_BackColor; } set { m_BackColor = value; BackColorSet = true; } }
		public Color BorderTopColor { get { return m_BorderTopColor; } set { m_BorderTopColor = value; BorderTopColorSet = true; } }
		public Color BorderLeftColor { get { return m_BorderLeftColor; } set { m_BorderLeftColor = value; BorderLeftColorSet = true; } }
		public Color BorderRightColor { get { return m_BorderRightColor; } set { m_BorderRightColor = value; BorderRightColorSet = true; } }
		public Color BorderBottomColor { get { return m_BorderBottomColor; } set { m_BorderBottomColor = value; BorderBottomColorSet = true; } }
		public ButtonBorderStyle BorderTopStyle { get { return m_BorderTopStyle; } set { m_BorderTopStyle = value; BorderTopStyleSet = true; } }
		public ButtonBorderStyle BorderLeftStyle { get { return m_BorderLeftStyle; } set { m_BorderLeftStyle = value; BorderLeftStyleSet = true; } }
		public ButtonBorderStyle BorderRightStyle { get { return m_BorderRightStyle; } set { m_BorderRightStyle = value; BorderRightStyleSet = true; } }
		public ButtonBorderStyle BorderBottomStyle { get { return m_BorderBottomStyle; } set { m_BorderBottomStyle = value; BorderBottomStyleSet = true; } }
	}
}
