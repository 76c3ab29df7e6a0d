/*
 * Places a cutting point relative to another cutting point. Its screen position is the anchor's
 * screen position plus an offset: X is stored as a fraction of the shape width and Y as an
 * absolute distance. Drag deltas keep that split, and the anchor can be read or replaced
 * internally through FixedTo.
 */
using System;
using EvroLix.Forms.Chart.Interiors.Cutting.Mementos;
using System.Drawing;
using System.Runtime.Serialization;


namespace EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints
{
    [DataContract, Serializable]
    public class CuttingPointFixedVertically : CuttingPointFixed
    {
        /// <summary>
        /// Punkt, do którego zosstał zamocowany
        /// </summary>
        [DataMember(Name = "FixedTo")]
        private CuttingPoint _fixedTo;


        public CuttingPointFixedVertically(CuttingPoint fixedTo, PointF point)
            : base(point)
        {
            _fixedTo = fixedTo;
        }

        /// <summary>
        /// _fixedTo must be set before this is called. PointF is a struct, so changing the local
        /// copy leaves the anchor as it was. Example: width 200 and Point.X 0.25 add 50 to the
        /// anchor's X.
        /// </summary>
        public override PointF GetScreenPoint(Single width, Single height, Single left, Single top)
        {
            PointF point = _fixedTo.GetScreenPoint(width, height, left, top);
            point.X += Point.X * width;
            point.Y += Point.Y;

            return point;
        }

        public override void MoveX(Single deltaX, Single shapeWidth)
        {
            // Turns the pixel delta into a width fraction: 20 on a shape 200 wide adds 0.1.
            Point = new PointF(Point.X + deltaX / shapeWidth, Point.Y);
        }

        public override void MoveY(Single deltaY, Single shapeHeight)
        {
            // Y is absolute, so shapeHeight is not used.
            Point = new PointF(Point.X, Point.Y + deltaY);
        }

        public override void SetXFromUI(Single positionX)
        {
            SetX(positionX / 100.0f);
        }

        public override void SetYFromUI(Single positionY)
        {
            SetY(positionY);
        }

        public override void SetX(Single positionX)
        {
        }

        public override void SetY(Single positionY)
        {
        }

        public override Boolean IsValid
        {
            get
            {
                return true;
            }
        }

        internal CuttingPoint FixedTo
        {
            get { return _fixedTo; }
            set { _fixedTo = value; }
        }

        public override CuttingPoint Clone()
        {
            // The copy starts with no anchor; FixedTo must be assigned before GetScreenPoint is
            // called on it.
            return new CuttingPointFixedVertically(null, this.Point);
        }

        public override string ToString()
        {
            return string.Format("CP Fix ({0}, {1})", Point.X.ToString("F1"), Point.Y.ToString("F1"));
        }
    }
}
