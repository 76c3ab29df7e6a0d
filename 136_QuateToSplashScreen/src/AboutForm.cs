/*
 * Shows a borderless about dialog with a scaled background picture, a read-only support text box,
 * and register, copy and close buttons. Setting AboutImage scales the picture to the form's size
 * and lays out the buttons again. RegisterButton and RegisterButtonAction decide whether the
 * register button shows and where the copy button sits. On load, the box is filled from
 * SupportInfo, and the copy button puts that text on the clipboard.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuateTo.SplashScreen.Resources;
using QuateTo.Tools;

namespace QuateTo.SplashScreen
{
    public partial class AboutForm : Form
    {
        private Action actionRegisterButton;
        /// <summary>
        /// Holds the last RegisterButton value so UpdateControls can place the copy button. It
        /// starts true, so the layout leaves room for the register button until RegisterButton is
        /// set.
        /// </summary>
        private bool registerButtonShown = true;

        #region " IDisposable Support "

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region " Constructor "

        public AboutForm()
        {
            InitializeComponent();

            labelCategory.Text = string.Empty;
            // This runs after InitializeComponent, so Size is already the form's designed size and
            // the buttons exist when UpdateControls places them.
            AboutImage = ImageResource.AboutImage;

            productInfo.LinkClicked += OnLinkClicked;
        }

        #endregion

        #region " Properties "

        public Image AboutImage
        {
            get
            {
                return BackgroundImage;
            }
            set
            {
                // A null value is ignored, so the current background stays.
                if (value != null)
                {
                    BackgroundImage = ResizeImage(value, Size);
                    UpdateControls();
                }
            }
        }

        public string ApplicationCategory
        {
            get
            {
                return labelCategory.Text;
            }
            set
            {
                labelCategory.Text = value;
            }
        }

        public bool RegisterButton
        {
            get { return buttonRegister.Visible; }
            set
            {
                buttonRegister.Visible = value;
                registerButtonShown = value;
                buttonCopy.Left = value ? buttonRegister.Right + 6 : productInfo.Left;
            }
        }

        public Action RegisterButtonAction
        {
            get { return actionRegisterButton; }
            set
            {
                actionRegisterButton = value;
                // Assigning null hides the register button, and any other action shows it.
                RegisterButton = actionRegisterButton != null;
            }
        }

        public SupportInfoBuilder SupportInfo { get; set; }

        #endregion

        #region " Methods "

        private Image ResizeImage(Image image, Size size)
        {
            // The smaller of the two ratios keeps the aspect ratio while fitting both sides. For
            // example, an 800x600 image on a 400x400 form gives a scale of min(0.5, 0.667) = 0.5,
            // so the bitmap is 400x300.
            float scale = Math.Min((float)size.Width / image.Width, (float)size.Height / image.Height);
            int w = (int)(image.Width * scale);
            int h = (int)(image.Height * scale);

            Bitmap result = new Bitmap(w, h);
            Graphics g = Graphics.FromImage(result);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(image, 0, 0, w, h);
            g.Dispose();

            return result;
        }

        private void UpdateControls()
        {
            buttonRegister.Left = productInfo.Left;
            // The copy button sits 6 pixels right of the register button, or takes its place when
            // that button is hidden.
            buttonCopy.Left = registerButtonShown ? buttonRegister.Right + 6 : productInfo.Left;
            // This right-aligns the close button with the text box.
            buttonClose.Left = productInfo.Right - buttonClose.Width;
        }

        #endregion

        #region " Event handler "

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (SupportInfo != null)
            {
                Cursor oldCursor = Cursor.Current;
                try
                {
                    // The wait cursor shows while the support text is read, and the finally block
                    // restores the old cursor even if reading throws.
                    Cursor.Current = Cursors.WaitCursor;
                    productInfo.Text = SupportInfo.SupportInfo;
                    productInfo.SelectAll();
                    productInfo.DeselectAll();
                }
                finally
                {
                    Cursor.Current = oldCursor;
                }
            }
        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetDataObject(productInfo.Text, true);
        }

        private void buttonRegister_Click(object sender, EventArgs e)
        {
            if (actionRegisterButton != null)
            {
                actionRegisterButton();
            }
        }

        private void OnLinkClicked(object sender, LinkClickedEventArgs e)
        {
            Process.Start(e.LinkText);
        }

        #endregion
    }
}
