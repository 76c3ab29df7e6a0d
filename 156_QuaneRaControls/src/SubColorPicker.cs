/*
 * Borderless topmost popup with a grid of colour swatches and a More Colors button, used to pick a
 * colour while a tree cell is being edited. Sizing chooses the column count from the number of
 * colours and fits the form to the grid. Releasing the mouse takes the hovered swatch, or the
 * colour chosen in a dialog opened from the button; it then ends editing with Enter and closes.
 * Colors must be set before the form is sized or painted, because both read it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace QuaneRaControls
{
    /// <summary>
    /// Summary description for SubColorPicker.
    /// </summary>
    internal class SubColorPicker : Form
    {
        /// <summary>
        /// Each swatch is 10 pixels square on an 18-pixel pitch, and the grid starts 8 pixels in
        /// from the top-left corner.
        /// </summary>
        private const int SizeButton = 10;
        private const int Distance = 8;

        private readonly ListViewTree _view;

        readonly Font textFont = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
        readonly SolidBrush bgroundSolidBrush = SystemBrushes.Window as SolidBrush;
        readonly Pen bgroundPen = new Pen(new SolidBrush(Color.Gray), 2);
        readonly SolidBrush selectionBrush = new SolidBrush(Color.FromArgb(70, 255, 210, 125));
        readonly SolidBrush pressedBrush = new SolidBrush(Color.FromArgb(70, 255, 128, 62));

        private Color[] _colors;
        /// <summary>
        /// -1 means no swatch is hovered.
        /// </summary>
        private int _selectedIndexColor = -1;
        private Color _selectedColor = Color.Empty;

        /// <summary>
        /// Reset in OnSizeChanged from the number of colours.
        /// </summary>
        private int _numColumns = 10;

        private bool _selectMoreBtn;

        private bool _pressedMouse;

        private ColorDialog _colorDlg;

        public SubColorPicker(ListViewTree view)
        {
            if (view == null)
                throw new NullReferenceException();

            _view = view;

            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;

            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        internal Color[] Colors
        {
            get { return _colors; }
            set { _colors = value; }
        }

        internal Color SelectedColor
        {
            get { return _selectedColor; }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            pe.Graphics.FillRectangle(bgroundSolidBrush, this.ClientRectangle);
            pe.Graphics.DrawRectangle(bgroundPen, this.ClientRectangle);

            DrawColorGrid(pe.Graphics);
        }

        private void DrawColorGrid(Graphics g)
        {
            Rectangle rect = new Rectangle(Distance, Distance, SizeButton, SizeButton);
            
            int countColumns = 0;
            
            int index = 0;
            foreach (Color color in _colors)
            {
                if (_selectedIndexColor == index)
                {
                    Rectangle focusRect = rect;
                    // Inflated by 4 on each side, the highlight is 18 by 18, the full pitch of one
                    // swatch.
                    focusRect.Inflate(4, 4);

                    g.FillRectangle((_pressedMouse) ? pressedBrush : selectionBrush, focusRect);
                    g.DrawRectangle(SystemPens.Highlight, focusRect);
                }  
              
                g.FillRectangle(new SolidBrush(color), rect);
                g.DrawRectangle(new Pen(new SolidBrush(Color.Gray), 1), rect);

                rect.X += 18;

                countColumns++;
                if (countColumns >= _numColumns)
                {
                    countColumns = 0;
                    rect.X = Distance;
                    rect.Y += 18;
                }

                index++;
            }

            // The More Colors button spans the width less 10 pixels and is 20 high, starting 25
            // pixels above the bottom edge; IsInMoreButton uses the same rectangle.
            Rectangle rectMore = new Rectangle(ClientRectangle.Left + Distance - 3, ClientRectangle.Bottom - 25,
                                               ClientRectangle.Width - SizeButton, 20);

            if (_selectMoreBtn)
            {
                g.FillRectangle((_pressedMouse) ? pressedBrush : selectionBrush, rectMore);
                g.DrawRectangle(SystemPens.Highlight, rectMore);
            }

            SizeF sizeText = g.MeasureString("More Colors...", textFont);
            // Centres the label in the button, one pixel below exact centre.
            g.DrawString("More Colors...", textFont, SystemBrushes.WindowText, rectMore.X + (rectMore.Width - sizeText.Width) / 2, rectMore.Y + (rectMore.Height - sizeText.Height) /2 + 1);
       }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            
            _pressedMouse = true;
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            
            _pressedMouse = false;
            
            // A hovered swatch takes priority; the button is tested only when no swatch is
            // hovered, and a release anywhere else does nothing.
            if (_selectedIndexColor != -1)
            {
                _selectedColor = _colors[_selectedIndexColor];
                
                _view.HideEditingSubControl(Keys.Enter);
                
                this.Close();
            }
            else if (IsInMoreButton(new Point(e.X, e.Y)))
            {
                // While the dialog is open, _colorDlg is non-null, which makes OnDeactivate ignore
                // the loss of focus.
                _colorDlg = new ColorDialog();
                if (_colorDlg.ShowDialog() == DialogResult.OK)
                {
                    _selectedColor = _colorDlg.Color;
                    
                    _view.HideEditingSubControl(Keys.Enter);

                    this.Close();
                }
                else
                {
                    // Cancelling clears the dialog so that losing focus counts again, and removes
                    // the button highlight.
                    _colorDlg = null;

                    _selectMoreBtn = false;
                    this.Invalidate();
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            
            Point pt = new Point(e.X, e.Y);
            // Hovering the button clears the swatch index, so a release there cannot also pick a
            // swatch.
            if (IsInMoreButton(pt))
            {
                _selectMoreBtn = true;
                _selectedIndexColor = -1;
            }
            else
            {
                _selectMoreBtn = false;
                _selectedIndexColor = GetColorIndexByPoint(pt);
            }

            this.Invalidate();
        }
   
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged (e);

            int countColor = _colors.GetLength(0);
            // Under 10 colours they share one row, over 60 get 10 columns, and any count in
            // between gets 5. Example: 24 colours give 5 columns and 5 rows (4 full rows plus a
            // partial one), so the form is 5*18+8 = 98 wide and 5*18+35 = 125 high, leaving room
            // below the grid for the button.
            if (countColor < 10)
            {
                _numColumns = countColor;
            }
            else if (countColor > 60)
            {
                _numColumns = 10;
            }
            else
            {
                _numColumns = 5;
            }

            int numRows = countColor / _numColumns;
            if ((countColor % _numColumns) > 0)
            {
                numRows++;
            }

            this.Size = new System.Drawing.Size(_numColumns * 18 + 8, numRows * 18 + 35);
        }

        /// <summary>
        /// Losing focus counts as Escape, so editing ends without a new colour. Focus lost to the
        /// colour dialog does not count; the dialog's choice ends the editing.
        /// </summary>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (_colorDlg != null)
                return;
            this.Hide();

            _view.HideEditingSubControl(Keys.Escape);
        }

        /// <summary>
        /// Maps a point to a swatch using 18-pixel cells that start 4 pixels in, so the gap around
        /// a swatch counts as part of it. Example with 5 columns: (30, 25) gives row 21/18 = 1 and
        /// column 26/18 = 1, so index 6. Points left of 4, right of width minus 4, or above 4 give
        /// -1, as does an index past the last colour.
        /// </summary>
        private int GetColorIndexByPoint(Point pt)
        {         
            if (pt.X < Distance/2 || pt.X > ClientRectangle.Width - Distance/2)
                return -1;

            if (pt.Y < Distance/2)
                return -1;

            int row = (pt.Y - Distance/2)/18;
            int column = (pt.X - Distance/2)/18;

            int index = (row * _numColumns) + column;

            if (index >= _colors.GetLength(0))
                return -1;

            return index;
        }

        private bool IsInMoreButton(Point pt)
        {
            Rectangle rect = new Rectangle(ClientRectangle.Left + Distance - 3, ClientRectangle.Bottom - 25,
                                           ClientRectangle.Width - SizeButton, 20);

            if (rect.Contains(pt))
                return true;

            return false;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SubColorPicker
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubColorPicker";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
