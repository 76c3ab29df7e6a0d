/*
 * The no-cut case: the cutting region is the whole shape path. The class holds no state, so
 * cloning returns the same object, its memento is the shared empty one, and restoring a memento
 * does nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interiors.Cutting.Mementos;

namespace EvroLix.Forms.Chart.Interiors.Cutting
{
    /// <summary>
    /// No cutting: the whole shape is painted.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UnCut : Cutting
    {
        public UnCut()
        {
        }

        public override Region CreateCuttingRegion(GraphicsPath shapePath)
        {
            // Each call returns a new Region built from the shape path.
            return new Region(shapePath);
        }

        public override ICutting Clone()
        {
            // There are no fields to copy, so the same instance is returned.
            return this;
        }

        public override Memento CreateMemento()
        {
            return EmptyMemento.Empty;
        }

        public override void SetMemento(Memento memento)
        {
        }

        public override void DebugValidate()
        {
        }
    }
}
