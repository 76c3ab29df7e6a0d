using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Ixritra.PM.Diagnostics;
using Ixritra.PM.Multimedia;
using Ixritra.PM.Windows.Forms;
using FormBorderStyle = System.Windows.Forms.FormBorderStyle;

namespace Ixritra.PM.Windows.Forms

{
    /// <summary>
    /// Displays a message box which will auto resize to use the size of the text
    /// passed into it. Thru the constructor/s can you specify a details text that
    /// you choose to show or hide on request.
    /// 
    /// You may specify the following type of parameters in the constructor/Show:
    /// 
    /// string message : Message that will be shown to the user, also added to error log
    /// string caption : Caption that will be displayed on the error box Caption/Title Bar
    /// FormBorderStyle borderStyle : style of the form, used if you do not want the user to control the size of the messagebox
    /// bool wordWrap : Note that if you set word wrap it will change the height of the message window, i.e makes it down by need, if you do want the message box smaller word wrap should be turned off.
    /// object details : If you wish the user to be able display a details object, use this parameter. If you pass: <br/>
    /// a. a string, it will be displayed as the details. <br/>
    /// b. an exception, its name, message and stack trace will be displayed as the details. <br/>
    /// c. if none of the above, ToString() will be called to convert to a string and then displayed.
    /// 
    /// Utility that will write a formatted message on to Trace and also display the error box to the user
    /// </summary>
    public class ErrorDetailMessageBox : Form
    {
        private System.ComponentModel.IContainer components;
        private Panel _topPanel;
        private Panel _buttonPanel;
        private Button _okButton;
        private Panel _iconPanel;
        private PictureBox _iconPictureBox;
        private Panel _messagePanel;
        private TextBox _messageTextBox;
        private Button _quitButton;
        private UpDownButton _detailsButton;
        private Panel _detailPanel;
        private TextBox _detailsTextBox;
        private const int LeftTextBorder = 11;
        private const int RightTextBorder = 4;
        private const int TopTextBorder = 11;
        private const int BottomTextBorder = 0;
        private bool _ignoreResize;
        private bool _showDetails;
        private Size _minTextSize = new Size(275, 40);
        /// <summary>
        /// The cap is 57% of the primary working area's width and 90% of its height. A 1920 x 1040
        /// working area gives 1094 x 936. It is read once, when the form is constructed.
        /// </summary>
        private Size _maxTextSize = new Size((int)(Screen.PrimaryScreen.WorkingArea.Width * .57f),
            (int)(Screen.PrimaryScreen.WorkingArea.Height * .9f));

        /// <summary>
        /// Construction order matters: InitializeComponent must create the controls before
        /// Initialize fills them. The final ShowHideDetailsPanel call runs while _showDetails is
        /// still false, so the form starts collapsed by the details panel height. The designer size
        /// therefore has to include that panel.
        /// </summary>
        protected ErrorDetailMessageBox(IWin32Window owner, string message, string caption, FormBorderStyle borderStyle,
            bool wordWrap, object details)
        {
            // Call the forms InitializeComponent method
            InitializeComponent();
            // Initialize our stuff
            Initialize(owner, message, caption, borderStyle, wordWrap, details);
            // Unselect our messageTextBox text 
            _messageTextBox.Select(0, 0);
            // set default focus on the details button
            Select();
            // The form is selected first, then the details button, so that the details button
            // holds the initial focus rather than the read-only message text box.
            _detailsButton.Select();
            ShowHideDetailsPanel();
        }

        private void ErrorDetailMessageBox_Load(object sender, EventArgs e)
        {
            // Set the icon
            SetIcon();
            // Calculate the minimum text size
            int buttonWidth = this._okButton.Width;
            // The gap between the OK and Quit buttons is measured from the designer layout, so the
            // spacing follows the resources rather than a fixed number.
            int buttonSpacing = this._quitButton.Location.X - this._okButton.Location.X - buttonWidth;
            // The minimum width leaves room for four buttons and three gaps, plus the text
            // borders, less the icon column. For example, 75 px buttons with 6 px gaps and a 40 px
            // icon panel give 300 + 18 + 11 + 4 - 40 = 293.
            this._minTextSize.Width = ((4 * buttonWidth) + (3 * buttonSpacing)) + LeftTextBorder + RightTextBorder -
                                      this._iconPanel.Size.Width;
            // Resize form
            ResizeForm();
            // Center on screen
            CenterOnScreen();
            // Beep
            Speaker.Beep(Speaker.MessageBoxSounds.Hand);
        }

        /// <summary>
        /// This runs on user resizing and only decides which scroll bars the message box needs at
        /// its current size. It never resizes anything itself.
        /// </summary>
        private void ErrorDetailMessageBox_Resize(object sender, EventArgs e)
        {
            // ResizeForm sets Size, which raises Resize. The flag stops this handler from running
            // against a half-updated layout during that call.
            if (_ignoreResize)
                return;
            // Calculate its size
            Size calculatedTextSize = CalculateTextSize(this._messageTextBox.Text, this._messageTextBox.Font,
                this._messageTextBox.Size);
            // Calculate the text box size
            Size calculatedTextBoxSize = CalculateTextBoxSize(calculatedTextSize);
            // Set scroll bar
            this._messageTextBox.ScrollBars = ScrollBars.None;
            // ScrollBars is reset to None above, so each resize recomputes the scroll bars from
            // scratch instead of keeping stale ones.
            if (calculatedTextBoxSize.Height > this._messageTextBox.Height)
            {
                // Vertical scroll bar necessary
                this._messageTextBox.ScrollBars = ScrollBars.Vertical;
                // Increase width by scrollbar width
                calculatedTextBoxSize.Width += SystemInformation.VerticalScrollBarWidth;
            }
            // Is horizontal scroll bar required?
            if ((!_messageTextBox.WordWrap) && (calculatedTextBoxSize.Width > _messageTextBox.Width))
            {
                // just changed the horizontal scroll bar
                if (_messageTextBox.ScrollBars == ScrollBars.None)
                {
                    _messageTextBox.ScrollBars = ScrollBars.Horizontal;
                }
                else
                {
                    _messageTextBox.ScrollBars = ScrollBars.Both;
                }
                // Increase height by horizontal scrollbar height
                calculatedTextBoxSize.Height += SystemInformation.HorizontalScrollBarHeight;
                // See if we need to set to a vertical scroll bar
                if (calculatedTextBoxSize.Height > _messageTextBox.Height)
                {
                    // Adding the horizontal bar's height can push the content past the box height,
                    // so a vertical bar may be needed even when the first check did not add one.
                    _messageTextBox.ScrollBars = ScrollBars.Both;
                }
            }
        }

        /// <summary>
        /// Handles the clicking of the Details button, this will show/hide the details textbox
        /// </summary>
        private void _detailsButton_Click(object sender, EventArgs e)
        {
            // This reads the state the button holds when Click is raised. Down means the details
            // should be visible.
            if (_detailsButton.State == UpDownButton.DropDownState.Down)
            {
                _showDetails = true;
            }
            else
            {
                _showDetails = false;
            }
            ShowHideDetailsPanel();
        }

        private void _quitButton_Click(object sender, EventArgs e)
        {
            // Kill ends the process at once. No FormClosing handlers or finally blocks run, and
            // ShowDialog never returns, so the DialogResult set on this button is never seen.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Shows a MessageBox with the specified text, and a Details button to be displayed if required.
        /// Use: If you need to show user a MessageBox with default settings.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="details">Retrieve Details from the excpetion/object passed in.</param>
        public static DialogResult Show(string message, object details)
        {
            // Create a Message Box with the given parameters
            ErrorDetailMessageBox messageBox = new ErrorDetailMessageBox(null, message, null,
                FormBorderStyle.Sizable, true, details);
            // ShowDialog hides the form on close but does not dispose it, so each overload
            // disposes explicitly after reading the result.
            DialogResult result = messageBox.ShowDialog();
            messageBox.Dispose();
            return result;
        }

        /// <summary>
        /// Shows a MessageBox with the specified text and caption, and a Details button to be displayed if required.
        /// Use: If you need to show user a MessageBox with default settings.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="details">Retrieve Details from the excpetion/object passed in.</param>
        public static DialogResult Show(string message, string caption, object details)
        {
            // Create a Message Box with the given parameters
            ErrorDetailMessageBox messageBox = new ErrorDetailMessageBox(null, message, caption,
                FormBorderStyle.Sizable, true, details);
            DialogResult result = messageBox.ShowDialog();
            messageBox.Dispose();
            return result;
        }

        /// <summary>
        /// Shows a MessageBox with the specified text, caption and border style, and a Details button to be displayed if required.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="borderStyle">The style of the form, used if you do not want the user to control the size of the messagebox</param>
        /// <param name="details">Retrieve Details from the excpetion/object passed in.</param>
        public static DialogResult Show(string message, string caption, FormBorderStyle borderStyle, object details)
        {
            // Create a Message Box with the given parameters			
            ErrorDetailMessageBox messageBox = new ErrorDetailMessageBox(null, message, caption, borderStyle, true,
                details);
            DialogResult result = messageBox.ShowDialog();
            messageBox.Dispose();
            return result;
        }

        /// <summary>
        /// Shows a MessageBox with the specified text, caption, border style and word wrap setting, and a Details button to be displayed if required.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="borderStyle">The style of the form, used if you do not want the user to control the size of the messagebox</param>
        /// <param name="details">Retrieve Details from the excpetion/object passed in.</param>
        /// <param name="wordWrap">Note that if you set word wrap it will change the height of the message window, i.e makes it down by need,
        ///                        if you do want the message box smaller word wrap should be turned off.</param>
        public static DialogResult Show(string message, string caption, FormBorderStyle borderStyle, bool wordWrap,
            object details)
        {
            // Create a Message Box with the given parameters			
            ErrorDetailMessageBox messageBox = new ErrorDetailMessageBox(null, message, caption, borderStyle, wordWrap,
                details);
            DialogResult result = messageBox.ShowDialog();
            messageBox.Dispose();
            return result;
        }

        /// <summary>
        /// Shows a MessageBox with the specified owner and text, and a Details button to be displayed if required.
        /// </summary>
        /// <param name="owner">An implementation of System.Windows.Forms.IWin32Window that will own the modal dialog box.</param>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="details">Retrieve Details from the excpetion/object passed in. </param>
        public static new DialogResult Show(IWin32Window owner, string message, object details)
        {
            // Create a Message Box with the given parameters
            ErrorDetailMessageBox messageBox = new ErrorDetailMessageBox(owner, message, null, FormBorderStyle.Sizable,
                true, details);
            DialogResult result = messageBox.ShowDialog();
            messageBox.Dispose();
            return result;
        }

        /// <summary>
        /// Shows a MessageBox with the specified owner, text and caption, and a Details button to be displayed if required.
        /// Use: If you need to show user a MessageBox with teh provided settings.
        /// </summary>
        /// <param name="owner">An implementation of System.Windows.Forms.IWin32Window that will own the modal dialog box.</param>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="details">Retrieve Details from the excpetion/object passed in. </param>
        public static new DialogResult Show(IWin32Window owner, string message, string caption, object details)
        {
            // Create a Message Box with the given parameters
            ErrorDetailMessageBox messageBox = new ErrorDetailMessageBox(owner, message, caption,
                FormBorderStyle.Sizable, true, details);
            DialogResult result = messageBox.ShowDialog();
            messageBox.Dispose();
            return result;
        }

        /// <summary>
        /// Shows a MessageBox with the specified owner, text, caption and border style, and a Details button to be displayed if required.
        /// Use: If you need to show user a MessageBox with the provided settings.
        /// </summary>
        /// <param name="owner">An implementation of System.Windows.Forms.IWin32Window that will own the modal dialog box.</param>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="borderStyle">The style of the form, used if you do not want the user to control the size of the messagebox</param>
        /// <param name="details">Retrieve Details from the excpetion/object passed in. </param>
        public static new DialogResult Show(IWin32Window owner, string message, string caption,
            FormBorderStyle borderStyle, object details)
        {
            // Create a Message Box with the given parameters
            ErrorDetailMessageBox messageBox = new ErrorDetailMessageBox(owner, message, caption, borderStyle, true,
                details);
            DialogResult result = messageBox.ShowDialog();
            messageBox.Dispose();
            return result;
        }

        /// <summary>
        /// Shows a MessageBox with the specified owner, text, caption, border style and word wrap setting, and a Details button to be displayed if required.
        /// Use: If you need to show user a MessageBox with the provided settings.
        /// </summary>
        /// <param name="owner">An implementation of System.Windows.Forms.IWin32Window that will own the modal dialog box.</param>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="borderStyle">The style of the form, used if you do not want the user to control the size of the messagebox</param>
        /// <param name="wordWrap">Note that if you set word wrap it will change the height of the message window, i.e makes it down by need,
        ///                        if you do want the message box smaller word wrap should be turned off.</param>
        /// <param name="details">Retrieve Details from the excpetion/object passed in. </param>
        public static new DialogResult Show(IWin32Window owner, string message, string caption,
            FormBorderStyle borderStyle, bool wordWrap, object details)
        {
            // Create a Message Box with the given parameters
            ErrorDetailMessageBox messageBox = new ErrorDetailMessageBox(owner, message, caption, borderStyle, wordWrap,
                details);
            DialogResult result = messageBox.ShowDialog();
            messageBox.Dispose();
            return result;
        }

        private void SetIcon()
        {
            // Converting the error icon to a bitmap file
            Bitmap icon = SystemIcons.Error.ToBitmap();
            // MakeTransparent with no colour uses the bitmap's bottom-left pixel as the
            // transparent colour.
            icon.MakeTransparent();
            //display Error Icon
            _iconPictureBox.Image = icon;
            _iconPictureBox.Visible = true;
        }

        private void ResizeForm()
        {
            // Init temp variables
            Size formSize = Size;
            // The chrome around the message box is captured before anything changes. The new form
            // size is then the text box size plus this unchanged margin.
            Size formSpareSize = formSize - _messageTextBox.Size;
            Size topPanelSpareSize = _topPanel.Size - _messageTextBox.Size;
            // Calculate its maximum size
            Size textMaxSize = CalculateTextSize(_messageTextBox.Text, _messageTextBox.Font, _maxTextSize);
            // Calculate the text box size
            Size textBoxComputedSize = CalculateTextBoxSize(textMaxSize);
            // Avoid making height smaller than minimum allowed value
            if (textBoxComputedSize.Height < _minTextSize.Height)
            {
                // The minimum is applied before the maximum, so the maximum wins if the two ever
                // overlap.
                textBoxComputedSize.Height = _minTextSize.Height;
            }
            if (textBoxComputedSize.Width < _minTextSize.Width)
            {
                textBoxComputedSize.Width = _minTextSize.Width;
            }
            if (textBoxComputedSize.Height > _maxTextSize.Height)
            {
                textBoxComputedSize.Height = _maxTextSize.Height;
                // A vertical bar is forced only when the height is actually clamped. With word
                // wrap on, the width never needs clamping because MeasureText wraps at the
                // proposed width.
                _messageTextBox.ScrollBars = ScrollBars.Vertical;
            }
            if ((_messageTextBox.WordWrap == false) && (textBoxComputedSize.Width > _maxTextSize.Width))
            {
                textBoxComputedSize.Width = _maxTextSize.Width;
                if (_messageTextBox.ScrollBars == ScrollBars.None)
                {
                    _messageTextBox.ScrollBars = ScrollBars.Horizontal;
                }
                else
                {
                    _messageTextBox.ScrollBars = ScrollBars.Both;
                }
            }
            // Make room for scrollbars
            if ((_messageTextBox.ScrollBars == ScrollBars.Vertical) ||
                (_messageTextBox.ScrollBars == ScrollBars.Both))
            {
                // Increase width by scrollbar width
                textBoxComputedSize.Width += SystemInformation.VerticalScrollBarWidth;
            }
            // Scroll bar space is added after clamping, so the final box can exceed _maxTextSize
            // by one scroll bar width or height.
            if ((_messageTextBox.ScrollBars == ScrollBars.Horizontal) ||
                (_messageTextBox.ScrollBars == ScrollBars.Both))
            {
                // Increase height by scrollbar height
                textBoxComputedSize.Height += SystemInformation.HorizontalScrollBarHeight;
            }
            // Compute new form size 
            formSize = textBoxComputedSize + formSpareSize;
            // Set flag so we don't reenter code
            _ignoreResize = true;
            // Set the size of the form
            Size = formSize;
            // Reset reenter flag
            _ignoreResize = false;
            // Set top panel size
            _topPanel.Size = textBoxComputedSize + topPanelSpareSize;
            // Set sizes of the textbox
            Point textPosition = new Point(LeftTextBorder, TopTextBorder);
            // The text box is placed at fixed border offsets. TopTextBorder and LeftTextBorder
            // must agree with the designer layout, or the spare-size arithmetic above drifts.
            _messageTextBox.Location = textPosition;
            _messageTextBox.Size = textBoxComputedSize;
        }

        private Size CalculateTextSize(string text, Font font, Size proposedSize)
        {
            TextFormatFlags stringFormat = TextFormatFlags.Default;
            if (_messageTextBox.WordWrap)
            {
                stringFormat = TextFormatFlags.WordBreak;
            }
            // With WordBreak, proposedSize.Width is the wrap width. Without it, each line is
            // measured unbroken and only explicit line breaks add height.
            Size textSize = TextRenderer.MeasureText(text, font, proposedSize, stringFormat);
            return textSize;
        }

        private Size CalculateTextBoxSize(Size textSize)
        {
            // This adds 10 px of padding in each direction, so a 200 x 30 text becomes a 210 x 40
            // box.
            textSize.Width += 10;
            textSize.Height += 10;
            return textSize;
        }

        private void CenterOnScreen()
        {
            // Returns the Rectangle structure that represents the working area of this screen.
            // The WorkingArea property excludes the taskbar and any docked tool bars; 
            // it is the rectangle that is actually available for an application to use on this display.
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            // Find the coordinates which will center our form on the available screen
            Point p = new Point();
            // Integer division centres within the primary working area's size. A 500 px wide form
            // on a 1920 px area gets X = 710. If the form is larger than the area, the result is
            // negative.
            p.X = (workingArea.Width - Size.Width) / 2;
            p.Y = (workingArea.Height - Size.Height) / 2;
            // Setting the center point in the form
            Location = p;
        }

        private void ShowHideDetailsPanel()
        {
            // Get current form size
            Size formSize = Size;
            // Should the Details text box be shown?
            if (_showDetails)
            {
                this.SuspendLayout();
                // The top panel's current height is recorded and reapplied after switching from
                // Fill to Top docking. This keeps the message area unchanged, so the extra form
                // height goes to the details panel.
                Size topSize = _topPanel.Size;
                _topPanel.Dock = DockStyle.Top;
                _topPanel.Size = topSize;
                // Growing and shrinking use the same panel height, so showing and then hiding the
                // details returns the form to the same height.
                formSize.Height = formSize.Height + _detailPanel.Size.Height;
                // Show Details TextBox
                _detailPanel.Visible = true;
                this.ResumeLayout();
            }
            else
            {
                this.SuspendLayout();
                formSize.Height = formSize.Height - _detailPanel.Size.Height;
                _detailPanel.Visible = false;
                // Once the details are hidden, the top panel fills the form again, so user
                // resizing only affects the message area.
                _topPanel.Dock = DockStyle.Fill;
                this.ResumeLayout();
            }
            // Size is set after ResumeLayout so docking is already settled when Resize fires.
            Size = formSize;
        }

        private void Initialize(IWin32Window owner, string message, string caption, FormBorderStyle borderStyle,
            bool wordWrap, object details)
        {
            _messageTextBox.Text = message;
            _messageTextBox.WordWrap = wordWrap;

            // Get the details text
            string messageDetails = string.Empty;
            // An exception is logged through TraceFormat.Exception with its formatted details. Any
            // other object is converted with ToString and logged as an error, with the details in
            // brackets after the message.
            if (details is Exception)
            {
                Exception ex = details as Exception;
                messageDetails = TraceFormat.GetExceptionDetails(ex);
                TraceFormat.Exception(message, ex);
            }
            else
            {
                messageDetails = details != null ? details.ToString() : string.Empty;
                // Write error to the trace log
                TraceFormat.Error(message + "\r\nDetails=[" + messageDetails + "]");
            }
            _detailsTextBox.Text = messageDetails;
            // Set the form border style
            FormBorderStyle = borderStyle;
            // The owner is set only when the handle resolves to a Form, or to a control whose
            // top-level control is a Form. Otherwise the dialog has no owner.
            if (owner != null)
            {
                Form ownerForm = null;
                // Get the owner window

                if (Control.FromHandle(owner.Handle) is Form)
                    ownerForm = (Form)Control.FromHandle(owner.Handle);
                else if (Control.FromHandle(owner.Handle) != null &&
                         Control.FromHandle(owner.Handle).TopLevelControl is Form)
                    ownerForm = (Form)Control.FromHandle(owner.Handle).TopLevelControl;

                if (ownerForm != null)
                    base.Owner = ownerForm;
            }
            // A null caption keeps the title loaded from the form's resources.
            if (caption != null)
            {
                // Set the caption
                Text = caption;
            }
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ErrorDetailMessageBox));
            _topPanel = new System.Windows.Forms.Panel();
            _messagePanel = new System.Windows.Forms.Panel();
            _messageTextBox = new System.Windows.Forms.TextBox();
            _iconPanel = new System.Windows.Forms.Panel();
            _iconPictureBox = new System.Windows.Forms.PictureBox();
            _buttonPanel = new System.Windows.Forms.Panel();
            _detailsButton = new UpDownButton();
            _quitButton = new System.Windows.Forms.Button();
            _okButton = new System.Windows.Forms.Button();
            _detailPanel = new System.Windows.Forms.Panel();
            _detailsTextBox = new System.Windows.Forms.TextBox();
            _topPanel.SuspendLayout();
            _messagePanel.SuspendLayout();
            _iconPanel.SuspendLayout();
            ((ISupportInitialize)(_iconPictureBox)).BeginInit();
            _buttonPanel.SuspendLayout();
            _detailPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _topPanel
            // 
            _topPanel.Controls.Add(_messagePanel);
            _topPanel.Controls.Add(_iconPanel);
            _topPanel.Controls.Add(_buttonPanel);
            resources.ApplyResources(_topPanel, "_topPanel");
            _topPanel.Name = "_topPanel";
            // 
            // _messagePanel
            // 
            _messagePanel.Controls.Add(_messageTextBox);
            resources.ApplyResources(_messagePanel, "_messagePanel");
            _messagePanel.Name = "_messagePanel";
            // 
            // _messageTextBox
            // 
            resources.ApplyResources(_messageTextBox, "_messageTextBox");
            _messageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _messageTextBox.Name = "_messageTextBox";
            _messageTextBox.ReadOnly = true;
            // 
            // _iconPanel
            // 
            _iconPanel.Controls.Add(_iconPictureBox);
            resources.ApplyResources(_iconPanel, "_iconPanel");
            _iconPanel.Name = "_iconPanel";
            // 
            // _iconPictureBox
            // 
            resources.ApplyResources(_iconPictureBox, "_iconPictureBox");
            _iconPictureBox.Name = "_iconPictureBox";
            _iconPictureBox.TabStop = false;
            // 
            // _buttonPanel
            // 
            _buttonPanel.Controls.Add(_detailsButton);
            _buttonPanel.Controls.Add(_quitButton);
            _buttonPanel.Controls.Add(_okButton);
            resources.ApplyResources(_buttonPanel, "_buttonPanel");
            _buttonPanel.Name = "_buttonPanel";
            // 
            // _detailsButton
            // 
            resources.ApplyResources(_detailsButton, "_detailsButton");
            _detailsButton.Name = "_detailsButton";
            _detailsButton.Position = UpDownButton.DropDownPosition.Left;
            _detailsButton.State = Ixritra.PM.Windows.Forms.UpDownButton.DropDownState.Down;
            _detailsButton.Click += new System.EventHandler(_detailsButton_Click);
            // 
            // _quitButton
            // 
            resources.ApplyResources(_quitButton, "_quitButton");
            _quitButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            _quitButton.Name = "_quitButton";
            _quitButton.Click += new System.EventHandler(_quitButton_Click);
            // 
            // _okButton
            // 
            resources.ApplyResources(_okButton, "_okButton");
            _okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            _okButton.Name = "_okButton";
            // 
            // _detailPanel
            // 
            _detailPanel.Controls.Add(_detailsTextBox);
            resources.ApplyResources(_detailPanel, "_detailPanel");
            _detailPanel.Name = "_detailPanel";
            // 
            // _detailsTextBox
            // 
            resources.ApplyResources(_detailsTextBox, "_detailsTextBox");
            _detailsTextBox.Name = "_detailsTextBox";
            _detailsTextBox.ReadOnly = true;
            // 
            // ErrorDetailMessageBox
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_detailPanel);
            Controls.Add(_topPanel);
            DoubleBuffered = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ErrorDetailMessageBox";
            ShowInTaskbar = false;
            Resize += new System.EventHandler(ErrorDetailMessageBox_Resize);
            Load += new System.EventHandler(ErrorDetailMessageBox_Load);
            _topPanel.ResumeLayout(false);
            _messagePanel.ResumeLayout(false);
            _messagePanel.PerformLayout();
            _iconPanel.ResumeLayout(false);
            ((ISupportInitialize)(_iconPictureBox)).EndInit();
            _buttonPanel.ResumeLayout(false);
            _detailPanel.ResumeLayout(false);
            _detailPanel.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
