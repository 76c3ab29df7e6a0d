/*
 * Contract for a swappable look shared by the list, tree, combo and scrollbar controls. Colours,
 * pens, brushes and fonts are exposed as properties, and each visual part has its own drawing
 * call: buttons, checkboxes, backgrounds, header columns, selection, focus frame, text, row lines
 * and tree lines. The interface extends IDisposable, so whoever holds an implementation disposes
 * it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuaneRaControls.Buttons;

namespace QuaneRaControls.Styles
{
    internal interface IVisualStyle : IDisposable
    {
        XPStyle Name { get; }
        XPStyle FallbackStyle { get; set; }
        Color BackColor { get; set; }
        Color BackColorDisabled { get; set; }
        Font Font { get; set; }
        Color SelectionColor { get; set; }
        Color SelectionInactiveColor { get; set; }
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
        /// The overloads are chosen by button type, so the argument's static type decides which
        /// drawing routine runs.
        /// </summary>
        void DrawButton(Graphics g, ScrollbarButton button);
        void DrawButton(Graphics g, ThumbButton button);
        void DrawButton(Graphics g, ComboButton button);

        void DrawCheckBox(Graphics g, InnerCheckBox checkBox);

        void DrawBackground(Graphics g, Scrollbar sbar);
        void DrawBackground(Graphics g, ListViewBase view);
        void DrawBackground(Graphics g, ListViewCombo combo);
        /// <summary>
        /// Fills the rectangle of one item described by DrawInfo, unlike the overloads above, which
        /// each take a whole control.
        /// </summary>
        void DrawBackground(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect);
        void DrawHeaderColumn(Graphics g, HeaderControl.HeaderColumn hcol);
        void DrawSelection(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect);
        void DrawActiveNodeFrame(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect);
        void DrawText(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect);
        void DrawRowLine(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle line);
        void DrawTreeLine(Graphics g, int fromX, int fromY, int toX, int toY);
        /// <summary>
        /// Text can be measured with a Graphics and draw info, with draw info alone, or with a
        /// Graphics plus an explicit font and TextFormatFlags.
        /// </summary>
        int GetTextWidth(Graphics g, string text, ListViewBase.DrawInfo dinfo);
        int GetTextWidth(string text, ListViewBase.DrawInfo dinfo);
        int GetTextWidth(Graphics g, string text, Font usedFont, TextFormatFlags flags);
        Brush GetDragDropBackgroundRestoreBrush(ListViewBase.DrawInfo dinfo);
        Font GetFont(ListViewBase.DrawInfo dinfo);
    }
}
