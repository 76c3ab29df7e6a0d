/*
 * Records the three points of a radial cut, extending the linear cut's two with a clone of the
 * third. When the second or third point is fixed vertically, it is tied to the first.
 */
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;

namespace EvroLix.Forms.Chart.Interiors.Cutting.Mementos
{
    public class RadialCutMemento : LinearCutMemento
    {
        private readonly CuttingPoint _thirdCuttingPoint;

        public RadialCutMemento(CuttingPoint firstCuttingPoint, CuttingPoint secondCuttingPoint, CuttingPoint thirdCuttingPoint) : base(firstCuttingPoint, secondCuttingPoint)
        {
            // FixedTo is then set on the stored clone, not on the caller's point.
            _thirdCuttingPoint = thirdCuttingPoint.Clone();
            if (_thirdCuttingPoint is CuttingPointFixedVertically)
            {
                ((CuttingPointFixedVertically)_thirdCuttingPoint).FixedTo = FirstCuttingPoint;
            }
            if (SecondCuttingPoint is CuttingPointFixedVertically)
            {
                ((CuttingPointFixedVertically)SecondCuttingPoint).FixedTo = FirstCuttingPoint;
            }
        }

        public CuttingPoint ThirdCuttingPoint
        {
            get
            {
                return _thirdCuttingPoint;
            }
        }
    }
}
