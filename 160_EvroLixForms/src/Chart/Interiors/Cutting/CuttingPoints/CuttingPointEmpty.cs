/*
 * Null-object cutting point built on PointF.Empty: it always reports itself as empty and valid,
 * maps to PointF.Empty on screen, and ignores every move and UI edit. Code can use it where a real
 * point is absent without null checks or coordinate changes.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using QuateTo.Tools;

namespace EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints
{
    [Serializable]
    [DataContract]
    public class CuttingPointEmpty : CuttingPoint
    {
        public override bool IsEmpty
        {
            get { return true; }
        }

        public CuttingPointEmpty()
            : base(PointF.Empty)
        { }

        public override PointF GetScreenPoint(float width, float height, float left, float top)
        {
            return PointF.Empty;
        }

        public override void MoveX(float deltaX, float shapeWidth)
        { }

        public override void MoveY(float deltaY, float shapeHeight)
        { }

        public override void SetXFromUI(float positionX)
        { }

        public override void SetYFromUI(float positionY)
        { }

        public override bool IsValid
        {
            get { return true; }
        }

        /// <summary>
        /// Returns Empty instead of building a new CuttingPointEmpty, since this point holds no
        /// state that a copy would need.
        /// </summary>
        public override CuttingPoint Clone()
        {
            return Empty;
        }

        public override string ToString()
        {
            return string.Format("CuttingPoint Empty");
        }
    }
}
