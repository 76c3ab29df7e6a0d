/*
 * Base type for cutting points: it keeps one serialized position in Point, and each subclass
 * decides how that position maps to screen coordinates, how drag deltas and values typed in the UI
 * change it, whether it is valid, and how it is copied.
 */
using EvroLix.Forms.Chart.Interiors.Cutting.Mementos;
using System;
using System.Drawing;
using System.Runtime.Serialization;


namespace EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints
{
    [DataContract, Serializable]
    public abstract class CuttingPoint
    {
        /// <summary>
        /// One shared instance created once; every reader gets this same object.
        /// </summary>
        public static readonly CuttingPoint Empty = new CuttingPointEmpty();

        /// <summary>
        /// Punkt serializowalny. Wszelkiego rodzaju zmiany na liście cutting points powinny być realizowane przez tę zmienną.
        /// </summary>
        [DataMember(Name = "Point")]
        public PointF Point { get; set; }

        public virtual Boolean IsEmpty
        {
            get { return false; }
        }

        public CuttingPoint(PointF point)
        {
            Point = point;
        }

        public virtual void SetX(Single positionX)
        {
            // PointF is a value type and the property returns a copy, so a new struct is assigned;
            // setting Point.X directly would not compile.
            Point = new PointF(positionX, Point.Y);
        }

        public virtual void SetY(Single positionY)
        {
            Point = new PointF(Point.X, positionY);
        }
        public abstract PointF GetScreenPoint(Single width, Single height, Single left, Single top);
        public abstract void MoveX(Single deltaX, Single shapeWidth);
        public abstract void MoveY(Single deltaY, Single shapeHeight);
        public abstract void SetXFromUI(Single positionX);
        public abstract void SetYFromUI(Single positionY);
        public abstract Boolean IsValid { get; }
        public abstract CuttingPoint Clone();
    }
}
