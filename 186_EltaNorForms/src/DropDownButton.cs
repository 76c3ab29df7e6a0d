/*
 * Draws a standard button with a menu arrow image at its right edge, and shows the assigned
 * ContextMenu or ContextMenuStrip below the control when the left button is pressed over that
 * arrow, instead of acting as a normal press. The arrow rectangle is computed at construction and
 * again on each size change. Painting, hit testing and menu placement all read that rectangle.
 * Mouse enter, leave, down and up keep two flags, and together they make the arrow draw one pixel
 * lower and to the right while it is pressed under the pointer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using EltaNor.Controls;

namespace EltaNor.Forms
{
    [ToolboxItem(true)]
    public class DropDownButton : Button
    {
        /// <summary>
        /// Client-area bounds of the arrow image, kept in step with the control size by
        /// CalculateArrowRectangle.
        /// </summary>
        private Rectangle arrowRect = Rectangle.Empty;
        private bool mouseHover = false;
        private bool mouseDown = false;

        /// <summary>
        /// The menus are kept in these fields rather than passed on to the base properties;
        /// OnMouseDown reads them and prefers ContextMenu when both are set.
        /// </summary>
        private ContextMenuStrip contextMenuStrip;
        private ContextMenu contextMenu;

        public DropDownButton()
        {
            this.FlatStyle = FlatStyle.Standard;
            // UserPaint lets OnPaint draw over the button, ResizeRedraw repaints the whole control
            // on any resize, and double buffering avoids flicker while the arrow is redrawn.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            CalculateArrowRectangle();
        }

        /// <summary>
        /// Hides the base Size, so this setter's recalculation runs only through a DropDownButton
        /// reference; OnSizeChanged covers size changes made any other way.
        /// </summary>
        public new Size Size
        {
            get { return base.Size; }
            set
            {
                base.Size = value;
                CalculateArrowRectangle();
                Invalidate();
            }
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                return contextMenuStrip;
            }
            set
            {
                contextMenuStrip = value;
            }
        }

        public override ContextMenu ContextMenu
        {
            get
            {
                return contextMenu;
            }

            set
            {
                contextMenu = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            Rectangle paintRect = arrowRect;
            // The press offset applies only while the button is held and the pointer is still over
            // the control, so dragging out restores the normal position.
            if (mouseDown && mouseHover)
            {
                paintRect.X++;
                paintRect.Y++;
            }
            g.DrawImage(Enabled ? ImageManager.Singleton.GetImage(Common.Images.Chart_PopupMenu) : ImageManager.Singleton.GetImage(Common.Images.Chart_PopupMenuDisabled), paintRect);
            // Two one-pixel lines, dark then light, form a raised separator along the arrow's left
            // edge, ending two pixels above its bottom.
            g.DrawLine(SystemPens.ControlDark, paintRect.X, paintRect.Y, paintRect.X, paintRect.Bottom - 2);
            g.DrawLine(SystemPens.ControlLightLight, paintRect.X + 1, paintRect.Y, paintRect.X + 1, paintRect.Bottom - 2); 
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            CalculateArrowRectangle();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Presses with any other button return without calling the base handler, so they never
            // press the button.
            if (e.Button != MouseButtons.Left)
                return;

            mouseDown = true;
            Point mousePoint = new Point(e.X, e.Y);
            if (arrowRect.Contains(mousePoint))
            {
                if (ContextMenu != null)
                {
                    ContextMenu.Show(this, new Point(arrowRect.Left, ClientRectangle.Bottom));
                    // Clearing the flag after the menu is shown skips base OnMouseDown below, so
                    // the button is not drawn pressed and the menu takes the place of a normal
                    // press.
                    mouseDown = false;
                }
                else
                    if (ContextMenuStrip != null)
                    {
                        ContextMenuStrip.Show(this, new Point(arrowRect.Left, ClientRectangle.Bottom));
                        mouseDown = false;
                    }
            }
            if (mouseDown)
                base.OnMouseDown(e);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mouseDown = false;
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            mouseHover = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseHover = false;
            Invalidate();
        }

        private void CalculateArrowRectangle()
        {
            Image arrowImage = ImageManager.Singleton.GetImage(Common.Images.TorvodexCentralBranch);
            arrowRect = this.ClientRectangle;
            // Right-aligns the image with a 2-pixel margin and centres it vertically using integer
            // division: a 100x24 client area with a 16x16 image gives X = 100 - 16 - 2 = 82 and Y
            // = (24 - 16) / 2 = 4.
            arrowRect.X = arrowRect.Right - arrowImage.Width - 2;
            arrowRect.Y = (this.ClientRectangle.Height - arrowImage.Height) / 2;
            arrowRect.Width = arrowImage.Width;
            arrowRect.Height = arrowImage.Height;
            arrowImage = null;
        }

    }
}
