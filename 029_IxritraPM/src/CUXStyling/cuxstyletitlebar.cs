/*
 * Draws a custom title bar as a user control in one of two looks. The module look has minimize,
 * maximize and close buttons and a background with accent lines and an optional vertical gradient.
 * The dialog look has a single close button and a white fill, and in the error variant an error
 * icon beside the caption. Setting CUXTitleBarStyle chooses which child controls are visible, then
 * reapplies CUXStyleDialogHeight so the height fits the style. The colour and gradient setters
 * invalidate the control so OnPaintBackground repaints it. Left-dragging the bar or the caption
 * moves the Parent, and button clicks are forwarded to public events.
 */
namespace Ixritra.PM.CUXStyling {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Resources;

    public class CUXStyleTitleBar : System.Windows.Forms.UserControl {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Heights in pixels: 36 for a short dialog bar, 48 for a tall dialog bar, and 23 for a
        /// module bar, which is also the initial designer height.
        /// </summary>
        private const int _dialogShortTitleHeight = 36;
        private const int _dialogTallTitleHeight = 48;
        private const int _moduleTitleHeight = 23;
        private System.Windows.Forms.Label _caption;
        private System.Windows.Forms.Button _dialogClose;
        private System.Windows.Forms.Button _moduleClose;
        private System.Windows.Forms.Button _moduleMaximize;
        private System.Windows.Forms.Button _moduleMinimize;
        private System.Windows.Forms.PictureBox _pictureBox;
        private Color _topAccentColor = Color.FromArgb(246, 195, 49);
        private Color _bottomAccentColor = Color.FromArgb(253, 243, 214);
        private Color _backColor = Color.FromArgb(253, 245, 219);
        private Color _topGradientColor = Color.FromArgb(254, 246, 224);
        private Color _bottomGradientColor = Color.FromArgb(252, 237, 194);
        /// <summary>
        /// Offset in screen coordinates from the Parent's top-left corner to the cursor. It is
        /// recorded on left mouse down and reused on every drag move so the window keeps the same
        /// grip point.
        /// </summary>
        private Point _distanceFormMouse;
        private bool _useGradient = false;
        private CUXDialogHeight _dialogHeight = CUXDialogHeight.DialogShort;
        private CUXTitleBarStyle _moduleStyle;
        /// <summary>
        /// These flags are read only inside the CUXTitleBarStyle setter, so changing one has no
        /// visible effect until a style is assigned again; set them before the style.
        /// </summary>
        private bool _moduleMinimizeVisible = true;
        private bool _moduleMaximizeVisible = true;
        private bool _moduleCloseVisible = true;
        private bool _dialogCloseVisible = true;
        private MessageBoxIcon _messageBoxIcon;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) { 
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUXStyleTitleBar));
            this._caption = new System.Windows.Forms.Label();
            this._dialogClose = new System.Windows.Forms.Button();
            this._moduleClose = new System.Windows.Forms.Button();
            this._moduleMaximize = new System.Windows.Forms.Button();
            this._moduleMinimize = new System.Windows.Forms.Button();
            this._pictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _caption
            // 
            this._caption.AutoSize = true;
            this._caption.BackColor = Color.Transparent;
            this._caption.CausesValidation = false;
            this._caption.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this._caption.ForeColor = Color.FromArgb(68, 68, 68);
            this._caption.Location = new System.Drawing.Point(8, 6);
            this._caption.Name = "_caption";
            this._caption.Size = new System.Drawing.Size(55, 14);
            this._caption.TabIndex = 0;
            this._caption.Text = "CAPTION";
            this._caption.MouseMove += new System.Windows.Forms.MouseEventHandler(this._caption_MouseMove);
            this._caption.MouseDown += new System.Windows.Forms.MouseEventHandler(this._caption_MouseDown);
            // 
            // _dialogClose
            // 
            this._dialogClose.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this._dialogClose.BackColor = System.Drawing.Color.Transparent;
            this._dialogClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._dialogClose.FlatAppearance.BorderSize = 0;
            this._dialogClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._dialogClose.ForeColor = System.Drawing.Color.Transparent;
            this._dialogClose.Image = ((System.Drawing.Image)(resources.GetObject("_dialogClose.Image")));
            this._dialogClose.Location = new System.Drawing.Point(350, 12);
            this._dialogClose.Name = "_dialogClose";
            this._dialogClose.Size = new System.Drawing.Size(12, 12);
            this._dialogClose.TabIndex = 1;
            this._dialogClose.UseVisualStyleBackColor = false;
            this._dialogClose.Click += new System.EventHandler(this._dialogClose_Click);
            // 
            // _moduleClose
            // 
            this._moduleClose.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this._moduleClose.BackColor = System.Drawing.Color.Transparent;
            this._moduleClose.FlatAppearance.BorderSize = 0;
            this._moduleClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._moduleClose.Image = ((System.Drawing.Image)(resources.GetObject("_moduleClose.Image")));
            this._moduleClose.Location = new System.Drawing.Point(354, 6);
            this._moduleClose.Name = "_moduleClose";
            this._moduleClose.Size = new System.Drawing.Size(12, 12);
            this._moduleClose.TabIndex = 2;
            this._moduleClose.UseVisualStyleBackColor = false;
            this._moduleClose.Click += new System.EventHandler(this._moduleClose_Click);
            // 
            // _moduleMaximize
            // 
            this._moduleMaximize.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this._moduleMaximize.BackColor = System.Drawing.Color.Transparent;
            this._moduleMaximize.FlatAppearance.BorderSize = 0;
            this._moduleMaximize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._moduleMaximize.Image = ((System.Drawing.Image)(resources.GetObject("_moduleMaximize.Image")));
            this._moduleMaximize.Location = new System.Drawing.Point(340, 6);
            this._moduleMaximize.Name = "_moduleMaximize";
            this._moduleMaximize.Size = new System.Drawing.Size(12, 12);
            this._moduleMaximize.TabIndex = 3;
            this._moduleMaximize.UseVisualStyleBackColor = false;
            this._moduleMaximize.Click += new System.EventHandler(this._moduleMaximize_Click);
            // 
            // _moduleMinimize
            // 
            this._moduleMinimize.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this._moduleMinimize.BackColor = System.Drawing.Color.Transparent;
            this._moduleMinimize.FlatAppearance.BorderSize = 0;
            this._moduleMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._moduleMinimize.Image = ((System.Drawing.Image)(resources.GetObject("_moduleMinimize.Image")));
            this._moduleMinimize.Location = new System.Drawing.Point(326, 6);
            this._moduleMinimize.Name = "_moduleMinimize";
            this._moduleMinimize.Size = new System.Drawing.Size(12, 12);
            this._moduleMinimize.TabIndex = 4;
            this._moduleMinimize.UseVisualStyleBackColor = false;
            this._moduleMinimize.Click += new System.EventHandler(this._moduleMinimize_Click);
            // 
            // _pictureBox
            // 
            this._pictureBox.BackColor = System.Drawing.SystemColors.Menu;
            this._pictureBox.Location = new System.Drawing.Point(8, 6);
            this._pictureBox.Name = "_pictureBox";
            this._pictureBox.Size = new System.Drawing.Size(16, 16);
            this._pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._pictureBox.TabIndex = 5;
            this._pictureBox.TabStop = false;
            // 
            // CUXStyleTitleBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._pictureBox);
            this.Controls.Add(this._moduleMinimize);
            this.Controls.Add(this._moduleMaximize);
            this.Controls.Add(this._moduleClose);
            this.Controls.Add(this._dialogClose);
            this.Controls.Add(this._caption);
            this.Name = "CUXStyleTitleBar";
            this.Size = new System.Drawing.Size(374, _moduleTitleHeight);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ClearUXStyleModuleTitleBar_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ClearUXStyleModuleTitleBar_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #region members
        #region events
        public event System.EventHandler DialogClose_ClickEvent;

        public event System.EventHandler ModuleClose_ClickEvent;

        public event System.EventHandler ModuleMinimize_ClickEvent;

        public event System.EventHandler ModuleMaximize_ClickEvent;
        #endregion events
        #region properties
        public bool CUXModuleMinimizeButtonEnabled {
            get { return _moduleMinimizeVisible; }
            set { _moduleMinimizeVisible = value; }
        }

        public bool CUXModuleMaximizeButtonEnabled {
            get { return _moduleMaximizeVisible; }
            set { _moduleMaximizeVisible = value; }
        }

        public bool CUXModuleCloseButtonEnabled {
            get { return _moduleCloseVisible; }
            set { _moduleCloseVisible = value; }
        }

        public bool CUXDialogCloseButtonEnabled {
            get { return _dialogCloseVisible; }
            set { _dialogCloseVisible = value; }
        }

        public bool CUXModuleUseGradient { 
            get { return _useGradient; } 
            set { _useGradient = value; 
                this.Invalidate();
            } 
        }

        public System.Drawing.Color CUXStyleTopGradientColor { 
            get { return _topGradientColor; } 
            set { _topGradientColor = value; 
                this.Invalidate();
            } 
        }

        public System.Drawing.Color CUXStyleBottomGradientColor { 
            get { return _bottomGradientColor; } 
            set { _bottomGradientColor = value; 
                this.Invalidate();
            } 
        }

        public System.Drawing.Color CUXStyleTopAccentColor { 
            get { return _topAccentColor; } 
            set { _topAccentColor = value; 
                this.Invalidate();
            } 
        }

        public System.Drawing.Color CUXStyleBottomAccentColor { 
            get { return _bottomAccentColor; } 
            set { _bottomAccentColor = value; 
                this.Invalidate();
            } 
        }

        public System.Drawing.Color CUXStyleBackColor { 
            get { return _backColor; } 
            set { _backColor = value; 
                this.Invalidate();
            } 
        }

        public Ixritra.PM.CUXStyling.CUXDialogHeight CUXStyleDialogHeight {
            get { return _dialogHeight; }
            set {
                _dialogHeight = value;
                // Height depends on both the style and this value. ErrorDialogStyle with a tall
                // setting gives 48, DialogStyle with DialogShort gives 36, and ModuleStyle stays
                // 23 whatever this value is.
                if (_moduleStyle == CUXStyling.CUXTitleBarStyle.DialogStyle ||
                    _moduleStyle == CUXStyling.CUXTitleBarStyle.ErrorDialogStyle) {
                    if (_dialogHeight == Ixritra.PM.CUXStyling.CUXDialogHeight.DialogShort) {
                        this.Height = _dialogShortTitleHeight;
                    } else {
                        this.Height = _dialogTallTitleHeight;
                    }
                } else {
                    this.Height = _moduleTitleHeight;
                }
                this.Invalidate();
            }
        }

        public string CUXCaption {
            get { return _caption.Text; }
            // The caption is stored uppercased, so assigning "Save" makes the getter return
            // "SAVE". Assigning null throws a NullReferenceException from ToUpper.
            set { _caption.Text = value.ToUpper(); }
        } 

        public Ixritra.PM.CUXStyling.CUXTitleBarStyle CUXTitleBarStyle {
            get { return _moduleStyle; }
            set {
                _moduleStyle = value;
                // The caption is reset to (8,12) on every assignment so that applying
                // ErrorDialogStyle repeatedly does not keep pushing the caption further right by
                // 16 pixels.
                _caption.Location = new Point(8, 12);
                if (_moduleStyle == CUXTitleBarStyle.DialogStyle) {
                    _caption.Top = 12;
                    _pictureBox.Visible = false;
                    _dialogClose.Visible = _dialogCloseVisible;
                    _moduleClose.Visible = false;
                    _moduleMaximize.Visible = false;
                    _moduleMinimize.Visible = false;
                } else if (_moduleStyle == CUXTitleBarStyle.ModuleStyle) {
                    _caption.Top = 6;
                    _pictureBox.Visible = false;
                    // Only the module branch sets the height directly; dialog heights are applied
                    // by the CUXStyleDialogHeight reassignment below.
                    this.Height = _moduleTitleHeight;
                    _dialogClose.Visible = false;
                    _moduleClose.Visible = _moduleCloseVisible;
                    _moduleMaximize.Visible = _moduleMaximizeVisible;
                    _moduleMinimize.Visible = _moduleMinimizeVisible;
                } else if (_moduleStyle == CUXTitleBarStyle.ErrorDialogStyle) {
                    System.Drawing.Bitmap icon = System.Drawing.SystemIcons.Error.ToBitmap();
                    // MakeTransparent with no argument keys out the bitmap's lower-left pixel
                    // colour, so the icon's background does not show against the white fill.
                    icon.MakeTransparent();
                    _pictureBox.Image = icon;
                    _caption.Top = 12;
                    // The icon takes the caption's former spot at (8,12), and the caption then
                    // shifts to (24,12), leaving exactly the 16-pixel width of the 16x16 picture
                    // box.
                    _pictureBox.Location = _caption.Location;
                    _pictureBox.Visible = true;
                    _caption.Location = new Point(_caption.Location.X+16, _caption.Location.Y);
                    _dialogClose.Visible = _dialogCloseVisible;
                    _moduleClose.Visible = false;
                    _moduleMaximize.Visible = false;
                    _moduleMinimize.Visible = false;
                }
                // Self-assignment runs the height setter again so the height matches the newly
                // chosen style.
                CUXStyleDialogHeight = CUXStyleDialogHeight;
                this.Invalidate();
            }
        }

        public System.Windows.Forms.MessageBoxIcon CUXTitleBarIcon {
            get { return _messageBoxIcon; }
            set { _messageBoxIcon = value; }
        }
        #endregion properties
        #region constructors
        /// <summary>
        /// The style setter is not called here, so all four buttons stay visible as the designer
        /// left them until CUXTitleBarStyle is assigned.
        /// </summary>
        public CUXStyleTitleBar() {
            InitializeComponent();
        }
        #endregion constructors
        #region methods
        #region overrides
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e) {
            if (_moduleStyle == CUXTitleBarStyle.ModuleStyle) {
                // A 4-pixel pen centred on y=2 paints roughly rows 0 to 3 as the top accent band.
                Pen accentPen = new Pen(_topAccentColor, 4);
                Pen lowerSpacerPen = new Pen(_bottomAccentColor, 1);
                System.Drawing.Brush solidBrush;
                if (_useGradient) {
                    // The gradient brush spans the whole ClientRectangle while only the clip
                    // rectangle is filled, so partial repaints still line up with the full
                    // top-to-bottom blend.
                    solidBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, _topGradientColor, _bottomGradientColor, 90, false);
                } else {
                    solidBrush = new SolidBrush(_backColor);
                }
                e.Graphics.FillRectangle(solidBrush, e.ClipRectangle);
                e.Graphics.DrawLine(accentPen, 0, 2, this.Width, 2);                // Top accent
                // Height-1 is the last visible row, giving a one-pixel bottom line.
                e.Graphics.DrawLine(lowerSpacerPen, 0, this.Height-1, this.Width, this.Height-1);    // Bottom accent
                accentPen.Dispose();
                lowerSpacerPen.Dispose();
                solidBrush.Dispose();
            } else if (_moduleStyle == CUXTitleBarStyle.DialogStyle || 
                        _moduleStyle == CUXTitleBarStyle.ErrorDialogStyle) {
                // Dialog styles ignore the colour and gradient properties and always draw white
                // with a fixed dark top band. A style value outside the three handled ones paints
                // no background, since the base method is not called.
                Pen pen = new Pen(Color.FromArgb(62, 100, 126), 4);
                SolidBrush brush = new SolidBrush(Color.White);
                System.Drawing.Brush solidBrush = brush;
                solidBrush = brush;
                e.Graphics.FillRectangle(solidBrush, e.ClipRectangle);
                e.Graphics.DrawLine(pen, 0, 2, this.Width, 2);
                pen.Dispose();
                solidBrush.Dispose();
            }
        }
        #endregion overrides
        #region event handlers
        private void ClearUXStyleModuleTitleBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                // Example: cursor at screen (500,300) with the parent at (450,280) stores an
                // offset of (50,20). Control.MousePosition is in screen coordinates, so the sender
                // does not matter.
                _distanceFormMouse = new Point(Control.MousePosition.X - this.Parent.Location.X, Control.MousePosition.Y - this.Parent.Location.Y);
            }
        }

        private void ClearUXStyleModuleTitleBar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                // Continuing the example, moving the cursor to (520,310) places the parent at
                // (470,290). The control must be hosted in a Parent for this to work.
                this.Parent.Location = new Point(Control.MousePosition.X - _distanceFormMouse.X, Control.MousePosition.Y - _distanceFormMouse.Y);
            }
        }
        private void _caption_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            // The caption label would otherwise take the mouse events itself. Forwarding them lets
            // a drag that starts on the text also move the window.
            ClearUXStyleModuleTitleBar_MouseDown(sender, e);
        }

        private void _caption_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            ClearUXStyleModuleTitleBar_MouseMove(sender, e);
        }

        private void _moduleClose_Click(object sender, System.EventArgs e) {
            // The clicked button is passed as sender. With no subscriber the click does nothing,
            // and the same pattern holds for the other three buttons.
            if (ModuleClose_ClickEvent != null) {
                ModuleClose_ClickEvent(sender, e);
            }
        }

        private void _dialogClose_Click(object sender, System.EventArgs e) {
            if (DialogClose_ClickEvent != null) {
                DialogClose_ClickEvent(sender, e);
            }
        }

        private void _moduleMinimize_Click(object sender, System.EventArgs e) {
            if (ModuleMinimize_ClickEvent != null) {
                ModuleMinimize_ClickEvent(sender, e);
            }
        }

        private void _moduleMaximize_Click(object sender, System.EventArgs e) {
            if (ModuleMaximize_ClickEvent != null) {
                ModuleMaximize_ClickEvent(sender, e);
            }
        }
        #endregion event handlers
        #endregion methods
        #endregion members
    }
}
