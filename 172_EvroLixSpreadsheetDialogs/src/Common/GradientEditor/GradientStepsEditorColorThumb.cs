/*
 * Draws and drags one color stop (thumb) of a gradient steps editor. OnPaint rebuilds the thumb
 * polygon from the stop's relative Position and the editor's gradient boundary, and stores an
 * inflated outline as the hover/hit boundary. OnMouseMove either drags the stop, changing Position
 * by the horizontal mouse movement as a fraction of editor width, or updates the hover flag. The
 * editor must set Pressed on mouse down and up, because that resets the drag reference point.
 * Colors come from the editor's color table by the stop's ColorIndex.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

using EvroLix.Forms.Colors;

namespace EvroLix.SpreadsheetDialogs.Common.GradientEditor
{
    internal class GradientStepsEditorColorThumb
    {
        internal const int ThumbWidth = 10;
        /// <summary>
        /// Half the thumb width, 5 pixels, used to center the thumb on its position.
        /// </summary>
        internal const int ThumbWidthHalf = ThumbWidth >> 1;

        private static readonly Pen LightOrange = new Pen(Color.FromArgb(255, 200, 0));
        /// <summary>
        /// When the stop's Position equals this value, CalculateThumpPoints keeps the points it
        /// already has.
        /// </summary>
        private const float LastThumbPosition = -1;

        private readonly GradientStepsEditor _gradientStepsEditor;
        private readonly GradientColor _gradientColor;

        private Rectangle _boundary;
        private Point[] _thumbPoints;
        private Point[] _thumbPointsInflated;

        /// <summary>
        /// Point.Empty means no drag sample has been taken yet.
        /// </summary>
        private Point _lastMousePosition;

        private bool _selected;
        private bool _mouseOwer;

        private bool _pressed;

        public GradientStepsEditorColorThumb(GradientStepsEditor gradientStepsEditor, GradientColor gradientColor)
        {
            _gradientStepsEditor = gradientStepsEditor;
            _gradientColor = gradientColor;
        }

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public Rectangle Boundary
        {
            get { return _boundary; }
        }

        public bool MouseOwer
        {
            get { return _mouseOwer; }
        }

        public bool Pressed
        {
            get { return _pressed; }
            set
            {
                _pressed = value;
                // Clears the reference point so that the next drag starts from a fresh sample
                // instead of an old one.
                _lastMousePosition = Point.Empty;
            }
        }

        public GradientColor GradientColor
        {
            get { return _gradientColor; }
        }

        internal void OnMouseMove(MouseEventArgs e)
        {
            // If thumb is pressed, then recalculate the position of the color thumb.
            if (_pressed)
            {
                Point topLeft = e.Location;

                // Repeated moves to the same point change nothing.
                if (_lastMousePosition == topLeft)
                {
                    return;
                }

                // The first move of a drag only records the starting point.
                if (_lastMousePosition == Point.Empty)
                {
                    _lastMousePosition = topLeft;
                    return;
                }

                // With editor width 200 and the mouse moving from x = 50 to x = 70, movementX =
                // -0.1, so Position increases by 0.1.
                float movementX = (_lastMousePosition.X - topLeft.X) / (float)_gradientStepsEditor.Width;
                _gradientColor.Position -= movementX;

                _lastMousePosition = topLeft;

                _gradientStepsEditor.Invalidate();
                // The editor is redrawn and told about the change on each drag step.
                _gradientStepsEditor.OnSelectionChanged();
            }
            else
            {
                // Hover uses the boundary from the last paint, and redraws only when the hover
                // state flips.
                if (_boundary.Contains(e.Location))
                {
                    if (!_mouseOwer)
                    {
                        _mouseOwer = true;
                        _gradientStepsEditor.Invalidate();
                    }
                }
                else
                {
                    if (_mouseOwer)
                    {
                        _mouseOwer = false;
                        _gradientStepsEditor.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// The points are recalculated on each paint, so the drawing follows Position changes made
        /// while dragging.
        /// </summary>
        internal void OnPaint(PaintEventArgs e)
        {
            // Set the reference to the interiorStepsEditorColorTable.
            IColorTable colorTable = _gradientStepsEditor.ColorTable;

            // If table is not available, skip drawing
            if (colorTable == null)
            {
                return;
            }

            // Recalculate the color thumb points.
            CalculateThumpPoints();

            // Create the drawing canvas.
            Graphics g = e.Graphics;

            /* 
             * If mouse is over the slider or if the thumb slider was pressed
             * a selection should be drawn.
             */
            if (Selected && !_mouseOwer)
            {
                // The dark orange selection outline is drawn only when the thumb isn't hovered;
                // hovering shows light orange instead.
                g.DrawPolygon(Pens.DarkOrange, _thumbPointsInflated);
            }
            if (_mouseOwer)
            {
                g.DrawPolygon(LightOrange, _thumbPointsInflated);
            }

            // Draw color of the thumb slider.
            Brush colorBrush = new SolidBrush(colorTable.GetColor(_gradientColor.ColorIndex));
            // The color swatch sits 2 pixels inside the top-left corner, is 7 pixels wide, and is
            // 4 pixels shorter than the body.
            Rectangle innerRectangle = new Rectangle(_thumbPoints[0].X + 2, _thumbPoints[0].Y + 2, 7, (_thumbPoints[2].Y - _thumbPoints[0].Y) - 4);

            // Draw the thumb slider in the background color.
            g.FillPolygon(SystemBrushes.Control, _thumbPoints);

            // Draw thumbs inner part its color.
            g.FillRectangle(colorBrush, innerRectangle);

            g.DrawPolygon(SystemPens.ControlDarkDark, _thumbPoints);
        }

        private void CalculateThumpPoints()
        {
            if (LastThumbPosition == _gradientColor.Position)
            {
                return;
            }
            _thumbPoints = GetThumbPoints();
            _thumbPointsInflated = GetInflatedThumbPoints(1, 1);
            // Hit boundary taken from the inflated outline, 13 pixels wide, running from its top
            // down to the bottom of the body.
            _boundary = new Rectangle(_thumbPointsInflated[0].X, _thumbPointsInflated[0].Y, 13, _thumbPointsInflated[2].Y - _thumbPointsInflated[0].Y);
        }

        private Point[] GetThumbPoints()
        {
            return GetInflatedThumbPoints(0, 0);
        }

        private Point[] GetInflatedThumbPoints(int x, int y)
        {
            Rectangle editorBoundary = _gradientStepsEditor.GradientBoundary;

            // Centers the thumb on the position. For a boundary left of 10, width 200 and Position
            // 0.5: 10 - 5 + 100 = 105, so the body spans 105 to 115.
            int left = (int) Math.Round(editorBoundary.Left - ThumbWidthHalf + _gradientColor.Position * editorBoundary.Width);
            // The tip point sits 2 pixels above the bottom of the editor.
            int bottom = _gradientStepsEditor.Height - 2;

            /* The thumb consists:
             * points[0] = left top
             * points[1] = right top
             * points[2] = right bottom
             * points[3] = middle
             * points[4] = left bottom
             */
            return new[]
            {
                new Point(left - x, editorBoundary.Top - y),
                new Point(left + ThumbWidth + x, editorBoundary.Top - y),
                new Point(left + ThumbWidth + x, editorBoundary.Height + y),
                new Point(left + ThumbWidth - ThumbWidthHalf, bottom + y),
                new Point(left - x, editorBoundary.Height + y)
            };
        }
    }
}
