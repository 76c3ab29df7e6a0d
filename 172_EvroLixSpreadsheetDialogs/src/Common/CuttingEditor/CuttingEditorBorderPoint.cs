/*
 * Represents one draggable handle for a cutting point on the border of a shape in a CuttingEditor.
 * OnDraw converts the point to screen coordinates through the owner and stores the hit rectangle
 * that OnMouseMove uses for hover tests, so a handle cannot be hovered before it has been drawn
 * once. While Pressed, mouse moves become moves of the cutting point along the shape border. After
 * each move the coordinates are clamped to the 0 to 1 range and the owner is invalidated.
 */
using System.Drawing;
using EvroLix.Forms.Chart;
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;

namespace EvroLix.SpreadsheetDialogs.Common.CuttingEditor
{
    internal class CuttingEditorBorderPoint
    {
        #region Static fileds
        protected static readonly int Size;
        protected static readonly int HalfSize;
        protected static readonly Pen LightOrange;

        /// <summary>
        /// The handle is an 8 pixel circle, and HalfSize 4 centers it on the point.
        /// </summary>
        static CuttingEditorBorderPoint()
        {
            LightOrange = new Pen(Color.FromArgb(255, 200, 0));
            CuttingEditorBorderPoint.Size = 8;
            CuttingEditorBorderPoint.HalfSize = CuttingEditorBorderPoint.Size/2;
        }
        #endregion

        #region Fields
        private readonly CuttingEditor _owner;

        private bool _selected;

        private bool _mouseOwer;

        private bool _pressed;

        private CuttingPoint _cuttingPoint;

        protected Point ScreenPoint
        {
            get { return _screenPoint; }
            set { _screenPoint = value; }
        }private Point _screenPoint;

        protected Point LastMousePosition
        {
            get { return _lastMousePosition; }
            set { _lastMousePosition = value; }
        }
        private Point _lastMousePosition;

        private Rectangle _boundary;
        #endregion

        #region Constructors and destructors
        public CuttingEditorBorderPoint(CuttingEditor owner, CuttingPoint cuttingPoint)
        {
            _owner = owner;
            _cuttingPoint = cuttingPoint;
            _screenPoint = Point.Empty;
            _lastMousePosition = Point.Empty;
            _boundary = Rectangle.Empty;
        }
        #endregion

        #region Properties

        internal bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }


        internal bool MouseOwer
        {
            get { return _mouseOwer; }
        }

        internal bool Pressed
        {
            get { return _pressed; }
            set
            {
                // Changing the pressed state clears the last mouse position. The first move after
                // a press or release then only records a starting point in IsPositionChanged,
                // instead of applying a jump from an old position.
                if (_pressed != value) _lastMousePosition = Point.Empty;
                _pressed = value;
            }
        }

        internal CuttingPoint CuttingPoint
        {
            get { return _cuttingPoint; }
            set { _cuttingPoint = value; }
        }

        protected CuttingEditor Owner
        {
            get { return _owner; }
        }
        #endregion

        #region Public methods
        public void OnDraw(Graphics graphics)
        {
            _screenPoint = Owner.CuttingPointToScreanPoint(_cuttingPoint);

            // The hit rectangle is rebuilt on each draw, so hover tests use the position from the
            // most recent paint.
            _boundary = new Rectangle(_screenPoint.X - HalfSize, _screenPoint.Y - HalfSize, Size, Size);
            if (MouseOwer)
            {
                var tempBounds = _boundary;
                tempBounds.Inflate(1, 1);
                graphics.DrawEllipse(LightOrange, tempBounds);
            }

            if (_selected)
            {
                graphics.FillEllipse(Brushes.DarkOrange, _boundary);
            }
            else
            {
                graphics.FillEllipse(Brushes.Gray, _boundary);
            }
        }

        /// <summary>
        /// Returns true only when a drag actually moved the point. Hover changes invalidate the
        /// owner only when the hover state flips, and they return false.
        /// </summary>
        public bool OnMouseMove(Point mousePoint)
        {
            if (Pressed)
            {
                if (!IsPositionChanged(mousePoint))
                {
                    return false;
                }

                MoveCuttingPoint(mousePoint);
                _lastMousePosition = mousePoint;
                Owner.Invalidate();
                return true;
            }

            if (_boundary.Contains(mousePoint))
            {
                if (!MouseOwer)
                {
                    _mouseOwer = true;
                    Owner.Invalidate();
                }
            }
            else if (MouseOwer)
            {
                _mouseOwer = false;
                Owner.Invalidate();
            }

            return false;
        }
        #endregion

        #region Nonpublic methods
        /// <summary>
        /// Screen coordinates here are compared against plus and minus half the shape size, so they
        /// are measured from the shape center. A point within 2 pixels of the left or right edge
        /// slides vertically, and dragging it past the top or bottom puts it on that horizontal
        /// edge. Points on the top or bottom edge behave the same way with the axes swapped. The
        /// left/right test runs first, so a point near a corner is treated as lying on a vertical
        /// edge.
        /// </summary>
        protected virtual void MoveCuttingPoint(Point mousePoint)
        {
            int halfWidth = Owner.ShapeWidth/2;
            int halfHeight = Owner.ShapeHeight/2;

            // For ShapeWidth 100, halfWidth is 50; a screen X of -49 gives |49 - 50| = 1, which is
            // within 2, so the point counts as on the left edge.
            if (System.Math.Abs(System.Math.Abs(_screenPoint.X) - halfWidth) <= 2)
            {
                // Point lies on the left or right border.
                if (mousePoint.Y >= halfHeight)
                {
                    // Move to the lower side of the shape.
                    CuttingPoint.SetY(1);
                    CuttingPoint.MoveX(mousePoint.X - _lastMousePosition.X, Owner.ShapeWidth);
                }
                else if (mousePoint.Y <= (0 - halfHeight))
                {
                    // Move to the upper side of the shape.
                    CuttingPoint.SetY(0);
                    CuttingPoint.MoveX(mousePoint.X - _lastMousePosition.X, Owner.ShapeWidth);
                }
                else
                {
                    // Move up/down on the border.
                    CuttingPoint.MoveY(mousePoint.Y - _lastMousePosition.Y, Owner.ShapeHeight);
                    // The current screen side decides which vertical edge the point stays on:
                    // positive X keeps it at normalized X 1, otherwise X is 0.
                    if (_screenPoint.X > 0)
                    {
                        CuttingPoint.SetX(1);
                    }
                    else
                    {
                        CuttingPoint.SetX(0);
                    }
                }
            }
            else if (System.Math.Abs(System.Math.Abs(_screenPoint.Y) - halfHeight) <= 2)
            {
                // Point lies on the upper or lower border.
                if (mousePoint.X >= halfWidth)
                {
                    CuttingPoint.SetX(1); // On right border.
                    CuttingPoint.MoveY(mousePoint.Y - _lastMousePosition.Y, Owner.ShapeHeight);
                }
                else if (mousePoint.X <= (0 - halfWidth))
                {
                    CuttingPoint.SetX(0); // On left border.
                    CuttingPoint.MoveY(mousePoint.Y - _lastMousePosition.Y, Owner.ShapeHeight);
                }
                else
                {
                    // Move left/right on the border.
                    CuttingPoint.MoveX(mousePoint.X - _lastMousePosition.X, Owner.ShapeWidth);
                    if (_screenPoint.Y > 0)
                    {
                        CuttingPoint.SetY(1); // Horizontal border.
                    }
                    else
                    {
                        CuttingPoint.SetY(0); // Horizontal border.
                    }
                }
            }
            
            // Runs even when neither border test matched, so the stored point is still clamped.
            EnsurePointBeolongsToBorder();
        }

        /// <summary>
        /// Any coordinate below 0.0000000004 other than exact zero, negatives included, becomes 0,
        /// and any above 1 becomes 1. For example, X -0.03 becomes 0 and Y 1.2 becomes 1.
        /// </summary>
        private void EnsurePointBeolongsToBorder()
        {
            var point = CuttingPoint.Point;
            if (point.X != 0 && point.X < 0.0000000004)
                CuttingPoint.SetX(0);

            if (point.X > 1)
                CuttingPoint.SetX(1);

            if (point.Y != 0 && point.Y < 0.0000000004)
                CuttingPoint.SetY(0);

            if (point.Y > 1)
                CuttingPoint.SetY(1);
        }

        /// <summary>
        /// Returns false for a repeated position. It also returns false for the first position
        /// after the last one was cleared, storing that position as the base for later deltas.
        /// </summary>
        protected bool IsPositionChanged(Point mousePoint)
        {
            if (_lastMousePosition == mousePoint)
            {
                return false;
            }

            if (_lastMousePosition == Point.Empty)
            {
                _lastMousePosition = mousePoint;
                return false;
            }
            return true;
        }
        #endregion
    }
}
