/*
 * Carries the calculation being edited as a read-only value; only this assembly can create it,
 * through the internal constructor.
 */
using System;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Panes.Events
{
    public sealed class CalculationEditingEventArgs : EventArgs
    {
        ICalculation _calculation;

        internal CalculationEditingEventArgs(ICalculation calculation)
        {
            _calculation = calculation;
        }

        public Torvodex.Olap.ObjectModel.ICalculation Calculation
        {
            get
            {
                return _calculation;
            }
        }
    }
}
