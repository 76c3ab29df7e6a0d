/*
 * Builds a straight two-point cut and turns it into a clipping region for a shape. Both
 * constructors make sure the cutting points are set, falling back to a default slanted line.
 * CreateCuttingRegion hands the two points to the base class's GetCuttingPoints, then maps the
 * border points it returns into the shape path's bounding rectangle and closes them into a polygon
 * region. The memento methods save and restore just the two points.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interiors.Cutting.BorderCalculator;
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;
using EvroLix.Forms.Chart.Interiors.Cutting.Mementos;
using System;

namespace EvroLix.Forms.Chart.Interiors.Cutting
{
    /// <summary>
    /// This is a special case of the more general cutting, where the cutting line
    /// consists of two cutting points, by default or predefined.
    /// <para>Imagine a set of parallel lines that cross certain shape, these lines
    /// represent characteristic of this type of cuttings, where exist two simple
    /// points that determine the cutting line.</para>
    /// </summary>
    [Serializable]
    [DataContract]
    public class LinearCut : Cutting
    {
        #region Constructors ////////////////////////////////////////////////////////

        /// <summary>
        /// Starts with the default line rather than leaving the cutting points unset.
        /// </summary>
        public LinearCut()
        {
            InitializeDefaultPointsPosition();
        }

        /// <summary>
        /// Copies the base state from another cutting; only the first point is checked for
        /// emptiness, so a set first point keeps both copied points as they are.
        /// </summary>
        internal LinearCut(Cutting other) : base(other)
        {

            if (FirstCuttingPoint.IsEmpty)
            {
                InitializeDefaultPointsPosition();
            }
        }
        #endregion End of Constructors //////////////////////////////////////////////
        

        #region Methods /////////////////////////////////////////////////////////////
        /// <summary>
        /// In relative coordinates the first point sits on the left side at 30% and the second on
        /// the right side at 70%, so the default cut slopes across the whole shape.
        /// </summary>
        private void InitializeDefaultPointsPosition()
        {
            FirstCuttingPoint = new CuttingPointRelative(new PointF(0f, 0.30f));
            SecondCuttingPoint = new CuttingPointRelative(new PointF(1f, 0.70f));
        }

        #region ICutting Members
        public override ICutting Clone()
        {
            return AsLinear();
        }

        
        /// <summary>
        /// When the cut shape is not valid the returned region covers the whole shape path, so
        /// nothing is cut away.
        /// </summary>
        public override Region CreateCuttingRegion(GraphicsPath shapePath)
        {
            if (!IsCuttingShapeValid())
            {
                return new Region(shapePath);
            }

            BorderPoints bPoints = new BorderPoints();

            // add first cutting points
            bPoints.AddCuttingPoint(this.FirstCuttingPoint);

            // add second cutting point
            bPoints.AddCuttingPoint(this.SecondCuttingPoint);

            // The base class turns the two cutting points into the ordered border points that
            // outline the kept area.
            IList<BorderPoint> boundaryShapePoints = GetCuttingPoints(bPoints);

            // The polygon corners come from the path's bounding rectangle, not from the path's own
            // outline.
            PointF[] points = GetCutBoundaryShapePoints(shapePath, boundaryShapePoints); 

            // remove from shape path
            GraphicsPath cuttedRegionPath = new GraphicsPath();
            cuttedRegionPath.AddPolygon(points);

            return new Region(cuttedRegionPath);
        }
        #endregion

        #region Memento
        public override Memento CreateMemento()
        {
            return new LinearCutMemento(FirstCuttingPoint, SecondCuttingPoint);
        }

        /// <summary>
        /// Any memento that is not a LinearCutMemento, including null, is ignored and leaves both
        /// points unchanged.
        /// </summary>
        public override void SetMemento(Memento memento)
        {
            LinearCutMemento linearCutMemento = memento as LinearCutMemento;

            if (linearCutMemento != null)
            {
                FirstCuttingPoint = linearCutMemento.FirstCuttingPoint;
                SecondCuttingPoint = linearCutMemento.SecondCuttingPoint;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Reads the bounds once and passes width, height, left and top to each point's
        /// GetScreenPoint, so every point is placed against the same box; the order of cutPoints is
        /// kept and becomes the polygon's vertex order.
        /// </summary>
        private static PointF[] GetCutBoundaryShapePoints(GraphicsPath /*@readonly*/ shapePath, /*@readonly*/ IList<BorderPoint> cutPoints)
        {
            System.Collections.Generic.List<PointF> points = new System.Collections.Generic.List<PointF>(cutPoints.Count);

            RectangleF shapeRectBounds = shapePath.GetBounds();

            float width = shapeRectBounds.Width;
            float height = shapeRectBounds.Height;
            float left = shapeRectBounds.Left;
            float top = shapeRectBounds.Top;


            foreach (BorderPoint bPoint in cutPoints)
            {
                    points.Add(bPoint.Point.GetScreenPoint(width, height, left, top));
            }
            return points.ToArray();
        }
        #endregion
        #endregion

        #region Debugging
        public override void DebugValidate()
        {
        }
        #endregion
    }
}
