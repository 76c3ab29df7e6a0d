using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interiors.Cutting.BorderCalculator;
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;
using EvroLix.Forms.Chart.Interiors.Cutting.ShapeTransormers;
using EvroLix.Forms.Chart.Shapes;

namespace EvroLix.Forms.Chart.Interiors.Cutting
{
    /// <summary>
    /// The base of the cuttings: the two cutting points, which side is kept (Invert) and the
    /// orientation in which the shape is cut.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(UnCut))]
    [KnownType(typeof(LinearCut))]
    [KnownType(typeof(RadialCut))]
    [KnownType(typeof(CuttingPointEmpty))]
    [KnownType(typeof(CuttingPointRelative))]
    [KnownType(typeof(CuttingPointFixedVertically))]
    public abstract class Cutting : ICutting, IMementable
    {
        /// <summary>
        /// The shared cutting that keeps the whole shape.
        /// </summary>
        public static readonly ICutting UnCut = new global::EvroLix.Forms.Chart.Interiors.Cutting.UnCut();

        [DataMember(Name = "Invert")]
        private bool _invert;

        [DataMember(Name = "Orientation")]
        private CuttingOrientation _orientation = CuttingOrientation.Automatic;

        [DataMember(Name = "FirstCuttingPoint")]
        private CuttingPoint _firstCuttingPoint = CuttingPoint.Empty;

        [DataMember(Name = "SecondCuttingPoint")]
        private CuttingPoint _secondCuttingPoint = CuttingPoint.Empty;

        protected Cutting()
        {
        }

        /// <summary>
        /// Copies the other cutting's side, orientation and (cloned) points; a second point fixed
        /// to the first is tied to this cutting's first point.
        /// </summary>
        internal Cutting(Cutting other)
        {
            _invert = other._invert;
            _orientation = other._orientation;
            _firstCuttingPoint = other._firstCuttingPoint.Clone();
            _secondCuttingPoint = other._secondCuttingPoint.Clone();
            if (_secondCuttingPoint is CuttingPointFixedVertically)
            {
                ((CuttingPointFixedVertically)_secondCuttingPoint).FixedTo = _firstCuttingPoint;
            }
        }

        public bool Invert
        {
            get { return _invert; }
            set { _invert = value; }
        }

        public CuttingOrientation Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        public CuttingPoint FirstCuttingPoint
        {
            get { return _firstCuttingPoint; }
            set { _firstCuttingPoint = value; }
        }

        public CuttingPoint SecondCuttingPoint
        {
            get { return _secondCuttingPoint; }
            set { _secondCuttingPoint = value; }
        }

        public abstract Region CreateCuttingRegion(GraphicsPath shapePath);

        public abstract ICutting Clone();

        public abstract Memento CreateMemento();

        public abstract void SetMemento(Memento memento);

        public abstract void DebugValidate();

        /// <summary>
        /// A vertical cutting turns the shape before it is cut and back afterwards; the other
        /// orientations cut it as it is.
        /// </summary>
        public GraphicsPath NormalizeShapeForCutting(RectangleF boundary, GraphicsPath shapePath, RectangleCorners preferedCorners)
        {
            if (_orientation == CuttingOrientation.Vertical)
            {
                return new CuttinigShapeTransformerVertical().NormalizeShapeForCutting(boundary, shapePath, preferedCorners);
            }
            return (GraphicsPath)shapePath.Clone();
        }

        public Region DenormalizeShapeAfterCutting(RectangleF boundary, Region cuttedShapeRegion, RectangleCorners preferedCorners)
        {
            if (_orientation == CuttingOrientation.Vertical)
            {
                return new CuttinigShapeTransformerVertical().DenormalizeShapeAfterCutting(boundary, cuttedShapeRegion, preferedCorners);
            }
            return cuttedShapeRegion;
        }

        public ICutting AsLinear()
        {
            return new LinearCut(this);
        }

        public ICutting AsRadial()
        {
            return new RadialCut(this);
        }

        public ICutting AsNone()
        {
            return UnCut;
        }

        protected bool IsCuttingShapeValid()
        {
            return !_firstCuttingPoint.IsEmpty && !_secondCuttingPoint.IsEmpty
                && _firstCuttingPoint.IsValid && _secondCuttingPoint.IsValid;
        }

        /// <summary>
        /// The outline of the kept part: the border points on the kept side of the cutting line.
        /// </summary>
        protected IList<BorderPoint> GetCuttingPoints(BorderPoints borderPoints)
        {
            return _invert ? borderPoints.GetInvertedCutPoints() : borderPoints.GetCutPoints();
        }
    }
}
