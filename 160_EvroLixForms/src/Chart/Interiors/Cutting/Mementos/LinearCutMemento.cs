using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;

namespace EvroLix.Forms.Chart.Interiors.Cutting.Mementos
{
    /// <summary>
    /// The two cutting points of a linear cut, cloned so later changes to the cut leave it as saved.
    /// </summary>
    public class LinearCutMemento : Memento
    {
        private readonly CuttingPoint _firstCuttingPoint;
        private readonly CuttingPoint _secondCuttingPoint;

        public LinearCutMemento(CuttingPoint firstCuttingPoint, CuttingPoint secondCuttingPoint)
        {
            _firstCuttingPoint = firstCuttingPoint.Clone();
            _secondCuttingPoint = secondCuttingPoint.Clone();
        }

        public CuttingPoint FirstCuttingPoint
        {
            get { return _firstCuttingPoint; }
        }

        public CuttingPoint SecondCuttingPoint
        {
            get { return _secondCuttingPoint; }
        }
    }
}
