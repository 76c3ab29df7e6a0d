using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls
{
    /// <summary>
    /// Internal custom class used for editing labels.
    /// </summary>
    internal sealed class SubTextBox : TextBox
    {
        #region Public Events.

        /// <summary>
        /// Event raised when editing of the item is done (successfully or not).
        /// </summary>
        public event ListControlSubTextEndEditingEventHandler EndEditing;

        #endregion
        #region Fields

        private readonly ListViewTree _view;
        private int _maxWidth;
        private int _minWidth;
        /// <summary>
        /// Fixed width makes OnTextChanged keep the current Width, so MinWidth and MaxWidth are
        /// ignored while it is set.
        /// </summary>
        private bool _isFixedWidth;
        private int _letterWidth;
        /// <summary>
        /// Set only by Return or Tab and cleared by Escape, StartNewEdit and becoming visible;
        /// decides whether losing focus commits or cancels.
        /// </summary>
        private bool _wantToChange;
        /// <summary>
        /// While true, WndProc drops message 0x8 so the box is not torn down in the middle of
        /// raising EndEditing or querying the view.
        /// </summary>
        private bool _processingEvent;

        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SubTextBox class.
        /// </summary>
        /// <param name="view">Owning ListViewTree.</param>
        public SubTextBox(ListViewTree view)
        {
            // Keep reference to parent
            _view = view;

            // Calc size of letter M
            _letterWidth = (int)CreateGraphics().MeasureString("M", Font).Width;

            // Default to not fixed width
            _isFixedWidth = false;

            // Adjust min and max widths
            _minWidth = 2 * _letterWidth;
            // Starting bounds from the measured "M": if it measures 10 pixels wide, the box grows
            // between 20 and 40 pixels until a caller resets them.
            _maxWidth = 4 * _letterWidth;
            _wantToChange = false;

            // Startup values
            BorderStyle = BorderStyle.FixedSingle;
            Multiline = false;
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets and sets the minimum width for editing panel.
        /// </summary>
        public int MinWidth
        {
            get { return _minWidth; }
            set { _minWidth = value; }
        }

        /// <summary>
        /// Gets and sets the maximum width for editing panel.
        /// </summary>
        public int MaxWidth
        {
            get { return _maxWidth; }
            set { _maxWidth = value; }
        }

        /// <summary>
        /// Gets and sets a value indicating if text box has fixed width.
        /// </summary>
        public bool IsFixedWidth
        {
            get { return _isFixedWidth; }
            set { _isFixedWidth = value; }
        }

        #endregion
        #region Protected Methods

        protected override void WndProc(ref Message msg)
        {
            // A hidden box can still get queued key messages; swallowing Return and Escape here
            // keeps them from ending an edit that is not active.
            if (!Visible)
            {
                // Never allow return or escape to have any impact if not visible 
                if ((msg.Msg == 0x101) || (msg.Msg == 0x102))
                {
                    // WM_KEYUP = 0x101; WM_CHAR = 0x102;
                    if (((int)msg.WParam == 0x0d) || ((int)msg.WParam == 0x1b))
                    {
                        // VK_RTRN = 0x0d; VK_ESC = 0x1b;
                        msg.Result = new IntPtr(0);
                        return;
                    }
                }
            }

            // When raising the EndEditing event do not allow destruction of control
            if (_processingEvent && (msg.Msg == 0x8))
                return;
            
            // The 0x87 result is OR-ed in after the base call so the flags the base handler
            // returned are kept.
            base.WndProc(ref msg);

            // Include standard key inputs
            if (msg.Msg == 0x0087)
            {
                // Include Esc, Return and Tab as being standard keys
                msg.Result = new IntPtr(0x0005 | msg.Result.ToInt32());
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Intercept certain keys before they reach base control
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    // Call back to parent that editing has ended
                    _wantToChange = false;
                    OnEndEditing(Keys.Escape);
                    break;
                case Keys.Tab:
                case Keys.Return:
                    // Call back to parent that editing has ended
                    _wantToChange = true;
                    // Tab is reported as Return, so the handler sees a commit and cannot tell the
                    // two keys apart.
                    OnEndEditing(Keys.Return);
                    break;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (Visible)
            {
                // Clear flag about if change will be accepted
                _wantToChange = false;
                
                // Ensure control is not capturing input
                Capture = false;
            }
            
            // Ensure parent is seen to have focus
            _view.Focus();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Alt combinations are left to the base class so menu mnemonics still work while
            // editing.
            if ((keyData & Keys.Alt) == 0)
            {
                if ((keyData & Keys.KeyCode) == Keys.Return)
                    return true;

                if ((keyData & Keys.KeyCode) == Keys.Escape)
                    return true;

                if ((keyData & Keys.KeyCode) == Keys.Tab)
                    return true;
            }

            // Pass onto base implementation
            return base.IsInputKey(keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only pass onto base class if clicking inside client area
            if ((e.X >= 0) && (e.X <= Width) && (e.Y >= 0) && (e.Y <= Height))
                base.OnMouseDown(e);
            else
                OnEndEditing(IsNodeChangeValid() ? Keys.Return : Keys.Escape);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // Indicate that we are capturing input
            Capture = true;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // We will only accept a change if we requested or history supports it
            bool accepted = true;
            // With no Return or Tab pending, focus loss is treated as a cancel without asking the
            // view.
            if (_wantToChange)
                accepted = IsNodeChangeValid();

            // Should we accept change?
            if (accepted)
            {
                // Call back to parent that editing has ended
                OnEndEditing(_wantToChange ? Keys.Return : Keys.Escape);

                // If the correct node was selected then continue with base processing
                if (_view.NodeChangeValid)
                    base.OnLostFocus(e);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            // Ensure control is not capturing input
            Capture = false;

            // Ignore losing focus, if validation failed - the return key handler
            // will deal with cancelling the processing - we need to remain in edit
            // mode. This is to fix a bug, where the focus was changing during
            // validation causing the node to change before the control.Validated
            // event happened.
            if (_wantToChange && !IsNodeChangeValid())
                return;

            base.OnLeave(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // Ignore if we have not been initialized properly yet.
            if (string.IsNullOrEmpty(Text))
                return;

            // Add an extra char spacing to measure width
            var ret = (int)CreateGraphics().MeasureString(Text, Font).Width;
            // One extra letter width leaves room for the caret; text measuring 50 with a 10 pixel
            // letter gives 60, then clamped to the min and max widths.
            ret += _letterWidth;

            // Find the new width required
            var width = IsFixedWidth ? Width : Math.Min(Math.Max(_minWidth, ret), _maxWidth);
            Size = new Size(width, Size.Height);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            // Recalculate the width of a letter M
            _letterWidth = (int)CreateGraphics().MeasureString("M", Font).Width;
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Called before a new label edit process is started.
        /// </summary>
        public void StartNewEdit()
        {
            // Indicate no decision made whether to allow exit
            _wantToChange = false;

            // Indicate no raising of an event in progress
            _processingEvent = false;
        }

        #endregion
        #region Private Methods
        private bool IsNodeChangeValid()
        {
            bool valid;

            // Ignore request to destroy this control
            _processingEvent = true;

            // Do we have a valid state to change?
            valid = _view.NodeChangeValid;

            // Entering the editor is not 'undoable', so its safe to reset
            // the flag here to allow control to be destroyed
            _processingEvent = false;
            return valid;
        }

        private void OnEndEditing(Keys key)
        {
            // Ensure control is not capturing input
            Capture = false;

            // Should we allow the operation to proceed?
            if (EndEditing != null)
            {
                // Tell the view not to try and kill control as we might need it,
                // especialy if we are trying to move away from the control!!!
                _processingEvent = true;
                // The flag is not restored if a handler throws, which leaves message 0x8 blocked.
                EndEditing(key);
                _processingEvent = false;
            }
        }
        #endregion

        /// <summary>
        /// Expose the protected style members so the owning view can configure the box.
        /// </summary>
        public void SetStyle(ControlStyles flag, bool value) => base.SetStyle(flag, value);
        public void UpdateStyles() => base.UpdateStyles();
    }
}
