/*
 * Shows a single centered text item that can be hovered and selected, with an optional colored
 * square at its left. It is selected by a delayed mouse click or by Enter or Space. Mouse enter
 * and leave drive the highlighted state. A click starts a timer, and the selection is applied only
 * on the second tick, after which SelectionChanged is raised. Painting combines the selected and
 * highlighted flags into four looks, using brushes chosen in the constructor according to whether
 * visual styles are active.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace EvroLix.SpreadsheetDialogs.Common
{
    public class TextSelection : Control
    {
        #region Fields
        /// <summary>
        /// Windows key-down message, matched in ProcessKeyPreview before the virtual key is read
        /// from WParam.
        /// </summary>
        private const int WmKeyDown = 0x100;

        private string _text = string.Empty;

        private EventHandler _mSelectionChanged;
        
        private EventHandler _mItemHighlighted;
        
        private Boolean _selected;
        
        private Boolean _highlighted;
        
        private readonly Timer _timer;
        
        /// <summary>
        /// Set by the first timer tick after a click and checked by the next tick. A new click
        /// resets it, which restarts the two-tick delay.
        /// </summary>
        private Boolean _click;

        /// <summary>
        /// Color.Empty means no color square is painted.
        /// </summary>
        private Color _customColor = Color.Empty;
        private Size _colorItemSize = new Size(12, 12);
        #endregion

        #region Constructors and destructors
        public TextSelection()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);

            BrushBackground = new SolidBrush(BackColor);
            BrushText = new SolidBrush(SystemColors.WindowText);
            BrushActiveText = new SolidBrush(SystemColors.HighlightText);
            PenSeparator = new Pen(Color.FromArgb(132, 130, 132));

            // With visual styles on, the border and hover colors follow the current theme;
            // otherwise fixed colors are used.
            if (VisualStyleInformation.IsSupportedByOS && VisualStyleInformation.IsEnabledByUser)
            {
                SelectionBorder = new Pen(VisualStyleInformation.TextControlBorder);
                BrushSelected = new SolidBrush(Color.FromKnownColor(KnownColor.ControlDarkDark));
                BrushSelecting = new SolidBrush(VisualStyleInformation.ControlHighlightHot);
            }
            else
            {
                SelectionBorder = new Pen(Color.FromArgb(0, 0, 132));
                BrushSelected = new SolidBrush(Color.FromArgb(189, 195, 214));
                BrushSelecting = new SolidBrush(Color.FromArgb(156, 162, 214));
            }
            // Starts disabled and is started only from OnMouseClick. With a 100 ms interval, the
            // selection follows a click after two ticks, about 200 ms.
            _timer = new Timer();
            _timer.Enabled = false;
            _timer.Interval = 100;
            _timer.Tick += OnTimerTick;
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the the Selected property changed.
        /// </summary>
        /// <seealso cref="Selected"/>
        [Browsable(true)]
        [Description("Occurs when the the Selected property changed")]
        public event EventHandler SelectionChanged
        {
            add { _mSelectionChanged += value; }
            remove { _mSelectionChanged -= value; }
        }

        [Browsable(true)]
        public event EventHandler ItemHighlighted
        {
            add { _mItemHighlighted += value; }
            remove { _mItemHighlighted -= value; }
        }
        #endregion

        #region Properties
        [Browsable(true)]
        [Description("The text associated with the control")]
        public string SelectionText
        {
            get { return _text; }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    Invalidate();
                }
            }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (_selected != value)
                {
                    _selected = value;
                    Invalidate();
                }
            }
        }

        public bool Highlighted
        {
            get { return _highlighted; }
            set
            {
                if (_highlighted != value)
                {
                    _highlighted = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Custom color.
        /// </summary>
        [Browsable(true)]
        [Description("Custom color")]
        public Color CustomColor
        {
            get { return _customColor; }
            set
            {
                if (_customColor != value)
                {
                    _customColor = value;
                    // A new brush is made for each distinct color, so painting uses the latest
                    // value.
                    BrushCustomColor = new SolidBrush(_customColor);
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Size of color item.
        /// </summary>
        [Browsable(true)]
        [Description("Size of color item.")]
        public Size ColorItemSize
        {
            get { return _colorItemSize; }
            set
            {
                if (_colorItemSize != value)
                {
                    _colorItemSize = value;
                    // The square's position depends on its size, so the position is recalculated
                    // before repainting.
                    UpdateCustomColorPos();
                    Invalidate();
                }
            }
        }

        public Brush BrushBackground { get; set; }

        protected Pen SelectionBorder { get; set; }

        protected Brush BrushCustomColor { get; set; }

        protected Pen PenSeparator { get; set; }

        protected Rectangle ColorRectangle { get; set; }

        private Brush BrushSelected { get; set; }

        private Brush BrushSelecting { get; set; }

        private Brush BrushText { get; set; }

        private Brush BrushActiveText { get; set; }
        #endregion

        #region Public methods
        protected void OnItemHighlighted()
        {
            if (_mItemHighlighted != null)
                _mItemHighlighted(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SelectionBorder.Dispose();
                BrushSelected.Dispose();
                BrushSelecting.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            BrushBackground = new SolidBrush(BackColor);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Text is centered in the control: a width of 100 and a measured text width of 40 give
            // x = 30.
            var textSize = e.Graphics.MeasureString(_text, Font);
            var x = (int) Math.Round((Bounds.Width - textSize.Width)/2);
            var y = (int) Math.Round((Bounds.Height - textSize.Height)/2);

            // Clears the area being repainted before the frame and text are drawn on it.
            e.Graphics.FillRectangle(BrushBackground, e.ClipRectangle);

            // One pixel smaller than the client area because DrawRectangle covers width plus one
            // pixels; this keeps the border inside the control.
            var rect = new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);

            // Selected and highlighted uses the hover fill with highlight text; selected alone
            // uses the darker selected fill. Highlighted alone uses the hover fill with normal
            // text, and neither state draws only the text. Every filled case also gets the border.
            if (Selected)
            {
                if (_highlighted)
                {
                    e.Graphics.FillRectangle(BrushSelecting, rect);
                    e.Graphics.DrawRectangle(SelectionBorder, rect);
                    e.Graphics.DrawString(_text, Font, BrushActiveText, x, y);
                }
                else
                {
                    e.Graphics.FillRectangle(BrushSelected, rect);
                    e.Graphics.DrawRectangle(SelectionBorder, rect);
                    e.Graphics.DrawString(_text, Font, BrushText, x, y);
                }
            }
            else if (_highlighted)
            {
                e.Graphics.FillRectangle(BrushSelecting, rect);
                e.Graphics.DrawRectangle(SelectionBorder, rect);
                e.Graphics.DrawString(_text, Font, BrushText, x, y);
            }
            else
            {
                e.Graphics.DrawString(_text, Font, BrushText, x, y);
            }
            // Custom color area.
            if (_customColor != Color.Empty)
            {
                e.Graphics.FillRectangle(BrushCustomColor, ColorRectangle);
                e.Graphics.DrawRectangle(PenSeparator, ColorRectangle);
            }

            if (Focused && ShowFocusCues)
                ControlPaint.DrawFocusRectangle(e.Graphics, e.ClipRectangle);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateCustomColorPos();
        }

        protected void OnSelectionChanged()
        {
            if (_mSelectionChanged != null)
                _mSelectionChanged(this, EventArgs.Empty);
        }

        protected void UpdateCustomColorPos()
        {
            // The square sits 10 pixels from the left and is centered vertically, rounding up: a
            // height of 25 and an item height of 12 give a top of 7.
            ColorRectangle = new Rectangle(10, (int) Math.Ceiling((Height - _colorItemSize.Height)/2.0),
                                           _colorItemSize.Width, _colorItemSize.Height);
        }

        /// <summary>
        /// The click is not acted on here; resetting the flag and starting the timer defers
        /// PerformClick by two ticks.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            _click = false;
            base.OnMouseClick(e);
            _timer.Start();
        }

        /// <summary>
        /// The first tick after a click only sets the flag; the second stops the timer and performs
        /// the click.
        /// </summary>
        private void OnTimerTick(Object sender, EventArgs e)
        {
            if (_click)
            {
                _timer.Stop();
                PerformClick();
                _click = false;
                return;
            }
            _click = true;
        }

        /// <summary>
        /// Does nothing when the item is already selected, so repeated clicks raise
        /// SelectionChanged once. It also moves focus to the control, which SelectItem does not do.
        /// </summary>
        protected void PerformClick()
        {
            if (Selected == false)
            {
                Selected = true;
                Select();
                OnSelectionChanged();
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _highlighted = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Hovering enables Enter and Space selection in ProcessKeyInternal and raises
        /// ItemHighlighted; leaving clears the flag without raising an event.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            _highlighted = true;
            Invalidate();
            OnItemHighlighted();
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// The WParam of a key-down message carries only the virtual key, so modifier keys are not
        /// part of the Keys value here.
        /// </summary>
        protected override Boolean ProcessKeyPreview(ref Message m)
        {
            if (m.Msg == WmKeyDown)
            {
                var keys = (Keys) (int) m.WParam;
                if (ProcessKeyInternal(ref m, keys))
                {
                    return true;
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// keyData here includes modifier flags, so Shift+Enter or Ctrl+Space do not match the
        /// plain Enter or Space cases.
        /// </summary>
        protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (ProcessKeyInternal(ref msg, keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Keys act only while the mouse is over the control. Enter and Space select at once,
        /// without the click timer, and report the key as handled.
        /// </summary>
        protected Boolean ProcessKeyInternal(ref Message msg, Keys keyData)
        {
            if (_highlighted)
            {
                switch (keyData)
                {
                    case Keys.Enter:
                        SelectItem();
                        return true;

                    case Keys.Space:
                        SelectItem();
                        return true;

                    default:
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Works like PerformClick but does not move focus. Neither method clears Selected, which
        /// goes back to false only through the Selected setter.
        /// </summary>
        protected void SelectItem()
        {
            if (!Selected)
            {
                Selected = true;
                OnSelectionChanged();
                Invalidate();
            }
        }
        #endregion
    }
}
