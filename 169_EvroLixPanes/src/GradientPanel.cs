/*
 * Paints a caption bar with a horizontal gradient in the system active or inactive caption colors,
 * an optional border, an optional icon on the left and the text with an ellipsis. Close and menu
 * buttons sit at its right edge. Each setter that changes appearance invalidates the control, and
 * all sizing and button placement happen in OnPaint, so the buttons move only on a repaint. The
 * close button raises Closing, and the menu button opens the assigned ContextMenuStrip at the
 * button's position.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using EvroLix.Panes.Resources;
using EltaNor.Controls;
using EltaNor.Common;
using EltaNor.OlapObjectModel;


namespace EvroLix.Panes
{
    public class GradientPanel : UserControl
    {
        private const int MinimumWidth = 60;

        private Images icon;
        private bool active;
        private bool border;
        private Pen penBorder;
        private bool closeButtonVisible;
        private Button buttonClose;
        private bool menuButtonVisible;
        private Button buttonMenu;

        public GradientPanel()
        {
            this.icon = Images.None;
            this.active = false;
            this.border = true;
            // The pen lives as long as the control, so BorderColor can change its color in place.
            this.penBorder = new Pen(SystemColors.ControlDark);

            this.closeButtonVisible = true;
            // Buttons are created as child controls once; their images and colors are swapped on
            // each paint.
            this.buttonClose = CreatetButton(Images.windowClose);
            this.buttonClose.Click += new EventHandler(CloseButton_Click);

            this.menuButtonVisible = true;
            this.buttonMenu = CreatetButton(Images.windowContextMenu);
            this.buttonMenu.Click += new EventHandler(MenuButton_Click);
        }


        public bool Active
        {
            get { return this.active; }
            set
            {
                // Always invalidates, even when the value is unchanged, unlike the other setters.
                this.active = value;
                this.Invalidate();
            }
        }


        public Images Icon
        {
            get { return icon; }
            set
            {
                if (icon != value)
                {
                    this.icon = value;
                    this.Invalidate();
                }
            }
        }

        public bool Border
        {
            get { return border; }
            set
            {
                if (border != value)
                {
                    this.border = value;
                    this.Invalidate();
                }
            }
        }

        public Color BorderColor
        {
            get { return this.penBorder.Color; }
            set
            {
                if (this.penBorder.Color != value)
                {
                    this.penBorder.Color = value;
                    this.Invalidate();
                }
            }
        }

        public bool CloseButtonVisible
        {
            get { return this.closeButtonVisible; }
            set
            {
                if (this.closeButtonVisible != value)
                {
                    this.closeButtonVisible = value;
                    this.buttonClose.Visible = value;
                    this.Invalidate();
                }
            }
        }

        public bool MenuButtonVisible
        {
            get { return this.menuButtonVisible; }
            set
            {
                if (this.menuButtonVisible != value)
                {
                    this.menuButtonVisible = value;
                    this.buttonMenu.Visible = value;
                    this.Invalidate();
                }
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                // Repaints only when the text actually changes.
                if (base.Text != value)
                {
                    base.Text = value;
                    this.Invalidate();
                }
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            SuspendLayout();

            Graphics g = e.Graphics;

            Rectangle r = this.ClientRectangle;
            // A zero-size client area paints nothing; layout is resumed before returning so the
            // earlier SuspendLayout stays balanced.
            if (r.Width <= 0 || r.Height <= 0)
            {
                ResumeLayout();
                return;
            }

            if (active)
            {
                LinearGradientBrush bgBrush = new LinearGradientBrush(r,
                    SystemColors.ActiveCaption, SystemColors.GradientActiveCaption,
                    LinearGradientMode.Horizontal);
                g.FillRectangle(bgBrush, r);
            }
            else
            {
                LinearGradientBrush bgBrush = new LinearGradientBrush(r,
                    SystemColors.InactiveCaption, SystemColors.GradientInactiveCaption,
                    LinearGradientMode.Horizontal);
                g.FillRectangle(bgBrush, r);
            }

            if (this.border)
            {
                g.DrawRectangle(this.penBorder, r.Left, r.Top, r.Width - 1, r.Height - 1);
            }

            int space = 0;
            int space2 = 0;
            // Bars under 20 pixels tall use tighter margins. space is the icon and text inset and
            // space2 is the button inset: 1 and 2 here, 2 and 4 otherwise.
            if (this.Height < 20)
            {
                space = 1;
                space2 = 2;
            }
            else
            {
                space = 2;
                space2 = 4;
            }

            // Buttons and icon are capped at the image list's height and shrink to fit the bar;
            // with 16-pixel images and a 24-pixel bar, buttonSize is min(16, 24-8) = 16 and
            // imageSize is min(16, 24-4) = 16.
            int buttonSize = Math.Min(ImageManager.Singleton.ImageList.ImageSize.Height, r.Height - 2 * space2);
            int imageSize = Math.Min(ImageManager.Singleton.ImageList.ImageSize.Height, r.Height - 2 * space);

            // right accumulates the width taken from the right edge, starting at the inset.
            int right = space;
            
            if (this.closeButtonVisible)
            {
                if (active)
                {
                    this.buttonClose.BackColor = SystemColors.GradientActiveCaption;
                    this.buttonClose.BackgroundImage = ImageManager.Singleton.GetImage(Images.windowClose);
                }
                else
                {
                    this.buttonClose.BackColor = SystemColors.GradientInactiveCaption;
                    this.buttonClose.BackgroundImage = ImageManager.Singleton.GetImage(Images.windowCloseInactive);
                }

                this.buttonClose.Size = new Size(buttonSize, buttonSize);
                right += buttonSize;
                // With a 200-pixel width and the numbers above, right becomes 18 and the close
                // button sits at x = 182; the one-pixel gap that follows makes right 19.
                this.buttonClose.Location = new Point(r.Width - right, space2);
                right += 1;
            }

            if (this.menuButtonVisible)
            {
                if (active)
                {
                    this.buttonMenu.BackColor = SystemColors.GradientActiveCaption;
                    this.buttonMenu.BackgroundImage = ImageManager.Singleton.GetImage(Images.windowContextMenu);
                }
                else
                {
                    this.buttonMenu.BackColor = SystemColors.GradientInactiveCaption;
                    this.buttonMenu.BackgroundImage = ImageManager.Singleton.GetImage(Images.windowContextMenuInactive);
                }

                this.buttonMenu.Size = new Size(buttonSize, buttonSize);
                right += buttonSize;
                // The menu button goes to the left of the close button: right becomes 35 and the
                // button sits at x = 165.
                this.buttonMenu.Location = new Point(r.Width - right, space2);
            }

            int left = 0;
            if (this.icon != Images.None)
            {
                Image image = ImageManager.Singleton.GetImage(this.icon);

                // The icon is drawn only when the width leaves room beside the buttons. The text
                // offset uses the image's own width, while the icon is drawn at imageSize.
                if (this.ClientRectangle.Width > right + image.Width)
                {
                    left = image.Width + space;

                    e.Graphics.DrawImage(image, new Rectangle(space, space, imageSize, imageSize));
                }
            }

            // The text gets the space left between the icon and the buttons, one pixel in from the
            // icon; text that is too long ends in an ellipsis.
            Rectangle destination = new Rectangle(left + 1, space, r.Width - left - right, imageSize);
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, destination,
                this.active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText,
                TextFormatFlags.EndEllipsis);

            ResumeLayout();
        }


        public event EventHandler<EventArgs> Closing;

        
        private void CloseButton_Click(object sender, EventArgs e)
        {
            if (this.Closing != null)
            {
                this.Closing(this, new EventArgs());
            }
        }


        private void MenuButton_Click(object sender, EventArgs e)
        {
            if (this.ContextMenuStrip != null)
            {
                // The button's location is in this control's coordinates, so the menu opens at the
                // button's top-left corner.
                this.ContextMenuStrip.Show(this, this.buttonMenu.Location);
            }
        }

  
        /// <summary>
        /// Builds a flat, borderless button whose image stretches to the button size, and adds it
        /// to Controls so callers only need to keep the reference.
        /// </summary>
        private Button CreatetButton(Images icon)
        {
            Button button = new Button();

            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;

            button.BackColor = SystemColors.GradientActiveCaption;
            button.BackgroundImage = ImageManager.Singleton.GetImage(icon);
            button.BackgroundImageLayout = ImageLayout.Stretch;

            Controls.Add(button);

            return button;
        }

    }
}
