/*
 * Draws a hue–saturation field for a color dialog and lets the user pick from it with the mouse.
 * Hue runs left to right and saturation from 1 at the top to 0 at the bottom, painted at a fixed
 * lightness of 0.5 into a bitmap that is rebuilt on every resize. A click or left-button drag
 * turns the cursor position into an HLS that keeps the current lightness and raises colorChanged,
 * then colorPicked. The control subscribes itself to colorChanged, so that event is what updates
 * the stored HLS and repaints the square marker.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace EvroLix.SpreadsheetDialogs.ColorDialog {
    public class HueSatChooser : System.Windows.Forms.UserControl {
        private colorEventDelegate mColorChanged;

        private colorEventDelegate mColorPicked;

        private System.ComponentModel.Container components = null;

        private Bitmap _bitmap;

        private HLS _hls;

        private int _cursorSize = 2;

        public HueSatChooser() {
            InitializeComponent();

            // Painting is fully owner-drawn and double-buffered, so redrawing the bitmap while
            // dragging does not flicker.
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);

            // Subscribing itself makes mColorChanged non-null from construction on, which the hls
            // setter relies on when it invokes it without a null check.
            colorChanged += new colorEventDelegate(this.myColorChanged);
            _hls = new HLS(0.5, 0.5, 0.5);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();

        }

        protected override void OnResize(System.EventArgs e) {
            base.OnResize(e);
            if (_bitmap != null) {
                _bitmap.Dispose();
                _bitmap = null;
            }
            // One SetPixel call per pixel, so the cost grows with Width times Height. On a 200×100
            // control, pixel (50, 25) gets hue 50/200 = 0.25 and saturation 1 − 25/100 = 0.75.
            _bitmap = new Bitmap(this.Width, this.Height);
            for (int y = 0; y < this.Height; y++) {
                for (int x = 0; x < this.Width; x++) {
                    Color col = HueHelper.getColorFromHLS(x / (double)this.Width, 0.5, 1.0 - y / (double)this.Height);
                    _bitmap.SetPixel(x, y, col);
                }
            }

            this.Invalidate();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            base.OnPaint(e);
            if (_bitmap != null) {
                e.Graphics.DrawImage(_bitmap, 0, 0);

                Graphics g = e.Graphics;

                Pen pen = new Pen(SystemColors.ControlDark);

                g.DrawLine(pen, 0, 0, 0, this.Height - 1);
                g.DrawLine(pen, 0, this.Height - 1, this.Width - 1, this.Height - 1);

                g.DrawLine(pen, 0, 0, this.Width - 1, 0);
                g.DrawLine(pen, this.Width - 1, 0, this.Width - 1, this.Height - 1);


                // The same pen is reused: ControlDark for the one-pixel frame, then white for the
                // marker.
                pen.Color = Color.White;

                // Inverse of the bitmap mapping: hue 0.25 and saturation 0.75 on 200×100 land at
                // (50, 25), and with the default size of 2 the marker square spans 48 to 52 on x
                // and 23 to 27 on y.
                Point p = new Point((int)(this.Width * _hls.H), (int)(this.Height * (1.0 - _hls.S)));

                g.DrawLine(pen, p.X - _cursorSize, p.Y - _cursorSize, p.X - _cursorSize, p.Y + _cursorSize);
                g.DrawLine(pen, p.X - _cursorSize, p.Y - _cursorSize, p.X + _cursorSize, p.Y - _cursorSize);
                g.DrawLine(pen, p.X + _cursorSize, p.Y - _cursorSize, p.X + _cursorSize, p.Y + _cursorSize);
                g.DrawLine(pen, p.X - _cursorSize, p.Y + _cursorSize, p.X + _cursorSize, p.Y + _cursorSize);

                pen.Dispose();
            }
        }

        protected void handleMouseEvent() {
            if (_bitmap != null) {
                // Reads the global cursor position rather than event arguments, so OnClick, which
                // carries no coordinates, can share this path.
                Point cur = PointToClient(System.Windows.Forms.Cursor.Position);
                // Clamping includes Width and Height themselves, so a drag past the right or
                // bottom edge gives hue 1.0 or saturation 0.0.
                if (cur.X < 0) cur.X = 0;
                if (cur.X > this.Width) cur.X = this.Width;
                if (cur.Y < 0) cur.Y = 0;
                if (cur.Y > this.Height) cur.Y = this.Height;
                // Lightness is carried over from the current HLS, since this field only chooses
                // hue and saturation.
                HLS c = new HLS(cur.X / (double)this.Width, _hls.L, 1.0 - cur.Y / (double)this.Height);
                if (mColorChanged != null) {
                    mColorChanged(c);
                }
                // colorPicked fires after colorChanged, so its handlers already see the updated
                // hls.
                if (mColorPicked != null) {
                    mColorPicked(c);
                }
            }
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
            base.OnMouseMove(e);
            if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                handleMouseEvent();
            }
        }

        protected override void OnClick(System.EventArgs e) {
            base.OnClick(e);
            handleMouseEvent();
        }

        public event colorEventDelegate colorChanged {
            add {
                // Lock-free add: combine onto a snapshot and store it with CompareExchange,
                // retrying if another thread changed the field in between, so no subscription is
                // lost.
                colorEventDelegate ColorChangedDelegate = mColorChanged;
                colorEventDelegate tmp;
                do {
                    tmp = ColorChangedDelegate;
                    colorEventDelegate NewColorChanged = (colorEventDelegate)System.Delegate.Combine(tmp, value);
                    ColorChangedDelegate = System.Threading.Interlocked.CompareExchange(ref mColorChanged, NewColorChanged, tmp);
                } while (ColorChangedDelegate != tmp);
            }
            remove {
                colorEventDelegate ColorChangedDelegate = mColorChanged;
                colorEventDelegate tmp;
                do {
                    tmp = ColorChangedDelegate;
                    colorEventDelegate NewColorChanged = (colorEventDelegate)System.Delegate.Remove(tmp, value);
                    ColorChangedDelegate = System.Threading.Interlocked.CompareExchange(ref mColorChanged, NewColorChanged, tmp);
                } while (ColorChangedDelegate != tmp);
            }
        }
        public event colorEventDelegate colorPicked {
            add {
                // Same retry scheme as colorChanged, applied to mColorPicked.
                colorEventDelegate ColorPickedDelegate = mColorPicked;
                colorEventDelegate tmp;
                do {
                    tmp = ColorPickedDelegate;
                    colorEventDelegate NewColorPicked = (colorEventDelegate)System.Delegate.Combine(tmp, value);
                    ColorPickedDelegate = System.Threading.Interlocked.CompareExchange(ref mColorPicked, NewColorPicked, tmp);
                } while (ColorPickedDelegate != tmp);
            }
            remove {
                colorEventDelegate ColorPickedDelegate = mColorPicked;
                colorEventDelegate  tmp;
                do {
                    tmp = ColorPickedDelegate;
                    colorEventDelegate NewColorPicked = (colorEventDelegate)System.Delegate.Remove(tmp, value);
                    ColorPickedDelegate = System.Threading.Interlocked.CompareExchange(ref mColorPicked, NewColorPicked, tmp);
                } while (ColorPickedDelegate != tmp);
            }
        }

        private void myColorChanged(HLS c) {
            // Only place _hls changes; reached through colorChanged, both from mouse input and
            // from the hls setter.
            _hls = c;
            this.Invalidate();
        }

        public int cursorSize {
            get {
                return _cursorSize;
            }
            set {
                _cursorSize = value;
            }
        }

        public HLS hls {
            get {
                return _hls;
            }
            set {
                // Routes the new value through colorChanged, so every subscriber, this control
                // included, hears of changes made in code; colorPicked is not raised.
                if (_hls != value) 
                    mColorChanged(value);
            }
        }

        public Color color {
            get {
                // Converted from the stored HLS on each read.
                return _hls.getColor();
            }
        }
    }
}
