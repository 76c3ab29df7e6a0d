/*
 * Shows and edits the border of a hyperblock's OLAP block. The color combo and the scroll bar
 * write straight into the block's pen, and after each change a read-only text box and a preview
 * picture are refreshed from that pen. The pen stores its color as an unsigned 32-bit value while
 * the combo works with signed ARGB, so the constructor and the color handler convert between the
 * two in opposite directions. SetColorTable gives the combo its palette; until it is called, an
 * empty table is used.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using EvroLix.Forms.Colors;
using EvroLix.ObjectModel.DrawObjects;

using EvroLix.SpreadsheetDialogs;

namespace EvroLix.SpreadsheetDialogs
{
    public partial class HyperblockAppearenceTabControl : UserControl
    {
        /// <summary>
        /// Kept from the constructor; the control edits only the OLAP block reached through it.
        /// </summary>
        private DrawHyperblockObject data;
        /// <summary>
        /// Each edit writes into this block's pen in place, so the caller's object sees changes at
        /// once.
        /// </summary>
        private DrawOlapBlockData olapBlock;

        /// <summary>
        /// A null table falls back to ColorTable.Empty, so neither the field nor the combo ever
        /// holds null.
        /// </summary>
        public void SetColorTable(IColorTable colorTable)
        {
            IColorTable resolvedColorTable = colorTable ?? ColorTable.Empty;
            _colorTable = resolvedColorTable;
            this.colorComboBoxBorderColor.ColorTable = resolvedColorTable;
        }

        private IColorTable _colorTable = ColorTable.Empty;

        #region Constructors

        public HyperblockAppearenceTabControl(DrawHyperblockObject data)
        {
            this.data = data;
            olapBlock = data.OlapBlock;
            InitializeComponent();

            // sync changes
            UInt32 borderColor = olapBlock.OlapBlockPen.Color;
            // Reinterprets the unsigned pen color as the same 32 bits in an int: 4278190080
            // exceeds UInt32.MaxValue / 2, so it becomes -(4294967295 - 4278190080 + 1) =
            // -16777216.
            Int32 borderColorSigned = (borderColor <= UInt32.MaxValue / 2 ? (int)borderColor : -(int)(UInt32.MaxValue - borderColor + 1));

            this.colorComboBoxBorderColor.Color = new ColorIndex(Color.FromArgb(borderColorSigned));

            // Both calls read the pen, and the preview also draws with the combo's selected color,
            // so they must run after the combo color is set.
            this.SetBorderWidthTextBox();
            this.SetBorderPreview();
        }

        #endregion

        private void SetBorderWidthTextBox()
        {
            if (olapBlock.OlapBlockPen.Width == 0)
            {
                textBoxBorderWidth.Text = Resources.Strings.LCHG_BorderNone;
            }
            else
            {
                // The format string comes from the text box Tag: width 3 with "{0} px" gives "3
                // px".
                textBoxBorderWidth.Text = string.Format(textBoxBorderWidth.Tag.ToString(), olapBlock.OlapBlockPen.Width.ToString());
            }
        }

        private void SetBorderPreview()
        {
            int borderWidth = olapBlock.OlapBlockPen.Width;
            
            if (borderWidth == 0)
            {
                pictureBoxBorderPreview.Visible = false;
            }
            else
            {
                pictureBoxBorderPreview.Visible = true;
                
                Bitmap bmp = new Bitmap(pictureBoxBorderPreview.Width, pictureBoxBorderPreview.Height);
                Graphics g = Graphics.FromImage(bmp);
                Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                // The rectangle is inset by the border width on each side: width 2 on a 50 by 20
                // picture gives (2, 2, 46, 16), filled with the control color and outlined with a
                // pen as wide as the border.
                rect = new Rectangle(borderWidth, borderWidth, bmp.Width - borderWidth * 2, bmp.Height - borderWidth * 2);
                g.FillRectangle(new SolidBrush(SystemColors.Control), rect);
                g.DrawRectangle(new Pen(new SolidBrush(colorComboBoxBorderColor.SelectedColor), borderWidth), rect);
                pictureBoxBorderPreview.Image = bmp;
            }
        }
        
        private void colorComboBoxBorderColor_SelectedColorChanged(object sender, EventArgs args)
        {
            Color selectedColor = colorComboBoxBorderColor.SelectedColor;
            int borderColorSigned = selectedColor.ToArgb();
            // Reverses the constructor's conversion: -16777216 becomes 4294967295 - 16777216 + 1 =
            // 4278190080.
            uint borderColor = (borderColorSigned >= 0 ? (uint)borderColorSigned : UInt32.MaxValue - (uint)(-borderColorSigned) + 1);
            
            olapBlock.OlapBlockPen.Color = borderColor;
            this.SetBorderPreview();
        }
        
        private void vScrollBarBorderWidth_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                // Only arrow steps change the width, and the scroll bar's own Value is never read.
                // The down arrow (SmallIncrement) makes the border thinner and the up arrow
                // thicker, kept within 0 to 10.
                if (e.Type == ScrollEventType.SmallIncrement &&
                    olapBlock.OlapBlockPen.Width > 0)
                {
                    olapBlock.OlapBlockPen.Width--;
                }

                if (e.Type == ScrollEventType.SmallDecrement &&
                    olapBlock.OlapBlockPen.Width < 10)
                {
                    olapBlock.OlapBlockPen.Width++;
                }

                this.SetBorderWidthTextBox();
                this.SetBorderPreview();
            }
            catch (Exception)
            {
            }
        }
    }
}
