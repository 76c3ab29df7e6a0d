/*
 * Shows a live preview of a fill or a shape format over a checkerboard or a white background. A 25
 * ms timer repaints the control continuously, so values set through Interiors or ShapeFormat
 * appear on the next tick without the caller invalidating. When Interiors is set, it fills the
 * whole control and ShapeFormat is ignored; otherwise ShapeFormat is drawn in a centered
 * rectangle.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using EvroLix.Forms.Chart;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Chart.Renderers;
using EvroLix.Forms.Chart.Shapes;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    public class PreviewControl : Control
    {
        #region Nonpublic fields
        private readonly Timer _timer;

        /// <summary>
        /// Static, so one hatch brush is shared by every preview instance.
        /// </summary>
        private static readonly Brush Background =
            new HatchBrush(HatchStyle.LargeCheckerBoard, Color.Gray, Color.White);

        private GraphicsPath _path;

        private IList<IInteriorDefinition> _interiors;

        private ShapeFormat _shapeFormat;
        
        private bool _whiteBackground;
        #endregion

        #region Constructors and destructors
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // PreviewControl
            // 
            Name = "PreviewControl";
            Size = new Size(305, 251);
            ResumeLayout(false);
        }

        #region Constructors

        public PreviewControl()
        {
            InitializeComponent();
            // Set optimized double buffering on the control.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.DoubleBuffer, true);

            // Invalidate plus Update on each tick forces a synchronous repaint about 40 times a
            // second. The double-buffered styles set just above keep these repaints from
            // flickering.
            _timer = new Timer {Interval = 25, Enabled = true};
            _timer.Tick += Tick;

            SetGraphicsPath();
        }

        public IList<IInteriorDefinition> Interiors
        {
            set { _interiors = value; }
        }

        public ShapeFormat ShapeFormat
        {
            set { _shapeFormat = value; }
        }

        public bool WhiteBackground
        {
            get { return _whiteBackground; }
            set { _whiteBackground = value; }
        }
        
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            // The old path is disposed before SetGraphicsPath replaces it with one that matches
            // the new size.
            if (_path != null) _path.Dispose();
            SetGraphicsPath();
        }

        private void Tick(object sender, System.EventArgs e)
        {
            Invalidate();
            Update();
        }

        private void SetGraphicsPath()
        {
            // Now create the new path.
            _path = new GraphicsPath();
            _path.AddRectangle(new Rectangle(0, 0, Width, Height));
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (_interiors != null)
            {
                var rectange = new RectangleShape(new Rectangle(0, 0, Width, Height), 1);
                // Draw gradient
                var fill = new Fill();
                fill.Interiors.AddRange(_interiors);

                var format = new ShapeFormat {Fill = fill};

                ShapeRenderer.Render(pe.Graphics, rectange, format);
            }
            else if (_shapeFormat != null)
            {
                // The shape takes the middle 60 percent of each dimension. For the default 305 by
                // 251 size, the rectangle is at (61, 50) and measures 183 by 150, with fractions
                // truncated.
                var rectange =
                    new RectangleShape(
                        new Rectangle((int)(Width * 0.2f), (int)(Height * 0.2f), (int)(Width * 0.6f), (int)(Height * 0.6f)),
                        0);

                ShapeRenderer.Render(pe.Graphics, rectange, _shapeFormat);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                }

                if (_path != null)
                {
                    _path.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// White is painted first and the checkerboard covers it when WhiteBackground is false;
        /// with WhiteBackground true the preview sits on plain white.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, 0, 0, Size.Width, Size.Height);
            if (!_whiteBackground)
            {
                e.Graphics.FillRectangle(Background, 0, 0, Size.Width, Size.Height);
            }
        }
        #endregion
        #endregion
    }
}
