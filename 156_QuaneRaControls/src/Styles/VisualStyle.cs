/*
 * Wraps one AbstractVisualStyle and passes every property and drawing call on to it, so controls
 * can keep a single VisualStyle reference while the look behind it changes. Create and SetStyle
 * both get their implementation from CreateStyle, which maps each XPStyle value to a concrete
 * style class. SetStyle puts a new implementation in place of the old one and disposes the old
 * one, and Dispose releases whichever one is current. Settings made through the properties are
 * stored in the wrapped instance, not in the wrapper.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuaneRaControls.Buttons;

namespace QuaneRaControls.Styles
{
    /// <summary>
    /// Represents the strategy, governing different visuals of the ListControl.
    /// </summary>
    internal class VisualStyle: IVisualStyle
    {
        /// <summary>
        /// Not readonly because SetStyle replaces it; every colour, font and brush read or written
        /// through this wrapper lives in this object.
        /// </summary>
        private AbstractVisualStyle _style;

        private VisualStyle(AbstractVisualStyle style)
        {
            _style = style;
        }

        /// <summary>
        /// The constructor is private, so this is how callers get a VisualStyle. An unsupported
        /// XPStyle makes CreateStyle throw ArgumentException before any wrapper exists.
        /// </summary>
        public static VisualStyle Create(XPStyle style)
        {
            var impl = CreateStyle(style);
            return new VisualStyle(impl);
        }

        /// <summary>
        /// Disposes the wrapped style; the wrapper has no other field to release.
        /// </summary>
        public void Dispose()
        {
            _style.Dispose();
        }

        #region Properties

        public XPStyle Name
        {
            get { return _style.Name; }
        }

        public XPStyle FallbackStyle
        {
            get { return _style.FallbackStyle; }
            set { _style.FallbackStyle = value; }
        }
        
        public Color BackColor
        {
            get { return _style.BackColor; }
            set { _style.BackColor = value; }
        }

        public Color BackColorDisabled
        {
            get { return _style.BackColorDisabled; }
            set { _style.BackColorDisabled = value; }
        }

        public Font Font
        {
            get { return _style.Font; }
            set { _style.Font = value; }
        }

        public Color SelectionColor
        {
            get { return _style.SelectionColor; }
            set { _style.SelectionColor = value; }
        }

        public Color SelectionInactiveColor
        {
            get { return _style.SelectionInactiveColor; }
            set { _style.SelectionInactiveColor = value; }
        }

        public Color RowLinesColor
        {
            get { return _style.RowLinesColor; }
            set { _style.RowLinesColor = value; }
        }

        public int RowLinesWidth
        {
            get { return _style.RowLinesWidth; }
            set { _style.RowLinesWidth = value; }
        }

        public Color TreeLinesColor
        {
            get { return _style.TreeLinesColor; }
            set { _style.TreeLinesColor = value; }
        }

        public DashStyle TreeLinesDashStyle
        {
            get { return _style.TreeLinesDashStyle; }
            set { _style.TreeLinesDashStyle = value; }
        }

        /// <summary>
        /// Read-only here; the pen is whatever the wrapped style returns.
        /// </summary>
        public Pen FocusPen
        {
            get { return _style.FocusPen; }
        }

        public DashStyle FocusPenDashStyle
        {
            get { return _style.FocusPenDashStyle; }
            set { _style.FocusPenDashStyle = value; }
        }

        public Color FocusPenColor
        {
            get { return _style.FocusPenColor; }
            set { _style.FocusPenColor = value; }
        }

        public SolidBrush ItemBrush
        {
            get { return _style.ItemBrush; }
            set { _style.ItemBrush = value; }
        }

        public Color ItemBrushColor
        {
            get { return _style.ItemBrushColor; }
            set { _style.ItemBrushColor = value; }
        }

        public SolidBrush ItemBrushSelected
        {
            get { return _style.ItemBrushSelected; }
            set { _style.ItemBrushSelected = value; }
        }

        public Color ItemBrushColorSelected
        {
            get { return _style.ItemBrushColorSelected; }
            set { _style.ItemBrushColorSelected = value; }
        }

        public SolidBrush ItemBrushDisabled
        {
            get { return _style.ItemBrushDisabled; }
            set { _style.ItemBrushDisabled = value; }
        }

        public Color ItemBrushColorDisabled
        {
            get { return _style.ItemBrushColorDisabled; }
            set { _style.ItemBrushColorDisabled = value; }
        }

        #endregion

        /// <summary>
        /// Returns false and changes nothing when the wrapped style already reports the requested
        /// Name, and true after a swap. Colours, fonts, brushes and FallbackStyle set earlier are
        /// not copied across, so the new instance starts from whatever its own constructor sets.
        /// </summary>
        internal bool SetStyle(XPStyle type)
        {
            if(this._style.Name == type)
                return false;
            
            // The new style is built first. If CreateStyle throws for an unsupported value, the
            // exception leaves before the old style is disposed, so _style still points at a live
            // object.
            AbstractVisualStyle newStyle = CreateStyle(type);
            
            this._style.Dispose();
            _style = newStyle;
            
            return true;
        }

        /// <summary>
        /// Each call returns a new instance. In this class it is wrapped by Create or swapped in by
        /// SetStyle, and it is released by Dispose or by the next SetStyle.
        /// </summary>
        internal static AbstractVisualStyle CreateStyle(XPStyle type)
        {
            switch(type)
            {
                // Flat and Standard both give FlatStyle, while No gives StandardStyle, so enum
                // names and class names don't match one to one.
                case XPStyle.Flat:
                case XPStyle.Standard: return new FlatStyle();
                case XPStyle.Gradient: return new GradientStyle();
                case XPStyle.GradientGray: return new GradientGrayStyle();
                case XPStyle.No: return new StandardStyle();
                case XPStyle.System: return new SystemStyle();
                // Any other value, including an integer cast to XPStyle outside the declared
                // members, throws here.
                default: throw new ArgumentException(string.Format("Style {0} is not supported.", type));
            }
        }

        #region IVisualStyle Members

        /// <summary>
        /// Each drawing and measuring call below hands its arguments unchanged to the current
        /// wrapped style, so after SetStyle the same call uses the new look.
        /// </summary>
        public void DrawButton(Graphics g, ScrollbarButton button)
        {
            _style.DrawButton(g, button);
        }

        public void DrawButton(Graphics g, ThumbButton button)
        {
            _style.DrawButton(g, button);
        }

        public void DrawButton(Graphics g, ComboButton button)
        {
            _style.DrawButton(g, button);
        }

        public void DrawCheckBox(Graphics g, InnerCheckBox checkBox)
        {
            _style.DrawCheckBox(g, checkBox);
        }

        public void DrawBackground(Graphics g, Scrollbar sbar)
        {
            _style.DrawBackground(g, sbar);
        }
        public void DrawBackground(Graphics g, ListViewBase view)
        {
            _style.DrawBackground(g, view);
        }
        public void DrawBackground(Graphics g, ListViewCombo combo)
        {
            _style.DrawBackground(g, combo);
        }
        public void DrawBackground(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect)
        {
            _style.DrawBackground(g, dinfo, rect);
        }
        
        public void DrawHeaderColumn(Graphics g, HeaderControl.HeaderColumn hcol)
        {
            _style.DrawHeaderColumn(g, hcol);
        }

        public void DrawSelection(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect)
        {
            _style.DrawSelection(g, dinfo, rect);
        }
        public void DrawActiveNodeFrame(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect)
        {
            _style.DrawActiveNodeFrame(g, dinfo, rect);
        }
        
        public void DrawText(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect)
        {
            _style.DrawText(g, dinfo, rect);
        }

        public void DrawRowLine(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle line)
        {
            _style.DrawRowLine(g, dinfo, line);
        }
        public void DrawTreeLine(Graphics g, int fromX, int fromY, int toX, int toY)
        {
            _style.DrawTreeLine(g, fromX, fromY, toX, toY);
        }

        public int GetTextWidth(Graphics g, string text, ListViewBase.DrawInfo dinfo)
        {
            return _style.GetTextWidth(g, text, dinfo);
        }

        public int GetTextWidth(string text, ListViewBase.DrawInfo dinfo)
        {
            return _style.GetTextWidth(text, dinfo);
        }

        public int GetTextWidth(Graphics g, string text, Font usedFont, TextFormatFlags flags)
        {
            return _style.GetTextWidth(g, text, usedFont, flags);
        }

        public Brush GetDragDropBackgroundRestoreBrush(ListViewBase.DrawInfo dinfo)
        {
            return _style.GetDragDropBackgroundRestoreBrush(dinfo);
        }
        /// <summary>
        /// Choosing the font for an item is left entirely to the wrapped style.
        /// </summary>
        public Font GetFont(ListViewBase.DrawInfo dinfo)
        {
            return _style.GetFont(dinfo);
        }

        #endregion
    }
}
