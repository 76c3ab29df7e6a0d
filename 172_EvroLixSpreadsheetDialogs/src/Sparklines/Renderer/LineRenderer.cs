/*
 * Draws a line sparkline. Each axis value becomes a point from a LinePointsCalculator, passes
 * through GetDispalyPoint to apply the empty-cell rule, and is joined to the previous drawn point.
 * Points with a value are recorded as markers, which are drawn after all segments so they sit on
 * top of the line. The graphics state is saved before drawing and restored afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;
using System.Collections.Generic;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{
    public class LineRenderer : SparklineRenderer
    {
        LinePointsCalculator _linePointCalculator;

        /// <summary>
        /// Immutable pair of an axis index and its marker position; the index later picks the
        /// marker pen and type.
        /// </summary>
        class MarkerInfo
        {
            readonly int _index;
            readonly PointF _markerPosition;

            internal int Index
            {
                get { return _index; }
            }

            internal PointF MarkerPosition
            {
                get { return _markerPosition; }
            }

            internal MarkerInfo(int index, PointF markerPosition)
            {
                _index = index;
                _markerPosition = markerPosition;
            }
        }

        /// <summary>
        /// Filled by AddMarkerPoint during the point loop and read by DrawMarkers; cleared on each
        /// Render.
        /// </summary>
        IList<MarkerInfo> _markers;

        internal LineRenderer(SparklineStyle style, AxisData axisData)
            : base(style, axisData)
        {
            _linePointCalculator = new LinePointsCalculator();
            _markers = new List<MarkerInfo>();
        }

        public override void Render(RenderContext renderContext, IColorTable colorTable)
        {
            ColorTable = colorTable;
            // With no values it returns before StoreGraphicsState, so there is nothing to restore.
            if (renderContext.RenderData.Values.Count == 0)
            {
                return;
            }
            _linePointCalculator.Initialize(renderContext);
            RenderData = renderContext.RenderData;
            StoreGraphicsState(renderContext);
            SetInitialTransform(renderContext);
            Graphics graphics = renderContext.Graphics;
            try
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.Transform = _linePointCalculator.CalculateTransform(graphics.Transform);
                int index = 0;
                PointF prevPoint = PointF.Empty;
                PointF currPoint = PointF.Empty;
                _markers.Clear();
                Pen seriesPen = SeriesPen;
                if (style.ShowAxis)
                {
                    graphics.DrawLine(AxisPen(1), 0, 0, renderContext.RenderArea.Width, 0);
                }
                foreach (object axisValue in axisData)
                {
                    index = axisData.IndexOf(axisValue);
                    // An empty prevPoint means there is no start point yet, either at the
                    // beginning or after a gap. A NaN Y (a spanned empty cell) is reset to empty,
                    // so the line starts at the next real value.
                    if (prevPoint.IsEmpty)
                    {
                        prevPoint = GetDispalyPoint(index, _linePointCalculator.GetPoint(index));
                        if (Double.IsNaN(prevPoint.Y))
                        {
                            prevPoint = PointF.Empty;
                        }
                        continue;
                    }
                    currPoint = GetDispalyPoint(index, _linePointCalculator.GetPoint(index));
                    // With Span the empty cell is skipped but prevPoint is kept, so values 3,
                    // empty, 5 draw one segment from 3 straight to 5.
                    if (Double.IsNaN(currPoint.Y))
                    {
                        //connect with previous anyway -> nothing to do
                        continue;
                    }
                    if (!prevPoint.IsEmpty && !currPoint.IsEmpty)
                    {
                        graphics.DrawLine(seriesPen, prevPoint, currPoint);
                    }
                    // After a Gap, currPoint is empty, so no segment is drawn and prevPoint
                    // becomes empty, sending the next point through the start branch above.
                    prevPoint = currPoint;
                }
                if (!prevPoint.IsEmpty && !currPoint.IsEmpty
                    && Double.IsNaN(prevPoint.Y) && Double.IsNaN(currPoint.Y))
                {
                    graphics.DrawLine(seriesPen, prevPoint, currPoint);
                }
                DrawMarkers(graphics);
            }
            catch (Exception)
            {
            }
            finally
            {
                RetoreGraphicsState(renderContext);
            }
        }

        private PointF GetDispalyPoint(int index, PointF point)
        {
            if (!Double.IsNaN(point.Y))
            {
                AddMarkerPoint(index, point);
                return point;
            }
            // Only empty cells reach here. Gap returns an empty point, Zero moves the point to y =
            // 0 with a marker, and Span keeps the NaN Y so the caller skips it.
            switch (style.DisplayEmptyDataAs)
            {
                case DisplayEmptyCellsAs.Gap:
                    return PointF.Empty;
                case DisplayEmptyCellsAs.Zero:
                    PointF pt = new PointF(point.X, 0);
                    AddMarkerPoint(index, pt);
                    return pt;
                case DisplayEmptyCellsAs.Span:
                default:
                    return point;
            }
        }

        void AddMarkerPoint(int index, PointF markerPosition)
        {
            _markers.Add(new MarkerInfo(index, markerPosition));
        }
        
        private void DrawMarkers(Graphics graphics)
        {
            foreach (MarkerInfo markerInfo in _markers)
            {
                // With marker display off, only plain Marker-type points are skipped; other types
                // from GetMarkerMarkerType are still drawn.
                if (!style.Markers.Display
                    && GetMarkerMarkerType(markerInfo.Index) == MarkerType.Marker)
                {
                    continue;
                }
                Pen pen = GetMarkerPen(markerInfo.Index);
                PointF pt = markerInfo.MarkerPosition;
                // The mark is a line only 0.001 units long, so what shows is essentially the pen's
                // width at that point.
                PointF pt2 = new PointF(pt.X + 0.001f, markerInfo.MarkerPosition.Y + 0.001f);
                graphics.DrawLine(pen, markerInfo.MarkerPosition, pt2);
            }
        }
    }

}
