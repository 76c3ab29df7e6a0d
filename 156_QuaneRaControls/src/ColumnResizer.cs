/*
 * Lets the user drag column borders to resize columns, in the header and optionally in the client
 * area. A left press picks the column whose border is under the pointer and captures the mouse on
 * the header or on the view. Each move shows the split cursor over a border; while dragging, it
 * passes the absolute X and the change in X since the previous move to the view's ResizeColumns.
 * Releasing the button clears the column and the capture.
 */
namespace QuaneRaControls
{
    using System.Drawing;
    using System.Windows.Forms;

    internal class ColumnResizer
    {
        private readonly ListViewBox _view;
        private HeaderControl _header;

        private ColumnNode _resizeColumn;
        private bool _leftMouseIsDown;
        private Point _oldMousePos;

        public ColumnResizer(ListViewBox view)
        {
            _view = view;
        }

        /// <summary>
        /// Fetched from the view on first read and then cached; the setter replaces the cached
        /// header.
        /// </summary>
        internal HeaderControl Header
        {
            private get
            {
                return _header ?? (_header = _view.HeaderControl);
            }

            set
            {
                _header = value;
            }
        }

        /// <summary>
        /// Height of the band where a border can be grabbed: the header's height, plus the working
        /// area's height when client-area sizing is on.
        /// </summary>
        private int ResizingHeight
        {
            get
            {
                int res = (Header != null) ? _header.Height : 0;

                if (_view.ClientAreaColumnSizing)
                {
                    res += _view.WorkingRectangle.Height;
                }
                
                return res;
            }
        }

        public bool IsResizing
        {
            get
            {
                return (_resizeColumn != null);
            }
        }

        private Cursor Cursor
        {
            set
            {
                _view.Cursor = value;
                if (Header != null)
                {
                    _header.Cursor = value;
                }
            }
        }

        public void HandleMouseDown(MouseButtons button, Point mousePos)
        {
            if (button == MouseButtons.Left)
            {
                _leftMouseIsDown = true;

                _resizeColumn = _view.VColumns.GetResizeColumn(mousePos, ResizingHeight);
                Capture(true, mousePos);
            }
        }

        public void HandleMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _leftMouseIsDown = false;
                _resizeColumn = null;

                Capture(false, Point.Empty);
            }
        }

        public void HandleMouseMove(Point mousePos)
        {
            if (_resizeColumn != null
                || _view.VColumns.GetResizeColumn(mousePos, ResizingHeight) != null)
            {
                Cursor = Cursors.VSplit;
            }
            else if (Cursor.Current == Cursors.VSplit)
            {
                Cursor = Cursors.Default;
            }

            if (_leftMouseIsDown && (_resizeColumn != null))
            {
                _view.ResizeColumns(_resizeColumn, mousePos.X, mousePos.X - _oldMousePos.X);
            }

            // Stored on every move, dragging or not, so the first drag step is measured from the
            // last position seen.
            _oldMousePos = mousePos;
        }

        private void Capture(bool activate, Point mousePoint)
        {
            if (activate)
            {
                // A press below the top of the working area, or any press when there is no header,
                // captures the view; a press higher up captures the header.
                if ((Header == null) || (_view.WorkingRectangle.Top < mousePoint.Y))
                {
                    _view.Capture = true;
                }
                else
                {
                    _header.Capture = true;
                }
            }
            else
            {
                _view.Capture = false;
                if (Header != null)
                    _header.Capture = false;
            }
        }
    }
}
