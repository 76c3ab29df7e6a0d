using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using EvroLix.Forms.Colors;

namespace EvroLix.SpreadsheetDialogs.Common {
    /// <summary>
    /// Контрол, показывающий палитру цветов для этих самых цветов.
    /// Похож на представление палитры во всех окнах выбора цветов, но 
    /// вынесенный в самостоятельный контрол. Внешний вид опрелеяется 
    /// свойством ColorTable.
    /// </summary>
    public sealed class ColorPicker: Control {
        #region Constants
        /// <summary>
        /// Число цветов, которые умещаются в строку
        /// </summary>
        internal const int ColorItemsPerLine = 8;

        /// <summary>
        /// Количество отображаемых контролом цветов в палитре.
        /// </summary>
        internal const int ColorsCount = 64;

        #endregion
        #region Events

        /// <summary>
        /// Occurs when the value of the SelectionIndex property changed
        /// </summary>
        [Browsable(true), Description("Occurs when the value of the SelectionIndex property changed")]
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Occurs when color item is highlighted.
        /// </summary>
        [Browsable(true), Description("Occurs when color item is highlighted.")]
        public event EventHandler HighlightedIndexChanged;

        /// <summary>
        /// Occurs when keyboard navigation tries to leave the palette.
        /// </summary>
        [Browsable(true)]
        public event EventHandler<KeyEventArgs> LeavePickerBounds;

        #endregion

        #region Properties
        /// <summary>
        /// Provides set of colors which rendering in the Control.
        /// </summary>
        [DesignOnly(true)]
        [Browsable(false)]
        public IColorTable ColorTable {
            get {
                return _colorTable;
            }
            set {
                // Null is replaced by ColorTable.Empty, because OnPaint compares against Empty to
                // decide whether to draw only the cell frames.
                if(value != null)
                    _colorTable = value;
                else
                    _colorTable = EvroLix.Forms.Colors.ColorTable.Empty;
            }
        }

        /// <summary>
        /// Index from color that was last selected from Color Picker.
        /// </summary>
        public int SelectedIndex {
            get {
                return _selectedIndex;
            }
            set {
                // Setting the index in code moves the highlight with it but never raises
                // SelectedIndexChanged. Only a mouse click, Enter or Space does. The value is not
                // range-checked, and -1 means nothing is selected.
                if(_selectedIndex != value) {
                    _selectedIndex = value;
                    _highlightedIndex = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Index of color in palette which highlighted in last mouse move
        /// or keyboard keys handling.
        /// </summary>
        public int HighlightedIndex {
            get {
                return _highlightedIndex;
            }
            set {
                // Assigning this in code does not raise HighlightedIndexChanged.
                if(value != _highlightedIndex) {
                    _highlightedIndex = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Size of color item in Color picker
        /// </summary>
        [Browsable(true)]
        [Description("Size of color item in Color picker")]
        public Size ColorItemSize {
            get {
                return _colorItemSize;
            }
            set {
                if(_colorItemSize != value) {
                    _colorItemSize = value;
                    SetMinimumSize();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gap between color items
        /// </summary>
        [Browsable(true)]
        [Description("Gap between color items")]
        public int ItemsGap {
            get { return _itemsGap; }
            set {
                if(_itemsGap != value) {
                    _itemsGap = value;
                    SetMinimumSize();
                    Invalidate();
                }
            }
        }

        public Brush BackgroundBrush {
            get { return _brushBackground; }
        }

        public Pen SelectionBorderPen {
            get { return _selectionBorder; }
        }
        #endregion

        #region Private fields
        /// <summary>
        /// Provides set of colors which rendering in the Control.
        /// </summary>
        private IColorTable _colorTable = EvroLix.Forms.Colors.ColorTable.Empty;

        /// <summary>
        /// Index of color in palette which has been last selected by user.
        /// </summary>
        private int _selectedIndex = -1;

        /// <summary>
        /// Index of color in palette which is highlighted by mouse now.
        /// </summary>
        private int _highlightedIndex = -1;

        /// <summary>
        /// Represents size of logical rectangle which set color from
        /// Colors collection as background.
        /// </summary>
        private Size _colorItemSize = new Size(12, 12);

        /// <summary>
        /// Represents empty space between color items into Color Picker.
        /// </summary>
        private int _itemsGap = 6;

        /// <summary>
        /// Leftmost and topmost point of the first color item.
        /// </summary>
        private Point _leftTop = Point.Empty;

        /// <summary>
        /// Brush who filling true background for ColorPicker and some
        /// item of color table.
        /// </summary>
        private Brush _brushBackground;

        /// <summary>
        /// Brush who filling background for selecting item
        /// </summary>
        private readonly Brush _brushSelected;

        /// <summary>
        /// Brush who filling background for highlighted item
        /// (for mouse events)
        /// </summary>
        private readonly Brush _brushSelecting;

        /// <summary>
        /// Pen who separating items.
        /// </summary>
        private readonly Pen _penSeparator;

        /// <summary>
        /// Pen used for item what selected
        /// </summary>
        private readonly Pen _selectionBorder;

        #endregion
        #region Public methods
        public ColorPicker() {
            // User painting with double buffering lets OnPaint draw the whole control at once
            // without the flicker of a separate background erase.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            _brushBackground = new SolidBrush(BackColor);
            _penSeparator = new Pen(Color.FromArgb(0x84, 0x82, 0x84));
            if(VisualStyleInformation.IsSupportedByOS &&
                VisualStyleInformation.IsEnabledByUser) {
                _selectionBorder = new Pen(
                    VisualStyleInformation.TextControlBorder);
                _brushSelected = new SolidBrush(
                    Color.FromKnownColor(KnownColor.ControlDarkDark));
                _brushSelecting = new SolidBrush(
                    VisualStyleInformation.ControlHighlightHot);
            } else {
                _selectionBorder = new Pen(Color.FromArgb(0, 0, 132));
                _brushSelected = new SolidBrush(Color.FromArgb(0xBD, 0xC3,
                    0xD6));
                _brushSelecting = new SolidBrush(Color.FromArgb(0x9C, 0xA2,
                    0xD6));
            }

            // Setting MinimumSize here gives OnPaint and GetIndexFromPos a grid size before the
            // first paint.
            SetMinimumSize();
        }
        #endregion

        #region Private methods
        private void OnHighlightedIndexChanged() {
            if(HighlightedIndexChanged != null)
                HighlightedIndexChanged(this, EventArgs.Empty);
        }

        private void OnSelectedIndexChanged() {
            if(SelectedIndexChanged != null)
                SelectedIndexChanged(this, EventArgs.Empty);
        }

        private void OnLeavePickerBounds(Keys key) {
            if(LeavePickerBounds != null)
                LeavePickerBounds(this, new KeyEventArgs(key));
        }

        protected override void Dispose(bool disposing) {
            if(disposing) {
                _selectionBorder.Dispose();
                _brushSelected.Dispose();
                _brushSelecting.Dispose();
                _penSeparator.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnBackColorChanged(EventArgs e) {
            base.OnBackColorChanged(e);
            _brushBackground = new SolidBrush(BackColor);
        }

        protected override void OnPaint(PaintEventArgs e) {
            // The grid is centered in the control. With the defaults the minimum width is 145, so
            // a 165-pixel-wide control gives left = 10 + 3 = 13.
            int halfGap = (int)Math.Ceiling((double)_itemsGap / 2);
            int left = (Width - MinimumSize.Width) / 2 + halfGap;
            int top = (Height - MinimumSize.Height) / 2 + halfGap;
            Point currentItem = new Point(left, top);
            // The painted origin is stored because DrawSelection and GetIndexFromPos measure from
            // it, so hit-testing follows the last paint.
            _leftTop = new Point(left, top);

            e.Graphics.FillRectangle(_brushBackground, e.ClipRectangle);

            //if a color is selected, draw it with selection borders
            if(_selectedIndex != -1) {
                DrawSelection(e.Graphics, _selectedIndex, true);
            }

            //if a color is highlighted, draw it with highlight borders
            if(_highlightedIndex != -1) {
                DrawSelection(e.Graphics, _highlightedIndex, false);
            }

            // Draw grid
            if(_colorTable != EvroLix.Forms.Colors.ColorTable.Empty) {
                int index = 0;
                // The row count is ceil(64 / 8) = 8, and table brushes are requested for indexes 0
                // to 63 in row order.
                for(int y = 0; y < (int)Math.Ceiling((ColorsCount / (double)ColorItemsPerLine)); y++) {
                    currentItem.X = left;
                    for(int x = 0; x < ColorItemsPerLine; x++) {
                        e.Graphics.FillRectangle(
                            _colorTable.GetBrush(index),
                            currentItem.X, currentItem.Y,
                            _colorItemSize.Width, _colorItemSize.Height);
                        e.Graphics.DrawRectangle(_penSeparator,
                            currentItem.X, currentItem.Y,
                            _colorItemSize.Width, _colorItemSize.Height);
                        currentItem.X +=
                            _colorItemSize.Width + _itemsGap;
                        index++;
                    }
                    currentItem.Y +=
                        _colorItemSize.Height + _itemsGap;
                }
            } else {
                // когда ColorTable не задана, то выводятся только рамки ячеек
                for(int y = 0; y < (int)Math.Ceiling((ColorsCount / (double)ColorItemsPerLine)); y++) {
                    currentItem.X = left;
                    for(int x = 0; x < ColorItemsPerLine; x++) {
                        e.Graphics.DrawRectangle(_penSeparator,
                            currentItem.X, currentItem.Y,
                            _colorItemSize.Width, _colorItemSize.Height);
                        currentItem.X +=
                            _colorItemSize.Width + _itemsGap;
                    }
                    currentItem.Y +=
                        _colorItemSize.Height + _itemsGap;
                }
            }
        }

        /// <summary>
        /// Делает выделение цвета в палитре. Задаёт цвет и границу выделения.
        /// </summary>
        /// <param name="graphics">Поверхность для рисования.</param>
        /// <param name="index">Индекс выделяемого цвета.</param>
        /// <param name="selected">Является ли выбранным данный цвет.</param>
        private void DrawSelection(Graphics graphics, int index, bool selected) {
            // The frame reaches half a gap beyond the cell on each side. With 12-pixel cells and a
            // gap of 6, the stride is 18, so column 2 starts 36 pixels from the origin and its
            // frame spans 33 to 51.
            Rectangle rectangle = new Rectangle(
                _leftTop.X +
                    (_colorItemSize.Width + _itemsGap) * (index % ColorItemsPerLine)
                        - _itemsGap / 2,
                _leftTop.Y
                    + (_colorItemSize.Height + _itemsGap) * (index / ColorItemsPerLine)
                        - _itemsGap / 2,
                _colorItemSize.Width + _itemsGap,
                _colorItemSize.Height + _itemsGap);

            if(selected)
                graphics.FillRectangle(_brushSelected, rectangle);
            else
                graphics.FillRectangle(_brushSelecting, rectangle);

            graphics.DrawRectangle(_selectionBorder, rectangle);
        }

        private void SetMinimumSize() {
            int width = 0;
            int height = 0;
            // Both dimensions add one gap per cell plus one pixel. The height uses
            // ColorItemsPerLine as the row count, which matches the grid only while there are as
            // many rows as columns, as with 64 colors in rows of 8.
            width += _colorItemSize.Width * ColorItemsPerLine;
            width += _itemsGap * ColorItemsPerLine + 1;
            height += _colorItemSize.Height * ColorItemsPerLine;
            height += _itemsGap * ColorItemsPerLine + 1;
            MinimumSize = new Size(width, height);
        }

        /// <summary>
        /// Возвращает индекс в палитре цветов, вычисленный по переданным
        /// координатам.
        /// </summary>
        private int GetIndexFromPos(int x, int y) {
            // Points outside the grid give -1. Points inside a gap count as the cell to their left
            // or above. With the default stride of 18, an offset of (40, 20) gives column 2, row
            // 1, index 10.
            if(x >= _leftTop.X && x < _leftTop.X +
                MinimumSize.Width - 1 &&
                y >= _leftTop.Y && y < _leftTop.Y +
                MinimumSize.Height - 1) {
                return ((x - _leftTop.X) /
                    (_colorItemSize.Width + _itemsGap)) + ((y - _leftTop.Y)
                    / (_colorItemSize.Height + _itemsGap)) * ColorItemsPerLine;
            }
            return -1;
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            int index = GetIndexFromPos(e.X, e.Y);
            if(index != _highlightedIndex) {
                // When the pointer leaves the cells, the highlight falls back to the selected
                // color.
                if(index != -1)
                    _highlightedIndex = index;
                else
                    _highlightedIndex = _selectedIndex;
                Invalidate();
                OnHighlightedIndexChanged();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseClick(MouseEventArgs e) {
            // Taking focus on click lets the arrow keys reach ProcessCmdKey afterwards.
            Focus();
            int ind = GetIndexFromPos(e.X, e.Y);
            // Clicks off the cells, or on the color already selected, change nothing and raise no
            // event.
            if(ind != _selectedIndex && ind != -1) {
                _selectedIndex = ind;
                Invalidate();
                OnSelectedIndexChanged();
            }
            base.OnMouseClick(e);
        }

        protected override void OnMouseLeave(EventArgs e) {
            // The highlight returns to the selection without raising HighlightedIndexChanged.
            _highlightedIndex = _selectedIndex;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            // Arrow, Enter, Space, Home, End, PageUp and PageDown are handled here, before the
            // form's own key processing. Returning true keeps the form from using them for focus
            // movement or default buttons.
            if(ProcessKeyInternal(ref msg, keyData)) {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private bool ProcessKeyInternal(ref Message msg, Keys key) {
            int oldHighlighted = _highlightedIndex;
            switch(key) {
                // Left and Right move through the palette in reading order, so Right from the last
                // cell of a row goes to the first cell of the next row.
                case Keys.Left:
                    _highlightedIndex--;
                    // At an edge the highlight stays clamped and LeavePickerBounds is raised, so
                    // the host can move focus elsewhere. With nothing highlighted (-1), Left lands
                    // on 0 and also raises the event.
                    if(_highlightedIndex < 0) {
                        _highlightedIndex = 0;
                        OnLeavePickerBounds(key);
                    }
                    break;
                case Keys.Right:
                    _highlightedIndex++;
                    if(_highlightedIndex >= ColorPicker.ColorsCount) {
                        _highlightedIndex = ColorPicker.ColorsCount - 1;
                        OnLeavePickerBounds(key);
                    }
                    break;
                case Keys.Up:
                    _highlightedIndex -= ColorPicker.ColorItemsPerLine;
                    // Undoing the step keeps the column. Starting from -1, Up returns to -1 and
                    // raises LeavePickerBounds.
                    if(_highlightedIndex < 0) {
                        _highlightedIndex += ColorPicker.ColorItemsPerLine;
                        OnLeavePickerBounds(key);
                    }
                    break;
                case Keys.Down:
                    _highlightedIndex += ColorPicker.ColorItemsPerLine;
                    if(_highlightedIndex >= ColorPicker.ColorsCount) {
                        _highlightedIndex -= ColorPicker.ColorItemsPerLine;
                        OnLeavePickerBounds(key);
                    }
                    break;
                case Keys.Enter:
                    SelectHighlightedColor();
                    break;
                case Keys.Space:
                    SelectHighlightedColor();
                    break;
                case Keys.Home:
                    _highlightedIndex = 0;
                    break;
                case Keys.End:
                    _highlightedIndex = ColorPicker.ColorsCount - 1;
                    break;
                case Keys.PageUp:
                    _highlightedIndex = 0;
                    break;
                case Keys.PageDown:
                    _highlightedIndex = ColorPicker.ColorsCount - 1;
                    break;
                default:
                    return base.ProcessCmdKey(ref msg, key);
            }

            // The control always repaints, but the event is raised only when the index actually
            // moved.
            Invalidate();
            if(_highlightedIndex != oldHighlighted)
                OnHighlightedIndexChanged();
            return true;
        }

        private void SelectHighlightedColor() {
            // If nothing is highlighted, this sets the selection to -1. The caller repaints.
            if(_highlightedIndex != _selectedIndex) {
                _selectedIndex = _highlightedIndex;
                OnSelectedIndexChanged();
            }
        }
        #endregion
    }
}
