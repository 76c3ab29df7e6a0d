/*
 * Declares a disposable drawing style for the list controls: its XPStyle name and a settable
 * fallback, colors, fonts, pens and brushes, one DrawButton or DrawBackground overload per drawn
 * element type, and drawing of header columns, selection, the active-node frame, text, row and
 * tree lines, plus text measuring.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using QuaneRaControls.Buttons;

namespace QuaneRaControls.Styles {

    internal interface IVisualStyle : IDisposable {

        /// <summary>
        /// XPStyle aliases share values (Classic, Disabled and None all equal No), so comparing
        /// Name matches any alias, and ToString on such a value may give any of the shared names.
        /// </summary>
        XPStyle Name { get; }
        XPStyle FallbackStyle { get; set; }
        Color BackColor { get; set; }
        Color BackColorDisabled { get; set; }
        Color SelectionColor { get; set; }
        Color SelectionInactiveColor { get; set; }
        Font Font { get; set; }
        Color RowLinesColor { get; set; }
        int RowLinesWidth { get; set; }
        Color TreeLinesColor { get; set; }
        DashStyle TreeLinesDashStyle { get; set; }
        Pen FocusPen { get; }
        DashStyle FocusPenDashStyle { get; set; }
        Color FocusPenColor { get; set; }
        SolidBrush ItemBrush { get; set; }
        Color ItemBrushColor { get; set; }
        SolidBrush ItemBrushSelected { get; set; }
        Color ItemBrushColorSelected { get; set; }
        SolidBrush ItemBrushDisabled { get; set; }
        Color ItemBrushColorDisabled { get; set; }
        /// <summary>
        /// The overload runs by the argument's compile-time type, not its runtime type.
        /// </summary>
        void DrawButton(Graphics g, ScrollbarButton button);
        void DrawButton(Graphics g, ThumbButton button);
        void DrawButton(Graphics g, ComboButton button);
        void DrawCheckBox(Graphics g, InnerCheckBox checkBox);
        void DrawBackground(Graphics g, Scrollbar sbar);
        void DrawBackground(Graphics g, ListViewBase view);
        void DrawBackground(Graphics g, ListViewCombo combo);
        void DrawBackground(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect);
        void DrawHeaderColumn(Graphics g, HeaderControl.HeaderColumn hcol);
        void DrawSelection(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect);
        void DrawActiveNodeFrame(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect);
        void DrawText(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect);
        void DrawRowLine(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle line);
        void DrawTreeLine(Graphics g, int fromX, int fromY, int toX, int toY);
        int GetTextWidth(Graphics g, string text, ListViewBase.DrawInfo dinfo);
        int GetTextWidth(string text, ListViewBase.DrawInfo dinfo);
        int GetTextWidth(Graphics g, string text, Font usedFont, TextFormatFlags flags);
        Brush GetDragDropBackgroundRestoreBrush(ListViewBase.DrawInfo dinfo);
        Font GetFont(ListViewBase.DrawInfo dinfo);

    }
}
