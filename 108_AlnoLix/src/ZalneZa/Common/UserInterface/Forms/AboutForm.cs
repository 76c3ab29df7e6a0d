/*
 * Shows a borderless about box whose background is a picture scaled to fit the form. Over it sit a
 * read-only rich text box of support information and Register, Copy and Close buttons. Setting
 * AboutImage rescales the picture and repositions the buttons. Setting RegisterButtonAction stores
 * the callback and shows Register only when that callback is non-null, moving Copy to make room.
 * The support text is read from SupportInfo when the form loads, so SupportInfo has to be set
 * before the form is shown.
 */
using ZalneZa.Common.UserInterface.Controls;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZalneZa.Common.SupportInfoBuilding;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.UserInterface.Forms
{
    /// <summary>
    /// Represents a simple application UI form for displaying the about information.
    /// </summary>
    public class AboutForm : Form
    {
        #region Private Fields

        private System.ComponentModel.IContainer components;
        private RichTextBox productInfo;
        private Button buttonRegister;
        private Button buttonCopy;
        private Button buttonClose;
        private SmoothLabel labelCategory;
        /// <summary>
        /// Run by the Register button; RegisterButtonAction keeps the button's visibility in step
        /// with whether this is null.
        /// </summary>
        private Action _actionRegisterButton;

        #endregion

        #region Constructor

        public AboutForm()
        {
            this.InitializeComponent();

            this.labelCategory.Text = string.Empty;
            // Goes through the AboutImage setter after InitializeComponent has sized the form, so
            // the default picture is scaled and the buttons placed before any caller changes them.
            this.AboutImage = Resources.ImageResource.AboutImage;

        }

        #endregion

        #region Public Properties

        public Image AboutImage
        {
            // Returns the resized bitmap, not the image that was passed to the setter.
            get { return BackgroundImage; }
            set
            {
                // Null is ignored, so the background cannot be cleared through this property.
                if (value != null)
                {
                    BackgroundImage = ResizeImage(value, Size);
                    UpdateControls();
                }
            }
        }

        public string ApplicationCategory
        {
            get { return labelCategory.Text; }
            set { labelCategory.Text = value; }
        }

        public bool RegisterButton
        {
            get { return buttonRegister.Visible; }
            set
            {
                buttonRegister.Visible = value;
                // Copy sits 6 pixels right of Register while Register is shown, and otherwise
                // moves to the text box's left edge.
                buttonCopy.Left = value ? buttonRegister.Right + 6 : productInfo.Left;
            }
        }

        public Action RegisterButtonAction
        {
            get { return _actionRegisterButton; }
            set
            {
                _actionRegisterButton = value;
                RegisterButton = (_actionRegisterButton != null);
            }
        }

        public SupportInfoBuilder SupportInfo { get; set; }

        #endregion

        #region Private Methods

        private System.Drawing.Image ResizeImage(System.Drawing.Image image, System.Drawing.Size size)
        {
            // The smaller ratio makes the whole picture fit and keeps its aspect ratio. For
            // example, an 800x400 image on a 400x300 form gives min(0.5, 0.75) = 0.5 and a 400x200
            // bitmap. Smaller images are enlarged the same way, and the int casts drop fractional
            // pixels.
            float scale = Math.Min((float)size.Width / (float)image.Width, (float)size.Height / (float)image.Height);
            int width = (int)(image.Width * scale);
            int height = (int)(image.Height * scale);
            Bitmap outputMap = new Bitmap(width, height);
            
            Graphics grphs = Graphics.FromImage(outputMap);
            grphs.InterpolationMode = InterpolationMode.HighQualityBicubic;
            grphs.DrawImage(image, 0, 0, width, height);
            grphs.Dispose();

            return outputMap;
        }

        private void UpdateControls()
        {
            // Register aligns with the text box's left edge, Copy follows it or takes its place,
            // and Close lines up with the text box's right edge.
            buttonRegister.Left = productInfo.Left;
            buttonCopy.Left = buttonRegister.Visible ? buttonRegister.Right + 6 : productInfo.Left;
            buttonClose.Left = productInfo.Right - buttonClose.Width;
        }

        #endregion

        #region Overridden Methods

        /// <remarks>
        /// This is a workaround to fix wrong behaviour of the productInfo rich text box.
        /// If we set productInfo.Text then the rich text scroll to the end of the
        /// information which is not desired.
        /// </remarks>
        /// <see ref="http://www.pcreview.co.uk/forums/howto-display-top-i-6949275.html"/>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (SupportInfo != null)
            {
                // Restored in finally, so an exception while reading SupportInfo does not leave
                // the wait cursor showing.
                System.Windows.Forms.Cursor oldCursor = System.Windows.Forms.Cursor.Current;

                try
                {
                    System.Windows.Forms.Cursor.Current =
                        System.Windows.Forms.Cursors.WaitCursor;

                    this.productInfo.Text = SupportInfo.SupportInfo;
                    this.productInfo.SelectAll();
                    this.productInfo.DeselectAll();
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = oldCursor;
                }
            }
        }

        #endregion

        #region Event Handlers

        private void OnButtonCopyClick(object sender, EventArgs e)
        {
            // Passing true asks the clipboard to keep the text after the application exits.
            System.Windows.Forms.Clipboard.SetDataObject(productInfo.Text, true);
        }

        private void OnButtonRegisterClick(object sender, EventArgs e)
        {
            if (_actionRegisterButton != null)
            {
                _actionRegisterButton();
            }
        }

        private void OnLinkClicked(object sender, LinkClickedEventArgs e)
        {
            // The clicked link text goes straight to Process.Start.
            System.Diagnostics.Process.Start(e.LinkText);
        }
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Close is both the Accept and the Cancel button and has DialogResult.Cancel, so Enter or
        /// Escape closes a modal instance; with no border and no control box, that button is the
        /// visible way out. Pixels matching TransparencyKey are drawn see-through.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.productInfo = new System.Windows.Forms.RichTextBox();
            this.buttonRegister = new System.Windows.Forms.Button();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelCategory = new ZalneZa.Common.UserInterface.Controls.SmoothLabel();
            this.SuspendLayout();
            // 
            // productInfo
            // 
            this.productInfo.BackColor = System.Drawing.SystemColors.Window;
            this.productInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.productInfo, "productInfo");
            this.productInfo.Name = "productInfo";
            this.productInfo.ReadOnly = true;
            this.productInfo.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.OnLinkClicked);
            // 
            // buttonRegister
            // 
            this.buttonRegister.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonRegister.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.buttonRegister, "buttonRegister");
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.UseVisualStyleBackColor = false;
            this.buttonRegister.Click += new System.EventHandler(this.OnButtonRegisterClick);
            // 
            // buttonCopy
            // 
            this.buttonCopy.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonCopy.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.buttonCopy, "buttonCopy");
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.UseVisualStyleBackColor = false;
            this.buttonCopy.Click += new System.EventHandler(this.OnButtonCopyClick);
            // 
            // buttonClose
            // 
            this.buttonClose.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = false;
            // 
            // labelCategory
            // 
            resources.ApplyResources(this.labelCategory, "labelCategory");
            this.labelCategory.BackColor = System.Drawing.Color.Transparent;
            this.labelCategory.ForeColor = System.Drawing.Color.White;
            this.labelCategory.Name = "labelCategory";
            // 
            // AboutForm
            // 
            this.AcceptButton = this.buttonClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.WindowText;
            this.CancelButton = this.buttonClose;
            this.ControlBox = false;
            this.Controls.Add(this.labelCategory);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonCopy);
            this.Controls.Add(this.buttonRegister);
            this.Controls.Add(this.productInfo);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(242)))), ((int)(((byte)(0)))));
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
