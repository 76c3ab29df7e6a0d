/*
 * Drags a cutting point freely on both axes, shifting it by the mouse offset from the last
 * position and passing the owner's shape width and height along.
 */
using System.Drawing;
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;

namespace EvroLix.SpreadsheetDialogs.Common.CuttingEditor
{
	/// <summary>
	/// Defines a free cutting point on a <see cref="CuttingEditor"/> control.
	/// </summary>
	internal class CuttingEditorFreePoint : CuttingEditorBorderPoint
	{
		public CuttingEditorFreePoint(CuttingEditor owner, CuttingPoint cuttingPoint)
			: base(owner, cuttingPoint)
		{
		}

		/// <summary>
		/// Example: a move from (10,20) to (15,18) calls MoveX with 5 and MoveY with -2.
		/// </summary>
		protected override void MoveCuttingPoint(Point mousePoint)
		{
			CuttingEditor owner = this.Owner;
			Point lastMousePosition = this.LastMousePosition;
			this.CuttingPoint.MoveX(mousePoint.X - lastMousePosition.X, owner.ShapeWidth);
			this.CuttingPoint.MoveY(mousePoint.Y - lastMousePosition.Y, owner.ShapeHeight);
		}
	}
}
