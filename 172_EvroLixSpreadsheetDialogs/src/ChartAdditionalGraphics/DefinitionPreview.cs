/*
 * A user control that paints itself as a selectable preview tile. When it is both selected and
 * under the mouse, it fills a rectangle one pixel inside its bounds with a highlight brush and
 * outlines it; otherwise it fills the area being repainted with its background colour. Initialize
 * picks the colours once, OnSizeChanged keeps the rectangle in step with the size, and the
 * Selected setter and the mouse handlers set the two flags that OnPaint checks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
    public class DefinitionPreview : UserControl
    {
        private IContainer components;
        private const int indent = 5;
        private Brush _backGroundBrush;
        private Pen _selectionBorderColor;
        private Brush _selectionColor;
        private Rectangle _selectionRectangle;
        private bool _mouseOwer;
        private bool _selected;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        /// <summary>
        /// Adding itself to the container first means the container disposes this control along
        /// with its other components.
        /// </summary>
        public DefinitionPreview(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            Initialize();
        }

        public DefinitionPreview()
        {
            this.InitializeComponent();
            this.Initialize();
        }

        private void Initialize()
        {
            // With these three styles the background is not erased separately, and OnPaint does
            // all drawing into an off-screen buffer.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            if (VisualStyleInformation.IsSupportedByOS && VisualStyleInformation.IsEnabledByUser)
            {
                _selectionBorderColor = new Pen(VisualStyleInformation.TextControlBorder);
                _selectionColor = new SolidBrush(VisualStyleInformation.ControlHighlightHot);
            }
            else
            {
                _selectionBorderColor = new Pen(System.Drawing.Color.FromArgb(10, 36, 106));
                _selectionColor = new SolidBrush(System.Drawing.Color.FromArgb(182, 189, 210));
            }
            // Stays empty until the first size change, so a selected tile painted before then
            // fills and outlines nothing.
            _selectionRectangle = Rectangle.Empty;
            _backGroundBrush = new SolidBrush(this.BackColor);
            this._mouseOwer = false;
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Repaints only on a real change, so setting the same value twice causes no
                // redraw.
                if (value != _selected)
                {
                    _selected = value;
                    this.Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_selected && _mouseOwer)
            {
                e.Graphics.FillRectangle(_selectionColor, _selectionRectangle);
                e.Graphics.DrawRectangle(_selectionBorderColor, _selectionRectangle);
            }
            else
            {
                e.Graphics.FillRectangle(_backGroundBrush, e.ClipRectangle);
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            _backGroundBrush = new SolidBrush(this.BackColor);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A null argument skips the base call and the SizeChanged event, but the rectangle is
            // still recalculated.
            if (e != null)
            {
                base.OnSizeChanged(e);
            }

            // One pixel comes off each dimension because DrawRectangle covers Width+1 by Height+1
            // pixels: a 100×40 control gives 0,0,99,39, whose outline ends on the last column and
            // row.
            _selectionRectangle = new Rectangle(0, 0, this.Bounds.Width - 1, this.Bounds.Height - 1);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Only the flag changes here; nothing is invalidated, so the highlight shows at the
            // next repaint.
            _mouseOwer = true;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseOwer = false;
        }
    }
}
