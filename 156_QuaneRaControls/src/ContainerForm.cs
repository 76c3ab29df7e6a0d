using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using QuaneRaControls.Common;

namespace QuaneRaControls
{
    /// <summary>
    /// Parent form of special type for Popup window of ListViewCombo class.
    /// </summary>
    sealed class ContainerForm : Form
    {
        #region Fields/Property

        private readonly PopupListView _view;
        private readonly ListViewCombo _parentView;
        private bool _wasShown;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of the ContainerForm class.
        /// </summary>
        /// <param name="parentView"></param>
        public ContainerForm(ListViewCombo parentView)
        {
            // Borderless, no taskbar entry and not selectable, so the popup behaves like a
            // drop-down and leaves focus handling to the combo.
            _parentView = parentView;
            
            MinimumSize = Size.Empty;
            Size = Size.Empty;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            // Manual start position lets the combo place the popup itself, with UpdatePosition
            // keeping it on screen.
            StartPosition = FormStartPosition.Manual;
            TabStop = false;
            SetStyle(ControlStyles.Selectable, false);

            // The popup list reads the combo's document and copies its icon and scroll bar
            // settings when created; later changes must go through the setters below.
            _view = new PopupListView(parentView.UsedDocument as ListDocBase);
            _view.ShowNodeIcon = parentView.ShowNodeIcon;
            _view.VerticalScrollBar = parentView.VerticalScrollBar;

            Controls.Add(_view);
        }
        #endregion

        #region Popup Handlers
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Ensure Form has correct parent window to avoid
                // situation where Form is on top of other applications.
                // Correct parent is main process window.
                cp.Parent = GetMainAppWindow();
                return cp;
            }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            // If something selected by mouse, close dropdown and assign selection,
            // otherwise cancel selection and close dropdown.
            ClosePopup(!_view.PerformSelection());
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Notifies the combo that the drop-down opened and was not cancelled.
            _parentView.OnDropDownChanged(
                new ListControlDropDownEventArgs(true, false));
            _wasShown = true;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // Focus goes to the list before its selection is initialised, every time the popup
                // becomes visible.
                _view.Select();
                _view.InitSelection();
                // Shown fires only once, so later openings notify the combo here.
                if (_wasShown)
                    _parentView.OnDropDownChanged(
                        new ListControlDropDownEventArgs(true, false));
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Update dropdown window position. 
        /// </summary>
        public void UpdatePosition()
        {
            Point pLoc = Location;
            Rectangle screenBounds;

            // With several monitors the work area is taken from the screen under the popup's right
            // side, about 5 pixels inside the combo width.
            if (Screen.AllScreens.Length == 1)
            {
                // Single-screen mode, get work area of main screen.
                screenBounds = Screen.PrimaryScreen.WorkingArea;
            }
            else
            {
                // Multi-screen mode get work area of screen, where dropdown appear.
                checked
                {
                    screenBounds = Screen.GetWorkingArea(
                        new Point(pLoc.X + _parentView.Width - 5, pLoc.Y));
                }
            }

            // Adjust dropdown window position that it stay inside screen bounds.
            checked
            {
                // Keeps a 1 pixel gap from the work area edge. For example, with Right 1920, Width
                // 200 and X 1800, X becomes 1719.
                if (pLoc.X < screenBounds.Left)
                    pLoc.X = screenBounds.Left + 1;
                else if (pLoc.X + Width > screenBounds.Right)
                    pLoc.X = screenBounds.Right - Width - 1;
                if (pLoc.Y < screenBounds.Top)
                    pLoc.Y = screenBounds.Top + 1;
                else if (pLoc.Y + Height > screenBounds.Bottom)
                    pLoc.Y = pLoc.Y - _parentView.Height - Height;
            }

            Location = pLoc;
        }

        /// <summary>
        /// Close dropdown.
        /// </summary>
        /// <param name="cancelled">Whether selection should be reverted.</param>
        public void ClosePopup(bool cancelled)
        {
            // The combo is told first, then highlight and focus go back to it before the popup
            // hides.
            _parentView.OnDropDownChanged(
                new ListControlDropDownEventArgs(false, cancelled));

            _parentView.Highlight = false;
            _parentView.Focus();
            Hide();
        }

        #endregion

        #region Internal Property

        /// <summary>
        /// Dropdown view. 
        /// </summary>
        internal ListViewBase PopupView
        {
            get { return _view; }
        }
        /// <summary>
        /// Parent view.
        /// </summary>
        internal ListViewCombo ParentView
        {
            get { return _parentView; }
        }

        internal bool ShowNodeIcon
        {
            get { return _view.ShowNodeIcon; }
            set { _view.ShowNodeIcon = value; }
        }

        internal bool VerticalScrollBar
        {
            get { return _view.VerticalScrollBar; }
            set { _view.VerticalScrollBar = value; }
        }

        #endregion

        /// <summary>
        /// Support to main Application window procedures.
        /// </summary>
        private static IntPtr GetMainAppWindow()
        {
            IntPtr hWnd = IntPtr.Zero;

            // Try to use simple way.
            try
            {
                hWnd = Process.GetCurrentProcess().MainWindowHandle;
            }
            catch (Exception)
            {
            }

            // With managed code it can be a problem to determine MainWindowHandle.
            // So for that case use more complex method with enmerate all windows. 
            if (hWnd == IntPtr.Zero)
            {
                try
                {
                    IntPtr hPrevWnd = IntPtr.Zero;

                    // Loop through windows and look for those who owned
                    // by current process and select the last one found.
                    do
                    {
                        hPrevWnd = WinApi.FindWindowEx(IntPtr.Zero, hPrevWnd, null, null);
                        int pid;
                        WinApi.GetWindowThreadProcessId(hPrevWnd, out pid);
                        if (pid == Process.GetCurrentProcess().Id)
                            hWnd = hPrevWnd;
                    } while (hPrevWnd != IntPtr.Zero);
                }
                catch (Exception)
                {
                }
            }

            return hWnd;
        }
    }
}
