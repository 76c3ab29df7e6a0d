/*
 * Abstract implementation of IVisualStyle and IDisposable. Its only constructor is private and no
 * type is nested inside it, so nothing can derive from it and no instance of it can exist. The
 * style values are left abstract. Every drawing method has an empty body, the text-width queries
 * return 0, and the brush and font lookups return null.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using QuaneRaControls.Buttons;

namespace QuaneRaControls.Styles
{

    // Only made this class to prevent a global error !
    internal abstract class VisualStyleContract : IVisualStyle, IDisposable
    {
        // Properties
        public abstract XPStyle Name
        {
            // Name has only a getter, whereas FallbackStyle and the colour, font and line settings
            // that follow can also be set.
            get;
        }

        public abstract XPStyle FallbackStyle
        {
            // Both accessors are abstract here; any fallback behaviour would belong to a deriving
            // type.
            get;
            set;
        }

        public abstract Color BackColor
        {
            get;
            set;
        }

        public abstract Color BackColorDisabled
        {
            get;
            set;
        }

        public abstract Color SelectionColor
        {
            get;
            set;
        }

        public abstract Color SelectionInactiveColor
        {
            get;
            set;
        }

        public abstract Font Font
        {
            get;
            set;
        }

        public abstract Color RowLinesColor
        {
            get;
            set;
        }

        /// <summary>
        /// Declared as an int pixel width, next to RowLinesColor; this class stores neither.
        /// </summary>
        public abstract int RowLinesWidth
        {
            get;
            set;
        }

        public abstract Color TreeLinesColor
        {
            get;
            set;
        }

        /// <summary>
        /// Uses the System.Drawing.Drawing2D DashStyle enumeration, the same type used for
        /// FocusPenDashStyle.
        /// </summary>
        public abstract DashStyle TreeLinesDashStyle
        {
            get;
            set;
        }

        public abstract Pen FocusPen
        {
            // FocusPen can only be read, while its dash style and colour have their own settable
            // properties below.
            get;
        }

        public abstract DashStyle FocusPenDashStyle
        {
            get;
            set;
        }

        public abstract Color FocusPenColor
        {
            get;
            set;
        }

        /// <summary>
        /// Each item brush is paired with a separately settable colour property, for the normal,
        /// selected and disabled states; this class keeps no link between a brush and its colour.
        /// </summary>
        public abstract SolidBrush ItemBrush
        {
            get;
            set;
        }

        public abstract Color ItemBrushColor
        {
            get;
            set;
        }

        public abstract SolidBrush ItemBrushSelected
        {
            get;
            set;
        }

        public abstract Color ItemBrushColorSelected
        {
            get;
            set;
        }

        public abstract SolidBrush ItemBrushDisabled
        {
            get;
            set;
        }

        public abstract Color ItemBrushColorDisabled
        {
            get;
            set;
        }


        // Public functions
        public abstract void Dispose();


        // Private for every way
        private VisualStyleContract()
        {
        }


        /// <summary>
        /// These implement the interface's drawing members as plain non-virtual methods with empty
        /// bodies, so calling any of them through this type draws nothing.
        /// </summary>
        public void DrawButton(System.Drawing.Graphics g, ScrollbarButton button)
        {
        }

        public void DrawButton(System.Drawing.Graphics g, ThumbButton button)
        {
        }

        public void DrawButton(System.Drawing.Graphics g, ComboButton button)
        {
        }

        public void DrawCheckBox(System.Drawing.Graphics g, InnerCheckBox checkBox)
        {
        }

        public void DrawBackground(System.Drawing.Graphics g, Scrollbar sbar)
        {
        }

        public void DrawBackground(System.Drawing.Graphics g, ListViewBase view)
        {
        }

        public void DrawBackground(System.Drawing.Graphics g, ListViewCombo combo)
        {
        }

        public void DrawBackground(System.Drawing.Graphics g, ListViewBase.DrawInfo dinfo, System.Drawing.Rectangle rect)
        {
        }

        public void DrawHeaderColumn(System.Drawing.Graphics g, HeaderControl.HeaderColumn hcol)
        {
        }

        public void DrawSelection(System.Drawing.Graphics g, ListViewBase.DrawInfo dinfo, System.Drawing.Rectangle rect)
        {
        }

        public void DrawActiveNodeFrame(System.Drawing.Graphics g, ListViewBase.DrawInfo dinfo, System.Drawing.Rectangle rect)
        {
        }

        public void DrawText(System.Drawing.Graphics g, ListViewBase.DrawInfo dinfo, System.Drawing.Rectangle rect)
        {
        }

        public void DrawRowLine(System.Drawing.Graphics g, ListViewBase.DrawInfo dinfo, System.Drawing.Rectangle line)
        {
        }

        public void DrawTreeLine(System.Drawing.Graphics g, int fromX, int fromY, int toX, int toY)
        {
        }


        /// <summary>
        /// Every width query returns 0, whatever the text, font, flags or graphics object.
        /// </summary>
        public int GetTextWidth(System.Drawing.Graphics g, string text, ListViewBase.DrawInfo dinfo)
        {
            return 0;
        }

        public int GetTextWidth(string text, ListViewBase.DrawInfo dinfo)
        {
            return 0;
        }

        public int GetTextWidth(System.Drawing.Graphics g, string text, System.Drawing.Font usedFont, TextFormatFlags flags)
        {
            return 0;
        }
        

        /// <summary>
        /// Both lookups return null for any DrawInfo, so a caller gets neither a restore brush nor
        /// a font.
        /// </summary>
        public System.Drawing.Brush GetDragDropBackgroundRestoreBrush(ListViewBase.DrawInfo dinfo)
        {
            return null;
        }

        public System.Drawing.Font GetFont(ListViewBase.DrawInfo dinfo)
        {
            return null;
        }
    }

}
