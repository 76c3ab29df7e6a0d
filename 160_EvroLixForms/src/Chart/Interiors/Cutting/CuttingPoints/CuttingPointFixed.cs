/*
 * Abstract layer between CuttingPoint and fixed variants; it only forwards the position and adds
 * no state.
 */
using System;
using EvroLix.Forms.Chart.Interiors.Cutting.Mementos;
using System.Drawing;
using System.Runtime.Serialization;


namespace EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints
{
    [DataContract, Serializable]
    public abstract class CuttingPointFixed : CuttingPoint
    {
        protected CuttingPointFixed(PointF point)
            : base(point)
        { }
    }
}
